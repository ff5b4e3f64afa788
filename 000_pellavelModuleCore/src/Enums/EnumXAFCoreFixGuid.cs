namespace pellavel.Module
{
    /// <summary>Records of the core that have a fixed key.</summary>
    public enum EnumXAFCoreFixGuid
    {
        DBVersionSetID = 1,
        RJGZS = 2
    }
}
