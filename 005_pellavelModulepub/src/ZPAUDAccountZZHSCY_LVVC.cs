/*
 * Controls the nested list of ZPAUDAccountZZHSCY rows shown inside a parent detail view and adds
 * two actions. The single-row action passes the row's book Oid, year, check model and KMDM, with
 * the event args, to ZPUtilsFun.ZP_GetObject under the name Dis_CHECKCX. The delete action works
 * on a multiple selection. For each selected row it removes matching ZPAUDCheckBalance records and
 * clears the matching CheckN flag on ZPAUDVoucherSubject records in a separate object space,
 * committing per row. It then deletes the selected rows themselves and commits the parent detail
 * view's object space; the chosen menu item decides whether the lookups are limited to the row's
 * year.
 */
using System;
using System.Collections;
using System.Collections.Generic;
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
    public class ZPAUDAccountZZHSCY_LVVC : NestedListViewControllerBase {
        private System.ComponentModel.IContainer components;
        private DevExpress.ExpressApp.Actions.SimpleAction ZPAUDAccountZZHSCY_LVVC_HSMXZ_SimpleAction;
        private DevExpress.ExpressApp.Actions.SingleChoiceAction ZPAUDAccountZZHSCY_LVVC_Del_singleChoiceAction;

        public ZPAUDAccountZZHSCY_LVVC() {
            InitializeComponent();
            RegisterActions(components);
            // Limits activation to views listing ZPAUDAccountZZHSCY, which the casts of
            // CurrentObject and of each selected object below depend on.
            this.TargetObjectType = typeof(ZPAUDAccountZZHSCY);
        }
        protected override void OnActivated() {
            base.OnActivated();
        }

        private void ZPAUDAccountZZHSCY_LVVC_HSMXZ_SimpleAction_Execute(object sender, DevExpress.ExpressApp.Actions.SimpleActionExecuteEventArgs e) {
            // Only the current row is read; the action requires a single selected object, and the
            // null check covers a view with none.
            ZPAUDAccountZZHSCY zPAUDAccountZZHSCY = (ZPAUDAccountZZHSCY)View.CurrentObject;
            if (zPAUDAccountZZHSCY == null) return;
            Guid _BookOID = zPAUDAccountZZHSCY.ZPAUDAccountYear.ZPAUDAccountBook.Oid;
            ushort _Year = zPAUDAccountZZHSCY.ZPAUDAccountYear.Year;
            EnumAudCheckModel _CheckModel = zPAUDAccountZZHSCY.CheckModel;
            string _KMDM = zPAUDAccountZZHSCY.KMDM;
            ZPUtilsFun.ZP_GetObject(EnumDll.audSJJY, "Dis_CHECKCX", _BookOID, _Year, _CheckModel, _KMDM, e);
        }

        private void ZPAUDAccountZZHSCY_LVVC_Del_singleChoiceAction_Execute(object sender, DevExpress.ExpressApp.Actions.SingleChoiceActionExecuteEventArgs e) {
            //先多选  再单选
            object _G = e.SelectedChoiceActionItem.Data;
            // _G is the chosen item's Data, either "0" or "1" as set in InitializeComponent; a
            // null Data ends the action before anything changes.
            if (_G == null) return;
            string _choseA = _G.ToString();

            ZPAUDAccountZZHSCY zPAUDAccountZZHSCY = (ZPAUDAccountZZHSCY)View.CurrentObject;
            if (zPAUDAccountZZHSCY == null) return;

            // The book Oid is read once from the current row and applied to every selected row's
            // queries, rather than taken from each row's own year.
            Guid _BookOID = zPAUDAccountZZHSCY.ZPAUDAccountYear.ZPAUDAccountBook.Oid;
            string _BookOIDFilter = "ZPAUDAccountBook.Oid=?";

            IList _SelectedObj = ZPUtilsCore.SelectedObj(View);
            // Balance deletions and flag changes go through this newly created object space and
            // are committed there per row, apart from the view's object space that holds the rows
            // themselves.
            IObjectSpace _ObjectSpace = ZpmainRemoteClient.ZPApplication.CreateObjectSpace();
            foreach (ZPAUDAccountZZHSCY x in _SelectedObj) {
                string _Criteria = _BookOIDFilter;

                string _Filter808 = _BookOIDFilter;

                // Only "0" appends the row's year to both filters as a literal; with "1" no year
                // condition is added, so both filters match every year of the book.
                if (_choseA == "0") {
                    //当前年度
                    _Criteria = _Criteria + "  &&  Year=" + x.ZPAUDAccountYear.Year.ToString();
                    _Filter808 = _Filter808 + "  &&  Year=" + x.ZPAUDAccountYear.Year.ToString();
                }

                EnumAudCheckModel CurCheckModel = x.CheckModel;
                // The balance criterion ends up as ZPAUDAccountBook.Oid=? && [Year=<year> &&]
                // CheckModel=<enum as int> && CheckCount=1 && KMDM.OldCode=?. The book Oid and the
                // row's KMDM fill the two ? placeholders in that order, and only balances with
                // CheckCount 1 are removed.
                _Criteria = _Criteria + " && CheckModel=" + ((int)CurCheckModel).ToString();
                _Criteria = _Criteria + " && CheckCount=1" + "  && KMDM.OldCode=?";

                ZPUtilsCore.DisplayMsg("正在删除：" + x.KMDM);
                // The collection is loaded in the separate object space's session and marked for
                // deletion; nothing is written until the CommitChanges after the flag loop.
                XPCollection<ZPAUDCheckBalance> itemCollection = new XPCollection<ZPAUDCheckBalance>(((XPObjectSpace)_ObjectSpace).Session, CriteriaOperator.Parse(_Criteria, _BookOID, x.KMDM), new SortProperty[] { });
                _ObjectSpace.Delete(itemCollection);

                // Vouchers are matched by book, optional year and OldCode equal to KMDM, with no
                // check-model condition; the model only decides which flag is cleared.
                _Filter808 = _Filter808 + "  &&  OldCode = ?";
                XPCollection<ZPAUDVoucherSubject> itemCollection808 = new XPCollection<ZPAUDVoucherSubject>(((XPObjectSpace)_ObjectSpace).Session, CriteriaOperator.Parse(_Filter808, _BookOID, x.KMDM), new SortProperty[] { });
                foreach (ZPAUDVoucherSubject t in itemCollection808) {
                    // Each CheckModel from Check1 to Check40 maps to the flag with the same
                    // number; any other value leaves the voucher unchanged, but the balances are
                    // still deleted.
                    if (CurCheckModel == EnumAudCheckModel.Check1) {
                        t.Check1 = false;
                    } else if (CurCheckModel == EnumAudCheckModel.Check2) {
                        t.Check2 = false;
                    } else if (CurCheckModel == EnumAudCheckModel.Check3) {
                        t.Check3 = false;
                    } else if (CurCheckModel == EnumAudCheckModel.Check4) {
                        t.Check4 = false;
                    } else if (CurCheckModel == EnumAudCheckModel.Check5) {
                        t.Check5 = false;
                    } else if (CurCheckModel == EnumAudCheckModel.Check6) {
                        t.Check6 = false;
                    } else if (CurCheckModel == EnumAudCheckModel.Check7) {
                        t.Check7 = false;
                    } else if (CurCheckModel == EnumAudCheckModel.Check8) {
                        t.Check8 = false;
                    } else if (CurCheckModel == EnumAudCheckModel.Check9) {
                        t.Check9 = false;
                    } else if (CurCheckModel == EnumAudCheckModel.Check10) {
                        t.Check10 = false;
                    } else if (CurCheckModel == EnumAudCheckModel.Check11) {
                        t.Check11 = false;
                    } else if (CurCheckModel == EnumAudCheckModel.Check12) {
                        t.Check12 = false;
                    } else if (CurCheckModel == EnumAudCheckModel.Check13) {
                        t.Check13 = false;
                    } else if (CurCheckModel == EnumAudCheckModel.Check14) {
                        t.Check14 = false;
                    } else if (CurCheckModel == EnumAudCheckModel.Check15) {
                        t.Check15 = false;
                    } else if (CurCheckModel == EnumAudCheckModel.Check16) {
                        t.Check16 = false;
                    } else if (CurCheckModel == EnumAudCheckModel.Check17) {
                        t.Check17 = false;
                    } else if (CurCheckModel == EnumAudCheckModel.Check18) {
                        t.Check18 = false;
                    } else if (CurCheckModel == EnumAudCheckModel.Check19) {
                        t.Check19 = false;
                    } else if (CurCheckModel == EnumAudCheckModel.Check20) {
                        t.Check20 = false;
                    } else if (CurCheckModel == EnumAudCheckModel.Check21) {
                        t.Check21 = false;
                    } else if (CurCheckModel == EnumAudCheckModel.Check22) {
                        t.Check22 = false;
                    } else if (CurCheckModel == EnumAudCheckModel.Check23) {
                        t.Check23 = false;
                    } else if (CurCheckModel == EnumAudCheckModel.Check24) {
                        t.Check24 = false;
                    } else if (CurCheckModel == EnumAudCheckModel.Check25) {
                        t.Check25 = false;
                    } else if (CurCheckModel == EnumAudCheckModel.Check26) {
                        t.Check26 = false;
                    } else if (CurCheckModel == EnumAudCheckModel.Check27) {
                        t.Check27 = false;
                    } else if (CurCheckModel == EnumAudCheckModel.Check28) {
                        t.Check28 = false;
                    } else if (CurCheckModel == EnumAudCheckModel.Check29) {
                        t.Check29 = false;
                    } else if (CurCheckModel == EnumAudCheckModel.Check30) {
                        t.Check30 = false;
                    } else if (CurCheckModel == EnumAudCheckModel.Check31) {
                        t.Check31 = false;
                    } else if (CurCheckModel == EnumAudCheckModel.Check32) {
                        t.Check32 = false;
                    } else if (CurCheckModel == EnumAudCheckModel.Check33) {
                        t.Check33 = false;
                    } else if (CurCheckModel == EnumAudCheckModel.Check34) {
                        t.Check34 = false;
                    } else if (CurCheckModel == EnumAudCheckModel.Check35) {
                        t.Check35 = false;
                    } else if (CurCheckModel == EnumAudCheckModel.Check36) {
                        t.Check36 = false;
                    } else if (CurCheckModel == EnumAudCheckModel.Check37) {
                        t.Check37 = false;
                    } else if (CurCheckModel == EnumAudCheckModel.Check38) {
                        t.Check38 = false;
                    } else if (CurCheckModel == EnumAudCheckModel.Check39) {
                        t.Check39 = false;
                    } else if (CurCheckModel == EnumAudCheckModel.Check40) {
                        t.Check40 = false;
                    }
                }
                // Because the commit happens inside the loop, rows processed before a failing one
                // keep their balance and flag changes while the selected rows are not yet deleted.
                _ObjectSpace.CommitChanges();
            }

            // All selected rows are deleted together from the view's own object space after the
            // loop, so the per-row work above still reads them as live objects.
            View.ObjectSpace.Delete(_SelectedObj);
            ZPUtilsCore.StopDisplayMsg();

            // This commit persists the deletion of the selected rows; it goes through the parent
            // detail view's object space, not the separately created one.
            CurParentDetailView.ObjectSpace.CommitChanges();

        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates both actions in components. The choice items carry the Data values "0" and "1"
        /// read by the delete handler, and the delete action requires a multiple selection while
        /// the summary action requires a single object.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.ZPAUDAccountZZHSCY_LVVC_HSMXZ_SimpleAction = new DevExpress.ExpressApp.Actions.SimpleAction(this.components);
            // 
            // ZPAUDAccountZZHSCY_LVVC_HSMXZ_SimpleAction
            // 
            this.ZPAUDAccountZZHSCY_LVVC_HSMXZ_SimpleAction.Caption = "核算汇总表";
            this.ZPAUDAccountZZHSCY_LVVC_HSMXZ_SimpleAction.Category = "ZPTool2";
            this.ZPAUDAccountZZHSCY_LVVC_HSMXZ_SimpleAction.ConfirmationMessage = null;
            this.ZPAUDAccountZZHSCY_LVVC_HSMXZ_SimpleAction.Id = "ZPAUDAccountZZHSCY_LVVC_HSMXZ_SimpleAction";
            this.ZPAUDAccountZZHSCY_LVVC_HSMXZ_SimpleAction.ImageName = "明细";
            this.ZPAUDAccountZZHSCY_LVVC_HSMXZ_SimpleAction.PaintStyle = DevExpress.ExpressApp.Templates.ActionItemPaintStyle.CaptionAndImage;
            this.ZPAUDAccountZZHSCY_LVVC_HSMXZ_SimpleAction.SelectionDependencyType = DevExpress.ExpressApp.Actions.SelectionDependencyType.RequireSingleObject;
            this.ZPAUDAccountZZHSCY_LVVC_HSMXZ_SimpleAction.Shortcut = null;
            this.ZPAUDAccountZZHSCY_LVVC_HSMXZ_SimpleAction.Tag = null;
            this.ZPAUDAccountZZHSCY_LVVC_HSMXZ_SimpleAction.TargetObjectsCriteria = null;
            this.ZPAUDAccountZZHSCY_LVVC_HSMXZ_SimpleAction.TargetViewId = "";
            this.ZPAUDAccountZZHSCY_LVVC_HSMXZ_SimpleAction.TypeOfView = null;
            this.ZPAUDAccountZZHSCY_LVVC_HSMXZ_SimpleAction.Execute += new DevExpress.ExpressApp.Actions.SimpleActionExecuteEventHandler(this.ZPAUDAccountZZHSCY_LVVC_HSMXZ_SimpleAction_Execute);
            // 
            // ZPAUDAccountZZHSCY_LVVC_Del_singleChoiceAction
            // 
            DevExpress.ExpressApp.Actions.ChoiceActionItem choiceActionItem1 = new DevExpress.ExpressApp.Actions.ChoiceActionItem();
            DevExpress.ExpressApp.Actions.ChoiceActionItem choiceActionItem2 = new DevExpress.ExpressApp.Actions.ChoiceActionItem();
            this.ZPAUDAccountZZHSCY_LVVC_Del_singleChoiceAction = new DevExpress.ExpressApp.Actions.SingleChoiceAction(this.components);
            this.ZPAUDAccountZZHSCY_LVVC_Del_singleChoiceAction.ShowItemsOnClick = true;
            this.ZPAUDAccountZZHSCY_LVVC_Del_singleChoiceAction.Caption = "删除辅助核算";
            this.ZPAUDAccountZZHSCY_LVVC_Del_singleChoiceAction.Category = "ZPTool3";
            this.ZPAUDAccountZZHSCY_LVVC_Del_singleChoiceAction.Id = "ZPAUDAccountZZHSCY_LVVC_Del_singleChoiceAction";
            this.ZPAUDAccountZZHSCY_LVVC_Del_singleChoiceAction.ImageName = "删除";
            this.ZPAUDAccountZZHSCY_LVVC_Del_singleChoiceAction.ConfirmationMessage = "你确定删除当前选择的辅助核算吗？";
            choiceActionItem1.Caption = "删除辅助核算(当前年度)-先多选";
            choiceActionItem1.Data = "0";
            choiceActionItem1.ImageName = null;
            choiceActionItem1.Shortcut = null;
            choiceActionItem2.BeginGroup = true;
            choiceActionItem2.Caption = "删除辅助核算(所有年度同科目代码)-先多选";
            choiceActionItem2.Data = "1";
            choiceActionItem2.ImageName = null;
            choiceActionItem2.Shortcut = null;
            this.ZPAUDAccountZZHSCY_LVVC_Del_singleChoiceAction.Items.Add(choiceActionItem1);
            this.ZPAUDAccountZZHSCY_LVVC_Del_singleChoiceAction.Items.Add(choiceActionItem2);
            this.ZPAUDAccountZZHSCY_LVVC_Del_singleChoiceAction.ItemType = DevExpress.ExpressApp.Actions.SingleChoiceActionItemType.ItemIsOperation;
            this.ZPAUDAccountZZHSCY_LVVC_Del_singleChoiceAction.PaintStyle = DevExpress.ExpressApp.Templates.ActionItemPaintStyle.CaptionAndImage;
            this.ZPAUDAccountZZHSCY_LVVC_Del_singleChoiceAction.SelectionDependencyType = DevExpress.ExpressApp.Actions.SelectionDependencyType.RequireMultipleObjects;
            this.ZPAUDAccountZZHSCY_LVVC_Del_singleChoiceAction.Shortcut = null;
            this.ZPAUDAccountZZHSCY_LVVC_Del_singleChoiceAction.Tag = null;
            this.ZPAUDAccountZZHSCY_LVVC_Del_singleChoiceAction.TargetObjectsCriteria = null;
            this.ZPAUDAccountZZHSCY_LVVC_Del_singleChoiceAction.TargetViewId = null;
            this.ZPAUDAccountZZHSCY_LVVC_Del_singleChoiceAction.ToolTip = null;
            this.ZPAUDAccountZZHSCY_LVVC_Del_singleChoiceAction.TypeOfView = null;
            this.ZPAUDAccountZZHSCY_LVVC_Del_singleChoiceAction.Execute += new DevExpress.ExpressApp.Actions.SingleChoiceActionExecuteEventHandler(this.ZPAUDAccountZZHSCY_LVVC_Del_singleChoiceAction_Execute);
            // 
            // ZPAUDAccountZZHSCY_LVVC
            // 
            this.TargetViewType = DevExpress.ExpressApp.ViewType.ListView;
            this.TargetViewNesting = DevExpress.ExpressApp.Nesting.Nested;
            this.TypeOfView = typeof(DevExpress.ExpressApp.ListView);
        }
    }
}
