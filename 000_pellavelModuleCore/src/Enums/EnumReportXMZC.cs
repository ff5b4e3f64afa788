/*
 * Names the totals a report line can stand for, each captioned by its Description; no member is 0.
 */
using System.ComponentModel;

namespace pellavel.Module
{
    /// <summary>The total that a report line is, if any.</summary>
    public enum EnumReportXMZC
    {
        [Description("资产总计")]
        资产总计 = 1,
        [Description("负债合计")]
        负债合计 = 2,
        [Description("所有者权益合计")]
        所有者权益合计 = 3,
        [Description("负债和所有者权益总计")]
        负债和所有者权益总计 = 4,
        /// <summary>
        /// Members 5 to 7 are the cash flow totals; 1 to 4 are balance sheet totals.
        /// </summary>
        [Description("经营活动产生的现金流量净额")]
        经营活动产生的现金流量净额 = 5,
        [Description("投资活动产生的现金流量净额")]
        投资活动产生的现金流量净额 = 6,
        [Description("筹资活动产生的现金流量净额")]
        筹资活动产生的现金流量净额 = 7
    }
}
