namespace pellavel.Module
{
    /// <summary>EnumAudSJYColDY: the values the code names.</summary>
    public enum EnumAudSJYColDY
    {
        按具体填写模式 = 按常规列定义,
        连续 = 合并相同的并按EXCEL列相对定义,
        按常规列定义 = 2,
        合并相同的并按EXCEL列相对定义 = 3,
        def = 按常规列定义,
        plus = 合并相同的并按EXCEL列相对定义
    }
}
