namespace pellavel.Module
{
    /// <summary>EnumAudZLJTTJ: the values the code names.</summary>
    public enum EnumAudZLJTTJ
    {

    }
}
