namespace pellavel.Module.pub
{
    partial class ZPAUDAccountYear_ListView_KMDZ_LVVC
    {
        private System.ComponentModel.IContainer components;

        private DevExpress.ExpressApp.Actions.SimpleAction ZPAUDAccountYear_ListView_KMDZ_LVVC_XSGDZ_SimpleAction;
        private DevExpress.ExpressApp.Actions.SimpleAction ZPAUDAccountYear_ListView_KMDZ_LVVC_NCTZ_SimpleAction;
        private DevExpress.ExpressApp.Actions.SingleChoiceAction ZPAUDAccountYear_ListView_KMDZ_LVVC_singleChoiceAction;
        private DevExpress.ExpressApp.Actions.SimpleAction ZPAUDAccountYear_ListView_KMDZ_LVVC_REJZ_SimpleAction;
        private DevExpress.ExpressApp.Actions.SingleChoiceAction ZPAUDAccountYear_ListView_KMDZ_LVVC_Move_SimpleAction;
        /// <summary>
        /// Initializes a new instance of ViewController.
        /// </summary>
        public ZPAUDAccountYear_ListView_KMDZ_LVVC()
        {
            this.InitializeComponent();
            base.RegisterActions(this.components);

            base.TargetViewId = "ZPAUDAccountYear_ListView_KMDZ";

        }

