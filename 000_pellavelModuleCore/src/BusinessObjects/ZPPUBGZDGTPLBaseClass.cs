using System;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// A working-paper template base class: the kind of object a template is made for.
    /// </summary>
    public class ZPPUBGZDGTPLBaseClass : ZPPLiteBase
    {
        public ZPPUBGZDGTPLBaseClass(Session session) : base(session) { }
    }
}
