/*
 * Stores a working paper of an audit project and account book, with its document file, the
 * template item it was made from and up to three levels of review. A new paper records when it was
 * created and by which user. Setting a template item on a paper that has no file copies the item's
 * document into it. UpdateMasterMember fills an empty code and name from the item. The paper's
 * sheets hang off it through an XPO association.
 */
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
        /// <summary>
        /// The project and the account book are kept as Guid keys rather than as object references.
        /// </summary>
        private Guid _ZPPUBDBCWCX;
        private Guid _ZPAUDAccountBookOid;
        private ushort _Year;
        private EnumDocType _SelDocType;
        /// <summary>
        /// Holds the paper's document. It stays null until a template copy or a caller sets it, and
        /// while it is null a template change will copy one.
        /// </summary>
        private ZPPUBDocFileData _File;
        private string _Code;
        /// <summary>
        /// This is the template item the paper was made from; setting it triggers the copy in
        /// OnChanged.
        /// </summary>
        private ZPPUBGZDGTPLItem _ZPPUBGZDGTPLItem;
        private string _QZDOid;
        private string _QZDDGMC;
        private ZPPUBEnumItem _WTFL;
        private string _SJWT;
        private string _FXWT;
        private string _GLPZFL;
        private Guid _ZPPUBTreeLBdafjfl;
        private ushort _SSYear;
        private ZPPUBMyUser _CreateUser;
        private DateTime _CreateDate;
        private ZPPUBMyUser _AuditUser;
        /// <summary>
        /// The review dates are nullable and stay null until set, while CreateDate always gets a
        /// value on construction.
        /// </summary>
        private DateTime? _AuditDate;
        private ZPPUBMyUser _AuditUser2;
        private DateTime? _AuditDate2;
        private ZPPUBMyUser _AuditUser3;
        private DateTime? _AuditDate3;
        private string _FHYJ1;
        private string _FHYJ2;
        private string _FHYJ3;
        public ZPPUBAUDGZDG(Session session) : base(session) { }

        /// <summary>A new paper is made now by the current user.</summary>
        public override void AfterConstruction()
        {
            // Base construction gives the paper its new Guid key. The creation time and user are
            // set only here, because XPO calls AfterConstruction for new objects and not when it
            // loads stored ones.
            base.AfterConstruction();
            CreateDate = DateTime.Now;
            CreateUser = ZPUtilsCore.Get_CurrentUser(Session);
        }

        /// <summary>A paper made for a template item gets a copy of the item's document, and its kind.</summary>
        protected override void OnChanged(string propertyName, object oldValue, object newValue)
        {
            base.OnChanged(propertyName, oldValue, newValue);
            // IsLoading is true while XPO fills the object from the database, so loading a stored
            // paper never copies a file. The File == null check means an existing document is
            // never replaced, and a later change of template item keeps the first copy.
            if (!IsLoading && propertyName == "ZPPUBGZDGTPLItem" && File == null)
            {
                // Setting File raises OnChanged again, but for File, so this branch does not run a
                // second time.
                File = ZPUtilsMakeGZDG.CopyTemplateFile(ZPPUBGZDGTPLItem, this);
                // If the copy returns null, SelDocType is left unchanged. The next template change
                // then tries again, since File is still null.
                if (File != null) SelDocType = File.DocType;
            }
        }

        /// <summary>
        /// Name is the class's DefaultProperty, so it is what shows the paper where a single value
        /// stands for the object.
        /// </summary>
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
        [System.ComponentModel.DisplayName("编制人")]
        public ZPPUBMyUser CreateUser { get { return _CreateUser; } set { SetPropertyValue<ZPPUBMyUser>("CreateUser", ref _CreateUser, value); } }
        [System.ComponentModel.DisplayName("编制日期")]
        public DateTime CreateDate { get { return _CreateDate; } set { SetPropertyValue<DateTime>("CreateDate", ref _CreateDate, value); } }
        [System.ComponentModel.DisplayName("复核人")]
        public ZPPUBMyUser AuditUser { get { return _AuditUser; } set { SetPropertyValue<ZPPUBMyUser>("AuditUser", ref _AuditUser, value); } }
        [System.ComponentModel.DisplayName("复核日期")]
        public DateTime? AuditDate { get { return _AuditDate; } set { SetPropertyValue<DateTime?>("AuditDate", ref _AuditDate, value); } }
        [System.ComponentModel.DisplayName("二级复核人")]
        public ZPPUBMyUser AuditUser2 { get { return _AuditUser2; } set { SetPropertyValue<ZPPUBMyUser>("AuditUser2", ref _AuditUser2, value); } }
        [System.ComponentModel.DisplayName("二级复核日期")]
        public DateTime? AuditDate2 { get { return _AuditDate2; } set { SetPropertyValue<DateTime?>("AuditDate2", ref _AuditDate2, value); } }
        [System.ComponentModel.DisplayName("三级复核人")]
        public ZPPUBMyUser AuditUser3 { get { return _AuditUser3; } set { SetPropertyValue<ZPPUBMyUser>("AuditUser3", ref _AuditUser3, value); } }
        [System.ComponentModel.DisplayName("三级复核日期")]
        public DateTime? AuditDate3 { get { return _AuditDate3; } set { SetPropertyValue<DateTime?>("AuditDate3", ref _AuditDate3, value); } }
        [System.ComponentModel.DisplayName("一级复核意见")]
        public string FHYJ1 { get { return _FHYJ1; } set { SetPropertyValue<string>("FHYJ1", ref _FHYJ1, value); } }
        [System.ComponentModel.DisplayName("二级复核意见")]
        public string FHYJ2 { get { return _FHYJ2; } set { SetPropertyValue<string>("FHYJ2", ref _FHYJ2, value); } }
        [System.ComponentModel.DisplayName("三级复核意见")]
        public string FHYJ3 { get { return _FHYJ3; } set { SetPropertyValue<string>("FHYJ3", ref _FHYJ3, value); } }
        /// <summary>
        /// Lists the paper's sheets. XPO pairs this collection with a member of ZPPUBAUDGZDGSheet
        /// that carries the same association name.
        /// </summary>
        [Association("ZPPUBAUDGZDG-ZPPUBAUDGZDGSheet")]
        public XPCollection<ZPPUBAUDGZDGSheet> ZPPUBAUDGZDGSheets { get { return GetCollection<ZPPUBAUDGZDGSheet>("ZPPUBAUDGZDGSheets"); } }

        /// <summary>Keeps the members taken from the template item (code, name) in step with it.</summary>
        public void UpdateMasterMember()
        {
            // With no template item, nothing changes.
            if (ZPPUBGZDGTPLItem != null)
            {
                // Only null or empty values are filled, so a code or name a user has typed is kept
                // even when it differs from the item's.
                if (string.IsNullOrEmpty(Code)) Code = ZPPUBGZDGTPLItem.Code;
                if (string.IsNullOrEmpty(Name)) Name = ZPPUBGZDGTPLItem.Name;
            }
        }
    }
}
