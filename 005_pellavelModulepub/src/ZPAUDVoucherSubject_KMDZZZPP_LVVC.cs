/*
 * Adds a toolbar action to the popup subject list view "ZPAUDVoucherSubject_ListView_KMMXDZ_ZZPP",
 * which the other controller opens, so detail mapping can be run again from inside that popup. The
 * action is hidden in query views. When run, it collects the codes of every listed subject whose
 * KMDZ has KMMXDZ set, calls LedgerUtils.MatchSubjectMappings for the selected row's account book
 * and year, then reloads the view.
 */
using System.ComponentModel;
using DevExpress.Xpo;
using DevExpress.Data.Filtering;
using DevExpress.Persistent.Base;
using DevExpress.ExpressApp.Actions;
using DevExpress.ExpressApp;
using DevExpress.ExpressApp.Templates;
using ZP.Utils;
using pellavel.pub;
using pellavel.Module.share;
using pellavel.Module.audDB;
using pellavel.Module.Public;
namespace pellavel.Module.pub
{
    public class ZPAUDVoucherSubject_KMDZZZPP_LVVC : ViewController
    {
        private SimpleAction ZPAUDVoucherSubject_KMDZZZPP_LVVC_SimpleAction;
        /// <summary>
        /// The action is built in code rather than through InitializeComponent, and it needs
        /// exactly one selected row to be enabled.
        /// </summary>
        public ZPAUDVoucherSubject_KMDZZZPP_LVVC()
        {
            this.ZPAUDVoucherSubject_KMDZZZPP_LVVC_SimpleAction = new SimpleAction(this.Container);
            this.ZPAUDVoucherSubject_KMDZZZPP_LVVC_SimpleAction.Caption = "重新对照明细";
            this.ZPAUDVoucherSubject_KMDZZZPP_LVVC_SimpleAction.Category = "ZPTool2";
            this.ZPAUDVoucherSubject_KMDZZZPP_LVVC_SimpleAction.Id = "ZPAUDVoucherSubject_KMDZZZPP_LVVC_SimpleAction";
            this.ZPAUDVoucherSubject_KMDZZZPP_LVVC_SimpleAction.ImageName = "重新6";
            this.ZPAUDVoucherSubject_KMDZZZPP_LVVC_SimpleAction.SelectionDependencyType = SelectionDependencyType.RequireSingleObject;
            this.ZPAUDVoucherSubject_KMDZZZPP_LVVC_SimpleAction.PaintStyle = ActionItemPaintStyle.Image;
            this.ZPAUDVoucherSubject_KMDZZZPP_LVVC_SimpleAction.Execute += new SimpleActionExecuteEventHandler(ZPAUDVoucherSubject_KMDZZZPP_LVVC_SimpleAction_Execute);
            RegisterActions(ZPAUDVoucherSubject_KMDZZZPP_LVVC_SimpleAction);
            base.TargetViewType = ViewType.ListView;
            base.TypeOfView = typeof(DevExpress.ExpressApp.ListView);
            this.TargetViewId = "ZPAUDVoucherSubject_ListView_KMMXDZ_ZZPP";
        }
        protected override void OnActivated()
        {
            base.OnActivated();
            // The "ZPEnaled" entry hides the action whenever Test_QueryView reports the view as a
            // query view.
            this.ZPAUDVoucherSubject_KMDZZZPP_LVVC_SimpleAction.Active.SetItemValue("ZPEnaled", !ZPUtilsCore.Test_QueryView(this.View));
        }

        private void ZPAUDVoucherSubject_KMDZZZPP_LVVC_SimpleAction_Execute(object sender, SimpleActionExecuteEventArgs e)
        {
            // The selected row only supplies the account book and year; the codes come from every
            // row in the view.
            ZPAUDVoucherSubject rowObj = (ZPAUDVoucherSubject)ZPUtilsCore.CurrentObj(this.View);
            if (rowObj == null)
            {
                return;
            }
            string Codes = "";
            // Example: rows with codes 1001 and 1002 that both qualify give "1001|1002|", ending
            // with a trailing pipe.
            foreach (ZPAUDVoucherSubject sobj in ZPUtilsSession.GetViewXPCollection(this.View))
            {

                if (sobj.KMDZ!=null&&sobj.KMDZ.KMMXDZ )
                {
                    Codes = Codes + sobj.Code + "|";
                }
            }
            // Codes stays empty when no row has a KMDZ with KMMXDZ set, and then no mapping runs.
            if(string.IsNullOrEmpty( Codes))
            {
                    ZPUtilsCore.ZPShowErrMessage("不需要明细对照");
                return ;
            }
             LedgerUtils.MatchSubjectMappings(rowObj.ZPAUDAccountBook, rowObj.Year, false, true, Codes);
            // The reload makes the list show what MatchSubjectMappings wrote.
            this.View.ObjectSpace.Refresh();
        }
    }
}
