using System;
using System.ComponentModel;
using DevExpress.Xpo;
using DevExpress.Data.Filtering;

namespace pellavel.Module
{
    /// <summary>
    /// A cash-flow analysis (现金流量分析) of a year and direction: the cash subjects analysed, the
    /// voucher lines split against the cash amounts, and their totals by counter subject.
    /// </summary>
    [System.ComponentModel.DisplayName("现金流量分析")]
    [Persistent("ZPPUBAUDXJLL")]
    [DefaultProperty("End_Year")]
    public class CashFlowReport : ZPAudCwcxLiteBase
    {
        private ushort _End_Year;
        private CashFlowDirection _JDFX;
        private string _KMCode;
        private bool _LCOK;
        private bool _LROK;
        public CashFlowReport(Session session) : base(session) { }

        [System.ComponentModel.DisplayName("年度")]
        public ushort End_Year { get { return _End_Year; } set { SetPropertyValue<ushort>("End_Year", ref _End_Year, value); } }
        [System.ComponentModel.DisplayName("方向")]
        public CashFlowDirection JDFX { get { return _JDFX; } set { SetPropertyValue<CashFlowDirection>("JDFX", ref _JDFX, value); } }
        [System.ComponentModel.DisplayName("分析科目")]
        public string KMCode { get { return _KMCode; } set { SetPropertyValue<string>("KMCode", ref _KMCode, value); } }
        [System.ComponentModel.DisplayName("流出已拆分")]
        public bool LCOK { get { return _LCOK; } set { SetPropertyValue<bool>("LCOK", ref _LCOK, value); } }
        [System.ComponentModel.DisplayName("流入已拆分")]
        public bool LROK { get { return _LROK; } set { SetPropertyValue<bool>("LROK", ref _LROK, value); } }
        [Association("ZPPUBAUDXJLL-ZPPUBAUDXJLLItems")]
        [Aggregated]
        [System.ComponentModel.DisplayName("对方科目汇总")]
        public XPCollection<ZPPUBAUDXJLLItem> ZPPUBAUDXJLLItems { get { return GetCollection<ZPPUBAUDXJLLItem>("ZPPUBAUDXJLLItems"); } }
        [Association("ZPPUBAUDXJLL-ZPPUBAUDXJLLDJDDs")]
        [Aggregated]
        [System.ComponentModel.DisplayName("凭证拆分明细")]
        public XPCollection<CashFlowVoucherLine> ZPPUBAUDXJLLDJDDs { get { return GetCollection<CashFlowVoucherLine>("ZPPUBAUDXJLLDJDDs"); } }

        /// <summary>The cash subjects (库存现金, 银行存款, 其他货币资金) are analysed unless another is chosen.</summary>
        public override void AfterConstruction()
        {
            base.AfterConstruction();
            KMCode = "库存现金|银行存款|其他货币资金";
        }

        /// <summary>Shows only the split voucher lines that fit the criteria (all for an empty one).</summary>
        public void Do_Filter(string criteria)
        {
            ZPPUBAUDXJLLDJDDs.Filter = string.IsNullOrEmpty(criteria) ? null : CriteriaOperator.Parse(criteria);
        }
    }
}
