/*
 * Declares an XAF module for the audit area: it lists the persistent types and controllers XAF
 * loads for it, names the two modules it depends on, and answers requests identified by a string
 * function ID. ZP_GetObject is the main dispatcher. It selects or creates audit projects, resolves
 * the current account book, maintains project team rows, builds criteria text and per-user or
 * per-company statistics, and runs a manual schema upgrade, returning values through the ref
 * result parameters. ZPRun_NAV opens views picked by function ID or detail view ID.
 * ZPViewObjCreate presets fields on new objects according to the view that created them. The
 * handlers share the current project and account-book keys held in GVar.SVar, and each override
 * returns false only when none of its branches matched.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using DevExpress.Xpo;
using DevExpress.ExpressApp;
using DevExpress.Data.Filtering;
using DevExpress.Persistent.Base;
using DevExpress.ExpressApp.Model;
using DevExpress.ExpressApp.Actions;
using DevExpress.ExpressApp.Editors;
using DevExpress.ExpressApp.Utils;
using DevExpress.Utils;
using DevExpress.Xpo.DB;
using DevExpress.ExpressApp.Xpo;
using DevExpress.Xpo.DB.Exceptions;

namespace pellavel.Module.Public
{
    /// <summary>
    /// Sealed module class; XAF builds it through the parameterless constructor and then calls the
    /// overrides below.
    /// </summary>
    public sealed class zperpaudZTModule : ModuleBase
    {
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// InitializeComponent runs first, so the required modules are registered before the base
        /// fields are set.
        /// </summary>
        public zperpaudZTModule()
        {
            InitializeComponent();
            isXml = true;
            CurVersionNum = 201612050;

        }

        /// <summary>
        /// Returns null rather than an empty sequence, so this module contributes no regular types
        /// through this override.
        /// </summary>
        protected override IEnumerable<Type> GetRegularTypes()
        {
            return null;
        }

        /// <summary>
        /// XAF adds every type listed here to the application model and the persistent schema, so a
        /// business class that is left out gets no table and no views from this module.
        /// </summary>
        protected override IEnumerable<Type> GetDeclaredExportedTypes()
        {
            return new Type[] { 
                //--公共--登记模块---
                typeof(ZPPUBDBCWCXContainer), 
                //------------审计中台---------------
                 //审计日记帐
                typeof(ZPAUDVoucherHSLB), //账簿类别
                typeof(ZPAUDAccountBook),
                typeof(ZPAUDCheckCode),

                typeof(AuditProject), //审计项目
                typeof(AuditTeam), //项目审计人员
                typeof(AuditProgramStep),
                typeof(ZPPUBCWCXTeamThree), //项目人员提奖
                typeof(ProjectBook),

                typeof(ZPPUBCWCXDBLY),//协同通知

                typeof(ZPPUBDBCWCXBSDW),
                typeof(ZPPUBDBCWCXBSDX),
                typeof(ZPPUBDBCWCXZGQKNC),
                typeof(ZPPUBDBCWCXZGQKSJBG),
                typeof(ZPPUBDBCWCXTAX),
                typeof(ProjectAccountBook),

                typeof(ZPPUBKMDB),//快速记账方案

                //审计_整改通知单---------------
                typeof(ZPPUBXMZYdgmbMaster),
                typeof(ZPPUBXMZYdgmb),
                typeof(ZPPUBXMZYgzdg),
                typeof(ZPPUBXMZYgzdgFile),
                typeof(ZPPUBXMZYgzdgDGFile),
                typeof(ZPPUBXMZYgzdgCheck),

                typeof(ZPAUDDBVersion),
                typeof(ZPAUDVoucherSubject), // audit科目管理  
                typeof(ZPAUDCurrency),
                typeof(ZPAUDKJMXZ),

                //------资金账户信息-----
                typeof(ZPPUBSJFAItem),
                typeof(ZPPUBSJFAItemGN),

                typeof(ZPPUBSJFAMaster),
                typeof(ProcedureTemplateLine),

                //----------------------------
                typeof(ZPPUBZJXPMaster),
                typeof(ZPPUBZJXPFYJS),
                typeof(ZPPUBZJXPFile),



            };
        }
        /// <summary>
        /// Controllers that XAF creates for this module's views; a controller class missing from
        /// this array is not activated through this module.
        /// </summary>
        protected override IEnumerable<Type> GetDeclaredControllerTypes()
        {
            return new Type[] { 
                 //-----审计中台-----
                typeof(ZPPUBDBCWCX_ShareLVVC),//共享项目列表选择
                typeof(ZPPUBDBCWCX_YWTJ_DVVC),//统计页面
                typeof(ZPPUBDBCWCXContainer_DVVC),

                typeof(ISupportZPPUBDBCWCXVC),//支持项目切换
                typeof(SelectZPAUDAccountBookVC),//帐簿切换
                typeof(ZPAUDAccountBook_DVVC), //账簿类别切换

                typeof(ZPAUDAccountBook_LVWinVC), //双击进入明细账

                typeof(ZPAUDAccountBookSelVC), //账簿选择

                typeof(AuditProgramListViewController),
                typeof(ProjectListController),
                typeof(ZPPUBDBCWCXAllBook_LVVC),

                typeof(ZPPUBDBCWCXFileDBLVVC),//协同平台档案切换
                typeof(TeamAuditProgramController),
                //审计项目切换
                typeof(ZPPUBDBCWCX_XMQXTeams_ListView_LVVC),


            };
        }

        #region 重载

        /// <summary>
        /// Compares funID with each literal in turn and runs only the first branch that matches.
        /// Every matching branch returns true, and false comes back only when no branch matched.
        /// The object parameters are cast inside each branch to the type that branch expects, so a
        /// caller passing the wrong type gets an InvalidCastException, not a false result. Results
        /// go out through result1 and, for Get_GZDG_Cri, result2; the other ref results are left
        /// untouched.
        /// </summary>
        public override bool ZP_GetObject(string funID, object para1, object para2, object para3, object para4, object para5
            , ref object result1, ref object result2, ref object result3, ref object result4, ref object result5)
        {
            // Finds or creates the built-in project for the current user, commits it, and then
            // makes it the current project. Without a share string the name is the prefix plus the
            // current year, an underscore and the month without zero padding, so the third month
            // gives a name ending in "_3".
            if (funID == "ZSDR_Init")
            {
                // One object space serves the lookup, any new objects and the single commit below,
                // so all changes are saved together.
                IObjectSpace objectSpace = ZpmainRemoteClient.ZPApplication.CreateObjectSpace();

                string curName = "示范单位内置项目" + DateTime.Now.Year + "_" + DateTime.Now.Month;
                if (!string.IsNullOrEmpty(ZpmainRemoteClient.UserShareStr))
                {
                    // When UserShareStr is set, ZPGetMSBegToStr derives the project name from it
                    // with a space separator, and the dated default name is not used.
                    curName = ZPUtilsCore.ZPGetMSBegToStr(ZpmainRemoteClient.UserShareStr, " ");
                }
                string cri = "Name=?";
                // The name goes in as a criteria parameter, so quotes or operators in it do not
                // change the criteria text.
                AuditProject curZPPUBDBCWCX= objectSpace.FindObject<AuditProject>(CriteriaOperator.Parse(cri, curName));
                if (curZPPUBDBCWCX == null)
                {
                    // Only a new project is given defaults; an existing project found by name
                    // keeps its classification, company and group.
                    curZPPUBDBCWCX = objectSpace.CreateObject<AuditProject>();
                    // ZPGetDefaultObj may return null, and in that case the classification master
                    // stays unset.
                    object obj = ZPUtilsCore.ZPGetDefaultObj(typeof(ZPPUBXMZYxmflMaster), ((XPObjectSpace)objectSpace).Session, "", null);
                    if (obj != null)
                        curZPPUBDBCWCX.ZPPUBXMZYxmflMaster = (ZPPUBXMZYxmflMaster)obj;

                    obj = ZPUtilsCore.ZPGetDefaultObj(typeof(ZPPUBCustomer), ((XPObjectSpace)objectSpace).Session, "", null);
                    if (obj != null)
                        curZPPUBDBCWCX.EntityCompany = (ZPPUBCustomer)obj;
                    else
                    {
                        ZPPUBCustomer er = objectSpace.CreateObject<ZPPUBCustomer>();
                        er.Name = "内置被审单位";
                        curZPPUBDBCWCX.EntityCompany = er;
                    }

                    obj = ZPUtilsCore.ZPGetDefaultObj(typeof(ZPPUBMBGroup), ((XPObjectSpace)objectSpace).Session, "", null);
                    if (obj != null)
                    {
                        // The group is stored as a key plus a name copy, not as an object
                        // reference, so later readers compare against Guid.Empty to detect that no
                        // group is set.
                        curZPPUBDBCWCX.ZPPUBMBGroup = ((ZPPUBMBGroup)obj).Oid;
                        curZPPUBDBCWCX.ZPPUBMBGroupName = ((ZPPUBMBGroup)obj).Name;
                    }

                    curZPPUBDBCWCX.DataZHMode = EnumDataZHMode.GX01;


                    // The name is assigned before SetSvrDbFileName runs, and that call is made
                    // only for a project created here.
                    curZPPUBDBCWCX.Name = curName;
                    curZPPUBDBCWCX.SetSvrDbFileName();
                }
                // Runs for found and new projects alike and comes before the commit, so whatever
                // it changes is saved too.
                curZPPUBDBCWCX.UpdateMasterMember();
                objectSpace.CommitChanges();
                // Selection happens only after the commit, so it works on a saved project. Its
                // boolean result is ignored here, while AutoLJ_CWbook acts on it. The global
                // variables are then refreshed and the all-modules function is run, in that order.
                AuditUtils.ZPPUBDBCWCX_Select(curZPPUBDBCWCX, false);
                ZPUtilsSelZT.Refresh_DBCWCX_GVar(curZPPUBDBCWCX);
                ZPUtilsFun.RunFunAll("773e914e-ed55-40e4-9d79-3d5b353f1a3e"); //所有模块设置数据库变动，各自刷新自已的typeouped
                return true;
            }
            else if (funID == "AutoLJ_CWbook")
            {
                IObjectSpace objectSpace = ZpmainRemoteClient.ZPApplication.CreateObjectSpace();
                // para1 must be a boxed Guid or the cast throws. The key is quoted into the
                // criteria text.
                string cri = " Oid='" + (Guid)(para1) + "'";
                AuditProject curZPPUBDBCWCX = objectSpace.FindObject<AuditProject>(CriteriaOperator.Parse(cri));
                if (curZPPUBDBCWCX == null)
                {
                    // An unknown project shows an error but still reports the request as handled.
                    ZPUtilsCore.ZPShowErrMessage("项目不存在！");
                    return true;
                }
                // The globals are refreshed and the optional book is applied only when selecting
                // the project succeeds.
                if (AuditUtils.ZPPUBDBCWCX_Select(curZPPUBDBCWCX, false))
                {
                    ZPUtilsSelZT.Refresh_DBCWCX_GVar(curZPPUBDBCWCX);
                    if (para2 != null)
                    {
                        // para2 is turned into text with ToString, so either a Guid or its string
                        // form works. Any exception from the lookup or from Set_AudInfo is
                        // swallowed, and the project selection made above stays in effect.
                        try
                        {
                            cri = " Oid='" + para2.ToString() + "'";
                            ZPAUDAccountBook curZPAUDAccountBook = objectSpace.FindObject<ZPAUDAccountBook>(CriteriaOperator.Parse(cri));
                            if (curZPAUDAccountBook != null)
                            {
                                AuditUtils.Set_AudInfo(curZPAUDAccountBook, false);
                            }

                        }
                        catch
                        {
                        }
                    }

                }
                return true;
            }
            else if (funID == "BookTest")
            {
                // The request is answered as handled whether the book test passes or not.
                if (!ZPUtilsSelZT.ZPAUDAccountBookTest(""))
                    return true;
                return true;
            }
            else if (funID == "CWXM_SrvDbType")
            {
                // The ref output that Get_CWXM_SrvDbType writes is not passed on; only its return
                // value reaches the caller.
                string strResult1 = "";

                result1 = AuditUtils.Get_CWXM_SrvDbType(ref strResult1);

                return true;
            }
            else if (funID == "Get_CurBSDW_JT")
            {

                // A null para1 means ALLBSDW. Any other value must be a boxed ConsolidationScope.
                ConsolidationScope curAudFXHZFS = ConsolidationScope.ALLBSDW;
                if (para1 != null)
                    curAudFXHZFS = (ConsolidationScope)para1;

                result1 = AuditUtils.Get_CurBSDW_JT(null, curAudFXHZFS);
                return true;
            }
            else if (funID == "CWXM_XMDGGL")
            {
                // With no current project result1 is null.
                AuditProject curZPPUBDBCWCX = AuditUtils.GetCurrentProject(null);
                // The cast to object lets the conditional combine the property value with null.
                result1 = curZPPUBDBCWCX != null ? (object)curZPPUBDBCWCX.XMDGGL : null;
                return true;
            }
            else if (funID == "Get_XMQXTeam_Users")
            {
                // Unlike CWXM_XMDGGL, a missing project yields an empty string here, not null.
                AuditProject curZPPUBDBCWCX = AuditUtils.GetCurrentProject(null);
                if (curZPPUBDBCWCX == null)
                {
                    result1 = "";
                    return true;
                }
                else
                {
                    // With a project selected, the value comes straight from PermissionUtils.
                    result1 = PermissionUtils.Get_XMQXTeam_Users(curZPPUBDBCWCX);
                }
                return true;
            }
            else if (funID == "Get_TaxHY")
            {
                // The default is written before any check, so it is what the caller gets when the
                // book test fails or both tax fields are empty. Lookup order: the book's TaxHY
                // first, then the project's TaxHY, then this default.
                result1 = "通用行业";
                if (!ZPUtilsSelZT.ZPAUDAccountBookTest(""))
                    return true;
                // This relies on Get_ZPAUDAccountBook returning a book once ZPAUDAccountBookTest
                // has passed.
                string strResult1 = AuditUtils.Get_ZPAUDAccountBook(null).TaxHY;
                if (string.IsNullOrEmpty(strResult1))
                {
                    AuditProject curZPPUBDBCWCX = AuditUtils.GetCurrentProject(null);
                    if (curZPPUBDBCWCX != null)
                        strResult1 = curZPPUBDBCWCX.TaxHY;
                }
                if (!string.IsNullOrEmpty(strResult1))
                {
                    result1 = strResult1;
                }
                return true;
            }
            else if (funID == "Get_CWbookJC")
            {
                // The global book name is the fallback result. After a passing book test it is
                // replaced by the current book's GroupName.
                result1 = GVar.SVar.CWbookName;
                if (!ZPUtilsSelZT.ZPAUDAccountBookTest(""))
                    return true;
                IObjectSpace objectSpace = ZpmainRemoteClient.ZPApplication.CreateObjectSpace();
                ZPAUDAccountBook curZPAUDAccountBook = AuditUtils.Get_ZPAUDAccountBook(null);
                result1 = curZPAUDAccountBook.GroupName;
                return true;
            }
            else if (funID == "AudVersion_Test")
            {
                // result1 is 0 when the stored VersionInitDBNum is at least 201710110, 1 when it
                // is lower, and 2 when any step throws. If the version record is missing it is
                // created and committed, so even this test writes to the database.
                try
                {
                    IObjectSpace objectSpace = ZpmainRemoteClient.ZPApplication.CreateObjectSpace();

                    // The fixed key comes from Get_XAFCoreFixGuid, and AudVersion_Set uses the
                    // same key, so both handlers read and write one single record.
                    Guid curID = new Guid(ZPUtilsCore.Get_XAFCoreFixGuid(EnumXAFCoreFixGuid.DBVersionSetID));
                    string cri = "Oid='" + curID.ToString() + "'";
                    ZPAUDDBVersion curZPAUDDBVersion = objectSpace.FindObject<ZPAUDDBVersion>(CriteriaOperator.Parse(cri));
                    if (curZPAUDDBVersion == null)
                    {
                        curZPAUDDBVersion = objectSpace.CreateObject<ZPAUDDBVersion>();
                        curZPAUDDBVersion.Oid = curID;

                    }
                    if (curZPAUDDBVersion.VersionInitDBNum >= 201710110)
                        result1 = 0;
                    else
                        result1 = 1;
                    objectSpace.CommitChanges();
                }
                catch
                {
                    result1 = 2;
                }
                return true;
            }
            else if (funID == "AudVersion_Set")
            {
                try
                {
                    IObjectSpace objectSpace = ZpmainRemoteClient.ZPApplication.CreateObjectSpace();

                    Guid curID = new Guid(ZPUtilsCore.Get_XAFCoreFixGuid(EnumXAFCoreFixGuid.DBVersionSetID));
                    string cri = "Oid='" + curID.ToString() + "'";
                    ZPAUDDBVersion curZPAUDDBVersion = objectSpace.FindObject<ZPAUDDBVersion>(CriteriaOperator.Parse(cri));
                    if (curZPAUDDBVersion == null)
                    {
                        curZPAUDDBVersion = objectSpace.CreateObject<ZPAUDDBVersion>();
                        curZPAUDDBVersion.Oid = curID;

                    }
                    // This writes exactly the threshold that AudVersion_Test compares against, so
                    // after a successful commit the test returns 0. Any failure is swallowed and
                    // the caller still gets true.
                    curZPAUDDBVersion.VersionInitDBNum = 201710110;
                    objectSpace.CommitChanges();
                }
                catch
                {
                }
                return true;
            }
            else if (funID == "Get_Account_TJ")
            {
                // Returns criteria text that limits account books to those linked to the current
                // project, and only for the DataZHMode values tested below. In every other case
                // the result is an empty string. For example, two linked ProjectBook rows give an
                // In criterion on Oid over their two book keys.
                AuditProject curZPPUBDBCWCX = AuditUtils.GetCurrentProject(null);
                string result_id = string.Empty;
                if (curZPPUBDBCWCX != null)
                {
                    // The >= test depends on the numeric order of EnumDataZHMode, so reordering
                    // its members changes which modes qualify.
                    if (curZPPUBDBCWCX.DataZHMode == EnumDataZHMode.WJXM || curZPPUBDBCWCX.DataZHMode >= EnumDataZHMode.WJZRZ)
                    {

                        IObjectSpace objectSpace = ZpmainRemoteClient.ZPApplication.CreateObjectSpace();


                        string cri = "ZPPUBDBCWCX='" + curZPPUBDBCWCX.Oid.ToString() + "'";
                        // Project books are matched by the project key quoted into the criteria
                        // text, and each row contributes its ZPAUDAccountBookOid, duplicates
                        // included.
                        XPCollection<ProjectBook> curCWCXBookS = new XPCollection<ProjectBook>(((XPObjectSpace)objectSpace).Session, CriteriaOperator.Parse(cri), null);
                        ArrayList curLst = new ArrayList();
                        foreach (ProjectBook vb in curCWCXBookS)
                        {
                            curLst.Add(vb.ZPAUDAccountBookOid);
                        }
                        result_id = new InOperator("Oid", curLst).LegacyToString();

                    }
                }
                result1 = result_id;

                return true;
            }
            else if (funID == "ZPJSPT_Get_DBCWCX")
            {
                // The operation is always ImportItems here. Its name is also part of the lookup
                // key, so each operation gets its own stored selection record per user.
                ProjectTransferAction JSPTCZ = ProjectTransferAction.ImportItems;

                //写选择项目
                IObjectSpace os = Application.CreateObjectSpace();
                // The lookup key is the user key with the operation name appended, and a new
                // record stores the same key and is saved, so a later call finds it.
                string cri = "UserOid='" + GVar.SVar.UserMACBS + JSPTCZ.ToString() + "'";
                ZPPUB_JSPTJH_Sel curJSPT = os.FindObject<ZPPUB_JSPTJH_Sel>(CriteriaOperator.Parse(cri));
                if (curJSPT == null)
                {
                    curJSPT = os.CreateObject<ZPPUB_JSPTJH_Sel>();
                    curJSPT.UserOid = GVar.SVar.UserMACBS + JSPTCZ.ToString();
                }
                // The record is committed before the import call receives it, so the import works
                // on a saved selection.
                curJSPT.JSPTCZ = JSPTCZ;
                os.CommitChanges();
                result1 = ZPUtils_JSPT_XMDR.ZPPUBDBCWCX_DR_XML(curJSPT, false, false);

                return true;

            }
            else if (funID == "Auto_Sel_Last_DBCWCX")
            {

                // All the work is done by Auto_Sel_Last_DBCWCX; nothing is returned through the
                // results.
                AuditUtils.Auto_Sel_Last_DBCWCX();
                return true;
            }
            else if (funID == "CWXM")
            {
                // result1 must arrive as a List of users; members with any role other than no
                // permission that it does not hold yet (by key) are appended to it and the same
                // list is handed back.
                List<ZPPUBMyUser> curZPPUBMyUserS = (List<ZPPUBMyUser>)result1;
                // The cast comes first, so a result1 that is not a list throws even when no
                // project is selected. With no current project the list is returned unchanged.
                if (GVar.SVar.CurrentZPPUBDBCWCXOid == Guid.Empty)
                    return true;
                // A non-empty current key is taken to mean that GetCurrentProject returns a
                // project.
                XPCollection<AuditTeam> curLsts = AuditUtils.GetCurrentProject(null).XMQXTeams;
                foreach (AuditTeam v in curLsts)
                {
                    // Keys are compared as nullable values. A team row without a user gives a null
                    // key, so the first such row adds a null entry, and later rows without a user
                    // match that entry and are skipped.
                    if (v.AudRYRole != EnumAudRYRole.无权限 && !curZPPUBMyUserS.Exists(u => Equals(u?.Oid, v.CreateUser?.Oid)))
                        curZPPUBMyUserS.Add(v.CreateUser);
                }
                result1 = curZPPUBMyUserS;
                return true;
            }
            else if (funID == "Set_XMQXTeam")
            {
                // para1 is the project key, para2 a comma-separated list of users for the default
                // group, and para3 the same for the sub-team. Each name is matched against
                // UserName or FullName, and names with no match are skipped. Duplicates are
                // checked only within the group being filled, so one user can hold both a default
                // row and a sub-team row. A missing project does nothing, and the result is still
                // true.
                Guid ID = (Guid)para1;
                string strName = (string)para2;
                string strUsers = (string)para3;
                IObjectSpace objectSpace = ZpmainRemoteClient.ZPApplication.CreateObjectSpace();
                AuditProject curZPPUBDBCWCX = objectSpace.GetObjectByKey<AuditProject>(ID);
                if (curZPPUBDBCWCX != null)
                {
                    if (!string.IsNullOrEmpty(strName))
                    {
                        string[] strings = ZPUtilsCore.ZPStringToListsplit(strName, ",");
                        foreach (string v in strings)
                        {
                            string cri = "UserName=? || FullName=?";
                            // If several users match, FindObject returns just one of them.
                            ZPPUBMyUser curZPPUBMyUser = objectSpace.FindObject<ZPPUBMyUser>(CriteriaOperator.Parse(cri, v, v));
                            if (curZPPUBMyUser != null)
                            {
                                bool ExistFlash = false;
                                foreach (AuditTeam vs in curZPPUBDBCWCX.XMQXTeams)
                                {
                                    // Rows that are not SubTeam count as existing default
                                    // membership, and a row without a user is ignored.
                                    if (vs.CreateUser != null && vs.TeamGroup != EnumTeamGroup.SubTeam)
                                    {
                                        if (vs.CreateUser.UserName == v || vs.CreateUser.FullName == v)
                                        {
                                            ExistFlash = true;
                                            break;
                                        }
                                    }
                                }
                                // For example, with strName "a,b" where a already has a default
                                // row, only b gets a new row.
                                if (!ExistFlash)
                                {
                                    AuditTeam curZPPUBCWCXTeam = objectSpace.CreateObject<AuditTeam>();

                                    curZPPUBCWCXTeam.ZPPUBDBCWCX = curZPPUBDBCWCX;
                                    curZPPUBCWCXTeam.TeamGroup = EnumTeamGroup.Default;
                                    curZPPUBCWCXTeam.CreateUser = curZPPUBMyUser;

                                    // Each new row is committed as soon as it is created, so a
                                    // failure later in the loop does not undo rows already saved.
                                    objectSpace.CommitChanges();
                                }
                            }
                        }
                    }
                    if (!string.IsNullOrEmpty(strUsers))
                    {
                        string[] strings = ZPUtilsCore.ZPStringToListsplit(strUsers, ",");
                        foreach (string v in strings)
                        {
                            string cri = "UserName=? || FullName=?";
                            ZPPUBMyUser curZPPUBMyUser = objectSpace.FindObject<ZPPUBMyUser>(CriteriaOperator.Parse(cri, v, v));
                            if (curZPPUBMyUser != null)
                            {
                                bool ExistFlash = false;
                                foreach (AuditTeam vs in curZPPUBDBCWCX.XMQXTeams)
                                {
                                    // This mirrors the first pass: only rows that are not Default
                                    // count as existing sub-team membership.
                                    if (vs.CreateUser != null && vs.TeamGroup != EnumTeamGroup.Default)
                                    {
                                        if (vs.CreateUser.UserName == v || vs.CreateUser.FullName == v)
                                        {
                                            ExistFlash = true;
                                            break;
                                        }
                                    }
                                }
                                if (!ExistFlash)
                                {
                                    AuditTeam curZPPUBCWCXTeam = objectSpace.CreateObject<AuditTeam>();

                                    curZPPUBCWCXTeam.ZPPUBDBCWCX = curZPPUBDBCWCX;
                                    curZPPUBCWCXTeam.TeamGroup = EnumTeamGroup.SubTeam;
                                    curZPPUBCWCXTeam.CreateUser = curZPPUBMyUser;

                                    objectSpace.CommitChanges();
                                }
                            }
                        }
                    }
                }
                return true;

            }
            else if (funID == "KM_KJMXZ")
            {
                // para1 must be a ZPAUDVoucherSubject. Make_KJ_ZPAUDVoucherItemCore runs only for
                // codes of three or more characters, so "10" is skipped and "100" is processed. A
                // null para1 does nothing.
                if (para1 != null)
                {
                    ZPAUDVoucherSubject curZPAUDVoucherSubject = (ZPAUDVoucherSubject)para1;
                    if (!string.IsNullOrEmpty(curZPAUDVoucherSubject.Code) && curZPAUDVoucherSubject.Code.Length >= 3)
                        curZPAUDVoucherSubject.Make_KJ_ZPAUDVoucherItemCore();
                }
                return true;
            }
            else if (funID == "Get_MBGroup")
            {
                AuditProject curZPPUBDBCWCX = AuditUtils.GetCurrentProject(null);

                // An empty group key counts as no group, so result1 is null rather than a lookup
                // result.
                if (curZPPUBDBCWCX != null && curZPPUBDBCWCX.ZPPUBMBGroup != Guid.Empty)
                    result1 = AuditUtils.Get_CWCX_ZPPUBMBGroup(curZPPUBDBCWCX, null);
                else
                    result1 = null;

                return true;
            }
            else if (funID == "Get_SJKJQJ")
            {
                // SJKJQJ is returned as stored, or null when no project is selected.
                AuditProject curZPPUBDBCWCX = AuditUtils.GetCurrentProject(null);
                if (curZPPUBDBCWCX != null)
                    result1 = curZPPUBDBCWCX.SJKJQJ;
                else
                    result1 = null;
                return true;
            }
            else if (funID == "Get_CWCXTeam_MBGroup")
            {
                // para1 must be an AuditTeam. Its project is passed to the same group lookup that
                // Get_MBGroup uses.
                AuditTeam curZPPUBCWCXTeam = (AuditTeam)para1;
                result1 = AuditUtils.Get_CWCX_ZPPUBMBGroup(curZPPUBCWCXTeam.ZPPUBDBCWCX, null);

                return true;
            }
            else if (funID == "Set_ZPAUDAccountBook")
            {
                // Fills a book from the current project inside the caller's session and commits
                // nothing, so saving is left to whoever owns that session. The current project key
                // must resolve in that session, because the project's fields are read without a
                // null check.
                Session curSession = (Session)para1;
                ZPAUDAccountBook curZPAUDAccountBook = (ZPAUDAccountBook)para2;
                bool IsNewName = (bool)para3;
                AuditProject curZPPUBDBCWCX = curSession.GetObjectByKey<AuditProject>(GVar.SVar.CurrentZPPUBDBCWCXOid);
                // Only when para3 is true is the name rebuilt: the project name, a fixed infix,
                // and a sequence string from ZPGetSeqString in monthly mode with length 3 under
                // the ZPAUDAccountBook key.
                if (IsNewName)
                    curZPAUDAccountBook.Name = curZPPUBDBCWCX.Name + "手工账" + ZPUtilsCore.ZPGetSeqString(EnumXAFSeqMode.Month, 3, "ZPAUDAccountBook", "", curSession);
                // The group and the company are each copied as a key plus a name, and only when
                // the project has them set; otherwise the book keeps its own values.
                if (curZPPUBDBCWCX.ZPPUBMBGroup != Guid.Empty)
                {
                    curZPAUDAccountBook.ZPPUBMBGroup = curZPPUBDBCWCX.ZPPUBMBGroup;
                    curZPAUDAccountBook.ZPPUBMBGroupName = curZPPUBDBCWCX.ZPPUBMBGroupName;
                }
                if (curZPPUBDBCWCX.EntityCompany != null)
                {
                    curZPAUDAccountBook.EntityCompany = curZPPUBDBCWCX.EntityCompany.Oid;
                    curZPAUDAccountBook.EntityCompanyName = curZPPUBDBCWCX.EntityCompany.Name;
                }
                return true;
            }
            else if (funID == "Get_MBName")
            {
                // para2 names a member of the project's template group, and its value is read with
                // GetMemberValue. With no project or no group, result1 stays an empty string.
                Session curSession = (Session)para1;
                string Name = (string)para2;
                result1 = "";
                AuditProject curZPPUBDBCWCX = AuditUtils.GetCurrentProject(null);
                if (curZPPUBDBCWCX != null && curZPPUBDBCWCX.ZPPUBMBGroup != Guid.Empty)
                {
                    ZPPUBMBGroup curZPPUBMBGroup = AuditUtils.Get_CWCX_ZPPUBMBGroup(curZPPUBDBCWCX, null);
                    result1 = curZPPUBMBGroup.GetMemberValue(Name);
                }
                return true;
            }
            else if (funID == "Get_SHQ_CWCX")
            {
                result1 = PermissionUtils.Get_SHQ_CWCX();
                return true;
            }
            else if (funID == "Get_DJFH_CWCX")
            {
                result1 = PermissionUtils.GetAuditRoleCodes();
                return true;
            }
            else if (funID == "Dbl_ZPPUBDBCWCX_LDCX")
            {
                // para1 must be an AuditProject.
                AuditUtils.ExportAllWorkLogs((AuditProject)para1);
                return true;
            }
            //审计部领导查项目  
            else if (funID == "ZPPUBDBCWCX_CT_CX")
            {
                // para1 is criteria text supplied by the caller and used as given to filter the
                // GRCY project list view.
                string cri = (string)para1;
                XafUtils.ShowListObject(null, typeof(AuditProject), "ZPPUBDBCWCX_ListView_GRCY", cri, false, true);

                return true;
            }
            //单位领导查所有项目CXTeam
            else if (funID == "ZPPUBDBCWCX_CXTeam_CX")
            {
                // Collects the project key of every team row that matches para1 and shows those
                // projects in the HISS list view. A project with several matching rows appears
                // more than once, which the In criterion tolerates: rows for projects A, A and B
                // give "Oid in ('A','A','B')".
                string cri = (string)para1;
                string IDs = string.Empty;
                // The object space is created only to provide a session for this one query.
                foreach (AuditTeam v in new XPCollection<AuditTeam>(((XPObjectSpace)ZpmainRemoteClient.ZPApplication.CreateObjectSpace()).Session
                    , CriteriaOperator.Parse(cri), null))
                {
                    if (IDs != "")
                        IDs += ",";
                    IDs += "'" + v.ZPPUBDBCWCX.Oid.ToString() + "'";
                }
                // When no row matches, a message is shown and no view is opened.
                if (string.IsNullOrEmpty(IDs))
                {
                    ZPUtilsCore.ZPShowErrMessage("没有找到满足条件的记录!");
                    return true;
                }
                IDs = "Oid in (" + IDs + ")";
                XafUtils.ShowListObject(null, typeof(AuditProject), "ZPPUBDBCWCX_ListView_HISS", IDs, false, true);

                return true;
            }
            else if (funID == "ZPPUBDBCWCX_GRCJXM_TJ")
            {
                // Builds per-user counters keyed by user key: I1 counts team rows (one per project
                // the user belongs to), I2 sums the projects' ElapsedDate, and I3 holds a year. A
                // user in two projects with ElapsedDate 5 and 7 ends with I1 = 2 and I2 = 12. The
                // counter objects are created in the object space but never committed; only the
                // dictionary is returned.
                string cri = (string)para1;
                Dictionary<Guid, ZPPUBCalDBBase> curZPPUBCalDBBases = new Dictionary<Guid, ZPPUBCalDBBase>();
                ZPPUBCalDBBase curZPPUBCalDBBase;
                IObjectSpace objectSpace = ZpmainRemoteClient.ZPApplication.CreateObjectSpace();
                // The caller's criteria text is joined with &&, so it must be a complete criteria
                // expression on AuditProject. Rows whose XMNBLY is null are kept by the explicit
                // is NULL test, and no sort order is given.
                foreach (AuditProject p in new XPCollection<AuditProject>(((XPObjectSpace)objectSpace).Session
                    , CriteriaOperator.Parse("(XMNBLY!=8 || XMNBLY is NULL) && " + cri), new SortProperty[0]))
                {
                    foreach (AuditTeam q in p.XMQXTeams)
                    {
                        if (q.CreateUser != null)
                        {
                            Guid CreateUserOid = q.CreateUser.Oid;
                            if (!curZPPUBCalDBBases.ContainsKey(CreateUserOid))
                            {
                                curZPPUBCalDBBase = objectSpace.CreateObject<ZPPUBCalDBTmp>();
                                curZPPUBCalDBBase.NBOid = CreateUserOid;
                                curZPPUBCalDBBase.I1 = 0;
                                curZPPUBCalDBBase.I2 = 0;
                                // I3 is set only when a user is first seen, so it holds the year
                                // of whichever matching project was loaded first for that user.
                                curZPPUBCalDBBase.I3 = (int)p.Year;

                                curZPPUBCalDBBases.Add(CreateUserOid, curZPPUBCalDBBase);
                            }
                            else
                                curZPPUBCalDBBase = curZPPUBCalDBBases[CreateUserOid];
                            curZPPUBCalDBBase.I1 += 1;
                            curZPPUBCalDBBase.I2 += p.ElapsedDate;
                        }
                    }
                }
                result1 = curZPPUBCalDBBases;
                return true;
            }
            else if (funID == "ZPPUBDBCWCX_DWCJXM_TJ")
            {
                // Builds counters per creating company: I1 is the number of projects, I2 the sum
                // of ElapsedDate, I4 the number of team rows including rows without a user, and M1
                // the space-separated display names of the users, each listed once. For example, a
                // project with rows for users A and B plus one empty row adds 3 to I4 and appends
                // "A B " to M1.
                string cri = (string)para1;
                Dictionary<Guid, ZPPUBCalDBBase> curZPPUBCalDBBases = new Dictionary<Guid, ZPPUBCalDBBase>();
                ZPPUBCalDBBase curZPPUBCalDBBase;
                IObjectSpace objectSpace = ZpmainRemoteClient.ZPApplication.CreateObjectSpace();
                foreach (AuditProject p in new XPCollection<AuditProject>(((XPObjectSpace)objectSpace).Session
                    , CriteriaOperator.Parse("(XMNBLY!=8 || XMNBLY is NULL) && " + cri), new SortProperty[0]))
                {
                    // Every matching project is expected to have a CreateCompany; its key groups
                    // the counters.
                    Guid CreateCompanyOid = p.CreateCompany.Oid;
                    if (!curZPPUBCalDBBases.ContainsKey(CreateCompanyOid))
                    {
                        curZPPUBCalDBBase = objectSpace.CreateObject<ZPPUBCalDBTmp>();

                        curZPPUBCalDBBase.NBOid = CreateCompanyOid;
                        curZPPUBCalDBBase.I1 = 0;
                        curZPPUBCalDBBase.I2 = 0;
                        curZPPUBCalDBBase.I3 = (int)p.Year;
                        curZPPUBCalDBBase.I4 = 0;
                        curZPPUBCalDBBase.M1 = "";
                        curZPPUBCalDBBase.M2 = "";
                        curZPPUBCalDBBases.Add(CreateCompanyOid, curZPPUBCalDBBase);
                    }
                    else
                        curZPPUBCalDBBase = curZPPUBCalDBBases[CreateCompanyOid];
                    curZPPUBCalDBBase.I1 += 1;
                    curZPPUBCalDBBase.I2 += p.ElapsedDate;
                    curZPPUBCalDBBase.I4 += p.XMQXTeams.Count;
                    string M1 = curZPPUBCalDBBase.M1;
                    foreach (AuditTeam q in p.XMQXTeams)
                    {
                        if (q.CreateUser != null)
                        {
                            string VText = q.CreateUser.ToString() + " ";
                            // Each name is stored with a trailing space, and that spaced text is
                            // what the check looks for before appending.
                            if (!M1.Contains(VText))
                                M1 += VText;
                        }
                    }
                    curZPPUBCalDBBase.M1 = M1;

                }
                result1 = curZPPUBCalDBBases;
                return true;
            }
            else if (funID == "ZPPUBDBCWCX_NDGZYJ_TJ")
            {
                // Builds per-user counters like ZPPUBDBCWCX_GRCJXM_TJ and adds role and rating
                // tallies. I10 to I13 count the ratings 优秀, 良好, 一般 and 合格. A team row with any
                // other rating adds to I1 and I2 but to none of these four.
                string cri = (string)para1;
                Dictionary<Guid, ZPPUBCalDBBase> curZPPUBCalDBBases = new Dictionary<Guid, ZPPUBCalDBBase>();
                ZPPUBCalDBBase curZPPUBCalDBBase;
                IObjectSpace objectSpace = ZpmainRemoteClient.ZPApplication.CreateObjectSpace();
                foreach (AuditProject p in new XPCollection<AuditProject>(((XPObjectSpace)objectSpace).Session
                    , CriteriaOperator.Parse("(XMNBLY!=8 || XMNBLY is NULL) && " + cri), new SortProperty[0]))
                {
                    foreach (AuditTeam q in p.XMQXTeams)
                    {
                        if (q.CreateUser != null)
                        {
                            Guid CreateUserOid = q.CreateUser.Oid;
                            if (!curZPPUBCalDBBases.ContainsKey(CreateUserOid))
                            {
                                curZPPUBCalDBBase = objectSpace.CreateObject<ZPPUBCalDBTmp>();
                                curZPPUBCalDBBase.NBOid = CreateUserOid;
                                curZPPUBCalDBBase.I1 = 0;
                                curZPPUBCalDBBase.I2 = 0;
                                curZPPUBCalDBBase.I3 = (int)p.Year;
                                curZPPUBCalDBBase.I4 = 0;//负责人
                                curZPPUBCalDBBase.I5 = 0;//组员
                                curZPPUBCalDBBase.I6 = 0;
                                curZPPUBCalDBBase.I7 = 0;
                                curZPPUBCalDBBase.I10 = 0;
                                curZPPUBCalDBBase.I11 = 0;
                                curZPPUBCalDBBase.I12 = 0;
                                curZPPUBCalDBBase.I13 = 0;
                                curZPPUBCalDBBases.Add(CreateUserOid, curZPPUBCalDBBase);
                            }
                            else
                                curZPPUBCalDBBase = curZPPUBCalDBBases[CreateUserOid];
                            curZPPUBCalDBBase.I1 += 1;
                            curZPPUBCalDBBase.I2 += p.ElapsedDate;
                            // Only the 组长 and 组员 roles are tallied; other roles add to none of I4
                            // and I5.
                            if (q.AudRYRole == EnumAudRYRole.组长)
                                curZPPUBCalDBBase.I4 += 1;
                            else if (q.AudRYRole == EnumAudRYRole.组员)
                                curZPPUBCalDBBase.I5 += 1;

                            if (q.PJ == EnumPJ.优秀)
                                curZPPUBCalDBBase.I10 += 1;
                            else if (q.PJ == EnumPJ.良好)
                                curZPPUBCalDBBase.I11 += 1;
                            else if (q.PJ == EnumPJ.一般)
                                curZPPUBCalDBBase.I12 += 1;
                            else if (q.PJ == EnumPJ.合格)
                                curZPPUBCalDBBase.I13 += 1;
                        }
                    }
                }
                result1 = curZPPUBCalDBBases;
                return true;
            }
            else if (funID == "Get_GZDG_Cri")
            {
                // Builds criteria text for the working papers the current user may see. result1
                // becomes true and result2 the criteria only when a project is selected and its
                // XMDGCXQX is not NO. Otherwise both results keep whatever the caller passed in.
                AuditProject curZPPUBDBCWCX = AuditUtils.GetCurrentProject(null);
                if (curZPPUBDBCWCX != null && curZPPUBDBCWCX.XMDGCXQX != ProjectReportPermission.NO)
                {
                    EnumAudRYRole myAudRYRole = EnumAudRYRole.无权限;
                    AuditTeam myZPPUBCWCXTeam = null;
                    // The user's role is taken from the first team row whose user key, compared as
                    // text, equals the current user id. If there is no such row the role stays
                    // 无权限.
                    foreach (AuditTeam q in curZPPUBDBCWCX.XMQXTeams)
                    {
                        if (q.CreateUser != null)
                        {
                            if (q.CreateUser.Oid.ToString() == SecuritySystem.CurrentUserId.ToString())
                            {
                                myAudRYRole = q.AudRYRole;
                                myZPPUBCWCXTeam = q;
                                break;
                            }
                        }
                    }
                    ArrayList curUS = new ArrayList();
                    // With no role, or with OnlyBR permission, the list holds only the current
                    // user's key.
                    if (myAudRYRole == EnumAudRYRole.无权限
                        || curZPPUBDBCWCX.XMDGCXQX == ProjectReportPermission.OnlyBR)
                    {
                        if (curUS.IndexOf(SecuritySystem.CurrentUserId.ToString()) < 0)
                            curUS.Add(SecuritySystem.CurrentUserId.ToString());
                    }
                    else if (myAudRYRole == EnumAudRYRole.组长 || myAudRYRole == EnumAudRYRole.联系人)
                    {
                        if (myZPPUBCWCXTeam.AudRYXZ != EnumAudRYXZ.零时组)
                        {
                            foreach (AuditTeam t in curZPPUBDBCWCX.XMQXTeams)
                            {
                                // Keys are compared and added as text, like the current
                                // user's, so each user is listed once.
                                if (t.CreateUser != null && t.AudRYXZ == myZPPUBCWCXTeam.AudRYXZ && curUS.IndexOf(t.CreateUser.Oid.ToString()) < 0)
                                {
                                    curUS.Add(t.CreateUser.Oid.ToString());
                                }
                            }
                            if (curUS.IndexOf(SecuritySystem.CurrentUserId.ToString()) < 0)
                                curUS.Add(SecuritySystem.CurrentUserId.ToString());
                        }
                    }
                    result1 = false;
                    result2 = string.Empty;
                    {
                        string CWHZ;
                        // In 帐簿 mode the criteria also require the current book key; otherwise
                        // they cover the whole project.
                        if (curZPPUBDBCWCX.XMDGGL == EnumXMDGGL.帐簿)
                        {
                            CWHZ = string.Format("ZPPUBDBCWCX='{0}' && ZPAUDAccountBookOid='{1}' ", GVar.SVar.CurrentZPPUBDBCWCXOid, GVar.SVar.CurrentZPAUDAccountBookOid);
                        }
                        else
                        {
                            CWHZ = string.Format("ZPPUBDBCWCX='{0}' ", GVar.SVar.CurrentZPPUBDBCWCXOid);
                        }
                        // Papers in the FeiJian state are excluded in every mode.
                        CWHZ += " && AUDDGZT!='FeiJian' ";
                        if (curZPPUBDBCWCX.XMDGCXQX != ProjectReportPermission.NO)
                        {
                            // Under Submitted permission only papers with AUDDGZT above zero, or
                            // the user's own, qualify. For a 组长 whose AudRYXZ includes users U1
                            // and U2, the text ends with that clause and then an In criterion on
                            // CreateUser.Oid over U1, U2 and the current user.
                            if (curZPPUBDBCWCX.XMDGCXQX == ProjectReportPermission.Submitted)
                                CWHZ += " && (AUDDGZT>0 || CreateUser.Oid='" + SecuritySystem.CurrentUserId.ToString() + "')";
                            if (curUS.Count > 0)
                                CWHZ += "  && " + new InOperator("CreateUser.Oid", curUS).LegacyToString();
                        }
                        result1 = true;
                        result2 = CWHZ;
                    }
                }
                return true;
            }
            else if (funID == "Aud_SJ_OK")
            {
                // Adds the columns Check9 to Check40, 32 in all, to four tables with
                // backtick-quoted ALTER TABLE statements. The first two tables get bit(1) columns
                // and the last two CHAR(38). The statements run one after another, each preceded
                // by a progress message, and the text returned through strExeSql is not examined.
                string strExeSql = "";
                string strCmd = "";
                string strCmd_bit = "";
                for (int i = 9; i <= 40; i++)
                {
                    // Each clause ends in a comma; the joined text passes through ZPGetSubString
                    // before it is used.
                    strCmd += " ADD  `Check" + i.ToString() + "` bit(1) DEFAULT NULL,";
                }
                strCmd = ZPUtilsCore.ZPGetSubString(strCmd);
                // The CHAR variant is produced by text replacement, so both statement forms always
                // list the same columns.
                strCmd_bit = strCmd.Replace("bit(1)", "CHAR(38)");
                ZPUtilsCore.DisplayMsg("正在数据结构手工升级【1】...可能需要较长时间");
                ZpmainRemoteClient.CurrentProvider.RunCmdSql(2, " ALTER TABLE ZPAUDAccountBook" + strCmd, ref strExeSql);
                ZPUtilsCore.DisplayMsg("正在数据结构手工升级【2】...可能需要较长时间");
                ZpmainRemoteClient.CurrentProvider.RunCmdSql(2, " ALTER TABLE zpaudvouchersubject" + strCmd, ref strExeSql);
                ZPUtilsCore.DisplayMsg("正在数据结构手工升级【3】...可能需要较长时间");
                ZpmainRemoteClient.CurrentProvider.RunCmdSql(2, " ALTER TABLE zpaudvoucheritem " + strCmd_bit, ref strExeSql);
                ZPUtilsCore.DisplayMsg("正在数据结构手工升级【4】...可能需要较长时间");
                ZpmainRemoteClient.CurrentProvider.RunCmdSql(2, " ALTER TABLE zpaudcheckbalance " + strCmd_bit, ref strExeSql);
                return true;
            }
            else if (funID == "Dis_Dict_Set")
            {
                // Maps column keys to captions for the template items of the current view's
                // object. The ordinal comparer makes the keys case-sensitive. When no template is
                // found, result1 keeps the value the caller passed in.
                Dictionary<string, string> curData = new Dictionary<string, string>(StringComparer.Ordinal);

                // para1 must be a View whose CurrentObject is a ZPLiteBase.
                DevExpress.ExpressApp.View CurView = (DevExpress.ExpressApp.View)para1;
                ZPLiteBase curZPLiteBase = ((ZPLiteBase)CurView.CurrentObject);
                if (ZPUtilsCore.ZPTestObjNull(curZPLiteBase))
                    return true;
                ZPPUBZLFXQJTPLMaster curZPPUBZLFXQJTPLMaster=null;
                bool IsYS = false;
                // The type checks use exact equality, so a subclass of any of the three mapped
                // types matches none of them. IsYS is set for two of the three.
                if (curZPLiteBase.GetType() == ZPUtilsEnum.ZPGetClassType(EnumClass.pellavelZPAUDAccountBookFXHZ_AUD))
                {
                    curZPPUBZLFXQJTPLMaster = (ZPPUBZLFXQJTPLMaster)((ZPLiteBase)CurView.CurrentObject).GetMemberValue("ZPPUBZLFXQJTPLMaster");
                }
                else if (curZPLiteBase.GetType() == ZPUtilsEnum.ZPGetClassType(EnumClass.ZPAUDAccountBookFXHZ_AUD))
                {
                    IsYS = true;
                    curZPPUBZLFXQJTPLMaster = (ZPPUBZLFXQJTPLMaster)((ZPLiteBase)CurView.CurrentObject).GetMemberValue("ZPPUBZLFXQJTPLMaster");
                }
                else if (curZPLiteBase.GetType() == ZPUtilsEnum.ZPGetClassType(EnumClass.ZPAUDAccountBookFXHZ_AUD_ALL))
                {
                    IsYS = true;
                    curZPPUBZLFXQJTPLMaster = (ZPPUBZLFXQJTPLMaster)((ZPLiteBase)CurView.CurrentObject).GetMemberValue("ZPPUBZLFXQJTPLMaster");
                }
                // When the object carries no template, the one linked to the current book's
                // template group is used instead.
                if (curZPPUBZLFXQJTPLMaster == null)
                {
                    ZPAUDAccountBook curZPAUDAccountBook = AuditUtils.Get_ZPAUDAccountBook(null);
                    if (curZPAUDAccountBook != null && AuditUtils.Get_ZPPUBMBGroup(curZPAUDAccountBook)!=null)
                        curZPPUBZLFXQJTPLMaster = CurView.ObjectSpace.GetObjectByKey<ZPPUBZLFXQJTPLMaster>(AuditUtils.Get_ZPPUBMBGroup(curZPAUDAccountBook).ZPPUBZLFXQJTPLMaster);
                }
                if (curZPPUBZLFXQJTPLMaster == null)
                    return true;
                // Sorting is set before the loop, so the items are visited in SeqId order.
                curZPPUBZLFXQJTPLMaster.ZPPUBZLFXQJTPLitems.Sorting = ZPUtilsCore.SeqIdSorting();
                foreach (ZPPUBZLFXQJTPLitem v in curZPPUBZLFXQJTPLMaster.ZPPUBZLFXQJTPLitems)
                {
                    // Outside IsYS mode each item adds ZL{n} with its name and ZLBFB{n} with the
                    // name plus 占比. Both keys are added only when ZL{n} is new, so a repeated
                    // SeqId is skipped and Add never meets a duplicate key.
                    string BBH = "ZL" + v.SeqId.ToString();
                    if (!curData.ContainsKey(BBH))
                    {

                        if (IsYS)
                            curData.Add(BBH,"未审"+ v.Name);
                        else
                        {
                            curData.Add(BBH, v.Name);
                            curData.Add("ZLBFB" + v.SeqId.ToString(), v.Name + "占比");
                        }
                    }
                    // In IsYS mode ZL{n} is captioned 未审 plus the name and TZHZL{n} 已审 plus the
                    // name. Items with SeqId 4 or 5 also add HJ and TZHJ keys one number lower, so
                    // SeqId 4 adds HJ3 and TZHJ3 captioned with YSName.
                    if (IsYS)
                    {
                        BBH = "TZHZL" + v.SeqId.ToString();
                        if (!curData.ContainsKey(BBH))
                        {
                            curData.Add(BBH, "已审" + v.Name);
                        }
                        if (v.SeqId == 4 || v.SeqId == 5)
                        {
                            // SeqId is unsigned and the subtraction uses 1u; it is reached only
                            // for 4 or 5, giving 3 or 4.
                            uint BMid = v.SeqId - 1u;
                            BBH = "HJ" + BMid.ToString();
                            if (!curData.ContainsKey(BBH))
                            {
                                curData.Add(BBH, "未审"+v.YSName + "合计");
                            }
                            BBH = "TZHJ" + BMid.ToString();
                            if (!curData.ContainsKey(BBH))
                            {
                                curData.Add(BBH, "已审" + v.YSName + "合计");
                            }
                        }
                    }
                }
                result1 = curData;
                return true;
            }

            return false;

        }
        /// <summary>
        /// para1 is cast to AppEnumViewSSMK before any test, so every caller must pass that type.
        /// The branches mix funID tests with detailViewID tests, and the first one that matches
        /// wins. When nothing matches, ModelView_Test_Acc_New decides, and its answer is what the
        /// caller gets.
        /// </summary>
        public override bool ZPRun_NAV(object curZPPUBFunAll, string funID, string detailViewID, object para1, object para2, object para3, object para4, object para5)
        {
            AppEnumViewSSMK AppEnumViewSSMK = (AppEnumViewSSMK)para1;
            if (funID == "audrepXM_DQXMTZLR")
            {
                #region 当前项目投资利润
                // EnsureProjectSelected must pass before the GetSvrCore1_FunRand check and the
                // delegated call.
                if (!AuditUtils.EnsureProjectSelected())
                    return true;
                if (!ZPUtilsOther.GetSvrCore1_FunRand(5))
                {
                    ZPUtilsCore.ZPShowErrMessage(ZPUtilsCore.ZPGetEnumXXX(EnumXXX.GetSvrCore1AudOnly));
                    return true;
                }
                // The work is handed to the SvrCore1 library by function name.
                ZPUtilsFun.ZP_GetObject(EnumDll.ZPFun_SvrCore1, "DQXMTZLR");

                return true;
                #endregion

            }
            else if (detailViewID.StartsWith("ZPPUBDBCWCXContainer_DetailView"))
            {
                #region 审计主界面
                // Project data is refreshed before the book key is checked. With no book selected
                // and no recorded last operation or selection, Get_Last_DBCWCX runs before the
                // container view is selected.
                ZPUtilsSelZT.RefreshProjectData();

                if (GVar.SVar.CurrentZPAUDAccountBookOid == Guid.Empty)
                {
                    ZPPUBParaUser curPara = ZPUtilsCore.Get_ZPPUBParaUser(null);
                    if (curPara.LastCZMode == EnumXAFLastCZMode.None || string.IsNullOrEmpty(curPara.LastSelOid))
                        AuditUtils.Get_Last_DBCWCX(null, false);
                }
                ZPUtilsSelZT curSelZT = new ZPUtilsSelZT();
                curSelZT.ZPPUBDBCWCXContainer_Sel(null, detailViewID);
                return true;
                #endregion
            }
            else if (funID=="audZT_ZTCSSZ")
            {
                // Opens the current account book for editing in a popup, using the caller's detail
                // view ID. A failing book test stops this before any view is created.
                if (!ZPUtilsSelZT.ZPAUDAccountBookTest(detailViewID))
                    return true;
                IObjectSpace objectSpace = Application.CreateObjectSpace();
                ZPAUDAccountBook curZPAUDAccountBook = objectSpace.GetObjectByKey<ZPAUDAccountBook>(GVar.SVar.CurrentZPAUDAccountBookOid);

                ShowViewParameters svp = new ShowViewParameters();
                // The detail view is created as a root view over its own object space.
                svp.CreatedView = Application.CreateDetailView(objectSpace, detailViewID, true, curZPAUDAccountBook);
                XafUtils.ZPPopupDVView(svp);
                ((DetailView)svp.CreatedView).ViewEditMode = ViewEditMode.Edit;
                Application.ShowViewStrategy.ShowView(svp, new ShowViewSource(null, null));
                return true;
            }
            else if (detailViewID.StartsWith("ZPPUBDBCWCX_DetailView_ALLGZJL"))
            {
                // Opens the current project in the given detail view inside a popup. The project
                // is found through text criteria built from the current project key.
                if (!AuditUtils.EnsureProjectSelected())
                    return true;
                IObjectSpace objectSpace = Application.CreateObjectSpace();

                string curWhere = "Oid='" + GVar.SVar.CurrentZPPUBDBCWCXOid + "'";

                AuditProject curZPPUBDBCWCX = objectSpace.FindObject<AuditProject>(CriteriaOperator.Parse(curWhere));
                ShowViewParameters svp = new ShowViewParameters();
                svp.CreatedView = Application.CreateDetailView(objectSpace, detailViewID, true, curZPPUBDBCWCX);
                XafUtils.ZPPopupDVView(svp);
                Application.ShowViewStrategy.ShowView(svp, new ShowViewSource(null, null));
                return true;

            }
            else if (detailViewID == "ZPPUBDBCWCX_DetailView_XMQXTeams")
            {
                if (!AuditUtils.EnsureProjectSelected())
                    return true;
                // Unlike the branches above, this one uses ZPApplication for the object space, the
                // view and its display, and it opens the team view in edit mode.
                IObjectSpace objectSpace = ZpmainRemoteClient.ZPApplication.CreateObjectSpace();
                ShowViewParameters svp = new ShowViewParameters();
                AuditProject curItem = objectSpace.GetObjectByKey<AuditProject>(GVar.SVar.CurrentZPPUBDBCWCXOid);
                svp.CreatedView = ZpmainRemoteClient.ZPApplication.CreateDetailView(objectSpace, "ZPPUBDBCWCX_DetailView_XMQXTeams", true, curItem);
                XafUtils.ZPPopupDVView(svp);
                ((DetailView)svp.CreatedView).ViewEditMode = ViewEditMode.Edit;
                ZpmainRemoteClient.ZPApplication.ShowViewStrategy.ShowView(svp, new ShowViewSource(null, null));
                return true;

            }
            else if (AuditUtils.ModelView_Test_Acc_New(detailViewID, AppEnumViewSSMK))
                return true;

            return false;

        }
        /// <summary>
        /// Presets fields on an object created from a view, chosen by its type or by the linking
        /// view ID. Returns false when neither matches, and the object is left unchanged.
        /// </summary>
        public override bool ZPViewObjCreate(Type curType, string linkViewID, object newZPLiteObject)
        {
            if (curType == typeof(AuditProject))
            {
                AuditProject curZPPUBDBCWCX = ((AuditProject)newZPLiteObject);

                // Views whose ID ends in _CWJK create projects marked as Payment.
                if (linkViewID.EndsWith("_CWJK"))
                {
                    curZPPUBDBCWCX.XMNBLY = EnumXMNBLY.Payment;
                }
                // The classification master is the one whose ViewID equals the linking view ID. It
                // is looked up in the new object's own session so the reference belongs to that
                // session.
                string strcri1 = "ViewID='" + linkViewID + "'";
                ZPPUBXMZYxmflMaster curZPPUBXMZYxmflMaster = ((AuditProject)newZPLiteObject).Session.FindObject<ZPPUBXMZYxmflMaster>(CriteriaOperator.Parse(strcri1));
                if (curZPPUBXMZYxmflMaster != null)
                    curZPPUBDBCWCX.ZPPUBXMZYxmflMaster = curZPPUBXMZYxmflMaster;
                return true;
            }
            else if (curType == typeof(ZPPUBPHSJZLSB))
            {
                ZPPUBPHSJZLSB curZPPUBPHSJZLSB = ((ZPPUBPHSJZLSB)newZPLiteObject);
                // Each suffix maps to one PHSJZLSB value, and any other suffix gives NOASK.
                if (linkViewID.EndsWith("ZLBS"))
                    curZPPUBPHSJZLSB.PHSJZLSB = EnumPHSJZLSB.ZL;
                else if (linkViewID.EndsWith("ZGBG"))
                    curZPPUBPHSJZLSB.PHSJZLSB = EnumPHSJZLSB.ZG;
                else if (linkViewID.EndsWith("JKFK"))
                    curZPPUBPHSJZLSB.PHSJZLSB = EnumPHSJZLSB.JKFK;
                else if (linkViewID.EndsWith("YJFK"))
                    curZPPUBPHSJZLSB.PHSJZLSB = EnumPHSJZLSB.YJFK;
                else if (linkViewID.EndsWith("ADDLY"))
                    curZPPUBPHSJZLSB.PHSJZLSB = EnumPHSJZLSB.ADDLY;
                else curZPPUBPHSJZLSB.PHSJZLSB = EnumPHSJZLSB.NOASK;

                return true;
            }
            else if (linkViewID == "ZPPUBSubjectTPLItem_LookupListView")
            {
                ZPPUBSubjectTPLItem curZPPUBSubjectTPLItem = ((ZPPUBSubjectTPLItem)newZPLiteObject);
                // The table refresh is requested first; the master is then taken from the template
                // group of the current book.
                ZPUtilsCore.SetRefreshTable(typeof(ZPPUBSubjectTPLItem));
                curZPPUBSubjectTPLItem.ZPPUBSubjectTPLMaster = ((ZPPUBSubjectTPLItem)newZPLiteObject).Session.
                    GetObjectByKey<ZPPUBSubjectTPLMaster>(AuditUtils.Get_ZPPUBMBGroup(AuditUtils.Get_ZPAUDAccountBook(null)).ZPPUBSubjectTPLMaster.Oid); ;
                return true;
            }
            else if (linkViewID == "ZPPUBZNCZTPLItem_LookupListView")
            {
                ZPPUBZNCZTPLItem curZPPUBZNCZTPLItem = ((ZPPUBZNCZTPLItem)newZPLiteObject);
                ZPUtilsCore.SetRefreshTable(typeof(ZPPUBZNCZTPLItem));
                curZPPUBZNCZTPLItem.ZPPUBZNCZTPLMaster = ((ZPPUBZNCZTPLItem)newZPLiteObject).Session.
                    GetObjectByKey<ZPPUBZNCZTPLMaster>(AuditUtils.Get_ZPPUBMBGroup(AuditUtils.Get_ZPAUDAccountBook(null)).ZPPUBZNCZTPLMaster);
                return true;
            }
            return false;
        }
        #endregion

        /// <summary>
        /// Standard component cleanup: the container is disposed only on an explicit dispose and
        /// only when it exists, then the base class is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.</summary>
        private void InitializeComponent()
        {
            RequiredModuleTypes.Add(typeof(pellavelCoreModule));
            RequiredModuleTypes.Add(typeof(pellavel.Module.zperpshareModule));
        }

        #endregion
    }

}
