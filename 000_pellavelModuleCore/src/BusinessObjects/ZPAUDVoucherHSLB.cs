using System;
using System.ComponentModel;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// A 账簿类别 record. This program only registers the class (zperpaudZTModule); no code of it uses
    /// its members.
    /// </summary>
    [System.ComponentModel.DisplayName("账簿类别")]
    public class ZPAUDVoucherHSLB : ZPLiteBase
    {
        public ZPAUDVoucherHSLB(Session session) : base(session) { }
    }
}
