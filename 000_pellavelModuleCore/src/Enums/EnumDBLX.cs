namespace pellavel.Module
{
    /// <summary>Kind of database a data layer is switched to.</summary>
    public enum EnumDBLX
    {
        SqliteDB = 0
    }
}
