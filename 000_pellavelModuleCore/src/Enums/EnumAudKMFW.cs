namespace pellavel.Module
{
    /// <summary>EnumAudKMFW: the values the code names.</summary>
    public enum EnumAudKMFW
    {

    }
}
