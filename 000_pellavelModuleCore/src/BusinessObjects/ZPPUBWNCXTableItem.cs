using System;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// A column of a multi-year query table.
    /// </summary>
    public class ZPPUBWNCXTableItem : ZPPLiteBase
    {
        public ZPPUBWNCXTableItem(Session session) : base(session) { }
    }
}
