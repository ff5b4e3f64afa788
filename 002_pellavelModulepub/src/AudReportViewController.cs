/*
 * Adds five toolbar actions to list views of AuditReport rows, and OnActivated switches each one
 * on or off by matching text in the view's Id. Three simple actions work on the single current
 * row. One opens a read-only popup of a subject summary returned by a ZP_GetObject call. The other
 * two write performance-evaluation standard values into the row's search class through
 * ZPUtilsaudBB.Read_ZPPUBReportTPLJXPJ, taking them either from a modal pick list or from the
 * industry already recorded. Two choice actions apply a chosen growth percentage to figures of the
 * selected rows, or of later-year rows that share their template. The field parentView is filled
 * when the controller runs inside a nested frame, and it makes the refresh steps reload the outer
 * view's object space instead of this one's.
 */
using System;
using System.Collections;
using System.ComponentModel;
using DevExpress.Data.Filtering;
using DevExpress.ExpressApp;
using DevExpress.ExpressApp.Actions;
using DevExpress.ExpressApp.Editors;
using DevExpress.ExpressApp.Model;
using DevExpress.ExpressApp.SystemModule;
using DevExpress.ExpressApp.Xpo;
using DevExpress.Persistent.Base;
using DevExpress.Xpo;
using pellavel.Module.audDB;

using pellavel.Module.audZT;
using pellavel.Module.Public;

namespace pellavel.Module.pub
{
    /// <summary>
    /// 财务分析查询界面;
    /// </summary>
    public class AudReportViewController : ViewController
    {
        private SimpleAction ZPPUBAUDZJBB_LVVC_LCKM_SimpleAction;
        private SimpleAction ZPPUBAUDZJBB_LVVC_JXPJ_SimpleAction;
        private SimpleAction ZPPUBAUDZJBB_LVVC_JXReacl_SimpleAction;
        private SingleChoiceAction ZPPUBAUDZJBB_LVVC_PLSZ_SimpleAction;
        private SingleChoiceAction ZPPUBAUDZJBB_LVVC_PLYSSZ_SimpleAction;

        /// <summary>
        /// Current row of the last subject-summary drill-down; it is assigned and read only in
        /// ZPPUBAUDZJBB_LVVC_LCKM_SimpleAction_Execute.
        /// </summary>
        private AuditReport curZPPUBAUDZJBB;
        /// <summary>
        /// Outer view when this list sits inside a nested frame. The two performance-standard
        /// actions assign it, nothing here resets it to null, and every refresh step checks it to
        /// decide which object space to reload.
        /// </summary>
        private CompositeView parentView = null;

