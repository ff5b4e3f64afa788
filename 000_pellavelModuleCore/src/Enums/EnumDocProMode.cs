namespace pellavel.Module
{
    /// <summary>EnumDocProMode: the values the code names.</summary>
    public enum EnumDocProMode
    {
        OnBufferE = 0,
        RoadControl = 1,
        Check = 2,
        编辑模式 = 3
    }
}
