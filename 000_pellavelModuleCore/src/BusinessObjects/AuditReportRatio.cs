/*
 * Persists one line of a statement's structure analysis in the table ZPPUBAUDZJBBFX, holding prior
 * and current figures, their stored shares and three rank values. ReportType and ReportXMSX mirror
 * the template line, and the change amount and rate are computed from SNS and BNS. All four are
 * marked Persistent, so their values at save time are written to columns.
 */
using System;
using System.ComponentModel;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// A line of the structure analysis of a statement (比较百分比): the line's prior and current
    /// figures, their share of the section total, the change, and its ranks among the largest.
    /// </summary>
    [System.ComponentModel.DisplayName("报表结构分析")]
    [Persistent("ZPPUBAUDZJBBFX")]
    [DefaultProperty("ZPPUBReportTPL")]
    public class AuditReportRatio : ZPLiteBase
    {
        private ZPPUBAUDZJBB_SearchClass _ZPPUBAUDZJBB_SearchClass;
        private ZPPUBReportTPL _ZPPUBReportTPL;
        private decimal _SNS;
        private decimal _BNS;
        private decimal _SNSBFB;
        private decimal _BNSBFB;
        private EnumAudZLQMax _QZQMax;
        private EnumAudZLQMax _ZJQMax;
        private EnumAudZLQMax _ZJBLQMax;
        public AuditReportRatio(Session session) : base(session) { }

        /// <summary>
        /// A plain reference with no Association, so XPO keeps no collection of these lines on the
        /// report side, and End_Year is 0 while it is null.
        /// </summary>
        [System.ComponentModel.DisplayName("会计报表")]
        public ZPPUBAUDZJBB_SearchClass ZPPUBAUDZJBB_SearchClass { get { return _ZPPUBAUDZJBB_SearchClass; } set { SetPropertyValue<ZPPUBAUDZJBB_SearchClass>("ZPPUBAUDZJBB_SearchClass", ref _ZPPUBAUDZJBB_SearchClass, value); } }
        [System.ComponentModel.DisplayName("报表项目")]
        public ZPPUBReportTPL ZPPUBReportTPL { get { return _ZPPUBReportTPL; } set { SetPropertyValue<ZPPUBReportTPL>("ZPPUBReportTPL", ref _ZPPUBReportTPL, value); } }
        [Persistent]
        [System.ComponentModel.DisplayName("报表类型")]
        public EnumReportType ReportType { get { return ZPPUBReportTPL == null ? EnumReportType.Z : ZPPUBReportTPL.ReportType; } }
        [Persistent]
        [System.ComponentModel.DisplayName("项目属性")]
        public EnumReportXMSX ReportXMSX { get { return ZPPUBReportTPL == null ? EnumReportXMSX.空 : ZPPUBReportTPL.ReportXMSX; } }
        [System.ComponentModel.DisplayName("报表年度")]
        public ushort End_Year { get { return ZPPUBAUDZJBB_SearchClass == null ? (ushort)0 : ZPPUBAUDZJBB_SearchClass.End_Year; } }
        [System.ComponentModel.DisplayName("上年数")]
        public decimal SNS { get { return _SNS; } set { SetPropertyValue<decimal>("SNS", ref _SNS, value); } }
        [System.ComponentModel.DisplayName("本年数")]
        public decimal BNS { get { return _BNS; } set { SetPropertyValue<decimal>("BNS", ref _BNS, value); } }
        /// <summary>
        /// The two shares are stored values that whoever builds the line sets. Nothing here
        /// recomputes them from SNS or BNS.
        /// </summary>
        [System.ComponentModel.DisplayName("上年数%")]
        public decimal SNSBFB { get { return _SNSBFB; } set { SetPropertyValue<decimal>("SNSBFB", ref _SNSBFB, value); } }
        [System.ComponentModel.DisplayName("本年数%")]
        public decimal BNSBFB { get { return _BNSBFB; } set { SetPropertyValue<decimal>("BNSBFB", ref _BNSBFB, value); } }
        [Persistent]
        [System.ComponentModel.DisplayName("变动额")]
        public decimal CY { get { return BNS - SNS; } }
        /// <summary>
        /// Change rate in percent, with 0 when SNS is 0, so there is no division by zero. For
        /// example, SNS 200 and BNS 250 give CY 50 and a rate of 25. With SNS −100 and BNS −50, CY
        /// is 50 and the rate is −50, because the sign follows SNS.
        /// </summary>
        [Persistent]
        [System.ComponentModel.DisplayName("变动%")]
        public decimal CYBFB { get { return SNS == 0 ? 0 : CY * 100 / SNS; } }
        /// <summary>
        /// The three ranks are stored enum values, set from outside this class, and are not
        /// recomputed when the figures change.
        /// </summary>
        [System.ComponentModel.DisplayName("比重排名")]
        public EnumAudZLQMax QZQMax { get { return _QZQMax; } set { SetPropertyValue<EnumAudZLQMax>("QZQMax", ref _QZQMax, value); } }
        [System.ComponentModel.DisplayName("变动额排名")]
        public EnumAudZLQMax ZJQMax { get { return _ZJQMax; } set { SetPropertyValue<EnumAudZLQMax>("ZJQMax", ref _ZJQMax, value); } }
        [System.ComponentModel.DisplayName("变动率排名")]
        public EnumAudZLQMax ZJBLQMax { get { return _ZJBLQMax; } set { SetPropertyValue<EnumAudZLQMax>("ZJBLQMax", ref _ZJBLQMax, value); } }
    }
}
