using System;
using System.ComponentModel;
using DevExpress.Xpo;
using pellavel.Module;

namespace pellavel.Module.audDB
{
    /// <summary>
    /// A working paper (工作底稿) of a project and account book.
    /// </summary>
    [System.ComponentModel.DisplayName("工作底稿")]
    [DefaultProperty("Name")]
    public class ZPPUBAUDGZDG : ZPPLiteBase
    {
        private string _Name;
        private Guid _ZPPUBDBCWCX;
        private Guid _ZPAUDAccountBookOid;
        private ushort _Year;
        private EnumDocType _SelDocType;
        private ZPPUBDocFileData _File;
        private string _Code;
        private ZPPUBGZDGTPLItem _ZPPUBGZDGTPLItem;
        private string _QZDOid;
        private string _QZDDGMC;
        private ZPPUBEnumItem _WTFL;
        private string _SJWT;
        private string _FXWT;
        private string _GLPZFL;
        private Guid _ZPPUBTreeLBdafjfl;
        private ushort _SSYear;
        public ZPPUBAUDGZDG(Session session) : base(session) { }

        public string Name { get { return _Name; } set { SetPropertyValue<string>("Name", ref _Name, value); } }
        public Guid ZPPUBDBCWCX { get { return _ZPPUBDBCWCX; } set { SetPropertyValue<Guid>("ZPPUBDBCWCX", ref _ZPPUBDBCWCX, value); } }
        public Guid ZPAUDAccountBookOid { get { return _ZPAUDAccountBookOid; } set { SetPropertyValue<Guid>("ZPAUDAccountBookOid", ref _ZPAUDAccountBookOid, value); } }
        public ushort Year { get { return _Year; } set { SetPropertyValue<ushort>("Year", ref _Year, value); } }
        public EnumDocType SelDocType { get { return _SelDocType; } set { SetPropertyValue<EnumDocType>("SelDocType", ref _SelDocType, value); } }
        public ZPPUBDocFileData File { get { return _File; } set { SetPropertyValue<ZPPUBDocFileData>("File", ref _File, value); } }

        public string Code { get { return _Code; } set { SetPropertyValue<string>("Code", ref _Code, value); } }
        public ZPPUBGZDGTPLItem ZPPUBGZDGTPLItem { get { return _ZPPUBGZDGTPLItem; } set { SetPropertyValue<ZPPUBGZDGTPLItem>("ZPPUBGZDGTPLItem", ref _ZPPUBGZDGTPLItem, value); } }
        public string QZDOid { get { return _QZDOid; } set { SetPropertyValue<string>("QZDOid", ref _QZDOid, value); } }
        public string QZDDGMC { get { return _QZDDGMC; } set { SetPropertyValue<string>("QZDDGMC", ref _QZDDGMC, value); } }
        public ZPPUBEnumItem WTFL { get { return _WTFL; } set { SetPropertyValue<ZPPUBEnumItem>("WTFL", ref _WTFL, value); } }
        public string SJWT { get { return _SJWT; } set { SetPropertyValue<string>("SJWT", ref _SJWT, value); } }
        public string FXWT { get { return _FXWT; } set { SetPropertyValue<string>("FXWT", ref _FXWT, value); } }
        public string GLPZFL { get { return _GLPZFL; } set { SetPropertyValue<string>("GLPZFL", ref _GLPZFL, value); } }
        public Guid ZPPUBTreeLBdafjfl { get { return _ZPPUBTreeLBdafjfl; } set { SetPropertyValue<Guid>("ZPPUBTreeLBdafjfl", ref _ZPPUBTreeLBdafjfl, value); } }
        public ushort SSYear { get { return _SSYear; } set { SetPropertyValue<ushort>("SSYear", ref _SSYear, value); } }
        [Association("ZPPUBAUDGZDG-ZPPUBAUDGZDGSheet")]
        public XPCollection<ZPPUBAUDGZDGSheet> ZPPUBAUDGZDGSheets { get { return GetCollection<ZPPUBAUDGZDGSheet>("ZPPUBAUDGZDGSheets"); } }

        /// <summary>Keeps the members taken from the template item (code, name) in step with it.</summary>
        public void UpdateMasterMember()
        {
            if (ZPPUBGZDGTPLItem != null)
            {
                if (string.IsNullOrEmpty(Code)) Code = ZPPUBGZDGTPLItem.Code;
                if (string.IsNullOrEmpty(Name)) Name = ZPPUBGZDGTPLItem.Name;
            }
        }
    }
}
