namespace pellavel.Module
{
    /// <summary>The period mode of a report set (会计期间模式), kept in its KJQJMode.</summary>
    public enum AuditCutoffMode
    {
        /// <summary>The year's report: to the last period of the year (the book's end month in its end year).</summary>
        年度最后一个会计期 = 0,
        /// <summary>From the book's begin period to its end period.</summary>
        业务管理月份 = 2,
        指定日期 = 3,
        /// <summary>A report for every month.</summary>
        All = 4,
        只要年底报表_EnoueAppStd = 5,
        Any = 6,
        Month = 7,
        /// <summary>The monthly report of the financial monitoring (财务监控).</summary>
        eight = 8,
        Range = 9
    }
}
