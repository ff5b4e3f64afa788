using System;
using System.ComponentModel;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// A 整改通知单模版明细 record. This program only registers the class (zperpaudZTModule); no code of it uses
    /// its members.
    /// </summary>
    [System.ComponentModel.DisplayName("整改通知单模版明细")]
    public class ZPPUBXMZYdgmb : ZPPLiteBase
    {
        public ZPPUBXMZYdgmb(Session session) : base(session) { }
    }
}
