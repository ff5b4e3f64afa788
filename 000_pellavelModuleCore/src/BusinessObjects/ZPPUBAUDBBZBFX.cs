using System;
using System.ComponentModel;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// A row of a financial indicator analysis of reports (报表指标分析): a period and its indicators'
    /// values, as in the indicator analysis. It is made by the analysis (DoSearch) and not stored.
    /// </summary>
    [System.ComponentModel.DisplayName("报表指标分析结果")]
    [NonPersistent]
    public class ZPPUBAUDBBZBFX : ZPPUBAUDZBFX
    {
        public ZPPUBAUDBBZBFX(Session session) : base(session) { }
    }
}
