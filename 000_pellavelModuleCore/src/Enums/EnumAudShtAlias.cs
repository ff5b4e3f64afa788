namespace pellavel.Module
{
    /// <summary>EnumAudShtAlias: the values the code names.</summary>
    public enum EnumAudShtAlias
    {
        ZPPUBFZTPLitem = 0,
        ZYWXSX = 1,
        MDNXSM = 2,
        DYG = 3,
        TZHZBB = 4,
        附注单位 = 5,
        披露差异单位 = 6,
        三级明细账体系 = 7,
        工作底稿取值 = 8,
        保存数值 = 9,
        对照稿 = 10,
        借贷方 = 11,
        FZRange = 12,
        核销对照稿 = 13,
        化学FZ = 14
    }
}
