/*
 * Defines a persistent account-age template shown by its name. Its interval rows belong to it
 * through an aggregated association with ZPPUBZLFXQJTPLitem.
 */
using System;
using System.ComponentModel;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// An account-age analysis template (账龄分析区间模版): its items are the age columns.
    /// </summary>
    [System.ComponentModel.DisplayName("账龄分析区间模版")]
    [DefaultProperty("Name")]
    public class ZPPUBZLFXQJTPLMaster : ZPPLiteBase
    {
        private string _Name;
        public ZPPUBZLFXQJTPLMaster(Session session) : base(session) { }

        [System.ComponentModel.DisplayName("名称")]
        public string Name { get { return _Name; } set { SetPropertyValue<string>("Name", ref _Name, value); } }
        /// <summary>
        /// Being Aggregated, the intervals are deleted with the template. The collection sets no
        /// order itself; each item carries SeqId for ordering.
        /// </summary>
        [System.ComponentModel.DisplayName("区间")]
        [Aggregated]
        [Association("ZPPUBZLFXQJTPLMaster-ZPPUBZLFXQJTPLitems")]
        public XPCollection<ZPPUBZLFXQJTPLitem> ZPPUBZLFXQJTPLitems { get { return GetCollection<ZPPUBZLFXQJTPLitem>("ZPPUBZLFXQJTPLitems"); } }

        /// <summary>
        /// Returns Name, so an unnamed template shows as null.
        /// </summary>
        public override string ToString() { return Name; }
    }
}
