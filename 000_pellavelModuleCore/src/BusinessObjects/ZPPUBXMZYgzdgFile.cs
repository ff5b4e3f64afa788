using System;
using System.ComponentModel;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// A 整改通知单文件 record. This program only registers the class (zperpaudZTModule); no code of it uses
    /// its members.
    /// </summary>
    [System.ComponentModel.DisplayName("整改通知单文件")]
    public class ZPPUBXMZYgzdgFile : ZPPLiteBase
    {
        public ZPPUBXMZYgzdgFile(Session session) : base(session) { }
    }
}
