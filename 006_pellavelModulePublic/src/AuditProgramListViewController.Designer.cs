namespace pellavel.Module.Public
{
    partial class AuditProgramListViewController
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ZPPUBCWCXSJFAZX_DQMB_SimpleAction = new DevExpress.ExpressApp.Actions.SingleChoiceAction(this.components);
            // 
            // ZPPUBCWCXSJFAZX_DQMB_SimpleAction
            // 
            this.ZPPUBCWCXSJFAZX_DQMB_SimpleAction.ShowItemsOnClick = true;
            this.ZPPUBCWCXSJFAZX_DQMB_SimpleAction.Caption = "读取审计方案模板";
            this.ZPPUBCWCXSJFAZX_DQMB_SimpleAction.Category = "ZPTool1";
            this.ZPPUBCWCXSJFAZX_DQMB_SimpleAction.ConfirmationMessage = null;
            this.ZPPUBCWCXSJFAZX_DQMB_SimpleAction.Id = "ZPPUBCWCXSJFAZX_DQMB_SimpleAction";
            this.ZPPUBCWCXSJFAZX_DQMB_SimpleAction.ImageName = "报告8";
            DevExpress.ExpressApp.Actions.ChoiceActionItem choiceActionItem1 = new DevExpress.ExpressApp.Actions.ChoiceActionItem();
            choiceActionItem1.Caption = "1、读取审计方案模板";
            choiceActionItem1.Data = "1";
            DevExpress.ExpressApp.Actions.ChoiceActionItem choiceActionItem2 = new DevExpress.ExpressApp.Actions.ChoiceActionItem();
            choiceActionItem2.Caption = "2、读取审计方案流程设计";
            choiceActionItem2.Data = "2";
            DevExpress.ExpressApp.Actions.ChoiceActionItem choiceActionItem3 = new DevExpress.ExpressApp.Actions.ChoiceActionItem();
            choiceActionItem3.BeginGroup = true;
            choiceActionItem3.Caption = "3、审计方案模板维护";
            choiceActionItem3.Data = "3";
            DevExpress.ExpressApp.Actions.ChoiceActionItem choiceActionItem4 = new DevExpress.ExpressApp.Actions.ChoiceActionItem();
            choiceActionItem4.Caption = "4、审计方案流程设计模板维护";
            choiceActionItem4.Data = "4";
            DevExpress.ExpressApp.Actions.ChoiceActionItem choiceActionItem5 = new DevExpress.ExpressApp.Actions.ChoiceActionItem();
            choiceActionItem5.BeginGroup = true;
            choiceActionItem5.Caption = "5、我分工的审计方案";
            choiceActionItem5.Data = "5";
            DevExpress.ExpressApp.Actions.ChoiceActionItem choiceActionItem6 = new DevExpress.ExpressApp.Actions.ChoiceActionItem();
            choiceActionItem6.Caption = "6、当前项目审计方案执行";
            choiceActionItem6.Data = "6";
            this.ZPPUBCWCXSJFAZX_DQMB_SimpleAction.Items.Add(choiceActionItem1);
            this.ZPPUBCWCXSJFAZX_DQMB_SimpleAction.Items.Add(choiceActionItem2);
            this.ZPPUBCWCXSJFAZX_DQMB_SimpleAction.Items.Add(choiceActionItem3);
            this.ZPPUBCWCXSJFAZX_DQMB_SimpleAction.Items.Add(choiceActionItem4);
            this.ZPPUBCWCXSJFAZX_DQMB_SimpleAction.Items.Add(choiceActionItem5);
            this.ZPPUBCWCXSJFAZX_DQMB_SimpleAction.Items.Add(choiceActionItem6);
            this.ZPPUBCWCXSJFAZX_DQMB_SimpleAction.ItemType = DevExpress.ExpressApp.Actions.SingleChoiceActionItemType.ItemIsOperation;
            this.ZPPUBCWCXSJFAZX_DQMB_SimpleAction.ImageName = "组合";
            this.ZPPUBCWCXSJFAZX_DQMB_SimpleAction.Category = "ZPTool4";
            this.ZPPUBCWCXSJFAZX_DQMB_SimpleAction.PaintStyle = DevExpress.ExpressApp.Templates.ActionItemPaintStyle.CaptionAndImage;
            this.ZPPUBCWCXSJFAZX_DQMB_SimpleAction.Shortcut = null;
            this.ZPPUBCWCXSJFAZX_DQMB_SimpleAction.Tag = null;
            this.ZPPUBCWCXSJFAZX_DQMB_SimpleAction.TargetObjectsCriteria = null;
            this.ZPPUBCWCXSJFAZX_DQMB_SimpleAction.TargetViewId = null;
            this.ZPPUBCWCXSJFAZX_DQMB_SimpleAction.TypeOfView = null;
            this.ZPPUBCWCXSJFAZX_DQMB_SimpleAction.Execute += new DevExpress.ExpressApp.Actions.SingleChoiceActionExecuteEventHandler(this.ZPPUBCWCXSJFAZX_DQMB_SimpleAction_Execute);

            this.TargetViewType = DevExpress.ExpressApp.ViewType.ListView;
            this.TypeOfView = typeof(DevExpress.ExpressApp.ListView);
        }

        #endregion

        private DevExpress.ExpressApp.Actions.SingleChoiceAction ZPPUBCWCXSJFAZX_DQMB_SimpleAction;
    }
}
