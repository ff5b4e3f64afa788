using System;
using System.ComponentModel;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// An item of a working-paper template (工作底稿模版).
    /// </summary>
    [System.ComponentModel.DisplayName("工作底稿模版项目")]
    [DefaultProperty("Name")]
    public class ZPPUBGZDGTPLItem : ZPPLiteBase
    {
        private string _Name;
        public ZPPUBGZDGTPLItem(Session session) : base(session) { }

        [System.ComponentModel.DisplayName("名称")]
        public string Name { get { return _Name; } set { SetPropertyValue<string>("Name", ref _Name, value); } }

        public override string ToString() { return Name; }
    }
}
