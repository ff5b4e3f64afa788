namespace pellavel.Module
{
    /// <summary>EnumDateGS: the values the code names.</summary>
    public enum EnumDateGS
    {
        CHN = 0,
        标准 = 1,
        YMDSpecial = 2,
        YMD = 3,
        返回判断 = 5,
        平台 = 6,
        yyyymmdd = 7
    }
}
