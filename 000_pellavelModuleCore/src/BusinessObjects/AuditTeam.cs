/*
 * Links a user to an audit project as a team member, with group, role, nature and rating enums, an
 * access end date and a collection of child records. The ZPPUBDBCWCX reference is one end of the
 * association named ZPPUBDBCWCX-XMQXTeams, so setting it places the member in that project's
 * collection. The child collection is Aggregated, so its records belong to this member and are
 * saved and deleted with it. The class is stored in table ZPPUBCWCXTeam.
 */
using System;
using System.ComponentModel;
using DevExpress.Xpo;
using pellavel.Module.Public;

namespace pellavel.Module
{
    /// <summary>
    /// A member of a project team (项目审计人员): the user, the team group, role, nature and rating,
    /// and the date the member's access ends (QXXZDate; none when not set).
    /// </summary>
    [System.ComponentModel.DisplayName("项目审计人员")]
    [DefaultProperty("CreateUser")]
    [Persistent("ZPPUBCWCXTeam")]
    public class AuditTeam : ZPPLiteBase
    {
        private AuditProject _ZPPUBDBCWCX;
        /// <summary>
        /// CreateUser holds the member, not whoever created the row. It is also the
        /// DefaultProperty, so the member's user is what lists and lookups show for this row.
        /// </summary>
        private ZPPUBMyUser _CreateUser;
        private EnumTeamGroup _TeamGroup;
        private EnumAudRYRole _AudRYRole;
        private EnumAudRYXZ _AudRYXZ;
        private EnumPJ _PJ;
        /// <summary>
        /// DateTime is a value type, so an unset end date reads as DateTime.MinValue rather than
        /// null. That value is how "not set" appears to any code reading QXXZDate.
        /// </summary>
        private DateTime _QXXZDate;
        public AuditTeam(Session session) : base(session) { }

        [System.ComponentModel.DisplayName("审计项目")]
        [Association("ZPPUBDBCWCX-XMQXTeams")]
        public AuditProject ZPPUBDBCWCX { get { return _ZPPUBDBCWCX; } set { SetPropertyValue<AuditProject>("ZPPUBDBCWCX", ref _ZPPUBDBCWCX, value); } }
        [System.ComponentModel.DisplayName("成员")]
        public ZPPUBMyUser CreateUser { get { return _CreateUser; } set { SetPropertyValue<ZPPUBMyUser>("CreateUser", ref _CreateUser, value); } }
        [System.ComponentModel.DisplayName("分组")]
        public EnumTeamGroup TeamGroup { get { return _TeamGroup; } set { SetPropertyValue<EnumTeamGroup>("TeamGroup", ref _TeamGroup, value); } }
        [System.ComponentModel.DisplayName("角色")]
        public EnumAudRYRole AudRYRole { get { return _AudRYRole; } set { SetPropertyValue<EnumAudRYRole>("AudRYRole", ref _AudRYRole, value); } }
        [System.ComponentModel.DisplayName("人员性质")]
        public EnumAudRYXZ AudRYXZ { get { return _AudRYXZ; } set { SetPropertyValue<EnumAudRYXZ>("AudRYXZ", ref _AudRYXZ, value); } }
        [System.ComponentModel.DisplayName("评价")]
        public EnumPJ PJ { get { return _PJ; } set { SetPropertyValue<EnumPJ>("PJ", ref _PJ, value); } }
        [System.ComponentModel.DisplayName("权限截止日期")]
        public DateTime QXXZDate { get { return _QXXZDate; } set { SetPropertyValue<DateTime>("QXXZDate", ref _QXXZDate, value); } }
        /// <summary>
        /// Aggregated makes the child records part of this member, so they are deleted with it and
        /// edited inside its detail view rather than on their own.
        /// </summary>
        [System.ComponentModel.DisplayName("人员提奖")]
        [Aggregated]
        [Association("ZPPUBCWCXTeam-ZPPUBCWCXTeamThrees")]
        public XPCollection<ZPPUBCWCXTeamThree> ZPPUBCWCXTeamThrees { get { return GetCollection<ZPPUBCWCXTeamThree>("ZPPUBCWCXTeamThrees"); } }
    }
}
