namespace pellavel.Module
{
    /// <summary>How a subject was mapped to the template's subject (科目对照).</summary>
    public enum KmdzType
    {
        /// <summary>Not mapped.</summary>
        NO = 0,
        /// <summary>Mapped by code.</summary>
        TRUE1 = 1,
        /// <summary>Mapped by name.</summary>
        NAME = 2,
        /// <summary>Mapped by the subject name within the first-level subject.</summary>
        NAMEKMMC = 3,
        /// <summary>Not mapped in this year, taken over from another year.</summary>
        NEWNO = 4,
        /// <summary>Not mapped, and the subject has postings.</summary>
        NEWMCZCYZJ = 5,
        /// <summary>Taken over from another year's mapping by name.</summary>
        NEWMCZCGL = 6,
        /// <summary>Set on a subject added by hand.</summary>
        一般记账凭证 = 7
    }
}
