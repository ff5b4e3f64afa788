/*
 * Adds toolbar actions to the detail view of ZPAUDAccountBook records. OnActivated shows or hides
 * each action under the shared "ZPEnaled" key, based on the view Id and on
 * ZPUtilsCore.Test_QueryView. Most handlers first read the current record from the View and stop
 * quietly when ZPUtilsCore.ZPTestObjNull reports it missing. They then either rewrite and save its
 * audit period, open its template group, or pass its Oid, years or EntityCompany on to ZPUtilsFun
 * routines.
 */
using System;
using System.ComponentModel;
using DevExpress.Xpo;
using DevExpress.ExpressApp;
using DevExpress.Data.Filtering;
using DevExpress.Persistent.Base;
using zhHZmdb;
using DevExpress.ExpressApp.Actions;
using zhHZsdk;
using DevExpress.Xpo.DB;
using DevExpress.ExpressApp.Editors;
using DevExpress.ExpressApp.Model;
using DevExpress.ExpressApp.Templates;
using DevExpress.ExpressApp.ConditionalAppearance;
using DevExpress.ExpressApp.SystemModule;
using pellavel.Module.audMB;
using pellavel.Module.share;

namespace pellavel.Module.Public
{
    public class ZPAUDAccountBook_DVVC : DevExpress.ExpressApp.ViewController
    {
        AppEnumViewSSMK curViewSSMK ;
        private System.ComponentModel.IContainer components;
        private SimpleAction ZPAUDAccountBook_DVVC_SZQJ_SimpleAction;
        private SimpleAction ZPAUDAccountBook_DVVC_DGMB_SimpleAction;
        private SimpleAction ZPAUDAccountBook_DVVC_PZH_SimpleAction;
        private SimpleAction ZPAUDAccountBook_DVVC_SZY_SimpleAction;
        private SingleChoiceAction ZPAUDAccountBook_DVVC_YWCJ_singleChoiceAction;
        /// <summary>
        /// The controller attaches only to detail views of ZPAUDAccountBook, so View.CurrentObject
        /// can be cast to that type.
        /// </summary>
        public ZPAUDAccountBook_DVVC()
        {
            InitializeComponent();
            this.RegisterActions(components);
            this.TargetViewType = ViewType.DetailView;
             
            this.TargetObjectType = typeof(pellavel.Module.Public.ZPAUDAccountBook);
        }
        protected override void OnActivated()
        {
            base.OnActivated();

            // The period action needs two things: the view must not be a query view, and its Id
            // must end with "ZTCSSZ".
            ZPAUDAccountBook_DVVC_SZQJ_SimpleAction.Active.SetItemValue("ZPEnaled", !ZPUtilsCore.Test_QueryView(this.View) && this.View.Id.EndsWith("ZTCSSZ"));
            curViewSSMK = ((IModelObjectView)this.View.Model).GetValue<AppEnumViewSSMK>("CViewSSMK");

            // OnActivated always switches the collection action off, so it stays hidden until
            // something else sets this key back to true.
            ZPAUDAccountBook_DVVC_YWCJ_singleChoiceAction.Active.SetItemValue("ZPEnaled", false); 
            bool bb = this.View.Id.EndsWith("ZTCSSZ");
            ZPAUDAccountBook_DVVC_PZH_SimpleAction.Active.SetItemValue("ZPEnaled", bb); 
            ZPAUDAccountBook_DVVC_DGMB_SimpleAction.Active.SetItemValue("ZPEnaled", bb);  
        }
        protected override void OnDeactivated()
        {
            // The audit info is refreshed before the base call, while the controller still has its
            // View.
            AuditUtils.Refresh_AudInfo();
            base.OnDeactivated();
        } 
        /// <summary>
        /// Runs for the SZQJ action. It sets the audit period to start on day 1 of the record's
        /// creation month and year, and to end on its current month and year.
        /// </summary>
        private void ZPAUDAccountBook_DetailViewVC_DG_SimpleAction_Execute(object sender, DevExpress.ExpressApp.Actions.SimpleActionExecuteEventArgs e)
        {
            ZPAUDAccountBook zu = (ZPAUDAccountBook)ZPUtilsCore.CurrentObj(View);
            if (ZPUtilsCore.ZPTestObjNull(zu))
            {
                return;
            }

            zu.AuditBeginYear = zu.CreateYear;
            zu.AuditEndYear = zu.CurYear;
            zu.AuditBeginDay = 1;
            zu.AuditBeginMonth = zu.CreateMonth;
            zu.AuditEndMonth = zu.CurMonth;
            // The end day is the last day of the end month. For example, month 4 gives 30, and
            // February gives 28 or 29 depending on AuditEndYear. DaysInMonth throws when the month
            // is outside 1 to 12.
            zu.AuditEndDay = (UInt16)DateTime.DaysInMonth(zu.AuditEndYear, zu.AuditEndMonth);
            // The changes are committed right away, so the new period is saved without the user
            // pressing Save.
            View.ObjectSpace.CommitChanges();
            ZPUtilsCore.ShowSuccMsg();
        }
        private void ZPAUDAccountBook_DVVC_DGMB_SimpleAction_Execute(object sender, SimpleActionExecuteEventArgs e)
        {
            ZPAUDAccountBook zu = (ZPAUDAccountBook)ZPUtilsCore.CurrentObj(View);
            if (ZPUtilsCore.ZPTestObjNull(zu))
            {
                return;
            }
            // A missing group, or one whose Oid is Guid.Empty, leaves nothing to open, so the
            // action does nothing.
            if (AuditUtils.Get_ZPPUBMBGroup(zu) == null || AuditUtils.Get_ZPPUBMBGroup(zu).Oid == Guid.Empty)
            {
                return ;
            }
            XafUtils.ShowObject(AuditUtils.Get_ZPPUBMBGroup(zu), EnumXAFWin.DetailObjects );

        }
        private void ZPAUDAccountBook_DVVC_SZY_SimpleAction_Execute(object sender, SimpleActionExecuteEventArgs e)
        {
            ZPAUDAccountBook zu = (ZPAUDAccountBook)ZPUtilsCore.CurrentObj(View);
            if (ZPUtilsCore.ZPTestObjNull(zu))
            {
                return;
            }
            // The record's Oid is passed as a string, together with the audit year range.
            ZPUtilsFun.ZP_GetObject(EnumDll.audZT, "XMJE_MakePro", zu.Oid.ToString(), zu.AuditBeginYear, zu.AuditEndYear);
            
            return;
        }
        private void ZPAUDAccountBook_DVVC_PZH_SimpleAction_Execute(object sender, SimpleActionExecuteEventArgs e)
        {
            ZPUtilsFun.RunFunAll("d2098acd-59fc-422b-9e4a-a9242e11a255");
        }
        private void ZPAUDAccountBook_DVVC_YWCJ_singleChoiceAction_Execute(object sender, SingleChoiceActionExecuteEventArgs e)
        {
            // The Data of the chosen item picks the route: "0" is the local-tool item and "1" is
            // the server-tool item.
            object xx = e.SelectedChoiceActionItem.Data;
            if (xx == null)
            {
                return;
            }
            String yy = xx.ToString();
            ZPAUDAccountBook zu = (ZPAUDAccountBook)ZPUtilsCore.CurrentObj(View);
            // Collection needs the company the account set belongs to. An empty Guid stops it with
            // an error message.
            if (zu.EntityCompany == Guid.Empty)
            {
                ZPUtilsCore.ZPShowErrMessage("必须先设置账套“所属被审计单位”");
                return;
            }
            // obj starts as false and is passed by ref, so the success message appears only if the
            // callee sets it to true.
            Object obj = false;
            if (yy == "0")
            {
                ZPUtilsFun.ZP_GetObject(EnumDll.sys, "YWSJ_CJ", null,false, zu.EntityCompany, ref obj);
            }
            else
            {
                // The server route is refused when ZPUtilsCore.Test_ISLcoal reports a local
                // install.
                if(ZPUtilsCore.Test_ISLcoal() )
                {
                  ZPUtilsCore.ZPShowErrMessage ("只能是网络版才能执行！");
                  return; 
                }
                ZPUtilsFun.ZP_GetObject(EnumDll.sys, "YWSJ_CJ", null,true, zu.EntityCompany, ref obj);
            }

            if ((bool)obj)
            {
                ZPUtilsCore.ShowSuccMsg();
            }
           
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Builds the five actions in the components container. Note that the SZQJ action is wired
        /// to the DetailViewVC_DG handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            ChoiceActionItem localItem = new ChoiceActionItem();
            ChoiceActionItem serverItem = new ChoiceActionItem();
            this.ZPAUDAccountBook_DVVC_SZQJ_SimpleAction = new SimpleAction(this.components);
            this.ZPAUDAccountBook_DVVC_PZH_SimpleAction = new SimpleAction(this.components);
            this.ZPAUDAccountBook_DVVC_DGMB_SimpleAction = new SimpleAction(this.components);
            this.ZPAUDAccountBook_DVVC_SZY_SimpleAction = new SimpleAction(this.components);
            this.ZPAUDAccountBook_DVVC_YWCJ_singleChoiceAction = new SingleChoiceAction(this.components);
            this.ZPAUDAccountBook_DVVC_YWCJ_singleChoiceAction.ShowItemsOnClick = true;
            // 
            // ZPAUDAccountBook_DVVC_SZQJ_SimpleAction
            // 
            this.ZPAUDAccountBook_DVVC_SZQJ_SimpleAction.Caption = "设置为凭证制单期间";
            this.ZPAUDAccountBook_DVVC_SZQJ_SimpleAction.Category = "ZPTool5";
            this.ZPAUDAccountBook_DVVC_SZQJ_SimpleAction.ConfirmationMessage = null;
            this.ZPAUDAccountBook_DVVC_SZQJ_SimpleAction.Id = "ZPAUDAccountBook_DVVC_SZQJ_SimpleAction";
            this.ZPAUDAccountBook_DVVC_SZQJ_SimpleAction.ImageName = "1";
            this.ZPAUDAccountBook_DVVC_SZQJ_SimpleAction.PaintStyle = ActionItemPaintStyle.CaptionAndImage;
            this.ZPAUDAccountBook_DVVC_SZQJ_SimpleAction.Shortcut = null;
            this.ZPAUDAccountBook_DVVC_SZQJ_SimpleAction.Tag = null;
            this.ZPAUDAccountBook_DVVC_SZQJ_SimpleAction.TargetObjectsCriteria = null;
            this.ZPAUDAccountBook_DVVC_SZQJ_SimpleAction.TargetViewId = "";
            this.ZPAUDAccountBook_DVVC_SZQJ_SimpleAction.ToolTip = "设置查账期间为凭证制单期间";
            this.ZPAUDAccountBook_DVVC_SZQJ_SimpleAction.TypeOfView = null;
            this.ZPAUDAccountBook_DVVC_SZQJ_SimpleAction.Execute += new SimpleActionExecuteEventHandler(this.ZPAUDAccountBook_DetailViewVC_DG_SimpleAction_Execute);
            // 
            // ZPAUDAccountBook_DVVC_PZH_SimpleAction
            // 
            this.ZPAUDAccountBook_DVVC_PZH_SimpleAction.Caption = "凭证号设置参考";
            this.ZPAUDAccountBook_DVVC_PZH_SimpleAction.Category = "ZPTool5";
            this.ZPAUDAccountBook_DVVC_PZH_SimpleAction.ConfirmationMessage = null;
            this.ZPAUDAccountBook_DVVC_PZH_SimpleAction.Id = "ZPAUDAccountBook_DVVC_PZH_SimpleAction";
            this.ZPAUDAccountBook_DVVC_PZH_SimpleAction.ImageName = "2";
            this.ZPAUDAccountBook_DVVC_PZH_SimpleAction.PaintStyle = ActionItemPaintStyle.CaptionAndImage;
            this.ZPAUDAccountBook_DVVC_PZH_SimpleAction.Shortcut = null;
            this.ZPAUDAccountBook_DVVC_PZH_SimpleAction.Tag = null;
            this.ZPAUDAccountBook_DVVC_PZH_SimpleAction.TargetObjectsCriteria = null;
            this.ZPAUDAccountBook_DVVC_PZH_SimpleAction.TargetViewId = "";
            this.ZPAUDAccountBook_DVVC_PZH_SimpleAction.ToolTip = null;
            this.ZPAUDAccountBook_DVVC_PZH_SimpleAction.TypeOfView = null;
            this.ZPAUDAccountBook_DVVC_PZH_SimpleAction.Execute += new SimpleActionExecuteEventHandler(this.ZPAUDAccountBook_DVVC_PZH_SimpleAction_Execute);
            // 
            // ZPAUDAccountBook_DVVC_DGMB_SimpleAction
            // 
            this.ZPAUDAccountBook_DVVC_DGMB_SimpleAction.Caption = "工作模版组合设置";
            this.ZPAUDAccountBook_DVVC_DGMB_SimpleAction.Category = "ZPTool5";
            this.ZPAUDAccountBook_DVVC_DGMB_SimpleAction.ConfirmationMessage = null;
            this.ZPAUDAccountBook_DVVC_DGMB_SimpleAction.Id = "ZPAUDAccountBook_DVVC_DGMB_SimpleAction";
            this.ZPAUDAccountBook_DVVC_DGMB_SimpleAction.ImageName = "3";
            this.ZPAUDAccountBook_DVVC_DGMB_SimpleAction.PaintStyle = ActionItemPaintStyle.CaptionAndImage;
            this.ZPAUDAccountBook_DVVC_DGMB_SimpleAction.Shortcut = null;
            this.ZPAUDAccountBook_DVVC_DGMB_SimpleAction.Tag = null;
            this.ZPAUDAccountBook_DVVC_DGMB_SimpleAction.TargetObjectsCriteria = null;
            this.ZPAUDAccountBook_DVVC_DGMB_SimpleAction.TargetViewId = "";
            this.ZPAUDAccountBook_DVVC_DGMB_SimpleAction.ToolTip = null;
            this.ZPAUDAccountBook_DVVC_DGMB_SimpleAction.TypeOfView = null;
            this.ZPAUDAccountBook_DVVC_DGMB_SimpleAction.Execute += new SimpleActionExecuteEventHandler(this.ZPAUDAccountBook_DVVC_DGMB_SimpleAction_Execute);
            // 
            // ZPAUDAccountBook_DVVC_SZY_SimpleAction
            // 
            this.ZPAUDAccountBook_DVVC_SZY_SimpleAction.Caption = "生成:项目收支余";
            this.ZPAUDAccountBook_DVVC_SZY_SimpleAction.Category = "ZPTool5";
            this.ZPAUDAccountBook_DVVC_SZY_SimpleAction.ConfirmationMessage = null;
            this.ZPAUDAccountBook_DVVC_SZY_SimpleAction.Id = "ZPAUDAccountBook_DVVC_SZY_SimpleAction";
            this.ZPAUDAccountBook_DVVC_SZY_SimpleAction.ImageName = "4";
            this.ZPAUDAccountBook_DVVC_SZY_SimpleAction.PaintStyle = ActionItemPaintStyle.CaptionAndImage;
            this.ZPAUDAccountBook_DVVC_SZY_SimpleAction.Shortcut = null;
            this.ZPAUDAccountBook_DVVC_SZY_SimpleAction.Tag = null;
            this.ZPAUDAccountBook_DVVC_SZY_SimpleAction.TargetObjectsCriteria = null;
            this.ZPAUDAccountBook_DVVC_SZY_SimpleAction.TargetViewId = "";
            this.ZPAUDAccountBook_DVVC_SZY_SimpleAction.ToolTip = null;
            this.ZPAUDAccountBook_DVVC_SZY_SimpleAction.TypeOfView = null;
            this.ZPAUDAccountBook_DVVC_SZY_SimpleAction.Execute += new SimpleActionExecuteEventHandler(this.ZPAUDAccountBook_DVVC_SZY_SimpleAction_Execute);
            // 
            // ZPAUDAccountBook_DVVC_YWCJ_singleChoiceAction
            // 
            this.ZPAUDAccountBook_DVVC_YWCJ_singleChoiceAction.Caption = "业务数据采集";
            this.ZPAUDAccountBook_DVVC_YWCJ_singleChoiceAction.Category = "ZPTool6";
            this.ZPAUDAccountBook_DVVC_YWCJ_singleChoiceAction.ConfirmationMessage = null;
            this.ZPAUDAccountBook_DVVC_YWCJ_singleChoiceAction.Id = "ZPAUDAccountBook_DVVC_YWCJ_singleChoiceAction";
            this.ZPAUDAccountBook_DVVC_YWCJ_singleChoiceAction.ImageName = "下载";
            localItem.Caption = "业务数据采集(执行本机采集工具)";
            localItem.Data = "0";
            localItem.ImageName = null;
            localItem.Shortcut = null;
            localItem.ToolTip = null;
            serverItem.BeginGroup = true;
            serverItem.Caption = "业务数据采集(执行服务器采集工具)";
            serverItem.Data = "1";
            serverItem.ImageName = null;
            serverItem.Shortcut = null;
            serverItem.ToolTip = null;
            this.ZPAUDAccountBook_DVVC_YWCJ_singleChoiceAction.Items.Add(localItem);
            this.ZPAUDAccountBook_DVVC_YWCJ_singleChoiceAction.Items.Add(serverItem);
            this.ZPAUDAccountBook_DVVC_YWCJ_singleChoiceAction.ItemType = SingleChoiceActionItemType.ItemIsOperation;
            this.ZPAUDAccountBook_DVVC_YWCJ_singleChoiceAction.PaintStyle = ActionItemPaintStyle.CaptionAndImage;
            this.ZPAUDAccountBook_DVVC_YWCJ_singleChoiceAction.Shortcut = null;
            this.ZPAUDAccountBook_DVVC_YWCJ_singleChoiceAction.Tag = null;
            this.ZPAUDAccountBook_DVVC_YWCJ_singleChoiceAction.TargetObjectsCriteria = null;
            this.ZPAUDAccountBook_DVVC_YWCJ_singleChoiceAction.TargetViewId = null;
            this.ZPAUDAccountBook_DVVC_YWCJ_singleChoiceAction.ToolTip = null;
            this.ZPAUDAccountBook_DVVC_YWCJ_singleChoiceAction.TypeOfView = null;
            this.ZPAUDAccountBook_DVVC_YWCJ_singleChoiceAction.Execute += new SingleChoiceActionExecuteEventHandler(this.ZPAUDAccountBook_DVVC_YWCJ_singleChoiceAction_Execute);
        }
    }
}
