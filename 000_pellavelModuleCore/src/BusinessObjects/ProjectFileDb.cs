using System;
using System.ComponentModel;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// A data file of the server (服务器数据文件).
    /// </summary>
    [System.ComponentModel.DisplayName("服务器数据文件")]
    [Persistent("ZPPUBDBCWCXFileDB")]
    public class ProjectFileDb : ZPPLiteBase
    {
        public ProjectFileDb(Session session) : base(session) { }
    }
}
