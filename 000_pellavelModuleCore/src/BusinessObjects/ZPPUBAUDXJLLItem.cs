/*
 * Stores one row of a cash-flow analysis for a counter subject: the subject's code and names, the
 * cash-flow item it maps to, the amount, its percentage and the count of entries. The row belongs
 * to a CashFlowReport through the named association. QRJE and TZHJE have no setter and simply
 * return JE.
 */
using System;
using System.ComponentModel;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// The total of a cash-flow analysis by counter subject, and the cash-flow item it is mapped to.
    /// </summary>
    [System.ComponentModel.DisplayName("现金流量对方科目")]
    [DefaultProperty("KMMC")]
    public class ZPPUBAUDXJLLItem : ZPLiteBase
    {
        private CashFlowReport _ZPPUBAUDXJLL;
        private string _KMDM;
        private string _KMMC;
        private string _RootHYKMMC;
        private CashFlowCategory _ZPPUBXJLL;
        private decimal _JE;
        private decimal _JEBFB;
        private int _FLTJ;
        public ZPPUBAUDXJLLItem(Session session) : base(session) { }

        /// <summary>
        /// Pairs with the report's item collection under the same association name.
        /// </summary>
        [Association("ZPPUBAUDXJLL-ZPPUBAUDXJLLItems")]
        [System.ComponentModel.DisplayName("现金流量分析")]
        public CashFlowReport ZPPUBAUDXJLL { get { return _ZPPUBAUDXJLL; } set { SetPropertyValue<CashFlowReport>("ZPPUBAUDXJLL", ref _ZPPUBAUDXJLL, value); } }
        [System.ComponentModel.DisplayName("科目代码")]
        public string KMDM { get { return _KMDM; } set { SetPropertyValue<string>("KMDM", ref _KMDM, value); } }
        [System.ComponentModel.DisplayName("科目")]
        public string KMMC { get { return _KMMC; } set { SetPropertyValue<string>("KMMC", ref _KMMC, value); } }
        [System.ComponentModel.DisplayName("一级行业科目")]
        public string RootHYKMMC { get { return _RootHYKMMC; } set { SetPropertyValue<string>("RootHYKMMC", ref _RootHYKMMC, value); } }
        /// <summary>
        /// May stay null until a cash-flow item is chosen.
        /// </summary>
        [System.ComponentModel.DisplayName("现金流量项目")]
        public CashFlowCategory ZPPUBXJLL { get { return _ZPPUBXJLL; } set { SetPropertyValue<CashFlowCategory>("ZPPUBXJLL", ref _ZPPUBXJLL, value); } }
        [System.ComponentModel.DisplayName("金额")]
        public decimal JE { get { return _JE; } set { SetPropertyValue<decimal>("JE", ref _JE, value); } }
        /// <summary>
        /// The percentage is stored as given. Nothing in this class computes it from JE.
        /// </summary>
        [System.ComponentModel.DisplayName("金额%")]
        public decimal JEBFB { get { return _JEBFB; } set { SetPropertyValue<decimal>("JEBFB", ref _JEBFB, value); } }
        /// <summary>
        /// A count of entries, not an amount.
        /// </summary>
        [System.ComponentModel.DisplayName("笔数")]
        public int FLTJ { get { return _FLTJ; } set { SetPropertyValue<int>("FLTJ", ref _FLTJ, value); } }
        /// <summary>
        /// Both this and TZHJE return JE unchanged, so neither can differ from the amount.
        /// </summary>
        [System.ComponentModel.DisplayName("确认金额")]
        public decimal QRJE { get { return JE; } }
        [System.ComponentModel.DisplayName("调整后金额")]
        public decimal TZHJE { get { return JE; } }
    }
}
