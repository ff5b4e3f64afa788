/*
 * Keeps the selected audit project and account book in GVar.SVar and provides the modal dialog in
 * which the user picks them. ZPAUDAccountBookTest is the entry check: it stops on an expired
 * licence, then tries to restore the last selection, then shows the selection dialog, and fails
 * only if CurrentZPAUDAccountBookOid is still empty. For most detail views it also requires the
 * account book to have a template group, which it copies from the project if missing.
 * ZPPUBDBCWCXContainer_Sel builds a ZPPUBDBCWCXContainer preloaded from the user's last choice or
 * the current project and shows it in a new modal window. There, both picking an item in the
 * account-book list and the Accept action write the chosen project and book into the globals
 * through AuditUtils.Set_AudInfo.
 */
using System;

using DevExpress.ExpressApp;
using DevExpress.Data.Filtering;
using DevExpress.Xpo;
using DevExpress.ExpressApp.Actions;
using DevExpress.ExpressApp.SystemModule;
using DevExpress.ExpressApp.Editors;
using zpBaseDLL.ZPCORE.Project;

namespace pellavel.Module.Public
{
    /// <summary>
    /// The static members need no instance; an instance is needed only for the dialog, because its
    /// handlers read curSelectDetailView.
    /// </summary>
    public class ZPUtilsSelZT
    {

        /// <summary>
        /// Dialog view created by ZPPUBDBCWCXContainer_Sel; null until that method runs. Both
        /// dialog handlers cast its CurrentObject to ZPPUBDBCWCXContainer, so they must run on the
        /// same instance that opened the dialog.
        /// </summary>
        public DevExpress.ExpressApp.DetailView curSelectDetailView;


