/*
 * An XAF list-view controller for ZPPUBAUDZJBB_SearchClass records, each of which groups the
 * AuditReport lines for one period (End_Year, End_Month) of an account book. The constructor
 * registers simple actions that open the selected record's report views, notes and
 * performance-evaluation lists, or rebuild and recalculate the selected records, plus two
 * single-choice menus that create missing period records in bulk. OnActivated switches each action
 * on or off under the "ZPEnaled" key, based on the view Id and the global
 * ZpmainRemoteClient.XTVersion. Most handlers first call ZPUtilsSelZT.ZPAUDAccountBookTest and
 * stop when it returns false. Handlers that write work in a fresh object space from
 * ZpmainRemoteClient.ZPApplication, commit it, and then refresh the list view's own object space
 * so the list reloads what was saved.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using pellavel.ZPGENERAL;
using DevExpress.Xpo;
using DevExpress.ExpressApp;
using DevExpress.ExpressApp.Actions;
using DevExpress.ExpressApp.Xpo;
using DevExpress.Xpo.DB;
using DevExpress.Xpo.Helpers;
using System.Reflection;
using System.Runtime.InteropServices; 
using System.Data.SqlClient;
using System.Data.OleDb;
using DevExpress.Xpo.Metadata;
using MessageBox = DevExpress.XtraEditors.XtraMessageBox;
using DXthis = DevExpress.XtraEditors;
using DevExpress.XtraEditors;
using DevExpress.LookAndFeel;
using DevExpress.XtraEditors.Repository;
using DevExpress.Data;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.Utils;
using SpreadsheetGear;
using SpreadsheetGear.Advanced.Cells;
using SpreadsheetGear.Formulas;
using SpreadsheetGear.CalcEngine;
using System.Drawing.Imaging;
using System.Security.Principal;
using System.Management;
using System.Net.Mail;
using System.Net.NetworkInformation;
using DevExpress.XtraPivotGrid.Xpo;
using DevExpress.XtraPivotGrid.PrefilterDialog;
using DevExpress.ExpressApp.Utils;
using DevExpress.Persistent.Validation;
using talneRen.ZSModule.BusinessObjects;
using DevExpress.XtraPivotGrid;
using resx = pellavel.Module.pub.Resources;
using DevExpress.ExpressApp.SystemModule;
using DevExpress.ExpressApp.Editors;
using DevExpress.XtraPivotGrid.Data;
using DevExpress.XtraPrinting;
using DevExpress.XtraPivotGrid.Customization;
using DevExpress.Data.Filtering;
using talneRen.ZSModule.DAL.ZKLib;
using pellavel.Module.Public;

namespace pellavel.Module.pub
{
    /// <summary>
    /// Bound only to ListView views of ZPPUBAUDZJBB_SearchClass by the target settings at the end
    /// of the constructor, so none of these actions appear anywhere else.
    /// </summary>
    public class ZPPUBAUDZJBB_SearchClass_LVVC : ViewController  
    {  
        /// <summary>
        /// Per-record actions built in the constructor and shown or hidden in OnActivated. Their
        /// handlers read the single selected object, except the rebuild and batch-generate actions,
        /// which loop over every selected row.
        /// </summary>
        SimpleAction ZPPUBAUDZJBB_SearchClass_LVVC_WS_SimpleAction;
        SimpleAction ZPPUBAUDZJBB_SearchClass_LVVC_YS_SimpleAction;
        SimpleAction ZPPUBAUDZJBB_SearchClass_LVVC_FZ_SimpleAction;
        SimpleAction ZPPUBAUDZJBB_SearchClass_LVVC_JXPJ_SimpleAction;
        SimpleAction ZPPUBAUDZJBB_SearchClass_LVVC_GXJXPJ_SimpleAction;
        SimpleAction ZPPUBAUDZJBB_SearchClass_LVVC_RQMB_SimpleAction;
        SimpleAction ZPPUBAUDZJBB_SearchClass_LVVC_PLSC_SimpleAction;
        /// <summary>
        /// Menu actions whose handlers branch on the string in the chosen item's Data, so any
        /// change to an item's Data must be matched in the handler.
        /// </summary>
        SingleChoiceAction ZPPUBAUDZJBB_SearchClass_LVVC_singleChoiceAction;
        SingleChoiceAction ZPPUBAUDZJBB_SearchClass_LVVC_CW_singleChoiceAction;
        
        /// <summary>
        /// Each action is created on this.Container, given a caption, toolbar category, Id and
        /// image, wired to its Execute handler and registered. The target view settings are applied
        /// last.
        /// </summary>
        public ZPPUBAUDZJBB_SearchClass_LVVC()
        {
            //未审
            ZPPUBAUDZJBB_SearchClass_LVVC_WS_SimpleAction = new SimpleAction(this.Container);
            ZPPUBAUDZJBB_SearchClass_LVVC_WS_SimpleAction.Caption = "未审报表";
            ZPPUBAUDZJBB_SearchClass_LVVC_WS_SimpleAction.Category = "ZPTool2";
            ZPPUBAUDZJBB_SearchClass_LVVC_WS_SimpleAction.Id = "ZPPUBAUDZJBB_SearchClass_LVVC_WS_SimpleAction";
            ZPPUBAUDZJBB_SearchClass_LVVC_WS_SimpleAction.ImageName = "Excel3";
            // RequireSingleObject keeps the action disabled unless exactly one row is selected,
            // which the handler relies on when it reads the current object.
            ZPPUBAUDZJBB_SearchClass_LVVC_WS_SimpleAction.SelectionDependencyType = DevExpress.ExpressApp.Actions.SelectionDependencyType.RequireSingleObject;
            ZPPUBAUDZJBB_SearchClass_LVVC_WS_SimpleAction.PaintStyle = DevExpress.ExpressApp.Templates.ActionItemPaintStyle.CaptionAndImage;
            ZPPUBAUDZJBB_SearchClass_LVVC_WS_SimpleAction.Execute += new SimpleActionExecuteEventHandler(ZPPUBAUDZJBB_SearchClass_LVVC_WS_SimpleAction_Execute);
            this.RegisterActions(ZPPUBAUDZJBB_SearchClass_LVVC_WS_SimpleAction);

            //被审
            ZPPUBAUDZJBB_SearchClass_LVVC_YS_SimpleAction = new SimpleAction(this.Container);
            ZPPUBAUDZJBB_SearchClass_LVVC_YS_SimpleAction.Caption = "已审报表";
            ZPPUBAUDZJBB_SearchClass_LVVC_YS_SimpleAction.Category = "ZPTool3";
            ZPPUBAUDZJBB_SearchClass_LVVC_YS_SimpleAction.Id = "ZPPUBAUDZJBB_SearchClass_LVVC_YS_SimpleAction";
            ZPPUBAUDZJBB_SearchClass_LVVC_YS_SimpleAction.ImageName = "报告1";
            ZPPUBAUDZJBB_SearchClass_LVVC_YS_SimpleAction.SelectionDependencyType = DevExpress.ExpressApp.Actions.SelectionDependencyType.RequireSingleObject;
            ZPPUBAUDZJBB_SearchClass_LVVC_YS_SimpleAction.PaintStyle = DevExpress.ExpressApp.Templates.ActionItemPaintStyle.CaptionAndImage;
            ZPPUBAUDZJBB_SearchClass_LVVC_YS_SimpleAction.Execute += new SimpleActionExecuteEventHandler(ZPPUBAUDZJBB_SearchClass_LVVC_YS_SimpleAction_Execute);
            this.RegisterActions(ZPPUBAUDZJBB_SearchClass_LVVC_YS_SimpleAction);

            //附注
            ZPPUBAUDZJBB_SearchClass_LVVC_FZ_SimpleAction = new SimpleAction(this.Container);
            ZPPUBAUDZJBB_SearchClass_LVVC_FZ_SimpleAction.Caption = "附注";
            ZPPUBAUDZJBB_SearchClass_LVVC_FZ_SimpleAction.Category = "ZPTool4";
            ZPPUBAUDZJBB_SearchClass_LVVC_FZ_SimpleAction.Id = "ZPPUBAUDZJBB_SearchClass_LVVC_FZ_SimpleAction";
            ZPPUBAUDZJBB_SearchClass_LVVC_FZ_SimpleAction.ImageName = "附注";
            ZPPUBAUDZJBB_SearchClass_LVVC_FZ_SimpleAction.SelectionDependencyType = DevExpress.ExpressApp.Actions.SelectionDependencyType.RequireSingleObject;
            ZPPUBAUDZJBB_SearchClass_LVVC_FZ_SimpleAction.PaintStyle = DevExpress.ExpressApp.Templates.ActionItemPaintStyle.CaptionAndImage;
            ZPPUBAUDZJBB_SearchClass_LVVC_FZ_SimpleAction.Execute += new SimpleActionExecuteEventHandler(ZPPUBAUDZJBB_SearchClass_LVVC_FZ_SimpleAction_Execute);
            this.RegisterActions(ZPPUBAUDZJBB_SearchClass_LVVC_FZ_SimpleAction);

            //绩效评价
            ZPPUBAUDZJBB_SearchClass_LVVC_JXPJ_SimpleAction = new SimpleAction(this.Container);
            ZPPUBAUDZJBB_SearchClass_LVVC_JXPJ_SimpleAction.Caption = "绩效评价";
            ZPPUBAUDZJBB_SearchClass_LVVC_JXPJ_SimpleAction.Category = "ZPTool4";
            ZPPUBAUDZJBB_SearchClass_LVVC_JXPJ_SimpleAction.Id = "ZPPUBAUDZJBB_SearchClass_LVVC_JXPJ_SimpleAction";
            ZPPUBAUDZJBB_SearchClass_LVVC_JXPJ_SimpleAction.ImageName = "附注";
            ZPPUBAUDZJBB_SearchClass_LVVC_JXPJ_SimpleAction.SelectionDependencyType = DevExpress.ExpressApp.Actions.SelectionDependencyType.RequireSingleObject;
            ZPPUBAUDZJBB_SearchClass_LVVC_JXPJ_SimpleAction.PaintStyle = DevExpress.ExpressApp.Templates.ActionItemPaintStyle.CaptionAndImage;
            ZPPUBAUDZJBB_SearchClass_LVVC_JXPJ_SimpleAction.Execute += new SimpleActionExecuteEventHandler(ZPPUBAUDZJBB_SearchClass_LVVC_JXPJ_SimpleAction_Execute);
            this.RegisterActions(ZPPUBAUDZJBB_SearchClass_LVVC_JXPJ_SimpleAction);

            //高校绩效评价
            ZPPUBAUDZJBB_SearchClass_LVVC_GXJXPJ_SimpleAction = new SimpleAction(this.Container);
            ZPPUBAUDZJBB_SearchClass_LVVC_GXJXPJ_SimpleAction.Caption = "高校绩效评价";
            ZPPUBAUDZJBB_SearchClass_LVVC_GXJXPJ_SimpleAction.Category = "ZPTool4";
            ZPPUBAUDZJBB_SearchClass_LVVC_GXJXPJ_SimpleAction.Id = "ZPPUBAUDZJBB_SearchClass_LVVC_GXJXPJ_SimpleAction";
            ZPPUBAUDZJBB_SearchClass_LVVC_GXJXPJ_SimpleAction.ImageName = "附注";
            ZPPUBAUDZJBB_SearchClass_LVVC_GXJXPJ_SimpleAction.SelectionDependencyType = DevExpress.ExpressApp.Actions.SelectionDependencyType.RequireSingleObject;
            ZPPUBAUDZJBB_SearchClass_LVVC_GXJXPJ_SimpleAction.PaintStyle = DevExpress.ExpressApp.Templates.ActionItemPaintStyle.CaptionAndImage;
            ZPPUBAUDZJBB_SearchClass_LVVC_GXJXPJ_SimpleAction.Execute += new SimpleActionExecuteEventHandler(ZPPUBAUDZJBB_SearchClass_LVVC_GXJXPJ_SimpleAction_Execute);
            this.RegisterActions(ZPPUBAUDZJBB_SearchClass_LVVC_GXJXPJ_SimpleAction);

            //重取模板
            ZPPUBAUDZJBB_SearchClass_LVVC_RQMB_SimpleAction = new SimpleAction(this.Container);
            ZPPUBAUDZJBB_SearchClass_LVVC_RQMB_SimpleAction.Caption = "重取模板";
            ZPPUBAUDZJBB_SearchClass_LVVC_RQMB_SimpleAction.ToolTip = "批量重取模板(改变报表模板时需要执行此操作，支持多选)";
            ZPPUBAUDZJBB_SearchClass_LVVC_RQMB_SimpleAction.ConfirmationMessage = "确认批量重取模板吗？";
            ZPPUBAUDZJBB_SearchClass_LVVC_RQMB_SimpleAction.Category = "ZPTool4";
            ZPPUBAUDZJBB_SearchClass_LVVC_RQMB_SimpleAction.Id = "ZPPUBAUDZJBB_SearchClass_LVVC_RQMB_SimpleAction";
            ZPPUBAUDZJBB_SearchClass_LVVC_RQMB_SimpleAction.ImageName = "报告1";
            // RequireMultipleObjects enables the action for one or more selected rows, because the
            // handler iterates over the whole selection.
            ZPPUBAUDZJBB_SearchClass_LVVC_RQMB_SimpleAction.SelectionDependencyType = DevExpress.ExpressApp.Actions.SelectionDependencyType.RequireMultipleObjects;
            ZPPUBAUDZJBB_SearchClass_LVVC_RQMB_SimpleAction.PaintStyle = DevExpress.ExpressApp.Templates.ActionItemPaintStyle.CaptionAndImage;
            ZPPUBAUDZJBB_SearchClass_LVVC_RQMB_SimpleAction.Execute += new SimpleActionExecuteEventHandler(ZPPUBAUDZJBB_SearchClass_LVVC_RQMB_SimpleAction_Execute);
            this.RegisterActions(ZPPUBAUDZJBB_SearchClass_LVVC_RQMB_SimpleAction);

            //重新生成
            ZPPUBAUDZJBB_SearchClass_LVVC_PLSC_SimpleAction = new SimpleAction(this.Container);
            ZPPUBAUDZJBB_SearchClass_LVVC_PLSC_SimpleAction.Caption = "批量生成";
            ZPPUBAUDZJBB_SearchClass_LVVC_PLSC_SimpleAction.ToolTip = "批量重新生成选择报表(支持多选)";
            ZPPUBAUDZJBB_SearchClass_LVVC_PLSC_SimpleAction.Category = "ZPTool4";
            ZPPUBAUDZJBB_SearchClass_LVVC_PLSC_SimpleAction.Id = "ZPPUBAUDZJBB_SearchClass_LVVC_PLSC_SimpleAction";
            ZPPUBAUDZJBB_SearchClass_LVVC_PLSC_SimpleAction.ImageName = "报告1";
            ZPPUBAUDZJBB_SearchClass_LVVC_PLSC_SimpleAction.SelectionDependencyType = DevExpress.ExpressApp.Actions.SelectionDependencyType.RequireMultipleObjects;
            ZPPUBAUDZJBB_SearchClass_LVVC_PLSC_SimpleAction.PaintStyle = DevExpress.ExpressApp.Templates.ActionItemPaintStyle.CaptionAndImage;
            ZPPUBAUDZJBB_SearchClass_LVVC_PLSC_SimpleAction.Execute += new SimpleActionExecuteEventHandler(ZPPUBAUDZJBB_SearchClass_LVVC_PLSC_SimpleAction_Execute);
            this.RegisterActions(ZPPUBAUDZJBB_SearchClass_LVVC_PLSC_SimpleAction);

            //批处理
            ZPPUBAUDZJBB_SearchClass_LVVC_singleChoiceAction = new SingleChoiceAction(this.Container);
            ZPPUBAUDZJBB_SearchClass_LVVC_singleChoiceAction.Caption = "批量处理";
            ZPPUBAUDZJBB_SearchClass_LVVC_singleChoiceAction.Category = "ZPTool6";
            ZPPUBAUDZJBB_SearchClass_LVVC_singleChoiceAction.Id = "ZPPUBAUDZJBB_SearchClass_LVVC_singleChoiceAction";
            ZPPUBAUDZJBB_SearchClass_LVVC_singleChoiceAction.ImageName = "归档";
            // ItemIsMode marks the items as modes of one command. The handler reads only
            // SelectedChoiceActionItem.Data.
            ZPPUBAUDZJBB_SearchClass_LVVC_singleChoiceAction.ItemType = DevExpress.ExpressApp.Actions.SingleChoiceActionItemType.ItemIsMode;
            ZPPUBAUDZJBB_SearchClass_LVVC_singleChoiceAction.PaintStyle = DevExpress.ExpressApp.Templates.ActionItemPaintStyle.CaptionAndImage;
            ZPPUBAUDZJBB_SearchClass_LVVC_singleChoiceAction.Execute += new SingleChoiceActionExecuteEventHandler(ZPPUBAUDZJBB_SearchClass_LVVC_singleChoiceAction_Execute);
            ZPPUBAUDZJBB_SearchClass_LVVC_singleChoiceAction.ShowItemsOnClick = true;

            // "DN" is handled before any year arithmetic: it runs
            // ZPUtilsaudBBFX.RunBookAnalysis(true) and refreshes the list.
            ChoiceActionItem liDN = new ChoiceActionItem();
            liDN.Caption = "批量重新生成截止年度报表";
            liDN.Data = "DN";
            liDN.ImageName = null;

            // "6" sets the starting month to 12, so one December record is created for each year
            // from the account's begin year to its end year.
            ChoiceActionItem liup_all = new ChoiceActionItem();
            liup_all.BeginGroup = true;
            liup_all.Caption = "批量创建-各年度年底报表";
            liup_all.Data = "6";
            liup_all.ImageName = null;

            // No branch in the handler tests "0". It falls through to the defaults: every month 1
            // to 12 of every year from the account's begin year to its end year.
            ChoiceActionItem li0 = new ChoiceActionItem();
            li0.BeginGroup = true;
            li0.Caption = "批量创建报表-所有年月";
            li0.Data = "0";
            // "1" sets the begin year to the end year, so only months 1 to 12 of the final year
            // are created.
            ChoiceActionItem li1 = new ChoiceActionItem();
            li1.Caption = "批量创建报表-本年各月";
            li1.Data = "1";
            li1.ImageName = null;

            // "2" starts one year before the end year. With an end year of 2023, it covers 2022
            // and 2023.
            ChoiceActionItem li2 = new ChoiceActionItem();
            li2.BeginGroup = true;
            li2.Caption = "批量创建报表-去年各月";
            li2.Data = "2";
            li2.ImageName = null;
            // "3" starts two years before the end year. With an end year of 2023, it covers 2021
            // through 2023.
            ChoiceActionItem li3 = new ChoiceActionItem();
            li3.Caption = "批量创建报表-前年各月";
            li3.Data = "3";
            li3.ImageName = null;
            li3.BeginGroup = true;

            // "7" does not create records. For each selected record it copies Kmmc from every
            // line's template into the line, and it needs rows selected first.
            ChoiceActionItem li7 = new ChoiceActionItem();
            li7.BeginGroup = true;
            li7.Caption = "重新读取报表模板取数公式(先多选)";
            li7.Data = "7";
            this.ZPPUBAUDZJBB_SearchClass_LVVC_singleChoiceAction.Items.Add(liDN);
            this.ZPPUBAUDZJBB_SearchClass_LVVC_singleChoiceAction.Items.Add(liup_all);
            this.ZPPUBAUDZJBB_SearchClass_LVVC_singleChoiceAction.Items.Add(li0);
            this.ZPPUBAUDZJBB_SearchClass_LVVC_singleChoiceAction.Items.Add(li1);
            this.ZPPUBAUDZJBB_SearchClass_LVVC_singleChoiceAction.Items.Add(li2);
            this.ZPPUBAUDZJBB_SearchClass_LVVC_singleChoiceAction.Items.Add(li3);
            this.ZPPUBAUDZJBB_SearchClass_LVVC_singleChoiceAction.Items.Add(li7);
            RegisterActions(ZPPUBAUDZJBB_SearchClass_LVVC_singleChoiceAction);

            //批处理
            ZPPUBAUDZJBB_SearchClass_LVVC_CW_singleChoiceAction = new SingleChoiceAction(this.Container);
            ZPPUBAUDZJBB_SearchClass_LVVC_CW_singleChoiceAction.Caption = "批量创建";
            ZPPUBAUDZJBB_SearchClass_LVVC_CW_singleChoiceAction.ToolTip = "批量创建当前项目所有账套";
            ZPPUBAUDZJBB_SearchClass_LVVC_CW_singleChoiceAction.Category = "ZPTool6";
            ZPPUBAUDZJBB_SearchClass_LVVC_CW_singleChoiceAction.Id = "ZPPUBAUDZJBB_SearchClass_LVVC_CW_singleChoiceAction";
            ZPPUBAUDZJBB_SearchClass_LVVC_CW_singleChoiceAction.ImageName = "归档";
            ZPPUBAUDZJBB_SearchClass_LVVC_CW_singleChoiceAction.ItemType = DevExpress.ExpressApp.Actions.SingleChoiceActionItemType.ItemIsMode;
            ZPPUBAUDZJBB_SearchClass_LVVC_CW_singleChoiceAction.PaintStyle = DevExpress.ExpressApp.Templates.ActionItemPaintStyle.CaptionAndImage;
            ZPPUBAUDZJBB_SearchClass_LVVC_CW_singleChoiceAction.Execute += new SingleChoiceActionExecuteEventHandler(ZPPUBAUDZJBB_SearchClass_LVVC_CW_singleChoiceAction_Execute);
            ZPPUBAUDZJBB_SearchClass_LVVC_CW_singleChoiceAction.ShowItemsOnClick = true;

            // "AllND" switches the mode to 只要年底报表_EnoueAppStd, so only December records are
            // created and looked up for each account book.
            ChoiceActionItem lic1 = new ChoiceActionItem();
            lic1.Caption = "批量创建近5年_年度报表";
            lic1.Data = "AllND";

            // "71" keeps mode All but creates only months 6 and 12 of each year.
            ChoiceActionItem lic71 = new ChoiceActionItem();
            lic71.Caption = "批量创建报表-所有年月(仅年中年末)";
            lic71.Data = "71";

            // "AllYUE" matches no special branch, so it uses mode All with months 1 to 12.
            ChoiceActionItem lic2 = new ChoiceActionItem();
            lic2.BeginGroup = true;
            lic2.Caption = "批量创建近5年_各个月份报表";
            lic2.Data = "AllYUE";

            this.ZPPUBAUDZJBB_SearchClass_LVVC_CW_singleChoiceAction.Items.Add(lic1);
            this.ZPPUBAUDZJBB_SearchClass_LVVC_CW_singleChoiceAction.Items.Add(lic71);
            this.ZPPUBAUDZJBB_SearchClass_LVVC_CW_singleChoiceAction.Items.Add(lic2);
            RegisterActions(ZPPUBAUDZJBB_SearchClass_LVVC_CW_singleChoiceAction);


            // These three settings restrict activation to list views whose objects are
            // ZPPUBAUDZJBB_SearchClass.
            TargetViewType = DevExpress.ExpressApp.ViewType.ListView;
            TypeOfView = typeof(DevExpress.ExpressApp.ListView);
            TargetObjectType = typeof(ZPPUBAUDZJBB_SearchClass);

        }

        protected override void OnActivated()
        {
            base.OnActivated();

            // Since && binds tighter than ||, this reads as (not a query view and the local-data
            // version) or the server-data version.
            this.ZPPUBAUDZJBB_SearchClass_LVVC_FZ_SimpleAction.Active.SetItemValue("ZPEnaled", (!ZPUtilsCore.Test_QueryView(View) && ZpmainRemoteClient.XTVersion == EnumVersion.本机数据版 || ZpmainRemoteClient.XTVersion == EnumVersion.服务端数据版 ));
            
            // Views whose Id ends in "_CW" hide the per-record actions and the first batch menu.
            // The "批量创建" menu, which no rule here deactivates, stays available.
            bool _bUploadCW = View.Id.EndsWith("_CW");
            // Only the view with exactly this Id counts as the GX view. In it the ordinary report,
            // note and evaluation actions are hidden.
            bool _visible_GX = View.Id.Equals("ZPPUBAUDZJBB_SearchClass_ListView_GX");
            // The GX evaluation action needs both conditions. For example, the GX view under any
            // other XTVersion leaves it inactive.
            bool _bGXJXPJ = (ZpmainRemoteClient.XTVersion == EnumVersion.远程_bradavik || ZpmainRemoteClient.XTVersion == EnumVersion.Local_LORLEVIO) && _visible_GX;

            // Setting the same "ZPEnaled" key again replaces the earlier value for that key, so
            // each action's last call in this method decides its state.
            ZPPUBAUDZJBB_SearchClass_LVVC_singleChoiceAction.Active.SetItemValue("ZPEnaled", (!_bUploadCW));
            //未审报表主表记录
            //传入主记录未审报表
            ZPPUBAUDZJBB_SearchClass_LVVC_WS_SimpleAction.Active.SetItemValue("ZPEnaled", (!_bUploadCW && !_visible_GX ));

            //被审报表主表记录
            //传入主记录报表
            ZPPUBAUDZJBB_SearchClass_LVVC_YS_SimpleAction.Active.SetItemValue("ZPEnaled", (!_bUploadCW && !_visible_GX));

            //附注主表记录
            //传入主记录附注
            this.ZPPUBAUDZJBB_SearchClass_LVVC_FZ_SimpleAction.Active.SetItemValue("ZPEnaled", (!_bUploadCW && !_visible_GX));

            //绩效评价主表记录
            this.ZPPUBAUDZJBB_SearchClass_LVVC_JXPJ_SimpleAction.Active.SetItemValue("ZPEnaled", (!_bUploadCW && !_visible_GX));

            //高校绩效评价主表记录
            this.ZPPUBAUDZJBB_SearchClass_LVVC_GXJXPJ_SimpleAction.Active.SetItemValue("ZPEnaled", _bGXJXPJ );
        }
        /// <summary>
        /// The "_WS" suffix is passed through to XafUtils.ShowObject, while the audited action
        /// passes an empty suffix. This is the only difference between the two actions.
        /// </summary>
        void ZPPUBAUDZJBB_SearchClass_LVVC_WS_SimpleAction_Execute(object sender, SimpleActionExecuteEventArgs e)
        {
            ZPPUBAUDZJBB_SearchClass_LVVC_Show("_WS");
        }
        void ZPPUBAUDZJBB_SearchClass_LVVC_YS_SimpleAction_Execute(object sender, SimpleActionExecuteEventArgs e)
        {
            ZPPUBAUDZJBB_SearchClass_LVVC_Show("");
        }
        /// <summary>
        /// Checks the account book, then loads the current row into a new object space so the
        /// opened view edits separately from the list. If the record has fewer than 5 result lines,
        /// it rebuilds them before showing.
        /// </summary>
        void ZPPUBAUDZJBB_SearchClass_LVVC_Show(string dvid)
        {
            if (!ZPUtilsSelZT.ZPAUDAccountBookTest("")) return;
            // A null or otherwise rejected object (per ZPTestObjNull) ends the action silently.
            ZPPUBAUDZJBB_SearchClass currentObject = (ZPPUBAUDZJBB_SearchClass)ZPUtilsCore.CurrentObj(View);
            if (ZPUtilsCore.ZPTestObjNull(currentObject))
            {
                return;
            }
            IObjectSpace ospace = ZpmainRemoteClient.ZPApplication.CreateObjectSpace();
            // Reloading by Oid ties the object to ospace, which ShowObject receives along with it.
            currentObject = ospace.GetObjectByKey<ZPPUBAUDZJBB_SearchClass>(currentObject.Oid);

            //报表行少于5条时，重新获取模板
            if (currentObject.SearchClassResultZC.Count < 5)
            {
                // After the rebuild, a second fresh object space is created and the object fetched
                // again, so the view opens on data read after the rebuild rather than on the copy
                // loaded before it.
                ZPUtilsaudBB.RebuildReportLines(true, currentObject);
                ospace = ZpmainRemoteClient.ZPApplication.CreateObjectSpace();
                currentObject = ospace.GetObjectByKey<ZPPUBAUDZJBB_SearchClass>(currentObject.Oid);
            }
            XafUtils.ShowObject(ospace, currentObject, dvid);
            return;
        }

        /// <summary>
        /// Unlike the report actions, this handler does not call ZPAUDAccountBookTest. It passes
        /// the module enum, the view name "Dis_ZPPUBAUDFZ" and the record's Oid to
        /// ZPUtilsFun.ZP_GetObject.
        /// </summary>
        void ZPPUBAUDZJBB_SearchClass_LVVC_FZ_SimpleAction_Execute(object sender, SimpleActionExecuteEventArgs e)
        {
            ZPPUBAUDZJBB_SearchClass currentObject = (ZPPUBAUDZJBB_SearchClass)ZPUtilsCore.CurrentObj(View);
            if (ZPUtilsCore.ZPTestObjNull(currentObject))
            {
                return;
            }
            ZPUtilsFun.ZP_GetObject(EnumDll.资金结算, "Dis_ZPPUBAUDFZ", currentObject.Oid);
        }
        /// <summary>
        /// Builds a criteria string for AuditReport lines of this record whose template has
        /// ReportType 'Q' and ReportZBType 4. For Oid G it reads "[ZPPUBAUDZJBB_SearchClass]='G'
        /// &amp;&amp; [ZPPUBReportTPL.ReportType]='Q' &amp;&amp; [ZPPUBReportTPL.ReportZBType]=4 ".
        /// </summary>
        void ZPPUBAUDZJBB_SearchClass_LVVC_JXPJ_SimpleAction_Execute(object sender, SimpleActionExecuteEventArgs e)
        {
            ZPPUBAUDZJBB_SearchClass currentObject = (ZPPUBAUDZJBB_SearchClass)ZPUtilsCore.CurrentObj(View);
            if (ZPUtilsCore.ZPTestObjNull(currentObject))
            {
                return;
            }
            string sXA = String.Format("[ZPPUBAUDZJBB_SearchClass]='{0}' && [ZPPUBReportTPL.ReportType]='{1}' && [ZPPUBReportTPL.ReportZBType]={2} ", 
                currentObject.Oid, "Q", 4);
            // A null object space and the fixed list view Id are passed to ShowListObject together
            // with the criteria string.
            XafUtils.ShowListObject(null, typeof(AuditReport), "ZPPUBAUDZJBB_HYZB_JXPJ_ListView",sXA,false, true);
        }

        /// <summary>
        /// Same as the evaluation action except for the ReportZBType condition, so every 'Q' line
        /// of the record is listed in the GX list view.
        /// </summary>
        void ZPPUBAUDZJBB_SearchClass_LVVC_GXJXPJ_SimpleAction_Execute(object sender, SimpleActionExecuteEventArgs e)
        {
            ZPPUBAUDZJBB_SearchClass currentObject = (ZPPUBAUDZJBB_SearchClass)ZPUtilsCore.CurrentObj(View);
            if (ZPUtilsCore.ZPTestObjNull(currentObject))
            {
                return;
            }
            string sXA = String.Format("[ZPPUBAUDZJBB_SearchClass]='{0}' && [ZPPUBReportTPL.ReportType]='{1}' ",
                currentObject.Oid, "Q");
            XafUtils.ShowListObject(null, typeof(AuditReport), "ZPPUBAUDZJBB_GX_JXPJ_ListView", sXA, false, true);
        }

        /// <summary>
        /// Rebuilds the report lines of every selected row through ZPUtilsaudBB.RebuildReportLines,
        /// then refreshes the list's object space so changed rows are read again.
        /// </summary>
        private void ZPPUBAUDZJBB_SearchClass_LVVC_RQMB_SimpleAction_Execute(object sender, SimpleActionExecuteEventArgs e)
        {
            //判断账套是否正确
            if (!ZPUtilsSelZT.ZPAUDAccountBookTest("")) return;

            foreach (ZPPUBAUDZJBB_SearchClass ss in ZPUtilsCore.SelectedObj(View))
            {
                ZPUtilsaudBB.RebuildReportLines(true, ss);
            }
            View.ObjectSpace.Refresh();
        }
        /// <summary>
        /// For every selected row, first points the global current account book at that row's book,
        /// then runs the recalculation passes on it.
        /// </summary>
        private void ZPPUBAUDZJBB_SearchClass_LVVC_PLSC_SimpleAction_Execute(object sender, SimpleActionExecuteEventArgs e)
        {
            //判断账套是否正确
            if (!ZPUtilsSelZT.ZPAUDAccountBookTest("")) return;

            foreach (ZPPUBAUDZJBB_SearchClass ss in ZPUtilsCore.SelectedObj(View))
            {
                // The global is reassigned when it is empty or when its ToString() text differs
                // from the row's stored Oid text. new Guid throws FormatException if the stored
                // text is not a GUID.
                if (GVar.SVar.CurrentZPAUDAccountBookOid == Guid.Empty || GVar.SVar.CurrentZPAUDAccountBookOid.ToString() != ss.ZPAUDAccountBookOid)
                {
                    GVar.SVar.CurrentZPAUDAccountBookOid = new Guid(ss.ZPAUDAccountBookOid);
                }
                // The 重新运算 pass runs first and then the 仅确认期初修改 pass; the 仅确认期初修改 call is made twice in a row.
                ZPUtilsaudBBCal.ZJBB_DoRecal(EnumYSMode.重新运算, ss,true,false);
                ZPUtilsaudBBCal.ZJBB_DoRecal(EnumYSMode.仅确认期初修改, ss, true, false);
                ZPUtilsaudBBCal.ZJBB_DoRecal(EnumYSMode.仅确认期初修改, ss, true, false);
            }
            // One refresh after all rows, so the list shows the recalculated data once.
            View.ObjectSpace.Refresh();
        }
        /// <summary>
        /// Handles the "批量处理" menu. "DN" and "7" return early, and every other value creates
        /// missing period records for the current account.
        /// </summary>
        private void ZPPUBAUDZJBB_SearchClass_LVVC_singleChoiceAction_Execute(object sender, SingleChoiceActionExecuteEventArgs e)
        {
            //判断账套是否正确
            if (!ZPUtilsSelZT.ZPAUDAccountBookTest("")) return;

            object _ob = e.SelectedChoiceActionItem.Data;
            // An item without Data does nothing. Every item added in the constructor carries Data.
            if (_ob == null) { return; }
            // Created before the branches. The "DN" branch does not use it; the others load,
            // create and commit through it.
            IObjectSpace objSpace = ZpmainRemoteClient.ZPApplication.CreateObjectSpace();

            string _Data = _ob.ToString();
            if (_Data == "DN")
            {
                ZPUtilsaudBBFX.RunBookAnalysis(true);
                View.ObjectSpace.Refresh();
                return;
            }
            else if (_Data == "7")//更新所有报表公式
            {
                // A single object space serves all selected rows, but changes are committed once
                // per row, so rows already handled stay saved if a later one fails.
                foreach (ZPPUBAUDZJBB_SearchClass ss in ZPUtilsCore.SelectedObj(View))
                {
                    ZPPUBAUDZJBB_SearchClass ssr = objSpace.GetObjectByKey<ZPPUBAUDZJBB_SearchClass>(ss.Oid);
                    ZPUtilsCore.DisplayMsg("正在更新报表公式：" + ssr.BBName);
                    foreach (AuditReport zpC in ssr.ZPPUBAUDZJBBs)
                    {
                        // Lines without a template keep their current Kmmc.
                        if (zpC.ZPPUBReportTPL != null)
                        {
                            zpC.Kmmc = zpC.ZPPUBReportTPL.Kmmc;
                        }
                    }
                    objSpace.CommitChanges();
                    // Closes the progress message that was opened for this row.
                    ZPUtilsCore.StopDisplayMsg();
                }
                return;
            }


            // Begin year defaults to the account's begin year, and the end year is always the
            // account's end year. For begin 2019 and end 2023, "0" and "6" span 2019 to 2023.
            ushort _BeginYear;
            ushort _EndYear;
            _BeginYear = GVar.SVar.ZPAUDAccountBeginYear;
            if (_Data == "1")
            {
                _BeginYear = GVar.SVar.ZPAUDAccountEndYear;
            }
            else if (_Data == "2")
            {
                // The cast back to ushort is needed because ushort arithmetic yields int.
                _BeginYear = (ushort)(GVar.SVar.ZPAUDAccountEndYear - 1);
            }
            else if (_Data == "3")
            {
                _BeginYear = (ushort)(GVar.SVar.ZPAUDAccountEndYear - 2);
            }
            _EndYear = GVar.SVar.ZPAUDAccountEndYear;

            // Existing records are those matching the current CWCX account criterion with KJQJMode
            // All. Records in other modes are not seen and do not block creation.
            ZPAUDAccountBook _ZPAUDAccountBook = AuditUtils.Get_ZPAUDAccountBook(null);
            string sXA = ZPUtilsAudALL.Get_Current_CWCX_Account_TJ();
            sXA += " && KJQJMode=" + (int)AuditCutoffMode.All;
            XPCollection<ZPPUBAUDZJBB_SearchClass> _ab = new XPCollection<ZPPUBAUDZJBB_SearchClass>(((XPObjectSpace)objSpace).Session, DevExpress.Data.Filtering.CriteriaOperator.Parse(sXA));

            // Keys join year and month as unpadded text. For example, 2023 with month 3 gives
            // "20233" and with month 12 gives "202312". Only the first record found for a key is
            // kept.
            Dictionary<string, ZPPUBAUDZJBB_SearchClass> DIC_ZPPUBAUDZJBB_SearchClass = new Dictionary<string, ZPPUBAUDZJBB_SearchClass>(StringComparer.Ordinal);
            string _year = string.Empty;
            foreach (ZPPUBAUDZJBB_SearchClass zc in _ab)
            {
                _year = zc.End_Year.ToString() + zc.End_Month.ToString();
                if (!DIC_ZPPUBAUDZJBB_SearchClass.ContainsKey(_year))
                {
                    DIC_ZPPUBAUDZJBB_SearchClass.Add(_year, zc);
                }
            }

            // Template rows come from the template master of the account book's template group.
            // Each new period record receives one AuditReport per row.
            sXA = "ZPPUBReportTPLMaster.Oid='" + AuditUtils.Get_ZPPUBMBGroup(_ZPAUDAccountBook).ZPPUBReportTPLMaster.Oid.ToString() + "'";
            XPCollection<ZPPUBReportTPL> _ZPPUBReportTPL = new XPCollection<ZPPUBReportTPL>(((XPObjectSpace)objSpace).Session, DevExpress.Data.Filtering.CriteriaOperator.Parse(sXA));

            // The month list is 1 to 12, or only 12 for "6". It is reused for every year in the
            // loop below.
            ushort iStartYue = 1;
            if (_Data == "6")
            {
                iStartYue = 12;
            }
            List<int> arrM = new List<int>();
            for (ushort im = iStartYue; im <= 12; im++)
            {
                arrM.Add(im);
            }

            // For each year and month whose key is not yet in the map, this creates the period
            // record and its report lines. Existing periods are left untouched.
            for (ushort iyear = _BeginYear; iyear <= _EndYear; iyear++)
            {
                foreach (int _ai in arrM)
                {
                    ushort im = (ushort)_ai;
                    _year = iyear.ToString() + im.ToString();
                    if (!DIC_ZPPUBAUDZJBB_SearchClass.ContainsKey(_year))
                    {
                        ZPPUBAUDZJBB_SearchClass _ZPPUBAUDZJBB_SearchClass = objSpace.CreateObject<ZPPUBAUDZJBB_SearchClass>();
                        _ZPPUBAUDZJBB_SearchClass.End_Year = iyear;
                        _ZPPUBAUDZJBB_SearchClass.End_Month = im;
                        _ZPPUBAUDZJBB_SearchClass.KJQJMode = AuditCutoffMode.All;
                        // The template master is fetched by Oid into objSpace so that the new
                        // record refers to an object from the same session.
                        _ZPPUBAUDZJBB_SearchClass.ZPPUBReportTPLMaster = objSpace.GetObjectByKey<ZPPUBReportTPLMaster>(AuditUtils.Get_ZPPUBMBGroup(_ZPAUDAccountBook).ZPPUBReportTPLMaster.Oid);
                        foreach (ZPPUBReportTPL zc in _ZPPUBReportTPL)
                        {
                            // Each line copies Kmmc and HYPJZ from its template and is linked to
                            // the new period record.
                            AuditReport _ZPPUBAUDZJBB = objSpace.CreateObject<AuditReport>();
                            _ZPPUBAUDZJBB.ZPPUBReportTPL = zc;
                            _ZPPUBAUDZJBB.Kmmc = zc.Kmmc;
                            _ZPPUBAUDZJBB.HYPJZ = zc.HYPJZ;
                            _ZPPUBAUDZJBB.ZPPUBAUDZJBB_SearchClass = _ZPPUBAUDZJBB_SearchClass;
                            EnumReportType _ReportType = _ZPPUBAUDZJBB.ReportType;
                        }
                        // The map is updated with each created record so that its keys match what
                        // exists in objSpace.
                        DIC_ZPPUBAUDZJBB_SearchClass.Add(_year, _ZPPUBAUDZJBB_SearchClass);
                    }
                }
            }
            // All records created by this run are saved in one commit, after which the list is
            // refreshed.
            objSpace.CommitChanges();
            View.ObjectSpace.Refresh();
        }
         
        /// <summary>
        /// 为当前项目所有账套批量创建报表
        /// </summary>
        private void ZPPUBAUDZJBB_SearchClass_LVVC_CW_singleChoiceAction_Execute(object sender, SingleChoiceActionExecuteEventArgs e)
        {
            //判断账套是否正确
            if (!ZPUtilsSelZT.ZPAUDAccountBookTest("")) return;

            // Same guard and Data handling as the other menu. This handler then loops over every
            // ZPAUDAccountBook in the session instead of only the current account.
            object _ob = e.SelectedChoiceActionItem.Data;
            if (_ob == null) { return; }
            IObjectSpace objSpace = ZpmainRemoteClient.ZPApplication.CreateObjectSpace();
            string _Data = _ob.ToString();

            // "AllND" (and "6") select year-end mode. Every other value, including "71" and
            // "AllYUE", keeps mode All.
            AuditCutoffMode _Chlx = AuditCutoffMode.All;
            if (_Data == "AllND" || _Data == "6")
            {
                _Chlx=AuditCutoffMode.只要年底报表_EnoueAppStd;
            }

            // The template group comes from the current account book, so records created for every
            // account book receive the same template rows.
            ZPPUBMBGroup _ZPPUBMBGroup = AuditUtils.Get_ZPPUBMBGroup(AuditUtils.Get_ZPAUDAccountBook(null));

            string sXA = "ZPPUBReportTPLMaster.Oid='" + _ZPPUBMBGroup.ZPPUBReportTPLMaster.Oid.ToString() + "'";
            XPCollection<ZPPUBReportTPL> _ZPPUBReportTPL = new XPCollection<ZPPUBReportTPL>(((XPObjectSpace)objSpace).Session, DevExpress.Data.Filtering.CriteriaOperator.Parse(sXA));
 
            // No criteria are given, so every account book in the session is processed.
            XPCollection<ZPAUDAccountBook> zpDS = new XPCollection<ZPAUDAccountBook>(((XPObjectSpace)objSpace).Session);
            foreach (ZPAUDAccountBook zp in zpDS)
            {
                ushort _EndYear = zp.AuditEndYear;
                ushort _BeginYear = zp.AuditBeginYear;
                // Caps the span at six years inclusive. With begin 2015 and end 2023, the begin
                // year becomes 2018 and the records cover 2018 through 2023. With begin 2020 it
                // stays 2020.
                if (_BeginYear < _EndYear - 5)
                {
                    _BeginYear = (ushort)(_EndYear - 5);
                }
                // Existing records are matched on the global CWCX Oid, this account book's Oid and
                // the chosen mode, so the lookup is separate for each book and each mode.
                sXA = String.Format("ZPPUBDBCWCX='{0}' && ZPAUDAccountBookOid='{1}' && KJQJMode={2} ", GVar.SVar.CurrentZPPUBDBCWCXOid, zp.Oid.ToString(), (int)_Chlx);

                XPCollection<ZPPUBAUDZJBB_SearchClass> _ZPPUBAUDZJBB_SearchClass = new XPCollection<ZPPUBAUDZJBB_SearchClass>(((XPObjectSpace)objSpace).Session, DevExpress.Data.Filtering.CriteriaOperator.Parse(sXA));

                Dictionary<string, ZPPUBAUDZJBB_SearchClass> DIC_ZPPUBAUDZJBB_SearchClass = new Dictionary<string, ZPPUBAUDZJBB_SearchClass>(StringComparer.Ordinal);
                string _year = string.Empty;
                foreach (ZPPUBAUDZJBB_SearchClass zc in _ZPPUBAUDZJBB_SearchClass)
                {
                    // In year-end mode the key always ends in "12", whatever month is stored. A
                    // 2022 year-end record therefore blocks key "202212".
                    _year = zc.End_Year.ToString();
                    if (_Chlx == AuditCutoffMode.All)//所有年月报表
                    {
                        _year += zc.End_Month.ToString();
                    }
                    else //只要年底报表
                    {
                        _year += "12";
                    }
                    if (!DIC_ZPPUBAUDZJBB_SearchClass.ContainsKey(_year))
                    {
                        DIC_ZPPUBAUDZJBB_SearchClass.Add(_year, zc);
                    }
                }

                
                // Year-end mode starts at month 12. In that mode only "AllND" reaches the month
                // loop below.
                ushort iStartYue = 1;
                if (_Chlx == AuditCutoffMode.只要年底报表_EnoueAppStd)//只要年底报表
                {
                    iStartYue = 12;
                }

                List<int> arrM = new List<int>();

                //批量创建年中年末报表
                if (_Data == "71")
                {
                    // "71" replaces the month range with months 6 and 12, giving keys such as
                    // "20236" and "202312".
                    arrM.Add(6);
                    arrM.Add(12);
                }
                else
                {
                    for (ushort im = iStartYue; im <= 12; im++)
                    {
                        arrM.Add(im);
                    }
                }
                

                // Walks every year and month for this book and creates only keys missing from its
                // map, the same way as the other menu.
                for (ushort iyear = _BeginYear; iyear <= _EndYear; iyear++)
                {
                    foreach (int _ai in arrM)
                    {
                        ushort im = (ushort)_ai;
                        _year = iyear.ToString() + im.ToString();
                        if (!DIC_ZPPUBAUDZJBB_SearchClass.ContainsKey(_year))
                        {
                            // Besides period and mode, the new record stores this book's Oid and
                            // Name, which the lookup criteria above match on a later run.
                            ZPPUBAUDZJBB_SearchClass _ZPPUBAUDZJBB_SearchClass_NEW = objSpace.CreateObject<ZPPUBAUDZJBB_SearchClass>();
                            _ZPPUBAUDZJBB_SearchClass_NEW.ZPAUDAccountBookOid = zp.Oid.ToString();
                            _ZPPUBAUDZJBB_SearchClass_NEW.ZPAUDAccountBookName = zp.Name;
                            _ZPPUBAUDZJBB_SearchClass_NEW.End_Year = iyear;
                            _ZPPUBAUDZJBB_SearchClass_NEW.End_Month = im;
                            _ZPPUBAUDZJBB_SearchClass_NEW.KJQJMode = _Chlx;
                            _ZPPUBAUDZJBB_SearchClass_NEW.ZPPUBReportTPLMaster = objSpace.GetObjectByKey<ZPPUBReportTPLMaster>(_ZPPUBMBGroup.ZPPUBReportTPLMaster.Oid);
                            foreach (ZPPUBReportTPL zc in _ZPPUBReportTPL)
                            {
                                AuditReport _ZPPUBAUDZJBB = objSpace.CreateObject<AuditReport>();
                                _ZPPUBAUDZJBB.ZPPUBReportTPL = zc;
                                _ZPPUBAUDZJBB.Kmmc = zc.Kmmc;
                                _ZPPUBAUDZJBB.HYPJZ = zc.HYPJZ;
                                _ZPPUBAUDZJBB.ZPPUBAUDZJBB_SearchClass = _ZPPUBAUDZJBB_SearchClass_NEW;
                                EnumReportType _ReportType = _ZPPUBAUDZJBB.ReportType;
                            }
                            DIC_ZPPUBAUDZJBB_SearchClass.Add(_year, _ZPPUBAUDZJBB_SearchClass_NEW);
                        }
                    }
                }
                // Committed once per account book, so books processed earlier stay saved if a
                // later book fails.
                objSpace.CommitChanges();
            }
            // A single refresh after all books makes the list reload the created records.
            View.ObjectSpace.Refresh();
        }
    }
}
