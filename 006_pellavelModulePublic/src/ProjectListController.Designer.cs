namespace pellavel.Module.Public
{
    partial class ProjectListController
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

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
			DevExpress.ExpressApp.Actions.ChoiceActionItem choiceActionItem1 = new DevExpress.ExpressApp.Actions.ChoiceActionItem();
			DevExpress.ExpressApp.Actions.ChoiceActionItem choiceActionItem2 = new DevExpress.ExpressApp.Actions.ChoiceActionItem();
			DevExpress.ExpressApp.Actions.ChoiceActionItem choiceActionItem3 = new DevExpress.ExpressApp.Actions.ChoiceActionItem();
			DevExpress.ExpressApp.Actions.ChoiceActionItem choiceActionItem4 = new DevExpress.ExpressApp.Actions.ChoiceActionItem();
			DevExpress.ExpressApp.Actions.ChoiceActionItem choiceActionItem12 = new DevExpress.ExpressApp.Actions.ChoiceActionItem();
			DevExpress.ExpressApp.Actions.ChoiceActionItem choiceActionItem13 = new DevExpress.ExpressApp.Actions.ChoiceActionItem();
			DevExpress.ExpressApp.Actions.ChoiceActionItem choiceActionItem14 = new DevExpress.ExpressApp.Actions.ChoiceActionItem();
			DevExpress.ExpressApp.Actions.ChoiceActionItem choiceActionItem15 = new DevExpress.ExpressApp.Actions.ChoiceActionItem();
			DevExpress.ExpressApp.Actions.ChoiceActionItem choiceActionItem7 = new DevExpress.ExpressApp.Actions.ChoiceActionItem();
			DevExpress.ExpressApp.Actions.ChoiceActionItem choiceActionItem8 = new DevExpress.ExpressApp.Actions.ChoiceActionItem();
			DevExpress.ExpressApp.Actions.ChoiceActionItem choiceActionItem9 = new DevExpress.ExpressApp.Actions.ChoiceActionItem();
			DevExpress.ExpressApp.Actions.ChoiceActionItem choiceActionItem10 = new DevExpress.ExpressApp.Actions.ChoiceActionItem();
			DevExpress.ExpressApp.Actions.ChoiceActionItem choiceActionItem11 = new DevExpress.ExpressApp.Actions.ChoiceActionItem();
			this.ZPPUBDBCWCX_WinLVVC_BF_singleChoiceAction = new DevExpress.ExpressApp.Actions.SingleChoiceAction(this.components);
			this.ZPPUBDBCWCX_WinLVVC_HF_singleChoiceAction = new DevExpress.ExpressApp.Actions.SingleChoiceAction(this.components);
			this.ZPPUBDBCWCX_WinLVVC_BF_singleChoiceAction.ShowItemsOnClick = true;
			this.ZPPUBDBCWCX_WinLVVC_HF_singleChoiceAction.ShowItemsOnClick = true;
			this.ZPPUBDBCWCXAllBook_DSSR = new DevExpress.ExpressApp.Actions.SimpleAction(this.components);
			this.ZPPUBDBCWCX_ZTQD = new DevExpress.ExpressApp.Actions.SimpleAction(this.components);
			this.ZPPUBDBCWCXAllBook_ZPPUBCustomer = new DevExpress.ExpressApp.Actions.SimpleAction(this.components);
			DevExpress.ExpressApp.Actions.ChoiceActionItem choiceActionItem17 = new DevExpress.ExpressApp.Actions.ChoiceActionItem();
			DevExpress.ExpressApp.Actions.ChoiceActionItem choiceActionItem18 = new DevExpress.ExpressApp.Actions.ChoiceActionItem();
			DevExpress.ExpressApp.Actions.ChoiceActionItem choiceActionItem19 = new DevExpress.ExpressApp.Actions.ChoiceActionItem();
			DevExpress.ExpressApp.Actions.ChoiceActionItem choiceActionItem20 = new DevExpress.ExpressApp.Actions.ChoiceActionItem();
			DevExpress.ExpressApp.Actions.ChoiceActionItem choiceActionItem21 = new DevExpress.ExpressApp.Actions.ChoiceActionItem();
			DevExpress.ExpressApp.Actions.ChoiceActionItem choiceActionItem22 = new DevExpress.ExpressApp.Actions.ChoiceActionItem();
			this.ZPPUBDBCWCX_BookZL_ChoiceAction = new DevExpress.ExpressApp.Actions.SingleChoiceAction(this.components);
			this.ZPPUBDBCWCX_BookZL_ChoiceAction.ShowItemsOnClick = true;
			// 
			// ZPPUBDBCWCX_WinLVVC_BF_singleChoiceAction
			// 
			this.ZPPUBDBCWCX_WinLVVC_BF_singleChoiceAction.Caption = "项目备份";
			this.ZPPUBDBCWCX_WinLVVC_BF_singleChoiceAction.Category = "ZPTool4";
			this.ZPPUBDBCWCX_WinLVVC_BF_singleChoiceAction.ConfirmationMessage = null;
			this.ZPPUBDBCWCX_WinLVVC_BF_singleChoiceAction.Id = "ZPPUBDBCWCX_WinLVVC_BF_singleChoiceAction";
			this.ZPPUBDBCWCX_WinLVVC_BF_singleChoiceAction.ImageName = "导入";
			this.ZPPUBDBCWCX_WinLVVC_BF_singleChoiceAction.ConfirmationMessage = "确定执行当前操作吗？";
			choiceActionItem1.Caption = "1.1、项目备份(含财务数据)";
			choiceActionItem1.Data = "1.1";
			choiceActionItem1.ImageName = "1";
			choiceActionItem1.Shortcut = null;
			choiceActionItem2.Caption = "2.1、项目数据导出(不含财务数据)";
			choiceActionItem2.Data = "2.1";
			choiceActionItem2.ImageName = "2";
			choiceActionItem2.Shortcut = null;
			choiceActionItem3.Caption = "2.2、项目多机合并用导出(当前光标所在项目,可选导出内容)";
			choiceActionItem3.Data = "2.2";
			choiceActionItem3.ImageName = "2";
			choiceActionItem3.Shortcut = null;
			choiceActionItem4.Caption = "2.3、当前查询项目多机合并用导出(可选导出内容)";
			choiceActionItem4.Data = "2.3";
			choiceActionItem4.ImageName = "2";
			choiceActionItem4.Shortcut = null;
			choiceActionItem7.Caption = "3、执行项目财务存放数据迁移到mysql(可多选)";
			choiceActionItem7.Data = "3";
			choiceActionItem7.ImageName = "3";
			choiceActionItem8.Caption = "4、执行主库数据迁移到mysql(再注册窗口切换到Mysql主库)";
			choiceActionItem8.Data = "4";
			choiceActionItem8.ImageName = "4";
			choiceActionItem9.Caption = "5、导出当前账套底稿及作业底稿到外部文件(需先选账套)";
			choiceActionItem9.Data = "5";
			choiceActionItem9.ImageName = "5";
			choiceActionItem10.Caption = "6、导出当前项目所有账套底稿及作业底稿到外部文件(需先选项目)";
			choiceActionItem10.Data = "6";
			choiceActionItem10.ImageName = "6";
			choiceActionItem11.Caption = "7、当前项目完成归档(所有底稿不允许修改)";
			choiceActionItem11.Data = "7";
			choiceActionItem11.ImageName = "归档";
			this.ZPPUBDBCWCX_WinLVVC_BF_singleChoiceAction.Items.Add(choiceActionItem1);
			this.ZPPUBDBCWCX_WinLVVC_BF_singleChoiceAction.Items.Add(choiceActionItem2);
			this.ZPPUBDBCWCX_WinLVVC_BF_singleChoiceAction.Items.Add(choiceActionItem3);
			this.ZPPUBDBCWCX_WinLVVC_BF_singleChoiceAction.Items.Add(choiceActionItem4);
			this.ZPPUBDBCWCX_WinLVVC_BF_singleChoiceAction.Items.Add(choiceActionItem7);
			this.ZPPUBDBCWCX_WinLVVC_BF_singleChoiceAction.Items.Add(choiceActionItem8);
			this.ZPPUBDBCWCX_WinLVVC_BF_singleChoiceAction.Items.Add(choiceActionItem9);
			this.ZPPUBDBCWCX_WinLVVC_BF_singleChoiceAction.Items.Add(choiceActionItem10);
			this.ZPPUBDBCWCX_WinLVVC_BF_singleChoiceAction.Items.Add(choiceActionItem11);
			this.ZPPUBDBCWCX_WinLVVC_BF_singleChoiceAction.ItemType = DevExpress.ExpressApp.Actions.SingleChoiceActionItemType.ItemIsOperation;
			this.ZPPUBDBCWCX_WinLVVC_BF_singleChoiceAction.PaintStyle = DevExpress.ExpressApp.Templates.ActionItemPaintStyle.CaptionAndImage;
			this.ZPPUBDBCWCX_WinLVVC_BF_singleChoiceAction.Shortcut = null;
			this.ZPPUBDBCWCX_WinLVVC_BF_singleChoiceAction.Tag = null;
			this.ZPPUBDBCWCX_WinLVVC_BF_singleChoiceAction.TargetObjectsCriteria = null;
			this.ZPPUBDBCWCX_WinLVVC_BF_singleChoiceAction.TargetViewId = null;
			this.ZPPUBDBCWCX_WinLVVC_BF_singleChoiceAction.ToolTip = null;
			this.ZPPUBDBCWCX_WinLVVC_BF_singleChoiceAction.TypeOfView = null;
			this.ZPPUBDBCWCX_WinLVVC_BF_singleChoiceAction.Execute += new DevExpress.ExpressApp.Actions.SingleChoiceActionExecuteEventHandler(this.PUBArchive_singleChoiceAction_Execute);
			// 
			// ZPPUBDBCWCX_WinLVVC_HF_singleChoiceAction
			// 
			this.ZPPUBDBCWCX_WinLVVC_HF_singleChoiceAction.Caption = "项目恢复";
			this.ZPPUBDBCWCX_WinLVVC_HF_singleChoiceAction.Category = "ZPTool4";
			this.ZPPUBDBCWCX_WinLVVC_HF_singleChoiceAction.ConfirmationMessage = null;
			this.ZPPUBDBCWCX_WinLVVC_HF_singleChoiceAction.Id = "ZPPUBDBCWCX_WinLVVC_HF_singleChoiceAction";
			this.ZPPUBDBCWCX_WinLVVC_HF_singleChoiceAction.ImageName = "恢复";
			choiceActionItem12.BeginGroup = true;
			choiceActionItem12.Caption = "1.1、项目恢复(含财务数据)";
			choiceActionItem12.Data = "10";
			choiceActionItem12.ImageName = null;
			choiceActionItem12.Shortcut = null;
			choiceActionItem13.Caption = "1.2、项目数据导入(不含财务数据)";
			choiceActionItem13.Data = "11";
			choiceActionItem13.ImageName = null;
			choiceActionItem13.Shortcut = null;
			choiceActionItem14.Caption = "2、删除此项目全部工作记录";
			choiceActionItem14.Data = "12";
			choiceActionItem14.ImageName = null;
			choiceActionItem14.Shortcut = null;
			choiceActionItem15.Caption = "3、导入到当前项目及账套(项目重用,导入其他项目账套工作记录)";
			choiceActionItem15.Data = "13";
			choiceActionItem15.ImageName = null;
			choiceActionItem15.Shortcut = null;
			this.ZPPUBDBCWCX_WinLVVC_HF_singleChoiceAction.Items.Add(choiceActionItem12);
			this.ZPPUBDBCWCX_WinLVVC_HF_singleChoiceAction.Items.Add(choiceActionItem13);
			this.ZPPUBDBCWCX_WinLVVC_HF_singleChoiceAction.Items.Add(choiceActionItem14);
			this.ZPPUBDBCWCX_WinLVVC_HF_singleChoiceAction.Items.Add(choiceActionItem15);
			this.ZPPUBDBCWCX_WinLVVC_HF_singleChoiceAction.ItemType = DevExpress.ExpressApp.Actions.SingleChoiceActionItemType.ItemIsOperation;
			this.ZPPUBDBCWCX_WinLVVC_HF_singleChoiceAction.PaintStyle = DevExpress.ExpressApp.Templates.ActionItemPaintStyle.CaptionAndImage;
			this.ZPPUBDBCWCX_WinLVVC_HF_singleChoiceAction.Shortcut = null;
			this.ZPPUBDBCWCX_WinLVVC_HF_singleChoiceAction.Tag = null;
			this.ZPPUBDBCWCX_WinLVVC_HF_singleChoiceAction.TargetObjectsCriteria = null;
			this.ZPPUBDBCWCX_WinLVVC_HF_singleChoiceAction.TargetViewId = null;
			this.ZPPUBDBCWCX_WinLVVC_HF_singleChoiceAction.ToolTip = null;
			this.ZPPUBDBCWCX_WinLVVC_HF_singleChoiceAction.TypeOfView = null;
			this.ZPPUBDBCWCX_WinLVVC_HF_singleChoiceAction.Execute += new DevExpress.ExpressApp.Actions.SingleChoiceActionExecuteEventHandler(this.ZPPUBDBCWCX_WinLVVC_HF_singleChoiceAction_Execute);
			// 
			// ZPPUBDBCWCXAllBook_DSSR
			// 
			this.ZPPUBDBCWCXAllBook_DSSR.Caption = "导入数据";
			this.ZPPUBDBCWCXAllBook_DSSR.Category = "ZPTool3";
			this.ZPPUBDBCWCXAllBook_DSSR.ConfirmationMessage = null;
			this.ZPPUBDBCWCXAllBook_DSSR.Id = "ZPPUBDBCWCXAllBook_DSSR";
			this.ZPPUBDBCWCXAllBook_DSSR.ImageName = "客户";
			this.ZPPUBDBCWCXAllBook_DSSR.PaintStyle = DevExpress.ExpressApp.Templates.ActionItemPaintStyle.CaptionAndImage;
			this.ZPPUBDBCWCXAllBook_DSSR.Shortcut = null;
			this.ZPPUBDBCWCXAllBook_DSSR.Tag = null;
			this.ZPPUBDBCWCXAllBook_DSSR.TargetObjectsCriteria = null;
			this.ZPPUBDBCWCXAllBook_DSSR.TargetViewId = null;
			this.ZPPUBDBCWCXAllBook_DSSR.TypeOfView = typeof(DevExpress.ExpressApp.View);
			this.ZPPUBDBCWCXAllBook_DSSR.Execute += new DevExpress.ExpressApp.Actions.SimpleActionExecuteEventHandler(this.ZPPUBDBCWCXAllBook_DSSR_Execute);
			// 
			// ZPPUBDBCWCX_ZTQD
			// 
			this.ZPPUBDBCWCX_ZTQD.Caption = "账套清单";
			this.ZPPUBDBCWCX_ZTQD.Category = "ZPTool5";
			this.ZPPUBDBCWCX_ZTQD.ConfirmationMessage = null;
			this.ZPPUBDBCWCX_ZTQD.Id = "ZPPUBDBCWCX_ZTQD";
			this.ZPPUBDBCWCX_ZTQD.ImageName = "设置2";
			this.ZPPUBDBCWCX_ZTQD.PaintStyle = DevExpress.ExpressApp.Templates.ActionItemPaintStyle.CaptionAndImage;
			this.ZPPUBDBCWCX_ZTQD.SelectionDependencyType = DevExpress.ExpressApp.Actions.SelectionDependencyType.RequireSingleObject;
			this.ZPPUBDBCWCX_ZTQD.Shortcut = null;
			this.ZPPUBDBCWCX_ZTQD.Tag = null;
			this.ZPPUBDBCWCX_ZTQD.TargetObjectsCriteria = null;
			this.ZPPUBDBCWCX_ZTQD.TargetViewId = null;
			this.ZPPUBDBCWCX_ZTQD.ToolTip = "查看所有项目账套清单";
			this.ZPPUBDBCWCX_ZTQD.TypeOfView = typeof(DevExpress.ExpressApp.View);
			this.ZPPUBDBCWCX_ZTQD.Execute += new DevExpress.ExpressApp.Actions.SimpleActionExecuteEventHandler(this.ZPPUBDBCWCX_ZTQD_Execute);
			// 
			// ZPPUBDBCWCXAllBook_ZPPUBCustomer
			// 
			this.ZPPUBDBCWCXAllBook_ZPPUBCustomer.Caption = "被审单位";
			this.ZPPUBDBCWCXAllBook_ZPPUBCustomer.Category = "ZPTool3";
			this.ZPPUBDBCWCXAllBook_ZPPUBCustomer.ConfirmationMessage = null;
			this.ZPPUBDBCWCXAllBook_ZPPUBCustomer.Id = "ZPPUBDBCWCXAllBook_ZPPUBCustomer";
			this.ZPPUBDBCWCXAllBook_ZPPUBCustomer.ImageName = "客户";
			this.ZPPUBDBCWCXAllBook_ZPPUBCustomer.PaintStyle = DevExpress.ExpressApp.Templates.ActionItemPaintStyle.CaptionAndImage;
			this.ZPPUBDBCWCXAllBook_ZPPUBCustomer.Shortcut = null;
			this.ZPPUBDBCWCXAllBook_ZPPUBCustomer.Tag = null;
			this.ZPPUBDBCWCXAllBook_ZPPUBCustomer.TargetObjectsCriteria = null;
			this.ZPPUBDBCWCXAllBook_ZPPUBCustomer.TargetViewId = null;
			this.ZPPUBDBCWCXAllBook_ZPPUBCustomer.TypeOfView = typeof(DevExpress.ExpressApp.View);
			this.ZPPUBDBCWCXAllBook_ZPPUBCustomer.Execute += new DevExpress.ExpressApp.Actions.SimpleActionExecuteEventHandler(this.ZPPUBDBCWCXAllBook_ZPPUBCustomer_Execute);
			// 
			// ZPPUBDBCWCX_BookZL_ChoiceAction
			// 
			this.ZPPUBDBCWCX_BookZL_ChoiceAction.Caption = "清单整理";
			this.ZPPUBDBCWCX_BookZL_ChoiceAction.Category = "ZPTool5";
			this.ZPPUBDBCWCX_BookZL_ChoiceAction.ConfirmationMessage = null;
			this.ZPPUBDBCWCX_BookZL_ChoiceAction.Id = "ZPPUBDBCWCX_BookZL_ChoiceAction";
			this.ZPPUBDBCWCX_BookZL_ChoiceAction.ImageName = "报告8";
			choiceActionItem17.BeginGroup = true;
			choiceActionItem17.Caption = "1、重新整理：当前选择项目账套清单";
			choiceActionItem17.Data = "2";
			choiceActionItem18.Caption = "2、重新整理：全部项目账套清单(数据库版本升级)";
			choiceActionItem18.Data = "3";
			choiceActionItem19.Caption = "3、当前项目存放库数据库版本升级";
			choiceActionItem19.Data = "32";
			choiceActionItem20.Caption = "4、项目存放文件整理压缩";
			choiceActionItem20.Data = "5";
			choiceActionItem21.Caption = "5、Mysql数据库分区拆分到ZPCWDB02..ZPCWDB30";
			choiceActionItem21.Data = "61";
			choiceActionItem22.Caption = "6、服务器数据文件清单维护";
			choiceActionItem22.Data = "56";
			this.ZPPUBDBCWCX_BookZL_ChoiceAction.Items.Add(choiceActionItem17);
			this.ZPPUBDBCWCX_BookZL_ChoiceAction.Items.Add(choiceActionItem18);
			this.ZPPUBDBCWCX_BookZL_ChoiceAction.Items.Add(choiceActionItem19);
			this.ZPPUBDBCWCX_BookZL_ChoiceAction.Items.Add(choiceActionItem20);
			this.ZPPUBDBCWCX_BookZL_ChoiceAction.Items.Add(choiceActionItem21);
			this.ZPPUBDBCWCX_BookZL_ChoiceAction.Items.Add(choiceActionItem22);
			this.ZPPUBDBCWCX_BookZL_ChoiceAction.ItemType = DevExpress.ExpressApp.Actions.SingleChoiceActionItemType.ItemIsOperation;
			this.ZPPUBDBCWCX_BookZL_ChoiceAction.PaintStyle = DevExpress.ExpressApp.Templates.ActionItemPaintStyle.CaptionAndImage;
			this.ZPPUBDBCWCX_BookZL_ChoiceAction.Shortcut = null;
			this.ZPPUBDBCWCX_BookZL_ChoiceAction.Tag = null;
			this.ZPPUBDBCWCX_BookZL_ChoiceAction.TargetObjectsCriteria = null;
			this.ZPPUBDBCWCX_BookZL_ChoiceAction.TargetViewId = null;
			this.ZPPUBDBCWCX_BookZL_ChoiceAction.ToolTip = "项目账套清单整理";
			this.ZPPUBDBCWCX_BookZL_ChoiceAction.TypeOfView = null;
			this.ZPPUBDBCWCX_BookZL_ChoiceAction.Execute += new DevExpress.ExpressApp.Actions.SingleChoiceActionExecuteEventHandler(this.ZPPUBDBCWCX_BookZL_ChoiceAction_Execute);
			// 
			// 视图控制器属性
			// 
			this.TargetViewNesting = DevExpress.ExpressApp.Nesting.Root;
			this.TargetViewType = DevExpress.ExpressApp.ViewType.ListView;
			this.TypeOfView = typeof(DevExpress.ExpressApp.ListView);
		}

        #endregion

		private DevExpress.ExpressApp.Actions.SingleChoiceAction ZPPUBDBCWCX_WinLVVC_BF_singleChoiceAction;
		private DevExpress.ExpressApp.Actions.SingleChoiceAction ZPPUBDBCWCX_WinLVVC_HF_singleChoiceAction;
		private DevExpress.ExpressApp.Actions.SimpleAction ZPPUBDBCWCXAllBook_DSSR;
		private DevExpress.ExpressApp.Actions.SimpleAction ZPPUBDBCWCX_ZTQD;
		private DevExpress.ExpressApp.Actions.SimpleAction ZPPUBDBCWCXAllBook_ZPPUBCustomer;
		private DevExpress.ExpressApp.Actions.SingleChoiceAction ZPPUBDBCWCX_BookZL_ChoiceAction;
    }
}
