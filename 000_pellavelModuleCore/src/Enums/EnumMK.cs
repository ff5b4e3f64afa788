namespace pellavel.Module
{
    /// <summary>Functional module of a class.</summary>
    public enum EnumMK
    {
        Common = 0
    }
}
