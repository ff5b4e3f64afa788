namespace pellavel.Module
{
    /// <summary>EnumJEDW: the values the code names.</summary>
    public enum EnumJEDW
    {

    }
}
