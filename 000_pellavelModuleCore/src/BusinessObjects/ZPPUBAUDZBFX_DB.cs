/*
 * Stores the outcome of an indicator analysis for one year: the template it used, the year, the
 * value, the audit focus text and the time of the analysis. Kept rows let later analyses compare
 * years.
 */
using System;
using System.ComponentModel;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// The stored result of an indicator analysis of a year, for the multi-year comparison.
    /// </summary>
    [System.ComponentModel.DisplayName("指标分析结果")]
    [DefaultProperty("Year")]
    public class ZPPUBAUDZBFX_DB : ZPAudCwcxLiteBase
    {
        /// <summary>
        /// May be null. Nothing here requires a template to be set.
        /// </summary>
        private ZPPUBZBFXMaster _ZPPUBZBFXMaster;
        private ushort _Year;
        private decimal _BCXValue;
        private string _XTAudGZD;
        private DateTime _CreateDate;
        public ZPPUBAUDZBFX_DB(Session session) : base(session) { }

        [System.ComponentModel.DisplayName("指标分析模版")]
        public ZPPUBZBFXMaster ZPPUBZBFXMaster { get { return _ZPPUBZBFXMaster; } set { SetPropertyValue<ZPPUBZBFXMaster>("ZPPUBZBFXMaster", ref _ZPPUBZBFXMaster, value); } }
        [System.ComponentModel.DisplayName("年度")]
        public ushort Year { get { return _Year; } set { SetPropertyValue<ushort>("Year", ref _Year, value); } }
        /// <summary>
        /// A single decimal for the whole year.
        /// </summary>
        [System.ComponentModel.DisplayName("分析值")]
        public decimal BCXValue { get { return _BCXValue; } set { SetPropertyValue<decimal>("BCXValue", ref _BCXValue, value); } }
        /// <summary>
        /// With an unlimited size, long focus notes are not cut to the default string length.
        /// </summary>
        [Size(SizeAttribute.Unlimited)]
        [System.ComponentModel.DisplayName("审计关注点")]
        public string XTAudGZD { get { return _XTAudGZD; } set { SetPropertyValue<string>("XTAudGZD", ref _XTAudGZD, value); } }
        /// <summary>
        /// No default is set here. A new row keeps DateTime's default until something assigns it.
        /// </summary>
        [System.ComponentModel.DisplayName("分析时间")]
        public DateTime CreateDate { get { return _CreateDate; } set { SetPropertyValue<DateTime>("CreateDate", ref _CreateDate, value); } }
    }
}