        /// <summary>
        /// 自动选择用户最后选择的项目
        /// </summary>
        public static void RefreshProjectData()
        {
            // Only the XAF client variant looks up the last project; any other value returns at
            // once.
            if (ZpmainRemoteClient.XAFVer != EnumXAF.XAF)
            {
                return;
            }
            Object impOidXMs = null;
            //找到用户最后选择的项目，并自动选择
            try
            {
                // Any exception from the zaud routine ZPJSPT_Get_DBCWCX is swallowed, so a failed
                // lookup just leaves the account book as it was for the caller's next checks.
                ZPUtilsFun.ZP_GetObject(EnumDll.zaud, "ZPJSPT_Get_DBCWCX", ref impOidXMs);
            }
            catch { }
        }
        /// <summary>
        /// 必须已经选择单位账套
        /// </summary>
        /// <returns></returns>
        public static Boolean ZPAUDAccountBookTest(String detailViewID)
        {
            // The two quararia editions skip the licence check entirely.
            if (!(ZpmainRemoteClient.XTVersion == EnumVersion.quararia || ZpmainRemoteClient.XTVersion == EnumVersion.csxj_quararia))
            {
                //账套使用到期
                if (ZPUtilsCore.ZPTestZCSQ() || ZPUtilsCore.ZPGetSubString(ZPUtilsSelfW.SysSQM, 19, 1) == "0")
                {
                    ZPUtilsCore.ShowErrMsg(ZPUtilsCore.ZPGetEnumXXX(EnumXXX.ZK004));
                    GVar.SVar.CurrentZPAUDAccountBookOid = System.Guid.Empty;
                    return false;
                }
            }
            // Three fallbacks run in order, each only if the one before left the account book
            // empty: restore the last project, then show the selection dialog, then stop with a
            // message.
            if (GVar.SVar.CurrentZPAUDAccountBookOid == System.Guid.Empty)
            {
                RefreshProjectData();
                //先执行查询账套
                AuditUtils.Get_Last_DBCWCX(null, true);
            }
            if (GVar.SVar.CurrentZPAUDAccountBookOid == System.Guid.Empty)
            {
                ZPUtilsSelZT ZPUtilsSelZTOBJ = new ZPUtilsSelZT();
                // With null parameters, ZPPUBDBCWCXContainer_Sel creates the view parameters and
                // shows the dialog itself, using the default container detail view.
                ZPUtilsSelZTOBJ.ZPPUBDBCWCXContainer_Sel(null, String.Empty);
            }
            if (GVar.SVar.CurrentZPAUDAccountBookOid == System.Guid.Empty)
            {
                ZPUtilsCore.ZPShowErrMessage("你必须先选择“财务查询项目及账套”");
                return false;
            }
            // With no view Id, or an Id starting with ZPAUDAccountBook, the template-group check
            // is skipped; every other Id must pass ZPAUDAccountBook_ZPPUBMBGroupTest.
            if (String.IsNullOrEmpty(detailViewID))
            {
                return true;
            }
            if (detailViewID.StartsWith("ZPAUDAccountBook"))
            {
                return true;
            }
            else
            {
                return ZPAUDAccountBook_ZPPUBMBGroupTest();
            }
        }
        /// <summary>
        /// 存在“ZPPUBMBGroup”项
        /// </summary>
        /// <returns></returns>
        public static Boolean ZPAUDAccountBook_ZPPUBMBGroupTest()
        {
            // Fails with a message when AuditUtils.Get_ZPAUDAccountBook returns null.
            ZPAUDAccountBook impZPAUDAccountBook = AuditUtils.Get_ZPAUDAccountBook();
            if (impZPAUDAccountBook == null)
            {
                ZPUtilsCore.ZPShowErrMessage("当前账套已经不存在");
                return false;
            }
            // An account book without a ZPPUBMBGroup takes the project's group: the book and
            // project are reloaded in a new object space, the group's Oid and Name are copied onto
            // the book and committed, and then ZPPUBMBGroup_Set and Refresh_AudInfo run. If the
            // project has no group either, the user is told to set one and the check fails.
            if (impZPAUDAccountBook.ZPPUBMBGroup == System.Guid.Empty)
            {
                DevExpress.ExpressApp.IObjectSpace objectSpace = ZpmainRemoteClient.ZPApplication.CreateObjectSpace();
                impZPAUDAccountBook = objectSpace.GetObjectByKey<ZPAUDAccountBook>(GVar.SVar.CurrentZPAUDAccountBookOid);
                AuditProject impZPPUBDBCWCX2 = objectSpace.GetObjectByKey<AuditProject>(GVar.SVar.CurrentZPPUBDBCWCXOid);
                if (impZPPUBDBCWCX2 == null || impZPPUBDBCWCX2.ZPPUBMBGroup == System.Guid.Empty)
                {
                    ZPUtilsCore.ZPShowErrMessage("请先执行【项目设置】，选择“工作模版组合”");
                    return false;
                }
                else
                {
                    ZPPUBMBGroup impZPPUBMBGroup = objectSpace.GetObjectByKey<ZPPUBMBGroup>(impZPPUBDBCWCX2.ZPPUBMBGroup);
                    impZPAUDAccountBook.ZPPUBMBGroup = impZPPUBMBGroup.Oid;
                    impZPAUDAccountBook.ZPPUBMBGroupName = impZPPUBMBGroup.Name;
                    objectSpace.CommitChanges();
                    ZPUtilsaudMB.ZPPUBMBGroup_Set(objectSpace, impZPPUBMBGroup, false, true);
                    AuditUtils.Refresh_AudInfo();//因为上面没有保存直接刷新AudInfo()所以出错了，导致项目切换后，审计程序无法自动刷新
                }
            }
            return true;
        }
        /// <summary>
        /// 自动打开账套
        /// </summary>
        /// <param name="impZPPUBDBCWCX"></param>
        public static void Auto_Select_DBCWCX(AuditProject impZPPUBDBCWCX)
        {
            // Clears the selected account book and its name, then saves the current project with
            // no book through Set_DBCWCXInfo(true).
            GVar.SVar.CurrentZPAUDAccountBookOid = System.Guid.Empty;
            GVar.SVar.CWbookName = "";
            //重新选择数据库后，清楚原大类和名称相关码缓存，让重新生成，因为一的情况下，重新选择负数据库，不会清空
            ZpmainRemoteClient.FCWLJBZ = 0;
            ZpmainRemoteClient.XGCXLJBZ = 0;
            Set_DBCWCXInfo(true);
        }

