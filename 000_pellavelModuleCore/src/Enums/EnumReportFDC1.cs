namespace pellavel.Module
{
    /// <summary>The side (debit or credit) a report line's accounts are read on.</summary>
    public enum EnumReportFDC1
    {
        借 = 0,
        贷 = 1
    }
}
