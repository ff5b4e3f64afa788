namespace pellavel.Module
{
    /// <summary>EnumAudPZCCGJLX: the values the code names.</summary>
    public enum EnumAudPZCCGJLX
    {
        所有借方记录 = 0,
        贷方记录 = 1,
        借方记录 = 2
    }
}
