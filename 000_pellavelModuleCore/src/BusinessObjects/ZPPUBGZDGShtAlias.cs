/*
 * Records one named block of one working paper (ZPPUBAUDGZDG): the template alias it follows, its
 * kind, name, sheet and range, and the text and number taken from it. Alias name, sheet and range
 * are stored here apart from the template alias. Nothing in this class keeps them in step when the
 * template alias changes.
 */
using System;
using DevExpress.Xpo;

namespace pellavel.Module.audDB
{
    /// <summary>
    /// A named block of a working paper with the value taken from it.
    /// </summary>
    public class ZPPUBGZDGShtAlias : ZPPLiteBase
    {
        private ZPPUBAUDGZDG _ZPPUBAUDGZDG;
        /// <summary>
        /// A plain reference without association, so the template alias has no collection of the
        /// blocks made from it.
        /// </summary>
        private ZPPUBGZDGTPLItemShtAlias _ZPPUBGZDGTPLItemShtAlias;
        private EnumAudShtAlias _AudShtAlias;
        private string _AliasName;
        private string _SheetName;
        private string _SheetRange;
        private string _DYGText;
        /// <summary>
        /// A decimal keeps amounts exact. A value never set stays 0, which cannot be told apart
        /// from a zero that was read.
        /// </summary>
        private decimal _DYGValue;
        private string _Code;
        public ZPPUBGZDGShtAlias(Session session) : base(session) { }

        public ZPPUBAUDGZDG ZPPUBAUDGZDG { get { return _ZPPUBAUDGZDG; } set { SetPropertyValue<ZPPUBAUDGZDG>("ZPPUBAUDGZDG", ref _ZPPUBAUDGZDG, value); } }
        public ZPPUBGZDGTPLItemShtAlias ZPPUBGZDGTPLItemShtAlias { get { return _ZPPUBGZDGTPLItemShtAlias; } set { SetPropertyValue<ZPPUBGZDGTPLItemShtAlias>("ZPPUBGZDGTPLItemShtAlias", ref _ZPPUBGZDGTPLItemShtAlias, value); } }
        public EnumAudShtAlias AudShtAlias { get { return _AudShtAlias; } set { SetPropertyValue<EnumAudShtAlias>("AudShtAlias", ref _AudShtAlias, value); } }
        public string AliasName { get { return _AliasName; } set { SetPropertyValue<string>("AliasName", ref _AliasName, value); } }
        public string SheetName { get { return _SheetName; } set { SetPropertyValue<string>("SheetName", ref _SheetName, value); } }
        public string SheetRange { get { return _SheetRange; } set { SetPropertyValue<string>("SheetRange", ref _SheetRange, value); } }
        public string DYGText { get { return _DYGText; } set { SetPropertyValue<string>("DYGText", ref _DYGText, value); } }
        public decimal DYGValue { get { return _DYGValue; } set { SetPropertyValue<decimal>("DYGValue", ref _DYGValue, value); } }
        public string Code { get { return _Code; } set { SetPropertyValue<string>("Code", ref _Code, value); } }
    }
}
