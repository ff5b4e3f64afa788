namespace pellavel.Module.pub
{
    partial class ZPAUDAccountYearVC
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ZPAUDAccountYearVC_simpleAction = new DevExpress.ExpressApp.Actions.SimpleAction(this.components);
            this.ZPAUDAccountYearVC_JY_simpleAction = new DevExpress.ExpressApp.Actions.SimpleAction(this.components);
            this.ZPAUDAccountYearVC_KMDZ_simpleAction = new DevExpress.ExpressApp.Actions.SimpleAction(this.components);
            this.ZPAUDAccountYearVC_KMDZ_SGDZ_simpleAction = new DevExpress.ExpressApp.Actions.SimpleAction(this.components);
            // 
            // ZPAUDAccountYearVC_simpleAction
            // 
            this.ZPAUDAccountYearVC_simpleAction.Caption = "重设科目类别/会计制度";
            this.ZPAUDAccountYearVC_simpleAction.Category = "ZPTool2";
            this.ZPAUDAccountYearVC_simpleAction.ConfirmationMessage = null;
            this.ZPAUDAccountYearVC_simpleAction.Id = "ZPAUDAccountYearVC_simpleAction";
            this.ZPAUDAccountYearVC_simpleAction.ImageName = "组合4";
            this.ZPAUDAccountYearVC_simpleAction.PaintStyle = DevExpress.ExpressApp.Templates.ActionItemPaintStyle.CaptionAndImage;
            this.ZPAUDAccountYearVC_simpleAction.Shortcut = null;
            this.ZPAUDAccountYearVC_simpleAction.Tag = null;
            this.ZPAUDAccountYearVC_simpleAction.TargetObjectsCriteria = null;
            this.ZPAUDAccountYearVC_simpleAction.TargetViewId = null;
            this.ZPAUDAccountYearVC_simpleAction.TargetViewType = DevExpress.ExpressApp.ViewType.DetailView;
            this.ZPAUDAccountYearVC_simpleAction.ToolTip = null;
            this.ZPAUDAccountYearVC_simpleAction.TypeOfView = typeof(DevExpress.ExpressApp.DetailView);
            this.ZPAUDAccountYearVC_simpleAction.Execute += new DevExpress.ExpressApp.Actions.SimpleActionExecuteEventHandler(this.ZPAUDAccountYearVC_simpleAction_Execute);
            // 
            // ZPAUDAccountYearVC_JY_simpleAction
            // 
            this.ZPAUDAccountYearVC_JY_simpleAction.Caption = "重新校验";
            this.ZPAUDAccountYearVC_JY_simpleAction.Category = "ZPTool2";
            this.ZPAUDAccountYearVC_JY_simpleAction.ConfirmationMessage = null;
            this.ZPAUDAccountYearVC_JY_simpleAction.Id = "ZPAUDAccountYearVC_JY_simpleAction";
            this.ZPAUDAccountYearVC_JY_simpleAction.ImageName = "校验4";
            this.ZPAUDAccountYearVC_JY_simpleAction.PaintStyle = DevExpress.ExpressApp.Templates.ActionItemPaintStyle.CaptionAndImage;
            this.ZPAUDAccountYearVC_JY_simpleAction.Shortcut = null;
            this.ZPAUDAccountYearVC_JY_simpleAction.Tag = null;
            this.ZPAUDAccountYearVC_JY_simpleAction.TargetObjectsCriteria = null;
            this.ZPAUDAccountYearVC_JY_simpleAction.TargetViewId = null;
            this.ZPAUDAccountYearVC_JY_simpleAction.TargetViewType = DevExpress.ExpressApp.ViewType.DetailView;
            this.ZPAUDAccountYearVC_JY_simpleAction.ToolTip = null;
            this.ZPAUDAccountYearVC_JY_simpleAction.TypeOfView = typeof(DevExpress.ExpressApp.DetailView);
            this.ZPAUDAccountYearVC_JY_simpleAction.Execute += new DevExpress.ExpressApp.Actions.SimpleActionExecuteEventHandler(this.ZPAUDAccountYearVC_JY_simpleAction_Execute);
            // 
            // ZPAUDAccountYearVC_KMDZ_simpleAction
            // 
            this.ZPAUDAccountYearVC_KMDZ_simpleAction.Caption = "批量科目对照";
            this.ZPAUDAccountYearVC_KMDZ_simpleAction.Category = "ZPTool1";
            this.ZPAUDAccountYearVC_KMDZ_simpleAction.ConfirmationMessage = "确认执行批量科目对照吗？";
            this.ZPAUDAccountYearVC_KMDZ_simpleAction.Id = "ZPAUDAccountYearVC_KMDZ_simpleAction";
            this.ZPAUDAccountYearVC_KMDZ_simpleAction.ImageName = "组合4";
            this.ZPAUDAccountYearVC_KMDZ_simpleAction.PaintStyle = DevExpress.ExpressApp.Templates.ActionItemPaintStyle.CaptionAndImage;
            this.ZPAUDAccountYearVC_KMDZ_simpleAction.SelectionDependencyType = DevExpress.ExpressApp.Actions.SelectionDependencyType.RequireMultipleObjects;
            this.ZPAUDAccountYearVC_KMDZ_simpleAction.TargetViewId = "ZPAUDAccountYear_ListView_KMDZ_All";
            this.ZPAUDAccountYearVC_KMDZ_simpleAction.TargetViewType = DevExpress.ExpressApp.ViewType.ListView;
            this.ZPAUDAccountYearVC_KMDZ_simpleAction.ToolTip = null;
            this.ZPAUDAccountYearVC_KMDZ_simpleAction.TypeOfView = typeof(DevExpress.ExpressApp.ListView);
            this.ZPAUDAccountYearVC_KMDZ_simpleAction.Execute += new DevExpress.ExpressApp.Actions.SimpleActionExecuteEventHandler(this.ZPAUDAccountYearVC_KMDZ_simpleAction_Execute);
            // 
            // ZPAUDAccountYearVC_KMDZ_SGDZ_simpleAction
            // 
            this.ZPAUDAccountYearVC_KMDZ_SGDZ_simpleAction.Caption = "需手工科目对照";
            this.ZPAUDAccountYearVC_KMDZ_SGDZ_simpleAction.Category = "ZPTool1";
            this.ZPAUDAccountYearVC_KMDZ_SGDZ_simpleAction.ConfirmationMessage = null;
            this.ZPAUDAccountYearVC_KMDZ_SGDZ_simpleAction.Id = "ZPAUDAccountYearVC_KMDZ_SGDZ_simpleAction";
            this.ZPAUDAccountYearVC_KMDZ_SGDZ_simpleAction.ImageName = "组合4";
            this.ZPAUDAccountYearVC_KMDZ_SGDZ_simpleAction.PaintStyle = DevExpress.ExpressApp.Templates.ActionItemPaintStyle.CaptionAndImage;
            this.ZPAUDAccountYearVC_KMDZ_SGDZ_simpleAction.TargetViewId = "ZPAUDAccountYear_ListView_KMDZ_All";
            this.ZPAUDAccountYearVC_KMDZ_SGDZ_simpleAction.TargetViewType = DevExpress.ExpressApp.ViewType.ListView;
            this.ZPAUDAccountYearVC_KMDZ_SGDZ_simpleAction.ToolTip = null;
            this.ZPAUDAccountYearVC_KMDZ_SGDZ_simpleAction.TypeOfView = typeof(DevExpress.ExpressApp.ListView);
            this.ZPAUDAccountYearVC_KMDZ_SGDZ_simpleAction.Execute += new DevExpress.ExpressApp.Actions.SimpleActionExecuteEventHandler(this.ZPAUDAccountYearVC_KMDZ_SGDZ_simpleAction_Execute);
        }

        #endregion

        private DevExpress.ExpressApp.Actions.SimpleAction ZPAUDAccountYearVC_simpleAction;
        private DevExpress.ExpressApp.Actions.SimpleAction ZPAUDAccountYearVC_JY_simpleAction;
        private DevExpress.ExpressApp.Actions.SimpleAction ZPAUDAccountYearVC_KMDZ_simpleAction;
        private DevExpress.ExpressApp.Actions.SimpleAction ZPAUDAccountYearVC_KMDZ_SGDZ_simpleAction;
    }
}
