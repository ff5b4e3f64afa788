namespace pellavel.Module
{
    /// <summary>Where a project's data is kept: the main database, a SQLite file (values below 11) or MySQL (MysqlZB and above).</summary>
    public enum EnumDataZHMode
    {
        主库 = 0,
        GX01 = 1,
        直联 = 2,
        WJXM = 3,
        SqliteALLServerFile = 4,
        WJZRZ = 5,
        MysqlZB = 11
    }
}
