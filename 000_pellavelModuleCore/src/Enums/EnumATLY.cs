namespace pellavel.Module
{
    /// <summary>Where the current working papers come from.</summary>
    public enum EnumATLY
    {
        PG = 0,
        Auto = 1
    }
}
