namespace pellavel.Module
{
    /// <summary>Table category of a class.</summary>
    public enum EnumTableType
    {
        PubAudFZ = 0
    }
}
