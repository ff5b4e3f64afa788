namespace pellavel.Module
{
    /// <summary>Which audited units a group consolidation covers.</summary>
    public enum ConsolidationScope
    {
        ALLBSDW = 0,
        集团单位_集团母公司 = 1
    }
}
