/*
 * Adds four toolbar actions to the subject mapping list view
 * "ZPAUDVoucherSubject_ListView_KMDZ_ZZPP". One reruns mapping for the whole account book in year
 * JyYear, which is captured on activation. One saves edits, runs detail mapping for the subjects
 * that need it and opens those subjects in a popup list. Another opens a popup of every subject
 * below level 1. The last clears the mapping on level-1 subjects of JyYear through its own unit of
 * work. The actions are created in InitializeComponent, and three of them are hidden in query
 * views.
 */
using System;
using System.ComponentModel;
using DevExpress.Xpo;
using DevExpress.Data.Filtering;
using DevExpress.Persistent.Base;
using DevExpress.ExpressApp.Actions;
using DevExpress.ExpressApp;
using DevExpress.ExpressApp.Templates;
using DevExpress.ExpressApp.Xpo;
using ZP.Utils;
using pellavel.pub;
using pellavel.Module.share;
using pellavel.Module.audDB;
using pellavel.Module.Public;
namespace pellavel.Module.pub
{
    public class ZPAUDVoucherSubject_ListView_KMDZ_ZZPPVC : ViewController
    {
        /// <summary>
        /// Set on each activation from GVar.SVar.CaclEndYear, so the rerun and clear actions use
        /// this year and not the selected row's year.
        /// </summary>
        ushort JyYear;
        private System.ComponentModel.IContainer components;
        private SimpleAction ZPAUDVoucherSubject_ListView_KMMXDZ_ZZPP_simpleAction;
        private SimpleAction ZPAUDVoucherSubject_ListView_KMDZ_ZZPP_YJKM_simpleAction;
        private SimpleAction ZPAUDVoucherSubject_ListView_KMDZ_Clear_simpleAction;
        private SimpleAction ZPAUDVoucherSubject_ListView_KMMXDZ_All_simpleAction;
        public ZPAUDVoucherSubject_ListView_KMDZ_ZZPPVC()
        {
            InitializeComponent();
            // InitializeComponent has to run first, because it fills components with the four
            // actions that are registered here.
            RegisterActions(components);
            this.TargetViewId = "ZPAUDVoucherSubject_ListView_KMDZ_ZZPP";
        }
        protected override void OnActivated()
        {
            base.OnActivated();
            this.JyYear = GVar.SVar.CaclEndYear;
            // Only three actions get the "ZPEnaled" entry, so the "All" action stays visible in
            // query views.
            bool Enaled = !ZPUtilsCore.Test_QueryView(this.View);
            this.ZPAUDVoucherSubject_ListView_KMMXDZ_ZZPP_simpleAction.Active.SetItemValue("ZPEnaled", Enaled);
            this.ZPAUDVoucherSubject_ListView_KMDZ_ZZPP_YJKM_simpleAction.Active.SetItemValue("ZPEnaled", Enaled);

            ZPAUDVoucherSubject_ListView_KMDZ_Clear_simpleAction.Active.SetItemValue("ZPEnaled", Enaled); 
        }
      
        private void ZPAUDVoucherSubject_ListView_KMDZ_ZZPP_YJKM_simpleAction_Execute(object sender, SimpleActionExecuteEventArgs e)
        {
            // Only the row's account book is used; the year passed is JyYear.
            ZPAUDVoucherSubject rowobj = (ZPAUDVoucherSubject)ZPUtilsCore.CurrentObj(this.View);
            if (ZPUtilsCore.ZPTestObjNull(rowobj))
            {
                return;
            }
            Boolean CajcJY = true;
            if (rowobj.Year == GVar.SVar.ZPAUDAccountEndYear)
            {
                CajcJY = true;
            }
            // Passes true and an empty code list, unlike the detail action, which passes false
            // with the collected codes.
            LedgerUtils.MatchSubjectMappings(rowobj.ZPAUDAccountBook,
                this.JyYear, true, CajcJY, "");
            this.View.ObjectSpace.Refresh();
        }
        private void ZPAUDVoucherSubject_ListView_KMMXDZ_ZZPP_simpleAction_Execute(object sender, SimpleActionExecuteEventArgs e)
        {
            // Pending edits to KMDZ are saved before the loop reads them and before the mapping
            // and the new object space load data.
            View.ObjectSpace.CommitChanges();
            string Codes = "";
            foreach (ZPAUDVoucherSubject sobj in ZPUtilsSession.GetViewXPCollection(this.View))
            {

                if (sobj.KMDZ != null && sobj.KMDZ.KMMXDZ)
                {
                    Codes = Codes + sobj.Code + "|";
                }
            }
            if (string.IsNullOrEmpty(Codes))
            {
                ZPUtilsCore.ZPShowErrMessage("不需要明细对照");
                return;
            }
            ZPAUDVoucherSubject rowobj = (ZPAUDVoucherSubject)ZPUtilsCore.CurrentObj(View);
            if (ZPUtilsCore.ZPTestObjNull(rowobj))
            {
                return;
            }

            LedgerUtils.MatchSubjectMappings(rowobj.ZPAUDAccountBook, rowobj.Year, false, false, Codes);
            // A fresh object space lets the popup load the subjects as they are after the mapping,
            // apart from this view's cached objects.
            CollectionSourceBase cs
                 = new CollectionSource(Application.CreateObjectSpace(), typeof(ZPAUDVoucherSubject));

            ListView lv =
                Application.CreateListView("ZPAUDVoucherSubject_ListView_KMMXDZ_ZZPP", cs, true);

            // The filter uses the globally current book, the row's year and a Code condition that
            // ZPStringToCriteria builds from the pipe-separated Codes.
            string Criteria =
                "ZPAUDAccountBook.Oid='" + GVar.SVar.CurrentZPAUDAccountBookOid.ToString() + "'";
            Criteria += " && Year=" + rowobj.Year +
                " && (" + ZPUtils.ZPStringToCriteria(Codes, "Code", EnumLikeType.Contains) + ")";

            // This popup is the view that the other controller targets, so detail mapping can be
            // rerun from it.
            XafUtils.ListView_Set_NoCriteria(lv, Criteria);
            e.ShowViewParameters.CreatedView = lv;
            XafUtils.ZPPopupDVView(e.ShowViewParameters);
        }

