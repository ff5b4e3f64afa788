using System;
using System.ComponentModel;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// A 项目整改审计报告 record. This program only registers the class (zperpaudZTModule); no code of it uses
    /// its members.
    /// </summary>
    [System.ComponentModel.DisplayName("项目整改审计报告")]
    public class ZPPUBDBCWCXZGQKSJBG : ZPPLiteBase
    {
        public ZPPUBDBCWCXZGQKSJBG(Session session) : base(session) { }
    }
}
