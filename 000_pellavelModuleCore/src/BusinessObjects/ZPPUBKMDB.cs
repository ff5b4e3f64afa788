using System;
using System.ComponentModel;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// A 快速记账方案 record. This program only registers the class (zperpaudZTModule); no code of it uses
    /// its members.
    /// </summary>
    [System.ComponentModel.DisplayName("快速记账方案")]
    public class ZPPUBKMDB : ZPPLiteBase
    {
        public ZPPUBKMDB(Session session) : base(session) { }
    }
}
