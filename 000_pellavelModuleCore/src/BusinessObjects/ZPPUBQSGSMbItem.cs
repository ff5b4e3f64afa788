/*
 * Maps one Excel column to a table item, held both as a name string and as an object reference,
 * under a parent template item.
 */
using System;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// A column of a fetch template: which Excel column takes which member of the fetched rows.
    /// </summary>
    public class ZPPUBQSGSMbItem : ZPPLiteBase
    {
        private ZPPUBQSGSMb _ZPPUBQSGSMb;
        private EnumExcelCol _ExcelCol;
        private string _ZPPUBWNCXTableItemName;
        private ZPPUBWNCXTableItem _ZPPUBWNCXTableItem;
        public ZPPUBQSGSMbItem(Session session) : base(session) { }

        /// <summary>
        /// The many end of the template item's ZPPUBQSGSMbItems association; setting this property
        /// moves the item into that collection, and setting it to null removes it.
        /// </summary>
        [Association("ZPPUBQSGSMb-ZPPUBQSGSMbItems")]
        public ZPPUBQSGSMb ZPPUBQSGSMb { get { return _ZPPUBQSGSMb; } set { SetPropertyValue<ZPPUBQSGSMb>("ZPPUBQSGSMb", ref _ZPPUBQSGSMb, value); } }
        public EnumExcelCol ExcelCol { get { return _ExcelCol; } set { SetPropertyValue<EnumExcelCol>("ExcelCol", ref _ExcelCol, value); } }
        /// <summary>
        /// The name string and the reference below are set independently; nothing in this class
        /// keeps them in step.
        /// </summary>
        public string ZPPUBWNCXTableItemName { get { return _ZPPUBWNCXTableItemName; } set { SetPropertyValue<string>("ZPPUBWNCXTableItemName", ref _ZPPUBWNCXTableItemName, value); } }
        public ZPPUBWNCXTableItem ZPPUBWNCXTableItem { get { return _ZPPUBWNCXTableItem; } set { SetPropertyValue<ZPPUBWNCXTableItem>("ZPPUBWNCXTableItem", ref _ZPPUBWNCXTableItem, value); } }
    }
}
