/*
 * Adds three toolbar actions to the nested team-members list view that open audit-program work for
 * the team's project. Each Execute handler first calls the shared
 * ZPPUBDBCWCX_ZPPUBCWCXDBLY_LVVC_SelXM_Pro. That check commits the parent detail view and reads
 * the team and its project into the two fields. When the global project or account book does not
 * match, it records the project as the user's last selection and reloads the account book. A
 * handler goes on only when GVar.SVar then points at this project with a non-empty account book:
 * it either calls the zpaud routine audSJCX_HQMYSJCX or opens the ZPPUBAUDSJCXMaster list,
 * filtered by project, account book and, for one action, creator.
 */
using System;

using DevExpress.ExpressApp;
using DevExpress.ExpressApp.Actions;
using DevExpress.Data.Filtering;
using DevExpress.Xpo;
using DevExpress.ExpressApp.SystemModule;
using DevExpress.ExpressApp.Templates;
using DevExpress.ExpressApp.Xpo;

namespace pellavel.Module.Public
{
    /// <summary>
    /// 授权项目与项目成员情况
    /// </summary>
    public class TeamAuditProgramController : NestedListViewControllerBase
    {
        /// <summary>
        /// Project of the team in the parent detail view; set by the shared pre-check and read by
        /// the handlers, so it only holds a current value after that check has run.
        /// </summary>
        private AuditProject impZPPUBDBCWCX;
        /// <summary>
        /// Team object taken from the parent detail view's current object during the pre-check.
        /// </summary>
        private AuditTeam curZPPUBCWCXTeam;
        private DevExpress.ExpressApp.Actions.SimpleAction ZPPUBDBCWCX_ZPPUBCWCXDBLY_LVVC_SelJK_SimpleAction;
        private DevExpress.ExpressApp.Actions.SimpleAction ZPPUBDBCWCX_ZPPUBCWCXDBLY_LVVC_SelXM_SimpleAction;
        /// <summary>
        /// Unlike the other two actions, which share the ZPToolPop10 category, this one sits in
        /// ZPTool5.
        /// </summary>
        private DevExpress.ExpressApp.Actions.SimpleAction ZPPUBDBCWCX_ZPPUBCWCXDBLY_LVVC_SelDQR_SimpleAction;
        /// <summary>
        /// Creates and registers the three actions, then limits the controller to list views with
        /// the single TargetViewId, so it activates only for that nested list.
        /// </summary>
        public TeamAuditProgramController()
        {
            //审计程序分工
            this.ZPPUBDBCWCX_ZPPUBCWCXDBLY_LVVC_SelJK_SimpleAction = new DevExpress.ExpressApp.Actions.SimpleAction(this.Container);
            this.ZPPUBDBCWCX_ZPPUBCWCXDBLY_LVVC_SelJK_SimpleAction.Caption = "生成全部审计程序分工";
            this.ZPPUBDBCWCX_ZPPUBCWCXDBLY_LVVC_SelJK_SimpleAction.Category = ActionCategory_Tools.ZPToolPop10.ToString();
            this.ZPPUBDBCWCX_ZPPUBCWCXDBLY_LVVC_SelJK_SimpleAction.Id = "ZPPUBDBCWCX_ZPPUBCWCXDBLY_LVVC_SelJK_SimpleAction";
            this.ZPPUBDBCWCX_ZPPUBCWCXDBLY_LVVC_SelJK_SimpleAction.ImageName = "连接4";
            this.ZPPUBDBCWCX_ZPPUBCWCXDBLY_LVVC_SelJK_SimpleAction.PaintStyle = ActionItemPaintStyle.CaptionAndImage;
            this.ZPPUBDBCWCX_ZPPUBCWCXDBLY_LVVC_SelJK_SimpleAction.Execute += new SimpleActionExecuteEventHandler(ZPPUBDBCWCX_ZPPUBCWCXDBLY_LVVC_SelJK_SimpleAction_Execute);
            RegisterActions(this.ZPPUBDBCWCX_ZPPUBCWCXDBLY_LVVC_SelJK_SimpleAction);

            this.ZPPUBDBCWCX_ZPPUBCWCXDBLY_LVVC_SelXM_SimpleAction = new DevExpress.ExpressApp.Actions.SimpleAction(this.Container);
            this.ZPPUBDBCWCX_ZPPUBCWCXDBLY_LVVC_SelXM_SimpleAction.Caption = "审计程序分配(全部人员)";
            this.ZPPUBDBCWCX_ZPPUBCWCXDBLY_LVVC_SelXM_SimpleAction.Category = ActionCategory_Tools.ZPToolPop10.ToString();
            this.ZPPUBDBCWCX_ZPPUBCWCXDBLY_LVVC_SelXM_SimpleAction.Id = "ZPPUBDBCWCX_ZPPUBCWCXDBLY_LVVC_SelXM_SimpleAction";
            this.ZPPUBDBCWCX_ZPPUBCWCXDBLY_LVVC_SelXM_SimpleAction.ImageName = "BO_User";
            this.ZPPUBDBCWCX_ZPPUBCWCXDBLY_LVVC_SelXM_SimpleAction.PaintStyle = ActionItemPaintStyle.CaptionAndImage;
            this.ZPPUBDBCWCX_ZPPUBCWCXDBLY_LVVC_SelXM_SimpleAction.Execute += new SimpleActionExecuteEventHandler(ZPPUBDBCWCX_ZPPUBCWCXDBLY_LVVC_SelXM_SimpleAction_Execute);
            RegisterActions(this.ZPPUBDBCWCX_ZPPUBCWCXDBLY_LVVC_SelXM_SimpleAction);

            //授权当前人的审计程序
            this.ZPPUBDBCWCX_ZPPUBCWCXDBLY_LVVC_SelDQR_SimpleAction = new DevExpress.ExpressApp.Actions.SimpleAction(this.Container);
            this.ZPPUBDBCWCX_ZPPUBCWCXDBLY_LVVC_SelDQR_SimpleAction.Caption = "计划实施审计程序";
            this.ZPPUBDBCWCX_ZPPUBCWCXDBLY_LVVC_SelDQR_SimpleAction.Category = ActionCategory_Tools.ZPTool5.ToString();
            this.ZPPUBDBCWCX_ZPPUBCWCXDBLY_LVVC_SelDQR_SimpleAction.Id = "ZPPUBDBCWCX_ZPPUBCWCXDBLY_LVVC_SelDQR_SimpleAction";
            this.ZPPUBDBCWCX_ZPPUBCWCXDBLY_LVVC_SelDQR_SimpleAction.ImageName = "BO_User";
            this.ZPPUBDBCWCX_ZPPUBCWCXDBLY_LVVC_SelDQR_SimpleAction.PaintStyle = ActionItemPaintStyle.CaptionAndImage;
            this.ZPPUBDBCWCX_ZPPUBCWCXDBLY_LVVC_SelDQR_SimpleAction.Execute += new SimpleActionExecuteEventHandler(ZPPUBDBCWCX_ZPPUBCWCXDBLY_LVVC_SelDQR_SimpleAction_Execute);
            RegisterActions(this.ZPPUBDBCWCX_ZPPUBCWCXDBLY_LVVC_SelDQR_SimpleAction);


            this.TargetViewType = ViewType.ListView;
            this.TypeOfView = typeof(DevExpress.ExpressApp.ListView);
            this.TargetViewId = "ZPPUBCWCXTeam_ZPPUBCWCXTeamThrees_ListView";
        }

