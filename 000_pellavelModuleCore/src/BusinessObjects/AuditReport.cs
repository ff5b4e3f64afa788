/*
 * Persists one line of a report set in the table ZPPUBAUDZJBB, tied to its report through an
 * association and to a report template line. The code, name, type, attribute, total flag,
 * direction and row number are read through from the template. Because they are marked Persistent,
 * their current values are also written to columns on save, so queries can use them without the
 * template. The account figures, reported figures and adjustments are stored; the differences and
 * audited figures are computed on each read.
 */
using System;
using System.ComponentModel;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// A line of a report set: the figures of one template line, as read from the accounts (未审),
    /// as reported (报表数), the adjustments, and the audited figures they give (审定数).
    /// </summary>
    [System.ComponentModel.DisplayName("会计报表项目")]
    [Persistent("ZPPUBAUDZJBB")]
    [DefaultProperty("Name")]
    public class AuditReport : ZPLiteBase
    {
        private ZPPUBAUDZJBB_SearchClass _ZPPUBAUDZJBB_SearchClass;
        private ZPPUBReportTPL _ZPPUBReportTPL;
        private string _Kmmc;
        private decimal _NCWS;
        private decimal _QMWS;
        private decimal _BY;
        private decimal _QC;
        private decimal _SBNC;
        private decimal _SBQM;
        private decimal _NCZXTZ;
        private decimal _NCCFLTZ;
        private decimal _NCZBCY;
        private decimal _QMZXTZ;
        private decimal _QMCFLTZ;
        private decimal _QMZBCY;
        private decimal _SYZQYHJ;
        private decimal _QYQMYS;
        private decimal _HYPJZ;
        private decimal _ZBQZValue;
        private decimal _ZBJSQZValue;
        private EnumJXPJJL _JXPJJL;
        private string _BZGT1;
        private string _ReMark;
        public AuditReport(Session session) : base(session) { }

        /// <summary>
        /// The association name must match the collection on ZPPUBAUDZJBB_SearchClass. Setting this
        /// reference puts the line into that report's list.
        /// </summary>
        [Association("ZPPUBAUDZJBB_SearchClass-ZPPUBAUDZJBBs")]
        [System.ComponentModel.DisplayName("会计报表")]
        public ZPPUBAUDZJBB_SearchClass ZPPUBAUDZJBB_SearchClass { get { return _ZPPUBAUDZJBB_SearchClass; } set { SetPropertyValue<ZPPUBAUDZJBB_SearchClass>("ZPPUBAUDZJBB_SearchClass", ref _ZPPUBAUDZJBB_SearchClass, value); } }
        [System.ComponentModel.DisplayName("报表项目模版")]
        public ZPPUBReportTPL ZPPUBReportTPL { get { return _ZPPUBReportTPL; } set { SetPropertyValue<ZPPUBReportTPL>("ZPPUBReportTPL", ref _ZPPUBReportTPL, value); } }
        /// <summary>
        /// Every template-derived property falls back to a fixed value when no template is set:
        /// empty text here and for Name, Z for the type, 空 for the attribute, the zero value for
        /// the total flag, 借 for the direction and 0 for the row number.
        /// </summary>
        [Persistent]
        [System.ComponentModel.DisplayName("代码")]
        public string Code { get { return ZPPUBReportTPL == null ? "" : ZPPUBReportTPL.Code; } }
        [Persistent]
        [System.ComponentModel.DisplayName("项目")]
        public string Name { get { return ZPPUBReportTPL == null ? "" : ZPPUBReportTPL.Name; } }
        [Persistent]
        [System.ComponentModel.DisplayName("报表类型")]
        public EnumReportType ReportType { get { return ZPPUBReportTPL == null ? EnumReportType.Z : ZPPUBReportTPL.ReportType; } }
        [Persistent]
        [System.ComponentModel.DisplayName("项目属性")]
        public EnumReportXMSX ReportXMSX { get { return ZPPUBReportTPL == null ? EnumReportXMSX.空 : ZPPUBReportTPL.ReportXMSX; } }
        [Persistent]
        [System.ComponentModel.DisplayName("合计项目")]
        public EnumReportXMZC ReportXMZC { get { return ZPPUBReportTPL == null ? 0 : ZPPUBReportTPL.ReportXMZC; } }
        [Persistent]
        [System.ComponentModel.DisplayName("方向")]
        public EnumReportFDC1 FDC { get { return ZPPUBReportTPL == null ? EnumReportFDC1.借 : ZPPUBReportTPL.FDC; } }
        [Persistent]
        [System.ComponentModel.DisplayName("行次")]
        public int SeqId { get { return ZPPUBReportTPL == null ? 0 : ZPPUBReportTPL.SeqId; } }
        /// <summary>
        /// Not Persistent, so the year is never stored on the line. It is read from the parent
        /// report each time and is 0 while the line has no report.
        /// </summary>
        [System.ComponentModel.DisplayName("报表年度")]
        public ushort End_Year { get { return ZPPUBAUDZJBB_SearchClass == null ? (ushort)0 : ZPPUBAUDZJBB_SearchClass.End_Year; } }
        /// <summary>
        /// Unlimited size makes this a long-text column, so the formula text has no length cap.
        /// </summary>
        [Size(SizeAttribute.Unlimited)]
        [System.ComponentModel.DisplayName("取数公式")]
        public string Kmmc { get { return _Kmmc; } set { SetPropertyValue<string>("Kmmc", ref _Kmmc, value); } }
        [System.ComponentModel.DisplayName("年初未审数")]
        public decimal NCWS { get { return _NCWS; } set { SetPropertyValue<decimal>("NCWS", ref _NCWS, value); } }
        [System.ComponentModel.DisplayName("期末未审数")]
        public decimal QMWS { get { return _QMWS; } set { SetPropertyValue<decimal>("QMWS", ref _QMWS, value); } }
        [System.ComponentModel.DisplayName("本期数")]
        public decimal BY { get { return _BY; } set { SetPropertyValue<decimal>("BY", ref _BY, value); } }
        [System.ComponentModel.DisplayName("期初数")]
        public decimal QC { get { return _QC; } set { SetPropertyValue<decimal>("QC", ref _QC, value); } }
        [System.ComponentModel.DisplayName("年初报表数")]
        public decimal SBNC { get { return _SBNC; } set { SetPropertyValue<decimal>("SBNC", ref _SBNC, value); } }
        [System.ComponentModel.DisplayName("期末报表数")]
        public decimal SBQM { get { return _SBQM; } set { SetPropertyValue<decimal>("SBQM", ref _SBQM, value); } }
        /// <summary>
        /// Both differences are reported minus account and are never stored. For example, SBNC 1200
        /// and NCWS 1000 give SBNCCY 200, and a negative result means the accounts exceed the
        /// report.
        /// </summary>
        [System.ComponentModel.DisplayName("年初账表差异")]
        public decimal SBNCCY { get { return SBNC - NCWS; } }
        [System.ComponentModel.DisplayName("期末账表差异")]
        public decimal SBQMCY { get { return SBQM - QMWS; } }
        [System.ComponentModel.DisplayName("年初折旧调整")]
        public decimal NCZXTZ { get { return _NCZXTZ; } set { SetPropertyValue<decimal>("NCZXTZ", ref _NCZXTZ, value); } }
        [System.ComponentModel.DisplayName("年初长期待摊调整")]
        public decimal NCCFLTZ { get { return _NCCFLTZ; } set { SetPropertyValue<decimal>("NCCFLTZ", ref _NCCFLTZ, value); } }
        /// <summary>
        /// NCZBCY is entered separately and is not filled from SBNCCY here. If the other two
        /// adjustments are 0 and NCZBCY is set equal to SBNCCY, then NCOK = NCWS + (SBNC − NCWS) =
        /// SBNC.
        /// </summary>
        [System.ComponentModel.DisplayName("年初账表差异调整")]
        public decimal NCZBCY { get { return _NCZBCY; } set { SetPropertyValue<decimal>("NCZBCY", ref _NCZBCY, value); } }
        [System.ComponentModel.DisplayName("期末折旧调整")]
        public decimal QMZXTZ { get { return _QMZXTZ; } set { SetPropertyValue<decimal>("QMZXTZ", ref _QMZXTZ, value); } }
        [System.ComponentModel.DisplayName("期末长期待摊调整")]
        public decimal QMCFLTZ { get { return _QMCFLTZ; } set { SetPropertyValue<decimal>("QMCFLTZ", ref _QMCFLTZ, value); } }
        [System.ComponentModel.DisplayName("期末账表差异调整")]
        public decimal QMZBCY { get { return _QMZBCY; } set { SetPropertyValue<decimal>("QMZBCY", ref _QMZBCY, value); } }
        /// <summary>
        /// Audited figure = account figure plus the three adjustments. For example, NCWS 1000,
        /// NCZXTZ −50, NCCFLTZ 0 and NCZBCY 200 give NCOK 1150. QMOK adds the period-end members in
        /// the same way.
        /// </summary>
        [System.ComponentModel.DisplayName("年初审定数")]
        public decimal NCOK { get { return NCWS + NCZXTZ + NCCFLTZ + NCZBCY; } }
        [System.ComponentModel.DisplayName("期末审定数")]
        public decimal QMOK { get { return QMWS + QMZXTZ + QMCFLTZ + QMZBCY; } }
        [System.ComponentModel.DisplayName("所有者权益合计")]
        public decimal SYZQYHJ { get { return _SYZQYHJ; } set { SetPropertyValue<decimal>("SYZQYHJ", ref _SYZQYHJ, value); } }
        [System.ComponentModel.DisplayName("期末预算数")]
        public decimal QYQMYS { get { return _QYQMYS; } set { SetPropertyValue<decimal>("QYQMYS", ref _QYQMYS, value); } }
        [System.ComponentModel.DisplayName("行业评价值")]
        public decimal HYPJZ { get { return _HYPJZ; } set { SetPropertyValue<decimal>("HYPJZ", ref _HYPJZ, value); } }
        [System.ComponentModel.DisplayName("指标权重")]
        public decimal ZBQZValue { get { return _ZBQZValue; } set { SetPropertyValue<decimal>("ZBQZValue", ref _ZBQZValue, value); } }
        [System.ComponentModel.DisplayName("指标计算权重")]
        public decimal ZBJSQZValue { get { return _ZBJSQZValue; } set { SetPropertyValue<decimal>("ZBJSQZValue", ref _ZBJSQZValue, value); } }
        [System.ComponentModel.DisplayName("绩效评价结论")]
        public EnumJXPJJL JXPJJL { get { return _JXPJJL; } set { SetPropertyValue<EnumJXPJJL>("JXPJJL", ref _JXPJJL, value); } }
        [System.ComponentModel.DisplayName("核对")]
        public string BZGT1 { get { return _BZGT1; } set { SetPropertyValue<string>("BZGT1", ref _BZGT1, value); } }
        [Size(SizeAttribute.Unlimited)]
        [System.ComponentModel.DisplayName("备注")]
        public string ReMark { get { return _ReMark; } set { SetPropertyValue<string>("ReMark", ref _ReMark, value); } }

        /// <summary>
        /// With no template, Code and Name are both empty, so the line shows as a single space.
        /// </summary>
        public override string ToString() { return Code + " " + Name; }
    }
}
