/*
 * A named template that owns its ZPPUBZBFXitem indicators and records which DevExpress chart type
 * presents them.
 */
using System;
using System.ComponentModel;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// A template of the financial indicator analysis of reports (财务指标模版): its indicators and chart.
    /// </summary>
    [System.ComponentModel.DisplayName("财务指标模版")]
    [DefaultProperty("Name")]
    public class ZPPUBCWZBMBMaster : ZPPLiteBase
    {
        private string _Name;
        private DevExpress.ExpressApp.ChartType _ChartType;
        public ZPPUBCWZBMBMaster(Session session) : base(session) { }

        [System.ComponentModel.DisplayName("名称")]
        public string Name { get { return _Name; } set { SetPropertyValue<string>("Name", ref _Name, value); } }
        [System.ComponentModel.DisplayName("图表类型")]
        public DevExpress.ExpressApp.ChartType ChartType { get { return _ChartType; } set { SetPropertyValue<DevExpress.ExpressApp.ChartType>("ChartType", ref _ChartType, value); } }
        /// <summary>
        /// Aggregated, so the indicators are saved with the template and deleted along with it; the
        /// association name must match the one on ZPPUBZBFXitem.
        /// </summary>
        [Association("ZPPUBCWZBMBMaster-ZPPUBZBFXitems")]
        [Aggregated]
        [System.ComponentModel.DisplayName("指标")]
        public XPCollection<ZPPUBZBFXitem> ZPPUBZBFXitems { get { return GetCollection<ZPPUBZBFXitem>("ZPPUBZBFXitems"); } }

        /// <summary>
        /// Returns null when Name is unset, and DefaultProperty points to the same Name.
        /// </summary>
        public override string ToString() { return Name; }
    }
}
