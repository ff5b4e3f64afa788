using System;
using System.ComponentModel;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// A 审计程序功能 record. This program only registers the class (zperpaudZTModule); no code of it uses
    /// its members.
    /// </summary>
    [System.ComponentModel.DisplayName("审计程序功能")]
    public class ZPPUBSJFAItemGN : ZPPLiteBase
    {
        public ZPPUBSJFAItemGN(Session session) : base(session) { }
    }
}
