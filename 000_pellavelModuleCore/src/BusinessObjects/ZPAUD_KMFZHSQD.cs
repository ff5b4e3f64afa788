using System;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// A row of the auxiliary-accounting list of a subject (辅助核算清单).
    /// </summary>
    public class ZPAUD_KMFZHSQD : ZPPLiteBase
    {
        public ZPAUD_KMFZHSQD(Session session) : base(session) { }
    }
}
