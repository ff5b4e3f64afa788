namespace pellavel.Module
{
    /// <summary>
    /// The library (module) a call by function id goes to. Several values name the same module:
    /// ZPUtilsFun maps each to the module class that handles it.
    /// </summary>
    public enum EnumDll
    {
        _97 = 97,
        _104 = 104,
        audBS,
        audDG,
        audHB,
        winBS,
        资金结算,
        Ave,
        Remote,
        SQLite_BJ_DR,
        ZPDLLsetup,
        ZPFun_SvrCore1,
        audFZLWJL,
        audGZT,
        audMB,
        audTZ,
        audYW,
        audZT,
        pub,
        sys,
        zaud,
        zp_com10,
        zpaud,
        分系统_账套相关模块,
        ModulepubBB,
        audBB,
        Module_Client_XypMsg,
        Module_Client_Setup,
        Module_Client_GZDG,
        ZPCommon,
        TotalVoucher,
        ZBAnalysis,
        audSJJY,
        pellavel_Module_audSJJY
    }
}
