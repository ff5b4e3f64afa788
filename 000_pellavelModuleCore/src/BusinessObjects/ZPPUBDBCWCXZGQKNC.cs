using System;
using System.ComponentModel;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// A 项目整改情况 record. This program only registers the class (zperpaudZTModule); no code of it uses
    /// its members.
    /// </summary>
    [System.ComponentModel.DisplayName("项目整改情况")]
    public class ZPPUBDBCWCXZGQKNC : ZPPLiteBase
    {
        public ZPPUBDBCWCXZGQKNC(Session session) : base(session) { }
    }
}
