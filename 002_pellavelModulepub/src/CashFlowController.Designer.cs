namespace pellavel.Module.pub
{
    partial class CashFlowController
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
            DevExpress.ExpressApp.Actions.ChoiceActionItem recalcKeepItem = new DevExpress.ExpressApp.Actions.ChoiceActionItem();
            DevExpress.ExpressApp.Actions.ChoiceActionItem recalcDeleteItem = new DevExpress.ExpressApp.Actions.ChoiceActionItem();
            DevExpress.ExpressApp.Actions.ChoiceActionItem checkYearItem = new DevExpress.ExpressApp.Actions.ChoiceActionItem();
            DevExpress.ExpressApp.Actions.ChoiceActionItem statYearItem = new DevExpress.ExpressApp.Actions.ChoiceActionItem();
            DevExpress.ExpressApp.Actions.ChoiceActionItem statMonthItem = new DevExpress.ExpressApp.Actions.ChoiceActionItem();
            DevExpress.ExpressApp.Actions.ChoiceActionItem checkMonthItem = new DevExpress.ExpressApp.Actions.ChoiceActionItem();
            this.ZPPUBAUDXJLL_DVVC_singleChoiceAction = new DevExpress.ExpressApp.Actions.SingleChoiceAction(this.components);
            this.ZPPUBAUDXJLL_DVVC_singleChoiceAction.ShowItemsOnClick = true;
            this.ZPPUBAUDXJLL_DVVC_DJDD_SimpleAction = new DevExpress.ExpressApp.Actions.SimpleAction(this.components);
            this.ZPPUBAUDXJLL_DVVC_TJBD_singleChoiceAction = new DevExpress.ExpressApp.Actions.SingleChoiceAction(this.components);
            this.ZPPUBAUDXJLL_DVVC_TJBD_singleChoiceAction.ShowItemsOnClick = true;
            // 
            // ZPPUBAUDXJLL_DVVC_DJDD_SimpleAction
            // 
            this.ZPPUBAUDXJLL_DVVC_DJDD_SimpleAction.Caption = "拆分凭证";
            this.ZPPUBAUDXJLL_DVVC_DJDD_SimpleAction.Category = "ZPTool2";
            this.ZPPUBAUDXJLL_DVVC_DJDD_SimpleAction.ConfirmationMessage = "此操作将删除已经做的拆分，你确定执行\"重取拆分凭证\"吗？";
            this.ZPPUBAUDXJLL_DVVC_DJDD_SimpleAction.Id = "ZPPUBAUDXJLL_DVVC_DJDD_SimpleAction";
            this.ZPPUBAUDXJLL_DVVC_DJDD_SimpleAction.ImageName = "1";
            this.ZPPUBAUDXJLL_DVVC_DJDD_SimpleAction.PaintStyle = DevExpress.ExpressApp.Templates.ActionItemPaintStyle.CaptionAndImage;
            this.ZPPUBAUDXJLL_DVVC_DJDD_SimpleAction.Shortcut = null;
            this.ZPPUBAUDXJLL_DVVC_DJDD_SimpleAction.Tag = null;
            this.ZPPUBAUDXJLL_DVVC_DJDD_SimpleAction.TargetObjectsCriteria = null;
            this.ZPPUBAUDXJLL_DVVC_DJDD_SimpleAction.TargetViewId = "";
            this.ZPPUBAUDXJLL_DVVC_DJDD_SimpleAction.ToolTip = null;
            this.ZPPUBAUDXJLL_DVVC_DJDD_SimpleAction.TypeOfView = typeof(DevExpress.ExpressApp.View);
            this.ZPPUBAUDXJLL_DVVC_DJDD_SimpleAction.Execute += new DevExpress.ExpressApp.Actions.SimpleActionExecuteEventHandler(this.ZPPUBAUDXJLL_DVVC_DJDD_SimpleAction_Execute);
            // 
            // ZPPUBAUDXJLL_DVVC_singleChoiceAction
            // 
            this.ZPPUBAUDXJLL_DVVC_singleChoiceAction.Caption = "重新统计";
            this.ZPPUBAUDXJLL_DVVC_singleChoiceAction.Category = "ZPTool4";
            this.ZPPUBAUDXJLL_DVVC_singleChoiceAction.ConfirmationMessage = "你确定执行\"重新统计\"吗？";
            this.ZPPUBAUDXJLL_DVVC_singleChoiceAction.Id = "ZPPUBAUDXJLL_DVVC_singleChoiceAction";
            this.ZPPUBAUDXJLL_DVVC_singleChoiceAction.ImageName = "2";
            recalcKeepItem.Caption = "重新计算-不删除已有结果";
            recalcKeepItem.Data = "0";
            recalcKeepItem.ImageName = null;
            recalcKeepItem.Shortcut = null;
            recalcKeepItem.ToolTip = null;
            recalcDeleteItem.BeginGroup = true;
            recalcDeleteItem.Caption = "重新计算-删除已有结果";
            recalcDeleteItem.Data = "1";
            recalcDeleteItem.ImageName = null;
            recalcDeleteItem.Shortcut = null;
            recalcDeleteItem.ToolTip = null;
            this.ZPPUBAUDXJLL_DVVC_singleChoiceAction.Items.Add(recalcKeepItem);
            this.ZPPUBAUDXJLL_DVVC_singleChoiceAction.Items.Add(recalcDeleteItem);
            this.ZPPUBAUDXJLL_DVVC_singleChoiceAction.ItemType = DevExpress.ExpressApp.Actions.SingleChoiceActionItemType.ItemIsOperation;
            this.ZPPUBAUDXJLL_DVVC_singleChoiceAction.PaintStyle = DevExpress.ExpressApp.Templates.ActionItemPaintStyle.CaptionAndImage;
            this.ZPPUBAUDXJLL_DVVC_singleChoiceAction.Shortcut = null;
            this.ZPPUBAUDXJLL_DVVC_singleChoiceAction.Tag = null;
            this.ZPPUBAUDXJLL_DVVC_singleChoiceAction.TargetObjectsCriteria = null;
            this.ZPPUBAUDXJLL_DVVC_singleChoiceAction.TargetViewId = null;
            this.ZPPUBAUDXJLL_DVVC_singleChoiceAction.ToolTip = null;
            this.ZPPUBAUDXJLL_DVVC_singleChoiceAction.TypeOfView = null;
            this.ZPPUBAUDXJLL_DVVC_singleChoiceAction.Execute += new DevExpress.ExpressApp.Actions.SingleChoiceActionExecuteEventHandler(this.ZPPUBAUDXJLL_DVVC_singleChoiceAction_Execute);
            // 
            // ZPPUBAUDXJLL_DVVC_TJBD_singleChoiceAction
            // 
            this.ZPPUBAUDXJLL_DVVC_TJBD_singleChoiceAction.Caption = "统计核对";
            this.ZPPUBAUDXJLL_DVVC_TJBD_singleChoiceAction.Category = "ZPTool5";
            this.ZPPUBAUDXJLL_DVVC_TJBD_singleChoiceAction.ConfirmationMessage = null;
            this.ZPPUBAUDXJLL_DVVC_TJBD_singleChoiceAction.Id = "ZPPUBAUDXJLL_DVVC_TJBD_singleChoiceAction";
            this.ZPPUBAUDXJLL_DVVC_TJBD_singleChoiceAction.ImageName = "汇总";
            checkYearItem.Caption = "现金净流入核对(按年)";
            checkYearItem.Data = "2";
            checkMonthItem.Caption = "现金净流入核对(按月)";
            checkMonthItem.Data = "3";
            statYearItem.BeginGroup = true;
            statYearItem.Caption = "按年统计";
            statYearItem.Data = "1";
            statYearItem.ImageName = null;
            statYearItem.Shortcut = null;
            statYearItem.ToolTip = null;
            statMonthItem.Caption = "按月统计";
            statMonthItem.Data = "0";
            statMonthItem.ImageName = null;
            statMonthItem.Shortcut = null;
            statMonthItem.ToolTip = null;
            this.ZPPUBAUDXJLL_DVVC_TJBD_singleChoiceAction.Items.Add(checkYearItem);
            this.ZPPUBAUDXJLL_DVVC_TJBD_singleChoiceAction.Items.Add(checkMonthItem);
            this.ZPPUBAUDXJLL_DVVC_TJBD_singleChoiceAction.Items.Add(statYearItem);
            this.ZPPUBAUDXJLL_DVVC_TJBD_singleChoiceAction.Items.Add(statMonthItem);
            this.ZPPUBAUDXJLL_DVVC_TJBD_singleChoiceAction.ItemType = DevExpress.ExpressApp.Actions.SingleChoiceActionItemType.ItemIsOperation;
            this.ZPPUBAUDXJLL_DVVC_TJBD_singleChoiceAction.PaintStyle = DevExpress.ExpressApp.Templates.ActionItemPaintStyle.CaptionAndImage;
            this.ZPPUBAUDXJLL_DVVC_TJBD_singleChoiceAction.Shortcut = null;
            this.ZPPUBAUDXJLL_DVVC_TJBD_singleChoiceAction.Tag = null;
            this.ZPPUBAUDXJLL_DVVC_TJBD_singleChoiceAction.TargetObjectsCriteria = null;
            this.ZPPUBAUDXJLL_DVVC_TJBD_singleChoiceAction.TargetViewId = null;
            this.ZPPUBAUDXJLL_DVVC_TJBD_singleChoiceAction.ToolTip = "若存在修改，请先保存";
            this.ZPPUBAUDXJLL_DVVC_TJBD_singleChoiceAction.TypeOfView = null;
            this.ZPPUBAUDXJLL_DVVC_TJBD_singleChoiceAction.Execute += new DevExpress.ExpressApp.Actions.SingleChoiceActionExecuteEventHandler(this.ZPPUBAUDXJLL_DVVC_TJBD_singleChoiceAction_Execute);
            // 
            // CashFlowController
            // 
            this.TargetViewType = DevExpress.ExpressApp.ViewType.DetailView;
            this.TypeOfView = typeof(DevExpress.ExpressApp.DetailView);

        }

        #endregion

        private DevExpress.ExpressApp.Actions.SingleChoiceAction ZPPUBAUDXJLL_DVVC_singleChoiceAction;
        private DevExpress.ExpressApp.Actions.SimpleAction ZPPUBAUDXJLL_DVVC_DJDD_SimpleAction;
        private DevExpress.ExpressApp.Actions.SingleChoiceAction ZPPUBAUDXJLL_DVVC_TJBD_singleChoiceAction;
    }
}
