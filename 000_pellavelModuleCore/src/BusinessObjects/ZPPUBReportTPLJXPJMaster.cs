/*
 * Keeps only the year of a benchmark standard; its rows point back to it through
 * ZPPUBReportTPLJXPJ.ZPPUBReportTPLJXPJMaster, and the year is the default display member.
 */
using System;
using System.ComponentModel;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// The performance-evaluation benchmarks (企业绩效评价标准值) of a year.
    /// </summary>
    [System.ComponentModel.DisplayName("企业绩效评价标准")]
    [DefaultProperty("Year")]
    public class ZPPUBReportTPLJXPJMaster : ZPPLiteBase
    {
        private ushort _Year;
        public ZPPUBReportTPLJXPJMaster(Session session) : base(session) { }

        [System.ComponentModel.DisplayName("年度")]
        public ushort Year { get { return _Year; } set { SetPropertyValue<ushort>("Year", ref _Year, value); } }
    }
}
