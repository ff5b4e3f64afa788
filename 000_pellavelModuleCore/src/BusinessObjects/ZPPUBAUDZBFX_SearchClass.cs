using System;
using System.ComponentModel;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// An indicator analysis (指标分析) of a template over a period.
    /// </summary>
    [System.ComponentModel.DisplayName("指标分析")]
    [NonPersistent]
    public class ZPPUBAUDZBFX_SearchClass : ZPAudLiteBase
    {
        private ZPPUBZBFXMaster _ZPPUBZBFXMaster;
        private string _ZBFXMastercriteriastr;
        private ushort _Begin_Year;
        private ushort _Begin_Month;
        private ushort _End_Year;
        private ushort _End_Month;
        private EnumAudZBFXNY _ZBFXNY;
        private bool _HTYX;
        private decimal _BCXValue;
        private string _AudGZD;
        private string _ValueMember;
        private string _MemberCaption;
        public ZPPUBAUDZBFX_SearchClass(Session session) : base(session) { }

        [System.ComponentModel.DisplayName("指标分析模版")]
        public ZPPUBZBFXMaster ZPPUBZBFXMaster { get { return _ZPPUBZBFXMaster; } set { SetPropertyValue<ZPPUBZBFXMaster>("ZPPUBZBFXMaster", ref _ZPPUBZBFXMaster, value); } }
        [Browsable(false)]
        [System.ComponentModel.DisplayName("模版条件")]
        public string ZBFXMastercriteriastr { get { return _ZBFXMastercriteriastr; } set { SetPropertyValue<string>("ZBFXMastercriteriastr", ref _ZBFXMastercriteriastr, value); } }
        [System.ComponentModel.DisplayName("起始年度")]
        public ushort Begin_Year { get { return _Begin_Year; } set { SetPropertyValue<ushort>("Begin_Year", ref _Begin_Year, value); } }
        [System.ComponentModel.DisplayName("起始月份")]
        public ushort Begin_Month { get { return _Begin_Month; } set { SetPropertyValue<ushort>("Begin_Month", ref _Begin_Month, value); } }
        [System.ComponentModel.DisplayName("截止年度")]
        public ushort End_Year { get { return _End_Year; } set { SetPropertyValue<ushort>("End_Year", ref _End_Year, value); } }
        [System.ComponentModel.DisplayName("截止月份")]
        public ushort End_Month { get { return _End_Month; } set { SetPropertyValue<ushort>("End_Month", ref _End_Month, value); } }
        [System.ComponentModel.DisplayName("分析期间")]
        public EnumAudZBFXNY ZBFXNY { get { return _ZBFXNY; } set { SetPropertyValue<EnumAudZBFXNY>("ZBFXNY", ref _ZBFXNY, value); } }
        [System.ComponentModel.DisplayName("后台运行")]
        public bool HTYX { get { return _HTYX; } set { SetPropertyValue<bool>("HTYX", ref _HTYX, value); } }
        [System.ComponentModel.DisplayName("分析值")]
        public decimal BCXValue { get { return _BCXValue; } set { SetPropertyValue<decimal>("BCXValue", ref _BCXValue, value); } }
        [Size(SizeAttribute.Unlimited)]
        [System.ComponentModel.DisplayName("审计关注点")]
        public string AudGZD { get { return _AudGZD; } set { SetPropertyValue<string>("AudGZD", ref _AudGZD, value); } }
        [Browsable(false)]
        [System.ComponentModel.DisplayName("值字段")]
        public string ValueMember { get { return _ValueMember; } set { SetPropertyValue<string>("ValueMember", ref _ValueMember, value); } }
        [Browsable(false)]
        [System.ComponentModel.DisplayName("值标题")]
        public string MemberCaption { get { return _MemberCaption; } set { SetPropertyValue<string>("MemberCaption", ref _MemberCaption, value); } }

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
