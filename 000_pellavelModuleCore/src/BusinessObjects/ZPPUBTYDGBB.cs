/*
 * Defines a persistent general working-paper report. It records its source object by Oid and type
 * name, a period from Begin_Year/Begin_Month to End_Year/End_Month, a category and a link to a
 * working-paper template item. Choosing a template item fires OnChanged, which copies that item's
 * document into File while File is still empty. UpdateMasterMember copies Code and Name from the
 * item only where they are empty, and OnChanged does not call it.
 */
using System;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// A general working-paper report (通用底稿报表) made for an object of a view.
    /// </summary>
    public class ZPPUBTYDGBB : ZPPLiteBase
    {
        private string _Code;
        private string _Name;
        private ZPPUBDocFileData _File;
        /// <summary>
        /// SrcOid and SrcTypeName together name the object the report was made for. Nothing here
        /// looks that object up.
        /// </summary>
        private Guid _SrcOid;
        private string _SrcTypeName;
        private string _CategoryGL2;
        /// <summary>
        /// The period is kept in four ushort members, so none can be negative. Nothing here checks
        /// that a month lies from 1 to 12 or that the end comes after the beginning.
        /// </summary>
        private ushort _Begin_Year;
        private ushort _Begin_Month;
        private ushort _End_Year;
        private ushort _End_Month;
        private ZPPUBGZDGTPLItem _ZPPUBGZDGTPLItem;
        public ZPPUBTYDGBB(Session session) : base(session) { }

        /// <summary>A report made for a template item gets a copy of the item's document.</summary>
        protected override void OnChanged(string propertyName, object oldValue, object newValue)
        {
            // The base call comes first so that XPO's own change handling runs before the file
            // copy.
            base.OnChanged(propertyName, oldValue, newValue);
            // IsLoading is true while XPO fills the object from the database, so a loaded report
            // never copies again. The File == null test means a template item chosen later keeps
            // the first copy. Clearing the item to null while File is empty still enters this
            // branch.
            if (!IsLoading && propertyName == "ZPPUBGZDGTPLItem" && File == null)
            {
                // Assigning File re-enters OnChanged with propertyName "File". That fails the name
                // test, so the copy does not recurse.
                File = ZPUtilsMakeGZDG.CopyTemplateFile(ZPPUBGZDGTPLItem, this);
            }
        }

        public string Code { get { return _Code; } set { SetPropertyValue<string>("Code", ref _Code, value); } }
        public string Name { get { return _Name; } set { SetPropertyValue<string>("Name", ref _Name, value); } }
        public ZPPUBDocFileData File { get { return _File; } set { SetPropertyValue<ZPPUBDocFileData>("File", ref _File, value); } }
        public Guid SrcOid { get { return _SrcOid; } set { SetPropertyValue<Guid>("SrcOid", ref _SrcOid, value); } }
        public string SrcTypeName { get { return _SrcTypeName; } set { SetPropertyValue<string>("SrcTypeName", ref _SrcTypeName, value); } }
        public string CategoryGL2 { get { return _CategoryGL2; } set { SetPropertyValue<string>("CategoryGL2", ref _CategoryGL2, value); } }
        public ushort Begin_Year { get { return _Begin_Year; } set { SetPropertyValue<ushort>("Begin_Year", ref _Begin_Year, value); } }
        public ushort Begin_Month { get { return _Begin_Month; } set { SetPropertyValue<ushort>("Begin_Month", ref _Begin_Month, value); } }
        public ushort End_Year { get { return _End_Year; } set { SetPropertyValue<ushort>("End_Year", ref _End_Year, value); } }
        public ushort End_Month { get { return _End_Month; } set { SetPropertyValue<ushort>("End_Month", ref _End_Month, value); } }
        public ZPPUBGZDGTPLItem ZPPUBGZDGTPLItem { get { return _ZPPUBGZDGTPLItem; } set { SetPropertyValue<ZPPUBGZDGTPLItem>("ZPPUBGZDGTPLItem", ref _ZPPUBGZDGTPLItem, value); } }

        /// <summary>Keeps the members taken from the template item (code, name) in step with it.</summary>
        public void UpdateMasterMember()
        {
            // Without a template item the method changes nothing.
            if (ZPPUBGZDGTPLItem != null)
            {
                // Only empty values are filled, so text the user typed is kept. For example, Code
                // "" with item Code "A01" becomes "A01", while Code "X" stays "X".
                if (string.IsNullOrEmpty(Code)) Code = ZPPUBGZDGTPLItem.Code;
                if (string.IsNullOrEmpty(Name)) Name = ZPPUBGZDGTPLItem.Name;
            }
        }
    }
}
