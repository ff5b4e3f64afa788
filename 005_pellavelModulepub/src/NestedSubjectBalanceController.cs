/*
 * Adds six toolbar actions to one nested list view of ZPAUDAccountSYJYCY rows under a
 * ZPAUDAccountYear detail view, and writes monthly amounts from those rows back onto the matching
 * ZPAUDVoucherSubject records. The Write, WriteALL and Reset actions all go through
 * ZPAUDAccountSYJYCY_LVVC_Pro with a list of rows and a flag. That method works in its own object
 * space: it finds each row's subject, sets the month-named members, rolls up parent totals and
 * commits once. SGTJ first commits the parent detail view, then runs a year-level recalculation in
 * a separate object space and refreshes the parent. MXZ opens a read-only ledger view for one row,
 * and REJZ passes the parent year to "REJZ_Pro".
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using DevExpress.Data.Filtering;
using DevExpress.Xpo;
using DevExpress.ExpressApp;
using DevExpress.ExpressApp.Actions;
using pellavel.Module.Public;

namespace pellavel.Module.pub
{
    /// <summary>
    /// SGTJ and REJZ read CurParentDetailView, and REJZ casts its current object to
    /// ZPAUDAccountYear, so the parent detail view must be showing a year for those two handlers to
    /// work.
    /// </summary>
    public class NestedSubjectBalanceController : NestedListViewControllerBase
    {
        private SimpleAction ZPAUDAccountSYJYCY_LVVC_SGTJ_SimpleAction;
        private SimpleAction ZPAUDAccountSYJYCY_LVVC_Write_SimpleAction;
        private SimpleAction ZPAUDAccountSYJYCY_LVVC_WriteALL_SimpleAction;
        private SimpleAction ZPAUDAccountSYJYCY_LVVC_Reset_SimpleAction;
        private SimpleAction ZPAUDAccountSYJYCY_LVVC_MXZ_SimpleAction;
        private SimpleAction ZPAUDAccountSYJYCY_LVVC_REJZ_SimpleAction;

        public NestedSubjectBalanceController()
        {
            //调整统计
            this.ZPAUDAccountSYJYCY_LVVC_SGTJ_SimpleAction = new SimpleAction(this.Container);
            // The captions number the workflow: SGTJ is the first step, and Write or WriteALL is
            // the second.
            this.ZPAUDAccountSYJYCY_LVVC_SGTJ_SimpleAction.Caption = "第1步、本年利润结转统计";
            this.ZPAUDAccountSYJYCY_LVVC_SGTJ_SimpleAction.Category = "ZPTool2";
            this.ZPAUDAccountSYJYCY_LVVC_SGTJ_SimpleAction.ToolTip = "本年利润结转凭证分录性质手工改变后，需要重新统计";
            this.ZPAUDAccountSYJYCY_LVVC_SGTJ_SimpleAction.Id = "ZPAUDAccountSYJYCY_LVVC_SGTJ_SimpleAction";
            this.ZPAUDAccountSYJYCY_LVVC_SGTJ_SimpleAction.ImageName = "汇总";
            this.ZPAUDAccountSYJYCY_LVVC_SGTJ_SimpleAction.PaintStyle = DevExpress.ExpressApp.Templates.ActionItemPaintStyle.Image;
            this.ZPAUDAccountSYJYCY_LVVC_SGTJ_SimpleAction.Execute += new SimpleActionExecuteEventHandler(this.ZPAUDAccountSYJYCY_LVVC_SGTJ_SimpleAction_Execute);
            this.RegisterActions(this.ZPAUDAccountSYJYCY_LVVC_SGTJ_SimpleAction);

            //单科目统计
            this.ZPAUDAccountSYJYCY_LVVC_Write_SimpleAction = new SimpleAction(this.Container);
            this.ZPAUDAccountSYJYCY_LVVC_Write_SimpleAction.Caption = "第2步、仅更新选择科目";
            // Write and WriteALL share a category and an image and call the same method with
            // writeBZ true; they differ only in which rows they pass in.
            this.ZPAUDAccountSYJYCY_LVVC_Write_SimpleAction.Category = "ZPTool3";
            this.ZPAUDAccountSYJYCY_LVVC_Write_SimpleAction.ToolTip = "更新科目数据为校验后数据(需先多选)";
            this.ZPAUDAccountSYJYCY_LVVC_Write_SimpleAction.Id = "ZPAUDAccountSYJYCY_LVVC_Write_SimpleAction";
            this.ZPAUDAccountSYJYCY_LVVC_Write_SimpleAction.ImageName = "刷新A";
            this.ZPAUDAccountSYJYCY_LVVC_Write_SimpleAction.PaintStyle = DevExpress.ExpressApp.Templates.ActionItemPaintStyle.Image;
            this.ZPAUDAccountSYJYCY_LVVC_Write_SimpleAction.Execute += new SimpleActionExecuteEventHandler(this.ZPAUDAccountSYJYCY_LVVC_Write_SimpleAction_Execute);
            this.RegisterActions(this.ZPAUDAccountSYJYCY_LVVC_Write_SimpleAction);

            //统计所有科目
            this.ZPAUDAccountSYJYCY_LVVC_WriteALL_SimpleAction = new SimpleAction(this.Container);
            this.ZPAUDAccountSYJYCY_LVVC_WriteALL_SimpleAction.Caption = "第2步、更新全部科目";
            this.ZPAUDAccountSYJYCY_LVVC_WriteALL_SimpleAction.Category = "ZPTool3";
            this.ZPAUDAccountSYJYCY_LVVC_WriteALL_SimpleAction.ToolTip = "更新全部科目数据为校验后数据";
            this.ZPAUDAccountSYJYCY_LVVC_WriteALL_SimpleAction.Id = "ZPAUDAccountSYJYCY_LVVC_WriteALL_SimpleAction";
            this.ZPAUDAccountSYJYCY_LVVC_WriteALL_SimpleAction.ImageName = "刷新A";
            this.ZPAUDAccountSYJYCY_LVVC_WriteALL_SimpleAction.PaintStyle = DevExpress.ExpressApp.Templates.ActionItemPaintStyle.Image;
            this.ZPAUDAccountSYJYCY_LVVC_WriteALL_SimpleAction.Execute += new SimpleActionExecuteEventHandler(this.ZPAUDAccountSYJYCY_LVVC_WriteALL_SimpleAction_Execute);
            this.RegisterActions(this.ZPAUDAccountSYJYCY_LVVC_WriteALL_SimpleAction);

            //还原
            this.ZPAUDAccountSYJYCY_LVVC_Reset_SimpleAction = new SimpleAction(this.Container);
            this.ZPAUDAccountSYJYCY_LVVC_Reset_SimpleAction.Caption = "工具:还原科目数据";
            this.ZPAUDAccountSYJYCY_LVVC_Reset_SimpleAction.Category = "ZPTool4";
            this.ZPAUDAccountSYJYCY_LVVC_Reset_SimpleAction.ToolTip = "还原科目数据为校验前数据(需先多选)";
            this.ZPAUDAccountSYJYCY_LVVC_Reset_SimpleAction.Id = "ZPAUDAccountSYJYCY_LVVC_Reset_SimpleAction";
            this.ZPAUDAccountSYJYCY_LVVC_Reset_SimpleAction.ImageName = "设置1";
            this.ZPAUDAccountSYJYCY_LVVC_Reset_SimpleAction.PaintStyle = DevExpress.ExpressApp.Templates.ActionItemPaintStyle.Image;
            this.ZPAUDAccountSYJYCY_LVVC_Reset_SimpleAction.Execute += new SimpleActionExecuteEventHandler(this.ZPAUDAccountSYJYCY_LVVC_Reset_SimpleAction_Execute);
            this.RegisterActions(this.ZPAUDAccountSYJYCY_LVVC_Reset_SimpleAction);

            //明细账
            this.ZPAUDAccountSYJYCY_LVVC_MXZ_SimpleAction = new SimpleAction(this.Container);
            this.ZPAUDAccountSYJYCY_LVVC_MXZ_SimpleAction.Caption = "明细账";
            this.ZPAUDAccountSYJYCY_LVVC_MXZ_SimpleAction.Category = "ZPTool5";
            this.ZPAUDAccountSYJYCY_LVVC_MXZ_SimpleAction.Id = "ZPAUDAccountSYJYCY_LVVC_MXZ_SimpleAction";
            this.ZPAUDAccountSYJYCY_LVVC_MXZ_SimpleAction.ImageName = "明细";
            this.ZPAUDAccountSYJYCY_LVVC_MXZ_SimpleAction.PaintStyle = DevExpress.ExpressApp.Templates.ActionItemPaintStyle.Image;
            // Only MXZ sets a selection dependency, so it is enabled only when exactly one row is
            // selected; nothing in this controller checks how many rows are selected for Write or
            // Reset.
            this.ZPAUDAccountSYJYCY_LVVC_MXZ_SimpleAction.SelectionDependencyType = DevExpress.ExpressApp.Actions.SelectionDependencyType.RequireSingleObject;
            this.ZPAUDAccountSYJYCY_LVVC_MXZ_SimpleAction.Execute += new SimpleActionExecuteEventHandler(this.ZPAUDAccountSYJYCY_LVVC_MXZ_SimpleAction_Execute);
            this.RegisterActions(this.ZPAUDAccountSYJYCY_LVVC_MXZ_SimpleAction);

            this.ZPAUDAccountSYJYCY_LVVC_REJZ_SimpleAction = new SimpleAction(this.Container);
            this.ZPAUDAccountSYJYCY_LVVC_REJZ_SimpleAction.Id = "ZPAUDAccountSYJYCY_LVVC_REJZ_SimpleAction";
            this.ZPAUDAccountSYJYCY_LVVC_REJZ_SimpleAction.ImageName = "汇总";
            this.ZPAUDAccountSYJYCY_LVVC_REJZ_SimpleAction.PaintStyle = DevExpress.ExpressApp.Templates.ActionItemPaintStyle.Image;
            // REJZ sets many properties to null or empty; with TargetViewId empty, the action
            // follows the controller's own view targeting.
            this.ZPAUDAccountSYJYCY_LVVC_REJZ_SimpleAction.Shortcut = null;
            this.ZPAUDAccountSYJYCY_LVVC_REJZ_SimpleAction.Tag = null;
            this.ZPAUDAccountSYJYCY_LVVC_REJZ_SimpleAction.TargetObjectsCriteria = null;
            this.ZPAUDAccountSYJYCY_LVVC_REJZ_SimpleAction.TargetViewId = "";
            this.ZPAUDAccountSYJYCY_LVVC_REJZ_SimpleAction.ToolTip = null;
            this.ZPAUDAccountSYJYCY_LVVC_REJZ_SimpleAction.TypeOfView = null;
            this.ZPAUDAccountSYJYCY_LVVC_REJZ_SimpleAction.ConfirmationMessage = null;
            this.ZPAUDAccountSYJYCY_LVVC_REJZ_SimpleAction.Caption = "工具:重新记账(全部还原)";
            this.ZPAUDAccountSYJYCY_LVVC_REJZ_SimpleAction.Category = "ZPTool4";
            this.ZPAUDAccountSYJYCY_LVVC_REJZ_SimpleAction.Execute += new SimpleActionExecuteEventHandler(this.ZPAUDAccountSYJYCY_LVVC_REJZ_SimpleAction_Execute);
            this.RegisterActions(this.ZPAUDAccountSYJYCY_LVVC_REJZ_SimpleAction);

            // These three settings limit the controller to the one list view with this Id, so
            // every handler can cast View to ListView.
            this.TargetViewType = DevExpress.ExpressApp.ViewType.ListView;
            this.TypeOfView = typeof(DevExpress.ExpressApp.ListView);
            this.TargetViewId = "ZPAUDAccountYear_ZPAUDAccountSYJYCYs_ListView";
        }
        protected override void OnActivated()
        {
            base.OnActivated();
            // When ZPUtilsCore.Test_QueryView returns true, enable is false and all six actions
            // are deactivated under the same "ZPEnaled" key; other Active reasons still combine
            // with it.
            Boolean enable = !ZPUtilsCore.Test_QueryView(View);
            ZPAUDAccountSYJYCY_LVVC_SGTJ_SimpleAction.Active.SetItemValue("ZPEnaled", enable);
            ZPAUDAccountSYJYCY_LVVC_Write_SimpleAction.Active.SetItemValue("ZPEnaled", enable);
            ZPAUDAccountSYJYCY_LVVC_WriteALL_SimpleAction.Active.SetItemValue("ZPEnaled", enable);
            ZPAUDAccountSYJYCY_LVVC_Reset_SimpleAction.Active.SetItemValue("ZPEnaled", enable);
            ZPAUDAccountSYJYCY_LVVC_MXZ_SimpleAction.Active.SetItemValue("ZPEnaled", enable);
            ZPAUDAccountSYJYCY_LVVC_REJZ_SimpleAction.Active.SetItemValue("ZPEnaled", enable);
        }
        /// <summary>
        /// When writeBZ is true, each row's checked amounts are written to its subject; when false,
        /// its pre-check debit and credit are restored. Either way the parent subjects are then
        /// rolled up.
        /// </summary>
        private void ZPAUDAccountSYJYCY_LVVC_Pro(IList selectedObjects, Boolean writeBZ)
        {
            String oMsg = "";
            // Changes are made in a new object space rather than the view's, so the list does not
            // show them until its own space reloads.
            IObjectSpace Os1 = ZpmainRemoteClient.ZPApplication.CreateObjectSpace();
            // zpKMP holds each found subject once and is the input to the roll-up after the loop.
            List<ZPAUDVoucherSubject> zpKMP = new List<ZPAUDVoucherSubject>();
            ZPAUDVoucherSubject zpKMXX;
            String vSQL, ms_yfd, ms_ydf;

            foreach (ZPAUDAccountSYJYCY zO3 in selectedObjects)
            {
                // The parameters bind in order: the row's book Oid, its year, then its subject
                // code SYKMDM.
                vSQL = "ZPAUDAccountBook.Oid=? && Year=? && (Code=?)";
                zpKMXX = Os1.FindObject<ZPAUDVoucherSubject>(DevExpress.Data.Filtering.CriteriaOperator.Parse(vSQL,
                    zO3.ZPAUDAccountYear.ZPAUDAccountBook.Oid, zO3.ZPAUDAccountYear.Year, zO3.SYKMDM));
                if (zpKMXX != null)
                {
                    // Several rows can share one subject code for different months. For example,
                    // rows for months 3 and 4 of the same code add one entry here, but both months
                    // are still written below.
                    if (zpKMP.IndexOf(zpKMXX) < 0)
                    {
                        zpKMP.Add(zpKMXX);//通过比价后，加入特定的科目进行特定统计
                    }
                }
                // The member names come from the month. For month 3, ms_ydf is "J3" and ms_yfd is
                // "D3".
                ms_ydf = "J" + zO3.Month.ToString();
                ms_yfd = "D" + zO3.Month.ToString();
                if (zpKMXX != null)//通过比价后，加入特定的科目进行特定统计
                {
                    //余额
                    if (writeBZ == true)
                    {
                        // For Cost subjects, J gets ActualAmountAfterCheck and D gets
                        // ClosingAmount; any other kind gets them the other way round. For
                        // example, a month-5 Cost row with check 100 and closing 40 sets J5=100
                        // and D5=40.
                        if (zO3.SYKMLX == ProfitAccountKind.Cost)
                        {
                        zpKMXX.SetMemberValue(ms_ydf, zO3.ActualAmountAfterCheck);
                        zpKMXX.SetMemberValue(ms_yfd, zO3.ClosingAmount);
                        }else
                        {
                            zpKMXX.SetMemberValue(ms_ydf, zO3.ClosingAmount);
                            zpKMXX.SetMemberValue(ms_yfd, zO3.ActualAmountAfterCheck);
                        }
                    }
                    else
                    {
                        // Reset ignores the subject kind and always writes PreCheckDebit to J and
                        // PreCheckCredit to D.
                        zpKMXX.SetMemberValue(ms_ydf, zO3.PreCheckDebit);
                        zpKMXX.SetMemberValue(ms_yfd, zO3.PreCheckCredit);
                    }
                    // One line is added per row written, so a subject appears once for each month
                    // it was updated.
                    oMsg = oMsg + zpKMXX.Code + " 月:" + zO3.Month.ToString() + System.Environment.NewLine;
                }
                else
                {
                    // A missing subject only raises a message for that code; the loop goes on and
                    // the other rows are still written and committed.
                    ZPUtilsCore.ShowErrMsg(zO3.SYKMDM);
                }
            }
            //重新统计科目3层体系
            AuditUtils.RollUpParentSubjectTotals(zpKMP);
            Os1.CommitChanges();//更新凭证
            // This success message is shown even if some codes were reported missing above.
            ZPUtilsCore.ZPShowMessage(EnumPromptMessage.成功, "本次操作共计更新了如下科目", oMsg);
        }
        private void ZPAUDAccountSYJYCY_LVVC_Write_SimpleAction_Execute(object sender, SimpleActionExecuteEventArgs e)
        {
            // Only the selected rows are written.
            ZPAUDAccountSYJYCY_LVVC_Pro(ZPUtilsCore.eSelectedObj(((ListView)this.View).SelectedObjects), true);
        }
        private void ZPAUDAccountSYJYCY_LVVC_WriteALL_SimpleAction_Execute(object sender, SimpleActionExecuteEventArgs e)
        {
            // Every row in the list view's collection source is passed, not just the selection.
            ZPAUDAccountSYJYCY_LVVC_Pro(ZPUtilsCore.eSelectedObj(((ListView)this.View).CollectionSource.List), true);
        }

        private void ZPAUDAccountSYJYCY_LVVC_Reset_SimpleAction_Execute(object sender, SimpleActionExecuteEventArgs e)
        {
            // This uses the same selected rows as Write, but with writeBZ false, so the pre-check
            // values come back.
            ZPAUDAccountSYJYCY_LVVC_Pro(ZPUtilsCore.eSelectedObj(((ListView)this.View).SelectedObjects), false);
        }

        private void ZPAUDAccountSYJYCY_LVVC_MXZ_SimpleAction_Execute(object sender, SimpleActionExecuteEventArgs e)
        {
            ZPAUDAccountSYJYCY vO = (ZPAUDAccountSYJYCY)ZPUtilsCore.CurrentObj(View);
            if (ZPUtilsCore.ZPTestObjNull(vO))
            { return; }
            ZPAUDAccountBook vBook = AuditUtils.Get_ZPAUDAccountBook();
            // The same year and month are passed as both start and end, so the ledger covers just
            // that row's month, for its subject code.
            e.ShowViewParameters.CreatedView = ZPUtilsFunOpen.ZPAUD_DisMXZ(vBook, vO.SYKMDM, vO.ZPAUDAccountYear.Year, vO.Month, vO.ZPAUDAccountYear.Year, vO.Month,
                EnumAudBalanceMode.引用余额表, EnumAudMXZMode.科目, "", "", View.Id, EnumAudPostBZHZCX.记账);
            // The view is switched to View mode after the popup helper is called, so the ledger
            // opens read-only.
            XafUtils.ZPPopupDVView(e.ShowViewParameters);
            ((DetailView)e.ShowViewParameters.CreatedView).ViewEditMode = DevExpress.ExpressApp.Editors.ViewEditMode.View;

        }
        private void ZPAUDAccountSYJYCY_LVVC_SGTJ_SimpleAction_Execute(object sender, SimpleActionExecuteEventArgs e)
        {
            //先保存当前修改，才能统计到实际的数据
            CurParentDetailView.ObjectSpace.CommitChanges();
            ZPAUDAccountSYJYCY vO = (ZPAUDAccountSYJYCY)ZPUtilsCore.CurrentObj(View);
            if (ZPUtilsCore.ZPTestObjNull(vO))
            { return; }
            // The year is fetched again by key into Os1, because vO belongs to the view's object
            // space.
            IObjectSpace Os1 = ZpmainRemoteClient.ZPApplication.CreateObjectSpace();
            //科目统计
            LedgerUtils.ZPAUDAccountYearVC_SGTJ_JYPro(Os1.GetObjectByKey<ZPAUDAccountYear>(vO.ZPAUDAccountYear.Oid));
            Os1.CommitChanges();
            // The parent is refreshed so that values committed through Os1 show in the detail view
            // and this nested list.
            CurParentDetailView.ObjectSpace.Refresh();
        }
        private void ZPAUDAccountSYJYCY_LVVC_REJZ_SimpleAction_Execute(object sender, SimpleActionExecuteEventArgs e)
        {
            // REJZ works on the parent's current year, not on the selected rows, and does nothing
            // when no year is loaded.
            ZPAUDAccountYear vObj = (ZPAUDAccountYear)CurParentDetailView.CurrentObject;
            if (vObj == null) { return; }

            // The method is named by the string "REJZ_Pro", so the compiler does not check that
            // name. It always gets months 1 to 12 as UInt16, along with three flags read from the
            // book.
            ZPUtilsFun.ZP_GetObjectM(EnumDll.pellavel_Module_audSJJY, "REJZ_Pro", Application, vObj.ZPAUDAccountBook.Oid.ToString(), vObj.Year, (UInt16)1, (UInt16)12,
                vObj.ZPAUDAccountBook.KMDCHZBZ, vObj.ZPAUDAccountBook.KMEJYJBZ, vObj.ZPAUDAccountBook.BHWB);
            return;
        }
    }
}
