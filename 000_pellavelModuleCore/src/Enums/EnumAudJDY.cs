namespace pellavel.Module
{
    /// <summary>EnumAudJDY: the values the code names.</summary>
    public enum EnumAudJDY
    {

    }
}
