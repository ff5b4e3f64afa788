using DevExpress.ExpressApp;

namespace pellavel.Module.Public {
    public partial class ZPAUDAccountBookSelVC : ViewController {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components;
        private DevExpress.ExpressApp.Actions.SimpleAction ZPAUDAccountBookSelVC_SimpleAction;
        private DevExpress.ExpressApp.Actions.SimpleAction ZPAUDAccountBookSelVC_YSSJ_SimpleAction;
        private DevExpress.ExpressApp.Actions.SingleChoiceAction ZPAUDAccountBookSelVC_QXKN_SimpleAction;
        private DevExpress.ExpressApp.Actions.SimpleAction ZPAUDAccountBookSelVC_GZJL_SimpleAction;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            DevExpress.ExpressApp.Actions.ChoiceActionItem choiceActionItem1 = new DevExpress.ExpressApp.Actions.ChoiceActionItem();
            DevExpress.ExpressApp.Actions.ChoiceActionItem choiceActionItem2 = new DevExpress.ExpressApp.Actions.ChoiceActionItem();
            DevExpress.ExpressApp.Actions.ChoiceActionItem choiceActionItem3 = new DevExpress.ExpressApp.Actions.ChoiceActionItem();
            DevExpress.ExpressApp.Actions.ChoiceActionItem choiceActionItem4 = new DevExpress.ExpressApp.Actions.ChoiceActionItem();
            DevExpress.ExpressApp.Actions.ChoiceActionItem choiceActionItem5 = new DevExpress.ExpressApp.Actions.ChoiceActionItem();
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
            this.ZPAUDAccountBookSelVC_SimpleAction = new DevExpress.ExpressApp.Actions.SimpleAction(this.components);
            this.ZPAUDAccountBookSelVC_YSSJ_SimpleAction = new DevExpress.ExpressApp.Actions.SimpleAction(this.components);
            this.ZPAUDAccountBookSelVC_QXKN_SimpleAction = new DevExpress.ExpressApp.Actions.SingleChoiceAction(this.components);
            this.ZPAUDAccountBookSelVC_QXKN_SimpleAction.ShowItemsOnClick = true;
            this.ZPAUDAccountBookSelVC_GZJL_SimpleAction = new DevExpress.ExpressApp.Actions.SimpleAction(this.components);
            // 
            // ZPAUDAccountBookSelVC_SimpleAction
            // 
            this.ZPAUDAccountBookSelVC_SimpleAction.Caption = "选择此账套";
            this.ZPAUDAccountBookSelVC_SimpleAction.Category = "ZPTool2";
            this.ZPAUDAccountBookSelVC_SimpleAction.ConfirmationMessage = null;
            this.ZPAUDAccountBookSelVC_SimpleAction.Id = "ZPAUDAccountBookSelVC_SimpleAction";
            this.ZPAUDAccountBookSelVC_SimpleAction.ImageName = "选择";
            this.ZPAUDAccountBookSelVC_SimpleAction.PaintStyle = DevExpress.ExpressApp.Templates.ActionItemPaintStyle.Image;
            this.ZPAUDAccountBookSelVC_SimpleAction.SelectionDependencyType = DevExpress.ExpressApp.Actions.SelectionDependencyType.RequireSingleObject;
            this.ZPAUDAccountBookSelVC_SimpleAction.Shortcut = null;
            this.ZPAUDAccountBookSelVC_SimpleAction.Tag = null;
            this.ZPAUDAccountBookSelVC_SimpleAction.TargetObjectsCriteria = null;
            this.ZPAUDAccountBookSelVC_SimpleAction.TargetViewId = "";
            this.ZPAUDAccountBookSelVC_SimpleAction.ToolTip = null;
            this.ZPAUDAccountBookSelVC_SimpleAction.TypeOfView = null;
            this.ZPAUDAccountBookSelVC_SimpleAction.Execute += new DevExpress.ExpressApp.Actions.SimpleActionExecuteEventHandler(this.ZPAUDAccountBookSelVC_SimpleAction_Execute);
            // 
            // ZPAUDAccountBookSelVC_YSSJ_SimpleAction
            // 
            this.ZPAUDAccountBookSelVC_YSSJ_SimpleAction.Caption = "预算审计";
            this.ZPAUDAccountBookSelVC_YSSJ_SimpleAction.Category = "ZPTool2";
            this.ZPAUDAccountBookSelVC_YSSJ_SimpleAction.ConfirmationMessage = null;
            this.ZPAUDAccountBookSelVC_YSSJ_SimpleAction.Id = "ZPAUDAccountBookSelVC_YSSJ_SimpleAction";
            this.ZPAUDAccountBookSelVC_YSSJ_SimpleAction.ImageName = "检查B";
            this.ZPAUDAccountBookSelVC_YSSJ_SimpleAction.PaintStyle = DevExpress.ExpressApp.Templates.ActionItemPaintStyle.Image;
            this.ZPAUDAccountBookSelVC_YSSJ_SimpleAction.SelectionDependencyType = DevExpress.ExpressApp.Actions.SelectionDependencyType.RequireSingleObject;
            this.ZPAUDAccountBookSelVC_YSSJ_SimpleAction.Shortcut = null;
            this.ZPAUDAccountBookSelVC_YSSJ_SimpleAction.Tag = null;
            this.ZPAUDAccountBookSelVC_YSSJ_SimpleAction.TargetObjectsCriteria = null;
            this.ZPAUDAccountBookSelVC_YSSJ_SimpleAction.TargetViewId = "";
            this.ZPAUDAccountBookSelVC_YSSJ_SimpleAction.ToolTip = null;
            this.ZPAUDAccountBookSelVC_YSSJ_SimpleAction.TypeOfView = null;
            this.ZPAUDAccountBookSelVC_YSSJ_SimpleAction.Execute += new DevExpress.ExpressApp.Actions.SimpleActionExecuteEventHandler(this.ZPAUDAccountBookSelVC_YSSJ_SimpleAction_Execute);
            // 
            // ZPAUDAccountBookSelVC_QXKN_SimpleAction
            // 
            this.ZPAUDAccountBookSelVC_QXKN_SimpleAction.Caption = "维护工具";
            this.ZPAUDAccountBookSelVC_QXKN_SimpleAction.Category = "ZPTool5";
            this.ZPAUDAccountBookSelVC_QXKN_SimpleAction.ConfirmationMessage = "你确定执行此操作吗？";
            this.ZPAUDAccountBookSelVC_QXKN_SimpleAction.Id = "ZPAUDAccountBookSelVC_Tools_SimpleAction";
            this.ZPAUDAccountBookSelVC_QXKN_SimpleAction.ImageName = "设置1";
            choiceActionItem1.Caption = "1.1、重新记账";
            choiceActionItem1.Data = "REJZ";
            choiceActionItem1.ImageName = null;
            choiceActionItem1.Shortcut = null;
            choiceActionItem1.ToolTip = null;
            choiceActionItem2.Caption = "1.2、重新设置账套核算信息等";
            choiceActionItem2.Data = "REZTXX";
            choiceActionItem2.ImageName = null;
            choiceActionItem2.Shortcut = null;
            choiceActionItem2.ToolTip = null;
            choiceActionItem3.Caption = "1.3、凭证号导入";
            choiceActionItem3.Data = "PZHDR";
            choiceActionItem3.ImageName = null;
            choiceActionItem3.Shortcut = null;
            choiceActionItem3.ToolTip = null;
            choiceActionItem4.Caption = "2.1、取消跨年查账科目调整";
            choiceActionItem4.Data = "QXKMKN";
            choiceActionItem4.ImageName = null;
            choiceActionItem4.Shortcut = null;
            choiceActionItem4.ToolTip = null;
            choiceActionItem5.Caption = "2.2、取消跨年查账核算调整";
            choiceActionItem5.Data = "QXHSKN";
            choiceActionItem5.ImageName = null;
            choiceActionItem5.Shortcut = null;
            choiceActionItem5.ToolTip = null;
            choiceActionItem6.Caption = "3、同借同贷凭证重新拆分";
            choiceActionItem6.Data = "3";
            choiceActionItem6.ImageName = null;
            choiceActionItem6.Shortcut = null;
            choiceActionItem6.ToolTip = null;
            choiceActionItem7.Caption = "4、匹配账套名称与单位名称设置授权单位(只处理未设置)";
            choiceActionItem7.Data = "4";
            choiceActionItem8.Caption = "5、匹配账套名称与单位名称设置授权单位(重新设置)";
            choiceActionItem8.Data = "5";
            choiceActionItem9.Caption = "6.1、多年度报表生成及分析";
            choiceActionItem9.Data = "6";
            choiceActionItem10.Caption = "6.2、多年度指标生成/疑点分析";
            choiceActionItem10.Data = "7";
            choiceActionItem14.Caption = "6.3、多年度账龄分析";
            choiceActionItem14.Data = "15";
            choiceActionItem11.Caption = "7.1、查看多年度指标";
            choiceActionItem11.Data = "8";
            choiceActionItem12.Caption = "7.2、查看智能查账结果";
            choiceActionItem12.Data = "9";
            choiceActionItem13.Caption = "7.3、查看报表分析结果";
            choiceActionItem13.Data = "10";
            choiceActionItem15.Caption = "7.4、查看工作总体情况统计(税审)";
            choiceActionItem15.Data = "7.4";
            this.ZPAUDAccountBookSelVC_QXKN_SimpleAction.Items.Add(choiceActionItem1);
            this.ZPAUDAccountBookSelVC_QXKN_SimpleAction.Items.Add(choiceActionItem2);
            this.ZPAUDAccountBookSelVC_QXKN_SimpleAction.Items.Add(choiceActionItem3);
            this.ZPAUDAccountBookSelVC_QXKN_SimpleAction.Items.Add(choiceActionItem4);
            this.ZPAUDAccountBookSelVC_QXKN_SimpleAction.Items.Add(choiceActionItem5);
            this.ZPAUDAccountBookSelVC_QXKN_SimpleAction.Items.Add(choiceActionItem6);
            this.ZPAUDAccountBookSelVC_QXKN_SimpleAction.Items.Add(choiceActionItem7);
            this.ZPAUDAccountBookSelVC_QXKN_SimpleAction.Items.Add(choiceActionItem8);
            this.ZPAUDAccountBookSelVC_QXKN_SimpleAction.Items.Add(choiceActionItem9);
            this.ZPAUDAccountBookSelVC_QXKN_SimpleAction.Items.Add(choiceActionItem10);
            this.ZPAUDAccountBookSelVC_QXKN_SimpleAction.Items.Add(choiceActionItem14);
            this.ZPAUDAccountBookSelVC_QXKN_SimpleAction.Items.Add(choiceActionItem11);
            this.ZPAUDAccountBookSelVC_QXKN_SimpleAction.Items.Add(choiceActionItem12);
            this.ZPAUDAccountBookSelVC_QXKN_SimpleAction.Items.Add(choiceActionItem13);
            this.ZPAUDAccountBookSelVC_QXKN_SimpleAction.Items.Add(choiceActionItem15);
            this.ZPAUDAccountBookSelVC_QXKN_SimpleAction.ItemType = DevExpress.ExpressApp.Actions.SingleChoiceActionItemType.ItemIsOperation;
            this.ZPAUDAccountBookSelVC_QXKN_SimpleAction.PaintStyle = DevExpress.ExpressApp.Templates.ActionItemPaintStyle.Image;
            this.ZPAUDAccountBookSelVC_QXKN_SimpleAction.Shortcut = null;
            this.ZPAUDAccountBookSelVC_QXKN_SimpleAction.Tag = null;
            this.ZPAUDAccountBookSelVC_QXKN_SimpleAction.TargetObjectsCriteria = null;
            this.ZPAUDAccountBookSelVC_QXKN_SimpleAction.TargetViewId = null;
            this.ZPAUDAccountBookSelVC_QXKN_SimpleAction.ToolTip = "账套维护工具";
            this.ZPAUDAccountBookSelVC_QXKN_SimpleAction.TypeOfView = null;
            this.ZPAUDAccountBookSelVC_QXKN_SimpleAction.Execute += new DevExpress.ExpressApp.Actions.SingleChoiceActionExecuteEventHandler(this.ZPAUDAccountBookSelVC_QXKN_SimpleAction_Execute);
            // 
            // ZPAUDAccountBookSelVC_GZJL_SimpleAction
            // 
            this.ZPAUDAccountBookSelVC_GZJL_SimpleAction.Caption = "账套工作记录";
            this.ZPAUDAccountBookSelVC_GZJL_SimpleAction.Category = "ZPTool2";
            this.ZPAUDAccountBookSelVC_GZJL_SimpleAction.ConfirmationMessage = null;
            this.ZPAUDAccountBookSelVC_GZJL_SimpleAction.Id = "ZPAUDAccountBookSelVC_GZJL_SimpleAction";
            this.ZPAUDAccountBookSelVC_GZJL_SimpleAction.ImageName = "选择";
            this.ZPAUDAccountBookSelVC_GZJL_SimpleAction.PaintStyle = DevExpress.ExpressApp.Templates.ActionItemPaintStyle.Image;
            this.ZPAUDAccountBookSelVC_GZJL_SimpleAction.SelectionDependencyType = DevExpress.ExpressApp.Actions.SelectionDependencyType.RequireSingleObject;
            this.ZPAUDAccountBookSelVC_GZJL_SimpleAction.Shortcut = null;
            this.ZPAUDAccountBookSelVC_GZJL_SimpleAction.Tag = null;
            this.ZPAUDAccountBookSelVC_GZJL_SimpleAction.TargetObjectsCriteria = null;
            this.ZPAUDAccountBookSelVC_GZJL_SimpleAction.TargetViewId = "";
            this.ZPAUDAccountBookSelVC_GZJL_SimpleAction.ToolTip = null;
            this.ZPAUDAccountBookSelVC_GZJL_SimpleAction.TypeOfView = null;
            this.ZPAUDAccountBookSelVC_GZJL_SimpleAction.Execute += new DevExpress.ExpressApp.Actions.SimpleActionExecuteEventHandler(this.ZPAUDAccountBookSelVC_GZJL_SimpleAction_Execute);
            // 
            // ZPAUDAccountBookSelVC
            // 
            this.TargetViewId = "ZPAUDAccountBook_ListView_Tools";
            this.TargetViewType = DevExpress.ExpressApp.ViewType.ListView;
            this.TypeOfView = typeof(DevExpress.ExpressApp.ListView);
        }

        #endregion
    }
}
