namespace pellavel.Module
{
    /// <summary>Which entries a sampling search keeps by sign: red, blue; any other value keeps negative amounts.</summary>
    public enum EnumAudRedPZ
    {
        SelAudPZRed = 0,
        SelAudPZBule = 1
    }
}
