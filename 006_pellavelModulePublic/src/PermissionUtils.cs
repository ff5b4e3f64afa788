/*
 * Decides, for the signed-in user, whether an audit project may be opened and which approval level
 * (AccessLevel) applies. It does this by matching the user against the CreateUser of each
 * AuditTeam entry in the project's XMQXTeams. Users are compared as strings, Oid.ToString()
 * against SecuritySystem.CurrentUserId.ToString(). GetAuditRoleCodes and Get_SHQ_CWCX read the
 * project from AuditUtils.GetCurrentProject, and both use the same table that maps team roles to
 * levels. Get_SHQ_CWCX also writes its result into the shared GVar.SVar.CWCX_XAFSHQX, so later
 * readers of that field see the level from the most recent call.
 */
using System;
using System.Xml.Serialization;

using DevExpress.Data.Filtering;
using DevExpress.Xpo;
using DevExpress.Xpo.Metadata;
using DevExpress.Xpo.Metadata.Helpers;
using DevExpress.ExpressApp;
using DevExpress.ExpressApp.DC;
using DevExpress.ExpressApp.Xpo;
using DevExpress.ExpressApp.Model;
using DevExpress.ExpressApp.SystemModule;
using DevExpress.Xpo.DB;
using DevExpress.ExpressApp.Updating;

