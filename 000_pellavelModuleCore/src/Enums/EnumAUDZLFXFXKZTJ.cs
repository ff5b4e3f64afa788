namespace pellavel.Module
{
    /// <summary>EnumAUDZLFXFXKZTJ: the values the code names.</summary>
    public enum EnumAUDZLFXFXKZTJ
    {

    }
}
