/*
 * Declares integer-backed enumerations whose explicit values skip numbers, so stored or compared
 * values must match these numbers, not declaration order.
 */
namespace pellavel.Module.pub
{
    public enum EnumAudBBFW
    {
        ALL = 0,
        SelectProject = 4,
        SelectYear = 8,
    }
    public enum AuditSubjectType
    {
        YearStart=0,
        PeriodStart=1,
        PeriodEnd=3,
        CurrentMonth=4,
        YearToDate=7,
    }
    /// <summary>
    /// No member is zero, so default(EnumAudBBLX) or an uninitialised field holds 0, which matches
    /// no named member.
    /// </summary>
    public enum EnumAudBBLX
    {
        Annual=1,
        Monthly=2,
        Quarterly=3,      
    }
    public enum EnumAudHYBBQJMode
    {
        CustomPeriod=0,
        PeriodRange=4
    }
   
    public enum EnumBBDRLM
    {
        None=0,
        YearStart=2,
        PeriodEnd=4,
        CurrentMonth=5,
    }
    public enum EnumReportZYX
    {
        Level0 = 0,
        Level1 = 1,
        Level2 = 2,
        Level3 = 3
    }
    public enum EvaluationGrade
    {
        /// <summary>
        /// Zero makes Unrated the default for unset fields.
        /// </summary>
        Unrated  = 0,
        Excellent  = 4,
        LIANG = 8,
        PIJUN = 10,
        ZHONG = 12,
    }

}
