/*
 * Defines one named block of a template item: its kind, name, sheet and range, and where its value
 * goes. The notes item is held as a Guid and the indicator item as a reference. OnChanged makes
 * the template set follow the template item whenever the item is assigned. A set assigned by hand
 * is overwritten at the next change of the item.
 */
using System;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// A named block of a working-paper template item: what it holds and where it goes (a note item, an indicator item).
    /// </summary>
    public class ZPPUBGZDGTPLItemShtAlias : ZPPLiteBase
    {
        private ZPPUBGZDGTPLItem _ZPPUBGZDGTPLItem;
        private EnumAudShtAlias _AudShtAlias;
        private string _AliasName;
        private string _SheetName;
        private string _SheetRange;
        private Guid _ZPPUBFZTPLitem;
        private ZPPUBZBMBItem _ZPPUBZBMBItem;
        private ZPPUBGZDGTPLMaster _ZPPUBGZDGTPLMaster;
        public ZPPUBGZDGTPLItemShtAlias(Session session) : base(session) { }

        /// <summary>The alias belongs to the template set of its template item.</summary>
        protected override void OnChanged(string propertyName, object oldValue, object newValue)
        {
            // The base call comes first, so the item's change notification goes out before the
            // template set is updated.
            base.OnChanged(propertyName, oldValue, newValue);
            // IsLoading is true while XPO fills the object from the database, so a stored set is
            // kept as saved, not recomputed. If the item's own set changes later, this alias keeps
            // the old one.
            if (!IsLoading && propertyName == "ZPPUBGZDGTPLItem")
            {
                // This assignment raises OnChanged again with "ZPPUBGZDGTPLMaster", which the
                // check above ignores, so it does not loop. A null item clears the set.
                ZPPUBGZDGTPLMaster = ZPPUBGZDGTPLItem == null ? null : ZPPUBGZDGTPLItem.ZPPUBGZDGTPLMaster;
            }
        }

        public ZPPUBGZDGTPLItem ZPPUBGZDGTPLItem { get { return _ZPPUBGZDGTPLItem; } set { SetPropertyValue<ZPPUBGZDGTPLItem>("ZPPUBGZDGTPLItem", ref _ZPPUBGZDGTPLItem, value); } }
        public EnumAudShtAlias AudShtAlias { get { return _AudShtAlias; } set { SetPropertyValue<EnumAudShtAlias>("AudShtAlias", ref _AudShtAlias, value); } }
        public string AliasName { get { return _AliasName; } set { SetPropertyValue<string>("AliasName", ref _AliasName, value); } }
        public string SheetName { get { return _SheetName; } set { SetPropertyValue<string>("SheetName", ref _SheetName, value); } }
        public string SheetRange { get { return _SheetRange; } set { SetPropertyValue<string>("SheetRange", ref _SheetRange, value); } }
        public Guid ZPPUBFZTPLitem { get { return _ZPPUBFZTPLitem; } set { SetPropertyValue<Guid>("ZPPUBFZTPLitem", ref _ZPPUBFZTPLitem, value); } }
        public ZPPUBGZDGTPLMaster ZPPUBGZDGTPLMaster { get { return _ZPPUBGZDGTPLMaster; } set { SetPropertyValue<ZPPUBGZDGTPLMaster>("ZPPUBGZDGTPLMaster", ref _ZPPUBGZDGTPLMaster, value); } }
        public ZPPUBZBMBItem ZPPUBZBMBItem { get { return _ZPPUBZBMBItem; } set { SetPropertyValue<ZPPUBZBMBItem>("ZPPUBZBMBItem", ref _ZPPUBZBMBItem, value); } }
    }
}