        /// <summary>
        /// Builds and registers all five actions; the settings at the end limit the controller to
        /// list views whose objects are AuditReport.
        /// </summary>
        public AudReportViewController()
        {
            // 联查科目汇总表;
            this.ZPPUBAUDZJBB_LVVC_LCKM_SimpleAction = new SimpleAction(this.Container);
            this.ZPPUBAUDZJBB_LVVC_LCKM_SimpleAction.Caption = "联查科目汇总表";
            this.ZPPUBAUDZJBB_LVVC_LCKM_SimpleAction.Category = "ZPTool2";
            this.ZPPUBAUDZJBB_LVVC_LCKM_SimpleAction.Id = "ZPPUBAUDZJBB_LVVC_LCKM_SimpleAction";
            this.ZPPUBAUDZJBB_LVVC_LCKM_SimpleAction.ImageName = "树7";
            // RequireSingleObject keeps the action disabled unless exactly one row is selected,
            // which the handler relies on when it reads the current object.
            this.ZPPUBAUDZJBB_LVVC_LCKM_SimpleAction.SelectionDependencyType = SelectionDependencyType.RequireSingleObject;
            this.ZPPUBAUDZJBB_LVVC_LCKM_SimpleAction.PaintStyle = DevExpress.ExpressApp.Templates.ActionItemPaintStyle.CaptionAndImage;
            this.ZPPUBAUDZJBB_LVVC_LCKM_SimpleAction.Execute += new SimpleActionExecuteEventHandler(ZPPUBAUDZJBB_LVVC_LCKM_SimpleAction_Execute);
            this.RegisterActions(this.ZPPUBAUDZJBB_LVVC_LCKM_SimpleAction);

            //// 企业绩效评价
            this.ZPPUBAUDZJBB_LVVC_JXPJ_SimpleAction = new SimpleAction(this.Container);
            this.ZPPUBAUDZJBB_LVVC_JXPJ_SimpleAction.Caption = "读取绩效标准值";
            this.ZPPUBAUDZJBB_LVVC_JXPJ_SimpleAction.Category = "ZPTool2";
            this.ZPPUBAUDZJBB_LVVC_JXPJ_SimpleAction.Id = "ZPPUBAUDZJBB_LVVC_JXPJ_SimpleAction";
            this.ZPPUBAUDZJBB_LVVC_JXPJ_SimpleAction.ToolTip = "读取企业绩效评价标准值";
            this.ZPPUBAUDZJBB_LVVC_JXPJ_SimpleAction.ImageName = "树7";
            this.ZPPUBAUDZJBB_LVVC_JXPJ_SimpleAction.SelectionDependencyType = SelectionDependencyType.RequireSingleObject;
            this.ZPPUBAUDZJBB_LVVC_JXPJ_SimpleAction.PaintStyle = DevExpress.ExpressApp.Templates.ActionItemPaintStyle.CaptionAndImage;
            this.ZPPUBAUDZJBB_LVVC_JXPJ_SimpleAction.Execute += new SimpleActionExecuteEventHandler(ZPPUBAUDZJBB_LVVC_JXPJ_SimpleAction_Execute);
            this.RegisterActions(this.ZPPUBAUDZJBB_LVVC_JXPJ_SimpleAction);

            // 重计算绩效标准值
            this.ZPPUBAUDZJBB_LVVC_JXReacl_SimpleAction = new SimpleAction(this.Container);
            this.ZPPUBAUDZJBB_LVVC_JXReacl_SimpleAction.Caption = "重计算绩效标准";
            this.ZPPUBAUDZJBB_LVVC_JXReacl_SimpleAction.Category = "ZPTool2";
            this.ZPPUBAUDZJBB_LVVC_JXReacl_SimpleAction.Id = "ZPPUBAUDZJBB_LVVC_JXReacl_SimpleAction";
            this.ZPPUBAUDZJBB_LVVC_JXReacl_SimpleAction.ImageName = "树7";
            this.ZPPUBAUDZJBB_LVVC_JXReacl_SimpleAction.SelectionDependencyType = SelectionDependencyType.RequireSingleObject;
            this.ZPPUBAUDZJBB_LVVC_JXReacl_SimpleAction.PaintStyle = DevExpress.ExpressApp.Templates.ActionItemPaintStyle.CaptionAndImage;
            this.ZPPUBAUDZJBB_LVVC_JXReacl_SimpleAction.Execute += new SimpleActionExecuteEventHandler(ZPPUBAUDZJBB_LVVC_JXReacl_SimpleAction_Execute);
            this.RegisterActions(this.ZPPUBAUDZJBB_LVVC_JXReacl_SimpleAction);

            //**********************************************************************************************
            // 批量设置后续年度指标
            ChoiceActionItem ci1 = new ChoiceActionItem();
            ChoiceActionItem ci2 = new ChoiceActionItem();
            ChoiceActionItem ci3 = new ChoiceActionItem();
            ChoiceActionItem ci4 = new ChoiceActionItem();
            ChoiceActionItem ci5 = new ChoiceActionItem();
            this.ZPPUBAUDZJBB_LVVC_PLSZ_SimpleAction = new SingleChoiceAction(this.Container);
            this.ZPPUBAUDZJBB_LVVC_PLSZ_SimpleAction.ShowItemsOnClick = true;
            this.ZPPUBAUDZJBB_LVVC_PLYSSZ_SimpleAction = new SingleChoiceAction(this.Container);
            this.ZPPUBAUDZJBB_LVVC_PLYSSZ_SimpleAction.ShowItemsOnClick = true;
            this.ZPPUBAUDZJBB_LVVC_PLSZ_SimpleAction.Caption = "快速设置后续年度指标";
            this.ZPPUBAUDZJBB_LVVC_PLSZ_SimpleAction.Category = "ZPTool2";
            this.ZPPUBAUDZJBB_LVVC_PLSZ_SimpleAction.Id = "ZPPUBAUDZJBB_LVVC_PLSZ_SimpleAction";
            this.ZPPUBAUDZJBB_LVVC_PLSZ_SimpleAction.ImageName = "模版";
            ci1.Caption = "增长5%";
            ci1.Data = "5";
            ci2.Caption = "增长8%";
            ci2.Data = "8";
            ci3.Caption = "增长10%";
            ci3.Data = "10";
            ci4.Caption = "增长15%";
            ci4.Data = "15";
            ci5.Caption = "增长20%";
            ci5.Data = "20";
            this.ZPPUBAUDZJBB_LVVC_PLSZ_SimpleAction.Items.Add(ci1);
            this.ZPPUBAUDZJBB_LVVC_PLSZ_SimpleAction.Items.Add(ci2);
            this.ZPPUBAUDZJBB_LVVC_PLSZ_SimpleAction.Items.Add(ci3);
            this.ZPPUBAUDZJBB_LVVC_PLSZ_SimpleAction.Items.Add(ci4);
            this.ZPPUBAUDZJBB_LVVC_PLSZ_SimpleAction.Items.Add(ci5);
            // ItemIsOperation makes picking an item run Execute at once with that item, rather
            // than keeping it as a selected state.
            this.ZPPUBAUDZJBB_LVVC_PLSZ_SimpleAction.ItemType = SingleChoiceActionItemType.ItemIsOperation;
            this.ZPPUBAUDZJBB_LVVC_PLSZ_SimpleAction.PaintStyle = DevExpress.ExpressApp.Templates.ActionItemPaintStyle.CaptionAndImage;
            this.ZPPUBAUDZJBB_LVVC_PLSZ_SimpleAction.Shortcut = null;
            this.ZPPUBAUDZJBB_LVVC_PLSZ_SimpleAction.Tag = null;
            this.ZPPUBAUDZJBB_LVVC_PLSZ_SimpleAction.TargetObjectsCriteria = null;
            this.ZPPUBAUDZJBB_LVVC_PLSZ_SimpleAction.TargetViewId = null;
            this.ZPPUBAUDZJBB_LVVC_PLSZ_SimpleAction.ToolTip = null;
            this.ZPPUBAUDZJBB_LVVC_PLSZ_SimpleAction.TypeOfView = null;
            this.ZPPUBAUDZJBB_LVVC_PLSZ_SimpleAction.Execute += new SingleChoiceActionExecuteEventHandler(ZPPUBAUDZJBB_LVVC_PLSZ_SimpleAction_Execute);
            this.RegisterActions(this.ZPPUBAUDZJBB_LVVC_PLSZ_SimpleAction);

            // 批量设置预算数
            this.ZPPUBAUDZJBB_LVVC_PLYSSZ_SimpleAction.Caption = "快速设置预算数";
            this.ZPPUBAUDZJBB_LVVC_PLYSSZ_SimpleAction.Category = "ZPTool3";
            this.ZPPUBAUDZJBB_LVVC_PLYSSZ_SimpleAction.Id = "ZPPUBAUDZJBB_LVVC_PLYSSZ_SimpleAction";
            this.ZPPUBAUDZJBB_LVVC_PLYSSZ_SimpleAction.ImageName = "模版";
            // These writes go to the same five objects already added to the first action, so they
            // leave the values unchanged, and any edit made here also changes the first action's
            // items.
            ci1.Caption = "增长5%";
            ci1.Data = "5";
            ci2.Caption = "增长8%";
            ci2.Data = "8";
            ci3.Caption = "增长10%";
            ci3.Data = "10";
            ci4.Caption = "增长15%";
            ci4.Data = "15";
            ci5.Caption = "增长20%";
            ci5.Data = "20";

            this.ZPPUBAUDZJBB_LVVC_PLYSSZ_SimpleAction.Items.Add(ci1);
            this.ZPPUBAUDZJBB_LVVC_PLYSSZ_SimpleAction.Items.Add(ci2);
            this.ZPPUBAUDZJBB_LVVC_PLYSSZ_SimpleAction.Items.Add(ci3);
            this.ZPPUBAUDZJBB_LVVC_PLYSSZ_SimpleAction.Items.Add(ci4);
            this.ZPPUBAUDZJBB_LVVC_PLYSSZ_SimpleAction.Items.Add(ci5);
            this.ZPPUBAUDZJBB_LVVC_PLYSSZ_SimpleAction.ItemType = SingleChoiceActionItemType.ItemIsOperation;
            this.ZPPUBAUDZJBB_LVVC_PLYSSZ_SimpleAction.PaintStyle = DevExpress.ExpressApp.Templates.ActionItemPaintStyle.CaptionAndImage;
            this.ZPPUBAUDZJBB_LVVC_PLYSSZ_SimpleAction.Shortcut = null;
            this.ZPPUBAUDZJBB_LVVC_PLYSSZ_SimpleAction.Tag = null;
            this.ZPPUBAUDZJBB_LVVC_PLYSSZ_SimpleAction.TargetObjectsCriteria = null;
            this.ZPPUBAUDZJBB_LVVC_PLYSSZ_SimpleAction.TargetViewId = null;
            this.ZPPUBAUDZJBB_LVVC_PLYSSZ_SimpleAction.ToolTip = null;
            this.ZPPUBAUDZJBB_LVVC_PLYSSZ_SimpleAction.TypeOfView = null;
            this.ZPPUBAUDZJBB_LVVC_PLYSSZ_SimpleAction.Execute += new SingleChoiceActionExecuteEventHandler(ZPPUBAUDZJBB_LVVC_PLYSSZ_SimpleAction_Execute);
            this.RegisterActions(this.ZPPUBAUDZJBB_LVVC_PLYSSZ_SimpleAction);


            //**********************************************************************************************
            // View
            TargetViewType =  ViewType.ListView;
            TypeOfView = typeof(ListView);
            TargetObjectType = typeof(AuditReport);
        }

