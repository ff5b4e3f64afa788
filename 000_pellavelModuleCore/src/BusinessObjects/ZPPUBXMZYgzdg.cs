using System;
using System.ComponentModel;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// A 整改通知单 record. This program only registers the class (zperpaudZTModule); no code of it uses
    /// its members.
    /// </summary>
    [System.ComponentModel.DisplayName("整改通知单")]
    public class ZPPUBXMZYgzdg : ZPPLiteBase
    {
        public ZPPUBXMZYgzdg(Session session) : base(session) { }
    }
}
