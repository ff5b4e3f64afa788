namespace pellavel.Module
{
    /// <summary>The user-interface platform the application runs on.</summary>
    public enum EnumXAF
    {
        XAF = 0,
        Web = 1,
        ZP40_WS = 2,
        XAF9 = 3,
        XAFYing = 4
    }
}
