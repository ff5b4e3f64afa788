namespace pellavel.Module
{
    /// <summary>Whether a subject has a counterpart (movement or mapping).</summary>
    public enum EnumAudDataHappen
    {
        NO = 0,
        存在对应 = 1
    }
}
