using System;
using System.ComponentModel;
using DevExpress.Xpo;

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

        public int ZPPUBSYSFlag { get { return _ZPPUBSYSFlag; } set { SetPropertyValue<int>("ZPPUBSYSFlag", ref _ZPPUBSYSFlag, value); } }
    }
}
