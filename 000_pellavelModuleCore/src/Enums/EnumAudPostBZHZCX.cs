namespace pellavel.Module
{
    /// <summary>Which vouchers a ledger takes: the posted ones (the one value the code names).</summary>
    public enum EnumAudPostBZHZCX
    {
        记账 = 0
    }
}
