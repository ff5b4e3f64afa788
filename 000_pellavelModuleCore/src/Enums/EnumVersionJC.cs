namespace pellavel.Module
{
    /// <summary>The product line of the edition. Unregistered is an installation without a registered edition.</summary>
    public enum EnumVersionJC
    {
        Unregistered = 0,
        TD = 1,
        PS = 2,
        PR = 3,
        x20 = 4,
        JWSD = 5,
        XJYQ = 6,
        Jycj = 7,
        Shandong = 8
    }
}
