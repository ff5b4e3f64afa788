namespace pellavel.Module
{
    /// <summary>The default views of a class.</summary>
    public enum EnumDefaultView
    {
        DetailView = 1
    }
}
