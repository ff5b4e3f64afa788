using System;
using System.ComponentModel;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// A 项目税务 record. This program only registers the class (zperpaudZTModule); no code of it uses
    /// its members.
    /// </summary>
    [System.ComponentModel.DisplayName("项目税务")]
    public class ZPPUBDBCWCXTAX : ZPPLiteBase
    {
        public ZPPUBDBCWCXTAX(Session session) : base(session) { }
    }
}
