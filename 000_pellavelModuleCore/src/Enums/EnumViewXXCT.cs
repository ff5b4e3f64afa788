namespace pellavel.Module
{
    /// <summary>View data that is cached per account book.</summary>
    public enum EnumViewXXCT
    {
        往来辅助科目信息 = 1,
        往来辅助科目信息汇总 = 2,
        账簿信息中的科目信息 = 3,
        数量金额辅助核算科目信息 = 4
    }
}
