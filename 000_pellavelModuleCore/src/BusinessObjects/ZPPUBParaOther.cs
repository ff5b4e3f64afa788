using System;
using System.ComponentModel;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// A user's parameters for exports and imports between installations (其他参数).
    /// </summary>
    [System.ComponentModel.DisplayName("其他参数")]
    public class ZPPUBParaOther : ZPPLiteBase
    {
        private ZPPUBMyUser _User;
        public ZPPUBParaOther(Session session) : base(session) { }

        [System.ComponentModel.DisplayName("用户")]
        public ZPPUBMyUser User { get { return _User; } set { SetPropertyValue<ZPPUBMyUser>("User", ref _User, value); } }
    }
}
