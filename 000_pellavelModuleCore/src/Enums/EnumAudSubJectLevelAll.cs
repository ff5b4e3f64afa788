namespace pellavel.Module
{
    /// <summary>EnumAudSubJectLevelAll: the values the code names.</summary>
    public enum EnumAudSubJectLevelAll
    {

    }
}
