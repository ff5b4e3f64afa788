using System;
using System.ComponentModel;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// A 核算项目 record. This program only registers the class (zperpaudZTModule); no code of it uses
    /// its members.
    /// </summary>
    [System.ComponentModel.DisplayName("核算项目")]
    public class ZPAUDCheckCode : ZPLiteBase
    {
        public ZPAUDCheckCode(Session session) : base(session) { }
    }
}
