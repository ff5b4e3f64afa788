namespace pellavel.Module
{
    /// <summary>EnumAUDTZFLCX: the values the code names.</summary>
    public enum EnumAUDTZFLCX
    {

    }
}
