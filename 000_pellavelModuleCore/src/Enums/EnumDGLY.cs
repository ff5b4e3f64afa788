namespace pellavel.Module
{
    /// <summary>EnumDGLY: the values the code names.</summary>
    public enum EnumDGLY
    {
        底稿生成周期 = 0,
        合并报表索引 = 1,
        工程数据 = 2,
        集团财务 = 3,
        无 = 4,
        往年初熊 = 5,
        CPGJZS = 6,
        ZCFZBBBHJZIEBG = 7
    }
}
