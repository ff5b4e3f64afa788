namespace pellavel.Module
{
    /// <summary>What a column of an imported balance sheet holds.</summary>
    public enum EnumAudDRCol
    {
        科目 = 0,
        核算代码 = 1,
        核算名称 = 2,
        方向 = 3,
        年初 = 4,
        借方 = 5,
        贷方 = 6
    }
}
