using System;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// A working-paper template set: the template items a template group uses.
    /// </summary>
    public class ZPPUBGZDGTPLMaster : ZPPLiteBase
    {
        public ZPPUBGZDGTPLMaster(Session session) : base(session) { }
    }
}
