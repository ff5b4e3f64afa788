using System;
using System.ComponentModel;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// An item of a subject mapping template.
    /// </summary>
    [System.ComponentModel.DisplayName("科目对照模版项目")]
    [DefaultProperty("Name")]
    public class ZPPUBSubjectTPLItem : ZPPLiteBase
    {
        private string _Name;
        private ZPPUBSubjectTPLMaster _ZPPUBSubjectTPLMaster;
        public ZPPUBSubjectTPLItem(Session session) : base(session) { }

        [System.ComponentModel.DisplayName("名称")]
        public string Name { get { return _Name; } set { SetPropertyValue<string>("Name", ref _Name, value); } }
        [System.ComponentModel.DisplayName("科目对照模版")]
        public ZPPUBSubjectTPLMaster ZPPUBSubjectTPLMaster { get { return _ZPPUBSubjectTPLMaster; } set { SetPropertyValue<ZPPUBSubjectTPLMaster>("ZPPUBSubjectTPLMaster", ref _ZPPUBSubjectTPLMaster, value); } }
    }
}
