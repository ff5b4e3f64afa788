namespace pellavel.Module
{
    /// <summary>EnumXAFLock: the values the code names.</summary>
    public enum EnumXAFLock
    {
        锁定 = 0,
        普通 = 1,
        XAF审批锁定 = 锁定,
        pickf = 锁定
    }
}
