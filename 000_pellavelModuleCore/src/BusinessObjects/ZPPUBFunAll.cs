using System;
using System.ComponentModel;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// A function of the menu, with the indicator template or the criteria it opens with.
    /// </summary>
    [System.ComponentModel.DisplayName("功能")]
    public class ZPPUBFunAll : ZPPLiteBase
    {
        private Guid _ZPPUBZBFXMaster;
        private string _Criteria;
        public ZPPUBFunAll(Session session) : base(session) { }

        [System.ComponentModel.DisplayName("指标分析模版")]
        public Guid ZPPUBZBFXMaster { get { return _ZPPUBZBFXMaster; } set { SetPropertyValue<Guid>("ZPPUBZBFXMaster", ref _ZPPUBZBFXMaster, value); } }
        [Size(SizeAttribute.Unlimited)]
        [System.ComponentModel.DisplayName("条件")]
        public string Criteria { get { return _Criteria; } set { SetPropertyValue<string>("Criteria", ref _Criteria, value); } }
    }
}
