namespace pellavel.Module
{
    /// <summary>Whether a counterpart code has been merged with others of the same name.</summary>
    public enum EnumAudHBDWBZ
    {
        NO = 0,
        已合并 = 1
    }
}
