/*
 * Lists one sheet of a template item by name, with Code, DGXYH and SeqId beside it. It points to
 * its item by a plain reference, so the item has no collection of sheets; sheets are found by
 * querying on that reference.
 */
using System;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// A sheet of a working-paper template item: its name, index number and order.
    /// </summary>
    public class ZPPUBGZDGTPLItemSheet : ZPPLiteBase
    {
        private ZPPUBGZDGTPLItem _ZPPUBGZDGTPLItem;
        private string _SheetName;
        private string _Code;
        private string _DGXYH;
        private uint _SeqId;
        public ZPPUBGZDGTPLItemSheet(Session session) : base(session) { }

        public ZPPUBGZDGTPLItem ZPPUBGZDGTPLItem { get { return _ZPPUBGZDGTPLItem; } set { SetPropertyValue<ZPPUBGZDGTPLItem>("ZPPUBGZDGTPLItem", ref _ZPPUBGZDGTPLItem, value); } }
        public string SheetName { get { return _SheetName; } set { SetPropertyValue<string>("SheetName", ref _SheetName, value); } }
        public string Code { get { return _Code; } set { SetPropertyValue<string>("Code", ref _Code, value); } }
        public string DGXYH { get { return _DGXYH; } set { SetPropertyValue<string>("DGXYH", ref _DGXYH, value); } }
        /// <summary>
        /// A uint cannot go below 0. Nothing here keeps SeqId unique within an item.
        /// </summary>
        public uint SeqId { get { return _SeqId; } set { SetPropertyValue<uint>("SeqId", ref _SeqId, value); } }
    }
}
