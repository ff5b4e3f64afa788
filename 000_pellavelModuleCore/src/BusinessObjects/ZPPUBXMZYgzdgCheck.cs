using System;
using System.ComponentModel;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// A 整改通知单检查 record. This program only registers the class (zperpaudZTModule); no code of it uses
    /// its members.
    /// </summary>
    [System.ComponentModel.DisplayName("整改通知单检查")]
    public class ZPPUBXMZYgzdgCheck : ZPPLiteBase
    {
        public ZPPUBXMZYgzdgCheck(Session session) : base(session) { }
    }
}
