namespace pellavel.Module
{
    /// <summary>EnumMBSeqID: the values the code names.</summary>
    public enum EnumMBSeqID
    {
        ABS = cont,
        PreMB = cont,
        Auto = cont,
        MB内部 = cont,
        cont = 4
    }
}
