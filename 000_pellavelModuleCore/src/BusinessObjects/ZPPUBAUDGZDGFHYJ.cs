/*
 * Holds one review opinion as a stored XPO object: the working paper it belongs to, its kind, the
 * sheet name and cell range it points at, and a code. Every setter goes through SetPropertyValue,
 * so a change raises a property-change notice and is saved with the session.
 */
using System;
using DevExpress.Xpo;

namespace pellavel.Module.audDB
{
    /// <summary>
    /// A review opinion (复核意见) on a working paper, a sheet of it or a block of a sheet.
    /// </summary>
    public class ZPPUBAUDGZDGFHYJ : ZPPLiteBase
    {
        private ZPPUBAUDGZDG _ZPPUBAUDGZDG;
        private EnumAudFHYJType _FHYJType;
        private string _SheetName;
        private string _SheetRange;
        private string _Code;
        public ZPPUBAUDGZDGFHYJ(Session session) : base(session) { }

        public ZPPUBAUDGZDG ZPPUBAUDGZDG { get { return _ZPPUBAUDGZDG; } set { SetPropertyValue<ZPPUBAUDGZDG>("ZPPUBAUDGZDG", ref _ZPPUBAUDGZDG, value); } }
        public EnumAudFHYJType FHYJType { get { return _FHYJType; } set { SetPropertyValue<EnumAudFHYJType>("FHYJType", ref _FHYJType, value); } }
        public string SheetName { get { return _SheetName; } set { SetPropertyValue<string>("SheetName", ref _SheetName, value); } }
        /// <summary>
        /// Kept as free text. Nothing here checks it against SheetName or the sheet's real cells.
        /// </summary>
        public string SheetRange { get { return _SheetRange; } set { SetPropertyValue<string>("SheetRange", ref _SheetRange, value); } }
        public string Code { get { return _Code; } set { SetPropertyValue<string>("Code", ref _Code, value); } }
    }
}
