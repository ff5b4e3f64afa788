namespace pellavel.Module
{
    /// <summary>EnumJQYSQSLX: the values the code names.</summary>
    public enum EnumJQYSQSLX
    {
        表4A应收预付汇总 = 0,
        表4P应收预付项目 = 1,
        表4L应收预付库龄 = 2,
        表3基础 = 3,
        表3通知 = 4,
        表6 = 5
    }
}
