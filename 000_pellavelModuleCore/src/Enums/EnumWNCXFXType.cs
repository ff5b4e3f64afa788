namespace pellavel.Module
{
    /// <summary>EnumWNCXFXType: the values the code names.</summary>
    public enum EnumWNCXFXType
    {
        细节余额表 = 0,
        编程实现 = 1
    }
}
