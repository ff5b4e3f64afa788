namespace pellavel.Module
{
    /// <summary>EnumXAFDGBGMode: the values the code names.</summary>
    public enum EnumXAFDGBGMode
    {
        导入当前底稿索引 = 0,
        xafbcnr = 1
    }
}
