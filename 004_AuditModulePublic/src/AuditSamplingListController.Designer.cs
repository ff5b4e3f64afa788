namespace Audit.Module.Public{
    partial class AuditSamplingListController
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private DevExpress.ExpressApp.Actions.SingleChoiceAction ZPPUBAUDPZCC_LVVC_HDTool_simpleAction;
        private DevExpress.ExpressApp.Actions.SingleChoiceAction ZPPUBAUDPZCC_LVVC_Tool_simpleAction;

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			this.components = new System.ComponentModel.Container();
			DevExpress.ExpressApp.Actions.ChoiceActionItem choiceActionItem1 = new DevExpress.ExpressApp.Actions.ChoiceActionItem();
			DevExpress.ExpressApp.Actions.ChoiceActionItem choiceActionItem2 = new DevExpress.ExpressApp.Actions.ChoiceActionItem();
			DevExpress.ExpressApp.Actions.ChoiceActionItem choiceActionItem3 = new DevExpress.ExpressApp.Actions.ChoiceActionItem();
			DevExpress.ExpressApp.Actions.ChoiceActionItem choiceActionItem4 = new DevExpress.ExpressApp.Actions.ChoiceActionItem();
			DevExpress.ExpressApp.Actions.ChoiceActionItem choiceActionItem5 = new DevExpress.ExpressApp.Actions.ChoiceActionItem();
			DevExpress.ExpressApp.Actions.ChoiceActionItem choiceActionItem6 = new DevExpress.ExpressApp.Actions.ChoiceActionItem();
			this.ZPPUBAUDPZCC_LVVC_HDTool_simpleAction = new DevExpress.ExpressApp.Actions.SingleChoiceAction(this.components);
			this.ZPPUBAUDPZCC_LVVC_Tool_simpleAction = new DevExpress.ExpressApp.Actions.SingleChoiceAction(this.components);
			this.ZPPUBAUDPZCC_LVVC_HDTool_simpleAction.ShowItemsOnClick = true;
			this.ZPPUBAUDPZCC_LVVC_Tool_simpleAction.ShowItemsOnClick = true;
			// 
			// ZPPUBAUDPZCC_LVVC_HDTool_simpleAction
			// 
			this.ZPPUBAUDPZCC_LVVC_HDTool_simpleAction.Caption = "核对";
			this.ZPPUBAUDPZCC_LVVC_HDTool_simpleAction.Category = "ZPTool2";
			this.ZPPUBAUDPZCC_LVVC_HDTool_simpleAction.ConfirmationMessage = null;
			this.ZPPUBAUDPZCC_LVVC_HDTool_simpleAction.Id = "ZPPUBAUDPZCC_LVVC_HDTool_simpleAction";
			this.ZPPUBAUDPZCC_LVVC_HDTool_simpleAction.ImageName = "检查";
			choiceActionItem1.Caption = "将当前记录核对内容全打勾";
			choiceActionItem1.Data = "1";
			choiceActionItem1.ImageName = null;
			choiceActionItem1.Shortcut = null;
			choiceActionItem1.ToolTip = null;
			choiceActionItem2.Caption = "将当前记录核对内容清空";
			choiceActionItem2.Data = "2";
			choiceActionItem2.ImageName = null;
			choiceActionItem2.Shortcut = null;
			choiceActionItem2.ToolTip = null;
			this.ZPPUBAUDPZCC_LVVC_HDTool_simpleAction.Items.Add(choiceActionItem1);
			this.ZPPUBAUDPZCC_LVVC_HDTool_simpleAction.Items.Add(choiceActionItem2);
			this.ZPPUBAUDPZCC_LVVC_HDTool_simpleAction.ItemType = DevExpress.ExpressApp.Actions.SingleChoiceActionItemType.ItemIsOperation;
			this.ZPPUBAUDPZCC_LVVC_HDTool_simpleAction.PaintStyle = DevExpress.ExpressApp.Templates.ActionItemPaintStyle.CaptionAndImage;
			this.ZPPUBAUDPZCC_LVVC_HDTool_simpleAction.Shortcut = null;
			this.ZPPUBAUDPZCC_LVVC_HDTool_simpleAction.Tag = null;
			this.ZPPUBAUDPZCC_LVVC_HDTool_simpleAction.TargetObjectsCriteria = null;
			this.ZPPUBAUDPZCC_LVVC_HDTool_simpleAction.TargetViewId = null;
			this.ZPPUBAUDPZCC_LVVC_HDTool_simpleAction.ToolTip = "可多选";
			this.ZPPUBAUDPZCC_LVVC_HDTool_simpleAction.TypeOfView = null;
			this.ZPPUBAUDPZCC_LVVC_HDTool_simpleAction.Execute += new DevExpress.ExpressApp.Actions.SingleChoiceActionExecuteEventHandler(this.ZPPUBAUDPZCC_LVVC_Tool_simpleAction_Execute);
			// 
			// ZPPUBAUDPZCC_LVVC_Tool_simpleAction
			// 
			this.ZPPUBAUDPZCC_LVVC_Tool_simpleAction.Caption = "抽查工具";
			this.ZPPUBAUDPZCC_LVVC_Tool_simpleAction.Category = "ZPTool3";
			this.ZPPUBAUDPZCC_LVVC_Tool_simpleAction.ConfirmationMessage = null;
			this.ZPPUBAUDPZCC_LVVC_Tool_simpleAction.Id = "ZPPUBAUDPZCC_LVVC_Tool_simpleAction";
			this.ZPPUBAUDPZCC_LVVC_Tool_simpleAction.ImageName = "工具";
			choiceActionItem3.Caption = "单科目统计抽样";
			choiceActionItem3.Data = "1";
			choiceActionItem3.ImageName = null;
			choiceActionItem3.Shortcut = null;
			choiceActionItem3.ToolTip = null;
			choiceActionItem4.Caption = "多科目统计抽样";
			choiceActionItem4.Data = "2";
			choiceActionItem4.ImageName = null;
			choiceActionItem4.Shortcut = null;
			choiceActionItem4.ToolTip = null;
			choiceActionItem5.Caption = "抽查轨迹";
			choiceActionItem5.Data = "3";
			choiceActionItem5.ImageName = null;
			choiceActionItem5.Shortcut = null;
			choiceActionItem5.ToolTip = null;
			choiceActionItem6.Caption = "抽查统计";
			choiceActionItem6.Data = "4";
			choiceActionItem6.ImageName = null;
			choiceActionItem6.Shortcut = null;
			choiceActionItem6.ToolTip = null;
			this.ZPPUBAUDPZCC_LVVC_Tool_simpleAction.Items.Add(choiceActionItem3);
			this.ZPPUBAUDPZCC_LVVC_Tool_simpleAction.Items.Add(choiceActionItem4);
			this.ZPPUBAUDPZCC_LVVC_Tool_simpleAction.Items.Add(choiceActionItem5);
			this.ZPPUBAUDPZCC_LVVC_Tool_simpleAction.Items.Add(choiceActionItem6);
			this.ZPPUBAUDPZCC_LVVC_Tool_simpleAction.ItemType = DevExpress.ExpressApp.Actions.SingleChoiceActionItemType.ItemIsOperation;
			this.ZPPUBAUDPZCC_LVVC_Tool_simpleAction.PaintStyle = DevExpress.ExpressApp.Templates.ActionItemPaintStyle.CaptionAndImage;
			this.ZPPUBAUDPZCC_LVVC_Tool_simpleAction.Shortcut = null;
			this.ZPPUBAUDPZCC_LVVC_Tool_simpleAction.Tag = null;
			this.ZPPUBAUDPZCC_LVVC_Tool_simpleAction.TargetObjectsCriteria = null;
			this.ZPPUBAUDPZCC_LVVC_Tool_simpleAction.TargetViewId = null;
			this.ZPPUBAUDPZCC_LVVC_Tool_simpleAction.ToolTip = "可多选";
			this.ZPPUBAUDPZCC_LVVC_Tool_simpleAction.TypeOfView = null;
			this.ZPPUBAUDPZCC_LVVC_Tool_simpleAction.Execute += new DevExpress.ExpressApp.Actions.SingleChoiceActionExecuteEventHandler(this.ZPPUBAUDPZCC_LVVC_Tool_simpleAction_Execute_1);
			// 
			// AuditSamplingListController
			// 
			this.TargetViewType = DevExpress.ExpressApp.ViewType.ListView;
			this.TypeOfView = typeof(DevExpress.ExpressApp.ListView);

        }
    }
}
