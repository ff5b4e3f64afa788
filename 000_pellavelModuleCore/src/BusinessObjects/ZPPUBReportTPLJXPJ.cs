/*
 * Stores one benchmark row of a performance-evaluation standard as an XPO persistent object: the
 * yearly standard it belongs to, five industry strings, a name, the indicator text and five
 * decimal thresholds from excellent down to poor. ZPPUBReportTPLSel carries the same five industry
 * strings and a name, for choosing among these rows.
 */
using System;
using System.ComponentModel;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// A benchmark row: an indicator (XM) of an industry and its five grade thresholds.
    /// </summary>
    [System.ComponentModel.DisplayName("企业绩效评价标准值")]
    [DefaultProperty("XM")]
    public class ZPPUBReportTPLJXPJ : ZPPLiteBase
    {
        /// <summary>
        /// A one-way reference to the yearly standard; ZPPUBReportTPLJXPJMaster has no collection
        /// of rows, so a year's rows are read by querying on this property.
        /// </summary>
        private ZPPUBReportTPLJXPJMaster _ZPPUBReportTPLJXPJMaster;
        /// <summary>
        /// HY1 to HY5 are independent strings with XPO's default length; any of them may stay null,
        /// since nothing here requires a value.
        /// </summary>
        private string _HY1;
        private string _HY2;
        private string _HY3;
        private string _HY4;
        private string _HY5;
        private string _Name;
        private string _XM;
        /// <summary>
        /// The five thresholds are separate decimals and nothing here orders them, so code reading
        /// them cannot assume YXZ1 is the largest; a new row holds 0 in all five.
        /// </summary>
        private decimal _YXZ1;
        private decimal _YXZ2;
        private decimal _YXZ3;
        private decimal _YXZ4;
        private decimal _YXZ5;
        public ZPPUBReportTPLJXPJ(Session session) : base(session) { }

        [System.ComponentModel.DisplayName("标准")]
        public ZPPUBReportTPLJXPJMaster ZPPUBReportTPLJXPJMaster { get { return _ZPPUBReportTPLJXPJMaster; } set { SetPropertyValue<ZPPUBReportTPLJXPJMaster>("ZPPUBReportTPLJXPJMaster", ref _ZPPUBReportTPLJXPJMaster, value); } }
        [System.ComponentModel.DisplayName("行业1")]
        public string HY1 { get { return _HY1; } set { SetPropertyValue<string>("HY1", ref _HY1, value); } }
        [System.ComponentModel.DisplayName("行业2")]
        public string HY2 { get { return _HY2; } set { SetPropertyValue<string>("HY2", ref _HY2, value); } }
        [System.ComponentModel.DisplayName("行业3")]
        public string HY3 { get { return _HY3; } set { SetPropertyValue<string>("HY3", ref _HY3, value); } }
        [System.ComponentModel.DisplayName("行业4")]
        public string HY4 { get { return _HY4; } set { SetPropertyValue<string>("HY4", ref _HY4, value); } }
        [System.ComponentModel.DisplayName("行业5")]
        public string HY5 { get { return _HY5; } set { SetPropertyValue<string>("HY5", ref _HY5, value); } }
        [System.ComponentModel.DisplayName("名称")]
        public string Name { get { return _Name; } set { SetPropertyValue<string>("Name", ref _Name, value); } }
        [System.ComponentModel.DisplayName("指标")]
        public string XM { get { return _XM; } set { SetPropertyValue<string>("XM", ref _XM, value); } }
        [System.ComponentModel.DisplayName("优秀值")]
        public decimal YXZ1 { get { return _YXZ1; } set { SetPropertyValue<decimal>("YXZ1", ref _YXZ1, value); } }
        [System.ComponentModel.DisplayName("良好值")]
        public decimal YXZ2 { get { return _YXZ2; } set { SetPropertyValue<decimal>("YXZ2", ref _YXZ2, value); } }
        [System.ComponentModel.DisplayName("平均值")]
        public decimal YXZ3 { get { return _YXZ3; } set { SetPropertyValue<decimal>("YXZ3", ref _YXZ3, value); } }
        [System.ComponentModel.DisplayName("较低值")]
        public decimal YXZ4 { get { return _YXZ4; } set { SetPropertyValue<decimal>("YXZ4", ref _YXZ4, value); } }
        [System.ComponentModel.DisplayName("较差值")]
        public decimal YXZ5 { get { return _YXZ5; } set { SetPropertyValue<decimal>("YXZ5", ref _YXZ5, value); } }
    }
}
