/*
 * Stores one sheet of a working paper: the paper it belongs to, the sheet's name, code, index
 * number, position and lock state. The Association ties each sheet to its paper, so the paper's
 * matching collection lists its sheets.
 */
using System;
using DevExpress.Xpo;

namespace pellavel.Module.audDB
{
    /// <summary>
    /// A sheet of a working paper: its name, index number, order and lock.
    /// </summary>
    public class ZPPUBAUDGZDGSheet : ZPPLiteBase
    {
        private ZPPUBAUDGZDG _ZPPUBAUDGZDG;
        private string _SheetName;
        private string _Code;
        private string _DGXYH;
        private uint _SeqId;
        private EnumXAFLock _XAFLock;
        public ZPPUBAUDGZDGSheet(Session session) : base(session) { }

        /// <summary>
        /// The name must match the one on ZPPUBAUDGZDG's sheet collection, or XPO cannot pair the
        /// two ends.
        /// </summary>
        [Association("ZPPUBAUDGZDG-ZPPUBAUDGZDGSheet")]
        public ZPPUBAUDGZDG ZPPUBAUDGZDG { get { return _ZPPUBAUDGZDG; } set { SetPropertyValue<ZPPUBAUDGZDG>("ZPPUBAUDGZDG", ref _ZPPUBAUDGZDG, value); } }
        public string SheetName { get { return _SheetName; } set { SetPropertyValue<string>("SheetName", ref _SheetName, value); } }
        public string Code { get { return _Code; } set { SetPropertyValue<string>("Code", ref _Code, value); } }
        public string DGXYH { get { return _DGXYH; } set { SetPropertyValue<string>("DGXYH", ref _DGXYH, value); } }
        /// <summary>
        /// Unsigned, so a position can never be negative. Nothing here makes positions unique
        /// within a paper.
        /// </summary>
        public uint SeqId { get { return _SeqId; } set { SetPropertyValue<uint>("SeqId", ref _SeqId, value); } }
        public EnumXAFLock XAFLock { get { return _XAFLock; } set { SetPropertyValue<EnumXAFLock>("XAFLock", ref _XAFLock, value); } }
    }
}
