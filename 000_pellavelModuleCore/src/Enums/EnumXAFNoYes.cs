namespace pellavel.Module
{
    /// <summary>No/yes, no being the default.</summary>
    public enum EnumXAFNoYes
    {
        否 = 0,
        是 = 1
    }
}
