/*
 * Defines a persistent indicator-analysis template. It holds a name, an industry string, an XAF
 * ChartType and an aggregated collection of ZPPUBZBFXitem indicators joined through the
 * "ZPPUBZBFXMaster-ZPPUBZBFXitems" association.
 */
using System;
using System.ComponentModel;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// A template of the indicator analysis (指标分析模版): its items, industry and chart.
    /// </summary>
    [System.ComponentModel.DisplayName("指标分析模版")]
    [DefaultProperty("Name")]
    public class ZPPUBZBFXMaster : ZPPLiteBase
    {
        private string _Name;
        /// <summary>
        /// AudHY is plain text, not a reference to another object, so comparing industries means
        /// comparing strings.
        /// </summary>
        private string _AudHY;
        private DevExpress.ExpressApp.ChartType _ChartType;
        public ZPPUBZBFXMaster(Session session) : base(session) { }

        [System.ComponentModel.DisplayName("名称")]
        public string Name { get { return _Name; } set { SetPropertyValue<string>("Name", ref _Name, value); } }
        [System.ComponentModel.DisplayName("行业")]
        public string AudHY { get { return _AudHY; } set { SetPropertyValue<string>("AudHY", ref _AudHY, value); } }
        [System.ComponentModel.DisplayName("图表类型")]
        public DevExpress.ExpressApp.ChartType ChartType { get { return _ChartType; } set { SetPropertyValue<DevExpress.ExpressApp.ChartType>("ChartType", ref _ChartType, value); } }
        /// <summary>
        /// Adding an item here sets that item's ZPPUBZBFXMaster reference, and setting the
        /// reference adds it here. Being Aggregated, the items are deleted with the template.
        /// </summary>
        [Association("ZPPUBZBFXMaster-ZPPUBZBFXitems")]
        [Aggregated]
        [System.ComponentModel.DisplayName("指标")]
        public XPCollection<ZPPUBZBFXitem> ZPPUBZBFXitems { get { return GetCollection<ZPPUBZBFXitem>("ZPPUBZBFXitems"); } }

        /// <summary>
        /// Returns Name, which is null until it is set.
        /// </summary>
        public override string ToString() { return Name; }
    }
}
