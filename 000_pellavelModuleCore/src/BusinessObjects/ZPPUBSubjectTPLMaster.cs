using System.ComponentModel;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// A subject mapping template (对应科目对照模版), chosen in a work template group.
    /// </summary>
    [System.ComponentModel.DisplayName("科目对照模版")]
    [DefaultProperty("Name")]
    public class ZPPUBSubjectTPLMaster : ZPPLiteBase
    {
        private string _Name;
        public ZPPUBSubjectTPLMaster(Session session) : base(session) { }

        public string Name { get { return _Name; } set { SetPropertyValue<string>("Name", ref _Name, value); } }
    }
}
