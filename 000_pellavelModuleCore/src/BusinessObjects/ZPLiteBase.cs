using System;
using System.ComponentModel;
using DevExpress.Xpo;
using pellavel.Module.Public;

namespace pellavel.Module
{
    /// <summary>
    /// Root of the product's persistent classes: a Guid key given when the object is made.
    /// </summary>
    [NonPersistent]
    public abstract class ZPLiteBase : XPLiteObject
    {
        private Guid _Oid;
        private int _ZPPUBSYSFlag;
        public ZPLiteBase(Session session) : base(session) { }

        [Key(false), Persistent, Browsable(false)]
        public Guid Oid
        {
            get { return _Oid; }
            set { SetPropertyValue<Guid>("Oid", ref _Oid, value); }
        }

        public override void AfterConstruction()
        {
            base.AfterConstruction();
            Oid = Guid.NewGuid();
        }

        /// <summary>The account book in use, which a new record of a book takes (null while a database
        /// is imported or when no book is current), as a new account year does.</summary>
        protected ZPAUDAccountBook CurrentAccountBook()
        {
            return GVar.SVar.IsDbDr || GVar.SVar.CurrentZPAUDAccountBookOid == Guid.Empty ? null
                : Session.GetObjectByKey<ZPAUDAccountBook>(GVar.SVar.CurrentZPAUDAccountBookOid);
        }

        public int ZPPUBSYSFlag { get { return _ZPPUBSYSFlag; } set { SetPropertyValue<int>("ZPPUBSYSFlag", ref _ZPPUBSYSFlag, value); } }
    }
}
