namespace pellavel.Module
{
    /// <summary>Which vouchers a ledger takes: posted ones, or all.</summary>
    public enum EnumAudPostBZHZCX
    {
        记账 = 0,
        全部 = 1
    }
}
