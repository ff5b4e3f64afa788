namespace pellavel.Module
{
    /// <summary>Kind of a field.</summary>
    public enum EnumFieldType
    {
        Other = 0,
        Code = 1
    }
}
