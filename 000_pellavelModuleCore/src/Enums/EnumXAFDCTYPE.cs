namespace pellavel.Module
{
    /// <summary>Kinds of export (导出).</summary>
    public enum EnumXAFDCTYPE
    {
        JSON = 1,
        ZPPUBDBCWCX = 2,
        ZPPUBSYSMRYHistory = 3,
        辅助查账_余额表差异导出 = 4
    }
}
