/*
 * Defines a persistent intelligent audit template that carries only a name, which also serves as
 * its display text.
 */
using System;
using System.ComponentModel;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// An intelligent audit template (智能查账模版).
    /// </summary>
    [System.ComponentModel.DisplayName("智能查账模版")]
    [DefaultProperty("Name")]
    public class ZPPUBZNCZTPLMaster : ZPPLiteBase
    {
        private string _Name;
        public ZPPUBZNCZTPLMaster(Session session) : base(session) { }

        [System.ComponentModel.DisplayName("名称")]
        public string Name { get { return _Name; } set { SetPropertyValue<string>("Name", ref _Name, value); } }

        /// <summary>
        /// Returns Name, which is null until a name is set.
        /// </summary>
        public override string ToString() { return Name; }
    }
}
