using System.ComponentModel;

namespace pellavel.Module
{
    /// <summary>
    /// The statement a report line belongs to. The names are the letters that report formulas
    /// and criteria use ("Z^code", ReportType='Q'); the description is the statement's name.
    /// </summary>
    public enum EnumReportType
    {
        [Description("资产负债表")]
        Z = 0,
        [Description("利润表")]
        S = 1,
        [Description("现金流量表")]
        X = 2,
        [Description("所有者权益变动表")]
        Q = 3,
        [Description("余额表")]
        B = 4,
        [Description("财务指标分析")]
        ZBFX = 5,
        模型到报表过滤 = 6,
        保险金额情况表_保险合同基本情况表 = 7
    }
}
