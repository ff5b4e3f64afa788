/*
 * Defines a persistent item of an intelligent audit template, holding a name and a plain reference
 * to its template.
 */
using System;
using System.ComponentModel;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// An item of an intelligent audit template.
    /// </summary>
    [System.ComponentModel.DisplayName("智能查账模版项目")]
    [DefaultProperty("Name")]
    public class ZPPUBZNCZTPLItem : ZPPLiteBase
    {
        private string _Name;
        /// <summary>
        /// There is no Association attribute, so ZPPUBZNCZTPLMaster has no item collection, and
        /// deleting a template does not cascade to its items.
        /// </summary>
        private ZPPUBZNCZTPLMaster _ZPPUBZNCZTPLMaster;
        public ZPPUBZNCZTPLItem(Session session) : base(session) { }

        [System.ComponentModel.DisplayName("名称")]
        public string Name { get { return _Name; } set { SetPropertyValue<string>("Name", ref _Name, value); } }
        [System.ComponentModel.DisplayName("智能查账模版")]
        public ZPPUBZNCZTPLMaster ZPPUBZNCZTPLMaster { get { return _ZPPUBZNCZTPLMaster; } set { SetPropertyValue<ZPPUBZNCZTPLMaster>("ZPPUBZNCZTPLMaster", ref _ZPPUBZNCZTPLMaster, value); } }
    }
}
