using System;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// A row of a multi-year query result.
    /// </summary>
    public class ZPPUBWNCXTMPDB : ZPPLiteBase
    {
        public ZPPUBWNCXTMPDB(Session session) : base(session) { }
    }
}
