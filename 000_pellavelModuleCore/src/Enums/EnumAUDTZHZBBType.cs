namespace pellavel.Module
{
    /// <summary>EnumAUDTZHZBBType: the values the code names.</summary>
    public enum EnumAUDTZHZBBType
    {

    }
}
