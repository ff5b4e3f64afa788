using System;
using System.ComponentModel;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// A cash-flow template: the set of cash-flow items a template group uses.
    /// </summary>
    [System.ComponentModel.DisplayName("现金流量模版")]
    [DefaultProperty("Name")]
    public class ZPPUBXJLLMaster : ZPPLiteBase
    {
        private string _Name;
        public ZPPUBXJLLMaster(Session session) : base(session) { }

        [System.ComponentModel.DisplayName("名称")]
        public string Name { get { return _Name; } set { SetPropertyValue<string>("Name", ref _Name, value); } }

        public override string ToString() { return Name; }
    }
}