        protected override void OnActivated()
        {
            base.OnActivated();
            // YYBZ is true only when the view is not a query view and the system version is PS or
            // PR; for example, a PS install opening a query view gets false, and all three actions
            // are hidden through the same "ZPEnaled" key.
            Boolean YYBZ = !ZPUtilsCore.Test_QueryView(this.View) && (ZpmainRemoteClient.SysVersionJC == EnumVersionJC.PS || ZpmainRemoteClient.SysVersionJC == EnumVersionJC.PR);
            this.ZPPUBDBCWCX_ZPPUBCWCXDBLY_LVVC_SelJK_SimpleAction.Active.SetItemValue("ZPEnaled", YYBZ);
            this.ZPPUBDBCWCX_ZPPUBCWCXDBLY_LVVC_SelXM_SimpleAction.Active.SetItemValue("ZPEnaled", YYBZ);
            this.ZPPUBDBCWCX_ZPPUBCWCXDBLY_LVVC_SelDQR_SimpleAction.Active.SetItemValue("ZPEnaled", YYBZ);
        }

        #region 审计程序分配_Action
        private bool ZPPUBDBCWCX_ZPPUBCWCXDBLY_LVVC_SelXM_Pro()
        {
            //先强制提交
            this.CurParentDetailView.ObjectSpace.CommitChanges();
            this.curZPPUBCWCXTeam = (AuditTeam)ZPUtilsCore.CurrentObj(this.CurParentDetailView);
            this.impZPPUBDBCWCX = this.curZPPUBCWCXTeam.ZPPUBDBCWCX;
            // The reload runs when the global project differs from this team's project or when no
            // account book is selected; otherwise the current global state is kept.
            if (GVar.SVar.CurrentZPPUBDBCWCXOid != this.impZPPUBDBCWCX.Oid || GVar.SVar.CurrentZPAUDAccountBookOid == Guid.Empty)
            {
                //记录用户最后选择的项目
                DevExpress.ExpressApp.IObjectSpace objectSpace = ZpmainRemoteClient.ZPApplication.CreateObjectSpace();
                ZPPUBParaUser impZPPUBParaUser = ZPUtilsCore.Get_ZPPUBParaUser(((XPObjectSpace)objectSpace).Session);
                impZPPUBParaUser.LastCZMode = EnumXAFLastCZMode.SelectedXM;
                // LastCZMode SelectedXM with a non-empty LastSelOid is what
                // ZPUtilsSelZT.ZPPUBDBCWCXContainer_Sel reads later to preselect this project.
                impZPPUBParaUser.LastSelOid = this.impZPPUBDBCWCX.Oid.ToString();
                objectSpace.CommitChanges();
                //先执行查询账套
                if (View.Id.EndsWith("_CWJK"))
                {
                    ZPUtilsFun.RunFunAll("298f16b6-1b19-495f-a4b5-607e5c90574a");//Sel_Last_ZPPUBDBCWCX_Book
                }
                else
                {
                    AuditUtils.Get_Last_DBCWCX(null, false);
                }
            }
            // Checked again after any reload: the result is true only if the global project now
            // equals this team's project and an account book is set. If the reload leaves
            // CurrentZPAUDAccountBookOid at Guid.Empty, the caller returns without doing anything.
            if (!(GVar.SVar.CurrentZPPUBDBCWCXOid == this.impZPPUBDBCWCX.Oid && GVar.SVar.CurrentZPAUDAccountBookOid != Guid.Empty))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 审计程序分工
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ZPPUBDBCWCX_ZPPUBCWCXDBLY_LVVC_SelJK_SimpleAction_Execute(System.Object sender, DevExpress.ExpressApp.Actions.SimpleActionExecuteEventArgs e)
        {
            // Every action depends on this pre-check, so each of them can also rewrite the user's
            // last selection.
            if (!this.ZPPUBDBCWCX_ZPPUBCWCXDBLY_LVVC_SelXM_Pro())
            {
                return;
            }
            // Passes the project and Guid.Empty to the zpaud routine audSJCX_HQMYSJCX.
            ZPUtilsFun.ZP_GetObject(EnumDll.zpaud, "audSJCX_HQMYSJCX", this.impZPPUBDBCWCX, Guid.Empty);//audSJCX_HQMYSJCX
        }


        /// <summary>
        /// 授权人员审计程序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ZPPUBDBCWCX_ZPPUBCWCXDBLY_LVVC_SelXM_SimpleAction_Execute(System.Object sender, DevExpress.ExpressApp.Actions.SimpleActionExecuteEventArgs e)
        {
            if (!this.ZPPUBDBCWCX_ZPPUBCWCXDBLY_LVVC_SelXM_Pro())
            {
                return;
            }
            // Criteria string that matches the project Oid and the current global account book
            // Oid, both quoted as text.
            String sbatch_children_soid = String.Format("ZPPUBDBCWCX='{0}' && ZPAUDAccountBookOid='{1}' ", this.impZPPUBDBCWCX.Oid, GVar.SVar.CurrentZPAUDAccountBookOid);
            // Shows the ZPPUBAUDSJCXMaster list view with that filter; the class type is resolved
            // through ZPUtilsEnum.
            XafUtils.ShowListObject(null, ZPUtilsEnum.ZPGetClassType_Add(EnumClass.ZPPUBAUDSJCXMaster), "ZPPUBAUDSJCXMaster_ListView", sbatch_children_soid, false, true);
        }
        /// <summary>
        /// 授权人员审计程序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ZPPUBDBCWCX_ZPPUBCWCXDBLY_LVVC_SelDQR_SimpleAction_Execute(System.Object sender, DevExpress.ExpressApp.Actions.SimpleActionExecuteEventArgs e)
        {
            // Uses the same pre-check as the other two actions.
            if (!this.ZPPUBDBCWCX_ZPPUBCWCXDBLY_LVVC_SelXM_Pro())
            {
                return;
            }
            // Same filter as the all-members list, narrowed to records whose creator is the
            // current user.
            String sbatch_children_soid = String.Format("ZPPUBDBCWCX='{0}' && ZPAUDAccountBookOid='{1}' && CreateUser.Oid='{2}' ", this.impZPPUBDBCWCX.Oid, GVar.SVar.CurrentZPAUDAccountBookOid, SecuritySystem.CurrentUserId);
            XafUtils.ShowListObject(null, ZPUtilsEnum.ZPGetClassType_Add(EnumClass.ZPPUBAUDSJCXMaster), "ZPPUBAUDSJCXMaster_ListView", sbatch_children_soid, false, true);
        }
        #endregion
    }
}