namespace pellavel.Module.Public
{
    public class PermissionUtils
    {
        /// <summary>
        /// Builds an SQL-style IN list from the Oids of the project's team members, e.g. two
        /// members give "('a','b')", each user once. Teams with no CreateUser are skipped.
        /// </summary>
        public static string Get_XMQXTeam_Users(AuditProject impZPPUBDBCWCX)
        {
            string ll_Result = "";
            foreach (AuditTeam pZPPUBCWCXTeam in impZPPUBDBCWCX.XMQXTeams)
            {
                if (pZPPUBCWCXTeam.CreateUser != null && !ll_Result.Contains("'" + pZPPUBCWCXTeam.CreateUser.Oid.ToString() + "'"))
                {
                    ll_Result = ll_Result + "'" + pZPPUBCWCXTeam.CreateUser.Oid.ToString() + "',";
                }
            }

            ll_Result = "(" + ZPUtilsCore.ZPGetSubString(ll_Result) + ")";
            return ll_Result;
        }
        /// <summary>
        /// The project's creator is always allowed. Under the JXGLEdit data area model, anyone else
        /// must be on the team, and their entry must not have expired. Under any other model,
        /// access is granted. Any exception, such as a project with no CreateUser, yields false.
        /// </summary>
        public static bool CanAccessProject(AuditProject impZPPUBDBCWCX)
        {
            bool ll_Result = false;
            try
            {
                if (impZPPUBDBCWCX.CreateUser.Oid.ToString() == DevExpress.ExpressApp.SecuritySystem.CurrentUserId.ToString())
                {
                    return true;
                }
                if (ZpmainRemoteClient.IsGroupAppMode)
                {
                    if (GVar.SVar.HaveDataAreaModel == EnumDataAreaModel.JXGLEdit)
                    {
                        ll_Result = true;
                    }
                }
                else
                {
                    if (GVar.SVar.HaveDataAreaModel == EnumDataAreaModel.JXGLEdit)
                    {
                        ll_Result = true;
                    }
                }
                if (ll_Result)
                {
                    // Only the first team entry for the current user decides the result. Later
                    // duplicate entries for the same user are never checked.
                    foreach (AuditTeam pZPPUBCWCXTeam in impZPPUBDBCWCX.XMQXTeams)
                    {
                        if (pZPPUBCWCXTeam.CreateUser != null)
                        {
                            if (pZPPUBCWCXTeam.CreateUser.Oid.ToString() == DevExpress.ExpressApp.SecuritySystem.CurrentUserId.ToString())
                            {
                                // Convert.ToDateTime(null) gives DateTime.MinValue, so an unset
                                // QXXZDate means no expiry. A date earlier than the server's clock
                                // denies access, for example one set to yesterday.
                                if (pZPPUBCWCXTeam.QXXZDate != System.Convert.ToDateTime(null) && pZPPUBCWCXTeam.QXXZDate < ZpmainRemoteClient.GetSvrDateTime())
                                {
                                    return false;
                                }
                                return true;
                            }
                        }
                    }
                    // Reached when the JXGLEdit rule applies and the user has no team entry.
                    return false;
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Collects levels from every team entry, not only the current user's. It returns "X"
        /// followed by the integer code of each distinct level, in team order. For example, an FZ
        /// member and a CWZZFZR member give "X" plus the Group code, then the Company code.
        /// </summary>
        public static string GetAuditRoleCodes()
        {
            string ll_Result = "X";
            AuditProject pZPPUBDBCWCX = AuditUtils.GetCurrentProject(null);
            if (pZPPUBDBCWCX != null)
            {
                foreach (AuditTeam pZPPUBCWCXTeam in pZPPUBDBCWCX.XMQXTeams)
                {
                    EnumAudRYRole lEnumAudRYRole = pZPPUBCWCXTeam.AudRYRole;
                    // NoLaunch marks a role that has no level, so such entries add nothing to the
                    // result.
                    AccessLevel lEnumXAFSHQX = AccessLevel.NoLaunch;
                    if (lEnumAudRYRole == EnumAudRYRole.CWZJINiGao || lEnumAudRYRole == EnumAudRYRole.CWZJINi)
                    {
                        //返回给报告级别
                        lEnumXAFSHQX = AccessLevel.Department;
                    }
                    else if (lEnumAudRYRole == EnumAudRYRole.CWFGFZR)
                    {
                        //返回给报告级别
                        lEnumXAFSHQX = AccessLevel.Center;
                    }
                    else if (lEnumAudRYRole == EnumAudRYRole.CWZZFZR)
                    {
                        lEnumXAFSHQX = AccessLevel.Company;
                    }
                    else if (lEnumAudRYRole == EnumAudRYRole.FZ)
                    {
                        //返回给报告级别
                        lEnumXAFSHQX = AccessLevel.Group;
                    }

                    if (lEnumXAFSHQX != AccessLevel.NoLaunch)
                    {
                        string ls_Value = ((int)lEnumXAFSHQX).ToString();
                        // The Contains check on the whole string keeps each level's code from
                        // appearing twice.
                        if (!ll_Result.Contains(ls_Value))
                        {
                            ll_Result += ls_Value;
                        }
                    }
                }
            }

            if (string.IsNullOrEmpty(ll_Result))
            {
                if (ZPUtilsCore.IsAdmin())
                {
                    ll_Result = "6";
                }
            }

            return ll_Result;
        }
        /// <summary>
        /// Works through fallbacks until one gives a level other than NoLaunch. First comes the
        /// role on the user's matching team entry, then ZPUtilsQX.Get_SHQ_Role(), then project
        /// leadership, and finally admin or the RJGZS role. These last two both give Department.
        /// With no current project it returns NoLaunch and leaves CWCX_XAFSHQX unchanged.
        /// </summary>
        public static AccessLevel Get_SHQ_CWCX()
        {
            AccessLevel ll_Result = AccessLevel.NoLaunch;
            AuditProject pZPPUBDBCWCX = AuditUtils.GetCurrentProject(null);
            if (pZPPUBDBCWCX == null)
            {
                return ll_Result;
            }
            EnumATLY curManuscSrc = GVar.SVar.CurManuscSrc;
            //先默认报告等级
            if (pZPPUBDBCWCX != null)
            {
                // ProRole0 matches none of the branches below, so a user without a qualifying
                // entry keeps NoLaunch at this stage.
                EnumAudRYRole lEnumAudRYRole = EnumAudRYRole.ProRole0;
                foreach (AuditTeam pZPPUBCWCXTeam in pZPPUBDBCWCX.XMQXTeams)
                {
                    if (pZPPUBCWCXTeam.CreateUser != null)
                    {
                        if (pZPPUBCWCXTeam.CreateUser.Oid.ToString() == DevExpress.ExpressApp.SecuritySystem.CurrentUserId.ToString())
                        {
                            // Outside the TD version, any entry for the user qualifies. Under TD,
                            // a PG manuscript source needs the Default or ALL group, and an Auto
                            // source needs SubTeam or ALL. Any other source accepts every group.
                            // The loop stops at the first entry that qualifies.
                            if (ZpmainRemoteClient.SysVersionJC != EnumVersionJC.TD || (curManuscSrc != EnumATLY.PG || pZPPUBCWCXTeam.TeamGroup == EnumTeamGroup.Default || pZPPUBCWCXTeam.TeamGroup == EnumTeamGroup.ALL) && (curManuscSrc != EnumATLY.Auto || pZPPUBCWCXTeam.TeamGroup == EnumTeamGroup.SubTeam || pZPPUBCWCXTeam.TeamGroup == EnumTeamGroup.ALL))
                            {
                                lEnumAudRYRole = pZPPUBCWCXTeam.AudRYRole;
                                break;
                            }
                        }
                    }
                }

                if (lEnumAudRYRole == EnumAudRYRole.CWZJINiGao || lEnumAudRYRole == EnumAudRYRole.CWZJINi)
                {
                    ll_Result = AccessLevel.Department;
                }
                else if (lEnumAudRYRole == EnumAudRYRole.CWFGFZR)
                {
                    ll_Result = AccessLevel.Center;
                }
                else if (lEnumAudRYRole == EnumAudRYRole.CWZZFZR)
                {
                    ll_Result = AccessLevel.Company;
                }
                else if (lEnumAudRYRole == EnumAudRYRole.FZ)
                {
                    ll_Result = AccessLevel.Group;
                }
                else if (lEnumAudRYRole == EnumAudRYRole.CWZJI)
                {
                    // CWZJI maps to Check only here; GetAuditRoleCodes gives it no level.
                    ll_Result = AccessLevel.Check;
                }
            }

            if (ll_Result == AccessLevel.NoLaunch)
            {
                ll_Result = ZPUtilsQX.Get_SHQ_Role();
            }

            if (ll_Result == AccessLevel.NoLaunch)
            {
                if (pZPPUBDBCWCX.ProjectLeader != null)
                {
                    if (pZPPUBDBCWCX.ProjectLeader.Oid.ToString() == DevExpress.ExpressApp.SecuritySystem.CurrentUserId.ToString())
                    {
                        ll_Result = AccessLevel.Department;
                    }
                }
            }

            if (ll_Result==AccessLevel.NoLaunch)
            {
                if (ZPUtilsCore.IsAdmin())
                {
                    ll_Result = AccessLevel.Department;
                }
                else
                {
                    if (ZPUtilsCore.Test_Role(new Guid(ZPUtilsCore.Get_XAFCoreFixGuid(EnumXAFCoreFixGuid.RJGZS))))
                    {
                        ll_Result = AccessLevel.Department;
                    }
                }
            }

            // Runs on every path that has a current project, so the shared field always matches
            // the returned level.
            GVar.SVar.CWCX_XAFSHQX = ll_Result;
            return ll_Result;
        }
    }
}
