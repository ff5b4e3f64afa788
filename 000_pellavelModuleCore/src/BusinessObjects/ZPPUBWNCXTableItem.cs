using System;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// A column of a multi-year query table.
    /// </summary>
    public class ZPPUBWNCXTableItem : ZPPLiteBase
    {
        private string _FieldName;
        public ZPPUBWNCXTableItem(Session session) : base(session) { }

        public string FieldName { get { return _FieldName; } set { SetPropertyValue<string>("FieldName", ref _FieldName, value); } }
    }
}
