namespace pellavel.Module
{
    /// <summary>EnumMakeMode: the values the code names.</summary>
    public enum EnumMakeMode
    {
        VoucherNO = 0,
        过账按日期取未审计数 = 1,
        按日期取未审计数 = 2
    }
}
