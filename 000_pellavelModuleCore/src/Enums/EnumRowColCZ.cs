namespace pellavel.Module
{
    /// <summary>EnumRowColCZ: the values the code names.</summary>
    public enum EnumRowColCZ
    {
        nul = 0
    }
}
