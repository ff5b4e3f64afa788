using System;
using System.ComponentModel;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// A 资金账户文件 record. This program only registers the class (zperpaudZTModule); no code of it uses
    /// its members.
    /// </summary>
    [System.ComponentModel.DisplayName("资金账户文件")]
    public class ZPPUBZJXPFile : ZPPLiteBase
    {
        public ZPPUBZJXPFile(Session session) : base(session) { }
    }
}
