using System;
using System.ComponentModel;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// A 币种 record. This program only registers the class (zperpaudZTModule); no code of it uses
    /// its members.
    /// </summary>
    [System.ComponentModel.DisplayName("币种")]
    public class ZPAUDCurrency : ZPLiteBase
    {
        public ZPAUDCurrency(Session session) : base(session) { }
    }
}
