namespace pellavel.Module
{
    /// <summary>Where a search class reads its result.</summary>
    public enum EnumXPOResultModel
    {
        AccountSQLResult = 1
    }
}
