namespace pellavel.Module
{
    /// <summary>EnumXAFNianMode: the values the code names.</summary>
    public enum EnumXAFNianMode
    {
        RuleMode = 0
    }
}
