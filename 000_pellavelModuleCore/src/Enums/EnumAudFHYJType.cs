namespace pellavel.Module
{
    /// <summary>EnumAudFHYJType: the values the code names.</summary>
    public enum EnumAudFHYJType
    {
        GZZY = 0,
        GZZY_Sheet = 1,
        GZZY_SheetRange = 2
    }
}
