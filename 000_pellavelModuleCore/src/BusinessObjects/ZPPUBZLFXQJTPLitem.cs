/*
 * Defines a persistent age interval of an account-age template, holding a sequence number, a name
 * and a total name. It is linked back to its template under the same association name that the
 * template's collection uses.
 */
using System;
using System.ComponentModel;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// An age column of an account-age analysis template.
    /// </summary>
    [System.ComponentModel.DisplayName("账龄分析区间")]
    [DefaultProperty("Name")]
    public class ZPPUBZLFXQJTPLitem : ZPPLiteBase
    {
        /// <summary>
        /// SeqId is unsigned, so it cannot be negative. Nothing here checks that two intervals of
        /// one template have different numbers.
        /// </summary>
        private uint _SeqId;
        private string _Name;
        private string _YSName;
        private ZPPUBZLFXQJTPLMaster _ZPPUBZLFXQJTPLMaster;
        public ZPPUBZLFXQJTPLitem(Session session) : base(session) { }

        [System.ComponentModel.DisplayName("序号")]
        public uint SeqId { get { return _SeqId; } set { SetPropertyValue<uint>("SeqId", ref _SeqId, value); } }
        [System.ComponentModel.DisplayName("名称")]
        public string Name { get { return _Name; } set { SetPropertyValue<string>("Name", ref _Name, value); } }
        /// <summary>
        /// YSName is stored separately from Name and is not derived from it.
        /// </summary>
        [System.ComponentModel.DisplayName("合计名称")]
        public string YSName { get { return _YSName; } set { SetPropertyValue<string>("YSName", ref _YSName, value); } }
        /// <summary>
        /// Setting this adds the interval to the template's collection, and clearing it removes the
        /// interval. Both ends must keep the same association name for XPO to pair them.
        /// </summary>
        [System.ComponentModel.DisplayName("模版")]
        [Association("ZPPUBZLFXQJTPLMaster-ZPPUBZLFXQJTPLitems")]
        public ZPPUBZLFXQJTPLMaster ZPPUBZLFXQJTPLMaster { get { return _ZPPUBZLFXQJTPLMaster; } set { SetPropertyValue<ZPPUBZLFXQJTPLMaster>("ZPPUBZLFXQJTPLMaster", ref _ZPPUBZLFXQJTPLMaster, value); } }
    }
}
