namespace pellavel.Module
{
    /// <summary>EnumWNCXZXType: the values the code names.</summary>
    public enum EnumWNCXZXType
    {
        细节 = 0,
        底稿取数 = 1
    }
}
