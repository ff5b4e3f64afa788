/*
 * Adds two toolbar actions to the XAF detail view whose id is
 * "ZPPUBAUDZJBB_SearchClass_DetailView_YS". OnActivated shows both actions only in that kind of
 * view. Both handlers first pass the same permission check. The first saves pending edits, reruns
 * the recalculation for the current search object and reloads it. The second needs a report
 * template in the account book's template group, builds a name from the template name and the
 * period, and passes it to a method that the GZDG client module resolves by name.
 */
using System;
using System.ComponentModel;
using DevExpress.Data.Filtering;
using DevExpress.Xpo;
using DevExpress.ExpressApp;
using DevExpress.ExpressApp.Actions;
using DevExpress.ExpressApp.SystemModule;
using DevExpress.ExpressApp.Xpo;
using DevExpress.Persistent.Base;
using pellavel.Module.Public;
namespace pellavel.Module.pub
{
    public  class ZPPUBAUDZJBB_SearchClass_YS_DVVC : ViewController
    {
        IContainer components;
        SimpleAction ZPPUBAUDZJBB_SearchClass_YS_DVVC_RQTZ_SimpleAction;
        SimpleAction ZPPUBAUDZJBB_SearchClass_YS_DVVC_ZSBB_SimpleAction;
        public ZPPUBAUDZJBB_SearchClass_YS_DVVC()
        {
            // InitializeComponent must run first so the container already holds both actions when
            // RegisterActions reads it.
            this.InitializeComponent();
            this.RegisterActions(components);
            TargetViewId = "ZPPUBAUDZJBB_SearchClass_DetailView_YS";

        }
        protected override void OnActivated()
        {
            base.OnActivated();
            // vb is true only for a view that is not a query view and whose id ends in "_YS". Both
            // actions share the "ZPEnaled" key, so one false value hides them together.
            bool vb = !ZPUtilsCore.Test_QueryView(View) && View.Id.EndsWith("_YS");
        
            ZPPUBAUDZJBB_SearchClass_YS_DVVC_RQTZ_SimpleAction.Active.SetItemValue("ZPEnaled", vb);
            ZPPUBAUDZJBB_SearchClass_YS_DVVC_ZSBB_SimpleAction.Active.SetItemValue("ZPEnaled", vb);
        }
        private void ZPPUBAUDZJBB_SearchClass_DVVC_SelQJ_SimpleAction_Execute(object sender, SimpleActionExecuteEventArgs e)
        {
             // If the check with argument 5 fails, the handler shows the permission error and
             // returns before anything is saved.
             if (!ZPUtilsOther.GetSvrCore1_FunRand(5))  
            {
                ZPUtilsCore.ZPShowErrMessage(ZPUtilsCore.ZPGetEnumXXX(EnumXXX.InsufficientPermission));
                return;
            }
            // Committing first lets the recalculation see the user's unsaved edits, and the
            // refresh afterwards reloads the values it changed.
            View.ObjectSpace.CommitChanges();
            ZPPUBAUDZJBB_SearchClass vObj = (ZPPUBAUDZJBB_SearchClass)ZPUtilsCore.CurrentObj(View);
            bool vISSBNCQM = ZpmainRemoteClient.sys_ZPPUBSignClass.ISSBNCQM;
            ZPUtilsaudBBCal.ZJBB_DoRecal(EnumYSMode.仅确认期初修改, vObj, vISSBNCQM, false);
            View.ObjectSpace.Refresh();
        }

        private void ZPPUBAUDZJBB_SearchClass_DVVC_ZSBB_SimpleAction_Execute_1(object sender, SimpleActionExecuteEventArgs e)
        {
            if (!ZPUtilsOther.GetSvrCore1_FunRand(5))
            {
                ZPUtilsCore.ZPShowErrMessage(ZPUtilsCore.ZPGetEnumXXX(EnumXXX.InsufficientPermission));
                return;
            }
            // The account book is looked up with a null Session.
            ZPPUBMBGroup vZPPUBMBGroup = AuditUtils.Get_ZPPUBMBGroup(AuditUtils.Get_ZPAUDAccountBook((Session)null));
            // An empty Guid means no report template has been chosen, so the handler stops with a
            // message.
            if (vZPPUBMBGroup.ZPPUBGZDGTPLItemBB == Guid.Empty )
            {
                ZPUtilsCore.ZPShowErrMessage("请先执行【工作模版组合】，选择“对应报表模版”");
                return;
            }
            ZPPUBAUDZJBB_SearchClass vObj = (ZPPUBAUDZJBB_SearchClass)ZPUtilsCore.CurrentObj(View);
            string vStr = vZPPUBMBGroup.ZPPUBGZDGTPLItemBBName;
            // The workpaper name is the template name plus a period suffix: the whole account-book
            // span for Range, only the end year and month for Month, and nothing for any other
            // mode.
            if (vObj.KJQJMode == AuditCutoffMode.Range)
            {
                vStr += ZPUtilsDate.ZPYearMonthStr(GVar.SVar.ZPAUDAccountBeginYear, GVar.SVar.ZPAUDAccountBeginMonth,
                    GVar.SVar.ZPAUDAccountEndYear, GVar.SVar.ZPAUDAccountEndMonth);
            }
            else if (vObj.KJQJMode == AuditCutoffMode.Month)
            {
                vStr += ZPUtilsDate.ZPYearMonthStr(vObj.End_Year, vObj.End_Month);
            }
            // The template Oid goes as a string, together with the period mode, the end year and
            // month, and the built name.
            ZPUtilsFun.ZP_GetObjectM(EnumDll.Module_Client_GZDG, "MakeGZDGOidDGMC", vZPPUBMBGroup.ZPPUBGZDGTPLItemBB.ToString(), vObj.KJQJMode,
                vObj.End_Year, vObj.End_Month, EnumXAFWin.Win, true, false,
                vStr);
            // The success message is shown only under the ZP40_WS variant; other variants finish
            // silently.
            if (ZpmainRemoteClient.XAFVer == EnumXAF.ZP40_WS)
            {
                ZPUtilsCore.ShowSuccMsg("操作成功！在底稿窗口能够看到结果");
            }
            
        }

