namespace pellavel.Module
{
    /// <summary>Kind of a cooperation record, by the list it is added from.</summary>
    public enum EnumPHSJZLSB
    {
        NOASK = 0,
        ZL = 1,
        ZG = 2,
        JKFK = 3,
        YJFK = 4,
        ADDLY = 5
    }
}