        protected override void OnActivated()
        {
            // Each action gets an Active key named ZPEnaled. XAF shows an action only while all of
            // its Active keys are true, and this runs again for every view the controller is
            // attached to.
            base.OnActivated();

            bool ZPEnaled = false;
            // Subject drill-down depends on the query-view test and on the Id containing ZC or LR;
            // an Id with LR also makes the handler move the start year back.
            ZPEnaled = !ZPUtilsCore.Test_QueryView(View) && View.Id.Contains("ZC") || View.Id.Contains("LR");
            this.ZPPUBAUDZJBB_LVVC_LCKM_SimpleAction.Active.SetItemValue("ZPEnaled", ZPEnaled);

            // Both performance-standard actions share one flag: the view is not a query view, its
            // Id contains ZBFX or HYZB, and the system version is not Basic20.
            ZPEnaled = !ZPUtilsCore.Test_QueryView(View) && (View.Id.Contains("ZBFX") || View.Id.Contains("HYZB")) &&!(ZpmainRemoteClient.XTVersion == EnumVersion.Basic20);
            this.ZPPUBAUDZJBB_LVVC_JXPJ_SimpleAction.Active.SetItemValue("ZPEnaled", ZPEnaled);
            this.ZPPUBAUDZJBB_LVVC_JXReacl_SimpleAction.Active.SetItemValue("ZPEnaled", ZPEnaled);

            // The two batch actions appear only on the one view whose Id matches this text
            // exactly.
            this.ZPPUBAUDZJBB_LVVC_PLSZ_SimpleAction.Active.SetItemValue("ZPEnaled", View.Id.Equals("ZPPUBAUDZJBB_ListView_JY_YS"));
            this.ZPPUBAUDZJBB_LVVC_PLYSSZ_SimpleAction.Active.SetItemValue("ZPEnaled", View.Id.Equals("ZPPUBAUDZJBB_ListView_JY_YS"));

        }
        /// <summary>
        /// Copies the selected rows' four figures, grown by the chosen percentage, into every row
        /// of the view's collection that has the same template and a later End_Year. Each later
        /// year gets the same grown value and not a year-on-year compound. For example, with i = 10
        /// and QMWS = 200 on the selected row, the rows for both following years get 200 + 200 * 10
        /// / 100 = 220.
        /// </summary>
        void ZPPUBAUDZJBB_LVVC_PLSZ_SimpleAction_Execute(object sender, SingleChoiceActionExecuteEventArgs e)
        {
            var selValue = e.SelectedChoiceActionItem.Data;
            // A null Data ends the handler without changing anything.
            if (selValue == null)
            {
                return;
            }
            string ts = selValue.ToString();
            IList objsCurrent;
            objsCurrent = View.SelectedObjects;

            IList objsView;
            // All rows loaded in the view are scanned for later years, not just the selection, so
            // the target rows do not need to be selected.
            objsView = ZPUtilsSession.GetViewXPCollection(View);

            // i is the whole percentage, for example 5 for the 增长5% item.
            int i = Convert.ToInt16(ts);
            foreach (AuditReport ZPPUBAUDZJBB in objsCurrent)
            {
                // 替换同模板
                if (null != ZPPUBAUDZJBB.ZPPUBReportTPL)
                {
                    foreach (AuditReport ZPPUBAUDZJBB1 in objsView)
                    {
                        // Rows without a template are skipped, templates are matched by Oid, and
                        // the strict > leaves rows of the same or an earlier year untouched.
                        if (null != ZPPUBAUDZJBB1.ZPPUBReportTPL && ZPPUBAUDZJBB1.ZPPUBReportTPL.Oid == ZPPUBAUDZJBB.ZPPUBReportTPL.Oid && ZPPUBAUDZJBB1.End_Year > ZPPUBAUDZJBB.End_Year)
                        {
                            // Nothing in this handler commits, so the new values stay as pending
                            // changes on these objects.
                            ZPPUBAUDZJBB1.QMWS = ZPPUBAUDZJBB.QMWS + ZPPUBAUDZJBB.QMWS * i / 100;
                            ZPPUBAUDZJBB1.SBQM = ZPPUBAUDZJBB.SBQM + ZPPUBAUDZJBB.SBQM * i / 100;
                            ZPPUBAUDZJBB1.QYQMYS = ZPPUBAUDZJBB.QYQMYS + ZPPUBAUDZJBB.QYQMYS * i / 100;
                            ZPPUBAUDZJBB1.SYZQYHJ = ZPPUBAUDZJBB.SYZQYHJ + ZPPUBAUDZJBB.SYZQYHJ * i / 100;
                        }
                    }
                }
            }

        }
        /// <summary>
        /// Sets QYQMYS and SYZQYHJ on each selected row that has a template to that row's own SBQM
        /// grown by the chosen percentage; rows outside the selection are not touched. For example,
        /// with SBQM = 1000 and the 增长8% item, both fields become 1000 + 1000 * 8 / 100 = 1080.
        /// </summary>
        void ZPPUBAUDZJBB_LVVC_PLYSSZ_SimpleAction_Execute(object sender, SingleChoiceActionExecuteEventArgs e)
        {
            var selValue = e.SelectedChoiceActionItem.Data;
            if (selValue == null)
            {
                return;
            }
            string ts = selValue.ToString();
            IList objsCurrent;
            objsCurrent = View.SelectedObjects;

            int i = Convert.ToInt16(ts);
            foreach (AuditReport ZPPUBAUDZJBB in objsCurrent)
            {
                // Selected rows without a template keep their values.
                if (null != ZPPUBAUDZJBB.ZPPUBReportTPL)
                {
                    // Both targets come from SBQM, so they end up equal; the row's existing QYQMYS
                    // is not used.
                    ZPPUBAUDZJBB.QYQMYS = ZPPUBAUDZJBB.SBQM + ZPPUBAUDZJBB.SBQM * i / 100;
                    ZPPUBAUDZJBB.SYZQYHJ = ZPPUBAUDZJBB.SBQM + ZPPUBAUDZJBB.SBQM * i / 100;
                }
            }
        }