        /// <summary>
        /// 刷新全局变量
        /// </summary>
        /// <param name="impZPPUBDBCWCX"></param>
        public static void Refresh_DBCWCX_GVar(AuditProject impZPPUBDBCWCX)
        {
            // Copies the project's name (passed through delFileNovstr), Oid and mode fields into
            // GVar.SVar and stores the project object itself in GlobalAuditVars.
            GVar.SVar.CWXMName = ZPUtilsFile.delFileNovstr(impZPPUBDBCWCX.Name);
            GVar.SVar.CurrentZPPUBDBCWCXOid = impZPPUBDBCWCX.Oid;
            GVar.SVar.QJFS = impZPPUBDBCWCX.QJFS;
            GVar.SVar.JTCZFS = impZPPUBDBCWCX.JTCZFS;
            GVar.SVar.XMZYXMJD = impZPPUBDBCWCX.XMZYXMJD;
            GlobalAuditVars.SVar.JYZPPUBDBCWCX = impZPPUBDBCWCX;
        }


        #region 设置单位帐套

        /// <summary>
        /// 设置单位帐套
        /// </summary>
        public static void Set_DBCWCXInfo(Boolean Savebz)
        {
            // With Savebz true, the user record stores the current project Oid, an empty account
            // book, LastCZMode None and an empty LastSelOid. The next dialog therefore skips the
            // last-selection branch and preselects from the current global project.
            if (Savebz)
            {
                DevExpress.ExpressApp.IObjectSpace objectSpace = ZpmainRemoteClient.ZPApplication.CreateObjectSpace();
                ZPPUBParaUser impZPPUBParaUser = objectSpace.GetObjectByKey<ZPPUBParaUser>(GVar.SVar.CurrentZPPUBParaUserOid);
                impZPPUBParaUser.ZPPUBDBCWCXOid = GVar.SVar.CurrentZPPUBDBCWCXOid.ToString();
                impZPPUBParaUser.ZPAUDAccountBookOid = "";
                impZPPUBParaUser.LastCZMode = EnumXAFLastCZMode.None;
                impZPPUBParaUser.LastSelOid = String.Empty;
                impZPPUBParaUser.Save();
                objectSpace.CommitChanges();
            }
            GVar.SVar.Get_DJFH_CWCX = ""; //原来打开老账套的单据编号，需要清空
            ((ILogOut)ZpmainRemoteClient.ZPApplication).SetStatus(ZPUtilsCore.ZPGetStatusBarText(true)); //加用户姓名
        }


        /// <summary>
        /// 设置当前账套。
        /// </summary>
        /// <param name="drZPAUDAccountBook"></param>
        public static void Set_CurbookCurrentZPAUDAccountBook(ZPAUDAccountBook drZPAUDAccountBook, Boolean Refresh_Audbz)
        {
            // A null account book, or one with an empty Oid, is ignored; any other book is applied
            // through AuditUtils.Set_AudInfo.
            if (drZPAUDAccountBook == null || drZPAUDAccountBook.Oid == System.Guid.Empty)
            {
                return;
            }
            if (drZPAUDAccountBook != null)
            {
                AuditUtils.Set_AudInfo(drZPAUDAccountBook, true);
            }
        }
        #endregion


        #region 账套首次选择界面


