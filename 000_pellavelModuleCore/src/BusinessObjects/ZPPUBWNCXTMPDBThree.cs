using System;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// A result column of a multi-year query scheme: member, caption, Excel column and whether it is hidden.
    /// </summary>
    public class ZPPUBWNCXTMPDBThree : ZPPLiteBase
    {
        private EnumXAFYesNo _VisiBZ;
        private EnumExcelCol _ExcelCol;
        private string _FieldName;
        private string _Name;
        public ZPPUBWNCXTMPDBThree(Session session) : base(session) { }

        public EnumXAFYesNo VisiBZ { get { return _VisiBZ; } set { SetPropertyValue<EnumXAFYesNo>("VisiBZ", ref _VisiBZ, value); } }
        public EnumExcelCol ExcelCol { get { return _ExcelCol; } set { SetPropertyValue<EnumExcelCol>("ExcelCol", ref _ExcelCol, value); } }
        public string FieldName { get { return _FieldName; } set { SetPropertyValue<string>("FieldName", ref _FieldName, value); } }
        public string Name { get { return _Name; } set { SetPropertyValue<string>("Name", ref _Name, value); } }
    }
}
