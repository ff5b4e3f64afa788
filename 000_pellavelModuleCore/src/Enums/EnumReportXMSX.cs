namespace pellavel.Module
{
    /// <summary>The kind of a report line: a plain line read from the accounts, a check (formula) line, a category heading, a performance-evaluation item.</summary>
    public enum EnumReportXMSX
    {
        空 = 0,
        核对逻辑 = 1,
        类 = 2,
        绩效评价 = 3
    }
}