        //读取企业绩效评价
        void JXPJ_listView_ProcessSelectedItem(object sender, EventArgs e)
        {

            // Runs when a row of the pick list is processed, such as by a double-click. The sender
            // is the popup list view, whose current row names the standard set to read, and the
            // current AuditReport of this controller's view supplies the search class that
            // receives the values.
            AuditReport ZPPUBAUDZJBB = (AuditReport)ZPUtilsCore.CurrentObj(View);
            ZPUtilsaudBB.Read_ZPPUBReportTPLJXPJ((ZPPUBReportTPLSel)ZPUtilsCore.eCurrentObj(((ListView)sender).CurrentObject), ZPPUBAUDZJBB.ZPPUBAUDZJBB_SearchClass);
            //刷新界面
            if (parentView != null)
            {
                // parentView is set only when the action started inside a nested frame; in that
                // case the outer object space is reloaded, and otherwise this view's own object
                // space is.
                parentView.ObjectSpace.Refresh();
            }
            else
            {
                View.ObjectSpace.Refresh();
            }
        }

        /// <summary>
        /// Handles the dialog's OK button and does the same read as the double-click handler, but
        /// takes the chosen row from e.CurrentObject, the popup's current object.
        /// </summary>
        void JXPJ_AcceptAction_Execute(object sender, SimpleActionExecuteEventArgs e)
        {
            //得到当前对象;
            AuditReport ZPPUBAUDZJBB = (AuditReport)ZPUtilsCore.CurrentObj(View);
            ZPUtilsaudBB.Read_ZPPUBReportTPLJXPJ((ZPPUBReportTPLSel)ZPUtilsCore.eCurrentObj(e.CurrentObject), ZPPUBAUDZJBB.ZPPUBAUDZJBB_SearchClass);

            // Uses the same choice of object space to reload as the double-click path.
            if (parentView != null)
            {
                parentView.ObjectSpace.Refresh();
            }
            else
            {
                View.ObjectSpace.Refresh();
            }
        }

