namespace pellavel.Module
{
    /// <summary>What a fetch template item reads: report lines, or report lines limited to a range of rows.</summary>
    public enum EnumAudQSMBLX
    {
        Auditreport = 0,
        Auditreportbalance = 1
    }
}
