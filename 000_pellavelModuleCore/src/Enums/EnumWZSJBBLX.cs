namespace pellavel.Module
{
    /// <summary>EnumWZSJBBLX: the values the code names.</summary>
    public enum EnumWZSJBBLX
    {
        GSSB_B = 0,
        CGXX = 1,
        WLBH = 2
    }
}