        protected override void OnActivated()
        {
            base.OnActivated();

            bool Flag_NEW = !ZPUtilsCore.Test_QueryView(this.View);

            this.ZPAUDAccountYear_ListView_KMDZ_LVVC_singleChoiceAction.Active.SetItemValue("ZPEnaled", Flag_NEW);
            this.ZPAUDAccountYear_ListView_KMDZ_LVVC_XSGDZ_SimpleAction.Active.SetItemValue("ZPEnaled", Flag_NEW);
            this.ZPAUDAccountYear_ListView_KMDZ_LVVC_REJZ_SimpleAction.Active.SetItemValue("ZPEnaled", Flag_NEW);

            this.ZPAUDAccountYear_ListView_KMDZ_LVVC_Move_SimpleAction.Active.SetItemValue("ZPEnaled", Flag_NEW);
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ZPAUDAccountYear_ListView_KMDZ_LVVC_XSGDZ_SimpleAction = new DevExpress.ExpressApp.Actions.SimpleAction(this.components);
            this.ZPAUDAccountYear_ListView_KMDZ_LVVC_NCTZ_SimpleAction = new DevExpress.ExpressApp.Actions.SimpleAction(this.components);
            DevExpress.ExpressApp.Actions.ChoiceActionItem choiceActionItem1 = new DevExpress.ExpressApp.Actions.ChoiceActionItem();
            DevExpress.ExpressApp.Actions.ChoiceActionItem choiceActionItem2 = new DevExpress.ExpressApp.Actions.ChoiceActionItem();
            DevExpress.ExpressApp.Actions.ChoiceActionItem choiceActionItem3 = new DevExpress.ExpressApp.Actions.ChoiceActionItem();
            DevExpress.ExpressApp.Actions.ChoiceActionItem choiceActionItem4 = new DevExpress.ExpressApp.Actions.ChoiceActionItem();
            DevExpress.ExpressApp.Actions.ChoiceActionItem choiceActionItem5 = new DevExpress.ExpressApp.Actions.ChoiceActionItem();
            this.ZPAUDAccountYear_ListView_KMDZ_LVVC_REJZ_SimpleAction = new DevExpress.ExpressApp.Actions.SimpleAction(this.components);
            this.ZPAUDAccountYear_ListView_KMDZ_LVVC_Move_SimpleAction = new DevExpress.ExpressApp.Actions.SingleChoiceAction(this.components);
            // 
            // ZPAUDAccountYear_ListView_KMDZ_LVVC_XSGDZ_SimpleAction
            // 
            this.ZPAUDAccountYear_ListView_KMDZ_LVVC_XSGDZ_SimpleAction.Caption = "需手工对照";
            this.ZPAUDAccountYear_ListView_KMDZ_LVVC_XSGDZ_SimpleAction.Category = "ZPTool2";
            this.ZPAUDAccountYear_ListView_KMDZ_LVVC_XSGDZ_SimpleAction.ConfirmationMessage = null;
            this.ZPAUDAccountYear_ListView_KMDZ_LVVC_XSGDZ_SimpleAction.Id = "ZPAUDAccountYear_ListView_KMDZ_LVVC_XSGDZ_SimpleAction";
            this.ZPAUDAccountYear_ListView_KMDZ_LVVC_XSGDZ_SimpleAction.ImageName = "汇总";
            this.ZPAUDAccountYear_ListView_KMDZ_LVVC_XSGDZ_SimpleAction.PaintStyle = DevExpress.ExpressApp.Templates.ActionItemPaintStyle.Image;
            this.ZPAUDAccountYear_ListView_KMDZ_LVVC_XSGDZ_SimpleAction.Shortcut = null;
            this.ZPAUDAccountYear_ListView_KMDZ_LVVC_XSGDZ_SimpleAction.Tag = null;
            this.ZPAUDAccountYear_ListView_KMDZ_LVVC_XSGDZ_SimpleAction.TargetObjectsCriteria = null;
            this.ZPAUDAccountYear_ListView_KMDZ_LVVC_XSGDZ_SimpleAction.TargetViewId = "";
            this.ZPAUDAccountYear_ListView_KMDZ_LVVC_XSGDZ_SimpleAction.ToolTip = null;
            this.ZPAUDAccountYear_ListView_KMDZ_LVVC_XSGDZ_SimpleAction.TypeOfView = null;
            this.ZPAUDAccountYear_ListView_KMDZ_LVVC_XSGDZ_SimpleAction.Execute += new DevExpress.ExpressApp.Actions.SimpleActionExecuteEventHandler(this.ZPAUDAccountYear_ListView_KMDZ_LVVC_XSGDZ_SimpleAction_Execute);
            // 
            // ZPAUDAccountYear_ListView_KMDZ_LVVC_NCTZ_SimpleAction
            // 
            this.ZPAUDAccountYear_ListView_KMDZ_LVVC_NCTZ_SimpleAction.Caption = "年初调整";
            this.ZPAUDAccountYear_ListView_KMDZ_LVVC_NCTZ_SimpleAction.Category = "ZPTool3";
            this.ZPAUDAccountYear_ListView_KMDZ_LVVC_NCTZ_SimpleAction.ConfirmationMessage = null;
            this.ZPAUDAccountYear_ListView_KMDZ_LVVC_NCTZ_SimpleAction.Id = "ZPAUDAccountYear_ListView_KMDZ_LVVC_NCTZ_SimpleAction";
            this.ZPAUDAccountYear_ListView_KMDZ_LVVC_NCTZ_SimpleAction.ImageName = "科目";
            this.ZPAUDAccountYear_ListView_KMDZ_LVVC_NCTZ_SimpleAction.PaintStyle = DevExpress.ExpressApp.Templates.ActionItemPaintStyle.Image;
            this.ZPAUDAccountYear_ListView_KMDZ_LVVC_NCTZ_SimpleAction.Shortcut = null;
            this.ZPAUDAccountYear_ListView_KMDZ_LVVC_NCTZ_SimpleAction.Tag = null;
            this.ZPAUDAccountYear_ListView_KMDZ_LVVC_NCTZ_SimpleAction.TargetObjectsCriteria = null;
            this.ZPAUDAccountYear_ListView_KMDZ_LVVC_NCTZ_SimpleAction.TargetViewId = "";
            this.ZPAUDAccountYear_ListView_KMDZ_LVVC_NCTZ_SimpleAction.ToolTip = null;
            this.ZPAUDAccountYear_ListView_KMDZ_LVVC_NCTZ_SimpleAction.TypeOfView = null;
            this.ZPAUDAccountYear_ListView_KMDZ_LVVC_NCTZ_SimpleAction.Execute += new DevExpress.ExpressApp.Actions.SimpleActionExecuteEventHandler(this.ZPAUDAccountYear_ListView_KMDZ_LVVC_NCTZ_SimpleAction_Execute);
            // 
            // ZPAUDAccountYear_ListView_KMDZ_LVVC_REJZ_SimpleAction
            // 
            this.ZPAUDAccountYear_ListView_KMDZ_LVVC_REJZ_SimpleAction.Caption = "重新记账";
            this.ZPAUDAccountYear_ListView_KMDZ_LVVC_REJZ_SimpleAction.Category = "ZPTool3";
            this.ZPAUDAccountYear_ListView_KMDZ_LVVC_REJZ_SimpleAction.ConfirmationMessage = null;
            this.ZPAUDAccountYear_ListView_KMDZ_LVVC_REJZ_SimpleAction.Id = "ZPAUDAccountYear_ListView_KMDZ_LVVC_REJZ_SimpleAction";
            this.ZPAUDAccountYear_ListView_KMDZ_LVVC_REJZ_SimpleAction.ImageName = "汇总";
            this.ZPAUDAccountYear_ListView_KMDZ_LVVC_REJZ_SimpleAction.PaintStyle = DevExpress.ExpressApp.Templates.ActionItemPaintStyle.Image;
            this.ZPAUDAccountYear_ListView_KMDZ_LVVC_REJZ_SimpleAction.SelectionDependencyType = DevExpress.ExpressApp.Actions.SelectionDependencyType.RequireSingleObject;
            this.ZPAUDAccountYear_ListView_KMDZ_LVVC_REJZ_SimpleAction.Shortcut = null;
            this.ZPAUDAccountYear_ListView_KMDZ_LVVC_REJZ_SimpleAction.Tag = null;
            this.ZPAUDAccountYear_ListView_KMDZ_LVVC_REJZ_SimpleAction.TargetObjectsCriteria = null;
            this.ZPAUDAccountYear_ListView_KMDZ_LVVC_REJZ_SimpleAction.TargetViewId = "";
            this.ZPAUDAccountYear_ListView_KMDZ_LVVC_REJZ_SimpleAction.ToolTip = "重新记账当前年度";
            this.ZPAUDAccountYear_ListView_KMDZ_LVVC_REJZ_SimpleAction.TypeOfView = null;
            this.ZPAUDAccountYear_ListView_KMDZ_LVVC_REJZ_SimpleAction.Execute += new DevExpress.ExpressApp.Actions.SimpleActionExecuteEventHandler(this.ZPAUDAccountYear_ListView_KMDZ_LVVC_REJZ_SimpleAction_Execute);
            // 
            // ZPAUDAccountYear_ListView_KMDZ_LVVC_Move_SimpleAction
            // 
            this.ZPAUDAccountYear_ListView_KMDZ_LVVC_Move_SimpleAction.Caption = "滚至下期";
            this.ZPAUDAccountYear_ListView_KMDZ_LVVC_Move_SimpleAction.Category = "ZPTool4";
            this.ZPAUDAccountYear_ListView_KMDZ_LVVC_Move_SimpleAction.ConfirmationMessage = "你确定执行数据滚动操作吗？";
            this.ZPAUDAccountYear_ListView_KMDZ_LVVC_Move_SimpleAction.Id = "ZPAUDAccountYear_ListView_KMDZ_LVVC_Move_SimpleAction";
            this.ZPAUDAccountYear_ListView_KMDZ_LVVC_Move_SimpleAction.ImageName = "下载";
            choiceActionItem1.BeginGroup = true;
            choiceActionItem1.Caption = "【科目数据】滚至下期";
            choiceActionItem1.Data = "1";
            choiceActionItem1.ImageName = null;
            choiceActionItem1.Shortcut = null;
            choiceActionItem1.ToolTip = null;
            choiceActionItem2.Caption = "【辅助核算数据】滚至下期";
            choiceActionItem2.Data = "2";
            choiceActionItem2.ImageName = null;
            choiceActionItem2.Shortcut = null;
            choiceActionItem2.ToolTip = null;
            choiceActionItem3.Caption = "【外币数量数据】滚至下期";
            choiceActionItem3.Data = "3";
            choiceActionItem3.ImageName = null;
            choiceActionItem3.Shortcut = null;
            choiceActionItem3.ToolTip = null;
            choiceActionItem4.Caption = "【科目、外币数量、辅助核算数据】滚至下期";
            choiceActionItem4.Data = "0";
            choiceActionItem4.ImageName = null;
            choiceActionItem4.Shortcut = null;
            choiceActionItem4.ToolTip = null;
            choiceActionItem5.Caption = "所有年度数据滚至下期";
            choiceActionItem5.Data = "All";
            choiceActionItem5.ImageName = null;
            choiceActionItem5.Shortcut = null;
            choiceActionItem5.ToolTip = null;
            this.ZPAUDAccountYear_ListView_KMDZ_LVVC_Move_SimpleAction.Items.Add(choiceActionItem1);
            this.ZPAUDAccountYear_ListView_KMDZ_LVVC_Move_SimpleAction.Items.Add(choiceActionItem2);
            this.ZPAUDAccountYear_ListView_KMDZ_LVVC_Move_SimpleAction.Items.Add(choiceActionItem3);
            this.ZPAUDAccountYear_ListView_KMDZ_LVVC_Move_SimpleAction.Items.Add(choiceActionItem4);
            this.ZPAUDAccountYear_ListView_KMDZ_LVVC_Move_SimpleAction.Items.Add(choiceActionItem5);
            this.ZPAUDAccountYear_ListView_KMDZ_LVVC_Move_SimpleAction.ItemType = DevExpress.ExpressApp.Actions.SingleChoiceActionItemType.ItemIsOperation;
            this.ZPAUDAccountYear_ListView_KMDZ_LVVC_Move_SimpleAction.PaintStyle = DevExpress.ExpressApp.Templates.ActionItemPaintStyle.Image;
            this.ZPAUDAccountYear_ListView_KMDZ_LVVC_Move_SimpleAction.SelectionDependencyType = DevExpress.ExpressApp.Actions.SelectionDependencyType.RequireSingleObject;
            this.ZPAUDAccountYear_ListView_KMDZ_LVVC_Move_SimpleAction.ShowItemsOnClick = true;
            this.ZPAUDAccountYear_ListView_KMDZ_LVVC_Move_SimpleAction.Shortcut = null;
            this.ZPAUDAccountYear_ListView_KMDZ_LVVC_Move_SimpleAction.Tag = null;
            this.ZPAUDAccountYear_ListView_KMDZ_LVVC_Move_SimpleAction.TargetObjectsCriteria = null;
            this.ZPAUDAccountYear_ListView_KMDZ_LVVC_Move_SimpleAction.TargetViewId = null;
            this.ZPAUDAccountYear_ListView_KMDZ_LVVC_Move_SimpleAction.ToolTip = null;
            this.ZPAUDAccountYear_ListView_KMDZ_LVVC_Move_SimpleAction.TypeOfView = null;
            this.ZPAUDAccountYear_ListView_KMDZ_LVVC_Move_SimpleAction.Execute += new DevExpress.ExpressApp.Actions.SingleChoiceActionExecuteEventHandler(this.ZPAUDAccountYear_ListView_KMSZ_MoveNextNian__singleChoiceAction_Execute);
            // 
            // ZPAUDAccountYear_ListView_KMDZ_LVVC_singleChoiceAction
            // 
            DevExpress.ExpressApp.Actions.ChoiceActionItem choiceActionItem6 = new DevExpress.ExpressApp.Actions.ChoiceActionItem();
            DevExpress.ExpressApp.Actions.ChoiceActionItem choiceActionItem7 = new DevExpress.ExpressApp.Actions.ChoiceActionItem();
            DevExpress.ExpressApp.Actions.ChoiceActionItem choiceActionItem8 = new DevExpress.ExpressApp.Actions.ChoiceActionItem();
            DevExpress.ExpressApp.Actions.ChoiceActionItem choiceActionItem9 = new DevExpress.ExpressApp.Actions.ChoiceActionItem();
            DevExpress.ExpressApp.Actions.ChoiceActionItem choiceActionItem10 = new DevExpress.ExpressApp.Actions.ChoiceActionItem();
            DevExpress.ExpressApp.Actions.ChoiceActionItem choiceActionItem11 = new DevExpress.ExpressApp.Actions.ChoiceActionItem();
            DevExpress.ExpressApp.Actions.ChoiceActionItem choiceActionItem12 = new DevExpress.ExpressApp.Actions.ChoiceActionItem();
            DevExpress.ExpressApp.Actions.ChoiceActionItem choiceActionItem13 = new DevExpress.ExpressApp.Actions.ChoiceActionItem();
            DevExpress.ExpressApp.Actions.ChoiceActionItem choiceActionItem14 = new DevExpress.ExpressApp.Actions.ChoiceActionItem();
            DevExpress.ExpressApp.Actions.ChoiceActionItem choiceActionItem15 = new DevExpress.ExpressApp.Actions.ChoiceActionItem();
            DevExpress.ExpressApp.Actions.ChoiceActionItem choiceActionItem16 = new DevExpress.ExpressApp.Actions.ChoiceActionItem();
            DevExpress.ExpressApp.Actions.ChoiceActionItem choiceActionItem17 = new DevExpress.ExpressApp.Actions.ChoiceActionItem();
            DevExpress.ExpressApp.Actions.ChoiceActionItem choiceActionItem18 = new DevExpress.ExpressApp.Actions.ChoiceActionItem();
            DevExpress.ExpressApp.Actions.ChoiceActionItem choiceActionItem19 = new DevExpress.ExpressApp.Actions.ChoiceActionItem();
            DevExpress.ExpressApp.Actions.ChoiceActionItem choiceActionItem20 = new DevExpress.ExpressApp.Actions.ChoiceActionItem();
            DevExpress.ExpressApp.Actions.ChoiceActionItem choiceActionItem21 = new DevExpress.ExpressApp.Actions.ChoiceActionItem();
            DevExpress.ExpressApp.Actions.ChoiceActionItem choiceActionItem22 = new DevExpress.ExpressApp.Actions.ChoiceActionItem();
            DevExpress.ExpressApp.Actions.ChoiceActionItem choiceActionItem23 = new DevExpress.ExpressApp.Actions.ChoiceActionItem();
            DevExpress.ExpressApp.Actions.ChoiceActionItem choiceActionItem24 = new DevExpress.ExpressApp.Actions.ChoiceActionItem();
            DevExpress.ExpressApp.Actions.ChoiceActionItem choiceActionItem25 = new DevExpress.ExpressApp.Actions.ChoiceActionItem();
            DevExpress.ExpressApp.Actions.ChoiceActionItem choiceActionItem26 = new DevExpress.ExpressApp.Actions.ChoiceActionItem();
            DevExpress.ExpressApp.Actions.ChoiceActionItem choiceActionItem27 = new DevExpress.ExpressApp.Actions.ChoiceActionItem();
            DevExpress.ExpressApp.Actions.ChoiceActionItem choiceActionItem28 = new DevExpress.ExpressApp.Actions.ChoiceActionItem();
            DevExpress.ExpressApp.Actions.ChoiceActionItem choiceActionItem29 = new DevExpress.ExpressApp.Actions.ChoiceActionItem();
            this.ZPAUDAccountYear_ListView_KMDZ_LVVC_singleChoiceAction = new DevExpress.ExpressApp.Actions.SingleChoiceAction(this.components);
            // 
            // ZPAUDAccountYear_ListView_KMDZ_LVVC_singleChoiceAction
            // 
            this.ZPAUDAccountYear_ListView_KMDZ_LVVC_singleChoiceAction.ShowItemsOnClick = true;
            this.ZPAUDAccountYear_ListView_KMDZ_LVVC_singleChoiceAction.Caption = "手工跨年调整";
            this.ZPAUDAccountYear_ListView_KMDZ_LVVC_singleChoiceAction.Category = "ZPTool4";
            this.ZPAUDAccountYear_ListView_KMDZ_LVVC_singleChoiceAction.ConfirmationMessage = null;
            this.ZPAUDAccountYear_ListView_KMDZ_LVVC_singleChoiceAction.Id = "ZPAUDAccountYear_ListView_KMDZ_LVVC_singleChoiceAction";
            this.ZPAUDAccountYear_ListView_KMDZ_LVVC_singleChoiceAction.ImageName = "检查3";
            choiceActionItem6.Caption = "1.1、跨年科目调整";
            choiceActionItem6.Data = "1.1";
            choiceActionItem6.ImageName = null;
            choiceActionItem6.Shortcut = null;
            choiceActionItem6.ToolTip = null;
            choiceActionItem7.BeginGroup = true;
            choiceActionItem7.Caption = "1.2、核算对象信息";
            choiceActionItem7.Data = "1.2";
            choiceActionItem7.ImageName = null;
            choiceActionItem7.Shortcut = null;
            choiceActionItem7.ToolTip = null;
            choiceActionItem8.Caption = "2.1、增加科目";
            choiceActionItem8.Data = "2.1";
            choiceActionItem8.ImageName = null;
            choiceActionItem8.Shortcut = null;
            choiceActionItem8.ToolTip = null;
            choiceActionItem9.Caption = "2.2、增加、修改凭证";
            choiceActionItem9.Data = "2.2";
            choiceActionItem9.ImageName = null;
            choiceActionItem9.Shortcut = null;
            choiceActionItem9.ToolTip = null;
            choiceActionItem10.Caption = "3.1、凭证类别";
            choiceActionItem10.Data = "3.1";
            choiceActionItem10.ImageName = null;
            choiceActionItem10.Shortcut = null;
            choiceActionItem10.ToolTip = null;
            choiceActionItem11.Caption = "3.2、币种";
            choiceActionItem11.Data = "3.2";
            choiceActionItem11.ImageName = null;
            choiceActionItem11.Shortcut = null;
            choiceActionItem11.ToolTip = null;
            choiceActionItem29.Caption = "3.3、核算类别";
            choiceActionItem29.Data = "3.3";
            choiceActionItem12.Caption = "3.4、外币、数量年初";
            choiceActionItem12.Data = "3.4";
            choiceActionItem12.ImageName = null;
            choiceActionItem13.Caption = "本年";
            choiceActionItem13.Data = "WBBN";
            choiceActionItem13.ImageName = null;
            choiceActionItem13.Shortcut = null;
            choiceActionItem13.ToolTip = null;
            choiceActionItem14.Caption = "去年";
            choiceActionItem14.Data = "WBSN";
            choiceActionItem14.ImageName = null;
            choiceActionItem14.Shortcut = null;
            choiceActionItem14.ToolTip = null;
            choiceActionItem15.Caption = "前年";
            choiceActionItem15.Data = "WBQN";
            choiceActionItem15.ImageName = null;
            choiceActionItem15.Shortcut = null;
            choiceActionItem15.ToolTip = null;
            choiceActionItem16.Caption = "倒数第四年";
            choiceActionItem16.Data = "WB4";
            choiceActionItem16.ImageName = null;
            choiceActionItem16.Shortcut = null;
            choiceActionItem16.ToolTip = null;
            choiceActionItem17.Caption = "倒数第五年";
            choiceActionItem17.Data = "WB5";
            choiceActionItem17.ImageName = null;
            choiceActionItem17.Shortcut = null;
            choiceActionItem17.ToolTip = null;
            choiceActionItem12.Items.Add(choiceActionItem13);
            choiceActionItem12.Items.Add(choiceActionItem14);
            choiceActionItem12.Items.Add(choiceActionItem15);
            choiceActionItem12.Items.Add(choiceActionItem16);
            choiceActionItem12.Items.Add(choiceActionItem17);
            choiceActionItem12.Shortcut = null;
            choiceActionItem12.ToolTip = null;
            choiceActionItem18.Caption = "3.5、辅助核算年初";
            choiceActionItem18.Data = "3.5";
            choiceActionItem18.ImageName = null;
            choiceActionItem19.Caption = "本年";
            choiceActionItem19.Data = "HSBN";
            choiceActionItem19.ImageName = null;
            choiceActionItem19.Shortcut = null;
            choiceActionItem19.ToolTip = null;
            choiceActionItem20.Caption = "去年";
            choiceActionItem20.Data = "HSSN";
            choiceActionItem20.ImageName = null;
            choiceActionItem20.Shortcut = null;
            choiceActionItem20.ToolTip = null;
            choiceActionItem21.Caption = "前年";
            choiceActionItem21.Data = "HSQN";
            choiceActionItem21.ImageName = null;
            choiceActionItem21.Shortcut = null;
            choiceActionItem21.ToolTip = null;
            choiceActionItem22.Caption = "倒数第四年";
            choiceActionItem22.Data = "HS4";
            choiceActionItem22.ImageName = null;
            choiceActionItem22.Shortcut = null;
            choiceActionItem22.ToolTip = null;
            choiceActionItem23.Caption = "倒数第五年";
            choiceActionItem23.Data = "HS5";
            choiceActionItem23.ImageName = null;
            choiceActionItem23.Shortcut = null;
            choiceActionItem23.ToolTip = null;
            choiceActionItem18.Items.Add(choiceActionItem19);
            choiceActionItem18.Items.Add(choiceActionItem20);
            choiceActionItem18.Items.Add(choiceActionItem21);
            choiceActionItem18.Items.Add(choiceActionItem22);
            choiceActionItem18.Items.Add(choiceActionItem23);
            choiceActionItem18.Shortcut = null;
            choiceActionItem18.ToolTip = null;
            choiceActionItem24.Caption = "3.6、重新生成科目全称";
            choiceActionItem24.Data = "3.6";
            choiceActionItem24.ImageName = null;
            choiceActionItem24.Shortcut = null;
            choiceActionItem24.ToolTip = null;
            choiceActionItem25.Caption = "3.7、年度损益结转";
            choiceActionItem25.Data = "3.7";
            choiceActionItem25.ImageName = null;
            choiceActionItem25.Shortcut = null;
            choiceActionItem25.ToolTip = null;
            this.ZPAUDAccountYear_ListView_KMDZ_LVVC_singleChoiceAction.Items.Add(choiceActionItem6);
            this.ZPAUDAccountYear_ListView_KMDZ_LVVC_singleChoiceAction.Items.Add(choiceActionItem7);
            this.ZPAUDAccountYear_ListView_KMDZ_LVVC_singleChoiceAction.Items.Add(choiceActionItem8);
            this.ZPAUDAccountYear_ListView_KMDZ_LVVC_singleChoiceAction.Items.Add(choiceActionItem9);
            this.ZPAUDAccountYear_ListView_KMDZ_LVVC_singleChoiceAction.Items.Add(choiceActionItem10);
            this.ZPAUDAccountYear_ListView_KMDZ_LVVC_singleChoiceAction.Items.Add(choiceActionItem11);
            this.ZPAUDAccountYear_ListView_KMDZ_LVVC_singleChoiceAction.Items.Add(choiceActionItem29);
            this.ZPAUDAccountYear_ListView_KMDZ_LVVC_singleChoiceAction.Items.Add(choiceActionItem12);
            this.ZPAUDAccountYear_ListView_KMDZ_LVVC_singleChoiceAction.Items.Add(choiceActionItem18);
            this.ZPAUDAccountYear_ListView_KMDZ_LVVC_singleChoiceAction.Items.Add(choiceActionItem24);
            this.ZPAUDAccountYear_ListView_KMDZ_LVVC_singleChoiceAction.Items.Add(choiceActionItem25);
            this.ZPAUDAccountYear_ListView_KMDZ_LVVC_singleChoiceAction.ItemType = DevExpress.ExpressApp.Actions.SingleChoiceActionItemType.ItemIsOperation;
            this.ZPAUDAccountYear_ListView_KMDZ_LVVC_singleChoiceAction.PaintStyle = DevExpress.ExpressApp.Templates.ActionItemPaintStyle.Image;
            this.ZPAUDAccountYear_ListView_KMDZ_LVVC_singleChoiceAction.Shortcut = null;
            this.ZPAUDAccountYear_ListView_KMDZ_LVVC_singleChoiceAction.Tag = null;
            this.ZPAUDAccountYear_ListView_KMDZ_LVVC_singleChoiceAction.TargetObjectsCriteria = null;
            this.ZPAUDAccountYear_ListView_KMDZ_LVVC_singleChoiceAction.TargetViewId = null;
            this.ZPAUDAccountYear_ListView_KMDZ_LVVC_singleChoiceAction.ToolTip = null;
            this.ZPAUDAccountYear_ListView_KMDZ_LVVC_singleChoiceAction.TypeOfView = null;
            this.ZPAUDAccountYear_ListView_KMDZ_LVVC_singleChoiceAction.Execute += new DevExpress.ExpressApp.Actions.SingleChoiceActionExecuteEventHandler(this.ZPAUDAccountYear_ListView_KMDZ_LVVC_singleChoiceAction_Execute);
            // 
            // ZPAUDAccountYear_ListView_KMDZ_LVVC
            // 
            this.TargetViewType = DevExpress.ExpressApp.ViewType.ListView;
            this.TypeOfView = typeof(DevExpress.ExpressApp.ListView);

        }
        #endregion
    }
}
