using System;
using System.ComponentModel;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// A 项目被审对象 record. This program only registers the class (zperpaudZTModule); no code of it uses
    /// its members.
    /// </summary>
    [System.ComponentModel.DisplayName("项目被审对象")]
    public class ZPPUBDBCWCXBSDX : ZPPLiteBase
    {
        public ZPPUBDBCWCXBSDX(Session session) : base(session) { }
    }
}
