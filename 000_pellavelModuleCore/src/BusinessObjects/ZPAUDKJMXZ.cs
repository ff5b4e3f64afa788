using System;
using System.ComponentModel;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// A 会计明细账 record. This program only registers the class (zperpaudZTModule); no code of it uses
    /// its members.
    /// </summary>
    [System.ComponentModel.DisplayName("会计明细账")]
    public class ZPAUDKJMXZ : ZPLiteBase
    {
        public ZPAUDKJMXZ(Session session) : base(session) { }
    }
}
