/*
 * Holds a computed total for one cash-flow item in one month: the item, the summed amount and the
 * number of entries counted. NonPersistent means XPO creates no table for it and never saves these
 * rows. They last only as long as the code that fills them keeps them.
 */
using System;
using System.ComponentModel;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// A cash-flow item's total of a month (0 for the year), worked out for a display.
    /// </summary>
    [System.ComponentModel.DisplayName("现金流量项目统计")]
    [NonPersistent]
    [ZPEnumTableType(EnumTableType.Class_备份临时表)]
    public class CashFlowMonthly : ZPAudLiteBase, ISupportNoShowDetailView
    {
        private ushort _Month;
        private CashFlowCategory _ZPPUBXJLL;
        private decimal _JE;
        /// <summary>
        /// FLTJ is the count and JE the sum for the same item and month. Both start at 0, so a row
        /// that is never filled reads as zero entries for zero amount.
        /// </summary>
        private int _FLTJ;
        public CashFlowMonthly(Session session) : base(session) { }

        [System.ComponentModel.DisplayName("月份")]
        public ushort Month { get { return _Month; } set { SetPropertyValue<ushort>("Month", ref _Month, value); } }
        [System.ComponentModel.DisplayName("现金流量项目")]
        public CashFlowCategory ZPPUBXJLL { get { return _ZPPUBXJLL; } set { SetPropertyValue<CashFlowCategory>("ZPPUBXJLL", ref _ZPPUBXJLL, value); } }
        [System.ComponentModel.DisplayName("金额")]
        public decimal JE { get { return _JE; } set { SetPropertyValue<decimal>("JE", ref _JE, value); } }
        [System.ComponentModel.DisplayName("笔数")]
        public int FLTJ { get { return _FLTJ; } set { SetPropertyValue<int>("FLTJ", ref _FLTJ, value); } }
    }
}
