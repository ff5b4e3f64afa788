/*
 * A transient object for picking a benchmark set: NonPersistent means XPO creates no table for it,
 * so its values live only in memory. It derives from ZPAudLiteBase rather than ZPPLiteBase like
 * the stored classes, and mirrors ZPPUBReportTPLJXPJMaster.Year plus the HY1 to HY5 and Name
 * members of ZPPUBReportTPLJXPJ.
 */
using System;
using System.ComponentModel;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// A performance-evaluation benchmark set to choose: its year, industry levels and name.
    /// </summary>
    [System.ComponentModel.DisplayName("企业绩效评价标准")]
    [NonPersistent]
    public class ZPPUBReportTPLSel : ZPAudLiteBase
    {
        /// <summary>
        /// Year is a ushort like the stored master's Year, so a chosen value compares with it
        /// without conversion; a new object holds 0.
        /// </summary>
        private ushort _Year;
        private string _HY1;
        private string _HY2;
        private string _HY3;
        private string _HY4;
        private string _HY5;
        private string _Name;
        public ZPPUBReportTPLSel(Session session) : base(session) { }

        [System.ComponentModel.DisplayName("年度")]
        public ushort Year { get { return _Year; } set { SetPropertyValue<ushort>("Year", ref _Year, value); } }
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
    }
}
