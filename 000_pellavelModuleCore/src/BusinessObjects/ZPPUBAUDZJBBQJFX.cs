using System;
using System.ComponentModel;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// A class of the report module that this program only registers (zperpaudBBModule); no code of it
    /// uses its members.
    /// </summary>
    public class ZPPUBAUDZJBBQJFX : ZPLiteBase
    {
        public ZPPUBAUDZJBBQJFX(Session session) : base(session) { }

    }
}
