using System;
using System.ComponentModel;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// A multi-year analysis of a statement (报表多年度分析) up to a year.
    /// </summary>
    [System.ComponentModel.DisplayName("报表多年度分析")]
    [NonPersistent]
    public class ZPPUBAUDZJBBDNFX_SearchClass : ZPAudLiteBase
    {
        private short _ZPPUBSYSFlag;
        private bool _HTYX;
        private ushort _End_Year;
        private EnumReportType _ReportType;
        public ZPPUBAUDZJBBDNFX_SearchClass(Session session) : base(session) { }

        [Browsable(false)]
        [System.ComponentModel.DisplayName("取数方式")]
        public short ZPPUBSYSFlag { get { return _ZPPUBSYSFlag; } set { SetPropertyValue<short>("ZPPUBSYSFlag", ref _ZPPUBSYSFlag, value); } }
        [System.ComponentModel.DisplayName("后台运行")]
        public bool HTYX { get { return _HTYX; } set { SetPropertyValue<bool>("HTYX", ref _HTYX, value); } }
        [System.ComponentModel.DisplayName("截止年度")]
        public ushort End_Year { get { return _End_Year; } set { SetPropertyValue<ushort>("End_Year", ref _End_Year, value); } }
        [System.ComponentModel.DisplayName("报表类型")]
        public EnumReportType ReportType { get { return _ReportType; } set { SetPropertyValue<EnumReportType>("ReportType", ref _ReportType, value); } }

        XPCollection<ZPPUBAUDZJBBDNFX> result;
        /// <summary>The rows the analysis gives.</summary>
        [System.ComponentModel.DisplayName("分析结果")]
        public XPCollection<ZPPUBAUDZJBBDNFX> SearchClassResult
        {
            get { return result ?? (result = new XPCollection<ZPPUBAUDZJBBDNFX>(Session, false)); }
        }

        XPCollection<ZPPUBDTCaptionThree> captions;
        /// <summary>The captions of the result's columns, as the analysis gives them.</summary>
        [System.ComponentModel.DisplayName("列标题")]
        public XPCollection<ZPPUBDTCaptionThree> XPZPPUBDTCaptionThrees
        {
            get { return captions ?? (captions = new XPCollection<ZPPUBDTCaptionThree>(Session, false)); }
        }

        /// <summary>
        /// The analysis that fills the result and its captions is made by the indicator analysis
        /// (财务指标分析) of the product, which is not part of this program: the result stays empty.
        /// </summary>
        public void DoSearch()
        {
        }
    }
}
