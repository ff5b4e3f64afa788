using System;
using System.ComponentModel;
using DevExpress.Xpo;
using pellavel.Module.Public;

namespace pellavel.Module
{
    /// <summary>
    /// A user's selection for an exchange of projects with the supervision platform (监审平台):
    /// the user key and whether projects are imported or exported.
    /// </summary>
    [DefaultProperty("UserOid")]
    public class ZPPUB_JSPTJH_Sel : ZPPLiteBase
    {
        private string _UserOid;
        private ProjectTransferAction _JSPTCZ;
        public ZPPUB_JSPTJH_Sel(Session session) : base(session) { }

        [System.ComponentModel.DisplayName("用户")]
        public string UserOid { get { return _UserOid; } set { SetPropertyValue<string>("UserOid", ref _UserOid, value); } }
        [System.ComponentModel.DisplayName("操作")]
        public ProjectTransferAction JSPTCZ { get { return _JSPTCZ; } set { SetPropertyValue<ProjectTransferAction>("JSPTCZ", ref _JSPTCZ, value); } }
    }
}
