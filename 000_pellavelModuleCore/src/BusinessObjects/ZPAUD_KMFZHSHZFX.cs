using System;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// A row of the auxiliary-accounting summary of a subject (辅助核算汇总分析).
    /// </summary>
    public class ZPAUD_KMFZHSHZFX : ZPPLiteBase
    {
        public ZPAUD_KMFZHSHZFX(Session session) : base(session) { }
    }
}
