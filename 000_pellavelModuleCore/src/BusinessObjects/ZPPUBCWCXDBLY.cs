using System;
using System.ComponentModel;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// A 协同通知 record. This program only registers the class (zperpaudZTModule); no code of it uses
    /// its members.
    /// </summary>
    [System.ComponentModel.DisplayName("协同通知")]
    public class ZPPUBCWCXDBLY : ZPPLiteBase
    {
        public ZPPUBCWCXDBLY(Session session) : base(session) { }
    }
}