        /// <summary>
        /// Reads the standard values again for the industry recorded on the current row's search
        /// class. When that search class has no industry, the handler looks one up on other
        /// search-class records first.
        /// </summary>
        void ZPPUBAUDZJBB_LVVC_JXReacl_SimpleAction_Execute(object sender, SimpleActionExecuteEventArgs e)
        {
            // Inside a nested frame, the outer view's pending edits are committed before the read,
            // and that outer view is also the one refreshed at the end.
            if (this.Frame is NestedFrame)
            {
                parentView = ((NestedFrame)Frame).ViewItem.View;
            }
            if (parentView != null)
            {
                parentView.ObjectSpace.CommitChanges();
            }

            AuditReport ZPPUBAUDZJBB = (AuditReport)ZPUtilsCore.CurrentObj(View);
            // When ZPTestObjNull reports that there is no current row, the action does nothing.
            if (ZPUtilsCore.ZPTestObjNull(ZPPUBAUDZJBB))
            {
                return;
            }


            string HY = ZPPUBAUDZJBB.ZPPUBAUDZJBB_SearchClass.HY;
            string HYOid = ZPPUBAUDZJBB.ZPPUBAUDZJBB_SearchClass.HYOid;

            // Fallback lookup in a fresh object space. It first looks for a search-class record
            // with the current CWCX and account-book Oids and the same End_Year whose HYOid sorts
            // above a single space, which rules out empty values. If none is found, it repeats the
            // search without the year.
            if (string.IsNullOrEmpty(HYOid))
            {
                IObjectSpace ObjectSpace = Application.CreateObjectSpace();
                string criteriaString = "ZPPUBDBCWCX=? && ZPAUDAccountBookOid=?  && End_Year=? && HYOid>' '";
                ZPPUBAUDZJBB_SearchClass ZPPUBAUDZJBB_SearchClass = ObjectSpace.FindObject<ZPPUBAUDZJBB_SearchClass>(CriteriaOperator.Parse(criteriaString, Convert.ToString(GVar.SVar.CurrentZPPUBDBCWCXOid), Convert.ToString(GVar.SVar.CurrentZPAUDAccountBookOid), ZPPUBAUDZJBB.ZPPUBAUDZJBB_SearchClass.End_Year));
                if (ZPPUBAUDZJBB_SearchClass == null)
                {
                    criteriaString = "ZPPUBDBCWCX=? && ZPAUDAccountBookOid=?   && HYOid>' '";
                    ZPPUBAUDZJBB_SearchClass = ObjectSpace.FindObject<ZPPUBAUDZJBB_SearchClass>(CriteriaOperator.Parse(criteriaString, Convert.ToString(GVar.SVar.CurrentZPPUBDBCWCXOid), Convert.ToString(GVar.SVar.CurrentZPAUDAccountBookOid)));
                }
                // Only HY and HYOid are taken from a record found this way; the read below still
                // writes into the current row's own search class.
                if (ZPPUBAUDZJBB_SearchClass != null)
                {
                    HY = ZPPUBAUDZJBB_SearchClass.HY;
                    HYOid = ZPPUBAUDZJBB_SearchClass.HYOid;
                }
            }

            // If no industry is found anywhere, the user is asked to choose the industry first and
            // nothing is read.
            if (string.IsNullOrEmpty(HYOid))
            {
                ZPUtilsCore.ZPShowErrMessage("请先选择：企业绩效评价行业");
                return;
            }

            // This overload takes the industry name and Oid directly instead of a pick-list row.
            ZPUtilsaudBB.Read_ZPPUBReportTPLJXPJ(HY, HYOid, ZPPUBAUDZJBB.ZPPUBAUDZJBB_SearchClass);
            //刷新界面
            if (parentView != null)
            {
                parentView.ObjectSpace.Refresh();
            }
            else
            {
                View.ObjectSpace.Refresh();
            }
        }