        private void ZPAUDVoucherSubject_ListView_KMMXDZ_All_simpleAction_Execute(object sender, SimpleActionExecuteEventArgs e)
        {
            View.ObjectSpace.CommitChanges();
            ZPAUDVoucherSubject rowobj = (ZPAUDVoucherSubject)ZPUtilsCore.CurrentObj(View);
            if (ZPUtilsCore.ZPTestObjNull(rowobj))
            {
                return;
            }

            CollectionSourceBase cs
                 = new CollectionSource(Application.CreateObjectSpace(), typeof(ZPAUDVoucherSubject));

            ListView lv =
                Application.CreateListView("ZPAUDVoucherSubject_ListView_KMMXDZ_ZZPP", cs, true);

            string Criteria =
                "ZPAUDAccountBook.Oid='" + GVar.SVar.CurrentZPAUDAccountBookOid.ToString() + "'";
            // Lists every subject below level 1 for the book and year, with no check on KMDZ.
            Criteria += " && Year=" + rowobj.Year +
                " &&  Level>1";

            XafUtils.ListView_Set_NoCriteria(lv, Criteria);
            e.ShowViewParameters.CreatedView = lv;
            XafUtils.ZPPopupDVView(e.ShowViewParameters);
        }

        private void ZPAUDVoucherSubject_ListView_KMDZ_Clear_simpleAction_Execute(object sender, SimpleActionExecuteEventArgs e)
        {
            // The unit of work is separate from this view's object space, so its changes show only
            // after the Refresh at the end.
            UnitOfWork uow4 = new UnitOfWork(((XPObjectSpace)ZpmainRemoteClient.ZPApplication.CreateObjectSpace()).Session.DataLayer);
            try
            {
                string Criteria =
               "ZPAUDAccountBook.Oid='" + GVar.SVar.CurrentZPAUDAccountBookOid.ToString() + "'";
                Criteria += " && Year=" + this.JyYear.ToString();
                // Only level-1 subjects of the current book in JyYear are cleared.
                Criteria += " && (Level=1)";
                foreach (ZPAUDVoucherSubject sobj in new XPCollection(uow4, typeof(ZPAUDVoucherSubject), CriteriaOperator.Parse(Criteria)))
                {
                    sobj.KMDZ = null;
                    // Both the mapping reference and its type are reset, to null and KmdzType.NO.
                    sobj.KMDZTYPE = KmdzType.NO;
                }
            }
            catch
            {

            }
            finally
            {
                // The commit runs in finally, so rows changed before an exception in the loop are
                // still saved; commit errors are swallowed.
                try
                {
                    uow4.CommitChanges();
                }
                catch
                {
                }

                uow4.Dispose();
                uow4 = null;
            }
            // Reloads this view so the cleared mappings appear.
            this.View.ObjectSpace.Refresh();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                // Disposing the container also disposes the four actions created in it.
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the four actions in one container. The "All" action is placed in category
        /// ZPTool3 and the rest in ZPTool2. Only the clear and rerun actions ask for confirmation
        /// before Execute runs.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ZPAUDVoucherSubject_ListView_KMDZ_Clear_simpleAction = new SimpleAction(this.components);
            this.ZPAUDVoucherSubject_ListView_KMDZ_ZZPP_YJKM_simpleAction = new SimpleAction(this.components);
            this.ZPAUDVoucherSubject_ListView_KMMXDZ_ZZPP_simpleAction = new SimpleAction(this.components);
            this.ZPAUDVoucherSubject_ListView_KMMXDZ_All_simpleAction = new SimpleAction(this.components);
            // 
            // ZPAUDVoucherSubject_ListView_KMDZ_Clear_simpleAction
            // 
            this.ZPAUDVoucherSubject_ListView_KMDZ_Clear_simpleAction.Caption = "清除对照";
            this.ZPAUDVoucherSubject_ListView_KMDZ_Clear_simpleAction.Category = "ZPTool2";
            this.ZPAUDVoucherSubject_ListView_KMDZ_Clear_simpleAction.ConfirmationMessage = "将清除手工修改的数据,确定继续吗？";
            this.ZPAUDVoucherSubject_ListView_KMDZ_Clear_simpleAction.Id = "ZPAUDVoucherSubject_ListView_KMDZ_Clear_simpleAction";
            this.ZPAUDVoucherSubject_ListView_KMDZ_Clear_simpleAction.ImageName = "删除4";
            this.ZPAUDVoucherSubject_ListView_KMDZ_Clear_simpleAction.PaintStyle = ActionItemPaintStyle.Image;
            this.ZPAUDVoucherSubject_ListView_KMDZ_Clear_simpleAction.Shortcut = null;
            this.ZPAUDVoucherSubject_ListView_KMDZ_Clear_simpleAction.Tag = null;
            this.ZPAUDVoucherSubject_ListView_KMDZ_Clear_simpleAction.TargetObjectsCriteria = null;
            this.ZPAUDVoucherSubject_ListView_KMDZ_Clear_simpleAction.TargetObjectsCriteriaMode = TargetObjectsCriteriaMode.TrueAtLeastForOne;
            this.ZPAUDVoucherSubject_ListView_KMDZ_Clear_simpleAction.TargetViewId = null;
            this.ZPAUDVoucherSubject_ListView_KMDZ_Clear_simpleAction.ToolTip = null;
            this.ZPAUDVoucherSubject_ListView_KMDZ_Clear_simpleAction.TypeOfView = typeof(DevExpress.ExpressApp.View);
            this.ZPAUDVoucherSubject_ListView_KMDZ_Clear_simpleAction.Execute += new SimpleActionExecuteEventHandler(this.ZPAUDVoucherSubject_ListView_KMDZ_Clear_simpleAction_Execute);
            // 
            // ZPAUDVoucherSubject_ListView_KMDZ_ZZPP_YJKM_simpleAction
            // 
            this.ZPAUDVoucherSubject_ListView_KMDZ_ZZPP_YJKM_simpleAction.Caption = "重新对照";
            this.ZPAUDVoucherSubject_ListView_KMDZ_ZZPP_YJKM_simpleAction.Category = "ZPTool2";
            this.ZPAUDVoucherSubject_ListView_KMDZ_ZZPP_YJKM_simpleAction.ConfirmationMessage = "重新对照将清除手工修改的数据,确定继续吗？";
            this.ZPAUDVoucherSubject_ListView_KMDZ_ZZPP_YJKM_simpleAction.Id = "ZPAUDVoucherSubject_ListView_KMDZ_ZZPP_YJKM_simpleAction";
            this.ZPAUDVoucherSubject_ListView_KMDZ_ZZPP_YJKM_simpleAction.ImageName = "校验4";
            this.ZPAUDVoucherSubject_ListView_KMDZ_ZZPP_YJKM_simpleAction.PaintStyle = ActionItemPaintStyle.Image;
            this.ZPAUDVoucherSubject_ListView_KMDZ_ZZPP_YJKM_simpleAction.Shortcut = null;
            this.ZPAUDVoucherSubject_ListView_KMDZ_ZZPP_YJKM_simpleAction.Tag = null;
            this.ZPAUDVoucherSubject_ListView_KMDZ_ZZPP_YJKM_simpleAction.TargetObjectsCriteria = null;
            this.ZPAUDVoucherSubject_ListView_KMDZ_ZZPP_YJKM_simpleAction.TargetObjectsCriteriaMode = TargetObjectsCriteriaMode.TrueAtLeastForOne;
            this.ZPAUDVoucherSubject_ListView_KMDZ_ZZPP_YJKM_simpleAction.TargetViewId = null;
            this.ZPAUDVoucherSubject_ListView_KMDZ_ZZPP_YJKM_simpleAction.ToolTip = null;
            this.ZPAUDVoucherSubject_ListView_KMDZ_ZZPP_YJKM_simpleAction.TypeOfView = typeof(DevExpress.ExpressApp.View);
            this.ZPAUDVoucherSubject_ListView_KMDZ_ZZPP_YJKM_simpleAction.Execute += new SimpleActionExecuteEventHandler(this.ZPAUDVoucherSubject_ListView_KMDZ_ZZPP_YJKM_simpleAction_Execute);
            // 
            // ZPAUDVoucherSubject_ListView_KMMXDZ_ZZPP_simpleAction
            // 
            this.ZPAUDVoucherSubject_ListView_KMMXDZ_ZZPP_simpleAction.Caption = "明细科目对照";
            this.ZPAUDVoucherSubject_ListView_KMMXDZ_ZZPP_simpleAction.Category = "ZPTool2";
            this.ZPAUDVoucherSubject_ListView_KMMXDZ_ZZPP_simpleAction.ConfirmationMessage = null;
            this.ZPAUDVoucherSubject_ListView_KMMXDZ_ZZPP_simpleAction.Id = "ZPAUDVoucherSubject_ListView_KMMXDZ_ZZPP_simpleAction";
            this.ZPAUDVoucherSubject_ListView_KMMXDZ_ZZPP_simpleAction.ImageName = "校验4";
            this.ZPAUDVoucherSubject_ListView_KMMXDZ_ZZPP_simpleAction.PaintStyle = ActionItemPaintStyle.Image;
            this.ZPAUDVoucherSubject_ListView_KMMXDZ_ZZPP_simpleAction.Shortcut = null;
            this.ZPAUDVoucherSubject_ListView_KMMXDZ_ZZPP_simpleAction.Tag = null;
            this.ZPAUDVoucherSubject_ListView_KMMXDZ_ZZPP_simpleAction.TargetObjectsCriteria = null;
            this.ZPAUDVoucherSubject_ListView_KMMXDZ_ZZPP_simpleAction.TargetObjectsCriteriaMode = TargetObjectsCriteriaMode.TrueAtLeastForOne;
            this.ZPAUDVoucherSubject_ListView_KMMXDZ_ZZPP_simpleAction.TargetViewId = null;
            this.ZPAUDVoucherSubject_ListView_KMMXDZ_ZZPP_simpleAction.ToolTip = null;
            this.ZPAUDVoucherSubject_ListView_KMMXDZ_ZZPP_simpleAction.TypeOfView = typeof(DevExpress.ExpressApp.View);
            this.ZPAUDVoucherSubject_ListView_KMMXDZ_ZZPP_simpleAction.Execute += new SimpleActionExecuteEventHandler(this.ZPAUDVoucherSubject_ListView_KMMXDZ_ZZPP_simpleAction_Execute);
            // 
            // ZPAUDVoucherSubject_ListView_KMMXDZ_All_simpleAction
            // 
            this.ZPAUDVoucherSubject_ListView_KMMXDZ_All_simpleAction.Caption = "全部明细科目对照";
            this.ZPAUDVoucherSubject_ListView_KMMXDZ_All_simpleAction.Category = "ZPTool3";
            this.ZPAUDVoucherSubject_ListView_KMMXDZ_All_simpleAction.ConfirmationMessage = null;
            this.ZPAUDVoucherSubject_ListView_KMMXDZ_All_simpleAction.Id = "ZPAUDVoucherSubject_ListView_KMMXDZ_All_simpleAction";
            this.ZPAUDVoucherSubject_ListView_KMMXDZ_All_simpleAction.ImageName = "校验4";
            this.ZPAUDVoucherSubject_ListView_KMMXDZ_All_simpleAction.PaintStyle = ActionItemPaintStyle.Image;
            this.ZPAUDVoucherSubject_ListView_KMMXDZ_All_simpleAction.Shortcut = null;
            this.ZPAUDVoucherSubject_ListView_KMMXDZ_All_simpleAction.Tag = null;
            this.ZPAUDVoucherSubject_ListView_KMMXDZ_All_simpleAction.TargetObjectsCriteria = null;
            this.ZPAUDVoucherSubject_ListView_KMMXDZ_All_simpleAction.TargetObjectsCriteriaMode = TargetObjectsCriteriaMode.TrueAtLeastForOne;
            this.ZPAUDVoucherSubject_ListView_KMMXDZ_All_simpleAction.TargetViewId = null;
            this.ZPAUDVoucherSubject_ListView_KMMXDZ_All_simpleAction.ToolTip = "查看全部明细科目";
            this.ZPAUDVoucherSubject_ListView_KMMXDZ_All_simpleAction.TypeOfView = typeof(DevExpress.ExpressApp.View);
            this.ZPAUDVoucherSubject_ListView_KMMXDZ_All_simpleAction.Execute += new SimpleActionExecuteEventHandler(this.ZPAUDVoucherSubject_ListView_KMMXDZ_All_simpleAction_Execute);
            // 
            // ZPAUDVoucherSubject_ListView_KMDZ_ZZPPVC
            // 
            this.TargetViewType = ViewType.ListView;
            this.TypeOfView = typeof(DevExpress.ExpressApp.ListView);
        }
    }
}
