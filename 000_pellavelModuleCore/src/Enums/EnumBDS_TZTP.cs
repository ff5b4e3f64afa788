namespace pellavel.Module
{
    /// <summary>EnumBDS_TZTP: the values the code names.</summary>
    public enum EnumBDS_TZTP
    {
        bds_tz = 0
    }
}
