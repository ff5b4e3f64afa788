namespace pellavel.Module
{
    /// <summary>How the installation keeps sampled records: Templet lets users check them off in the list.</summary>
    public enum EnumAudPZCCMode
    {
        Templet = 1
    }
}
