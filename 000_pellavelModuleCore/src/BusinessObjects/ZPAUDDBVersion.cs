using System;
using System.ComponentModel;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// The version of the account-book data structures (数据库版本); one record with a fixed key.
    /// </summary>
    public class ZPAUDDBVersion : ZPLiteBase
    {
        private int _VersionInitDBNum;
        public ZPAUDDBVersion(Session session) : base(session) { }

        [System.ComponentModel.DisplayName("版本号")]
        public int VersionInitDBNum { get { return _VersionInitDBNum; } set { SetPropertyValue<int>("VersionInitDBNum", ref _VersionInitDBNum, value); } }
    }
}
