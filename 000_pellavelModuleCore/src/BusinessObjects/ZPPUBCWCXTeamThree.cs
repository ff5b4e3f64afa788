/*
 * An award line tied to one AuditTeam member through a two-sided association; it holds no other
 * data of its own.
 */
using System;
using System.ComponentModel;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// An award line of a team member (项目人员提奖).
    /// </summary>
    [System.ComponentModel.DisplayName("项目人员提奖")]
    public class ZPPUBCWCXTeamThree : ZPPLiteBase
    {
        private AuditTeam _ZPPUBCWCXTeam;
        public ZPPUBCWCXTeamThree(Session session) : base(session) { }

        /// <summary>
        /// The association name must match the one on the AuditTeam side for XPO to pair the two
        /// ends.
        /// </summary>
        [System.ComponentModel.DisplayName("项目审计人员")]
        [Association("ZPPUBCWCXTeam-ZPPUBCWCXTeamThrees")]
        public AuditTeam ZPPUBCWCXTeam { get { return _ZPPUBCWCXTeam; } set { SetPropertyValue<AuditTeam>("ZPPUBCWCXTeam", ref _ZPPUBCWCXTeam, value); } }
    }
}
