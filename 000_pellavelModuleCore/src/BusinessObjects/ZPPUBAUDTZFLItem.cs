/*
 * Stores one line of an adjusting entry: its order number, summary, subject code and name, side
 * flag, and debit and credit amounts. It can also point to a balance-sheet line and an
 * income-statement line of a report template. Each line hangs off a ZPPUBAUDTZFLMaster through a
 * shared association. The master's MastercalculatePro sums the JEJF and JEDF of these lines into
 * the entry's totals.
 */
using System;
using System.ComponentModel;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// A line of an adjusting entry: subject, side, amounts, and the report template lines it reaches.
    /// </summary>
    [System.ComponentModel.DisplayName("调整分录明细")]
    [DefaultProperty("PZZY")]
    public class ZPPUBAUDTZFLItem : ZPLiteBase
    {
        private ZPPUBAUDTZFLMaster _ZPPUBAUDTZFLMaster;
        private int _FLXH;
        private string _PZZY;
        private string _KMDMCode;
        private string _KMDMName;
        private bool _JDFX;
        private decimal _JEJF;
        private decimal _JEDF;
        private ZPPUBReportTPL _ZPPUBReportTPLZC1;
        private ZPPUBReportTPL _ZPPUBReportTPLLR1;
        public ZPPUBAUDTZFLItem(Session session) : base(session) { }

        /// <summary>
        /// Pairs with ZPPUBAUDTZFLItems on the master. That collection is aggregated, so a line is
        /// deleted with its entry.
        /// </summary>
        [Association("ZPPUBAUDTZFLMaster-ZPPUBAUDTZFLItems")]
        [System.ComponentModel.DisplayName("调整分录")]
        public ZPPUBAUDTZFLMaster ZPPUBAUDTZFLMaster { get { return _ZPPUBAUDTZFLMaster; } set { SetPropertyValue<ZPPUBAUDTZFLMaster>("ZPPUBAUDTZFLMaster", ref _ZPPUBAUDTZFLMaster, value); } }
        /// <summary>
        /// An ordering number within the entry. Nothing here keeps it unique or gapless.
        /// </summary>
        [System.ComponentModel.DisplayName("序号")]
        public int FLXH { get { return _FLXH; } set { SetPropertyValue<int>("FLXH", ref _FLXH, value); } }
        [System.ComponentModel.DisplayName("摘要")]
        public string PZZY { get { return _PZZY; } set { SetPropertyValue<string>("PZZY", ref _PZZY, value); } }
        [System.ComponentModel.DisplayName("科目代码")]
        public string KMDMCode { get { return _KMDMCode; } set { SetPropertyValue<string>("KMDMCode", ref _KMDMCode, value); } }
        [System.ComponentModel.DisplayName("科目")]
        public string KMDMName { get { return _KMDMName; } set { SetPropertyValue<string>("KMDMName", ref _KMDMName, value); } }
        /// <summary>
        /// The side flag is stored apart from the two amounts. The master's totals read JEJF and
        /// JEDF directly and never look at this flag.
        /// </summary>
        [System.ComponentModel.DisplayName("借方")]
        public bool JDFX { get { return _JDFX; } set { SetPropertyValue<bool>("JDFX", ref _JDFX, value); } }
        [System.ComponentModel.DisplayName("借方金额")]
        public decimal JEJF { get { return _JEJF; } set { SetPropertyValue<decimal>("JEJF", ref _JEJF, value); } }
        [System.ComponentModel.DisplayName("贷方金额")]
        public decimal JEDF { get { return _JEDF; } set { SetPropertyValue<decimal>("JEDF", ref _JEDF, value); } }
        /// <summary>
        /// May be null when the line reaches no balance-sheet item. The same holds for the
        /// income-statement reference below.
        /// </summary>
        [System.ComponentModel.DisplayName("资产负债表项目")]
        public ZPPUBReportTPL ZPPUBReportTPLZC1 { get { return _ZPPUBReportTPLZC1; } set { SetPropertyValue<ZPPUBReportTPL>("ZPPUBReportTPLZC1", ref _ZPPUBReportTPLZC1, value); } }
        [System.ComponentModel.DisplayName("利润表项目")]
        public ZPPUBReportTPL ZPPUBReportTPLLR1 { get { return _ZPPUBReportTPLLR1; } set { SetPropertyValue<ZPPUBReportTPL>("ZPPUBReportTPLLR1", ref _ZPPUBReportTPLLR1, value); } }
    }
}
