namespace pellavel.Module
{
    /// <summary>The rows of the ledger/statement trial-balance check, in their order.</summary>
    public enum EnumAudZZBBPHJY
    {
        资产 = 0,
        资产成本 = 1,
        负债 = 2,
        净资产 = 3,
        损益 = 4,
        资产加成本 = 5,
        负债加收入 = 6,
        资产负债总计 = 7
    }
}
