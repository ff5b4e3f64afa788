namespace pellavel.Module
{
    /// <summary>The balance side of a subject; asset and cost subjects are debit-normal.</summary>
    public enum EnumAudKMFX
    {
        AssetZ = 0,
        CostC = 1
    }
}
