namespace pellavel.Module
{
    /// <summary>EnumAudZLFXTJKJ: the values the code names.</summary>
    public enum EnumAudZLFXTJKJ
    {

    }
}
