namespace pellavel.Module
{
    /// <summary>Kind of a notes template column: the year and period-amount kinds are kept as text.</summary>
    public enum EnumFZColType
    {
        其他 = 0,
        DSEYEAR = 1,
        BQAMT = 2,
        SQAMT = 3,
        BM = 4,
        BL = 5,
        发生净额 = 6,
        贷方发生 = 7,
        借方发生 = 8
    }
}
