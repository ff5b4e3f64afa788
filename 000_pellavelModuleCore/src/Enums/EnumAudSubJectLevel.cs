namespace pellavel.Module
{
    /// <summary>Which subjects a comparison takes: all levels, or the lowest only.</summary>
    public enum EnumAudSubJectLevel
    {
        All = 0,
        LowLevel = 1
    }
}
