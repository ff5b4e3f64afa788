/*
 * Defines one entry of the notes template tree. Each item points up to its heading through Parent
 * and owns its columns through an aggregated collection, so deleting an item deletes its columns.
 * SeqId and FZXH hold ordering data and a notes number. The shown code keeps no rule between Code,
 * Parent and SeqId, so whoever fills them must keep them consistent.
 */
using System;
using System.ComponentModel;
using DevExpress.Xpo;
using DevExpress.Persistent.Base;

namespace pellavel.Module
{
    /// <summary>
    /// An item of the notes template: its code sets its level (two characters a level), Parent
    /// is the heading above it, and its columns describe the body table.
    /// </summary>
    [System.ComponentModel.DisplayName("附注模版项目")]
    [DefaultProperty("Name")]
    public class ZPPUBFZTPLitem : ZPPLiteBase
    {
        private string _Code;
        private string _Name;
        private uint _SeqId;
        private string _FZXH;
        /// <summary>
        /// A plain reference with no association, so an item has no list of its children; children
        /// can only be found by querying on Parent.
        /// </summary>
        private ZPPUBFZTPLitem _Parent;
        private bool _HJBZ;
        public ZPPUBFZTPLitem(Session session) : base(session) { }

        [System.ComponentModel.DisplayName("代码")]
        public string Code { get { return _Code; } set { SetPropertyValue<string>("Code", ref _Code, value); } }
        [System.ComponentModel.DisplayName("名称")]
        [Size(300)]
        public string Name { get { return _Name; } set { SetPropertyValue<string>("Name", ref _Name, value); } }
        [System.ComponentModel.DisplayName("序号")]
        public uint SeqId { get { return _SeqId; } set { SetPropertyValue<uint>("SeqId", ref _SeqId, value); } }
        [System.ComponentModel.DisplayName("附注序号")]
        [Size(10)]
        public string FZXH { get { return _FZXH; } set { SetPropertyValue<string>("FZXH", ref _FZXH, value); } }
        [System.ComponentModel.DisplayName("上级")]
        public ZPPUBFZTPLitem Parent { get { return _Parent; } set { SetPropertyValue<ZPPUBFZTPLitem>("Parent", ref _Parent, value); } }

        /// <summary>
        /// Aggregated, so the columns count as part of the item and are deleted with it. The
        /// association name pairs this collection with ZPPUBFZTPLThree.ZPPUBFZTPLitem.
        /// </summary>
        [System.ComponentModel.DisplayName("附注列")]
        [Aggregated]
        [Association("ZPPUBFZTPLitem-ZPPUBFZTPLThree")]
        public XPCollection<ZPPUBFZTPLThree> ZPPUBFZTPLThrees { get { return GetCollection<ZPPUBFZTPLThree>("ZPPUBFZTPLThrees"); } }

        /// <summary>
        /// Null parts become empty. For example, Code "0101" with Name "Cash" gives "0101 Cash",
        /// and a null Code gives " Cash" with a leading space.
        /// </summary>
        public override string ToString() { return Code + " " + Name; }

        public bool HJBZ { get { return _HJBZ; } set { SetPropertyValue<bool>("HJBZ", ref _HJBZ, value); } }
    }
}
