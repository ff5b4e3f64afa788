namespace pellavel.Module
{
    /// <summary>EnumAudGLFTJ: the values the code names.</summary>
    public enum EnumAudGLFTJ
    {

    }
}
