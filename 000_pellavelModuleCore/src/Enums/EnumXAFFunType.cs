namespace pellavel.Module
{
    /// <summary>Kind of a menu function.</summary>
    public enum EnumXAFFunType
    {
        XAF_Fun_View = 0,
        XAF_Fun_ClassView = 1
    }
}
