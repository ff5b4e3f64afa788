using System;
using System.ComponentModel;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// A 资金账户费用结算 record. This program only registers the class (zperpaudZTModule); no code of it uses
    /// its members.
    /// </summary>
    [System.ComponentModel.DisplayName("资金账户费用结算")]
    public class ZPPUBZJXPFYJS : ZPPLiteBase
    {
        public ZPPUBZJXPFYJS(Session session) : base(session) { }
    }
}
