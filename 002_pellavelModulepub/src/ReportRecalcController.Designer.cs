namespace pellavel.Module.pub
{
    partial class ReportRecalcController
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

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ZPPUBAUDZJBBFX_LVVC_singleChoiceAction = new DevExpress.ExpressApp.Actions.SingleChoiceAction(this.components);
            // 
            // ZPPUBAUDZJBBFX_LVVC_singleChoiceAction
            // 
            this.ZPPUBAUDZJBBFX_LVVC_singleChoiceAction.Caption = "报表分析重算";
            this.ZPPUBAUDZJBBFX_LVVC_singleChoiceAction.Category = "ZPTool4";
            this.ZPPUBAUDZJBBFX_LVVC_singleChoiceAction.ConfirmationMessage = "你确定执行\"报表分析重算\"吗？";
            this.ZPPUBAUDZJBBFX_LVVC_singleChoiceAction.Id = "ZPPUBAUDZJBBFX_LVVC_singleChoiceAction";
            this.ZPPUBAUDZJBBFX_LVVC_singleChoiceAction.ImageName = "计算7";
            this.ZPPUBAUDZJBBFX_LVVC_singleChoiceAction.ItemType = DevExpress.ExpressApp.Actions.SingleChoiceActionItemType.ItemIsOperation;
            DevExpress.ExpressApp.Actions.ChoiceActionItem choiceActionItem1 = new DevExpress.ExpressApp.Actions.ChoiceActionItem();
            choiceActionItem1.Caption = "报表分析重算-不删除已有结果";
            choiceActionItem1.Data = "0";
            choiceActionItem1.ImageName = null;
            choiceActionItem1.Shortcut = null;
            DevExpress.ExpressApp.Actions.ChoiceActionItem choiceActionItem2 = new DevExpress.ExpressApp.Actions.ChoiceActionItem();
            choiceActionItem2.BeginGroup = true;
            choiceActionItem2.Caption = "报表分析重算-删除已有结果";
            choiceActionItem2.Data = "1";
            choiceActionItem2.ImageName = null;
            choiceActionItem2.Shortcut = null;
            this.ZPPUBAUDZJBBFX_LVVC_singleChoiceAction.Items.Add(choiceActionItem1);
            this.ZPPUBAUDZJBBFX_LVVC_singleChoiceAction.Items.Add(choiceActionItem2);
            this.ZPPUBAUDZJBBFX_LVVC_singleChoiceAction.PaintStyle = DevExpress.ExpressApp.Templates.ActionItemPaintStyle.Image;
            this.ZPPUBAUDZJBBFX_LVVC_singleChoiceAction.Shortcut = null;
            this.ZPPUBAUDZJBBFX_LVVC_singleChoiceAction.ShowItemsOnClick = true;
            this.ZPPUBAUDZJBBFX_LVVC_singleChoiceAction.Tag = null;
            this.ZPPUBAUDZJBBFX_LVVC_singleChoiceAction.TargetObjectsCriteria = null;
            this.ZPPUBAUDZJBBFX_LVVC_singleChoiceAction.TargetViewId = null;
            this.ZPPUBAUDZJBBFX_LVVC_singleChoiceAction.ToolTip = null;
            this.ZPPUBAUDZJBBFX_LVVC_singleChoiceAction.TypeOfView = null;
            this.ZPPUBAUDZJBBFX_LVVC_singleChoiceAction.Execute += new DevExpress.ExpressApp.Actions.SingleChoiceActionExecuteEventHandler(this.ZPPUBAUDZJBBFX_LVVC_singleChoiceAction_Execute);
            // 
            // ReportRecalcController
            // 
            this.TargetViewNesting = DevExpress.ExpressApp.Nesting.Root;
            this.TypeOfView = typeof(DevExpress.ExpressApp.View);

        }

        #endregion

        private DevExpress.ExpressApp.Actions.SingleChoiceAction ZPPUBAUDZJBBFX_LVVC_singleChoiceAction;
    }
}
