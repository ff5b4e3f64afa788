using System;
using System.ComponentModel;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// A 整改通知单底稿文件 record. This program only registers the class (zperpaudZTModule); no code of it uses
    /// its members.
    /// </summary>
    [System.ComponentModel.DisplayName("整改通知单底稿文件")]
    public class ZPPUBXMZYgzdgDGFile : ZPPLiteBase
    {
        public ZPPUBXMZYgzdgDGFile(Session session) : base(session) { }
    }
}