        /// <summary>
        /// Builds a pick list of distinct standard sets and shows it in a modal popup. The choice
        /// is applied later by JXPJ_listView_ProcessSelectedItem or JXPJ_AcceptAction_Execute, not
        /// in this method.
        /// </summary>
        private void ZPPUBAUDZJBB_LVVC_JXPJ_SimpleAction_Execute(object sender, SimpleActionExecuteEventArgs e)
        {
            if (this.Frame is NestedFrame)
            {
                parentView = ((NestedFrame)Frame).ViewItem.View;
            }

            // The popup gets its own object space, so the pick-list rows created below are kept
            // apart from the report's object space.
            IObjectSpace objectSpace = Application.CreateObjectSpace();

            CollectionSource collectionSource = new CollectionSource(objectSpace, typeof(ZPPUBReportTPLSel));
            // Turning loading off stops the collection from fetching stored ZPPUBReportTPLSel
            // records, so it holds only the rows added in the loop below.
            if (collectionSource.Collection is XPBaseCollection)
            {
                ((XPBaseCollection)collectionSource.Collection).LoadingEnabled = false;
            }

            // Because every property is grouped and sorted ascending, this XPView over
            // ZPPUBReportTPLJXPJ returns one record per distinct combination of master Year, HY1
            // to HY5 and Name, ordered by those columns in turn.
            XPView properties = new XPView(((XPObjectSpace)objectSpace).Session, typeof(ZPPUBReportTPLJXPJ));
            properties.Properties.Add(new ViewProperty("Year", SortDirection.Ascending, "[ZPPUBReportTPLJXPJMaster.Year]", true, true));

            properties.Properties.Add(new ViewProperty("HY1", SortDirection.Ascending, "HY1", true, true));
            properties.Properties.Add(new ViewProperty("HY2", SortDirection.Ascending, "HY2", true, true));
            properties.Properties.Add(new ViewProperty("HY3", SortDirection.Ascending, "HY3", true, true));
            properties.Properties.Add(new ViewProperty("HY4", SortDirection.Ascending, "HY4", true, true));
            properties.Properties.Add(new ViewProperty("HY5", SortDirection.Ascending, "HY5", true, true));
            properties.Properties.Add(new ViewProperty("Name", SortDirection.Ascending, "Name", true, true));

            // The model node ZPPUBReportTPLSel_ListView gives the popup its columns and layout.
            ListView ListView1 = Application.CreateListView("ZPPUBReportTPLSel_ListView", collectionSource, true);

            foreach (ViewRecord item in properties)
            {
                ZPPUBReportTPLSel ObjT = objectSpace.CreateObject<ZPPUBReportTPLSel>();
                // item["Year"] is unboxed straight to ushort, so a null Year throws
                // NullReferenceException and a value boxed as another numeric type throws
                // InvalidCastException. The text fields go through ZPObjToString instead.
                ObjT.Year = (ushort)item["Year"];
                ObjT.HY1 = ZPUtilsCore.ZPObjToString(item["HY1"]);
                ObjT.HY2 = ZPUtilsCore.ZPObjToString(item["HY2"]);
                ObjT.HY3 = ZPUtilsCore.ZPObjToString(item["HY3"]);
                ObjT.HY4 = ZPUtilsCore.ZPObjToString(item["HY4"]);
                ObjT.HY5 = ZPUtilsCore.ZPObjToString(item["HY5"]);
                ObjT.Name = ZPUtilsCore.ZPObjToString(item["Name"]);
                collectionSource.Add(ObjT);
            }

            // Hooking ProcessSelectedItem lets a user pick a row, for example by double-clicking
            // it, without pressing OK.
            ListView1.ProcessSelectedItem += JXPJ_listView_ProcessSelectedItem;
            //显示表样库列表界面

            ShowViewParameters showViewParameters = new ShowViewParameters();
            showViewParameters.CreatedView = ListView1;
            showViewParameters.Context = TemplateContext.PopupWindow;
            showViewParameters.TargetWindow = TargetWindow.NewModalWindow;
            // The DialogController supplies the popup's accept button, and its AcceptAction is the
            // second route to the read.
            DialogController dialogController = new DialogController();
            ZPUtilsCore.SetDialogController(dialogController);
            dialogController.AcceptAction.Execute += new SimpleActionExecuteEventHandler(JXPJ_AcceptAction_Execute);
            showViewParameters.Controllers.Add(dialogController);
            Application.ShowViewStrategy.ShowView(showViewParameters, new ShowViewSource(null, null));

        }

