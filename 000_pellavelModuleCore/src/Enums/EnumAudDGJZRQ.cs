namespace pellavel.Module
{
    /// <summary>
    /// The cut-off date that a generated working paper takes. The working-paper module passes it
    /// to the "MakeGZDGOid" function under the names its four copies give it.
    /// </summary>
    public enum EnumAudDGJZRQ
    {
        年末 = 0,
        z\u73B0\u4F59 = 0,
        AuditByZT = 0,
        YearMonthDay = 0,
        本期期末 = 1
    }
}
