namespace pellavel.Module
{
    /// <summary>How a sequence number restarts.</summary>
    public enum EnumXAFSeqMode
    {
        Month = 1,
        Table = 2
    }
}
