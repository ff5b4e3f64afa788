/*
 * Adds a toolbar action to the ZPAUDAccountYear_ListView_KMSZ list view that works on one selected
 * ZPAUDAccountYear. On execution it refreshes audit info through AuditUtils. It then hands the
 * string REJZ_Pro, the globally current book Oid, the row's year, a fixed month range and three
 * flags of the row's book to ZPUtilsFun.ZP_GetObjectM. The action is hidden in views that
 * ZPUtilsCore.Test_QueryView accepts.
 */
using System.ComponentModel;
using DevExpress.Xpo;
using System.Windows.Forms;
using DevExpress.ExpressApp;
using DevExpress.ExpressApp.Win;
using DevExpress.Persistent.Base;
using DevExpress.ExpressApp.Actions;
using DevExpress.ExpressApp.Model;
using DevExpress.ExpressApp.Utils;
using DevExpress.ExpressApp.SystemModule;
using DevExpress.ExpressApp.PivotGrid;
using DevExpress.ExpressApp.Xpo;
using DevExpress.Data.Filtering;
using SpreadsheetGear;
using DevExpress.ExpressApp.Editors;
using DevExpress.XtraEditors;
using DevExpress.Xpo.DB;
using DevExpress.Data.Linq.Helpers;
using DevExpress.ExpressApp.Win.SystemModule;
using DevExpress.ExpressApp.Actions;
using DevExpress.ExpressApp.Templates;
using DevExpress.ExpressApp.Layout;
using DevExpress.ExpressApp.DC;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraBars;
using System.Reflection;
using pellavel.Module.Public;

namespace pellavel.Module.pub {
    public class ZPAUDAccountYear_ListView_KMSZ_REJZVC : ViewController {
        private System.ComponentModel.IContainer components;
        private DevExpress.ExpressApp.Actions.SimpleAction ZPAUDAccountYear_ListView_KMSZ_REJZ_SimpleAction;

        public ZPAUDAccountYear_ListView_KMSZ_REJZVC() {
            InitializeComponent();
            RegisterActions(components);
        }
        protected override void OnActivated() {
            base.OnActivated();
            // The action's Active list is true only while all its keys are true, so a true
            // Test_QueryView result hides the action by itself; the key is set again on each
            // activation.
            bool flag = !ZPUtilsCore.Test_QueryView(View);
            ZPAUDAccountYear_ListView_KMSZ_REJZ_SimpleAction.Active.SetItemValue("ZPEnaled", flag);
        }

        private void ZPAUDAccountYear_ListView_KMSZ_REJZ_SimpleAction_Execute(object sender, SimpleActionExecuteEventArgs e) {
            // The action already requires a single selected object; the null check covers the case
            // where ZPUtilsCore.CurrentObj resolves none.
            ZPAUDAccountYear zPAUDAccountYear = (ZPAUDAccountYear)ZPUtilsCore.CurrentObj(View);
            if (zPAUDAccountYear == null) return;
            AuditUtils.Refresh_AudInfo();
            // Months 1 and 12 are passed as ushort, so the whole year is covered. The book Oid
            // comes from GVar.SVar as a string, while the three flags come from the selected
            // year's own ZPAUDAccountBook.
            ZPUtilsFun.ZP_GetObjectM(
                EnumDll.audSJJY,
                "REJZ_Pro",
                null,
                GVar.SVar.CurrentZPAUDAccountBookOid.ToString(), //当前账套
                zPAUDAccountYear.Year, //年
                (ushort)1, //开始月
                (ushort)12,//结束月
                zPAUDAccountYear.ZPAUDAccountBook.KMDCHZBZ,
                zPAUDAccountYear.ZPAUDAccountBook.KMEJYJBZ,
                zPAUDAccountYear.ZPAUDAccountBook.BHWB
                );
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the action inside components, which RegisterActions in the constructor and
        /// Dispose both rely on, so this must run before them.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.ZPAUDAccountYear_ListView_KMSZ_REJZ_SimpleAction = new DevExpress.ExpressApp.Actions.SimpleAction(this.components);
            // 
            // ZPAUDAccountYear_ListView_KMSZ_REJZ_SimpleAction
            // 
            this.ZPAUDAccountYear_ListView_KMSZ_REJZ_SimpleAction.Caption = "重新记账";
            this.ZPAUDAccountYear_ListView_KMSZ_REJZ_SimpleAction.Category = "ZPTool2";
            this.ZPAUDAccountYear_ListView_KMSZ_REJZ_SimpleAction.ConfirmationMessage = null;
            this.ZPAUDAccountYear_ListView_KMSZ_REJZ_SimpleAction.Id = "ZPAUDAccountYear_ListView_KMSZ_REJZ_SimpleAction";
            this.ZPAUDAccountYear_ListView_KMSZ_REJZ_SimpleAction.ImageName = "汇总";
            this.ZPAUDAccountYear_ListView_KMSZ_REJZ_SimpleAction.PaintStyle = DevExpress.ExpressApp.Templates.ActionItemPaintStyle.CaptionAndImage;
            this.ZPAUDAccountYear_ListView_KMSZ_REJZ_SimpleAction.SelectionDependencyType = DevExpress.ExpressApp.Actions.SelectionDependencyType.RequireSingleObject;
            this.ZPAUDAccountYear_ListView_KMSZ_REJZ_SimpleAction.Shortcut = null;
            this.ZPAUDAccountYear_ListView_KMSZ_REJZ_SimpleAction.Tag = null;
            this.ZPAUDAccountYear_ListView_KMSZ_REJZ_SimpleAction.TargetObjectsCriteria = null;
            this.ZPAUDAccountYear_ListView_KMSZ_REJZ_SimpleAction.TargetViewId = "";
            this.ZPAUDAccountYear_ListView_KMSZ_REJZ_SimpleAction.ToolTip = null;
            this.ZPAUDAccountYear_ListView_KMSZ_REJZ_SimpleAction.TypeOfView = null;
            this.ZPAUDAccountYear_ListView_KMSZ_REJZ_SimpleAction.Execute += new DevExpress.ExpressApp.Actions.SimpleActionExecuteEventHandler(this.ZPAUDAccountYear_ListView_KMSZ_REJZ_SimpleAction_Execute);
            // 
            // ZPAUDAccountYear_ListView_KMSZ_REJZVC
            // 
            this.TargetViewId = "ZPAUDAccountYear_ListView_KMSZ";
            this.TargetViewType = DevExpress.ExpressApp.ViewType.ListView;
            this.TypeOfView = typeof(DevExpress.ExpressApp.ListView);
        }
    }
}