        /// <summary>
        /// 选择项目界面
        /// </summary>
        /// <param name="showViewParameters"></param>
        public void ZPPUBDBCWCXContainer_Sel(DevExpress.ExpressApp.ShowViewParameters showViewParameters, String detailViewID)
        {
            // DQCZ records the mode: an Id ending in CWJK selects CWJK, and any other Id or none
            // selects pellavel. The mode drives the Payment filter below.
            if (!String.IsNullOrEmpty(detailViewID))
            {
                if (detailViewID.EndsWith("CWJK"))
                {
                    GVar.SVar.DQCZ = OperationKind.CWJK;
                }
                else
                {
                    GVar.SVar.DQCZ = OperationKind.pellavel;
                }
            }
            else
            {
                GVar.SVar.DQCZ = OperationKind.pellavel;
            }

            DevExpress.ExpressApp.IObjectSpace objectSpace = ZpmainRemoteClient.ZPApplication.CreateObjectSpace();
            ZPPUBDBCWCXContainer ZPPUBDBCWCXContainerOBJ = objectSpace.CreateObject<ZPPUBDBCWCXContainer>();
            //1、读取用户记录
            ZPPUBParaUser impZPPUBParaUser = ZPUtilsCore.Get_ZPPUBParaUser();
            // A saved last-selected project is used only if it still exists and the user may
            // access it. When the mode is not SelectedXM, the current global project is tried
            // instead.
            if (impZPPUBParaUser.LastCZMode == EnumXAFLastCZMode.SelectedXM && !string.IsNullOrEmpty(impZPPUBParaUser.LastSelOid))
            {
                // LastSelOid is a string and is passed as the parameter of the criteria "Oid=?".
                String filteringAUD = "Oid=?";
                //重新选择项目后，应该更新
                AuditProject impZPPUBDBCWCXSel = objectSpace.FindObject<AuditProject>(CriteriaOperator.Parse(filteringAUD, impZPPUBParaUser.LastSelOid));
                if (impZPPUBDBCWCXSel != null && PermissionUtils.CanAccessProject(impZPPUBDBCWCXSel))
                {
                    ZPPUBDBCWCXContainerOBJ.SelDBDefine = impZPPUBDBCWCXSel;
                    ZPPUBDBCWCXContainerOBJ.Get_ZPAUDAccountBooks();
                }
            }
            else
            {
                //要先保存项目和账套，然后ok时，再清楚账套，不然就有问题了
                if (GVar.SVar.CurrentZPPUBDBCWCXOid != System.Guid.Empty)
                {
                    AuditProject impZPPUBDBCWCXSel = objectSpace.GetObjectByKey<AuditProject>(GVar.SVar.CurrentZPPUBDBCWCXOid);
                    if (impZPPUBDBCWCXSel != null)
                    {
                        // In CWJK mode only projects whose XMNBLY is Payment are kept; in the
                        // other mode Payment projects are dropped. For example, a Payment project
                        // in pellavel mode becomes null, and the dialog opens with no project
                        // while Get_ZPAUDAccountBooks is still called.
                        if (GVar.SVar.DQCZ == OperationKind.CWJK)
                        {
                            if (impZPPUBDBCWCXSel.XMNBLY != EnumXMNBLY.Payment)
                            {
                                impZPPUBDBCWCXSel = null;
                            }
                        }
                        else
                        {
                            if (impZPPUBDBCWCXSel.XMNBLY == EnumXMNBLY.Payment)
                            {
                                impZPPUBDBCWCXSel = null;
                            }
                        }
                    }
                    ZPPUBDBCWCXContainerOBJ.SelDBDefine = impZPPUBDBCWCXSel;
                    ZPPUBDBCWCXContainerOBJ.Get_ZPAUDAccountBooks();
                }
            }


            // ysboz records whether the caller passed no parameters; in that case this method
            // shows the view itself at the end, otherwise the caller shows it.
            Boolean ysboz = showViewParameters == null;
            if (ysboz)
            {
                showViewParameters = new DevExpress.ExpressApp.ShowViewParameters();
            }
            if (String.IsNullOrEmpty(detailViewID))
            {
                detailViewID = ZPUtilsCore.Get_View_Name(typeof(ZPPUBDBCWCXContainer), EnumDefaultView.DetailView);
            }

            showViewParameters.CreatedView = ZpmainRemoteClient.ZPApplication.CreateDetailView(objectSpace, detailViewID, true, ZPPUBDBCWCXContainerOBJ);
            this.curSelectDetailView = (DevExpress.ExpressApp.DetailView)showViewParameters.CreatedView;
            showViewParameters.TargetWindow = DevExpress.ExpressApp.TargetWindow.NewModalWindow;
            curSelectDetailView.ViewEditMode = ViewEditMode.Edit;
            // The Accept action of the dialog controller is routed to
            // ZPPUBDBCWCXContainer_AcceptAction_Execute.
            DialogController controlDialog = new DialogController();
            ZPUtilsCore.SetDialogController(controlDialog);
            controlDialog.AcceptAction.Execute += new SimpleActionExecuteEventHandler(ZPPUBDBCWCXContainer_AcceptAction_Execute);
            showViewParameters.Controllers.Add(controlDialog);

            // Only the first ZPAUDAccountBooks list editor is wired. If its frame does not exist
            // yet, the item handler is attached later, once its control is created.
            foreach (ListPropertyEditor lpe in curSelectDetailView.GetItems<ListPropertyEditor>())
            {
                if (lpe.PropertyName == "ZPAUDAccountBooks")
                {
                    if (lpe.Frame != null)
                    {
                        lpe.ListView.ProcessSelectedItem += new EventHandler(ZPPUBDBCWCXContainer_listView_ProcessSelectedItem);
                    }
                    else
                    {
                        lpe.ControlCreated += new EventHandler<EventArgs>(lpe_ControlCreated);
                    }
                    break;
                }
            }
            if (ysboz)
            {
                ZpmainRemoteClient.ZPApplication.ShowViewStrategy.ShowView(showViewParameters, new ShowViewSource(null, null));
            }
        }
        void lpe_ControlCreated(object sender, EventArgs e)
        {
            (sender as ListPropertyEditor).ListView.ProcessSelectedItem += new EventHandler(ZPPUBDBCWCXContainer_listView_ProcessSelectedItem);
        }
        /// <summary>
        /// 选择账套
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void ZPPUBDBCWCXContainer_listView_ProcessSelectedItem(object sender, EventArgs e)
        {
            // Handles picking a book in the list. The project must be set, which otherwise throws,
            // and accessible, which otherwise shows a message; then the globals are filled, the
            // book is applied and the dialog closes.
            ZPAUDAccountBook orgZPAUDAccountBook = (ZPAUDAccountBook)ZPUtilsCore.eCurrentObj(((DevExpress.ExpressApp.ListView)sender).CurrentObject);
            AuditProject impZPPUBDBCWCX = ((ZPPUBDBCWCXContainer)curSelectDetailView.CurrentObject).SelDBDefine;
            if (impZPPUBDBCWCX == null || impZPPUBDBCWCX.Oid == System.Guid.Empty)
            {
                throw new Exception("必须先选择：财务查询项目");
            }
            if (!PermissionUtils.CanAccessProject(impZPPUBDBCWCX))
            {
                ZPUtilsCore.ZPShowErrMessage("你无查看此项目:" + impZPPUBDBCWCX.Name + "的权限！");
                return;
            }
            // The project Oid is read from the container's saveZPPUBDBCWCXOid, not from
            // SelDBDefine.
            GVar.SVar.CurrentZPPUBDBCWCXOid = ((ZPPUBDBCWCXContainer)curSelectDetailView.CurrentObject).saveZPPUBDBCWCXOid;
            GVar.SVar.CWXMName = ZPUtilsFile.delFileNovstr(impZPPUBDBCWCX.Name);
            GVar.SVar.QJFS = impZPPUBDBCWCX.QJFS;
            GVar.SVar.JTCZFS = impZPPUBDBCWCX.JTCZFS;

            AuditUtils.Set_AudInfo(orgZPAUDAccountBook, true);
            curSelectDetailView.Close();
        }
        /// <summary>
        /// 选择账套或拒绝账套
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void ZPPUBDBCWCXContainer_AcceptAction_Execute(System.Object sender, DevExpress.ExpressApp.Actions.SimpleActionExecuteEventArgs e)
        {
            // Unlike picking from the list, Accept also repeats the licence check and allows
            // confirming a project without any account book.
            ListView lvZPAUDAccountBook = null;
            foreach (ListPropertyEditor lpe in curSelectDetailView.GetItems<ListPropertyEditor>())
            {
                if (lpe.PropertyName == "ZPAUDAccountBooks")
                {
                    lvZPAUDAccountBook = lpe.ListView;
                    break;
                }
            }
            AuditProject impZPPUBDBCWCX = ((ZPPUBDBCWCXContainer)curSelectDetailView.CurrentObject).SelDBDefine;
            if (impZPPUBDBCWCX == null || impZPPUBDBCWCX.Oid == System.Guid.Empty)
            {
                throw new Exception("必须先选择：财务查询项目");
            }
            if (!PermissionUtils.CanAccessProject(impZPPUBDBCWCX))
            {
                ZPUtilsCore.ZPShowErrMessage("你无查看此项目:" + impZPPUBDBCWCX.Name + "的权限！");
                return;
            }
            if (!(ZpmainRemoteClient.XTVersion == EnumVersion.quararia || ZpmainRemoteClient.XTVersion == EnumVersion.csxj_quararia))
            {
                //账套使用到期
                if (ZPUtilsCore.ZPTestZCSQ() || ZPUtilsCore.ZPGetSubString(ZPUtilsSelfW.SysSQM, 19, 1) == "0")
                {
                    ZPUtilsCore.ShowErrMsg(ZPUtilsCore.ZPGetEnumXXX(EnumXXX.ZK004));
                    GVar.SVar.CurrentZPAUDAccountBookOid = System.Guid.Empty;
                    return;
                }
            }
            GVar.SVar.CWXMName = ZPUtilsFile.delFileNovstr(impZPPUBDBCWCX.Name);
            GVar.SVar.CurrentZPPUBDBCWCXOid = ((ZPPUBDBCWCXContainer)curSelectDetailView.CurrentObject).saveZPPUBDBCWCXOid;
            GVar.SVar.QJFS = impZPPUBDBCWCX.QJFS;
            GVar.SVar.JTCZFS = impZPPUBDBCWCX.JTCZFS;
            // kpzxwbook is true when nothing is selected or reading the selection throws. The
            // project is then kept without a book: the book globals are cleared and
            // Set_DBCWCXInfo(true) saves the project.
            Boolean kpzxwbook = false;
            try
            {
                kpzxwbook = ZPUtilsCore.SelectedObj(lvZPAUDAccountBook).Count == 0;
            }
            catch
            {
                kpzxwbook = true;
            }
            if (kpzxwbook)
            {
                GVar.SVar.CurrentZPAUDAccountBookOid = System.Guid.Empty;
                GVar.SVar.CWbookName = "";
                //重新选择数据库后，清楚原大类和名称相关码缓存，让重新生成，因为一的情况下，重新选择负数据库，不会清空
                ZpmainRemoteClient.FCWLJBZ = 0;
                ZpmainRemoteClient.XGCXLJBZ = 0;
                Set_DBCWCXInfo(true);
            }
            else
            {
                // Only the first selected account book is applied; any others are ignored.
                foreach (ZPAUDAccountBook impZPAUDAccountBook in ZPUtilsCore.SelectedObj(lvZPAUDAccountBook))
                {
                    AuditUtils.Set_AudInfo(impZPAUDAccountBook, true);
                    break;
                }
            }
        }
        #endregion
    }
}
