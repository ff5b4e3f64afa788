using System;
using System.ComponentModel;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// A class of the report module that this program only registers (zperpaudBBModule); no code of it
    /// uses its members.
    /// </summary>
    public class ZPPUBAUDZJBBQJFX_SearchClass : ZPLiteBase
    {
        public ZPPUBAUDZJBBQJFX_SearchClass(Session session) : base(session) { }

    }
}
