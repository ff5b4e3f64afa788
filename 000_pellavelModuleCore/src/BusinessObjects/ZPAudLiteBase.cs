using System;
using System.ComponentModel;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// Base of the audit module's classes of rows that are worked out for a display.
    /// </summary>
    [NonPersistent]
    public abstract class ZPAudLiteBase : ZPLiteBase
    {
        public ZPAudLiteBase(Session session) : base(session) { }

    }
}
