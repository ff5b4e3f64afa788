namespace pellavel.Module
{
    /// <summary>How a sampling run (抽查轨迹) picked its entries: by hand, or at random after or before the period.</summary>
    public enum EnumAudPZCYType
    {
        OtherSpotCheck = 0,
        STYHasAfter = 1,
        STYHasBefore = 2
    }
}
