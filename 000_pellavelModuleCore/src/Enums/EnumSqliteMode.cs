namespace pellavel.Module
{
    /// <summary>How a SQLite database file is opened.</summary>
    public enum EnumSqliteMode
    {
        文件锁定 = 1
    }
}
