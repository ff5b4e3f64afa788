namespace pellavel.Module
{
    /// <summary>EnumAUDSortType: the values the code names.</summary>
    public enum EnumAUDSortType
    {

    }
}
