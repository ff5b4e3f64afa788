namespace pellavel.Module
{
    /// <summary>View data that is cached per account book.</summary>
    public enum EnumViewXXCT
    {
        往来辅助科目信息 = 1,
        往来辅助科目信息汇总 = 2,
        账簿信息中的科目信息 = 3,
        数量金额辅助核算科目信息 = 4,
        打印查询从页面获取文件 = 5,
        常规查询项目 = 6,
        审计抽样 = 7,
        审计检查 = 8,
        审计指标特性目录 = 9
    }
}
