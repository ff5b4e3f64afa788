/*
 * Stores one user's remembered choices as an XPO persistent object: a reference to the user,
 * string keys of the last project, account book and audited unit, the last selection mode and key,
 * a display setting and two flags. Every property writes through SetPropertyValue, which stores
 * the new value and raises the change notice the session uses to save it on commit.
 */
using System;
using System.ComponentModel;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// A user's parameters (用户参数): the project and account book chosen last, how they were chosen,
    /// the audited unit, which actions the user is shown and whether working papers are saved per
    /// year.
    /// </summary>
    [System.ComponentModel.DisplayName("用户参数")]
    public class ZPPUBParaUser : ZPPLiteBase
    {
        /// <summary>
        /// This reference carries no Association attribute, so XPO treats it as a one-way link; a
        /// user's parameters are found by querying this class on User.
        /// </summary>
        private ZPPUBMyUser _User;
        /// <summary>
        /// The last project, account book and audited unit are kept as key strings rather than
        /// object references, so XPO loads nothing through them, and nothing here checks that a
        /// stored key still matches an existing object.
        /// </summary>
        private string _ZPPUBDBCWCXOid;
        private string _ZPAUDAccountBookOid;
        private string _ZPPUBCustomerOid;
        private EnumXAFLastCZMode _LastCZMode;
        private string _LastSelOid;
        private EnumDisAction _DisActionWZ;
        private bool _GZDGSaveYearBZ;
        private EnumXAFYesNo _PZCCDFKM;
        /// <summary>
        /// XPO builds loaded objects through this constructor, and the object stays bound to the
        /// given session for change tracking and saving.
        /// </summary>
        public ZPPUBParaUser(Session session) : base(session) { }

        [System.ComponentModel.DisplayName("用户")]
        public ZPPUBMyUser User { get { return _User; } set { SetPropertyValue<ZPPUBMyUser>("User", ref _User, value); } }
        [System.ComponentModel.DisplayName("最后项目")]
        public string ZPPUBDBCWCXOid { get { return _ZPPUBDBCWCXOid; } set { SetPropertyValue<string>("ZPPUBDBCWCXOid", ref _ZPPUBDBCWCXOid, value); } }
        [System.ComponentModel.DisplayName("最后账套")]
        public string ZPAUDAccountBookOid { get { return _ZPAUDAccountBookOid; } set { SetPropertyValue<string>("ZPAUDAccountBookOid", ref _ZPAUDAccountBookOid, value); } }
        [System.ComponentModel.DisplayName("被审单位")]
        public string ZPPUBCustomerOid { get { return _ZPPUBCustomerOid; } set { SetPropertyValue<string>("ZPPUBCustomerOid", ref _ZPPUBCustomerOid, value); } }
        [System.ComponentModel.DisplayName("最后选择方式")]
        public EnumXAFLastCZMode LastCZMode { get { return _LastCZMode; } set { SetPropertyValue<EnumXAFLastCZMode>("LastCZMode", ref _LastCZMode, value); } }
        [System.ComponentModel.DisplayName("最后选择")]
        public string LastSelOid { get { return _LastSelOid; } set { SetPropertyValue<string>("LastSelOid", ref _LastSelOid, value); } }
        [System.ComponentModel.DisplayName("显示操作")]
        public EnumDisAction DisActionWZ { get { return _DisActionWZ; } set { SetPropertyValue<EnumDisAction>("DisActionWZ", ref _DisActionWZ, value); } }
        [System.ComponentModel.DisplayName("底稿按年度保存")]
        public bool GZDGSaveYearBZ { get { return _GZDGSaveYearBZ; } set { SetPropertyValue<bool>("GZDGSaveYearBZ", ref _GZDGSaveYearBZ, value); } }

        /// <summary>
        /// PZCCDFKM has no DisplayName, unlike the properties above, so it carries no caption of
        /// its own here.
        /// </summary>
        public EnumXAFYesNo PZCCDFKM { get { return _PZCCDFKM; } set { SetPropertyValue<EnumXAFYesNo>("PZCCDFKM", ref _PZCCDFKM, value); } }
    }
}
