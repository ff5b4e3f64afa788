/*
 * Static helpers that track the chosen audit project and account book in shared globals
 * (GVar.SVar, GlobalAuditVars.SVar and fields of ZpmainRemoteClient) and switch the data
 * connection between the main database and a per-project SQLite or MySQL store. On startup or on
 * demand, Get_Last_DBCWCX reads the user's saved project oid from ZPPUBParaUser, checks access and
 * the template group, and connects through ZPPUBDBCWCX_Select. It then picks an account book and
 * passes it to Set_AudInfo, which copies the book's fields into globals and can save the choice
 * back. Most getters read CurrentZPPUBDBCWCXOid and CurrentZPAUDAccountBookOid, so they return
 * null until a selection has run. Other members add, drop or truncate per-book MySQL partitions,
 * keep the project-to-book link records in step, roll subject totals up a tree, and open the
 * export dialog.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DevExpress.Xpo;
using DevExpress.ExpressApp;
using System.IO;
using DevExpress.Data.Filtering;
using System.Runtime.InteropServices;
using System.Reflection;
using DevExpress.Xpo.DB;
using DevExpress.ExpressApp.DC;
using DevExpress.ExpressApp.Actions;
using DevExpress.ExpressApp.SystemModule;
using DevExpress.ExpressApp.Xpo;
namespace pellavel.Module.Public
{
    /// <summary>
    /// Has no instance state: every member is static, and all shared state lives in GVar.SVar,
    /// GlobalAuditVars.SVar, ZpmainRemoteClient and the static DictionaryAudModel below.
    /// </summary>
    public class AuditUtils
    {
        /// <summary>
        /// For each listed subject, climbs its Parent chain and at every ancestor rebuilds the
        /// monthly J1..J12 and D1..D12 members as the sum over that ancestor's direct Children.
        /// Lower levels are rebuilt before higher ones, so totals carry upward. For example, a
        /// parent whose two children hold J3 = 5 and J3 = 7 gets J3 = 12, replacing whatever it
        /// held. An ancestor shared by several listed subjects is recomputed once per subject,
        /// which gives the same result each time.
        /// </summary>
        public static void RollUpParentSubjectTotals(List<ZPAUDVoucherSubject> listZPAUDVoucherSubject)
        {
            foreach (ZPAUDVoucherSubject objZPAUDVoucherSubject2 in listZPAUDVoucherSubject)
            {
                ZPAUDVoucherSubject objZPAUDVoucherSubject3 = objZPAUDVoucherSubject2;
                // The cap of 20 levels bounds the climb, so even a Parent chain that loops back on
                // itself ends after 20 steps.
                for (int i = 0; i < 20; i++)
                {
                    ZPAUDVoucherSubject tmpZPAUDVoucherSubject = objZPAUDVoucherSubject3.Parent;
                    if (tmpZPAUDVoucherSubject == null)
                    {
                        break;
                    }
                    objZPAUDVoucherSubject3 = tmpZPAUDVoucherSubject;
                    // Member names are built from the month number ("J1".."J12", "D1".."D12"), so
                    // the entity must expose a decimal member under each of those names for the
                    // unboxing casts below to succeed.
                    for (int imonth = 1; imonth <= 12; imonth++)
                    {
                        decimal jJ = 0;
                        decimal dJ = 0;
                        String jField = @"J" + imonth.ToString();
                        String dField = @"D" + imonth.ToString();
                        // Only direct children are summed; deeper levels contribute through the
                        // children's own totals, which were rebuilt on an earlier pass of the
                        // outer loop.
                        foreach (ZPAUDVoucherSubject objChild in tmpZPAUDVoucherSubject.Children)
                        {
                            jJ += (decimal)objChild.GetMemberValue(jField);
                            dJ += (decimal)objChild.GetMemberValue(dField);
                        }
                        tmpZPAUDVoucherSubject.SetMemberValue(jField, jJ);
                        tmpZPAUDVoucherSubject.SetMemberValue(dField, dJ);
                    }
                }
            }
        }
        /// <summary>
        /// Builds a criteria string that limits impmemberField (default "Oid") to the account-book
        /// oids linked to the current project through ZPPUBCWCXBooks. The result is an empty string
        /// when no project is current, when the project's DataZHMode is neither 主库 nor at or above
        /// MysqlZB, or when it has no linked books. Callers must treat an empty string as "no
        /// filter".
        /// </summary>
        public static String BuildProjectFilter(DevExpress.Xpo.Session impSession, string impmemberField)
        {
            AuditProject objZPPUBDBCWCX = impSession.GetObjectByKey<AuditProject>(GVar.SVar.CurrentZPPUBDBCWCXOid);
            String FilterStr = string.Empty;
            String StrmemberField = impmemberField;
            if (string.IsNullOrEmpty(StrmemberField))
            {
                StrmemberField = "Oid";
            }
            if (objZPPUBDBCWCX != null)
            {
                // This mode test matches Get_DBCWCX_MainBZ: the main-database mode, or any mode
                // whose numeric value is at or above MysqlZB.
                if (objZPPUBDBCWCX.DataZHMode == EnumDataZHMode.主库 || (int)objZPPUBDBCWCX.DataZHMode >= (int)EnumDataZHMode.MysqlZB)
                {
                    ArrayList TmpzpAUDAccountBookOidArr = new ArrayList();
                    foreach (ProjectBook tmpObj in objZPPUBDBCWCX.ZPPUBCWCXBooks)
                    {
                        TmpzpAUDAccountBookOidArr.Add(tmpObj.ZPAUDAccountBookOid);
                    }
                    if (TmpzpAUDAccountBookOidArr.Count > 0)
                    {
                        // InOperator builds the membership test against every collected oid, and
                        // the whole clause is wrapped in parentheses so callers can join it with
                        // other conditions.
                        FilterStr = "(" + new InOperator(StrmemberField, TmpzpAUDAccountBookOidArr).LegacyToString() + ")";
                    }
                }
            }
            return FilterStr;
        }
        /// <summary>
        /// Returns true when the current role level is AccessLevel.阅账, which tells the caller to
        /// stop. The error box is shown only when DisErr is set. It returns false for every other
        /// level.
        /// </summary>
        public static bool Aud_Test_FHYJ0(bool DisErr)
        {
            if (GVar.SVar.CWCX_XAFSHQX == AccessLevel.阅账)
            {
                if (DisErr)
                {
                    ZPUtilsCore.ShowErrMsg("阅账角色无此功能权限!");
                }
                return true;
            }
            return false;
        }
        /// <summary>
        /// Accepts only the 36-character hyphenated "D" Guid layout, so a value that passes holds
        /// only hex digits and hyphens. The partition methods below rely on this before splicing
        /// the value into ALTER TABLE text. For example, "0f8fad5b-d9cb-469f-a165-70867728950e"
        /// becomes partition p0f8fad5b_d9cb_469f_a165_70867728950e.
        /// </summary>
        private static bool IsPartitionOid(String ZPAUDAccountBookOid)
        {
            Guid tmpOid;
            return Guid.TryParseExact(ZPAUDAccountBookOid, "D", out tmpOid);
        }
        /// <summary>
        /// Adds a list partition for one account book to every table type in the 审计账套DB相关 group.
        /// This happens only when the project's resolved server data mode (Get_SrvDataZHMode) is a
        /// MySQL mode, that is, at or above MysqlZB. A null project or a malformed oid makes the
        /// call do nothing.
        /// </summary>
        public static void Mysql_PARTITION_Create_Pro(AuditProject tmpZPPUBDBCWCX, String ZPAUDAccountBookOid)
        {
            if (tmpZPPUBDBCWCX == null || !IsPartitionOid(ZPAUDAccountBookOid))
            {
                return;
            }
            if ((int)Get_SrvDataZHMode(tmpZPPUBDBCWCX) >= (int)EnumDataZHMode.MysqlZB)
            {
                ZPUtilsCore.DisplayMsg("正在创建账套分区...");
                String ProcedureStr = "";
                foreach (Type curType in ZPUtilsCore.Get_AUD_Type(EnumAudTableLX.审计账套DB相关))
                {
                    // The partition name uses underscores because hyphens are replaced, while the
                    // VALUES IN literal keeps the original hyphenated oid. The partitioned column
                    // therefore stores the oid in its hyphenated form.
                    ProcedureStr = "ALTER TABLE " + curType.Name + " ADD PARTITION( PARTITION p" + ZPAUDAccountBookOid.Replace("-", "_") + " VALUES IN ('" + ZPAUDAccountBookOid + "'))";
                    // ProcedureStr is passed both as the statement and as the out argument, so it
                    // is overwritten by whatever RunCmdSql returns. The next iteration rebuilds
                    // it, so that returned text is not used.
                    ZPUtilsDBRun.RunCmdSql((Int16)EnumCmdSqlType.空格分隔执行, ProcedureStr, out ProcedureStr);
                }
                ZPUtilsCore.StopDisplayMsg();
            }
        }
        /// <summary>
        /// Drops the book's partition from each table type in the 审计账套DB相关日志 group, which also
        /// removes the rows stored in it. Unlike the project overload of the create method, this
        /// runs without any data-mode check, so callers must make sure the store is MySQL.
        /// </summary>
        public static void Mysql_PARTITION_Delete_Pro(String ZPAUDAccountBookOid)
        {
            if (!IsPartitionOid(ZPAUDAccountBookOid))
            {
                return;
            }
            //执行删除与审计账套相关数据
            ZPUtilsCore.DisplayMsg("正在删除账套分区...");
            String ProcedureStr = "";
            foreach (Type curType in ZPUtilsCore.Get_AUD_Type(EnumAudTableLX.审计账套DB相关日志))
            {
                ProcedureStr = "ALTER TABLE " + curType.Name + " drop PARTITION  p" + ZPAUDAccountBookOid.Replace("-", "_");
                ZPUtilsDBRun.RunCmdSql((Int16)EnumCmdSqlType.空格分隔执行, ProcedureStr, out ProcedureStr);
            }

            ZPUtilsCore.StopDisplayMsg();
        }
        /// <summary>
        /// Same partition creation as the overload above, but with no project or data-mode check,
        /// so the caller decides that the current store is MySQL.
        /// </summary>
        public static void Mysql_PARTITION_Create_Pro(String ZPAUDAccountBookOid)
        {
            if (!IsPartitionOid(ZPAUDAccountBookOid))
            {
                return;
            }
            //执行创建与审计账套相关数据
            ZPUtilsCore.DisplayMsg("正在创建账套分区...");
            String ProcedureStr = "";
            foreach (Type curType in ZPUtilsCore.Get_AUD_Type(EnumAudTableLX.审计账套DB相关))
            {
                ProcedureStr = "ALTER TABLE " + curType.Name + " ADD PARTITION( PARTITION p" + ZPAUDAccountBookOid.Replace("-", "_") + " VALUES IN ('" + ZPAUDAccountBookOid + "'))";
                ZPUtilsDBRun.RunCmdSql((Int16)EnumCmdSqlType.空格分隔执行, ProcedureStr, out ProcedureStr);
            }
            ZPUtilsCore.StopDisplayMsg();
        }
        /// <summary>
        /// Runs only when ZPUtilsCore.Test_ISLcoal is true, a project is current, and its resolved
        /// mode is a MySQL mode. It writes a three-line text file holding the book oid, the book
        /// name and the project name. Any error while writing is swallowed, so the caller gets no
        /// signal that the file is missing.
        /// </summary>
        public static void Mysql_ZPAUDAccountBook_Create_Pro(String ZPAUDAccountBookOid, String ZPAUDAccountBookName)
        {
            if (!ZPUtilsCore.Test_ISLcoal()) return;
            AuditProject tmpZPPUBDBCWCX = AuditUtils.GetCurrentProject(null);
            if (tmpZPPUBDBCWCX == null)
            {
                return;
            }
            if ((int)AuditUtils.Get_SrvDataZHMode(tmpZPPUBDBCWCX) >= (int)EnumDataZHMode.MysqlZB)
            {
                List<String> flist = new List<String>();
                flist.Add(ZPAUDAccountBookOid);
                flist.Add(ZPAUDAccountBookName);
                flist.Add(tmpZPPUBDBCWCX.Name);
                // The folder is the MySQL database path plus the project's own DataZHMode name as
                // a subfolder. For example, a book named Main gets a file named Main~<oid with
                // underscores>.txt, with the name first passed through ZPUtilsFile.delFileNovstr.
                string fPathw = ZpmainRemoteClient.Get_MysqlDBPath() + tmpZPPUBDBCWCX.DataZHMode.ToString() + "\\";
                String FileName = fPathw + ZPUtilsFile.delFileNovstr(ZPAUDAccountBookName) + "~" + ZPAUDAccountBookOid.Replace("-", "_") + ".txt";
                try
                {
                    ZPUtilsFile.SaveListToFile(FileName, flist);
                }
                catch (Exception ee)
                {
                }
            }
        }
        /// <summary>
        /// Empties one book's partition on every table type in the chosen group while keeping the
        /// partition definitions. It shows no progress message and makes no data-mode check.
        /// </summary>
        public static void Mysql_PARTITION_Truncate_Pro(String ZPAUDAccountBookOid, EnumAudTableLX FenQuSel)
        {
            if (!IsPartitionOid(ZPAUDAccountBookOid))
            {
                return;
            }
            String ProcedureStr = "";
            foreach (Type curType in ZPUtilsCore.Get_AUD_Type(FenQuSel))
            {
                ProcedureStr = "ALTER TABLE " + curType.Name + " truncate  PARTITION  p" + ZPAUDAccountBookOid.Replace("-", "_");
                ZPUtilsDBRun.RunCmdSql((Int16)EnumCmdSqlType.空格分隔执行, ProcedureStr, out ProcedureStr);
            }

        }



        /// <summary>
        /// Builds a key by joining the current project oid and the book oid with no separator,
        /// giving 72 characters for two "D"-format Guids. A null book throws.
        /// </summary>
        public static string Get_Aud_ParaName(ZPAUDAccountBook CXZPAUDAccountBook)
        {

            return GVar.SVar.CurrentZPPUBDBCWCXOid.ToString() + (CXZPAUDAccountBook).Oid.ToString();
        }


        /// <summary>
        /// Does nothing without a current project. Otherwise it looks up the book through
        /// Get_ZPAUDAccountBook, which prefers the cached GlobalAuditVars book. With no book it
        /// clears the current book oid; with one it re-applies it through Set_AudInfo without
        /// saving.
        /// </summary>
        public static void Refresh_ZPPUBDBCWCXInfo()
        {
            if (GVar.SVar.CurrentZPPUBDBCWCXOid == Guid.Empty)
            {
                return;
            }
            ZPAUDAccountBook objZPAUDAccountBook = Get_ZPAUDAccountBook(null);
            if (objZPAUDAccountBook == null || objZPAUDAccountBook.Oid == Guid.Empty)
            {
                GVar.SVar.CurrentZPAUDAccountBookOid = Guid.Empty;
                return;
            }
            else
            {
                Set_AudInfo(objZPAUDAccountBook, false);
            }
        }

        /// <summary>
        /// Resolves CurTmpZPAUDAccountBookOid, which Set_AudVar and Set_AudInfo set, rather than
        /// the current book oid. With no session given, each call opens a fresh object space.
        /// </summary>
        public static ZPAUDAccountBook Get_CurTmpZPAUDAccountBook(DevExpress.Xpo.Session impSession)
        {
            if (GVar.SVar.CurTmpZPAUDAccountBookOid == Guid.Empty)
            {
                return null;
            }
            if (impSession == null)
            {
                impSession = ((XPObjectSpace)ZpmainRemoteClient.ZPApplication.CreateObjectSpace()).Session;
            }
            return impSession.GetObjectByKey<ZPAUDAccountBook>(GVar.SVar.CurTmpZPAUDAccountBookOid);
        }
        /// <summary>
        /// Silently re-runs the connection selection for the current project, for example after the
        /// data connection was switched elsewhere.
        /// </summary>
        public static void ReConnect_CurrentZPPUBDBCW()
        {

            if (GVar.SVar.CurrentZPPUBDBCWCXOid != Guid.Empty)
            {

                ZPPUBDBCWCX_Select(GetCurrentProject(null), false);
            }
        }
        /// <summary>
        /// Returns true in either of two cases: the edition is neither server nor local data and
        /// XafUtils.ZPTestXAFZCSQ(19) holds, or the book/project selection check fails. It returns
        /// false once the needed selection is present or is made. Account-book views are the 账套视图
        /// module plus every module whose enum value lies numerically between 项目账套对照统计表 and
        /// 科目核算项目模块, so inserting enum members in that range changes which views this covers.
        /// </summary>
        public static bool ModelView_Test_Acc_New(String detailViewID, AppEnumViewSSMK curViewSSMK)
        {
            if (curViewSSMK == AppEnumViewSSMK.账套视图 || (curViewSSMK >= AppEnumViewSSMK.项目账套对照统计表 && curViewSSMK <= AppEnumViewSSMK.科目核算项目模块))
            {
                //给予的权限
                if (ZpmainRemoteClient.XTVersion != EnumVersion.服务端数据版 && ZpmainRemoteClient.XTVersion != EnumVersion.本机数据版 && XafUtils.ZPTestXAFZCSQ(19))
                {
                    return true;
                }
                // An account-book view needs both a project and a book; with both already current,
                // nothing more is checked.
                if (GVar.SVar.CurrentZPPUBDBCWCXOid != Guid.Empty && GVar.SVar.CurrentZPAUDAccountBookOid != Guid.Empty)
                {
                    return false;
                }
                // Otherwise ZPUtilsSelZT.ZPAUDAccountBookTest is consulted, and its false result
                // turns into true here.
                if (!ZPUtilsSelZT.ZPAUDAccountBookTest(detailViewID))
                {
                    return true;
                }
            }
            else if (curViewSSMK == AppEnumViewSSMK.项目视图)
            {
                //给予的权限
                if (ZpmainRemoteClient.XTVersion != EnumVersion.服务端数据版 && ZpmainRemoteClient.XTVersion != EnumVersion.本机数据版 && XafUtils.ZPTestXAFZCSQ(19))
                {
                    return true;
                }
                // A project view needs only a project, so an existing project oid ends the check.
                if (GVar.SVar.CurrentZPPUBDBCWCXOid != Guid.Empty)
                {
                    return false;
                }
                // EnsureProjectSelected tries to restore or pick a project. If that still leaves
                // none, the method returns true.
                if (!EnsureProjectSelected())
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// With a project already current, the result depends only on the edition and licence
        /// check. Without one, only 项目视图 modules try EnsureProjectSelected; every other module
        /// returns false.
        /// </summary>
        public static bool ModelView_Test_Cwcx(String detailViewID, AppEnumViewSSMK curViewSSMK)
        {
            if (GVar.SVar.CurrentZPPUBDBCWCXOid != Guid.Empty)
            {
                //给予的权限
                if (ZpmainRemoteClient.XTVersion != EnumVersion.服务端数据版 && ZpmainRemoteClient.XTVersion != EnumVersion.本机数据版 && XafUtils.ZPTestXAFZCSQ(19))
                {
                    return true;
                }
                return false;
            }
            if (curViewSSMK == AppEnumViewSSMK.项目视图)
            {
                //给予的权限
                if (ZpmainRemoteClient.XTVersion != EnumVersion.服务端数据版 && ZpmainRemoteClient.XTVersion != EnumVersion.本机数据版 && XafUtils.ZPTestXAFZCSQ(19))
                {
                    return true;
                }
                if (!EnsureProjectSelected())
                {
                    return true;
                }
            }
            return false;
        }


        /// <summary>
        /// Reloads the current book by oid in a new object space and re-applies it without saving.
        /// Unlike Refresh_ZPPUBDBCWCXInfo, it bypasses the GlobalAuditVars cache, so it picks up
        /// fresh database values.
        /// </summary>
        public static void Refresh_AudInfo()
        {
            if (GVar.SVar.CurrentZPAUDAccountBookOid == Guid.Empty)
            {
                return;
            }
            Set_AudInfo(ZpmainRemoteClient.ZPApplication.CreateObjectSpace().GetObjectByKey<ZPAUDAccountBook>(GVar.SVar.CurrentZPAUDAccountBookOid), false);
        }

        /// <summary>
        /// Shared, static lookup of check models for the applied book. It starts empty and is
        /// replaced as a whole by Set_AudVar, so readers see the last book applied.
        /// </summary>
        public static Dictionary<EnumAudCheckModel, String> DictionaryAudModel = new Dictionary<EnumAudCheckModel, string>();
        /// <summary>
        /// Copies PostBZCX and the book's check-model dictionary into shared state and marks the
        /// book as CurTmpZPAUDAccountBookOid. It leaves CurrentZPAUDAccountBookOid untouched, so it
        /// can prepare a book without switching the current one. A null or empty book is ignored.
        /// </summary>
        public static void Set_AudVar(ZPAUDAccountBook objZPAUDAccountBook)
        {
            if (objZPAUDAccountBook == null || objZPAUDAccountBook.Oid == Guid.Empty)
            {
                return;
            }
            GVar.SVar.PostBZCX = objZPAUDAccountBook.PostBZCX;
            DictionaryAudModel = objZPAUDAccountBook.DictionaryAudModel_Pro();
            GVar.SVar.CurTmpZPAUDAccountBookOid = objZPAUDAccountBook.Oid;
        }
        public static void SetProjectMainStage(DevExpress.ExpressApp.IObjectSpace tmpObjectSpace)
        {
        }

        /// <summary>
        /// Makes a book the current one. It clamps its end day, copies its name, oid, period and
        /// PJH fields into GVar.SVar, resets the remote-client flags, and recomputes the permission
        /// level. With Savebz set, it also records the choice on the user's parameter record. A
        /// null or empty book only clears CWbookName and leaves the other globals as they were.
        /// </summary>
        public static void Set_AudInfo(ZPAUDAccountBook objZPAUDAccountBook, Boolean Savebz)
        {
            if (objZPAUDAccountBook == null || objZPAUDAccountBook.Oid == Guid.Empty)
            {
                GVar.SVar.CWbookName = "";
                return;
            }

            // The book is reloaded in a new object space so the clamp and the save below commit
            // there, whichever session the caller's object came from.
            IObjectSpace os = ZpmainRemoteClient.ZPApplication.CreateObjectSpace();
            objZPAUDAccountBook = os.GetObjectByKey<ZPAUDAccountBook>(objZPAUDAccountBook.Oid);
            // An end day past the month's length is clamped and saved. For example, end month 2 in
            // a leap year gives DaysInMonth = 29, so a stored day of 31 becomes 29. DaysInMonth
            // throws if the stored month lies outside 1..12.
            if (objZPAUDAccountBook.AuditEndDay > DateTime.DaysInMonth(objZPAUDAccountBook.AuditEndYear, objZPAUDAccountBook.AuditEndMonth))
            {
                objZPAUDAccountBook.AuditEndDay = (ushort)DateTime.DaysInMonth(objZPAUDAccountBook.AuditEndYear, objZPAUDAccountBook.AuditEndMonth);
                os.CommitChanges();
            }

            GVar.SVar.CWbookName = ZPUtilsFile.delFileNovstr(objZPAUDAccountBook.Name);
            GVar.SVar.CurrentZPAUDAccountBookOid = objZPAUDAccountBook.Oid;
            GVar.SVar.CurrentZPAUDAccountBookOid = objZPAUDAccountBook.Oid;
            GVar.SVar.CurTmpZPAUDAccountBookOid = GVar.SVar.CurrentZPAUDAccountBookOid;
            GVar.SVar.ZPAUDAccountBeginYear = objZPAUDAccountBook.AuditBeginYear;
            GVar.SVar.ZPAUDAccountEndYear = objZPAUDAccountBook.AuditEndYear;
            GVar.SVar.ZPAUDAccountEndMonth = objZPAUDAccountBook.AuditEndMonth;
            GVar.SVar.ZPAUDAccountBeginMonth = objZPAUDAccountBook.AuditBeginMonth;
            GVar.SVar.ZPAUDAccountBeginMonth = objZPAUDAccountBook.AuditBeginMonth;
            // isYSPZ is true only when OldFinanceRJMC equals the shown literal exactly; any other
            // text, including an empty one, gives false.
            GVar.SVar.isYSPZ = (objZPAUDAccountBook.OldFinanceRJMC == "是");
            // Builds "name~value|" pieces for each non-empty PJH, PJH1..PJH4, in that order. For
            // example, PJH = "A" and PJH2 = "B" give "PJH~A|PJH2~B|". It stays empty when all five
            // are empty.
            string PJHStr = string.Empty;
            if (!string.IsNullOrEmpty(objZPAUDAccountBook.PJH))
            {
                PJHStr += "PJH~" + objZPAUDAccountBook.PJH + "|";
            }
            if (!string.IsNullOrEmpty(objZPAUDAccountBook.PJH1))
            {
                PJHStr += "PJH1~" + objZPAUDAccountBook.PJH1 + "|";
            }
            if (!string.IsNullOrEmpty(objZPAUDAccountBook.PJH2))
            {
                PJHStr += "PJH2~" + objZPAUDAccountBook.PJH2 + "|";
            }
            if (!string.IsNullOrEmpty(objZPAUDAccountBook.PJH3))
            {
                PJHStr += "PJH3~" + objZPAUDAccountBook.PJH3 + "|";
            }
            if (!string.IsNullOrEmpty(objZPAUDAccountBook.PJH4))
            {
                PJHStr += "PJH4~" + objZPAUDAccountBook.PJH4 + "|";
            }
            GVar.SVar.PJHStr = PJHStr;
            // These ZpmainRemoteClient fields are reset to 0 before the new book takes effect. Two
            // of them are reset again after the optional save below.
            ZpmainRemoteClient.FCWLJBZ = 0;
            ZpmainRemoteClient.XGCXLJBZ = 0;
            ZpmainRemoteClient.XGCX1 = 0;
            ZpmainRemoteClient.XGCX2 = 0;
            ZpmainRemoteClient.XGCX3 = 0;
            ZpmainRemoteClient.XGCX4 = 0;
            ZpmainRemoteClient.XGCX5 = 0;
            GVar.SVar.CurrentZPPUBAUDGZDGOid = Guid.Empty;
            // Aud_Test_FHYJ0 reads the level stored here, so it reflects the state at the time the
            // book was applied.
            GVar.SVar.CWCX_XAFSHQX = PermissionUtils.Get_SHQ_CWCX();
            Set_AudVar(objZPAUDAccountBook);
            SetProjectMainStage(os);
            // Saving records the project and book oids as strings on the user's ZPPUBParaUser.
            // Get_Last_DBCWCX reads those strings later to restore this selection. The record must
            // exist, since its members are set directly.
            if (Savebz)
            {
                ZPPUBParaUser objZPPUBParaUser = os.GetObjectByKey<ZPPUBParaUser>(GVar.SVar.CurrentZPPUBParaUserOid);
                objZPPUBParaUser.ZPPUBDBCWCXOid = GVar.SVar.CurrentZPPUBDBCWCXOid.ToString();
                objZPPUBParaUser.ZPAUDAccountBookOid = GVar.SVar.CurrentZPAUDAccountBookOid.ToString();
                objZPPUBParaUser.LastCZMode = EnumXAFLastCZMode.None;
                objZPPUBParaUser.LastSelOid = String.Empty;
                objZPPUBParaUser.Save();
                os.CommitChanges();
            }
            GVar.SVar.Get_DJFH_CWCX = "";
            ZpmainRemoteClient.FCWLJBZ = 0;
            ZpmainRemoteClient.XGCXLJBZ = 0;
            // Clears the cached view information for subject lists so they are rebuilt for the new
            // book.
            ZPUtilsRunPara.Remove_DictViewXXCT(EnumViewXXCT.往来辅助科目信息.ToString(), EnumViewXXCT.往来辅助科目信息);
            ZPUtilsRunPara.Remove_DictViewXXCT(EnumViewXXCT.往来辅助科目信息汇总.ToString(), EnumViewXXCT.往来辅助科目信息汇总);
            ZPUtilsRunPara.Remove_DictViewXXCT(EnumViewXXCT.账簿信息中的科目信息.ToString(), EnumViewXXCT.账簿信息中的科目信息);
            ZPUtilsRunPara.Remove_DictViewXXCT(EnumViewXXCT.数量金额辅助核算科目信息.ToString(), EnumViewXXCT.数量金额辅助核算科目信息);
            ZPUtilsRunPara.Remove_DictViewXXCT(EnumViewXXCT.往来辅助科目信息.ToString(), EnumViewXXCT.往来辅助科目信息);
            ((ILogOut)ZpmainRemoteClient.ZPApplication).SetStatus(ZPUtilsCore.ZPGetStatusBarText(true));
            // Stored last, after all commits, because Get_ZPAUDAccountBook returns this cached
            // object before any lookup by oid.
            GlobalAuditVars.SVar.JYZPAUDAccountBook = objZPAUDAccountBook;
        }
        /// <summary>
        /// A Guid.Empty argument falls back to the current project oid, and the method returns null
        /// when both are empty. There is no session fallback here, so impSession must not be null.
        /// </summary>
        public static AuditProject GetProjectByOid(DevExpress.Xpo.Session impSession, Guid DRZPPUBDBCWCXOid)
        {
            Guid ZPPUBDBCWCXOid = DRZPPUBDBCWCXOid;
            if (ZPPUBDBCWCXOid == Guid.Empty)
            {
                ZPPUBDBCWCXOid = GVar.SVar.CurrentZPPUBDBCWCXOid;
            }
            if (ZPPUBDBCWCXOid == Guid.Empty)
            {
                return null;
            }
            return impSession.GetObjectByKey<AuditProject>(ZPPUBDBCWCXOid);
        }
        /// <summary>
        /// Returns a parenthesized, comma-separated list of quoted project oids for the current
        /// project's Year. When AudFXHZFS is 集团单位_集团母公司 it covers all projects; otherwise it covers
        /// projects of the entity company's ancestor found below. It returns "1=0", a condition
        /// that matches nothing, when no project is current or the project has no entity company.
        /// </summary>
        public static String Get_CurBSDW_JT(DevExpress.Xpo.Session impSession, ConsolidationScope AudFXHZFS)
        {
            String CurBSDWFilterStr = "1=0";
            if (GVar.SVar.CurrentZPPUBDBCWCXOid == Guid.Empty)
            {
                return CurBSDWFilterStr;
            }
            if (impSession == null)
            {
                impSession = ((XPObjectSpace)ZpmainRemoteClient.ZPApplication.CreateObjectSpace()).Session;
            }
            String curBSDWStr = "";
            // The project is read through GetCurrentProject in its own object space, while
            // impSession is used only for the collection query below.
            AuditProject objZPPUBDBCWCX = GetCurrentProject(null);
            if (objZPPUBDBCWCX.EntityCompany == null)
            {
                return CurBSDWFilterStr;
            }
            ZPPUBCustomer nowZPPUBCustomer = objZPPUBDBCWCX.EntityCompany;
            // These five checks climb at most five Parent levels. For example, a company seven
            // levels below its root stops two levels below the root, and a company with fewer
            // ancestors stops at its root.
            if (nowZPPUBCustomer.Parent != null)
            {
                nowZPPUBCustomer = nowZPPUBCustomer.Parent;
            }
            if (nowZPPUBCustomer.Parent != null)
            {
                nowZPPUBCustomer = nowZPPUBCustomer.Parent;
            }
            if (nowZPPUBCustomer.Parent != null)
            {
                nowZPPUBCustomer = nowZPPUBCustomer.Parent;
            }
            if (nowZPPUBCustomer.Parent != null)
            {
                nowZPPUBCustomer = nowZPPUBCustomer.Parent;
            }
            if (nowZPPUBCustomer.Parent != null)
            {
                nowZPPUBCustomer = nowZPPUBCustomer.Parent;
            }
            // The EntityCompany criterion is built from the ancestor reached above. The group
            // scope then replaces it with "1=1", so Year is the only remaining restriction.
            curBSDWStr = ZPUtilsTree.ZPGetHCategoryAllChildParent("EntityCompany", nowZPPUBCustomer, true);
            if (AudFXHZFS == ConsolidationScope.集团单位_集团母公司)
            {
                curBSDWStr = "1=1";
            }
            // The criterion text is joined with " && Year=" and the project's Year, then parsed,
            // so curBSDWStr must be valid criteria syntax.
            XPCollection<AuditProject> DBCWCXValList = new XPCollection<AuditProject>(impSession, CriteriaOperator.Parse(curBSDWStr + " && Year=" + objZPPUBDBCWCX.Year, null));
            CurBSDWFilterStr = "";
            foreach (AuditProject objPUBDBCWCX in DBCWCXValList)
            {
                CurBSDWFilterStr += "'" + objPUBDBCWCX.Oid.ToString() + "'" + ",";
            }
            // The accumulated "'oid'," pieces are passed through ZPUtilsCore.ZPGetSubString and
            // wrapped in parentheses to form the list.
            CurBSDWFilterStr = "(" + ZPUtilsCore.ZPGetSubString(CurBSDWFilterStr) + ")";
            return CurBSDWFilterStr;
        }
        /// <summary>
        /// True for the main-database mode or any mode at or above MysqlZB, judged on the project's
        /// own DataZHMode rather than on the customer-resolved mode; false for a null project.
        /// </summary>
        public static bool Get_DBCWCX_MainBZ(AuditProject tmpZPPUBDBCWCX)
        {

                if (tmpZPPUBDBCWCX != null)
                {
                    return (tmpZPPUBDBCWCX.DataZHMode == EnumDataZHMode.主库)||(int)tmpZPPUBDBCWCX.DataZHMode>=(int)EnumDataZHMode.MysqlZB;

                }
            
            return false;
        }
        /// <summary>
        /// Returns false for a null project. It returns true unless the resolved server mode is 主库
        /// and the server type is outside Sqlserver, SqliteDin, MysqlYun, MysqlNetServer and
        /// PgSqlYun.
        /// </summary>
        public static bool Get_ZPPUBDBCWCX_DCMode(AuditProject tmpZPPUBDBCWCX)
        {
            if (tmpZPPUBDBCWCX == null)
            {
                return false;
            }
            bool SNBZ = true;
            if (Get_SrvDataZHMode(tmpZPPUBDBCWCX) == EnumDataZHMode.主库)
            {
                EnumSrvDbType rt = ZpmainRemoteClient.Get_ServerType();
                if (rt != EnumSrvDbType.Sqlserver && rt != EnumSrvDbType.SqliteDin && rt != EnumSrvDbType.MysqlYun && rt != EnumSrvDbType.MysqlNetServer && rt != EnumSrvDbType.PgSqlYun)
                {
                    SNBZ = false;
                }
            }
            return SNBZ;
        }
        /// <summary>
        /// Reads the customer oid stored on the user's parameter record and returns null when it is
        /// empty. A non-empty value that is not a valid Guid makes new Guid throw a
        /// FormatException.
        /// </summary>
        public static ZPPUBCustomer Get_ZPPUBCustomer(DevExpress.Xpo.Session impSession)
        {
            if (impSession == null)
            {
                impSession = ((XPObjectSpace)ZpmainRemoteClient.ZPApplication.CreateObjectSpace()).Session;
            }
            String zppubCustomerOid = ZPUtilsCore.Get_ZPPUBParaUser(impSession).ZPPUBCustomerOid;
            if (string.IsNullOrEmpty(zppubCustomerOid))
            {
                return null;
            }
            return impSession.GetObjectByKey<ZPPUBCustomer>(new Guid(zppubCustomerOid));
        }

        /// <summary>
        /// Tries up to three ways to get a current project: keep the existing one, refresh project
        /// data and restore the last saved one, then call ZPUtilsFun.RunFunAll with the fixed key.
        /// The result is true exactly when a project oid is current afterwards. The status bar is
        /// refreshed only in that case.
        /// </summary>
        public static bool EnsureProjectSelected()
        {
            if (GVar.SVar.CurrentZPPUBDBCWCXOid == Guid.Empty)
            {
                ZPUtilsSelZT.RefreshProjectData();
                Get_Last_DBCWCX(null, false);
            }
            if (GVar.SVar.CurrentZPPUBDBCWCXOid == Guid.Empty)
            {
                ZPUtilsFun.RunFunAll("56789f3b-85f0-4d24-8d1b-712a4cab8001");
            }
            if (GVar.SVar.CurrentZPPUBDBCWCXOid != Guid.Empty)
            {
                ((ILogOut)ZpmainRemoteClient.ZPApplication).SetStatus(ZPUtilsCore.ZPGetStatusBarText(true));
            }
            return GVar.SVar.CurrentZPPUBDBCWCXOid != Guid.Empty;
        }
        /// <summary>
        /// Runs only when neither a project nor a book is current. It passes noTestBZ = true, so a
        /// restored book is applied without the template-group check.
        /// </summary>
        public static void Auto_Sel_Last_DBCWCX()
        {
            //自动打开选择
            if (GVar.SVar.CurrentZPPUBDBCWCXOid == Guid.Empty && GVar.SVar.CurrentZPAUDAccountBookOid == Guid.Empty)
            {
                //自动显示最近账套
                Get_Last_DBCWCX(null, true);
            }
        }

        /// <summary>
        /// Restores the last saved project and book from ZPPUBParaUser. The order is: licence gate,
        /// saved project oid, access check, template-group check, connection switch, then book
        /// choice. Without a saved project oid, both current oids are cleared. An unparsable saved
        /// project oid is swallowed, leaving every global unchanged. When noTestBZ is false, a
        /// restored book must pass ZPAUDAccountBook_Test_MBGroup before Set_AudInfo applies it.
        /// </summary>
        public static  void Get_Last_DBCWCX(DevExpress.ExpressApp.IObjectSpace  tmpObjectSpace,bool noTestBZ)
        {
            // In editions other than server and local data, a failed ZPTestZCSQ-style licence
            // check ends the restore silently, without touching the current oids.
            if (ZpmainRemoteClient.XTVersion != EnumVersion.服务端数据版 && ZpmainRemoteClient.XTVersion != EnumVersion.本机数据版)
            {
                //没有权限
                if (ZPUtilsCore.ZPTestZCSQ() || ZPUtilsCore.ZPGetSubString(ZPUtilsSelfW.SysSQM, 19, 1) == "0")
                {

                    return;
                }

            }
            if (tmpObjectSpace == null)
            {
                tmpObjectSpace = ZpmainRemoteClient.ZPApplication.CreateObjectSpace();
            }
            // The user's parameter record must exist; its ZPPUBDBCWCXOid is read without a null
            // check.
            ZPPUBParaUser tmpZPPUBParaUser = tmpObjectSpace.GetObjectByKey<ZPPUBParaUser>(GVar.SVar.CurrentZPPUBParaUserOid);
            if (string.IsNullOrEmpty(tmpZPPUBParaUser.ZPPUBDBCWCXOid))
            {
                GVar.SVar.CurrentZPPUBDBCWCXOid = Guid.Empty;
                GVar.SVar.CurrentZPAUDAccountBookOid = Guid.Empty;
                ZpmainRemoteClient.FCWLJBZ = 0;
                ZpmainRemoteClient.XGCXLJBZ = 0;
                return;
            }
            AuditProject tmpZPPUBDBCWCX = null;
            try
            {
                tmpZPPUBDBCWCX = tmpObjectSpace.GetObjectByKey<AuditProject>(new Guid(tmpZPPUBParaUser.ZPPUBDBCWCXOid));
            }
            catch
            {
            }
            String filterStr = String.Empty;
            if (tmpZPPUBDBCWCX != null)
            {
                // When access is denied, only the project oid and name are cleared. The book oid
                // keeps its previous value.
                if (!PermissionUtils.CanAccessProject(tmpZPPUBDBCWCX))
                {
                    {
                        GVar.SVar.CurrentZPPUBDBCWCXOid = Guid.Empty;
                        GVar.SVar.CWXMName = "";
                    }
                    return;
                }
                // A project without a template group cannot be used, so both oids are cleared and
                // an error is shown.
                if (tmpZPPUBDBCWCX.ZPPUBMBGroup == Guid.Empty)
                {

                    GVar.SVar.CurrentZPPUBDBCWCXOid = Guid.Empty;
                    GVar.SVar.CurrentZPAUDAccountBookOid = Guid.Empty;
                    ZPUtilsCore.ZPShowErrMessage("当前财务审计项目:模版组合未设置或者已经不存在，请检查项目【工作模版组合】设置！");
                    return;
                }

                // Books are read only after ZPPUBDBCWCX_Select succeeds, so the book collection
                // below is queried once the project's data connection is in place.
                if (ZPPUBDBCWCX_Select(tmpZPPUBDBCWCX, false))
                {
                    ZPUtilsSelZT.Refresh_DBCWCX_GVar(tmpZPPUBDBCWCX);
                    IObjectSpace os = ZpmainRemoteClient.ZPApplication.CreateObjectSpace();
                    ZPAUDAccountBook tmpZPAUDAccountBook = null;
                    try
                    {
                        // The book count decides the choice: with no books, the current book is
                        // cleared; with exactly one, that book is used whatever oid was saved;
                        // with more than one, the saved book oid decides below.
                        XPCollection<ZPAUDAccountBook> tmpZPAUDAccountBookColl = new XPCollection<ZPAUDAccountBook>(((XPObjectSpace)tmpObjectSpace).Session);
                        if (tmpZPAUDAccountBookColl.Count == 0)
                        {
                            GVar.SVar.CurrentZPAUDAccountBookOid = Guid.Empty;
                            return;
                        }
                        else if (tmpZPAUDAccountBookColl.Count == 1)
                        {
                            tmpZPAUDAccountBook = (ZPAUDAccountBook)tmpZPAUDAccountBookColl[0];
                            if (noTestBZ || ZPAUDAccountBook_Test_MBGroup(tmpZPAUDAccountBook))
                            {
                                Set_AudInfo(tmpZPAUDAccountBook, false);
                            }
                            return;
                        }
                    }
                    catch
                    {
                    }
                    // With several books and no saved book oid, no book is applied and the
                    // previous current book oid stays.
                    if (string.IsNullOrEmpty(tmpZPPUBParaUser.ZPAUDAccountBookOid))
                    {
                        return;
                    }
                    // The saved oid string is passed as a query parameter instead of being spliced
                    // into the criteria text.
                    filterStr = @" Oid=?";


                    try
                    {
                        tmpZPAUDAccountBook = os.FindObject<ZPAUDAccountBook>(CriteriaOperator.Parse(filterStr, tmpZPPUBParaUser.ZPAUDAccountBookOid.ToString()));
                        if (tmpZPAUDAccountBook != null)
                        {
                            if (noTestBZ || ZPAUDAccountBook_Test_MBGroup(tmpZPAUDAccountBook))
                            {
                                Set_AudInfo(tmpZPAUDAccountBook, false);
                            }
                        }
                    }
                    catch
                    {
                        // A failed lookup is retried once with the same query; a second failure is
                        // swallowed and leaves the book unchanged.
                        try
                        {
                            tmpZPAUDAccountBook = os.FindObject<ZPAUDAccountBook>(CriteriaOperator.Parse(filterStr, tmpZPPUBParaUser.ZPAUDAccountBookOid.ToString()));
                            if (tmpZPAUDAccountBook != null)
                            {
                                if (noTestBZ || ZPAUDAccountBook_Test_MBGroup(tmpZPAUDAccountBook))
                                {
                                    Set_AudInfo(tmpZPAUDAccountBook, false);
                                }
                            }
                        }
                        catch
                        {
                        }
                    }
                }
                else
                {
                    // A failed connection clears both the project and the book oid, so later
                    // getters return null.
                    GVar.SVar.CurrentZPPUBDBCWCXOid = Guid.Empty;
                    GVar.SVar.CurrentZPAUDAccountBookOid = Guid.Empty;

                }
            }
        }
        /// <summary>
        /// Decides which store to open. When DDWGJ is 否, the project's own DataZHMode and
        /// SrvOKDbFileName are used. Otherwise the store comes from the user's current customer
        /// (被审单位) record. With no such customer, it returns false and shows the message only when
        /// disMsgFlag is set. curZPPUBDBCWCX must not be null.
        /// </summary>
        public static bool ZPPUBDBCWCX_Select(AuditProject curZPPUBDBCWCX, bool disMsgFlag)
        {
            if (curZPPUBDBCWCX.DDWGJ == EnumXAFNoYes.否)
            {
                return ZPPUBDBCWCX_Select(curZPPUBDBCWCX.DataZHMode, curZPPUBDBCWCX.SrvOKDbFileName, disMsgFlag);
            }
            else
            {
                ZPPUBCustomer fObj = Get_ZPPUBCustomer(null);
                if (fObj != null)
                {
                    // For customer modes numbered below 11 that have no server file name yet, the
                    // name is generated and saved on the customer before connecting.
                    if ((int)fObj.DataZHMode < 11 && string.IsNullOrEmpty(fObj.SrvDbFileName))
                    {
                        fObj.SetSvrDbFileName();
                        fObj.UpdateMasterMember();
                    }
                    return ZPPUBDBCWCX_Select(fObj.DataZHMode, fObj.SrvOKDbFileName, disMsgFlag);
                }
                else
                {
                    if (disMsgFlag)
                    {
                        ZPUtilsCore.ZPShowErrMessage("必须先选择项目:" + curZPPUBDBCWCX + "对应的被审单位");
                    }
                    return false;
                }
            }

        }

        /// <summary>
        /// Uses the same project-or-customer rule as ZPPUBDBCWCX_Select but returns SrvDbFileName,
        /// not SrvOKDbFileName. When no customer is set it always shows the message and returns an
        /// empty string.
        /// </summary>
        public static String Get_SrvDbFileName(AuditProject curZPPUBDBCWCX)
        {
            if (curZPPUBDBCWCX.DDWGJ == EnumXAFNoYes.否)
            {
                return curZPPUBDBCWCX.SrvDbFileName;
            }
            ZPPUBCustomer fObj = Get_ZPPUBCustomer(null);
            if (fObj != null)
            {
                return fObj.SrvDbFileName;
            }
            else
            {
                ZPUtilsCore.ZPShowErrMessage("必须先选择项目:" + curZPPUBDBCWCX + "对应的被审单位");
                return string.Empty;
            }
        }
        /// <summary>
        /// Resolves the data mode with the same project-or-customer rule. A null project, or a
        /// missing customer when DDWGJ is not 否, yields the enum's default (zero) value.
        /// </summary>
        public static EnumDataZHMode Get_SrvDataZHMode(AuditProject curZPPUBDBCWCX)
        {
            if (curZPPUBDBCWCX == null)
            {
                return default(EnumDataZHMode);
            }
            if (curZPPUBDBCWCX.DDWGJ == EnumXAFNoYes.否)
            {
                return curZPPUBDBCWCX.DataZHMode;
            }
            ZPPUBCustomer fObj = Get_ZPPUBCustomer(null);
            if (fObj != null)
            {
                return fObj.DataZHMode;
            }
            return default(EnumDataZHMode);
        }
        /// <summary>
        /// Reports which engine backs the current project and writes the project's own
        /// SrvDbFileName into dstSqlitePath, whatever DDWGJ is. IsMainDb comes from the last
        /// ZPPUBDBCWCX_Select, so that call must have run first. A current project is required; a
        /// null one throws on the path read.
        /// </summary>
        public static EnumSrvDbType Get_CWXM_SrvDbType(ref string dstSqlitePath)
        {
            AuditProject curZPPUBDBCWCX = GetCurrentProject(null);
            EnumDataZHMode DataZHMode = Get_SrvDataZHMode(curZPPUBDBCWCX);
            dstSqlitePath = curZPPUBDBCWCX.SrvDbFileName;
            if (GVar.SVar.IsMainDb)
            {
                return ZpmainRemoteClient.Get_ServerType();
            }
            else if ((int)DataZHMode >= (int)EnumDataZHMode.MysqlZB)
            {
                return EnumSrvDbType.MysqlYun;
            }
            else
            {
                return EnumSrvDbType.SqliteDin;
            }
        }
        /// <summary>
        /// Switches the data connection for a project store. The main-database mode only sets
        /// IsMainDb and returns true, without changing the connection. Otherwise it opens SQLite or
        /// MySQL either directly or through the remote server, depending on
        /// ZpmainRemoteClient.ConnectChanel. On a failed connection IsMainDb is set back to true,
        /// so later code uses the main database. The progress message is stopped on every exit path
        /// through the finally block.
        /// </summary>
        public static bool ZPPUBDBCWCX_Select(EnumDataZHMode DataZHMode, String SrvDbFileName, bool disMsgFlag)
        {
            GVar.SVar.IsMainDb = DataZHMode == EnumDataZHMode.主库;
            if (GVar.SVar.IsMainDb)
            {//主库
                return true;
            }
            String RelcDBFileName = string.Empty;
            String tmpRelcDBConnStr = string.Empty;
            String DstSacctDBFileName = SrvDbFileName;
            String DstSqlacctDBFileName = DstSacctDBFileName;
            // Only modes numbered below 11 get a local SQLite path and connection string here. The
            // remaining non-MySQL modes start with an empty connection string, which the remote
            // branch fills in below.
            if ((int)DataZHMode < 11)
            {
                DstSqlacctDBFileName = ZPUtilsFile.CWCX_FilePathZH(DstSqlacctDBFileName);
                tmpRelcDBConnStr = @"XpoProvider=SQLite;Data Source=" + DstSqlacctDBFileName;
            }
            bool tmpConnOK = false;
            try
            {
                // Channels at or below 无 mean a direct local connection. MySQL uses the client's
                // configured string; SQLite gets the file-lock option only when the file exists.
                if (ZpmainRemoteClient.ConnectChanel <= EnumConnectChanel.无)
                {
                    if ((int)DataZHMode >= (int)EnumDataZHMode.MysqlZB)
                    {
                        tmpRelcDBConnStr = ZpmainRemoteClient.Get_ZPCWDB_ConnectionString(DataZHMode.ToString());
                    }
                    else if (ZPUtilsFile.TestFileExists(DstSqlacctDBFileName, EnumDBLX.SqliteDB, disMsgFlag))
                    {

                        tmpRelcDBConnStr = ZPUtilsCore.ZPDBConnectionStringPro(tmpRelcDBConnStr, EnumSqliteMode.文件锁定);

                    }

                    ZPUtilsCore.DisplayMsg("正在连接本机财务项目数据库:" + DstSqlacctDBFileName);
                    tmpConnOK = ZPUtilsDBRun.ChangeTo(EnumDBLX.SqliteDB, tmpRelcDBConnStr, tmpRelcDBConnStr);
                    // A direct connection always marks DBCWCXBDBZ true, whether or not ChangeTo
                    // succeeded.
                    ZpmainRemoteClient.DBCWCXBDBZ = true;
                }
                else
                {
                    bool FileExistsBz = false;
                    if ((int)DataZHMode >= (int)EnumDataZHMode.MysqlZB)
                    {
                            tmpRelcDBConnStr = ZpmainRemoteClient.Get_ZPCWDB_ConnectionString(DataZHMode.ToString());
                    }
                        else
                    {
                        // In the remote branch only the 直联 mode may use a local copy. For example,
                        // a 10 MB local file against a 12 MB server file is rejected and the
                        // server copy is published instead.
                        if (DataZHMode == EnumDataZHMode.直联)
                        {
                            FileExistsBz = File.Exists(DstSqlacctDBFileName);
                            if (FileExistsBz && ZpmainRemoteClient.SvrFileExists(DstSacctDBFileName))
                            {
                                FileExistsBz = ZPUtilsFile.ZPGetFileSize(DstSqlacctDBFileName) >= ZpmainRemoteClient.SvrFileSize(DstSacctDBFileName);//注：FileExists网络文件有时不灵
                            }
                        }
                        // For non-MySQL remote modes the connection string uses the raw
                        // SrvDbFileName. This string is what AddPublication receives when no
                        // usable local copy exists.
                        tmpRelcDBConnStr = @"XpoProvider=SQLite;Data Source=" + SrvDbFileName;
                    }

                    ZpmainRemoteClient.DBCWCXBDBZ = FileExistsBz;
                    ZPUtilsCore.DisplayMsg("正在连接财务项目数据库，服务器文件:" + DstSqlacctDBFileName);
                    if (FileExistsBz)
                    {
                        tmpRelcDBConnStr = ZPUtilsCore.ZPDBConnectionStringPro(tmpRelcDBConnStr, EnumSqliteMode.文件锁定);
                        tmpConnOK = ZPUtilsDBRun.ChangeTo(EnumDBLX.SqliteDB,tmpRelcDBConnStr, tmpRelcDBConnStr);
                    }
                    else
                    {
                        // With no usable local copy, the server publishes the database and returns
                        // a name. An empty name means the file is absent on the server, so the
                        // method returns false.
                        RelcDBFileName = ZpmainRemoteClient.AddPublication(tmpRelcDBConnStr,0);
                        if (string.IsNullOrEmpty(RelcDBFileName))
                        {
                            if (disMsgFlag)
                            {
                                ZPUtilsCore.ZPShowErrMessage("服务器上不存在数据库文件:" + DstSqlacctDBFileName);
                            }
                            return false;
                        }
                        // The remote address is the server's IP and port, the 服务端传输_SqliteDB
                        // channel name, an underscore, the published name, and ".rem". The plain
                        // SQLite string goes alongside it as ChangeTo's third argument.
                        String tmpRemConnStr = ZpmainRemoteClient.Get_strConnectionIPPort() + "/" + EnumConnectChanel.服务端传输_SqliteDB + "_" + RelcDBFileName + ".rem";
                        tmpConnOK = ZPUtilsDBRun.ChangeTo(EnumDBLX.SqliteDB, tmpRemConnStr, tmpRelcDBConnStr);
                    }
                }
                // Failure falls back to the main database by setting IsMainDb to true. The
                // MySQL-specific message appears only for MySQL modes and only when disMsgFlag is
                // set.
                if (!tmpConnOK)
                {
                    GVar.SVar.IsMainDb = true;
                    if (disMsgFlag)
                    {
                        if ((int)DataZHMode >= (int)EnumDataZHMode.MysqlZB)
                        {
                            ZPUtilsCore.ZPShowErrMessage("Mysql服务器没有启动!");
                        }
                    }
                }
                else
                {

                    GVar.SVar.IsMainDb = false;
                }
            }
            catch (Exception DestEr)
            {
                if (disMsgFlag)
                {
                    // The progress message is stopped before the error box so it is no longer on
                    // screen when the box appears; the finally block stops it again harmlessly.
                    ZPUtilsCore.StopDisplayMsg();
                    ZPUtilsCore.ZPShowErrMessage("无法连接财务项目数据库,错误信息为：" + DestEr.Message);
                }
            }
            finally
            {
                ZPUtilsCore.StopDisplayMsg();
            }
            return tmpConnOK;
        }
        /// <summary>
        /// Moves the current project's stage forward only: a requested stage earlier than or equal
        /// to the stored one leaves it unchanged, by enum order. The first time the stage equals
        /// 审定正式底稿和附件 with no report date, the report date is set to now. Changes commit only when
        /// something changed, and the project is cached in GlobalAuditVars whenever it was found.
        /// </summary>
        public static void AdvanceProjectStage(ProjectStage impXMZYXMJD)
        {
            IObjectSpace os = ZpmainRemoteClient.ZPApplication.CreateObjectSpace();
            AuditProject tmpZPPUBDBCWCX = os.GetObjectByKey<AuditProject>(GVar.SVar.CurrentZPPUBDBCWCXOid);
            if (tmpZPPUBDBCWCX != null)
            {
                Boolean tmpBZ=false;
                if (tmpZPPUBDBCWCX.XMZYXMJD < impXMZYXMJD)
                {
                    
                    tmpZPPUBDBCWCX.XMZYXMJD = impXMZYXMJD;
                    tmpBZ = true;
                }


                // Convert.ToDateTime(null) yields DateTime.MinValue, so this checks for a report
                // date that was never set.
                if (tmpZPPUBDBCWCX.XMZYXMJD == ProjectStage.审定正式底稿和附件 && tmpZPPUBDBCWCX.ReportDate == Convert.ToDateTime(null))
                {
                    tmpZPPUBDBCWCX.ReportDate = DateTime.Now;
                    tmpBZ = true;
 
                }
                if (tmpBZ)
                {
                    os.CommitChanges();
                    // Flags the AuditProject table for refresh so open views reload the new stage
                    // and date.
                    ZPUtilsCore.SetRefreshTable(typeof(AuditProject));
                }
                GlobalAuditVars.SVar.JYZPPUBDBCWCX = tmpZPPUBDBCWCX;
            }
        }
        /// <summary>
        /// Hands the project to the "All_XM_GZJL" entry of the 分系统_账套相关模块 module through
        /// ZPUtilsFun.ZP_GetObject; the work happens there.
        /// </summary>
        public static void ExportAllWorkLogs(AuditProject curZPPUBDBCWCX)
        {
            ZPUtilsFun.ZP_GetObject(EnumDll.分系统_账套相关模块, "All_XM_GZJL", curZPPUBDBCWCX);
        }

        /// <summary>
        /// Returns what ZPUtilsCore.ZPGetDefaultObj yields for TreeCategory rows whose XMZYXMJD
        /// equals the stage's enum name, sorted by Code ascending, or null when it yields nothing.
        /// </summary>
        public static TreeCategory Get_ZPPUBTreeLBdafjfl(DevExpress.Xpo.Session impSession, ProjectStage impXMZYXMJD)
        {
            SortingCollection TmpPuBTreeLBSortCol = new SortingCollection();
            TmpPuBTreeLBSortCol.Add(new SortProperty("Code", DevExpress.Xpo.DB.SortingDirection.Ascending));
            Object objTreeCategory = ZPUtilsCore.ZPGetDefaultObj(typeof(TreeCategory), impSession, "XMZYXMJD='" + impXMZYXMJD.ToString() + "'", TmpPuBTreeLBSortCol);
            if (objTreeCategory != null)
            {
                return (TreeCategory)objTreeCategory;
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// Computes cumulative debit and credit up to End_Month, plus that month's balance. Month
        /// 12 uses the yearly totals NJ and ND directly. Any other month starts from NZJ and NZD
        /// and adds J1..J{End_Month} and D1..D{End_Month}. For example, End_Month 3 gives jfSum =
        /// NZJ + J1 + J2 + J3. The balance is read from YE{End_Month}, so End_Month should lie in
        /// 1..12 for those member names to exist.
        /// </summary>
        public static void Get_ZPAUDVoucherSubjectValue(ZPAUDVoucherSubject impZPAUDVoucherSubject, int End_Month, ref decimal jfSum, ref decimal dfSum, ref decimal yE)
        {

            if (End_Month == 12)
            {
                jfSum = impZPAUDVoucherSubject.NJ;
                dfSum = impZPAUDVoucherSubject.ND;
            }
            else
            {
                jfSum = impZPAUDVoucherSubject.NZJ;
                dfSum = impZPAUDVoucherSubject.NZD;
                for (int jMonth = 1; jMonth <= End_Month; jMonth++)
                {
                    jfSum = jfSum + (decimal)impZPAUDVoucherSubject.GetMemberValue("J" + jMonth.ToString());
                    dfSum = dfSum + (decimal)impZPAUDVoucherSubject.GetMemberValue("D" + jMonth.ToString());
                }

            }
            yE = (decimal)impZPAUDVoucherSubject.GetMemberValue("YE" + End_Month.ToString());
        }
        /// <summary>
        /// Returns true once a current book exists. Restricted editions that fail the licence check
        /// get an error, a cleared book oid, and false. Otherwise a missing book triggers a restore
        /// attempt through Get_Last_DBCWCX before the final check, which shows an error when the
        /// book is still missing.
        /// </summary>
        public static bool ZPAUDAccountBookOnlyTest(String detailViewID)
        {

            if (ZpmainRemoteClient.XTVersion != EnumVersion.服务端数据版 && ZpmainRemoteClient.XTVersion != EnumVersion.本机数据版)
            {
                //没有权限
                if (ZPUtilsCore.ZPTestZCSQ() || ZPUtilsCore.ZPGetSubString(ZPUtilsSelfW.SysSQM, 19, 1) == "0")
                {
                    ZPUtilsCore.ShowErrMsg(ZPUtilsCore.ZPGetEnumXXX(EnumXXX.总账会计与项目管理员));
                    GVar.SVar.CurrentZPAUDAccountBookOid = Guid.Empty;
                    return false;
                }
            }
            if (GVar.SVar.CurrentZPAUDAccountBookOid == Guid.Empty)
            {
                AuditUtils.Get_Last_DBCWCX(null, false);
            }
            if (GVar.SVar.CurrentZPAUDAccountBookOid == Guid.Empty)
            {
                ZPUtilsCore.ZPShowErrMessage("你必须先选择“财务查询项目及账套”");
                return false;
            }
            else
            {
                return true;
            }
        }
        /// <summary>
        /// Finds a book by an oid string passed as a query parameter, opening a new object space
        /// when no session is given. It returns null when no book matches.
        /// </summary>
        public static ZPAUDAccountBook Get_ZPAUDAccountBook(DevExpress.Xpo.Session impSession, String ZPAUDAccountBookOid)
        {
            String tmpFilterStr = "Oid=?";
            if (impSession == null)
            {
                impSession = ((XPObjectSpace)ZpmainRemoteClient.ZPApplication.CreateObjectSpace()).Session;
            }
            return impSession.FindObject<ZPAUDAccountBook>(CriteriaOperator.Parse(tmpFilterStr, ZPAUDAccountBookOid));
        }
        /// <summary>
        /// Takes the cached-book path of the session overload below, with no session supplied.
        /// </summary>
        public static ZPAUDAccountBook Get_ZPAUDAccountBook()
        {
            return Get_ZPAUDAccountBook((DevExpress.Xpo.Session)null);
        }
        /// <summary>
        /// Returns the cached GlobalAuditVars book first, even when a session is supplied, so the
        /// object may belong to another object space. Callers that need it in their own session
        /// must reload it by Oid, as Set_AudInfo does. Without a cache it returns null when no book
        /// is current.
        /// </summary>
        public static ZPAUDAccountBook Get_ZPAUDAccountBook(DevExpress.Xpo.Session impSession)
        {
            if (GlobalAuditVars.SVar.JYZPAUDAccountBook != null)
            {
                return GlobalAuditVars.SVar.JYZPAUDAccountBook;
            }
            if (GVar.SVar.CurrentZPAUDAccountBookOid == Guid.Empty)
            {
                return null;
            }
            if (impSession == null)
            {
                impSession = ((XPObjectSpace)ZpmainRemoteClient.ZPApplication.CreateObjectSpace()).Session;
            }
            return impSession.GetObjectByKey<ZPAUDAccountBook>(GVar.SVar.CurrentZPAUDAccountBookOid);
        }

        /// <summary>
        /// Returns null when no project is current; otherwise it loads the project by the current
        /// oid, in a new object space when no session is given.
        /// </summary>
        public static AuditProject GetCurrentProject(DevExpress.Xpo.Session impSession)
        {

            if (GVar.SVar.CurrentZPPUBDBCWCXOid == Guid.Empty)
            {
                return null;
            }
            if (impSession == null)
            {
                impSession = ((XPObjectSpace)ZpmainRemoteClient.ZPApplication.CreateObjectSpace()).Session;
            }
            return impSession.GetObjectByKey<AuditProject>(GVar.SVar.CurrentZPPUBDBCWCXOid);
        }

        /// <summary>
        /// Shorthand for the session overload below, which opens its own object space.
        /// </summary>
        public static ZPPUBMBGroup Get_ZPPUBMBGroup(ZPAUDAccountBook impZPAUDAccountBook)
        {
            return Get_ZPPUBMBGroup(impZPAUDAccountBook, null);
        }
        /// <summary>
        /// Loads the template group whose key is stored on the book; a null book gives null.
        /// </summary>
        public static ZPPUBMBGroup Get_ZPPUBMBGroup(ZPAUDAccountBook impJYZPAUDAccountBook, DevExpress.Xpo.Session impSession)
        {
            if (impJYZPAUDAccountBook == null)
            {
                return null;
            }
            if (impSession == null)
            {
                impSession = ((XPObjectSpace)ZpmainRemoteClient.ZPApplication.CreateObjectSpace()).Session;
            }
            return impSession.GetObjectByKey<ZPPUBMBGroup>(impJYZPAUDAccountBook.ZPPUBMBGroup);
        }

        /// <summary>
        /// Same as above, but reads the key stored on the project.
        /// </summary>
        public static ZPPUBMBGroup Get_CWCX_ZPPUBMBGroup(AuditProject impJYZPPUBDBCWCX, DevExpress.Xpo.Session impSession)
        {
            if (impJYZPPUBDBCWCX == null)
            {
                return null;
            }
            if (impSession == null)
            {
                impSession = ((XPObjectSpace)ZpmainRemoteClient.ZPApplication.CreateObjectSpace()).Session;
            }
            return impSession.GetObjectByKey<ZPPUBMBGroup>(impJYZPPUBDBCWCX.ZPPUBMBGroup);
        }

        /// <summary>
        /// A book that already has a template group passes with no further check. A book without
        /// one gets the current project's group id and name copied onto it and committed, then is
        /// checked again with Get_ZPPUBMBGroup. It returns false, with a message, when the project
        /// has no group or the reloaded group cannot be found.
        /// </summary>
        public static bool ZPAUDAccountBook_Test_MBGroup(ZPAUDAccountBook tmpZPAUDAccountBook)
        {
            if (tmpZPAUDAccountBook.ZPPUBMBGroup ==Guid.Empty)
            {
                IObjectSpace os = ZpmainRemoteClient.ZPApplication.CreateObjectSpace();
                tmpZPAUDAccountBook = os.GetObjectByKey<ZPAUDAccountBook>(tmpZPAUDAccountBook.Oid);

                AuditProject curZPPUBDBCWCX = os.GetObjectByKey<AuditProject>(GVar.SVar.CurrentZPPUBDBCWCXOid);
                if (curZPPUBDBCWCX == null || curZPPUBDBCWCX.ZPPUBMBGroup == Guid.Empty)
                {
                    ZPUtilsCore.ZPShowErrMessage("请先执行【项目设置】，选择“工作模版组合”");
                    return false;
                }
                ZPPUBMBGroup tmpZPPUBMBGroup = os.GetObjectByKey<ZPPUBMBGroup>(curZPPUBDBCWCX.ZPPUBMBGroup);
                tmpZPAUDAccountBook.ZPPUBMBGroup=tmpZPPUBMBGroup.Oid;
                tmpZPAUDAccountBook.ZPPUBMBGroupName = tmpZPPUBMBGroup.Name;
                os.CommitChanges();
                // Get_ZPPUBMBGroup opens another object space, so this lookup reads the group id
                // committed just above.
                ZPPUBMBGroup tmpZPPUBMBGroup2 = Get_ZPPUBMBGroup(tmpZPAUDAccountBook);
                if (tmpZPPUBMBGroup2 == null || tmpZPPUBMBGroup2.Oid == Guid.Empty)
                {
                    ZPUtilsCore.ZPShowErrMessage("当前账套:模版组合未设置或者已经不存在，请检查项目【工作模版组合】设置！");
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Creates or updates the ProjectAccountBook link for one project and book. A new link gets
        /// the book's ZTBS, the project, and, when present, the entity company's MRSQCompany as
        /// CreateCompany. Name, oid and ModifiedDate are refreshed on every call, and the change is
        /// committed in a dedicated object space.
        /// </summary>
        public static void ZPPUBDBCWCXAllBook_Init(DevExpress.Xpo.Session DRSession, AuditProject impZPPUBDBCWCX, ZPAUDAccountBook impZPAUDAccountBook, DateTime ModifieDJRQ)
        {
            DevExpress.ExpressApp.IObjectSpace tmpobjectSpace = ZpmainRemoteClient.ZPApplication.CreateObjectSpace();
            // Both Guids render as hex digits and hyphens, so quoting them into the criteria text
            // keeps the filter well-formed.
            String filstr = String.Format("ZPPUBDBCWCX='{0}' && ZPAUDAccountBookOid='{1}'", impZPPUBDBCWCX.Oid, impZPAUDAccountBook.Oid);
            ProjectAccountBook objZPPUBDBCWCXAllBook = tmpobjectSpace.FindObject<ProjectAccountBook>(CriteriaOperator.Parse(filstr));
            if (objZPPUBDBCWCXAllBook == null)
            {
                objZPPUBDBCWCXAllBook = tmpobjectSpace.CreateObject<ProjectAccountBook>();
                objZPPUBDBCWCXAllBook.ZTBS = impZPAUDAccountBook.ZTBS;
                objZPPUBDBCWCXAllBook.ZPPUBDBCWCX = tmpobjectSpace.GetObjectByKey<AuditProject>(impZPPUBDBCWCX.Oid);
                if (objZPPUBDBCWCXAllBook.ZPPUBDBCWCX.EntityCompany != null)
                {
                    if (objZPPUBDBCWCXAllBook.ZPPUBDBCWCX.EntityCompany.MRSQCompany != null)
                    {
                        objZPPUBDBCWCXAllBook.CreateCompany = objZPPUBDBCWCXAllBook.ZPPUBDBCWCX.EntityCompany.MRSQCompany;
                    }
                }
            }
            objZPPUBDBCWCXAllBook.ZPAUDAccountBookName = impZPAUDAccountBook.Name;
            objZPPUBDBCWCXAllBook.ZPAUDAccountBookOid = impZPAUDAccountBook.Oid.ToString();
            objZPPUBDBCWCXAllBook.ModifiedDate = ModifieDJRQ;
            tmpobjectSpace.CommitChanges();
        }
        /// <summary>
        /// Switches to the project's store, then creates or updates a link record for every book
        /// visible to the object space's session. Each book commits separately inside
        /// ZPPUBDBCWCXAllBook_Init. Errors are swallowed, so books handled before a failure keep
        /// their records. A failed connection does nothing.
        /// </summary>
        public static void EnsureProjectAccountBookLinks(DevExpress.Xpo.Session DRSession, AuditProject impZPPUBDBCWCX, DateTime ModifieDJRQ)
        {
            if (impZPPUBDBCWCX == null)
            {
                return;
            }
            IObjectSpace os = ZpmainRemoteClient.ZPApplication.CreateObjectSpace();
            if (ZPPUBDBCWCX_Select(impZPPUBDBCWCX, false))
            {
                try
                {
                    XPCollection<ZPAUDAccountBook> tmpZPAUDAccountBookColl = new XPCollection<ZPAUDAccountBook>(((XPObjectSpace)os).Session);
                    foreach (ZPAUDAccountBook objZPAUDAccountBook2 in tmpZPAUDAccountBookColl)
                    {
                        ZPPUBDBCWCXAllBook_Init(null, impZPPUBDBCWCX, objZPAUDAccountBook2, ModifieDJRQ);
                    }
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// Creates or updates the ProjectBook record matching the project oid and book oid, then
        /// sets the project, book name and oid and commits. A null project or an empty oid does
        /// nothing.
        /// </summary>
        public static void ZPPUBCWCXBook_Init(DevExpress.Xpo.Session DRSession, AuditProject impZPPUBDBCWCX, String impZPAUDAccountBookOid, String impZPAUDAccountBookName)
        {
            if (impZPPUBDBCWCX == null || string.IsNullOrEmpty(impZPAUDAccountBookOid))
            {
                return;
            }
            IObjectSpace os = ZpmainRemoteClient.ZPApplication.CreateObjectSpace();
            String filstr = "ZPPUBDBCWCX=? && ZPAUDAccountBookOid=?";
            ProjectBook tmpZPPUBCWCXBook = os.FindObject<ProjectBook>(CriteriaOperator.Parse(filstr, impZPPUBDBCWCX.Oid.ToString(), impZPAUDAccountBookOid));
            if (tmpZPPUBCWCXBook == null)
            {
                tmpZPPUBCWCXBook = os.CreateObject<ProjectBook>();
            }
            tmpZPPUBCWCXBook.ZPPUBDBCWCX = os.GetObjectByKey<AuditProject>(impZPPUBDBCWCX.Oid);
            tmpZPPUBCWCXBook.ZPAUDAccountBookName = impZPAUDAccountBookName;
            tmpZPPUBCWCXBook.ZPAUDAccountBookOid = impZPAUDAccountBookOid;

            os.CommitChanges();
        }
        /// <summary>
        /// Makes sure every ZPAUDAccountBook has a ProjectBook record. Existing records get the
        /// book's current name, and missing ones are created and linked to the project stored on
        /// the book when that project exists. IsMainDb is forced to true for the duration and
        /// restored in finally, even when an exception escapes.
        /// </summary>
        public static void ZPPUBCWCXBook_All_Refresh()
        {
            Boolean IsMainDbtmp = GVar.SVar.IsMainDb;
            try
            {
                IObjectSpace os = ZpmainRemoteClient.ZPApplication.CreateObjectSpace();
                XPCollection<ProjectBook> tmpZPPUBCWCXBooks = new XPCollection<ProjectBook>(((XPObjectSpace)os).Session);
                // Keys are book oid strings compared ordinally. When several records share an oid,
                // the first one read is the one updated below.
                Dictionary<String, ProjectBook> ZPPUBCWCXBookDictionary = new Dictionary<string, ProjectBook>(StringComparer.Ordinal);
                foreach (ProjectBook tmpZPPUBCWCXBook in tmpZPPUBCWCXBooks)
                {
                    if (!ZPPUBCWCXBookDictionary.ContainsKey(tmpZPPUBCWCXBook.ZPAUDAccountBookOid))
                    {
                        ZPPUBCWCXBookDictionary.Add(tmpZPPUBCWCXBook.ZPAUDAccountBookOid, tmpZPPUBCWCXBook);
                    }
                }
                GVar.SVar.IsMainDb = true;
                try
                {
                    String tmpAudOid = string.Empty;
                    ProjectBook tmpZPPUBCWCXBook2 = null;
                    XPCollection<ZPAUDAccountBook> tmpzpAUDAccountBooks = new XPCollection<ZPAUDAccountBook>(((XPObjectSpace)os).Session);
                    foreach (ZPAUDAccountBook tmpZPAUDAccountBook in tmpzpAUDAccountBooks)
                    {
                        tmpAudOid = tmpZPAUDAccountBook.Oid.ToString();
                        if (!ZPPUBCWCXBookDictionary.ContainsKey(tmpAudOid))
                        {
                            tmpZPPUBCWCXBook2 = os.CreateObject<ProjectBook>();
                            tmpZPPUBCWCXBook2.ZPAUDAccountBookName = tmpZPAUDAccountBook.Name;
                            tmpZPPUBCWCXBook2.ZPAUDAccountBookOid = tmpAudOid;
                            if (!string.IsNullOrEmpty(tmpZPAUDAccountBook.ZPPUBDBCWCXOid))
                            {
                                // The project is looked up by the oid string stored on the book;
                                // if none is found, the new record is left without a project.
                                AuditProject zPPUBDBCWCX = ((XPObjectSpace)os).Session.FindObject<AuditProject>(new BinaryOperator("Oid", tmpZPAUDAccountBook.ZPPUBDBCWCXOid));
                                if (zPPUBDBCWCX != null)
                                {
                                    tmpZPPUBCWCXBook2.ZPPUBDBCWCX = zPPUBDBCWCX;
                                }
                            }
                            // New records go into the dictionary at once, so a book oid that
                            // appears twice in the collection does not get a second record.
                            ZPPUBCWCXBookDictionary.Add(tmpAudOid, tmpZPPUBCWCXBook2);
                        }
                        else
                        {
                            tmpZPPUBCWCXBook2 = ZPPUBCWCXBookDictionary[tmpAudOid];
                            tmpZPPUBCWCXBook2.ZPAUDAccountBookName = tmpZPAUDAccountBook.Name;
                        }
                    }
                    os.CommitChanges();

                }
                catch
                {
                    // On a failure the changes made so far are still committed, so records built
                    // before the error are kept.
                    os.CommitChanges();
                }
            }
            finally
            {
                GVar.SVar.IsMainDb = IsMainDbtmp;
            }
        }


        /// <summary>
        /// Accept handler of the export dialog. It takes the edited ZPPUBParaOther, builds the
        /// export path from the current project's name, and hands both to the "ZPPUBDBCWCX_Sel_BF"
        /// entry of the account-book module. A current project is required, since its Name is read
        /// directly.
        /// </summary>
        public static void ZPPUBParaOther_AcceptActionDC_Execute(object sender, SimpleActionExecuteEventArgs e)
        {
            ZPPUBParaOther objZPPUBParaOther = (ZPPUBParaOther)e.CurrentObject;
            AuditProject curZPPUBDBCWCX = AuditUtils.GetCurrentProject(null);
            String ODCPath = ZPUtilsFile.GetDCPath(EnumXAFDCTYPE.辅助查账_余额表差异导出, curZPPUBDBCWCX.Name);
            ZPUtilsFun.ZP_GetObject(EnumDll.分系统_账套相关模块, "ZPPUBDBCWCX_Sel_BF", curZPPUBDBCWCX, ODCPath, objZPPUBParaOther);
        }

        /// <summary>
        /// Opens the export parameters in an editable detail view in the current window. This
        /// happens only after a project and a book have been confirmed.
        /// </summary>
        public static void ShowExportDialog()
        {
            if (!AuditUtils.EnsureProjectSelected())
            {
                return;
            }
            if (!ZPUtilsSelZT.ZPAUDAccountBookTest(String.Empty))
            {
                return;
            }

            IObjectSpace os = ZpmainRemoteClient.ZPApplication.CreateObjectSpace();
            // The parameter object is loaded in the same object space the view is created on, so
            // edits in the dialog apply to that object.
            ZPPUBParaOther objZPPUBParaOther = ZPUtilsObj.Get_ZPPUBParaOther(((XPObjectSpace)os).Session);
            DevExpress.ExpressApp.ShowViewParameters svp = new DevExpress.ExpressApp.ShowViewParameters();
            svp.CreatedView = ZpmainRemoteClient.ZPApplication.CreateDetailView(os, "ZPPUBParaOther_DetailView_XMDC", true, objZPPUBParaOther);
            svp.TargetWindow = DevExpress.ExpressApp.TargetWindow.Current;
            DialogController dc = new DialogController();
            ZPUtilsCore.SetDialogController(dc);
            // The accept handler is attached before the view is shown, so pressing Accept runs the
            // export with the edited parameters.
            dc.AcceptAction.Execute += new SimpleActionExecuteEventHandler(ZPPUBParaOther_AcceptActionDC_Execute);
            svp.Controllers.Add(dc);
            ((DevExpress.ExpressApp.DetailView)svp.CreatedView).ViewEditMode = DevExpress.ExpressApp.Editors.ViewEditMode.Edit;
            ZpmainRemoteClient.ZPApplication.ShowViewStrategy.ShowView(svp, new ShowViewSource(null, null));
        }
    }
}
