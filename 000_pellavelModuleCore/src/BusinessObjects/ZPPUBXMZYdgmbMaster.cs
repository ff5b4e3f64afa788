using System;
using System.ComponentModel;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// A 整改通知单模版 record. This program only registers the class (zperpaudZTModule); no code of it uses
    /// its members.
    /// </summary>
    [System.ComponentModel.DisplayName("整改通知单模版")]
    public class ZPPUBXMZYdgmbMaster : ZPPLiteBase
    {
        public ZPPUBXMZYdgmbMaster(Session session) : base(session) { }
    }
}