        /// <summary>
        /// Disposing the container also releases the actions that were created with it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The actions have an empty TargetViewId, so the controller's own view filters decide
        /// where they appear.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ZPPUBAUDZJBB_SearchClass_YS_DVVC_RQTZ_SimpleAction = new DevExpress.ExpressApp.Actions.SimpleAction(this.components);
            this.ZPPUBAUDZJBB_SearchClass_YS_DVVC_ZSBB_SimpleAction = new DevExpress.ExpressApp.Actions.SimpleAction(this.components);
            // 
            // ZPPUBAUDZJBB_SearchClass_YS_DVVC_RQTZ_SimpleAction
            // 
            this.ZPPUBAUDZJBB_SearchClass_YS_DVVC_RQTZ_SimpleAction.Caption = "重取调整数";
            this.ZPPUBAUDZJBB_SearchClass_YS_DVVC_RQTZ_SimpleAction.Category = "ZPTool3";
            this.ZPPUBAUDZJBB_SearchClass_YS_DVVC_RQTZ_SimpleAction.ConfirmationMessage = null;
            this.ZPPUBAUDZJBB_SearchClass_YS_DVVC_RQTZ_SimpleAction.Id = "ZPPUBAUDZJBB_SearchClass_YS_DVVC_YS_RQTZ_SimpleAction";
            this.ZPPUBAUDZJBB_SearchClass_YS_DVVC_RQTZ_SimpleAction.ImageName = "获取";
            this.ZPPUBAUDZJBB_SearchClass_YS_DVVC_RQTZ_SimpleAction.PaintStyle = DevExpress.ExpressApp.Templates.ActionItemPaintStyle.Image;
            this.ZPPUBAUDZJBB_SearchClass_YS_DVVC_RQTZ_SimpleAction.Shortcut = null;
            this.ZPPUBAUDZJBB_SearchClass_YS_DVVC_RQTZ_SimpleAction.Tag = null;
            this.ZPPUBAUDZJBB_SearchClass_YS_DVVC_RQTZ_SimpleAction.TargetObjectsCriteria = null;
            this.ZPPUBAUDZJBB_SearchClass_YS_DVVC_RQTZ_SimpleAction.TargetViewId = "";
            this.ZPPUBAUDZJBB_SearchClass_YS_DVVC_RQTZ_SimpleAction.ToolTip = null;
            this.ZPPUBAUDZJBB_SearchClass_YS_DVVC_RQTZ_SimpleAction.TypeOfView = typeof(DevExpress.ExpressApp.View);
            this.ZPPUBAUDZJBB_SearchClass_YS_DVVC_RQTZ_SimpleAction.Execute += new DevExpress.ExpressApp.Actions.SimpleActionExecuteEventHandler(this.ZPPUBAUDZJBB_SearchClass_DVVC_SelQJ_SimpleAction_Execute);

            //
            //ZPPUBAUDZJBB_SearchClass_YS_DVVC_ZSBB_SimpleAction
            //
            this.ZPPUBAUDZJBB_SearchClass_YS_DVVC_ZSBB_SimpleAction.Caption = "生成正式报表";
            this.ZPPUBAUDZJBB_SearchClass_YS_DVVC_ZSBB_SimpleAction.Category = "ZPTool5";
            this.ZPPUBAUDZJBB_SearchClass_YS_DVVC_ZSBB_SimpleAction.ConfirmationMessage = null;
            this.ZPPUBAUDZJBB_SearchClass_YS_DVVC_ZSBB_SimpleAction.Id = "ZPPUBAUDZJBB_SearchClass_YS_DVVC_ZSBB_SimpleAction";
            this.ZPPUBAUDZJBB_SearchClass_YS_DVVC_ZSBB_SimpleAction.ImageName = "excel2";
            this.ZPPUBAUDZJBB_SearchClass_YS_DVVC_ZSBB_SimpleAction.PaintStyle = DevExpress.ExpressApp.Templates.ActionItemPaintStyle.Image;
            this.ZPPUBAUDZJBB_SearchClass_YS_DVVC_ZSBB_SimpleAction.Shortcut = null;
            this.ZPPUBAUDZJBB_SearchClass_YS_DVVC_ZSBB_SimpleAction.Tag = null;
            this.ZPPUBAUDZJBB_SearchClass_YS_DVVC_ZSBB_SimpleAction.TargetObjectsCriteria = null;
            this.ZPPUBAUDZJBB_SearchClass_YS_DVVC_ZSBB_SimpleAction.TargetViewId = "";
            this.ZPPUBAUDZJBB_SearchClass_YS_DVVC_ZSBB_SimpleAction.ToolTip = null;
            this.ZPPUBAUDZJBB_SearchClass_YS_DVVC_ZSBB_SimpleAction.TypeOfView = typeof(DevExpress.ExpressApp.View);
            this.ZPPUBAUDZJBB_SearchClass_YS_DVVC_ZSBB_SimpleAction.Execute += new DevExpress.ExpressApp.Actions.SimpleActionExecuteEventHandler(this.ZPPUBAUDZJBB_SearchClass_DVVC_ZSBB_SimpleAction_Execute_1);

            this.TargetViewType = DevExpress.ExpressApp.ViewType.DetailView;
            this.TypeOfView = typeof(DevExpress.ExpressApp.DetailView);

        }
    }
}
