namespace pellavel.Module
{
    /// <summary>EnumXAFLock: the values the code names; a new sheet record is unlocked (普通).</summary>
    public enum EnumXAFLock
    {
        普通 = 0,
        锁定 = 1,
        XAF审批锁定 = 锁定,
        pickf = 锁定
    }
}
