using System;
using System.ComponentModel;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// A template of the financial indicator analysis of reports (财务指标模版), with its chart.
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

        public override string ToString() { return Name; }
    }
}
