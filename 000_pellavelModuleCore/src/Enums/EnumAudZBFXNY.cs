namespace pellavel.Module
{
    /// <summary>The period an indicator analysis is made by.</summary>
    public enum EnumAudZBFXNY
    {
        Year = 1
    }
}
