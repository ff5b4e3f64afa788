/*
 * Drives the detail view of one ZPAUDAccountKMKNTZ record and attaches three actions that rebuild
 * its items or write code mappings into the ZPAUDVoucherSubject rows of the same account book and
 * year. On activation, all three actions are turned off when ZPUtilsCore.Test_QueryView reports
 * the view. A record whose KMKNTZ is still None is rebuilt at once. The TZ action reruns that
 * rebuild on request. GXKMKT copies each item's TZCode into the matching subject's OldCode, and
 * HFKMKT resets every OldCode to the subject's own Code. Both subject updates run in a separate
 * object space that is committed on its own.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using DevExpress.Data.Filtering;
using DevExpress.ExpressApp;
using DevExpress.ExpressApp.Actions;
using DevExpress.Persistent.Base;
using DevExpress.Xpo;
using pellavel.Module.Public;

namespace pellavel.Module.pub
{
    public class AccountSubjectAdjustDetailController : DevExpress.ExpressApp.ViewController
    {
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// All three actions are created inside components by InitializeComponent, so Dispose
        /// releases them together with the container.
        /// </summary>
        private DevExpress.ExpressApp.Actions.SimpleAction ZPAUDAccountKMKNTZDVVC_TZ_simpleAction;
        private DevExpress.ExpressApp.Actions.SimpleAction ZPAUDAccountKMKNTZDVVC_GXKMKT_simpleAction;
        private DevExpress.ExpressApp.Actions.SimpleAction ZPAUDAccountKMKNTZDVVC_HFKMKT_simpleAction;

        /// <summary>
        /// RegisterActions must come after InitializeComponent, because the actions do not exist
        /// until it runs. TargetViewId limits the controller to the one detail view.
        /// </summary>
        public AccountSubjectAdjustDetailController()
        {
            InitializeComponent();
            RegisterActions(components);
            TargetViewId = "ZPAUDAccountKMKNTZ_DetailView";
        }
        protected override void OnActivated()
        {
            base.OnActivated();
            // All three Active lists use the same key "ZPEnaled", so each activation overwrites
            // the earlier value instead of adding an entry. A view that Test_QueryView flags gets
            // false and hides every action.
            bool isEnabled = !ZPUtilsCore.Test_QueryView(View);

            ZPAUDAccountKMKNTZDVVC_TZ_simpleAction.Active.SetItemValue("ZPEnaled", isEnabled);
            ZPAUDAccountKMKNTZDVVC_GXKMKT_simpleAction.Active.SetItemValue("ZPEnaled", isEnabled);
            ZPAUDAccountKMKNTZDVVC_HFKMKT_simpleAction.Active.SetItemValue("ZPEnaled", isEnabled);

            if (View is DevExpress.ExpressApp.DetailView)
            {
                ZPAUDAccountKMKNTZ currentObj = (ZPAUDAccountKMKNTZ)ZPUtilsCore.CurrentObj(View);
                // Only records not yet adjusted are rebuilt automatically on
                // opening; the view is refreshed afterwards to show the rebuilt items.
                if (currentObj != null && currentObj.KMKNTZ == AccountInvestmentCategory.None)
                {
                    // The book here comes from AuditUtils.Get_ZPAUDAccountBook(null) rather than
                    // from the record, and the fourth argument is false, unlike the manual rebuild
                    // in the TZ action.
                    LedgerUtils.RebuildSubjectAdjustments(AuditUtils.Get_ZPAUDAccountBook(null), GVar.SVar.ZPAUDAccountEndYear, currentObj.Year, false, true, EnumXAFShowForm.默认);
                    View.ObjectSpace.Refresh();
                }
            }
        }
        /// <summary>
        /// Runs the same rebuild as activation, but with the record's own account book and the
        /// fourth argument true, whatever KMKNTZ holds. The refresh then reloads the rebuilt items
        /// into the view.
        /// </summary>
        private void ZPAUDAccountKMKNTZItemVC_TZ_simpleAction_Execute(object sender, DevExpress.ExpressApp.Actions.SimpleActionExecuteEventArgs e)
        {
            ZPAUDAccountKMKNTZ ZPAUDAccountKMKNTZ1 = (ZPAUDAccountKMKNTZ)ZPUtilsCore.CurrentObj(View);
            LedgerUtils.RebuildSubjectAdjustments(ZPAUDAccountKMKNTZ1.ZPAUDAccountBook, GVar.SVar.ZPAUDAccountEndYear, ZPAUDAccountKMKNTZ1.Year, true, true, EnumXAFShowForm.默认);
            View.ObjectSpace.Refresh();
        }

        private void ZPAUDAccountKMKNTZItemVC_GXKMKT_simpleAction_Execute(object sender, DevExpress.ExpressApp.Actions.SimpleActionExecuteEventArgs e)
        {
            // Saves pending edits in the view first, because the subjects below are changed in a
            // different object space.
            View.ObjectSpace.CommitChanges();

            ZPAUDAccountKMKNTZ ZPAUDAccountKMKNTZ1 = (ZPAUDAccountKMKNTZ)ZPUtilsCore.CurrentObj(View);
            //更新 科目框架图
            string strWhere = "ZPAUDAccountBook.Oid='" + ZPAUDAccountKMKNTZ1.ZPAUDAccountBook.Oid.ToString() + "'  && Year=" + ZPAUDAccountKMKNTZ1.Year.ToString();
            DevExpress.ExpressApp.IObjectSpace os = Application.CreateObjectSpace();
            // Subjects are loaded by book Oid and Year, sorted by Code, in a new object space.
            // Their changes are saved only by os.CommitChanges, apart from the view.
            XPCollection<ZPAUDVoucherSubject> dtXPC = new XPCollection<ZPAUDVoucherSubject>(((DevExpress.ExpressApp.Xpo.XPObjectSpace)os).Session, CriteriaOperator.Parse(strWhere), new SortProperty("Code", DevExpress.Xpo.DB.SortingDirection.Ascending));
            // Maps item Code to TZCode with ordinal comparison. Dictionary.Add throws if two items
            // share a Code, which stops the update before anything is committed.
            Dictionary<string, string> dict = new Dictionary<string, string>(StringComparer.Ordinal);
            foreach (ZPAUDAccountKMKNTZItem Item in ZPAUDAccountKMKNTZ1.ZPAUDAccountKMKNTZItems)
            {
                string v = Item.Code;
                dict.Add(v, Item.TZCode);
            }


            foreach (ZPAUDVoucherSubject dr in dtXPC)
            {
                string v = dr.Code;
                string v1 = v;
                // A subject without a matching item keeps its own Code. For example, with the
                // single item 1001→1002, subject 1001 gets OldCode 1002 and subject 1002 also gets
                // OldCode 1002.
                if (dict.ContainsKey(v))
                {
                    v1 = dict[v];
                }
                dr.OldCode = v1;
            }

            os.CommitChanges();
            ZPUtilsCore.ShowSuccMsg(ZPAUDAccountKMKNTZ1.Year.ToString() + "年度跨年查账科目代码处理完成，并已经更新此年度科目框图");
        }

        //执行此操作过后，调整后科目代码与原科目代码相同
        private void ZPAUDAccountKMKNTZDVVC_HFKMKT_simpleAction_Execute(object sender, DevExpress.ExpressApp.Actions.SimpleActionExecuteEventArgs e)
        {

            // Unlike the update action, this does not commit the view first. It only sets OldCode
            // back to Code on the subjects and leaves the items untouched.
            ZPAUDAccountKMKNTZ ZPAUDAccountKMKNTZ1 = (ZPAUDAccountKMKNTZ)ZPUtilsCore.CurrentObj(View);
            //恢复此年度科目框图
            string strWhere = "ZPAUDAccountBook.Oid='" + ZPAUDAccountKMKNTZ1.ZPAUDAccountBook.Oid.ToString() + "'  && Year=" + ZPAUDAccountKMKNTZ1.Year.ToString();
            DevExpress.ExpressApp.IObjectSpace os = Application.CreateObjectSpace();

            XPCollection<ZPAUDVoucherSubject> dtXPC = new XPCollection<ZPAUDVoucherSubject>(((DevExpress.ExpressApp.Xpo.XPObjectSpace)os).Session, CriteriaOperator.Parse(strWhere), new SortProperty("Code", DevExpress.Xpo.DB.SortingDirection.Ascending));
            foreach (ZPAUDVoucherSubject dr in dtXPC)
            {
                dr.OldCode = dr.Code;
            }
            os.CommitChanges();
            ZPUtilsCore.ShowSuccMsg(ZPAUDAccountKMKNTZ1.Year.ToString() + "年度，跨年查账科目代码全部恢复为与原科目代码相同");
        }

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
            this.ZPAUDAccountKMKNTZDVVC_TZ_simpleAction = new DevExpress.ExpressApp.Actions.SimpleAction(this.components);
            this.ZPAUDAccountKMKNTZDVVC_GXKMKT_simpleAction = new DevExpress.ExpressApp.Actions.SimpleAction(this.components);
            this.ZPAUDAccountKMKNTZDVVC_HFKMKT_simpleAction = new DevExpress.ExpressApp.Actions.SimpleAction(this.components);
            // 
            // ZPAUDAccountKMKNTZDVVC_TZ_simpleAction
            // 
            this.ZPAUDAccountKMKNTZDVVC_TZ_simpleAction.Caption = "重新智能调整";
            this.ZPAUDAccountKMKNTZDVVC_TZ_simpleAction.Category = "ZPTool2";
            this.ZPAUDAccountKMKNTZDVVC_TZ_simpleAction.ConfirmationMessage = null;
            this.ZPAUDAccountKMKNTZDVVC_TZ_simpleAction.Id = "ZPAUDAccountKMKNTZDVVC_TZ_simpleAction";
            this.ZPAUDAccountKMKNTZDVVC_TZ_simpleAction.ImageName = "向导2";
            this.ZPAUDAccountKMKNTZDVVC_TZ_simpleAction.PaintStyle = DevExpress.ExpressApp.Templates.ActionItemPaintStyle.Image;
            this.ZPAUDAccountKMKNTZDVVC_TZ_simpleAction.Shortcut = null;
            this.ZPAUDAccountKMKNTZDVVC_TZ_simpleAction.Tag = null;
            this.ZPAUDAccountKMKNTZDVVC_TZ_simpleAction.TargetObjectsCriteria = null;
            this.ZPAUDAccountKMKNTZDVVC_TZ_simpleAction.TargetObjectsCriteriaMode = DevExpress.ExpressApp.Actions.TargetObjectsCriteriaMode.TrueForAll;
            this.ZPAUDAccountKMKNTZDVVC_TZ_simpleAction.TargetViewId = null;
            this.ZPAUDAccountKMKNTZDVVC_TZ_simpleAction.TargetViewType = DevExpress.ExpressApp.ViewType.Any;
            this.ZPAUDAccountKMKNTZDVVC_TZ_simpleAction.ToolTip = null;
            this.ZPAUDAccountKMKNTZDVVC_TZ_simpleAction.TypeOfView = typeof(DevExpress.ExpressApp.DetailView);
            this.ZPAUDAccountKMKNTZDVVC_TZ_simpleAction.Execute += new DevExpress.ExpressApp.Actions.SimpleActionExecuteEventHandler(this.ZPAUDAccountKMKNTZItemVC_TZ_simpleAction_Execute);
            // 
            // ZPAUDAccountKMKNTZDVVC_GXKMKT_simpleAction
            // 
            this.ZPAUDAccountKMKNTZDVVC_GXKMKT_simpleAction.Caption = "更新科目框图";
            this.ZPAUDAccountKMKNTZDVVC_GXKMKT_simpleAction.Category = "ZPTool2";
            this.ZPAUDAccountKMKNTZDVVC_GXKMKT_simpleAction.ConfirmationMessage = null;
            this.ZPAUDAccountKMKNTZDVVC_GXKMKT_simpleAction.Id = "ZPAUDAccountKMKNTZDVVC_GXKMKT_simpleAction";
            this.ZPAUDAccountKMKNTZDVVC_GXKMKT_simpleAction.ImageName = "刷新1";
            this.ZPAUDAccountKMKNTZDVVC_GXKMKT_simpleAction.PaintStyle = DevExpress.ExpressApp.Templates.ActionItemPaintStyle.Image;
            this.ZPAUDAccountKMKNTZDVVC_GXKMKT_simpleAction.Shortcut = null;
            this.ZPAUDAccountKMKNTZDVVC_GXKMKT_simpleAction.Tag = null;
            this.ZPAUDAccountKMKNTZDVVC_GXKMKT_simpleAction.TargetObjectsCriteria = null;
            this.ZPAUDAccountKMKNTZDVVC_GXKMKT_simpleAction.TargetObjectsCriteriaMode = DevExpress.ExpressApp.Actions.TargetObjectsCriteriaMode.TrueForAll;
            this.ZPAUDAccountKMKNTZDVVC_GXKMKT_simpleAction.TargetViewId = null;
            this.ZPAUDAccountKMKNTZDVVC_GXKMKT_simpleAction.TargetViewType = DevExpress.ExpressApp.ViewType.Any;
            this.ZPAUDAccountKMKNTZDVVC_GXKMKT_simpleAction.ToolTip = "若手工更改了调整后科目，则需要执行此操作，更新此年度科目框图";
            this.ZPAUDAccountKMKNTZDVVC_GXKMKT_simpleAction.TypeOfView = typeof(DevExpress.ExpressApp.DetailView);
            this.ZPAUDAccountKMKNTZDVVC_GXKMKT_simpleAction.Execute += new DevExpress.ExpressApp.Actions.SimpleActionExecuteEventHandler(this.ZPAUDAccountKMKNTZItemVC_GXKMKT_simpleAction_Execute);
            // 
            // ZPAUDAccountKMKNTZDVVC_HFKMKT_simpleAction
            // 
            this.ZPAUDAccountKMKNTZDVVC_HFKMKT_simpleAction.Caption = "恢复科目框图";
            this.ZPAUDAccountKMKNTZDVVC_HFKMKT_simpleAction.Category = "ZPTool2";
            this.ZPAUDAccountKMKNTZDVVC_HFKMKT_simpleAction.ConfirmationMessage = null;
            this.ZPAUDAccountKMKNTZDVVC_HFKMKT_simpleAction.PaintStyle = DevExpress.ExpressApp.Templates.ActionItemPaintStyle.Image;
            this.ZPAUDAccountKMKNTZDVVC_HFKMKT_simpleAction.Id = "ZPAUDAccountKMKNTZDVVC_HFKMKT_simpleAction";
            this.ZPAUDAccountKMKNTZDVVC_HFKMKT_simpleAction.ImageName = "提交2";
            this.ZPAUDAccountKMKNTZDVVC_HFKMKT_simpleAction.Shortcut = null;
            this.ZPAUDAccountKMKNTZDVVC_HFKMKT_simpleAction.Tag = null;
            this.ZPAUDAccountKMKNTZDVVC_HFKMKT_simpleAction.TargetObjectsCriteria = null;
            this.ZPAUDAccountKMKNTZDVVC_HFKMKT_simpleAction.TargetObjectsCriteriaMode = DevExpress.ExpressApp.Actions.TargetObjectsCriteriaMode.TrueForAll;
            this.ZPAUDAccountKMKNTZDVVC_HFKMKT_simpleAction.TargetViewId = null;
            this.ZPAUDAccountKMKNTZDVVC_HFKMKT_simpleAction.TargetViewType = DevExpress.ExpressApp.ViewType.Any;
            this.ZPAUDAccountKMKNTZDVVC_HFKMKT_simpleAction.ToolTip = "执行此操作后，调整后科目代码与原科目代码相同";
            this.ZPAUDAccountKMKNTZDVVC_HFKMKT_simpleAction.TypeOfView = typeof(DevExpress.ExpressApp.DetailView);
            this.ZPAUDAccountKMKNTZDVVC_HFKMKT_simpleAction.Execute += new DevExpress.ExpressApp.Actions.SimpleActionExecuteEventHandler(this.ZPAUDAccountKMKNTZDVVC_HFKMKT_simpleAction_Execute);
        }

        #endregion
    }
}
