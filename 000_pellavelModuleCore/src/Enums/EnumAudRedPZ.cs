namespace pellavel.Module
{
    /// <summary>Which entries a sampling search keeps by sign: all (the default), red (negative amounts), blue (positive amounts).</summary>
    public enum EnumAudRedPZ
    {
        SelAudPZAll = 0,
        SelAudPZRed = 1,
        SelAudPZBule = 2
    }
}
