namespace pellavel.Module
{
    /// <summary>EnumXAFFixGuid: the values the code names.</summary>
    public enum EnumXAFFixGuid
    {
        附注取数模版公式 = 0,
        业务数表取数公式 = 1,
        本系统表取数公式 = 2
    }
}
