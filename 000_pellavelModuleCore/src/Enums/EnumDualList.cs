namespace pellavel.Module
{
    /// <summary>Which list a two-sided picker offers.</summary>
    public enum EnumDualList
    {
        /// <summary>Subjects of the first book.</summary>
        eAudKM = 0,
        /// <summary>Subjects of the second book.</summary>
        eAudKM2 = 1
    }
}
