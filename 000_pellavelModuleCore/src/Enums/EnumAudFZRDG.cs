namespace pellavel.Module
{
    /// <summary>Whether a note goes into the notes working paper; TSY decides by the note's data.</summary>
    public enum EnumAudFZRDG
    {
        NO = 0,
        YES = 1,
        TSY = 2,
        Close = YES,
        QK = YES
    }
}
