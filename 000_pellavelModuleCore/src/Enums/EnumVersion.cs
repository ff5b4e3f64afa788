namespace pellavel.Module
{
    /// <summary>The edition of the product. Unregistered is an installation without a registered edition.</summary>
    public enum EnumVersion
    {
        Unregistered = 0,
        服务端数据版 = 1,
        本机数据版 = 2,
        quararia = 3,
        csxj_quararia = 4,
        YSSJ = 5,
        XSZF = 6,
        Tax = 7,
        远程_bradavik = 8,
        Local_LORLEVIO = 9,
        Basic20 = 10,
        Sys = 11,
        XT = 12
    }
}
