namespace pellavel.Module
{
    /// <summary>EnumItemType: the values the code names.</summary>
    public enum EnumItemType
    {
        AudZBLX = 0,
        AudZbOption = 1
    }
}
