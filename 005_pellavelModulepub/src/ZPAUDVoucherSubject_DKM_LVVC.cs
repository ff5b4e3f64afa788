/*
 * Adds four toolbar actions to a list of voucher subjects: moving a multi-selection under a chosen
 * parent subject, copying one subject's mapping settings to the other subjects of the current
 * account book that share its OldCode, listing those subjects, and importing opening balances from
 * an Excel workbook. Each data-changing path loads objects into a freshly created object space,
 * edits and commits them there, then refreshes the view's own object space so the list shows the
 * result. The reparent and import paths run in two steps: an action opens a popup, and a callback
 * runs when the user accepts it. The import callback reads the subject that the Excel action
 * stored in curZPAUDVoucherSubject to get the account book and year. The import finds a header row
 * by matching cell text against known column titles, then writes signed amounts into YE0 of
 * subjects or of check balances.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DevExpress.ExpressApp;
using DevExpress.ExpressApp.Xpo;
using DevExpress.ExpressApp.Actions;
using DevExpress.ExpressApp.SystemModule;
using DevExpress.ExpressApp.Templates;
using DevExpress.Xpo.DB;
using DevExpress.Xpo;
using DevExpress.Data.Filtering;
using DevExpress.Persistent.Base.General;
using SpreadsheetGear;
using pellavel.Module.Public;


namespace pellavel.Module.pub 
{
    using ZprCore = ZPUtilsCore;
    using ZprSys = ZpmainRemoteClient;
    public class ZPAUDVoucherSubject_DKM_LVVC : ViewController
    {
        /// <summary>
        /// Owns the four actions created in InitializeComponent; Dispose releases this container.
        /// </summary>
        private IContainer components;
        private SimpleAction ZPAUDVoucherSubject_DKM_ParentSZ;
        private SimpleAction ZPAUDVoucherSubject_DKM_TQTND;
        private SimpleAction ZPAUDVoucherSubject_DKM_VQTND;
        private SingleChoiceAction ZPAUDVoucherSubject_DKM_ExcelDR_singleChoiceAction;

        public ZPAUDVoucherSubject_DKM_LVVC()
        {
            // InitializeComponent must run first, because it creates the container that
            // RegisterActions receives; before that call the field is still null.
            InitializeComponent(); 
            RegisterActions(components);
        }

        /// <summary>
        /// Subject under the cursor, stored here by the parent-setting and Excel actions. Only the
        /// Excel accept callback reads it back, to get the account book and Year for its lookups.
        /// The view and copy handlers and ZPAUDVoucherSubject_DKM_VQTND_Pro declare locals of the
        /// same name, which hide this field.
        /// </summary>
        ZPAUDVoucherSubject curZPAUDVoucherSubject;
        protected override void OnActivated()
        {
            base.OnActivated();
            // When Test_QueryView returns true for this view, both actions that work across other
            // years are deactivated under the key ZPEnaled; otherwise they stay active.
            bool View_curEnabled_VQTND = !ZPUtilsCore.Test_QueryView(this.View);
            ZPAUDVoucherSubject_DKM_TQTND.Active.SetItemValue("ZPEnaled", View_curEnabled_VQTND);
            ZPAUDVoucherSubject_DKM_VQTND.Active.SetItemValue("ZPEnaled", View_curEnabled_VQTND);
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted criteria literal, e.g.
        /// a'b becomes a''b; a null value yields an empty string.
        /// </summary>
        private static string CriteriaText(string value)
        {
            return value == null ? string.Empty : value.Replace("'", "''");
        }

        //查看全体年度对应关系
        private void ZPAUDVoucherSubject_DKM_VQTND_Pro(ZPAUDVoucherSubject impZPAUDVoucherSubject, bool setBZ)
        {
            // Works in its own object space, so the subject passed in is re-fetched by Oid. The
            // callers commit the view's object space first so this read sees their current values.
            IObjectSpace curObjectSpace = Application.CreateObjectSpace();
            ZPAUDVoucherSubject curZPAUDVoucherSubject = curObjectSpace.GetObjectByKey<ZPAUDVoucherSubject>(impZPAUDVoucherSubject.Oid);

            // Selects every subject of the global current account book, except the one passed in,
            // whose OldCode equals its OldCode; for a subject with OldCode 1001, this yields the
            // other subjects carrying 1001. The same string filters both the update and the list
            // shown afterwards.
            string filterString = "ZPAUDAccountBook.Oid='" + GVar.SVar.CurrentZPAUDAccountBookOid.ToString() + "' && Oid!='" + curZPAUDVoucherSubject.Oid.ToString() +
                "' && OldCode='" + CriteriaText(curZPAUDVoucherSubject.OldCode) + "'";
            // Only the copy action passes true. Each match gets the source's KMDZ, KMDZTYPE set to
            // 一般记账凭证, and copies of CheckToDG, YEFX and GLFBZ, all saved in one commit.
            if (setBZ)
            {
                System.Collections.ICollection tempObjs = new XPCollection<ZPAUDVoucherSubject>(((XPObjectSpace)curObjectSpace).Session, CriteriaOperator.Parse(filterString));
                foreach (ZPAUDVoucherSubject tzpz in tempObjs)
                {
                    // KMDZ is re-fetched into this object space because objects from one object
                    // space cannot be assigned to objects of another. A null KMDZ leaves the
                    // target's value unchanged; the copy action rejects that case before calling
                    // here.
                    if (curZPAUDVoucherSubject.KMDZ != null)
                    {
                        tzpz.KMDZ = curObjectSpace.GetObjectByKey<ZPPUBSubjectTPLItem>(curZPAUDVoucherSubject.KMDZ.Oid);
                    }
                    tzpz.KMDZTYPE = KmdzType.一般记账凭证;
                    tzpz.CheckToDG = curZPAUDVoucherSubject.CheckToDG;
                    tzpz.YEFX = curZPAUDVoucherSubject.YEFX;
                    tzpz.GLFBZ = curZPAUDVoucherSubject.GLFBZ;
                }
                curObjectSpace.CommitChanges();
            }
            // The list is built on the same object space, so after a copy it shows the committed
            // values. It opens in the default target window through ZprSys.ZPApplication rather
            // than through this controller's Application.
            CollectionSourceBase myCollectionSource = new CollectionSource(curObjectSpace, typeof(ZPAUDVoucherSubject));
            ListView mylookupListView = Application.CreateListView("ZPAUDVoucherSubject_ListView_KMSZ_ZZPP_DKM", myCollectionSource, true);
            XafUtils.ListView_Set_NoCriteria(mylookupListView, filterString);
            ShowViewParameters svp = new ShowViewParameters();
            svp.CreatedView = mylookupListView;
            svp.TargetWindow = TargetWindow.Default;
            ZprSys.ZPApplication.ShowViewStrategy.ShowView(svp, new ShowViewSource(null, null));
        }

        private void ZPAUDVoucherSubject_DKM_VQTND_Execute(object sender, SimpleActionExecuteEventArgs e)
        {
            // Committing first matters because ZPAUDVoucherSubject_DKM_VQTND_Pro reads through a
            // new object space, which sees only saved data.
            this.View.ObjectSpace.CommitChanges();
            ZPAUDVoucherSubject curZPAUDVoucherSubject = (ZPAUDVoucherSubject)ZPUtilsCore.CurrentObj(this.View);
            if (ZprCore.ZPTestObjNull(curZPAUDVoucherSubject))
            {
                return;
            }
            ZPAUDVoucherSubject_DKM_VQTND_Pro(curZPAUDVoucherSubject, false);
        }

        //设置全体年度对应关系相同
        private void ZPAUDVoucherSubject_DKM_TQTND_Execute(object sender, SimpleActionExecuteEventArgs e)
        {
            // Saves pending edits for the same reason as the view action. It then refuses to copy
            // when the current subject has no KMDZ and shows an error naming the subject.
            this.View.ObjectSpace.CommitChanges();
            ZPAUDVoucherSubject curZPAUDVoucherSubject = (ZPAUDVoucherSubject)ZPUtilsCore.CurrentObj(this.View);
            if (ZprCore.ZPTestObjNull(curZPAUDVoucherSubject))
            {
                return;
            }
            if (curZPAUDVoucherSubject.KMDZ == null)
            {
                ZPUtilsCore.ZPShowErrMessage("当前科目:" + curZPAUDVoucherSubject.ToString() + "还没有设置对照！");
                return;
            }
            ZPAUDVoucherSubject_DKM_VQTND_Pro(curZPAUDVoucherSubject, true);
        }


        /// <summary>
        /// Moves every selected subject under the chosen parent, then recomputes leaf flags, levels
        /// and totals for the affected trees.
        /// </summary>
        private void SetParentOfSelectedSubjects(object objParent)
        {
            // A null choice ends the call without any change.
            if (objParent == null)
            {
                return;
            }
            ZPAUDVoucherSubject theNewParent = (ZPAUDVoucherSubject)objParent;
            // Everything runs in a new object space, and the chosen parent is re-fetched into it
            // so it can be assigned to Parent of the objects loaded there.
            IObjectSpace theObjectSpace = Application.CreateObjectSpace();
            theNewParent = theObjectSpace.GetObjectByKey<ZPAUDVoucherSubject>(theNewParent.Oid);

            CriteriaOperator cret = null;
            // GetViewOidCriteria builds the criteria for the view's selected subjects; when it
            // returns false, nothing is moved.
            if (!ZPUtilsSession.GetViewOidCriteria(View, ref cret, true))
            {
                return;
            }
            XPCollection<ZPAUDVoucherSubject> theZPAUDVoucherSubjectCollection = new XPCollection<ZPAUDVoucherSubject>(((XPObjectSpace)theObjectSpace).Session, cret, new SortProperty[] { });
            ZPAUDVoucherSubject curRoot = null;
            List<ZPAUDVoucherSubject> oldRoots = new List<ZPAUDVoucherSubject>();
            foreach (ZPAUDVoucherSubject tzpz in theZPAUDVoucherSubjectCollection)
            {
                // The parent itself is skipped when it is part of the selection, so it never
                // becomes its own child.
                if (tzpz.Oid == theNewParent.Oid)
                {
                    continue;
                }
                // The roots of trees that lose a node are recorded once each, before Parent
                // changes. A subject that had no Parent adds no old root.
                if (tzpz.Parent != null && tzpz.Root != null && !oldRoots.Contains(tzpz.Root))
                {
                    oldRoots.Add(tzpz.Root);
                }
                tzpz.Parent = theNewParent;
                // The first moved subject serves as the entry point to the tree that the selection
                // now belongs to.
                if (curRoot == null)
                {
                    curRoot = tzpz;
                }
            }
            // A null here means no subject was moved, for example when the selection held only the
            // parent, so nothing is saved.
            if (curRoot == null)
            {
                return;
            }
            // Climbs to that subject's Root when one is set, so the recalculation covers the whole
            // destination tree.
            if (curRoot.Root != null)
            {
                curRoot = curRoot.Root;
            }
            // Collects the nodes whose flags and Level are recomputed: the new parent, the
            // destination tree, and each old root that is still top level and differs from
            // curRoot, together with its descendants. A node may be added twice; recomputing it
            // gives the same values again.
            List<ZPLiteBase> allNodes = new List<ZPLiteBase>();
            allNodes.Add(theNewParent);
            allNodes.Add(curRoot);
            ZPUtilsTree.ZPGetAllChildrenZPLiteBase(curRoot, allNodes);
            foreach (ZPAUDVoucherSubject oldRoot in oldRoots)
            {
                if (oldRoot.Parent == null && oldRoot != curRoot)
                {
                    allNodes.Add(oldRoot);
                    ZPUtilsTree.ZPGetAllChildrenZPLiteBase(oldRoot, allNodes);
                }
            }
            foreach (ZPAUDVoucherSubject zzPAUDVoucherSubject in allNodes)
            {
                // Leaf test by child count: a subject left with no children gets DCBZ and DCKMBZ
                // set to true, and any other subject gets both set to false. This way an old
                // parent emptied by the move is flagged as a leaf when its tree is collected.
                if (zzPAUDVoucherSubject.Children.Count == 0)
                {
                    zzPAUDVoucherSubject.DCBZ = true;
                    zzPAUDVoucherSubject.DCKMBZ = true;
                }
                else
                {
                    zzPAUDVoucherSubject.DCBZ = false;
                    zzPAUDVoucherSubject.DCKMBZ = false;
                }
                // Level counts the backslash-separated parts of FullName: 1001\01\02 splits into
                // three parts, so Level is 3.
                zzPAUDVoucherSubject.Level = zzPAUDVoucherSubject.FullName.Split('\\').Length;

            }
            // Tree changes are committed before the totals are recomputed from each root.
            theObjectSpace.CommitChanges();
            // For each old root that is still top level and differs from the destination root,
            // ZDKM_HZ_Pro runs twice in succession over months 1 to 12, using the book's KMDCHZBZ
            // setting.
            foreach (ZPAUDVoucherSubject oldRoot in oldRoots)
            {
                if (oldRoot.Parent == null && oldRoot != curRoot)
                {
                    ZPUtilsAudALL.ZDKM_HZ_Pro(null, oldRoot.ZPAUDAccountBook.Oid.ToString(), oldRoot.Year, 1, 12,
                        oldRoot.ZPAUDAccountBook.KMDCHZBZ, oldRoot);
                    ZPUtilsAudALL.ZDKM_HZ_Pro(null, oldRoot.ZPAUDAccountBook.Oid.ToString(), oldRoot.Year, 1, 12,
                        oldRoot.ZPAUDAccountBook.KMDCHZBZ, oldRoot);
                }
            }
            // The destination root gets the same two passes, after the old roots.
            ZPUtilsAudALL.ZDKM_HZ_Pro(null, curRoot.ZPAUDAccountBook.Oid.ToString(), curRoot.Year, 1, 12,
                curRoot.ZPAUDAccountBook.KMDCHZBZ, curRoot);
            ZPUtilsAudALL.ZDKM_HZ_Pro(null, curRoot.ZPAUDAccountBook.Oid.ToString(), curRoot.Year, 1, 12,
                curRoot.ZPAUDAccountBook.KMDCHZBZ, curRoot);
            // Reloads the view's own object space, which otherwise still holds the objects as they
            // were before these commits.
            this.View.ObjectSpace.Refresh();  //刷新界面
        }

        private void listView_ProcessSelectedItem(object sender, EventArgs e)
        {
            // Runs when the user opens an item in the popup list, so a parent can be picked
            // without pressing the accept button.
            ListView theselectView = (ListView)sender;
            object obj = ZPUtilsCore.eCurrentObj(theselectView.CurrentObject);
            SetParentOfSelectedSubjects(obj);
        }

        private void AcceptAction_Execute(object sender, SimpleActionExecuteEventArgs e)
        {
            // This is the accept-button path of the same popup; e.CurrentObject is the focused
            // parent candidate.
            object obj = ZPUtilsCore.eCurrentObj(e.CurrentObject);
            SetParentOfSelectedSubjects(obj);
        }

        private void ZPAUDVoucherSubject_DKM_ParentSZ_Execute(object sender, SimpleActionExecuteEventArgs e)
        {
            curZPAUDVoucherSubject = (ZPAUDVoucherSubject)ZPUtilsCore.CurrentObj(this.View);
            if (ZPUtilsCore.ZPTestObjNull(curZPAUDVoucherSubject))
            {
                return;
            }
            // The popup list uses its own object space. SetParentOfSelectedSubjects re-fetches the
            // picked parent by Oid, so this space is only used for display.
            CollectionSourceBase myCollectionSource = new CollectionSource(Application.CreateObjectSpace(), typeof(ZPAUDVoucherSubject));
            ListView mylookupListView = Application.CreateListView("ZPAUDVoucherSubject_LookupListView", myCollectionSource, true);
            // Candidate parents are limited to the current subject's account book and Year.
            string temStr = "ZPAUDAccountBook.Oid='" + curZPAUDVoucherSubject.ZPAUDAccountBook.Oid.ToString() + "' && Year=" + curZPAUDVoucherSubject.Year.ToString();
            XafUtils.ListView_Set_NoCriteria(mylookupListView, temStr);
            mylookupListView.ProcessSelectedItem += new EventHandler(listView_ProcessSelectedItem);
            ShowViewParameters svp = new ShowViewParameters();
            svp.CreatedView = mylookupListView;
            svp.Context = TemplateContext.PopupWindow;
            svp.TargetWindow = TargetWindow.NewModalWindow;
            // The dialog controller supplies the popup's accept button. Its Execute and the list's
            // ProcessSelectedItem both lead to SetParentOfSelectedSubjects, which moves this
            // view's selection.
            DialogController newcDialogController = new DialogController();
            ZprCore.SetDialogController(newcDialogController);
            newcDialogController.AcceptAction.Execute += new SimpleActionExecuteEventHandler(AcceptAction_Execute);
            svp.Controllers.Add(newcDialogController);
            Application.ShowViewStrategy.ShowView(svp, new ShowViewSource(null, null));
        }

        private void ZPAUDVoucherSubject_DKM_ExcelDR_singleChoiceAction_Execute(object sender, SingleChoiceActionExecuteEventArgs e)
        {
            // Data holds the string set on each choice item in InitializeComponent: 1 imports
            // subject balances, 2 imports check balances, and 3 only lists the imported check
            // balances. An item with null Data does nothing.
            object eData = e.SelectedChoiceActionItem.Data;
            if (eData == null)
            {
                return;
            }
            string szData = eData.ToString();
            curZPAUDVoucherSubject = (ZPAUDVoucherSubject)ZPUtilsCore.CurrentObj(this.View);
            if (ZPUtilsCore.ZPTestObjNull(curZPAUDVoucherSubject))
            {
                return;
            }
            // Choice 3 lists the check balances of the global current account book for the
            // subject's Year, filtered on LB 0 and CheckCount 1 as the check import does. It
            // returns before any file dialog opens.
            if (szData == "3")
            {
                //查看已设置
                string temStr = "ZPAUDAccountBook.Oid='" + GVar.SVar.CurrentZPAUDAccountBookOid.ToString() + "' && Year=" + curZPAUDVoucherSubject.Year.ToString() + " && LB = 0 && CheckCount = 1";
                XafUtils.ShowListObject(null, typeof(ZPAUDCheckBalance), "ZPAUDCheckBalance_ListView_SGLR", temStr, false, true);
                return;
            }
            // Any choice other than 2 or 3 selects 科目年初. The chosen type travels with the file
            // record, and the accept callback reads it back from InputExcelLX.
            EnumInputExcelLX curInputLX = EnumInputExcelLX.科目年初;
            if (szData == "2")
            {
                curInputLX = EnumInputExcelLX.核算年初;
            }
            // Opens the file-picking popup. The second argument joins two ids and the numeric
            // XAFVer into one string, and ExcelOpen_AcceptAction_Execute runs when the user
            // accepts.
            ZPUtilsDGFile.Open_ZPPUBInputFileExcel(curInputLX, GVar.SVar.CurrentZPPUBDBCWCXOid.ToString() + GVar.SVar.CurrentZPAUDAccountBookOid.ToString() + (int)ZprSys.XAFVer,
                ExcelOpen_AcceptAction_Execute);
        }

        private void ExcelOpen_AcceptAction_Execute(object sender, SimpleActionExecuteEventArgs e)
        {
            // e.CurrentObject is the file record. Get_ZPPUBInputFileExcel yields the file name
            // handed to Workbooks.Open, and an empty result ends the import.
            ZPPUBInputFileExcel zppubInputFileExcel1 = (ZPPUBInputFileExcel)e.CurrentObject;
            if (ZPUtilsCore.ZPTestObjNull(zppubInputFileExcel1))
            {
                return;
            }
            string resStrDispInfo = ZPUtilsDGFile.Get_ZPPUBInputFileExcel(zppubInputFileExcel1);
            if (string.IsNullOrEmpty(resStrDispInfo))
            {
                return;
            }
            // kmNCBZ is true for subject balances (choice 1) and false for check balances (choice
            // 2). gjQCBZ, taken from ClearQC, is used only by the check import, where it decides
            // whether existing YE0 values are zeroed first.
            bool kmNCBZ = zppubInputFileExcel1.InputExcelLX == EnumInputExcelLX.科目年初;
            EnumXAFYesNo gjQCBZ = zppubInputFileExcel1.ClearQC;

            IWorkbookSet workbookSet1 = Factory.GetWorkbookSet();
            global::SpreadsheetGear.IWorkbook workbook1;
            IRange zzRange = null;
            // If SpreadsheetGear cannot open the file, for example because it is not a workbook,
            // the error is shown with the exception message and the import ends.
            try
            {
                workbook1 = workbookSet1.Workbooks.Open(resStrDispInfo);
            }
            catch (Exception ex)
            {
                ZPUtilsCore.ZPShowErrMessage("打开Excel文件时出现错误，可能的原因：不是Excel文件,错误信息为：" + ex.Message);
                return;
            }
            // Maps header text to column roles by substring match: the first enumerated key that
            // the normalized header contains decides the role. Enumeration order therefore
            // matters. 借方年初余额 contains both 借方年初 and 年初余, and it gets 借方 only when 借方年初 is
            // enumerated first.
            Dictionary<String, EnumAudDRCol> dicColLX = new Dictionary<String, EnumAudDRCol>(StringComparer.Ordinal);
            dicColLX.Add("科目代码", EnumAudDRCol.科目);
            dicColLX.Add("会计科目", EnumAudDRCol.科目);
            dicColLX.Add("核算代码", EnumAudDRCol.核算代码);
            dicColLX.Add("对象代码", EnumAudDRCol.核算代码);
            dicColLX.Add("单位代码", EnumAudDRCol.核算代码);
            dicColLX.Add("厂商代码", EnumAudDRCol.核算代码);
            dicColLX.Add("部门代码", EnumAudDRCol.核算代码);
            dicColLX.Add("项目代码", EnumAudDRCol.核算代码);
            dicColLX.Add("个人代码", EnumAudDRCol.核算代码);
            dicColLX.Add("往来代码", EnumAudDRCol.核算代码);
            dicColLX.Add("供应商代码", EnumAudDRCol.核算代码);
            dicColLX.Add("核算名称", EnumAudDRCol.核算名称);
            dicColLX.Add("核算对象", EnumAudDRCol.核算名称);
            dicColLX.Add("对象名称", EnumAudDRCol.核算名称);
            dicColLX.Add("单位名称", EnumAudDRCol.核算名称);
            dicColLX.Add("厂商名称", EnumAudDRCol.核算名称);
            dicColLX.Add("部门名称", EnumAudDRCol.核算名称);
            dicColLX.Add("项目名称", EnumAudDRCol.核算名称);
            dicColLX.Add("个人名称", EnumAudDRCol.核算名称);
            dicColLX.Add("往来名称", EnumAudDRCol.核算名称);
            dicColLX.Add("供应商名称", EnumAudDRCol.核算名称);
            dicColLX.Add("借贷", EnumAudDRCol.方向);
            dicColLX.Add("方向", EnumAudDRCol.方向);
            dicColLX.Add("借/贷", EnumAudDRCol.方向);
            dicColLX.Add("FX", EnumAudDRCol.方向);
            dicColLX.Add("-", EnumAudDRCol.方向);
            dicColLX.Add("年初余额借方", EnumAudDRCol.借方);
            dicColLX.Add("期初余额借方", EnumAudDRCol.借方);
            dicColLX.Add("年初余额贷方", EnumAudDRCol.贷方);
            dicColLX.Add("期初余额贷方", EnumAudDRCol.贷方);
            dicColLX.Add("年初借", EnumAudDRCol.借方);
            dicColLX.Add("期初借", EnumAudDRCol.借方);
            dicColLX.Add("年初贷", EnumAudDRCol.贷方);
            dicColLX.Add("期初贷方", EnumAudDRCol.贷方);
            dicColLX.Add("借方年初", EnumAudDRCol.借方);
            dicColLX.Add("借方期初", EnumAudDRCol.借方);
            dicColLX.Add("贷方年初", EnumAudDRCol.贷方);
            dicColLX.Add("贷方期初", EnumAudDRCol.贷方);
            dicColLX.Add("年初余", EnumAudDRCol.年初);
            dicColLX.Add("期初余", EnumAudDRCol.年初);
            dicColLX.Add("年初", EnumAudDRCol.年初);
            dicColLX.Add("期初", EnumAudDRCol.年初);
            dicColLX.Add("科目", EnumAudDRCol.科目);

            // The search loop below leaves insheet, headRow and the row and column counts set for
            // the chosen sheet, because it breaks as soon as that sheet is found.
            IWorksheet insheet = null;
            int headRow = 0;
            string curStr1 = string.Empty;
            int rwRowCount = 0;
            int rwColCount = 0;

            // Scans visible sheets in order and skips hidden ones. Within the first ten valid rows
            // of a sheet, each row scores one point per cell whose normalized text contains any
            // key. The first sheet whose best row scores at least 2 is chosen.
            foreach (IWorksheet iSheet1 in workbook1.Worksheets)
            {
                if (iSheet1.Visible != SheetVisibility.Visible)
                {
                    continue;

                }
                zzRange = ZPUtilAllExcel.Get_UsedRange(iSheet1);
                rwRowCount = zzRange.RowCount;
                rwColCount = zzRange.ColumnCount;
                // Get_ValidRowCol may change the used range's counts by reference; the later loops
                // use these counts, not the range's own.
                ZPUtilAllExcel.Get_ValidRowCol(zzRange, ref rwRowCount, ref rwColCount);
                int matchTittleCount = 0;
                int matchTittleCount1 = 0;
                headRow = 0;
                for (int j = 0; j < Math.Min(10, rwRowCount); j++)
                {
                    matchTittleCount = 0;
                    for (int i = 0; i < rwColCount; i++)
                    {
                        curStr1 = ZPUtilAllExcel.Get_Range_String(zzRange, j, i);
                        if ((!string.IsNullOrEmpty(curStr1)) && ZPUtilsCore.HZcheck(curStr1))
                        {
                            // Before matching, | and / are removed and 代号 and 编码 become 代码, so a
                            // header 科目编码 is matched as 科目代码.
                            curStr1 = curStr1.Replace("|", "");
                            curStr1 = curStr1.Replace("/", "");
                            curStr1 = curStr1.Replace("代号", "代码");
                            curStr1 = curStr1.Replace("编码", "代码");
                            bool EQVF1 = false;
                            foreach (KeyValuePair<string, EnumAudDRCol> dicitem1 in dicColLX)
                            {
                                if (curStr1.Contains(dicitem1.Key))
                                {
                                    EQVF1 = true;
                                    break;
                                }
                            }
                            if (EQVF1)
                            {
                                matchTittleCount++;
                            }
                        }
                    }
                    // The comparison is strictly greater than, so if rows 1 and 4 both score 3,
                    // row 1 stays headRow. A sheet where no row scores above 0 keeps headRow 0 and
                    // is rejected.
                    if (matchTittleCount > matchTittleCount1)
                    {
                        matchTittleCount1 = matchTittleCount;
                        headRow = j;
                    }
                }
                if (matchTittleCount1 >= 2)
                {
                    insheet = iSheet1;
                    break;
                }
            }
            // No visible sheet reached two matching headers within its first ten rows.
            if (insheet == null)
            {
                ZPUtilsCore.ZPShowErrMessage("在前10行内：没有找到表头行");
                return;
            }
            EnumAudDRCol tempEnumAudDRCol = EnumAudDRCol.年初;
            // Re-reads the used range of the chosen sheet; rwRowCount and rwColCount still hold
            // that sheet's valid counts from the search.
            zzRange = ZPUtilAllExcel.Get_UsedRange(insheet);
            Dictionary<EnumAudDRCol, int> dicColNo = new Dictionary<EnumAudDRCol, int>();
            // Gives each header cell of headRow a role, using the same normalization and
            // first-contained-key rule. When a role already has a column, later columns with that
            // role are ignored, so the leftmost column wins.
            for (int i = 0; i < rwColCount; i++)
            {
                curStr1 = ZPUtilAllExcel.Get_Range_String(zzRange, headRow, i);
                if ((!string.IsNullOrEmpty(curStr1)) && ZPUtilsCore.HZcheck(curStr1))
                {
                    curStr1 = curStr1.Replace("|", "");
                    curStr1 = curStr1.Replace("/", "");
                    curStr1 = curStr1.Replace("代号", "代码");
                    curStr1 = curStr1.Replace("编码", "代码");
                    foreach (KeyValuePair<string, EnumAudDRCol> dicitem1 in dicColLX)
                    {
                        if (curStr1.Contains(dicitem1.Key))
                        {
                            tempEnumAudDRCol = dicitem1.Value;
                            if (dicColNo.ContainsKey(tempEnumAudDRCol))
                            {
                                break;
                            }
                            dicColNo.Add(tempEnumAudDRCol, i);
                            break;
                        }
                    }
                }
            }
            int kmCol = -1;
            int HSDmCol = -1;
            int HSNameCol = -1;
            int FXCol = -1;
            int JFYECol = -1;
            int DFYECol = -1;
            int YECol = -1;
            if (dicColNo.ContainsKey(EnumAudDRCol.科目))
            {
                kmCol = dicColNo[EnumAudDRCol.科目];
            }
            // A subject-code column is required for both import types.
            if (kmCol < 0)
            {
                ZPUtilsCore.ZPShowErrMessage("没有找到列:科目");
                return;
            }
            if (dicColNo.ContainsKey(EnumAudDRCol.方向))
            {
                FXCol = dicColNo[EnumAudDRCol.方向];
            }
            if (dicColNo.ContainsKey(EnumAudDRCol.借方))
            {
                JFYECol = dicColNo[EnumAudDRCol.借方];
            }
            if (dicColNo.ContainsKey(EnumAudDRCol.贷方))
            {
                DFYECol = dicColNo[EnumAudDRCol.贷方];
            }
            if (dicColNo.ContainsKey(EnumAudDRCol.年初))
            {
                YECol = dicColNo[EnumAudDRCol.年初];
            }
            // The amount needs either both 借方 and 贷方 columns or a 年初 column. The nested test
            // reports an error only when the pair is incomplete and YECol is also missing. A sheet
            // with 年初 but no direction column passes and later reads that column unsigned.
            if (JFYECol < 0 || DFYECol < 0)
            {  //如果 借方 贷方 列不存在
                if (FXCol < 0 || YECol < 0)
                {
                    if (YECol < 0)
                    {
                        ZPUtilsCore.ZPShowErrMessage("没有找到列:借贷方向+年初 或年初借方+年初贷方  或年初列 ");
                        return;
                    }
                }
            }

            // Check balances also need both a check-code and a check-name column; subject balances
            // ignore these columns.
            if (!kmNCBZ)
            {
                if (dicColNo.ContainsKey(EnumAudDRCol.核算代码))
                {
                    HSDmCol = dicColNo[EnumAudDRCol.核算代码];
                }
                if (dicColNo.ContainsKey(EnumAudDRCol.核算名称))
                {
                    HSNameCol = dicColNo[EnumAudDRCol.核算名称];
                }
                if (HSDmCol < 0 || HSNameCol < 0)
                {
                    ZPUtilsCore.ZPShowErrMessage("没有找到列:核算代码级核算名称 ");
                    return;
                }
            }
            // Lists each detected column as its 1-based position followed by the role's
            // description, e.g. 第1列: for column A. The user must confirm before any data changes.
            string temDispStr = "";
            foreach (KeyValuePair<EnumAudDRCol, int> item in dicColNo)
            {
                temDispStr = temDispStr + "第" + (item.Value + 1).ToString() + "列:" +
                    ZPUtilsEnum.ZPGetEnumDes(typeof(EnumAudDRCol), item.Key) + "    ";
            }
            if (!ZPUtilsDialogC.ConfirmOK("请先确认列对应是否正确：" + temDispStr + ",是否继续导入？"))
            {
                return;
            }
            // All reads and writes from here go through one new object space, which is committed
            // at the end.
            IObjectSpace curObjectSpace = Application.CreateObjectSpace();

            Dictionary<String, ZPAUDVoucherSubject> theZPAUDVoucherSubject = new Dictionary<string, ZPAUDVoucherSubject>(StringComparer.Ordinal);
            Dictionary<String, ZPAUDCheckBalance> theZPAUDCheckBalance = new Dictionary<string, ZPAUDCheckBalance>(StringComparer.Ordinal);
            string strKMCheckCode = string.Empty;

            // Subject import: every subject of the book and year first gets YE0 = 0, so subjects
            // missing from the sheet end with a zero opening balance. Subjects are indexed by
            // OldCode; null codes are skipped, and for a duplicate code the first subject
            // enumerated keeps the slot.
            if (kmNCBZ)
            {
                string tempKMfilterString
                    = "ZPAUDAccountBook.Oid='" + curZPAUDVoucherSubject.ZPAUDAccountBook.Oid.ToString() + "' && Year=" + curZPAUDVoucherSubject.Year;
                foreach (ZPAUDVoucherSubject temzPAUBalanceSubject in new XPCollection<ZPAUDVoucherSubject>(((XPObjectSpace)curObjectSpace).Session,
                    CriteriaOperator.Parse(tempKMfilterString)))
                {
                    temzPAUBalanceSubject.YE0 = 0;
                    if (temzPAUBalanceSubject.OldCode != null && !theZPAUDVoucherSubject.ContainsKey(temzPAUBalanceSubject.OldCode))
                    {
                        theZPAUDVoucherSubject.Add(temzPAUBalanceSubject.OldCode, temzPAUBalanceSubject);
                    }
                }
            }
            else
            {
                // Check import: loads balances with LB 0 and CheckCount 1 that have a Check, keyed
                // as KMDMCode~check Code~check Name, with the first one winning on duplicates. YE0
                // is zeroed only when ClearQC is 是; otherwise balances absent from the sheet keep
                // their values.
                string tempKMfilterString
                    = "ZPAUDAccountBook.Oid='" + curZPAUDVoucherSubject.ZPAUDAccountBook.Oid.ToString() + "' && Year=" + curZPAUDVoucherSubject.Year + " && LB=0 && CheckCount=1";
                foreach (ZPAUDCheckBalance ncheckBalance1 in new XPCollection<ZPAUDCheckBalance>(((XPObjectSpace)curObjectSpace).Session,
                    CriteriaOperator.Parse(tempKMfilterString)))
                {
                    if (ncheckBalance1.Check != null)
                    {
                        if (gjQCBZ == EnumXAFYesNo.是)
                        {
                            ncheckBalance1.YE0 = 0;
                        }
                        strKMCheckCode = ncheckBalance1.KMDMCode + "~" + ncheckBalance1.Check.Code + "~" + ncheckBalance1.Check.Name;
                        if (!theZPAUDCheckBalance.ContainsKey(strKMCheckCode))
                        {
                            theZPAUDCheckBalance.Add(strKMCheckCode, ncheckBalance1);
                        }
                    }
                }
            }


            decimal temDecimalJE00 = 0;
            int curImportRow = 0;
            // Reads the rows after headRow up to the valid row count; rows with an empty
            // subject-code cell are skipped without being counted.
            for (int k = headRow + 1; k < rwRowCount; k++)
            {
                string curImportKMCode = ZPUtilAllExcel.Get_Range_String(zzRange, k, kmCol);
                if (!string.IsNullOrEmpty(curImportKMCode))
                {
                    // Backslashes in the code become dots, so 1001\01 is looked up as 1001.01.
                    curImportKMCode = curImportKMCode.Replace(@"\", @".");
                    // Shows progress after every 100 counted rows, starting at the 100th, as the
                    // total row count -> the current row index.
                    if (curImportRow % 100 == 0 && curImportRow > 0)
                    {
                        ZPUtilsCore.DisplayMsg("正在导入：" + rwRowCount.ToString() + "->" + k.ToString());
                    }
                    curImportRow++;
                    temDecimalJE00 = 0;
                    if (kmNCBZ)
                    {
                        // A code with no subject in the index is skipped silently.
                        if (theZPAUDVoucherSubject.ContainsKey(curImportKMCode))
                        {
                            ZPAUDVoucherSubject zpazpAUBalanceSubject = theZPAUDVoucherSubject[curImportKMCode];
                            // Builds a signed amount, positive for debit and negative for credit.
                            // With both columns, the debit value is taken unless ZPTestJE00
                            // accepts it; in that case the negated credit value is used, so credit
                            // 500 gives -500. With a direction and 年初, the value is negated when
                            // the direction contains 贷 or equals C, c or -, so 1200 with 贷 gives
                            // -1200. With 年初 alone, the value is taken as it is.
                            if (JFYECol >= 0 && DFYECol >= 0)
                            {
                                temDecimalJE00 = ZPUtilAllExcel.Get_Range_decimal(zzRange, k, JFYECol);
                                if (ZPUtils.ZPTestJE00(temDecimalJE00))
                                {
                                    temDecimalJE00 = -ZPUtilAllExcel.Get_Range_decimal(zzRange, k, DFYECol);
                                }
                            }
                            else if (FXCol >= 0 && YECol >= 0)
                            {
                                temDecimalJE00 = ZPUtilAllExcel.Get_Range_decimal(zzRange, k, YECol);
                                string tempCurDirectionStr = ZPUtilAllExcel.Get_Range_String(zzRange, k, FXCol);
                                if ((!string.IsNullOrEmpty(tempCurDirectionStr)) && ((tempCurDirectionStr.Contains("贷")) || (tempCurDirectionStr.Equals("C")) || (tempCurDirectionStr.Equals("c")) || (tempCurDirectionStr.Equals("-"))))
                                {
                                    temDecimalJE00 = -temDecimalJE00;
                                }
                            }
                            else if (YECol >= 0)
                            {
                                temDecimalJE00 = ZPUtilAllExcel.Get_Range_decimal(zzRange, k, YECol);
                            }
                            zpazpAUBalanceSubject.YE0 = temDecimalJE00;
                            // Happen is set to 存在对应 only when ZPTestNOJE00 accepts the amount;
                            // otherwise its earlier value stays.
                            if (ZPUtils.ZPTestNOJE00(temDecimalJE00))
                            {   ////发生过
                                zpazpAUBalanceSubject.Happen = EnumAudDataHappen.存在对应;
                            }
                        }
                    }
                    else
                    {
                        string curImportHSDm = ZPUtilAllExcel.Get_Range_String(zzRange, k, HSDmCol);
                        string curImportHSName = ZPUtilAllExcel.Get_Range_String(zzRange, k, HSNameCol);
                        // Check rows need both a code and a name. The key is built like the index
                        // keys (subject code~check code~check name), so a matching existing
                        // balance is updated in place.
                        if (!string.IsNullOrEmpty(curImportHSDm) && (!string.IsNullOrEmpty(curImportHSName)))
                        {
                            strKMCheckCode = curImportKMCode + "~" + ZPUtilAllExcel.Get_Range_String(zzRange, k, HSDmCol) + "~" + ZPUtilAllExcel.Get_Range_String(zzRange, k, HSNameCol);
                            ZPAUDCheckBalance TheZPAUDCheckBalance;
                            if (theZPAUDCheckBalance.ContainsKey(strKMCheckCode))
                            {
                                TheZPAUDCheckBalance = theZPAUDCheckBalance[strKMCheckCode];
                            }
                            else
                            {
                                //没有发现在此科目上，则不再导入
                                string tempKMfilterString
                                = "ZPAUDAccountBook.Oid='" + curZPAUDVoucherSubject.ZPAUDAccountBook.Oid.ToString() + "' && Year=" + curZPAUDVoucherSubject.Year + " &&  Code='" + CriteriaText(curImportKMCode) + "'";
                                // For an unknown key, the subject is looked up by Code in the book
                                // and year; if none exists, the row is skipped.
                                ZPAUDVoucherSubject TheZPAUDVoucherSubject = curObjectSpace.FindObject<ZPAUDVoucherSubject>(CriteriaOperator.Parse(tempKMfilterString));
                                if (TheZPAUDVoucherSubject == null)
                                {
                                    continue;
                                }
                                tempKMfilterString
                                    = "ZPAUDAccountBook.Oid='" + curZPAUDVoucherSubject.ZPAUDAccountBook.Oid.ToString() + "' &&  Code='" + CriteriaText(curImportHSDm) +
                                    "' && Name='" + CriteriaText(curImportHSName) + "'";
                                // The check code is looked up by Code and Name within the book,
                                // with no year condition. If none is found, one is created as
                                // 往来核算, starting in the subject's Year and marked 手工导入. The commit
                                // here saves every pending change in this object space, including
                                // balances already edited for earlier rows.
                                ZPAUDCheckCode TheZPAUDCheckCode = curObjectSpace.FindObject<ZPAUDCheckCode>(CriteriaOperator.Parse(tempKMfilterString));
                                if (TheZPAUDCheckCode == null)
                                {
                                    TheZPAUDCheckCode = curObjectSpace.CreateObject<ZPAUDCheckCode>();
                                    TheZPAUDCheckCode.Code = curImportHSDm;
                                    TheZPAUDCheckCode.Name = curImportHSName;
                                    TheZPAUDCheckCode.CheckModel = EnumAudCheckModel.往来核算;
                                    TheZPAUDCheckCode.StartYear = curZPAUDVoucherSubject.Year;
                                    TheZPAUDCheckCode.OldCode = curImportHSDm;
                                    TheZPAUDCheckCode.GroupBZ = "手工导入";
                                    curObjectSpace.CommitChanges();
                                }
                                // Creates a balance of mode 科目余额 for that subject, check and Year,
                                // with CheckCount 1.
                                TheZPAUDCheckBalance = curObjectSpace.CreateObject<ZPAUDCheckBalance>();
                                TheZPAUDCheckBalance.LB = EnumAudBalanceMode.科目余额;
                                TheZPAUDCheckBalance.KMDM = TheZPAUDVoucherSubject;
                                TheZPAUDCheckBalance.Year = curZPAUDVoucherSubject.Year;
                                TheZPAUDCheckBalance.CheckModel = TheZPAUDCheckCode.CheckModel;
                                TheZPAUDCheckBalance.Check = TheZPAUDCheckCode;
                                TheZPAUDCheckBalance.CheckCount = 1;
                            }
                            // The amount is derived exactly as for subject rows.
                            if (JFYECol >= 0 && DFYECol >= 0)
                            {
                                temDecimalJE00 = ZPUtilAllExcel.Get_Range_decimal(zzRange, k, JFYECol);
                                if (ZPUtils.ZPTestJE00(temDecimalJE00))
                                {
                                    temDecimalJE00 = -ZPUtilAllExcel.Get_Range_decimal(zzRange, k, DFYECol);
                                }
                            }
                            else if (FXCol >= 0 && YECol >= 0)
                            {
                                temDecimalJE00 = ZPUtilAllExcel.Get_Range_decimal(zzRange, k, YECol);
                                string tempCurDirectionStr = ZPUtilAllExcel.Get_Range_String(zzRange, k, FXCol);
                                if ((!string.IsNullOrEmpty(tempCurDirectionStr)) && ((tempCurDirectionStr.Contains("贷")) || (tempCurDirectionStr.Equals("C")) || (tempCurDirectionStr.Equals("c")) || (tempCurDirectionStr.Equals("-"))))
                                {
                                    temDecimalJE00 = -temDecimalJE00;
                                }
                            }
                            else if (YECol >= 0)
                            {
                                temDecimalJE00 = ZPUtilAllExcel.Get_Range_decimal(zzRange, k, YECol);
                            }
                            TheZPAUDCheckBalance.YE0 = temDecimalJE00;
                            if (ZPUtils.ZPTestNOJE00(temDecimalJE00))
                            {   ////发生过
                                TheZPAUDCheckBalance.Happen = EnumAudDataHappen.存在对应;
                            }
                        }
                    }
                }
            }
            // Saves all updates and new objects in one commit, then clears the progress message.
            curObjectSpace.CommitChanges();
            ZPUtilsCore.StopDisplayMsg();
            // Only the subject import changes the objects this list shows, so only that path
            // refreshes the view's object space.
            if (kmNCBZ)
            {
                this.View.ObjectSpace.Refresh();  //刷新界面
            }

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the four actions in the ZPTool2 and ZPTool5 categories and wires their Execute
        /// events. The parent action needs several selected objects; the others need exactly one.
        /// The Excel action shows its three items on click and runs each as an operation; its
        /// handler matches their Data values 1, 2 and 3 as strings. The controller activates only
        /// for list views with Id ZPAUDVoucherSubject_ListView_KMSZ_ZZPP.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.ZPAUDVoucherSubject_DKM_ParentSZ = new SimpleAction(this.components);
            this.ZPAUDVoucherSubject_DKM_TQTND = new SimpleAction(this.components);
            this.ZPAUDVoucherSubject_DKM_VQTND = new SimpleAction(this.components);
            this.ZPAUDVoucherSubject_DKM_ExcelDR_singleChoiceAction = new SingleChoiceAction(this.components);
            this.ZPAUDVoucherSubject_DKM_ExcelDR_singleChoiceAction.ShowItemsOnClick = true;
            ChoiceActionItem choiceActionItem1 = new ChoiceActionItem();
            ChoiceActionItem choiceActionItem2 = new ChoiceActionItem();
            ChoiceActionItem choiceActionItem3 = new ChoiceActionItem();
            // 
            // ZPAUDVoucherSubject_DKM_ParentSZ
            // 
            this.ZPAUDVoucherSubject_DKM_ParentSZ.Caption = "批量父节点设置";
            this.ZPAUDVoucherSubject_DKM_ParentSZ.Category = "ZPTool2";
            this.ZPAUDVoucherSubject_DKM_ParentSZ.Id = "ZPAUDVoucherSubject_DKM_ParentSZ";
            this.ZPAUDVoucherSubject_DKM_ParentSZ.ImageName = "树5";
            this.ZPAUDVoucherSubject_DKM_ParentSZ.PaintStyle = ActionItemPaintStyle.CaptionAndImage;
            this.ZPAUDVoucherSubject_DKM_ParentSZ.SelectionDependencyType = SelectionDependencyType.RequireMultipleObjects;
            this.ZPAUDVoucherSubject_DKM_ParentSZ.Shortcut = null;
            this.ZPAUDVoucherSubject_DKM_ParentSZ.Tag = null;
            this.ZPAUDVoucherSubject_DKM_ParentSZ.TargetObjectsCriteria = null;
            this.ZPAUDVoucherSubject_DKM_ParentSZ.TargetViewId = "";
            this.ZPAUDVoucherSubject_DKM_ParentSZ.ToolTip = "批量设置所选科目的父节点";
            this.ZPAUDVoucherSubject_DKM_ParentSZ.TypeOfView = null;
            this.ZPAUDVoucherSubject_DKM_ParentSZ.Execute += new SimpleActionExecuteEventHandler(this.ZPAUDVoucherSubject_DKM_ParentSZ_Execute);
            // 
            // ZPAUDVoucherSubject_DKM_TQTND
            // 
            this.ZPAUDVoucherSubject_DKM_TQTND.Caption = "设置对照相同";
            this.ZPAUDVoucherSubject_DKM_TQTND.Category = "ZPTool2";
            this.ZPAUDVoucherSubject_DKM_TQTND.ConfirmationMessage = "确定将“当前光标所在科目的其他年度设置”与当前设置一样吗？";
            this.ZPAUDVoucherSubject_DKM_TQTND.Id = "ZPAUDVoucherSubject_DKM_TQTND";
            this.ZPAUDVoucherSubject_DKM_TQTND.ImageName = "检查1";
            this.ZPAUDVoucherSubject_DKM_TQTND.PaintStyle = ActionItemPaintStyle.CaptionAndImage;
            this.ZPAUDVoucherSubject_DKM_TQTND.SelectionDependencyType = SelectionDependencyType.RequireSingleObject;
            this.ZPAUDVoucherSubject_DKM_TQTND.Shortcut = null;
            this.ZPAUDVoucherSubject_DKM_TQTND.Tag = null;
            this.ZPAUDVoucherSubject_DKM_TQTND.TargetObjectsCriteria = null;
            this.ZPAUDVoucherSubject_DKM_TQTND.TargetViewId = "";
            this.ZPAUDVoucherSubject_DKM_TQTND.ToolTip = "其他年度的（同科目代码）对照信息设置为与当前科目相同";
            this.ZPAUDVoucherSubject_DKM_TQTND.TypeOfView = null;
            this.ZPAUDVoucherSubject_DKM_TQTND.Execute += new SimpleActionExecuteEventHandler(this.ZPAUDVoucherSubject_DKM_TQTND_Execute);
            // 
            // ZPAUDVoucherSubject_DKM_VQTND
            // 
            this.ZPAUDVoucherSubject_DKM_VQTND.Caption = "查看其他年度";
            this.ZPAUDVoucherSubject_DKM_VQTND.Category = "ZPTool2";
            this.ZPAUDVoucherSubject_DKM_VQTND.ConfirmationMessage = null;
            this.ZPAUDVoucherSubject_DKM_VQTND.Id = "ZPAUDVoucherSubject_DKM_VQTND";
            this.ZPAUDVoucherSubject_DKM_VQTND.ImageName = "明细";
            this.ZPAUDVoucherSubject_DKM_VQTND.PaintStyle = ActionItemPaintStyle.CaptionAndImage;
            this.ZPAUDVoucherSubject_DKM_VQTND.SelectionDependencyType = SelectionDependencyType.RequireSingleObject;
            this.ZPAUDVoucherSubject_DKM_VQTND.Shortcut = null;
            this.ZPAUDVoucherSubject_DKM_VQTND.Tag = null;
            this.ZPAUDVoucherSubject_DKM_VQTND.TargetObjectsCriteria = null;
            this.ZPAUDVoucherSubject_DKM_VQTND.TargetViewId = "";
            this.ZPAUDVoucherSubject_DKM_VQTND.ToolTip = "查看当前光标所在科目其他年度对照信息";
            this.ZPAUDVoucherSubject_DKM_VQTND.TypeOfView = null;
            this.ZPAUDVoucherSubject_DKM_VQTND.Execute += new SimpleActionExecuteEventHandler(this.ZPAUDVoucherSubject_DKM_VQTND_Execute);
            // 
            // ZPAUDVoucherSubject_DKM_ExcelDR_singleChoiceAction
            // 
            this.ZPAUDVoucherSubject_DKM_ExcelDR_singleChoiceAction.Caption = "导入Excel年初";
            this.ZPAUDVoucherSubject_DKM_ExcelDR_singleChoiceAction.Category = "ZPTool5";
            this.ZPAUDVoucherSubject_DKM_ExcelDR_singleChoiceAction.Id = "ZPAUDVoucherSubject_DKM_ExcelDR_singleChoiceAction";
            this.ZPAUDVoucherSubject_DKM_ExcelDR_singleChoiceAction.ImageName = "Excel";
            choiceActionItem1.BeginGroup = true;
            choiceActionItem1.Caption = "导入科目年初(Excel列包含：科目代码(代号)、方向+年初(期初)、借方年初(期初)、贷方年初(期初))";
            choiceActionItem1.Data = "1";
            choiceActionItem1.ImageName = "1";
            choiceActionItem1.Shortcut = null;
            choiceActionItem1.ToolTip = null;
            choiceActionItem2.Caption = "导入核算年初(Excel列包含：科目代码(代号)、往来(核算、单位)代码+名称、方向+年初(期初)、借方年初(期初)、贷方年初(期初))";
            choiceActionItem2.Data = "2";
            choiceActionItem2.ImageName = "2";
            choiceActionItem2.Shortcut = null;
            choiceActionItem2.ToolTip = null;
            choiceActionItem3.Caption = "查看已导入辅助核算年初";
            choiceActionItem3.Data = "3";
            choiceActionItem3.ImageName = "3";
            this.ZPAUDVoucherSubject_DKM_ExcelDR_singleChoiceAction.Items.Add(choiceActionItem1);
            this.ZPAUDVoucherSubject_DKM_ExcelDR_singleChoiceAction.Items.Add(choiceActionItem2);
            this.ZPAUDVoucherSubject_DKM_ExcelDR_singleChoiceAction.Items.Add(choiceActionItem3);
            this.ZPAUDVoucherSubject_DKM_ExcelDR_singleChoiceAction.ItemType = SingleChoiceActionItemType.ItemIsOperation;
            this.ZPAUDVoucherSubject_DKM_ExcelDR_singleChoiceAction.PaintStyle = ActionItemPaintStyle.CaptionAndImage;
            this.ZPAUDVoucherSubject_DKM_ExcelDR_singleChoiceAction.SelectionDependencyType = SelectionDependencyType.RequireSingleObject;
            this.ZPAUDVoucherSubject_DKM_ExcelDR_singleChoiceAction.Shortcut = null;
            this.ZPAUDVoucherSubject_DKM_ExcelDR_singleChoiceAction.Tag = null;
            this.ZPAUDVoucherSubject_DKM_ExcelDR_singleChoiceAction.TargetObjectsCriteria = null;
            this.ZPAUDVoucherSubject_DKM_ExcelDR_singleChoiceAction.TargetViewId = null;
            this.ZPAUDVoucherSubject_DKM_ExcelDR_singleChoiceAction.ToolTip = null;
            this.ZPAUDVoucherSubject_DKM_ExcelDR_singleChoiceAction.TypeOfView = null;
            this.ZPAUDVoucherSubject_DKM_ExcelDR_singleChoiceAction.Execute += new SingleChoiceActionExecuteEventHandler(this.ZPAUDVoucherSubject_DKM_ExcelDR_singleChoiceAction_Execute);
            // 
            // ZPAUDVoucherSubject_DKM_LVVC
            // 
            this.TargetViewId = "ZPAUDVoucherSubject_ListView_KMSZ_ZZPP";
            this.TargetViewType = ViewType.ListView;
            this.TypeOfView = typeof(ListView);
        }
    }
}
