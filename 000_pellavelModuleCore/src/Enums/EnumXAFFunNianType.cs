namespace pellavel.Module
{
    /// <summary>EnumXAFFunNianType: the values the code names.</summary>
    public enum EnumXAFFunNianType
    {
        余额统计单项 = 0
    }
}
