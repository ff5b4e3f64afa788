namespace pellavel.Module
{
    /// <summary>What a ledger is kept by: subject, or check code.</summary>
    public enum EnumAudMXZMode
    {
        科目 = 0,
        核算 = 1
    }
}
