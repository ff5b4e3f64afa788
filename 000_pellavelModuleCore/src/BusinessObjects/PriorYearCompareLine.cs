/*
 * Pairs one report template line with four computed amounts: this year's opening figures as
 * reported and as audited, and last year's closing figures as reported and as audited.
 * NonPersistent keeps XPO from making a table or saving rows, so the display that uses these rows
 * must fill and hold them itself.
 */
using System;
using System.ComponentModel;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// A report line's opening figures beside the prior year's closing figures, worked out for a display.
    /// </summary>
    [System.ComponentModel.DisplayName("报表上期数对比分析")]
    [NonPersistent]
    [ZPEnumTableType(EnumTableType.Class_备份临时表)]
    public class PriorYearCompareLine : ZPAudLiteBase, ISupportNoShowDetailView
    {
        private ZPPUBReportTPL _ZPPUBReportTPL;
        /// <summary>
        /// No field holds the differences. Comparing SBNC with SN_SBQM, and NCOK with SN_QMOK, is
        /// left to whoever reads the row. For example, an opening figure of 1,000 against a closing
        /// figure of 1,200 shows a gap of 200.
        /// </summary>
        private decimal _SBNC;
        private decimal _NCOK;
        private decimal _SN_SBQM;
        private decimal _SN_QMOK;
        public PriorYearCompareLine(Session session) : base(session) { }

        [System.ComponentModel.DisplayName("报表项目")]
        public ZPPUBReportTPL ZPPUBReportTPL { get { return _ZPPUBReportTPL; } set { SetPropertyValue<ZPPUBReportTPL>("ZPPUBReportTPL", ref _ZPPUBReportTPL, value); } }
        [System.ComponentModel.DisplayName("本年年初报表数")]
        public decimal SBNC { get { return _SBNC; } set { SetPropertyValue<decimal>("SBNC", ref _SBNC, value); } }
        [System.ComponentModel.DisplayName("本年年初审定数")]
        public decimal NCOK { get { return _NCOK; } set { SetPropertyValue<decimal>("NCOK", ref _NCOK, value); } }
        [System.ComponentModel.DisplayName("上年期末报表数")]
        public decimal SN_SBQM { get { return _SN_SBQM; } set { SetPropertyValue<decimal>("SN_SBQM", ref _SN_SBQM, value); } }
        [System.ComponentModel.DisplayName("上年期末审定数")]
        public decimal SN_QMOK { get { return _SN_QMOK; } set { SetPropertyValue<decimal>("SN_QMOK", ref _SN_QMOK, value); } }
    }
}
