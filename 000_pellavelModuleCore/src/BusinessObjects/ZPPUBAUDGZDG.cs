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
        public ZPPUBAUDGZDG(Session session) : base(session) { }

        public string Name { get { return _Name; } set { SetPropertyValue<string>("Name", ref _Name, value); } }
        public Guid ZPPUBDBCWCX { get { return _ZPPUBDBCWCX; } set { SetPropertyValue<Guid>("ZPPUBDBCWCX", ref _ZPPUBDBCWCX, value); } }
        public Guid ZPAUDAccountBookOid { get { return _ZPAUDAccountBookOid; } set { SetPropertyValue<Guid>("ZPAUDAccountBookOid", ref _ZPAUDAccountBookOid, value); } }
        public ushort Year { get { return _Year; } set { SetPropertyValue<ushort>("Year", ref _Year, value); } }
        public EnumDocType SelDocType { get { return _SelDocType; } set { SetPropertyValue<EnumDocType>("SelDocType", ref _SelDocType, value); } }
        public ZPPUBDocFileData File { get { return _File; } set { SetPropertyValue<ZPPUBDocFileData>("File", ref _File, value); } }
    }
}
