/*
 * Holds one line of a report template as an XPO persistent object: its owning template, report
 * type, row number, code and name, the formula for its figures, several enum attributes, three
 * decimal benchmark values and five more formula strings for opening, closing and budget figures.
 * All six formula strings are mapped as unlimited text, and ToString joins code and name for
 * display.
 */
using System;
using System.ComponentModel;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// A line of a report template: its statement, row, name, the formula its figures are read
    /// by (Kmmc) and the benchmark values of its indicator.
    /// </summary>
    [System.ComponentModel.DisplayName("会计报表项目模版")]
    [DefaultProperty("Name")]
    public class ZPPUBReportTPL : ZPPLiteBase
    {
        /// <summary>
        /// A one-way reference: there is no Association attribute, and ZPPUBReportTPLMaster has no
        /// collection of its lines, so a template's lines are found by querying on this property.
        /// </summary>
        private ZPPUBReportTPLMaster _ZPPUBReportTPLMaster;
        private EnumReportType _ReportType;
        /// <summary>
        /// SeqId is a plain int; the class does not check that it is unique within a template or
        /// that it lies within the master's row limits.
        /// </summary>
        private int _SeqId;
        private string _Code;
        private string _Name;
        private string _Kmmc;
        private EnumReportXMSX _ReportXMSX;
        private EnumReportXMZC _ReportXMZC;
        /// <summary>
        /// FDC is typed EnumReportFDC1 under a shorter name; SetPropertyValue gets the property
        /// name FDC, not the type's.
        /// </summary>
        private EnumReportFDC1 _FDC;
        private EnumReportZBType _ReportZBType;
        /// <summary>
        /// The three decimals have no bounds or relation enforced here; ZBQZValue and ZBJSQZValue
        /// are set independently, and a new line holds 0 in each.
        /// </summary>
        private decimal _HYPJZ;
        private decimal _ZBQZValue;
        private decimal _ZBJSQZValue;
        private string _NCWSBDS;
        private string _SBNCBDS;
        private string _QMWSBDS;
        private string _SBQMBDS;
        private string _QYQMYSBDS;
        public ZPPUBReportTPL(Session session) : base(session) { }

        [System.ComponentModel.DisplayName("会计报表模版")]
        public ZPPUBReportTPLMaster ZPPUBReportTPLMaster { get { return _ZPPUBReportTPLMaster; } set { SetPropertyValue<ZPPUBReportTPLMaster>("ZPPUBReportTPLMaster", ref _ZPPUBReportTPLMaster, value); } }
        [System.ComponentModel.DisplayName("报表类型")]
        public EnumReportType ReportType { get { return _ReportType; } set { SetPropertyValue<EnumReportType>("ReportType", ref _ReportType, value); } }
        [System.ComponentModel.DisplayName("行次")]
        public int SeqId { get { return _SeqId; } set { SetPropertyValue<int>("SeqId", ref _SeqId, value); } }
        [System.ComponentModel.DisplayName("代码")]
        public string Code { get { return _Code; } set { SetPropertyValue<string>("Code", ref _Code, value); } }
        [System.ComponentModel.DisplayName("项目")]
        public string Name { get { return _Name; } set { SetPropertyValue<string>("Name", ref _Name, value); } }
        /// <summary>
        /// Size(SizeAttribute.Unlimited) maps this and the five formulas below to unlimited-length
        /// text columns, so long formulas are not cut to the default string size.
        /// </summary>
        [Size(SizeAttribute.Unlimited)]
        [System.ComponentModel.DisplayName("取数公式")]
        public string Kmmc { get { return _Kmmc; } set { SetPropertyValue<string>("Kmmc", ref _Kmmc, value); } }
        [System.ComponentModel.DisplayName("项目属性")]
        public EnumReportXMSX ReportXMSX { get { return _ReportXMSX; } set { SetPropertyValue<EnumReportXMSX>("ReportXMSX", ref _ReportXMSX, value); } }
        [System.ComponentModel.DisplayName("合计项目")]
        public EnumReportXMZC ReportXMZC { get { return _ReportXMZC; } set { SetPropertyValue<EnumReportXMZC>("ReportXMZC", ref _ReportXMZC, value); } }
        [System.ComponentModel.DisplayName("方向")]
        public EnumReportFDC1 FDC { get { return _FDC; } set { SetPropertyValue<EnumReportFDC1>("FDC", ref _FDC, value); } }
        [System.ComponentModel.DisplayName("指标类型")]
        public EnumReportZBType ReportZBType { get { return _ReportZBType; } set { SetPropertyValue<EnumReportZBType>("ReportZBType", ref _ReportZBType, value); } }
        [System.ComponentModel.DisplayName("行业评价值")]
        public decimal HYPJZ { get { return _HYPJZ; } set { SetPropertyValue<decimal>("HYPJZ", ref _HYPJZ, value); } }
        [System.ComponentModel.DisplayName("指标权重")]
        public decimal ZBQZValue { get { return _ZBQZValue; } set { SetPropertyValue<decimal>("ZBQZValue", ref _ZBQZValue, value); } }
        [System.ComponentModel.DisplayName("指标计算权重")]
        public decimal ZBJSQZValue { get { return _ZBJSQZValue; } set { SetPropertyValue<decimal>("ZBJSQZValue", ref _ZBJSQZValue, value); } }
        [Size(SizeAttribute.Unlimited)]
        [System.ComponentModel.DisplayName("年初未审数公式")]
        public string NCWSBDS { get { return _NCWSBDS; } set { SetPropertyValue<string>("NCWSBDS", ref _NCWSBDS, value); } }
        [Size(SizeAttribute.Unlimited)]
        [System.ComponentModel.DisplayName("年初报表数公式")]
        public string SBNCBDS { get { return _SBNCBDS; } set { SetPropertyValue<string>("SBNCBDS", ref _SBNCBDS, value); } }
        [Size(SizeAttribute.Unlimited)]
        [System.ComponentModel.DisplayName("期末未审数公式")]
        public string QMWSBDS { get { return _QMWSBDS; } set { SetPropertyValue<string>("QMWSBDS", ref _QMWSBDS, value); } }
        [Size(SizeAttribute.Unlimited)]
        [System.ComponentModel.DisplayName("期末报表数公式")]
        public string SBQMBDS { get { return _SBQMBDS; } set { SetPropertyValue<string>("SBQMBDS", ref _SBQMBDS, value); } }
        [Size(SizeAttribute.Unlimited)]
        [System.ComponentModel.DisplayName("期末预算数公式")]
        public string QYQMYSBDS { get { return _QYQMYSBDS; } set { SetPropertyValue<string>("QYQMYSBDS", ref _QYQMYSBDS, value); } }

        /// <summary>
        /// Concatenation treats null as empty: Code 1001 with Name Cash shows as "1001 Cash", a
        /// line with no code as " Cash", and one with neither as a single space.
        /// </summary>
        public override string ToString() { return Code + " " + Name; }
    }
}
