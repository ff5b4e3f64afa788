using System;
using System.ComponentModel;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// A multi-year analysis of credit and payments (信贷付款多年度分析).
    /// </summary>
    [System.ComponentModel.DisplayName("信贷付款多年度分析")]
    [NonPersistent]
    public class ZPPUBAUDXDFK_DNFX_SearchClass : ZPAudLiteBase
    {
        public ZPPUBAUDXDFK_DNFX_SearchClass(Session session) : base(session) { }


        XPCollection<ZPPUBDTCaptionThree> captions;
        /// <summary>The captions of the result's columns, as the analysis gives them.</summary>
        [System.ComponentModel.DisplayName("列标题")]
        public XPCollection<ZPPUBDTCaptionThree> XPZPPUBDTCaptionThrees
        {
            get { return captions ?? (captions = new XPCollection<ZPPUBDTCaptionThree>(Session, false)); }
        }
    }
}
