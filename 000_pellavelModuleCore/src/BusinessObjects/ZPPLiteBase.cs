using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// Base of the public (PUB) data classes such as the notes and their templates.
    /// </summary>
    [NonPersistent]
    public abstract class ZPPLiteBase : ZPLiteBase
    {
        public ZPPLiteBase(Session session) : base(session) { }
    }
}
