using System;
using System.ComponentModel;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// A 项目被审单位 record. This program only registers the class (zperpaudZTModule); no code of it uses
    /// its members.
    /// </summary>
    [System.ComponentModel.DisplayName("项目被审单位")]
    public class ZPPUBDBCWCXBSDW : ZPPLiteBase
    {
        public ZPPUBDBCWCXBSDW(Session session) : base(session) { }
    }
}
