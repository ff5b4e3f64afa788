namespace pellavel.Module
{
    /// <summary>The statement a report formula belongs to.</summary>
    public enum EnumAudQSMBBDSLX
    {
        资产负债表 = 0,
        利润表 = 1,
        现金流量表 = 2,
        所有者权益变动表 = 3,
        ZPPUBQSGSBDS_JX = 4
    }
}
