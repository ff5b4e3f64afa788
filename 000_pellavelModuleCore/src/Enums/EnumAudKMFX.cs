namespace pellavel.Module
{
    /// <summary>The balance side of a subject: asset and cost subjects are debit-normal, the others credit-normal.</summary>
    public enum EnumAudKMFX
    {
        AssetZ = 0,
        CostC = 1,
        /// <summary>Credit-normal: liabilities, equity, income.</summary>
        贷 = 2
    }
}