        /// <summary>
        /// Opens a read-only popup of the subject summary for the current row's Kmmc over the
        /// search class's year range. It returns without doing anything when there is no current
        /// row, when ReportXMSX is anything other than 空, or when Kmmc is empty.
        /// </summary>
        void ZPPUBAUDZJBB_LVVC_LCKM_SimpleAction_Execute(object sender, SimpleActionExecuteEventArgs e)
        {
            curZPPUBAUDZJBB = (AuditReport)ZPUtilsCore.CurrentObj(View);
            if (ZPUtilsCore.ZPTestObjNull(curZPPUBAUDZJBB))
            {
                return;
            }
            if (curZPPUBAUDZJBB.ReportXMSX != EnumReportXMSX.空)
            {
                return;
            }
            if (string.IsNullOrEmpty(curZPPUBAUDZJBB.Kmmc))
            {
                return;
            }
            ShowViewParameters showViewParameters = new ShowViewParameters();
            ZPAUDAccountBook ZPAUDAccountBook = AuditUtils.Get_ZPAUDAccountBook(null);

            // Both ends of the range start at the search class's End_Year; with KJQJMode Any, the
            // range instead begins at GVar.SVar.ZPAUDAccountBeginYear.
            ushort Begin_Year = curZPPUBAUDZJBB.ZPPUBAUDZJBB_SearchClass.End_Year;
            ushort End_Year = curZPPUBAUDZJBB.ZPPUBAUDZJBB_SearchClass.End_Year;
            if (curZPPUBAUDZJBB.ZPPUBAUDZJBB_SearchClass.KJQJMode == AuditCutoffMode.Any)
            {
                Begin_Year = GVar.SVar.ZPAUDAccountBeginYear;
            }
            // On LR views, the start moves back one year after that choice. With End_Year Y and a
            // mode other than Any, the range becomes Y-1 to Y, and with Any it starts one year
            // before ZPAUDAccountBeginYear.
            if (View.Id.Contains("LR"))
            {
                //利润表数据需后挪一年;
                Begin_Year = (ushort)(Begin_Year - 1);
            }

            object FO = "";
            object Res = true;
            object View1 = null;
            // The KMHZCX routine of ZPCommon receives the account book, Kmmc, both years and
            // End_Month, and returns the view through the View1 ref argument.
            ZPUtilsFun.ZP_GetObject(EnumDll.ZPCommon, "KMHZCX", ZPAUDAccountBook, curZPPUBAUDZJBB.Kmmc, Begin_Year, End_Year, curZPPUBAUDZJBB.ZPPUBAUDZJBB_SearchClass.End_Month,
                ref FO, ref Res, ref View1);

            // View1 is filled through a ref parameter by the "KMHZCX" call; it stays null when the
            // book lacks the subject, which the call has already said.
            if (View1 == null)
            {
                return;
            }
            // View1 must be a DetailView; any other type makes this cast throw
            // InvalidCastException.
            showViewParameters.CreatedView = (DetailView)View1;
            // ZPPopupDVView is applied to the parameters before the edit mode is set and before
            // ShowView runs, so all settings are in place when the window opens.
            XafUtils.ZPPopupDVView(showViewParameters, EnumXAFWin.x800x600);
            // 在明细中使用;
            ((DetailView)showViewParameters.CreatedView).ViewEditMode = ViewEditMode.View;
            Application.ShowViewStrategy.ShowView(showViewParameters, new ShowViewSource(null, null));
        }

    }
}
