namespace pellavel.Module
{
    /// <summary>EnumYesNo: the values the code names.</summary>
    public enum EnumYesNo
    {
        Yes = 0
    }
}
