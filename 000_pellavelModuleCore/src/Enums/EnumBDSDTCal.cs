namespace pellavel.Module
{
    /// <summary>Which period values of a formula come from the caller's parameters: year and month, the year, the month.</summary>
    public enum EnumBDSDTCal
    {
        年月 = 0,
        年 = 1,
        月 = 2,
        替换原单元格 = 3,
        ForAudGS = 4,
        ByFieldName = 5,
        Normal = 6,
        def = 7
    }
}
