using System;
using System.ComponentModel;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// Base of the report module's records of an audit project and account book; a new record
    /// belongs to the current ones.
    /// </summary>
    [NonPersistent]
    public abstract class ZPAudCwcxLiteBase : ZPLiteBase
    {
        private Guid _ZPPUBDBCWCX;
        private string _ZPAUDAccountBookOid;
        public ZPAudCwcxLiteBase(Session session) : base(session) { }

        [System.ComponentModel.DisplayName("审计项目")]
        [Browsable(false)]
        public Guid ZPPUBDBCWCX { get { return _ZPPUBDBCWCX; } set { SetPropertyValue<Guid>("ZPPUBDBCWCX", ref _ZPPUBDBCWCX, value); } }
        [System.ComponentModel.DisplayName("账套")]
        [Browsable(false)]
        public string ZPAUDAccountBookOid { get { return _ZPAUDAccountBookOid; } set { SetPropertyValue<string>("ZPAUDAccountBookOid", ref _ZPAUDAccountBookOid, value); } }

        public override void AfterConstruction()
        {
            base.AfterConstruction();
            SetCurrentCwcx();
        }

        /// <summary>Makes the record one of the current project and account book.</summary>
        protected void SetCurrentCwcx()
        {
            ZPPUBDBCWCX = GVar.SVar.CurrentZPPUBDBCWCXOid;
            if (GVar.SVar.CurrentZPAUDAccountBookOid != Guid.Empty)
            {
                ZPAUDAccountBookOid = GVar.SVar.CurrentZPAUDAccountBookOid.ToString();
            }
        }
    }
}
