namespace pellavel.Module.Public
{
    partial class ZPAUDAccountBook_LVWinVC
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DevExpress.ExpressApp.Actions.ChoiceActionItem choiceActionItem5 = new DevExpress.ExpressApp.Actions.ChoiceActionItem();
            DevExpress.ExpressApp.Actions.ChoiceActionItem choiceActionItem6 = new DevExpress.ExpressApp.Actions.ChoiceActionItem();
            DevExpress.ExpressApp.Actions.ChoiceActionItem choiceActionItem7 = new DevExpress.ExpressApp.Actions.ChoiceActionItem();
            DevExpress.ExpressApp.Actions.ChoiceActionItem choiceActionItem8 = new DevExpress.ExpressApp.Actions.ChoiceActionItem();
            DevExpress.ExpressApp.Actions.ChoiceActionItem choiceActionItem9 = new DevExpress.ExpressApp.Actions.ChoiceActionItem();
            DevExpress.ExpressApp.Actions.ChoiceActionItem choiceActionItem10 = new DevExpress.ExpressApp.Actions.ChoiceActionItem();
            DevExpress.ExpressApp.Actions.ChoiceActionItem choiceActionItem11 = new DevExpress.ExpressApp.Actions.ChoiceActionItem();
            DevExpress.ExpressApp.Actions.ChoiceActionItem choiceActionItem12 = new DevExpress.ExpressApp.Actions.ChoiceActionItem();
            DevExpress.ExpressApp.Actions.ChoiceActionItem choiceActionItem13 = new DevExpress.ExpressApp.Actions.ChoiceActionItem();
            this.ZPAUDAccountBook_LVWinVC_ZTBFHF_singleChoiceAction = new DevExpress.ExpressApp.Actions.SingleChoiceAction(this.components);
            this.ZPAUDAccountBook_LVWinVC_ZTBFHF_singleChoiceAction.ShowItemsOnClick = true;
            this.ZPAUDAccountBook_LVWinVC_ZTHF_simpleAction = new DevExpress.ExpressApp.Actions.SingleChoiceAction(this.components);
            this.ZPAUDAccountBook_LVWinVC_ZTHF_simpleAction.ShowItemsOnClick = true;
            this.ZPAUDAccountBook_EYVC_Tools = new DevExpress.ExpressApp.Actions.SingleChoiceAction(this.components);
            this.ZPAUDAccountBook_EYVC_Tools.ShowItemsOnClick = true;
            // 
            // ZPAUDAccountBook_LVWinVC_ZTBFHF_singleChoiceAction
            // 
            this.ZPAUDAccountBook_LVWinVC_ZTBFHF_singleChoiceAction.Caption = "账套备份";
            this.ZPAUDAccountBook_LVWinVC_ZTBFHF_singleChoiceAction.Category = "ZPTool5";
            this.ZPAUDAccountBook_LVWinVC_ZTBFHF_singleChoiceAction.ConfirmationMessage = "确定执行当前操作吗？";
            this.ZPAUDAccountBook_LVWinVC_ZTBFHF_singleChoiceAction.Id = "ZPAUDAccountBook_LVWinVC_ZTBFHF_singleChoiceAction";
            this.ZPAUDAccountBook_LVWinVC_ZTBFHF_singleChoiceAction.ImageName = "导入";
            choiceActionItem5.Caption = "账套财务数据备份";
            choiceActionItem5.ImageName = "1";
            choiceActionItem5.Data = "ZTSJBF";
            choiceActionItem5.BeginGroup = true;
            choiceActionItem6.Caption = "账套工作记录备份";
            choiceActionItem6.Data = "ZTBFJL";
            choiceActionItem6.ImageName = "2";
            choiceActionItem6.BeginGroup = true;
            choiceActionItem7.Caption = "账套财务导出到V11";
            choiceActionItem7.Data = "ZTSJDCV11";
            choiceActionItem7.ImageName = "3";
            this.ZPAUDAccountBook_LVWinVC_ZTBFHF_singleChoiceAction.Items.Add(choiceActionItem5);
            this.ZPAUDAccountBook_LVWinVC_ZTBFHF_singleChoiceAction.Items.Add(choiceActionItem6);
            this.ZPAUDAccountBook_LVWinVC_ZTBFHF_singleChoiceAction.Items.Add(choiceActionItem7);
            this.ZPAUDAccountBook_LVWinVC_ZTBFHF_singleChoiceAction.ItemType = DevExpress.ExpressApp.Actions.SingleChoiceActionItemType.ItemIsOperation;
            this.ZPAUDAccountBook_LVWinVC_ZTBFHF_singleChoiceAction.PaintStyle = DevExpress.ExpressApp.Templates.ActionItemPaintStyle.CaptionAndImage;
            this.ZPAUDAccountBook_LVWinVC_ZTBFHF_singleChoiceAction.SelectionDependencyType = DevExpress.ExpressApp.Actions.SelectionDependencyType.RequireSingleObject;
            this.ZPAUDAccountBook_LVWinVC_ZTBFHF_singleChoiceAction.Shortcut = null;
            this.ZPAUDAccountBook_LVWinVC_ZTBFHF_singleChoiceAction.Tag = null;
            this.ZPAUDAccountBook_LVWinVC_ZTBFHF_singleChoiceAction.TargetObjectsCriteria = null;
            this.ZPAUDAccountBook_LVWinVC_ZTBFHF_singleChoiceAction.TargetViewId = null;
            this.ZPAUDAccountBook_LVWinVC_ZTBFHF_singleChoiceAction.ToolTip = null;
            this.ZPAUDAccountBook_LVWinVC_ZTBFHF_singleChoiceAction.TypeOfView = null;
            this.ZPAUDAccountBook_LVWinVC_ZTBFHF_singleChoiceAction.Execute += new DevExpress.ExpressApp.Actions.SingleChoiceActionExecuteEventHandler(this.ZPAUDAccountBook_LVWinVC_ZTBFHF_singleChoiceAction_Execute);
            // 
            // ZPAUDAccountBook_LVWinVC_ZTHF_simpleAction
            // 
            this.ZPAUDAccountBook_LVWinVC_ZTHF_simpleAction.Caption = "账套恢复";
            this.ZPAUDAccountBook_LVWinVC_ZTHF_simpleAction.Category = "ZPTool5";
            this.ZPAUDAccountBook_LVWinVC_ZTHF_simpleAction.ConfirmationMessage = null;
            this.ZPAUDAccountBook_LVWinVC_ZTHF_simpleAction.Id = "ZPAUDAccountBook_LVWinVC_ZTHF_simpleAction";
            this.ZPAUDAccountBook_LVWinVC_ZTHF_simpleAction.ImageName = "恢复";
            this.ZPAUDAccountBook_LVWinVC_ZTHF_simpleAction.PaintStyle = DevExpress.ExpressApp.Templates.ActionItemPaintStyle.CaptionAndImage;
            this.ZPAUDAccountBook_LVWinVC_ZTHF_simpleAction.ItemType = DevExpress.ExpressApp.Actions.SingleChoiceActionItemType.ItemIsOperation;
            choiceActionItem8.Caption = "账套财务数据恢复";
            choiceActionItem8.Data = "ZTSJHF";
            choiceActionItem8.ImageName = "1";
            choiceActionItem8.BeginGroup = true;
            choiceActionItem9.Caption = "账套工作记录恢复";
            choiceActionItem9.Data = "ZTHFJL";
            choiceActionItem9.ImageName = "2";
            this.ZPAUDAccountBook_LVWinVC_ZTHF_simpleAction.Items.Add(choiceActionItem8);
            this.ZPAUDAccountBook_LVWinVC_ZTHF_simpleAction.Items.Add(choiceActionItem9);
            this.ZPAUDAccountBook_LVWinVC_ZTHF_simpleAction.Shortcut = null;
            this.ZPAUDAccountBook_LVWinVC_ZTHF_simpleAction.Tag = null;
            this.ZPAUDAccountBook_LVWinVC_ZTHF_simpleAction.TargetObjectsCriteria = null;
            this.ZPAUDAccountBook_LVWinVC_ZTHF_simpleAction.TargetViewId = null;
            this.ZPAUDAccountBook_LVWinVC_ZTHF_simpleAction.ToolTip = null;
            this.ZPAUDAccountBook_LVWinVC_ZTHF_simpleAction.TypeOfView = null;
            this.ZPAUDAccountBook_LVWinVC_ZTHF_simpleAction.Execute += new DevExpress.ExpressApp.Actions.SingleChoiceActionExecuteEventHandler(this.ZPAUDAccountBook_LVWinVC_ZTHF_simpleAction_Execute);
            // 
            // ZPAUDAccountBook_EYVC_Tools
            // 
            this.ZPAUDAccountBook_EYVC_Tools.Caption = "EY Tool";
            this.ZPAUDAccountBook_EYVC_Tools.Category = "ZPTool6";
            this.ZPAUDAccountBook_EYVC_Tools.ConfirmationMessage = "你确定执行当前操作吗？";
            this.ZPAUDAccountBook_EYVC_Tools.Id = "ZPAUDAccountBook_EYVC_Tools";
            this.ZPAUDAccountBook_EYVC_Tools.ImageName = "7";
            choiceActionItem10.Caption = "1、导出全部单位数据(生成1个文件)";
            choiceActionItem10.Data = "EYAll";
            choiceActionItem10.ImageName = null;
            choiceActionItem10.Shortcut = null;
            choiceActionItem10.ToolTip = null;
            choiceActionItem11.Caption = "2、导出全部单位数据(生成1个文件)(每个单位一个文件)";
            choiceActionItem11.Data = "EYOne";
            choiceActionItem11.ImageName = null;
            choiceActionItem11.Shortcut = null;
            choiceActionItem11.ToolTip = null;
            choiceActionItem12.BeginGroup = true;
            choiceActionItem12.Caption = "3、导出当前选择单位数据(生成1个文件)";
            choiceActionItem12.Data = "EYAllSel";
            choiceActionItem12.ImageName = null;
            choiceActionItem12.Shortcut = null;
            choiceActionItem12.ToolTip = null;
            choiceActionItem13.Caption = "4、导出当前选择单位数据(每个单位一个文件)";
            choiceActionItem13.Data = "EYOneSel";
            choiceActionItem13.ImageName = null;
            choiceActionItem13.Shortcut = null;
            choiceActionItem13.ToolTip = null;
            this.ZPAUDAccountBook_EYVC_Tools.Items.Add(choiceActionItem10);
            this.ZPAUDAccountBook_EYVC_Tools.Items.Add(choiceActionItem11);
            this.ZPAUDAccountBook_EYVC_Tools.Items.Add(choiceActionItem12);
            this.ZPAUDAccountBook_EYVC_Tools.Items.Add(choiceActionItem13);
            this.ZPAUDAccountBook_EYVC_Tools.ItemType = DevExpress.ExpressApp.Actions.SingleChoiceActionItemType.ItemIsOperation;
            this.ZPAUDAccountBook_EYVC_Tools.PaintStyle = DevExpress.ExpressApp.Templates.ActionItemPaintStyle.CaptionAndImage;
            this.ZPAUDAccountBook_EYVC_Tools.Shortcut = null;
            this.ZPAUDAccountBook_EYVC_Tools.Tag = null;
            this.ZPAUDAccountBook_EYVC_Tools.TargetObjectsCriteria = null;
            this.ZPAUDAccountBook_EYVC_Tools.TargetViewId = null;
            this.ZPAUDAccountBook_EYVC_Tools.ToolTip = "安永转储格式生成";
            this.ZPAUDAccountBook_EYVC_Tools.TypeOfView = null;
            this.ZPAUDAccountBook_EYVC_Tools.Execute += new DevExpress.ExpressApp.Actions.SingleChoiceActionExecuteEventHandler(this.ZPAUDAccountBook_EYVC_Tools_Execute);
            // 
            // ZPAUDAccountBook_LVWinVC
            // 
            this.TargetViewId = "ZPAUDAccountBook_ListView_Tools";
            this.TargetViewType = DevExpress.ExpressApp.ViewType.ListView;
            this.TypeOfView = typeof(DevExpress.ExpressApp.ListView);

        }

        #endregion

        private DevExpress.ExpressApp.Actions.SingleChoiceAction ZPAUDAccountBook_LVWinVC_ZTBFHF_singleChoiceAction;
        private DevExpress.ExpressApp.Actions.SingleChoiceAction ZPAUDAccountBook_LVWinVC_ZTHF_simpleAction;
        private DevExpress.ExpressApp.Actions.SingleChoiceAction ZPAUDAccountBook_EYVC_Tools;
    }
}
