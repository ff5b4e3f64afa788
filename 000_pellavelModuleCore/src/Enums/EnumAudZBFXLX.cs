namespace pellavel.Module
{
    /// <summary>The kind of an indicator item: one formula, or several formulas in one text.</summary>
    public enum EnumAudZBFXLX
    {
        Multiple = 1
    }
}
