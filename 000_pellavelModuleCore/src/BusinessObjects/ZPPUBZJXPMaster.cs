using System;
using System.ComponentModel;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// A 资金账户 record. This program only registers the class (zperpaudZTModule); no code of it uses
    /// its members.
    /// </summary>
    [System.ComponentModel.DisplayName("资金账户")]
    public class ZPPUBZJXPMaster : ZPPLiteBase
    {
        public ZPPUBZJXPMaster(Session session) : base(session) { }
    }
}
