/*
 * Static helpers carry out editing commands on one open document. It is hosted in a built-in
 * SpreadsheetGear workbook view, a built-in DevExpress rich-edit document, or Microsoft Excel or
 * Word through interop. Most methods branch on QZZPExcel for the built-in editors and fall back to
 * the interop fields when MSOfficeBZ is true; those shared static fields are assigned outside
 * these methods. Many commands open an XAF modal list or detail view whose accept action or
 * ProcessSelectedItem handler calls back here to write a value, comment, name or merge field into
 * the selection. Run_OffSaveSheetAndAlias goes the other way, reading the interop workbook into
 * persistent objects and committing them.
 */
using System;
using pellavel.Module.audDB;
using pellavel.Module.Public;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using System.Dynamic;
using System.IO;
using System.Reflection;
using DevExpress.Xpo;
using DevExpress.Xpo.Helpers;
using DevExpress.Data.Filtering;
using DevExpress.Data.Linq;
using DevExpress.Data.Linq.Helpers;
using DevExpress.ExpressApp;
using DevExpress.ExpressApp.Actions;
using DevExpress.ExpressApp.Editors;
using DevExpress.ExpressApp.Xpo;
using DevExpress.ExpressApp.DC;
using DevExpress.Persistent.Validation;
using DevExpress.Persistent.Base;
using DevExpress.Persistent.Base.General;
using DevExpress.XtraPrinting;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraEditors;
using DevExpress.ExpressApp.SystemModule;
using DevExpress.XtraEditors.Controls;
using DevExpress.ExpressApp.Win.SystemModule;
using SpreadsheetGear;
using SpreadsheetGear.Formulas;
using SpreadsheetGear.Windows.Forms;

using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.API;
using DevExpress.XtraRichEdit.API.Native;

using pellavel.Module.Win.Excel;
using Excel=Microsoft.Office.Interop.Excel;
using Word=Microsoft.Office.Interop.Word;


namespace pellavel.Module.pub
{
    public class ZPUtilsOffice
    {
        /// <summary>
        /// Cache of document file data keyed by the saved file name, matched ordinally and so
        /// case-sensitively; curZPPUBDocFileData_Set reads it and curZPPUBDocFileData_Remove
        /// deletes from it, and no method here adds entries.
        /// </summary>
        public static Dictionary<string, ZPPUBDocFileData> ZPPUBDocFileDataDictionary = new Dictionary<string, ZPPUBDocFileData>(StringComparer.Ordinal);
        /// <summary>
        /// Selects the built-in editor: ZPExcel means curWorkbookView is used, ZPWord means
        /// curDocument is used, and ZPExcel2007 is tested only by Insert_Word_QSGS to add a merge
        /// field through wdDocument. When no built-in branch matches, MSOfficeBZ decides whether
        /// the interop fields are used.
        /// </summary>
        public static EnumDocEditType QZZPExcel;
        /// <summary>
        /// The built-in workbook view. Its uses in this class sit between GetLock and ReleaseLock
        /// inside try/finally, so an early return or an exception still releases the lock.
        /// </summary>
        public static WorkbookView curWorkbookView;
        /// <summary>
        /// The built-in rich-edit document used when QZZPExcel is ZPWord; fields are created at its
        /// caret and tables are looked up from its selection start.
        /// </summary>
        public static DevExpress.XtraRichEdit.API.Native.Document curDocument;
        public static RichEditControl curWordEditControl;
        /// <summary>
        /// When true, and QZZPExcel does not select a built-in editor, commands act on the interop
        /// fields activeWorkbook, activeWorksheet, activeRangeSelection, activeCell, wdDocument and
        /// wordSelection; when false those branches are skipped and most commands then do nothing.
        /// </summary>
        public static bool MSOfficeBZ;
        /// <summary>
        /// Kind of the current document, Excel by default; curZPPUBDocFileData_Set copies it from
        /// the looked-up file data. Several interop branches use it to choose between an Excel cell
        /// and the Word selection, and DisSheet and Run_OffSaveSheetAndAlias do nothing unless it
        /// is Excel.
        /// </summary>
        public static EnumDocType DocType = EnumDocType.Excel;
        /// <summary>
        /// File data found by the last curZPPUBDocFileData_Set call, or null when that key was
        /// absent.
        /// </summary>
        public static ZPPUBDocFileData curZPPUBDocFileData;
        /// <summary>
        /// Passed for every optional COM parameter that the interop calls leave out.
        /// </summary>
        public static object missing = Missing.Value;
        /// <summary>
        /// Path of the workbook file that SheetCopyFromOther_Pro and
        /// SheetCopyFromOther_ExcelFile_Pro open from disk, add copied sheets to and save back.
        /// </summary>
        public static string curProFileName = string.Empty;
        /// <summary>
        /// Receives the address of the last comment visited by the interop show/hide loops; nothing
        /// here reads it.
        /// </summary>
        public static string debugstr;
        /// <summary>
        /// Interop handles to the Excel workbook and its active sheet; Office_SetNull clears them
        /// together with the other interop handles.
        /// </summary>
        public static Excel.Workbook activeWorkbook = null;
        public static Excel.Worksheet activeWorksheet = null;
        /// <summary>
        /// Interop selection. Commands that act on an area (comments, values, alias addresses) use
        /// this, while activeCell is used where a single cell is meant; Get_CellCommentWZ can move
        /// it to another cell.
        /// </summary>
        public static Excel.Range activeRangeSelection = null;
        public static Excel.Range activeCell = null;
        /// <summary>
        /// Interop Word document and selection; merge fields are added to wdDocument at
        /// wordSelection.Range and read back from wordSelection.Fields.
        /// </summary>
        public static Word.Document wdDocument = null;
        public static Word.Selection wordSelection = null;
        /// <summary>
        /// Drops the six interop references only; MSOfficeBZ, DocType, QZZPExcel and the built-in
        /// editor fields keep their values.
        /// </summary>
        public static void Office_SetNull()
        {
            activeWorkbook = null;
            activeWorksheet = null;
            activeRangeSelection = null;
            activeCell = null;
            wdDocument = null;
            wordSelection = null;
        }
        /// <summary>
        /// Makes the cached file data for this exact key current. The field is nulled first, so a
        /// missing key leaves curZPPUBDocFileData null while DocType and ZPUtils.ExcelBarMode keep
        /// whatever they held before.
        /// </summary>
        public static void curZPPUBDocFileData_Set(string saveDocFileName)
        {
            curZPPUBDocFileData = null;
            bool BZ = false;
            if (ZPPUBDocFileDataDictionary.ContainsKey(saveDocFileName))
            {
                curZPPUBDocFileData = ZPPUBDocFileDataDictionary[saveDocFileName];
                DocType = curZPPUBDocFileData.DocType;
                // ExcelBarMode is derived from the source type name; the out flag BZ is not used
                // afterwards.
                ZPUtils.ExcelBarMode = ZPUtilsDGFile.Get_ExcelBarMode(curZPPUBDocFileData.SrcTypeName, out BZ);
            }
        }
        /// <summary>
        /// Removes the cache entry for this key; an absent key is a no-op.
        /// </summary>
        public static void curZPPUBDocFileData_Remove(string saveDocFileName)
        {
            if (ZPPUBDocFileDataDictionary.ContainsKey(saveDocFileName))
            {
                ZPPUBDocFileDataDictionary.Remove(saveDocFileName);
            }
        }

        /// <summary>
        /// Finds the record this document belongs to and hands it to
        /// ZPUtilsShare.ZPPUBGZDG_GVar_Pro. The Oid is first looked up under SrcTypeName; if
        /// nothing is found, the same Oid is looked up under TaoDaMBTypeName. An unknown type name
        /// shows an error and stops, and if neither lookup finds a record nothing further happens.
        /// </summary>
        public static void ZPPUBGZDG_LYZB(ZPPUBDocFileData impZPPUBDocFileData)
        {
            // The Oid is placed between single quotes in the criteria text as it stands.
            string sCriteria = string.Format("Oid='{0}'", impZPPUBDocFileData.SrcOid);
            // A new object space per call; the object found belongs to it.
            DevExpress.ExpressApp.IObjectSpace CurObjectSpace = ZpmainRemoteClient.ZPApplication.CreateObjectSpace();
            DevExpress.ExpressApp.DC.ITypeInfo tmpci = DevExpress.ExpressApp.XafTypesInfo.Instance.FindTypeInfo(impZPPUBDocFileData.SrcTypeName);
            if (tmpci == null)
            {
                ZPUtilsCore.ZPShowErrMessage("没有找到此类型信息(接口没有重新编译或者dll没有为最新版本)：" + impZPPUBDocFileData.SrcTypeName);
                return;
            }
            ZPLiteBase curZPLiteBase = (ZPLiteBase)CurObjectSpace.FindObject(tmpci.Type,
                DevExpress.Data.Filtering.CriteriaOperator.Parse(sCriteria));
            // Second attempt with the same Oid under the TaoDaMBTypeName type.
            if (curZPLiteBase == null)
            {
                tmpci = DevExpress.ExpressApp.XafTypesInfo.Instance.FindTypeInfo(impZPPUBDocFileData.TaoDaMBTypeName);
                if (tmpci == null)
                {
                    ZPUtilsCore.ZPShowErrMessage("没有找到此类型信息(接口没有重新编译或者dll没有为最新版本)：");
                    return;
                }
                sCriteria = string.Format("Oid='{0}'", impZPPUBDocFileData.SrcOid);
                curZPLiteBase = (ZPLiteBase)CurObjectSpace.FindObject(tmpci.Type,
                DevExpress.Data.Filtering.CriteriaOperator.Parse(sCriteria));
            }

            if (curZPLiteBase != null)
            {
                string curSheetRange = string.Empty;
                EnumExcelMakeModel tmpExcelMakeModel = EnumExcelMakeModel.Null;
                // The sheet range and make model go in by ref as empty and Null; whatever the call
                // writes back is not used here.
                ZPUtilsShare.ZPPUBGZDG_GVar_Pro(impZPPUBDocFileData.SrcTypeName, curZPLiteBase, ref curSheetRange, ref tmpExcelMakeModel);
            }
        }
        /// <summary>
        /// Processing an item in the list and the dialog's accept action both route to
        /// Insert_SJJL_Pro, with the current object unwrapped by eCurrentObj.
        /// </summary>
        private static void Insert_SJJL_listView_ProcessSelectedItem(object sender, EventArgs e)
        {
            DevExpress.ExpressApp.ListView tmpListView = (DevExpress.ExpressApp.ListView)sender;
            Insert_SJJL_Pro(ZPUtilsCore.eCurrentObj(tmpListView.CurrentObject));
        }
        /// <summary>
        /// Same routing as the SJJL pair, but into Insert_SJBS_Pro.
        /// </summary>
        private static void Insert_SJBS_listView_ProcessSelectedItem(object sender, EventArgs e)
        {
            DevExpress.ExpressApp.ListView tmpListView = (DevExpress.ExpressApp.ListView)sender;
            Insert_SJBS_Pro(ZPUtilsCore.eCurrentObj(tmpListView.CurrentObject));
        }
        public static void Insert_SJJL_AcceptAction_Execute(Object sender, SimpleActionExecuteEventArgs e)
        {
            Insert_SJJL_Pro(ZPUtilsCore.eCurrentObj(e.CurrentObject));
        }
        public static void Insert_SJBS_AcceptAction_Execute(Object sender, SimpleActionExecuteEventArgs e)
        {
            Insert_SJBS_Pro(ZPUtilsCore.eCurrentObj(e.CurrentObject));
        }
        /// <summary>
        /// Inserts the picked enum item's Name at the current position. Built-in Excel writes it
        /// into the selection, built-in Word creates a field at the caret, and interop Excel writes
        /// it to every cell of activeRangeSelection. A null pick does nothing.
        /// </summary>
        private static void Insert_SJJL_Pro(object obj)
        {
            if (obj == null)
            {
                return;
            }
            ZPPUBEnumItem curZPPUBEnumItem = (ZPPUBEnumItem)obj;
            if (QZZPExcel == EnumDocEditType.ZPExcel)
            {
                ZPExcel_InSertCellValue(curZPPUBEnumItem.Name);
            }
            else if (QZZPExcel == EnumDocEditType.ZPWord)
            {
                ZPWord_InSertCellValue(curZPPUBEnumItem.Name);
            }
            else if (MSOfficeBZ)
            {
                Off_InSertCellValue(activeRangeSelection, curZPPUBEnumItem.Name);
            }
        }
        /// <summary>
        /// Same as Insert_SJJL_Pro except that the item's Code is inserted instead of its Name.
        /// </summary>
        private static void Insert_SJBS_Pro(object obj)
        {
            if (obj == null)
            {
                return;
            }
            ZPPUBEnumItem curZPPUBEnumItem = (ZPPUBEnumItem)obj;
            if (QZZPExcel == EnumDocEditType.ZPExcel)
            {
                ZPExcel_InSertCellValue(curZPPUBEnumItem.Code);
            }
            else if (QZZPExcel == EnumDocEditType.ZPWord)
            {
                ZPWord_InSertCellValue(curZPPUBEnumItem.Code);
            }
            else if (MSOfficeBZ)
            {
                Off_InSertCellValue(activeRangeSelection, curZPPUBEnumItem.Code);
            }
        }
        /// <summary>
        /// Opens a modal picker of ZPPUBEnumItem rows. With sjbsBZ true the list is limited to
        /// AudZbOption items and the chosen Code is inserted; with false it is limited to AudZBLX
        /// items and the Name is inserted. The filter text comes from
        /// ZPUtilsEnum.ZPGet_EnumItemCriteria for that item type.
        /// </summary>
        public static void Insert_SJJL_SJBS(bool sjbsBZ)
        {
            EnumItemType tmpEnumItemType = EnumItemType.AudZBLX;
            if (sjbsBZ)
            {
                tmpEnumItemType = EnumItemType.AudZbOption;
            }
            DevExpress.ExpressApp.IObjectSpace tmpIObjectSpace =ZpmainRemoteClient.ZPApplication.CreateObjectSpace();
            string stradCriteria = ZPUtilsEnum.ZPGet_EnumItemCriteria(tmpEnumItemType);
            DevExpress.ExpressApp.CollectionSourceBase tmpM_CollectionSource = new DevExpress.ExpressApp.CollectionSource(tmpIObjectSpace, typeof(ZPPUBEnumItem));
            DevExpress.ExpressApp.ListView tmpListView = ZpmainRemoteClient.ZPApplication.CreateListView("ZPPUBEnumItem_ListView_Sel", tmpM_CollectionSource, true);
            // ListView_Set_NoCriteria applies the enum-type filter to the new list view.
            XafUtils.ListView_Set_NoCriteria(tmpListView, stradCriteria);
            DevExpress.ExpressApp.ShowViewParameters tempsvp = new ShowViewParameters();
            tempsvp.CreatedView = tmpListView;
            tempsvp.TargetWindow = TargetWindow.NewModalWindow;
            DevExpress.ExpressApp.SystemModule.DialogController dc = new DevExpress.ExpressApp.SystemModule.DialogController();
            ZPUtilsCore.SetDialogController(dc);
            // The list's ProcessSelectedItem and the accept action are wired to the same variant,
            // so either way of choosing inserts the same field. A new list view and controller are
            // built per call, so handlers do not pile up on a shared object.
            if (sjbsBZ)
            {
                dc.AcceptAction.Execute += new SimpleActionExecuteEventHandler(Insert_SJBS_AcceptAction_Execute);
                tmpListView.ProcessSelectedItem += new EventHandler(Insert_SJBS_listView_ProcessSelectedItem);
            }
            else
            {
                dc.AcceptAction.Execute += new SimpleActionExecuteEventHandler(Insert_SJJL_AcceptAction_Execute);
                tmpListView.ProcessSelectedItem += new EventHandler(Insert_SJJL_listView_ProcessSelectedItem);
            }
            tempsvp.Controllers.Add(dc);
            // The view opens as a new modal window with no source frame or view.
            ZpmainRemoteClient.ZPApplication.ShowViewStrategy.ShowView(tempsvp, new ShowViewSource(null, null));
        }

        /// <summary>
        /// Accept handler for the Excel formula dialog: writes the edited BDS text as a comment.
        /// The built-in view passes the whole selection to ZPUtilAllExcel.Comment_InsertPro with
        /// visibility false, while interop puts the comment on activeCell only. An empty BDS leaves
        /// the document unchanged.
        /// </summary>
        public static void OffExcelEditor_Insert_BDS_AcceptAction_Execute(Object sender, SimpleActionExecuteEventArgs e)
        {
            // The current object is cast directly to ZPPUBQSGSBDS.
            string bds = (((ZPPUBQSGSBDS)e.CurrentObject).BDS);
            if (string.IsNullOrEmpty(bds))
            {
                return;
            }
            if (QZZPExcel == EnumDocEditType.ZPExcel)
            {
                try
                {
                    curWorkbookView.GetLock();
                    ZPUtilAllExcel.Comment_InsertPro(curWorkbookView.RangeSelection, bds, false);
                }
                finally
                {
                    curWorkbookView.ReleaseLock();
                }
            }
            else if (MSOfficeBZ)
            {
                // An identical comment means nothing to do. A different one is cleared, so the
                // check below sees no comment and AddComment runs; for example an existing "@A(1)"
                // with new text "@A(2)" is cleared and "@A(2)" is added.
                if (activeCell.Comment != null)
                {
                    if (activeCell.Comment.Text(missing, missing, missing) == bds)
                    {
                        return;
                    }
                    activeCell.ClearComments();
                }
                if (activeCell.Comment == null)
                {
                    activeCell.AddComment(bds);
                }
            }
        }

        /// <summary>
        /// Opens the formula editor for the selected Excel cell. A new ZPPUBQSGSBDS is pre-filled
        /// from the comment on the selection's first cell; with no comment, QYYLRow gets the
        /// selection's row count, or 5 when no editor branch ran. The object is shown in a modal
        /// detail view whose accept action writes BDS back as a comment through
        /// OffExcelEditor_Insert_BDS_AcceptAction_Execute.
        /// </summary>
        public static void Insert_Excel_QSGSBD()
        {
            DevExpress.ExpressApp.IObjectSpace CurObjectSpace = ZpmainRemoteClient.ZPApplication.CreateObjectSpace();
            ZPPUBQSGSBDS ZPPUBQSGSBDS_VAR = (ZPPUBQSGSBDS)CurObjectSpace.CreateObject(typeof(ZPPUBQSGSBDS));
            string sbds = string.Empty;
            // Default row count, kept when neither the built-in nor the interop branch sets
            // another.
            int tmpImpRow = 5;
            if (QZZPExcel == EnumDocEditType.ZPExcel)
            {
                try
                {
                    curWorkbookView.GetLock();
                    string tmpSheetName = curWorkbookView.ActiveSheet.Name;
                    // The null check is inside the try, so this early return still releases the
                    // lock in finally.
                    if (curWorkbookView.RangeSelection == null)
                    {
                        ZPUtilsCore.ZPShowErrMessage("请先选择区域!");
                        return;
                    }
                    SpreadsheetGear.IRange RangeSelection = curWorkbookView.RangeSelection;
                    // Only the top-left cell's comment is read. Example: selecting A1:C4 with no
                    // comment on A1 gives tmpImpRow 4 and so QYYLRow 4.
                    SpreadsheetGear.IComment tmpIComment = RangeSelection[0, 0].Comment;
                    if (tmpIComment != null)
                    {
                        sbds = tmpIComment.ToString();
                    }
                    else
                    {
                        tmpImpRow = RangeSelection.RowCount;
                    }
                }
                finally
                {
                    curWorkbookView.ReleaseLock();
                }
            }
            else if (MSOfficeBZ)
            {
                if (activeRangeSelection == null)
                {
                    ZPUtilsCore.ZPShowErrMessage("请先选择区域!");
                    return;
                }

                // The interop Comment property is read on the selected range as a whole.
                if (activeRangeSelection.Comment != null)
                {
                    sbds = activeRangeSelection.Comment.Text(missing, missing, missing);
                }
                else
                {
                    tmpImpRow = activeRangeSelection.Rows.Count;
                }
            }

            // Formula text was found, so it is stored and parsed. Text without the "@数据源" marker
            // is split into a kind key and an argument string; text with it goes to the full
            // parser.
            if (!string.IsNullOrEmpty(sbds))
            {
                ZPPUBQSGSBDS_VAR.BDS = sbds;
                if (sbds.IndexOf("@数据源") < 0)
                {
                    string tmpBDSK;
                    string tmpBDSF;
                    // The helper is given "@" and "(" for the kind key and "(" and ")" for the
                    // argument text; a non-empty key is mapped to an EnumAudQSMBBDSLX by
                    // ZPUtilsAudCX.Get_AudQSMBBDSLX.
                    tmpBDSK = ZPUtilsCore.ZPGetMSStrFromTO(sbds, "@", "(");
                    tmpBDSF = ZPUtilsCore.ZPGetMSStrFromTO(sbds, "(", ")");
                    if (!string.IsNullOrEmpty(tmpBDSK))
                    {
                        EnumAudQSMBBDSLX AudQSMBBDSLX=ZPUtilsAudCX.Get_AudQSMBBDSLX(tmpBDSK);
                        ZPPUBQSGSBDS_VAR.AudQSMBBDSLX = AudQSMBBDSLX;
                    }
                    string tmpOtherCriteria = string.Empty;
                    // Fills tmpOtherCriteria by ref from the argument text using the "&FJTJ" and
                    // "#FJTJ" delimiters and stores it as OtherCriteria.
                    ZPUtils.ZPGetMSStrFromTOClear(tmpBDSF, "&FJTJ", "#FJTJ", ref tmpOtherCriteria);
                    ZPPUBQSGSBDS_VAR.OtherCriteria = tmpOtherCriteria;
                }
                else
                {
                    // Full parse with the third argument false. A null result leaves only BDS set;
                    // otherwise the kind becomes ZPPUBQSGSBDS_JX and the parsed template, account
                    // code, row count, record limit, filter, sort and summary settings are copied.
                    ZPPUBQSGSBDS_JX myZPPUBQSGSBDS_JX = ZPUtilsBDS_JXQS.ZPPUBQSGSBDS_JX_Pro(CurObjectSpace, sbds,false);
                    if (myZPPUBQSGSBDS_JX != null)
                    {
                        ZPPUBQSGSBDS_VAR.AudQSMBBDSLX = EnumAudQSMBBDSLX.ZPPUBQSGSBDS_JX;
                        ZPPUBQSGSBDS_VAR.ZPPUBQSGSMb = myZPPUBQSGSBDS_JX.ZPPUBQSGSMb;
                        ZPPUBQSGSBDS_VAR.KMCode = myZPPUBQSGSBDS_JX.SelKmdm;
                        ZPPUBQSGSBDS_VAR.QYYLRow = myZPPUBQSGSBDS_JX.QYYLRow;
                        ZPPUBQSGSBDS_VAR.MaxJLS = myZPPUBQSGSBDS_JX.MaxJLS;
                        ZPPUBQSGSBDS_VAR.AUDZLFXFXKZTJ = myZPPUBQSGSBDS_JX.AUDZLFXFXKZTJ;
                        ZPPUBQSGSBDS_VAR.AudGLFTJ = myZPPUBQSGSBDS_JX.AudGLFTJ;
                        ZPPUBQSGSBDS_VAR.AUDSortType = myZPPUBQSGSBDS_JX.AUDSortType;
                        ZPPUBQSGSBDS_VAR.AudZLFXTJKJ = myZPPUBQSGSBDS_JX.AudZLFXTJKJ;
                        ZPPUBQSGSBDS_VAR.AUDTZHZBBType = myZPPUBQSGSBDS_JX.AUDTZHZBBType;
                    }

                }

            }
            else
            {
                // QYYLRow is pre-set only when there was no formula text; a parsed formula
                // supplies its own value.
                ZPPUBQSGSBDS_VAR.QYYLRow = tmpImpRow;
            }
            DevExpress.ExpressApp.ShowViewParameters tmpShowViewParameters = new DevExpress.ExpressApp.ShowViewParameters();
            // The detail view is created in the same object space as the new object and switched
            // to edit mode before it is shown.
            tmpShowViewParameters.CreatedView = ZpmainRemoteClient.ZPApplication.CreateDetailView(CurObjectSpace, "ZPPUBQSGSBDS_DetailView", true, ZPPUBQSGSBDS_VAR);
            ((DevExpress.ExpressApp.DetailView)tmpShowViewParameters.CreatedView).ViewEditMode = DevExpress.ExpressApp.Editors.ViewEditMode.Edit;
            XafUtils.ZPPopupDVView(tmpShowViewParameters, EnumXAFWin.ExcelBarPopup);
            tmpShowViewParameters.TargetWindow = TargetWindow.NewModalWindow;
            DevExpress.ExpressApp.SystemModule.DialogController tmpDialogController = new DevExpress.ExpressApp.SystemModule.DialogController();
            ZPUtilsCore.SetDialogController(tmpDialogController);
            // The accept handler reads the edited object's BDS and writes it back into the sheet.
            tmpDialogController.AcceptAction.Execute += new SimpleActionExecuteEventHandler(OffExcelEditor_Insert_BDS_AcceptAction_Execute);
            tmpShowViewParameters.Controllers.Add(tmpDialogController);
            ZpmainRemoteClient.ZPApplication.ShowViewStrategy.ShowView(tmpShowViewParameters, new ShowViewSource(null, null));
        }

        public static void OffWordEditor_Insert_BDS_AcceptAction_Execute(Object sender, SimpleActionExecuteEventArgs e)
        {
            ZPPUBQSGSBDS curZPPUBQSGSBDS = ((ZPPUBQSGSBDS)e.CurrentObject);
            string bds = curZPPUBQSGSBDS.BDS;
            if (string.IsNullOrEmpty(bds))
            {
                return;
            }
            if (bds.IndexOf("@数据源") > 0)
            {
                // result starts true, so when neither editor branch applies the table check
                // passes.
                bool result = true;
                if (QZZPExcel == EnumDocEditType.ZPWord)
                {
                    /*如果该文档是Word*/
                    DocumentPosition docPos = curDocument.Selection.Start;
                    /*获取鼠标所在的Cell位置*/
                    TableCell tableCell = curDocument.Tables.GetTableCell(docPos);
                    DevExpress.XtraRichEdit.API.Native.Table table = tableCell != null ? tableCell.Table : null;
                    if (table == null)
                    {
                        result = false;
                    }
                }
                else if (MSOfficeBZ)
                {
                    result = wordSelection.Tables.Count > 0;
                }
                if (!result)
                {
                    ZPUtilsCore.ZPShowErrMessage("数据源区域填充公式必须包含在表格中");
                    return;
                }
            }
            Insert_Word_QSGS(curZPPUBQSGSBDS.BieMin, bds);
            
        }

        public static void Insert_Word_QSGS(string BieMin, string sbds)
        {
            if (string.IsNullOrEmpty(BieMin))
            {
                BieMin = "公式";
            }
            sbds = string.Format("{0} \\{1}", BieMin, sbds);
            if (QZZPExcel == EnumDocEditType.ZPWord)
            {
                /*如果该文档是Word*/
                curDocument.Fields.Create(curDocument.CaretPosition, string.Format(" MERGEFIELD {0} ", sbds));
            }
            else if (QZZPExcel == EnumDocEditType.ZPExcel2007)
            {
                object tmpObject1 = sbds;
                object tmpObject2 = Word.WdFieldType.wdFieldMergeField;
                object tmpObject3 = false;
                // Fields.Add takes its optional arguments by ref, hence the object locals; the
                // final false is the PreserveFormatting argument.
                wdDocument.Fields.Add(wordSelection.Range, ref tmpObject2, ref tmpObject1, ref tmpObject3);
            }
        }
        /// <summary>
        /// Opens the formula editor for Word. A new ZPPUBQSGSBDS with DocType Word is pre-filled
        /// from the merge field in the current selection and parsed like the Excel version, but
        /// fewer parsed settings are copied. It is shown in a modal detail view whose accept action
        /// is OffWordEditor_Insert_BDS_AcceptAction_Execute.
        /// </summary>
        public static void Insert_Word_QSGSBD()
        {
            DevExpress.ExpressApp.IObjectSpace CurObjectSpace = ZpmainRemoteClient.ZPApplication.CreateObjectSpace();
            ZPPUBQSGSBDS ZPPUBQSGSBDS_VAR = (ZPPUBQSGSBDS)CurObjectSpace.CreateObject(typeof(ZPPUBQSGSBDS));
            ZPPUBQSGSBDS_VAR.DocType=EnumDocType.Word;
            string sbds = string.Empty;

            if (QZZPExcel == EnumDocEditType.ZPWord)
            {
                sbds = ZPUtilsZPWord.Get_Select_BDS(curDocument, curDocument.Selection);
            }
            else if (MSOfficeBZ)
            {
                // Every field of the selection is checked without stopping, so with several merge
                // fields selected the last one's text is used. The formula is the text between the
                // first backslash and "\*" in the field code.
                foreach (Word.Field myMergeField in wordSelection.Fields)
                {
                    string curText = myMergeField.Code.Text;
                    // The leading space matches field codes such as " MERGEFIELD Total \@A(1) "
                    // created by Insert_Word_QSGS.
                    if (curText.StartsWith(" MERGEFIELD"))
                    {
                        sbds = ZPUtilsCore.ZPGetMSStrFromTO(curText, @"\", @"\*");
                    }
                } 
            }

            if (!string.IsNullOrEmpty(sbds))
            {
                ZPPUBQSGSBDS_VAR.BDS = sbds;
                // Without the "@数据源" marker only the kind key is mapped; unlike the Excel version,
                // no OtherCriteria is extracted.
                if (sbds.IndexOf("@数据源") < 0)
                {
                    string tmpBDSK;
                    string tmpBDSF;
                    tmpBDSK = ZPUtilsCore.ZPGetMSStrFromTO(sbds, "@", "(");
                    tmpBDSF = ZPUtilsCore.ZPGetMSStrFromTO(sbds, "(", ")");
                    if (!string.IsNullOrEmpty(tmpBDSK))
                    {
                        EnumAudQSMBBDSLX AudQSMBBDSLX = ZPUtilsAudCX.Get_AudQSMBBDSLX(tmpBDSK);
                        ZPPUBQSGSBDS_VAR.AudQSMBBDSLX = AudQSMBBDSLX;
                    }
                }
                else
                {
                    // With the marker present, the full parse supplies the template, account code,
                    // row count and record limit.
                    ZPPUBQSGSBDS_JX myZPPUBQSGSBDS_JX = ZPUtilsBDS_JXQS.ZPPUBQSGSBDS_JX_Pro(CurObjectSpace, sbds, false);
                    if (myZPPUBQSGSBDS_JX != null)
                    {
                        ZPPUBQSGSBDS_VAR.AudQSMBBDSLX = EnumAudQSMBBDSLX.ZPPUBQSGSBDS_JX;
                        ZPPUBQSGSBDS_VAR.ZPPUBQSGSMb = myZPPUBQSGSBDS_JX.ZPPUBQSGSMb;
                        ZPPUBQSGSBDS_VAR.KMCode = myZPPUBQSGSBDS_JX.SelKmdm;
                        ZPPUBQSGSBDS_VAR.QYYLRow = myZPPUBQSGSBDS_JX.QYYLRow;
                        ZPPUBQSGSBDS_VAR.MaxJLS = myZPPUBQSGSBDS_JX.MaxJLS;
                    }
                }
            }
            DevExpress.ExpressApp.ShowViewParameters tmpShowViewParameters = new DevExpress.ExpressApp.ShowViewParameters();
            tmpShowViewParameters.CreatedView = ZpmainRemoteClient.ZPApplication.CreateDetailView(CurObjectSpace, "ZPPUBQSGSBDS_DetailView", true, ZPPUBQSGSBDS_VAR);
            ((DevExpress.ExpressApp.DetailView)tmpShowViewParameters.CreatedView).ViewEditMode = DevExpress.ExpressApp.Editors.ViewEditMode.Edit;
            XafUtils.ZPPopupDVView(tmpShowViewParameters, EnumXAFWin.ExcelBarPopup);
            tmpShowViewParameters.TargetWindow = TargetWindow.NewModalWindow;
            DevExpress.ExpressApp.SystemModule.DialogController tmpDialogController = new DevExpress.ExpressApp.SystemModule.DialogController();
            ZPUtilsCore.SetDialogController(tmpDialogController);
            tmpDialogController.AcceptAction.Execute += new SimpleActionExecuteEventHandler(OffWordEditor_Insert_BDS_AcceptAction_Execute);
            tmpShowViewParameters.Controllers.Add(tmpDialogController);
            ZpmainRemoteClient.ZPApplication.ShowViewStrategy.ShowView(tmpShowViewParameters, new ShowViewSource(null, null));
        }
       

        /// <summary>
        /// Removes every comment in the current selection, in the built-in view or through interop;
        /// with no selection a message is shown instead.
        /// </summary>
        public static void Clear_Comment()
        {
            if (QZZPExcel == EnumDocEditType.ZPExcel)
            {
                try
                {
                    curWorkbookView.GetLock();
                    if (curWorkbookView.RangeSelection == null)
                    {
                        ZPUtilsCore.ZPShowErrMessage("请先选择区域!");
                        return;
                    }

                    curWorkbookView.RangeSelection.ClearComments();
                }
                finally
                {
                    curWorkbookView.ReleaseLock();
                }
            }
            else if (MSOfficeBZ)
            {
                if (activeRangeSelection == null)
                {
                    ZPUtilsCore.ZPShowErrMessage("请先选择区域!");
                    return;
                }
                activeRangeSelection.ClearComments();

            }
        }
        /// <summary>
        /// Sets Visible on each comment of the active sheet to ShowBZ. The built-in view walks
        /// every cell of the used range returned by ZPUtilAllExcel.Get_UsedRange; interop walks the
        /// sheet's Comments collection directly.
        /// </summary>
        public static void Comment_ShowHidePro(bool ShowBZ)
        {
            if (QZZPExcel == EnumDocEditType.ZPExcel)
            {
                try
                {
                    curWorkbookView.GetLock();
                    SpreadsheetGear.IRange RangeSelection = curWorkbookView.RangeSelection;
                    SpreadsheetGear.IRange tmpUsedRange = ZPUtilAllExcel.Get_UsedRange(curWorkbookView.ActiveWorksheet);
                    foreach (SpreadsheetGear.IRange TMP_Range in tmpUsedRange)
                    {
                        if (TMP_Range.Comment!=null)
                        {
                            TMP_Range.Comment.Visible = ShowBZ;
                        }
                    }
                }
                finally
                {
                    curWorkbookView.ReleaseLock();
                }
            }
            else if (MSOfficeBZ)
            {
                foreach (Excel.Comment myComment in activeWorksheet.Comments)
                {
                    myComment.Visible = ShowBZ;
                    debugstr = (myComment.Parent as Excel.Range).get_Address(missing, missing, Excel.XlReferenceStyle.xlA1, missing, missing);
                }
            }
        }
        /// <summary>
        /// Same as Comment_ShowHidePro but for every worksheet of the workbook. The built-in loop
        /// indexes each sheet's UsedRange column by column with zero-based offsets; the interop
        /// loop uses Excel's one-based Sheets index.
        /// </summary>
        public static void Comment_ShowHideProALL(bool ShowBZ)
        {
            if (QZZPExcel == EnumDocEditType.ZPExcel)
            {
                try
                {
                    curWorkbookView.GetLock();
                    foreach (IWorksheet tmpIWorksheet in curWorkbookView.ActiveWorkbook.Worksheets)
                    {
                        IRange tmpUsedRange = tmpIWorksheet.UsedRange;
                        for (int myInt_col = 0; myInt_col < tmpUsedRange.ColumnCount; myInt_col++)
                        {
                            for (int myInt_Row = 0; myInt_Row < tmpUsedRange.RowCount; myInt_Row++)
                            {
                                IRange TMP_Range = tmpUsedRange[myInt_Row, myInt_col];
                                if (TMP_Range.Comment != null)
                                {
                                    TMP_Range.Comment.Visible = ShowBZ;
                                }
                            }
                        }
                    }
                }
                finally
                {
                    curWorkbookView.ReleaseLock();
                }
            }
            else if (MSOfficeBZ)
            {
                for (int i = 1; i <= activeWorkbook.Sheets.Count; i++)
                {
                    foreach (Excel.Comment myComment in ((Excel.Worksheet)activeWorkbook.Sheets[i]).Comments)
                    {
                        myComment.Visible = ShowBZ;
                        debugstr = (myComment.Parent as Excel.Range).get_Address(missing, missing, Excel.XlReferenceStyle.xlA1, missing, missing);
                    }
                }
            }

        }
        /// <summary>
        /// Shows the sheet records of the current Excel document. Run_OffSaveSheetAndAlias is
        /// called first with gzdgBZ false, which writes back only in the ExcelBar4 and ExcelBar15
        /// to 17 paths. ExcelBar4 then lists the template item's ZPPUBGZDGTPLItemSheet rows and
        /// ExcelBar8 the paper's ZPPUBAUDGZDGSheet rows. A missing record, or any other mode, shows
        /// nothing.
        /// </summary>
        public static void DisSheet(string srcOid)
        {
            if (DocType == EnumDocType.Excel)
            {
                Run_OffSaveSheetAndAlias(srcOid, false);
                DevExpress.ExpressApp.IObjectSpace CurObjectSpace;
                CurObjectSpace = ZpmainRemoteClient.ZPApplication.CreateObjectSpace();
                if (ZPUtils.ExcelBarMode == EnumExcelBarMode.ExcelBar4)
                {
                    string sCriteria = string.Format("Oid='{0}'",srcOid);
                    ZPPUBGZDGTPLItem myZPPUBGZDGTPLItem = CurObjectSpace.FindObject<ZPPUBGZDGTPLItem>(DevExpress.Data.Filtering.CriteriaOperator.Parse(sCriteria));
                    if (myZPPUBGZDGTPLItem == null)
                    {
                        return;
                    }
                    sCriteria = string.Format("[ZPPUBGZDGTPLItem]='{0}'", myZPPUBGZDGTPLItem.Oid);
                    // The list is filtered on the sheet records' reference to the parent's Oid.
                    XafUtils.ShowListObject(CurObjectSpace, typeof(ZPPUBGZDGTPLItemSheet), "ZPPUBGZDGTPLItemSheet_ListView", sCriteria, true, false);
                }
                else if (ZPUtils.ExcelBarMode == EnumExcelBarMode.ExcelBar8)
                {
                    string sCriteria = string.Format("Oid='{0}'", srcOid);
                    ZPPUBAUDGZDG myZPPUBAUDGZDG = CurObjectSpace.FindObject<ZPPUBAUDGZDG>(DevExpress.Data.Filtering.CriteriaOperator.Parse(sCriteria));
                    if (myZPPUBAUDGZDG == null)
                    {
                        return;
                    }
                    sCriteria = string.Format("[ZPPUBAUDGZDG]='{0}'", myZPPUBAUDGZDG.Oid);
                    XafUtils.ShowListObject(CurObjectSpace, typeof(ZPPUBAUDGZDGSheet), "ZPPUBAUDGZDGSheet_ListView", sCriteria, true, false);
                }
            }
        }

        /// <summary>
        /// Returns the Code of the first sheet record whose SheetName equals SheetName by exact,
        /// case-sensitive comparison, or an empty string when none matches; a matching record with
        /// an empty Code also gives an empty result.
        /// </summary>
        public static string Get_DGSheet_XYH(ZPPUBAUDGZDG curZPPUBAUDGZDG, string SheetName)
        {
            foreach (ZPPUBAUDGZDGSheet myZPPUBAUDGZDGSheet in curZPPUBAUDGZDG.ZPPUBAUDGZDGSheets)
            {
                if (myZPPUBAUDGZDGSheet.SheetName.Equals(SheetName))
                {
                    return myZPPUBAUDGZDGSheet.Code;
                }
            }
            return string.Empty;
        }
        /// <summary>
        /// Creates a new ZPPUBAUDGZDGFHYJ for the paper with Oid srcOid and opens it for editing.
        /// efun "1" targets the whole paper, "2" the active sheet, and any other value the active
        /// sheet plus the selected address. When a sheet name is known, Code comes from the
        /// matching sheet record. Nothing is committed here; the object is shown in its own object
        /// space.
        /// </summary>
        public static void FB_DG_FHYJ(string efun, string srcOid)
        {
            DevExpress.ExpressApp.IObjectSpace CurObjectSpace = ZpmainRemoteClient.ZPApplication.CreateObjectSpace();
            string sCriteria = string.Format("Oid='{0}'", srcOid);
            ZPPUBAUDGZDG ZPPUBAUDGZDG_Ref = CurObjectSpace.FindObject<ZPPUBAUDGZDG>(DevExpress.Data.Filtering.CriteriaOperator.Parse(sCriteria));
            // A paper that no longer exists shows a message and nothing is created.
            if (ZPPUBAUDGZDG_Ref == null)
            {
                ZPUtilsCore.ZPShowErrMessage("当前工作底稿已被删除");
                return;
            }

            ZPPUBAUDGZDGFHYJ curZPPUBAUDGZDGFHYJ = CurObjectSpace.CreateObject<ZPPUBAUDGZDGFHYJ>();
            curZPPUBAUDGZDGFHYJ.ZPPUBAUDGZDG = ZPPUBAUDGZDG_Ref;
            try
            {
                // The lock is taken only for the built-in view, and the finally releases it under
                // the same test, so the pair stays balanced.
                if (QZZPExcel == EnumDocEditType.ZPExcel)
                {
                    curWorkbookView.GetLock();
                }
                if (efun == "1")
                {
                    curZPPUBAUDGZDGFHYJ.FHYJType = EnumAudFHYJType.GZZY;
                }
                else if (efun == "2")
                {
                    curZPPUBAUDGZDGFHYJ.FHYJType = EnumAudFHYJType.GZZY_Sheet;
                    if (QZZPExcel == EnumDocEditType.ZPExcel)
                    {
                        curZPPUBAUDGZDGFHYJ.SheetName = curWorkbookView.ActiveWorksheet.Name;
                    }
                    else if (MSOfficeBZ)
                    {
                        curZPPUBAUDGZDGFHYJ.SheetName = activeWorksheet.Name;
                    }
                }
                else
                {
                    curZPPUBAUDGZDGFHYJ.FHYJType = EnumAudFHYJType.GZZY_SheetRange;
                    if (QZZPExcel == EnumDocEditType.ZPExcel)
                    {
                        curZPPUBAUDGZDGFHYJ.SheetName = curWorkbookView.ActiveWorksheet.Name;
                        // The built-in address comes from SpreadsheetGear's Address; interop uses
                        // get_Address in A1 style with its default absolute row and column.
                        curZPPUBAUDGZDGFHYJ.SheetRange = curWorkbookView.RangeSelection.Address;
                    }
                    else if (MSOfficeBZ)
                    {
                        curZPPUBAUDGZDGFHYJ.SheetName = activeWorksheet.Name;
                        curZPPUBAUDGZDGFHYJ.SheetRange = activeRangeSelection.get_Address(missing, missing, Excel.XlReferenceStyle.xlA1, missing, missing);
                    }
                }
                // Example: sheet "Cash" whose record has Code "A-1" gives Code "A-1"; efun "1"
                // leaves SheetName empty, so no Code is looked up.
                if (!string.IsNullOrEmpty(curZPPUBAUDGZDGFHYJ.SheetName))
                {
                    curZPPUBAUDGZDGFHYJ.Code = Get_DGSheet_XYH(ZPPUBAUDGZDG_Ref, curZPPUBAUDGZDGFHYJ.SheetName);
                }
            }
            finally
            {
                if (QZZPExcel == EnumDocEditType.ZPExcel)
                {
                    curWorkbookView.ReleaseLock();
                }
            }
            XafUtils.ShowObject(CurObjectSpace, curZPPUBAUDGZDGFHYJ, EnumXAFWin.ExcelBarEdit);
        }
        /// <summary>
        /// efun "4" opens the paper itself in the ZPPUBAUDGZDG_DetailView_FH view and reports a
        /// deleted paper. Any other value lists every ZPPUBAUDGZDGFHYJ of the current project and
        /// account book from GVar.SVar, without using the paper found.
        /// </summary>
        public static void FHYJ_ViewDG(string efun, string srcOid)
        {
            DevExpress.ExpressApp.IObjectSpace CurObjectSpace;
            CurObjectSpace = ZpmainRemoteClient.ZPApplication.CreateObjectSpace();
            string sCriteria = string.Format("Oid='{0}'", srcOid);
            ZPPUBAUDGZDG ZPPUBAUDGZDG_Ref = CurObjectSpace.FindObject<ZPPUBAUDGZDG>(DevExpress.Data.Filtering.CriteriaOperator.Parse(sCriteria));
            if (efun == "4")
            {
                if (ZPPUBAUDGZDG_Ref == null)
                {
                    ZPUtilsCore.ZPShowErrMessage("当前工作底稿已被删除");
                    return;
                }
                XafUtils.ShowObject(CurObjectSpace, ZPPUBAUDGZDG_Ref, "ZPPUBAUDGZDG_DetailView_FH", EnumXAFWin.ExcelBarEdit);
            }
            else
            {
                sCriteria = string.Format("[ZPPUBAUDGZDG.ZPPUBDBCWCX]='{0}' && [ZPPUBAUDGZDG.ZPAUDAccountBookOid]='{1}'", GVar.SVar.CurrentZPPUBDBCWCXOid, GVar.SVar.CurrentZPAUDAccountBookOid);
                XafUtils.ShowListObject(CurObjectSpace, typeof(ZPPUBAUDGZDGFHYJ), "ZPPUBAUDGZDGFHYJ_ListView", sCriteria, true, false);
            }
        }

        /// <summary>
        /// Either way of choosing a paper sheet ends in Insert_JCXYH_SomeMethod.
        /// </summary>
        private static void Insert_JCXYH_listView_ProcessSelectedItem(object sender, EventArgs e)
        {
            DevExpress.ExpressApp.ListView tmpListView = (DevExpress.ExpressApp.ListView)sender;
            Insert_JCXYH_SomeMethod(ZPUtilsCore.eCurrentObj(tmpListView.CurrentObject));
        }
        /// <summary>
        /// Accept variant; the current object is unwrapped by eCurrentObj first.
        /// </summary>
        public static void Insert_JCXYH_AcceptAction_Execute(Object sender, SimpleActionExecuteEventArgs e)
        {
            Insert_JCXYH_SomeMethod(ZPUtilsCore.eCurrentObj(e.CurrentObject));
        }
        /// <summary>
        /// Inserts the chosen paper sheet's Code, or its DGXYH when Code is null or empty, through
        /// Insert_All_Pro; a null choice does nothing.
        /// </summary>
        public static void Insert_JCXYH_SomeMethod(object obj)
        {
            if (obj == null)
            {
                return;
            }
            string tmpXYH;
            ZPPUBAUDGZDGSheet curZPPUBAUDGZDGSheet = (ZPPUBAUDGZDGSheet)obj;
            tmpXYH = curZPPUBAUDGZDGSheet.Code;
            if (string.IsNullOrEmpty(tmpXYH))
            {
                tmpXYH = curZPPUBAUDGZDGSheet.DGXYH;
            }
            Insert_All_Pro(tmpXYH);
        }

        /// <summary>
        /// Either way of choosing a template sheet ends in Insert_DGMBXYH_Pro.
        /// </summary>
        private static void Insert_DGMBXYH_listView_ProcessSelectedItem(object sender, EventArgs e)
        {
            DevExpress.ExpressApp.ListView tmpListView = (DevExpress.ExpressApp.ListView)sender;
            Insert_DGMBXYH_Pro(ZPUtilsCore.eCurrentObj(tmpListView.CurrentObject));
        }
        public static void Insert_DGMBXYH_AcceptAction_Execute(Object sender, SimpleActionExecuteEventArgs e)
        {
            Insert_DGMBXYH_Pro(ZPUtilsCore.eCurrentObj(e.CurrentObject));
        }
        /// <summary>
        /// Inserts the chosen template sheet's Code, or DGXYH when Code is empty, at the current
        /// position; for Word documents the sheet name is appended after a space. Example: empty
        /// Code, DGXYH "B2", SheetName "Cash" and DocType Word give "B2 Cash". Interop Excel writes
        /// to activeCell and interop Word replaces the selection text.
        /// </summary>
        private static void Insert_DGMBXYH_Pro(object obj)
        {
            if (obj == null)
            {
                return;
            }
            string tmpXYH;

            ZPPUBGZDGTPLItemSheet curZPPUBGZDGTPLItemSheet = (ZPPUBGZDGTPLItemSheet)obj;
            tmpXYH = curZPPUBGZDGTPLItemSheet.Code;
            if (string.IsNullOrEmpty(tmpXYH))
            {
                tmpXYH = curZPPUBGZDGTPLItemSheet.DGXYH;
            }
            if (DocType == EnumDocType.Word)
            {
                tmpXYH = tmpXYH + " " + curZPPUBGZDGTPLItemSheet.SheetName;
            }
            if (QZZPExcel == EnumDocEditType.ZPExcel)
            {
                ZPExcel_InSertCellValue(tmpXYH); 
            }
            else if (QZZPExcel == EnumDocEditType.ZPWord)
            {
                ZPWord_InSertCellValue(tmpXYH);
            }
            else if (DocType == EnumDocType.Excel)
            {
                if (MSOfficeBZ)
                {
                    Off_InSertCellValue(activeCell, tmpXYH);
                } 
            }
            else
            {
                if (MSOfficeBZ)
                {
                    wordSelection.Text = tmpXYH;
                }
            }
        }
        /// <summary>
        /// Opens a multi-select picker of sheets whose index code can be inserted. ExcelBar8 lists
        /// paper sheets of the current project and account book. Other modes list template sheets
        /// whose item has AutoMake set, or that belong to the template master of the current
        /// account book's group. The picked item goes to Insert_JCXYH_SomeMethod or
        /// Insert_DGMBXYH_Pro to match.
        /// </summary>
        public static void Insert_JCSY()
        {
            DevExpress.ExpressApp.IObjectSpace tmpIObjectSpace;
            DevExpress.ExpressApp.CollectionSourceBase tmpM_CollectionSource;
            string tmpCriteria=string.Empty;
            string tmplvCategory=string.Empty;
            if (ZPUtils.ExcelBarMode == EnumExcelBarMode.ExcelBar8)
            {
                tmpCriteria = string.Format("[ZPPUBAUDGZDG.ZPPUBDBCWCX]='{0}' && [ZPPUBAUDGZDG.ZPAUDAccountBookOid]='{1}'", GVar.SVar.CurrentZPPUBDBCWCXOid, GVar.SVar.CurrentZPAUDAccountBookOid);
                tmpM_CollectionSource = new DevExpress.ExpressApp.CollectionSource(ZpmainRemoteClient.ZPApplication.CreateObjectSpace(), typeof(ZPPUBAUDGZDGSheet));
                tmplvCategory = "ZPPUBAUDGZDGSheet_ListView_MulSel";
            }
            else
            {
                tmpCriteria = "ZPPUBGZDGTPLItem.AutoMake=True";
                tmpIObjectSpace = ZpmainRemoteClient.ZPApplication.CreateObjectSpace();
                ZPAUDAccountBook tmpLCC_CurAccountBook = AuditUtils.Get_CurTmpZPAUDAccountBook(((XPObjectSpace)tmpIObjectSpace).Session);
                // The OR clause is appended only when the account book, its group and the group's
                // master all exist; it compares the sheet's item master with that master's Oid.
                if (tmpLCC_CurAccountBook != null && AuditUtils.Get_ZPPUBMBGroup(tmpLCC_CurAccountBook) != null && AuditUtils.Get_ZPPUBMBGroup(tmpLCC_CurAccountBook).ZPPUBGZDGTPLMaster != null)
                {
                    tmpCriteria = tmpCriteria + string.Format(" || [ZPPUBGZDGTPLItem.ZPPUBGZDGTPLMaster]='{0}'", AuditUtils.Get_ZPPUBMBGroup(tmpLCC_CurAccountBook).ZPPUBGZDGTPLMaster.Oid);
                }
                tmpM_CollectionSource = new DevExpress.ExpressApp.CollectionSource(tmpIObjectSpace, typeof(ZPPUBGZDGTPLItemSheet));
                tmplvCategory = "ZPPUBGZDGTPLItemSheet_ListView_MulSel";
            }
            DevExpress.ExpressApp.ListView tmpListView = ZpmainRemoteClient.ZPApplication.CreateListView(tmplvCategory, tmpM_CollectionSource, true);
            XafUtils.ListView_Set_NoCriteria(tmpListView, tmpCriteria);
            DevExpress.ExpressApp.ShowViewParameters tempsvp = new ShowViewParameters();
            tempsvp.CreatedView = tmpListView;
            tempsvp.TargetWindow = TargetWindow.NewModalWindow;
            DevExpress.ExpressApp.SystemModule.DialogController dc = new DevExpress.ExpressApp.SystemModule.DialogController();
            ZPUtilsCore.SetDialogController(dc);
            // The handler pair must match the list's object type, paper sheets in ExcelBar8 and
            // template sheets otherwise, because each handler casts to its own type.
            if (ZPUtils.ExcelBarMode == EnumExcelBarMode.ExcelBar8)
            {
                tmpListView.ProcessSelectedItem += new EventHandler(Insert_JCXYH_listView_ProcessSelectedItem);
                dc.AcceptAction.Execute += new SimpleActionExecuteEventHandler(Insert_JCXYH_AcceptAction_Execute);
            }
            else
            {
                tmpListView.ProcessSelectedItem += new EventHandler(Insert_DGMBXYH_listView_ProcessSelectedItem);
                dc.AcceptAction.Execute += new SimpleActionExecuteEventHandler(Insert_DGMBXYH_AcceptAction_Execute);
            }
            tempsvp.Controllers.Add(dc);
            ZpmainRemoteClient.ZPApplication.ShowViewStrategy.ShowView(tempsvp, new ShowViewSource(null, null));
        }
        /// <summary>
        /// Returns the account code (SelKmdm) of the first comment on the active sheet that
        /// ZPUtilsBDS_JXQS.CWKM_SJY resolves with a non-empty code, or an empty string. The
        /// built-in scan goes column by column, top to bottom, so in A1:B2 the order is A1, A2, B1,
        /// B2. Interop follows the order of the Comments collection.
        /// </summary>
        public static string Get_Workbook_KM()
        {
            DevExpress.ExpressApp.IObjectSpace CurObjectSpace = ZpmainRemoteClient.ZPApplication.CreateObjectSpace();
            ZPPUBQSGSBDS_JX myZPPUBQSGSBDS_JX = null;
            string selKM = string.Empty;
            if (QZZPExcel == EnumDocEditType.ZPExcel)
            {
                try
                {
                    curWorkbookView.GetLock();
                    SpreadsheetGear.IRange tmpUsedRange = curWorkbookView.ActiveWorksheet.UsedRange;
                    for (int col = 0; col < tmpUsedRange.ColumnCount; col++)
                    {
                        for (int Row = 0; Row < tmpUsedRange.RowCount; Row++)
                        {
                            IRange TMP_Range = tmpUsedRange[Row, col];
                            if (TMP_Range.Comment != null)
                            {
                                string tmpCommentText = TMP_Range.Comment.ToString();
                                if (!string.IsNullOrEmpty(tmpCommentText))
                                {
                                    myZPPUBQSGSBDS_JX = ZPUtilsBDS_JXQS.CWKM_SJY(CurObjectSpace, tmpCommentText);
                                    if (myZPPUBQSGSBDS_JX != null && !string.IsNullOrEmpty(myZPPUBQSGSBDS_JX.SelKmdm))
                                    {
                                        selKM = myZPPUBQSGSBDS_JX.SelKmdm;
                                        // This break leaves the row loop; the check below then
                                        // leaves the column loop.
                                        break;
                                    }
                                }
                            }
                        }
                        if(!string.IsNullOrEmpty(selKM))
                        {
                            break;
                        }
                    }
                }
                finally
                {
                    curWorkbookView.ReleaseLock();
                }
            }
            else if (MSOfficeBZ)
            {
                foreach (Excel.Comment myComment in activeWorksheet.Comments)
                {
                    string tmpCommentText = myComment.Text(missing, missing, missing);
                    if (!string.IsNullOrEmpty(tmpCommentText))
                    {
                        myZPPUBQSGSBDS_JX = ZPUtilsBDS_JXQS.CWKM_SJY(CurObjectSpace, tmpCommentText);
                        if (myZPPUBQSGSBDS_JX != null && !string.IsNullOrEmpty(myZPPUBQSGSBDS_JX.SelKmdm))
                        {
                            selKM = myZPPUBQSGSBDS_JX.SelKmdm;
                            break;
                        }
                    }
                }
            }
            return selKM;
        }
        /// <summary>
        /// Returns the text under the cursor. That is the first selected cell in the built-in view,
        /// the selected text in the built-in Word document, activeCell's displayed text in interop
        /// Excel, or the interop Word selection text. A non-empty result is passed through
        /// ZPUtils.ZPGetFromToChar with a space character.
        /// </summary>
        public static string Get_Active_Text()
        {
            string impSBDS = string.Empty;

            if (QZZPExcel == EnumDocEditType.ZPExcel)
            {
                try
                {
                    curWorkbookView.GetLock();
                    impSBDS = ZPUtilAllExcel.Get_Range_String(curWorkbookView.RangeSelection, 0, 0);
                }
                finally
                {
                    curWorkbookView.ReleaseLock();
                }
            }
            else if (QZZPExcel == EnumDocEditType.ZPWord)
            {
                impSBDS = curDocument.GetText(curDocument.Selection);
            }
            else if (DocType == EnumDocType.Excel)
            {
                if (MSOfficeBZ)
                {
                    impSBDS = ZPUtilsCore.ZPObjToString(activeCell.Text);
                }
               
            }
            else if (MSOfficeBZ)
            {
                impSBDS = wordSelection.Text;      
            }
            
            if (!string.IsNullOrEmpty(impSBDS))
            {
                impSBDS = ZPUtils.ZPGetFromToChar(impSBDS, Convert.ToChar(' '));
            }
            return impSBDS;
        }
        /// <summary>
        /// Uses the active text as a code. ExcelBar8 calls MakeGZDGCode in the ZPUtilsaudFun module
        /// by name with the current account end year and month; other modes call
        /// ZPUtilsAudGZDG.DisZPPUBGZDGTPLItemCode. Empty text does nothing.
        /// </summary>
        public static void LCDG()
        {
            string curCode=Get_Active_Text();
            if (string.IsNullOrEmpty(curCode))
            {
                return;
            }
            if (ZPUtils.ExcelBarMode == EnumExcelBarMode.ExcelBar8)
            {
                ZPUtilsFun.ZP_GetObjectM(EnumDll.ZPUtilsaudFun, "MakeGZDGCode",curCode,
                    EnumAudDGJZRQ.YearMonthDay, GVar.SVar.ZPAUDAccountEndYear, GVar.SVar.ZPAUDAccountEndMonth,
                    EnumXAFWin.ExcelBarEdit, true, false, false);
            }
            else
            {
                ZPUtilsAudGZDG.DisZPPUBGZDGTPLItemCode(curCode);
            }

        }
        /// <summary>
        /// Checks the formula behind the current cell or merge field. The text comes from the
        /// top-left cell's comment, the built-in Word selection, the interop activeCell comment or
        /// the interop Word merge field. Text without "@" is ignored. Otherwise
        /// ZPUtilsBDS.HZGL_CHJJ_SetPro runs with OffExcelEditor, then
        /// ZPUtilsOffpub.ZPPUBQSGSBDS_JYPro validates the text and any message it returns is shown.
        /// </summary>
        public static void BDSCalcTool_SJLY()
        {
            string sbds = string.Empty;
            if (QZZPExcel == EnumDocEditType.ZPExcel)
            {
                try
                {
                    curWorkbookView.GetLock();
                    SpreadsheetGear.IRange tmpir = curWorkbookView.RangeSelection;
                    if (tmpir == null)
                    {
                        return;
                    }
                    tmpir = tmpir[0, 0];
                    SpreadsheetGear.IComment tmpIComment = tmpir.Comment;
                    // In the built-in view the missing-formula message appears only for a comment
                    // whose text is empty; a cell with no comment ends the method without a
                    // message.
                    if (tmpIComment != null)
                    {
                        sbds = tmpIComment.ToString();
                        if (string.IsNullOrEmpty(sbds))
                        {
                            ZPUtilsCore.ShowSuccMsg("地址：" + tmpir.Address + ",还没有设置取数公式");
                        }
                    }
                }
                finally
                {
                    curWorkbookView.ReleaseLock();
                }
            }
            else if (QZZPExcel == EnumDocEditType.ZPWord)
            {
                sbds = ZPUtilsZPWord.Get_Select_BDS(curDocument, curDocument.Selection);
            }
            else if (MSOfficeBZ)
            {
                if(DocType == EnumDocType.Excel)
                {
                    if (activeCell.Comment != null)
                    {
                        sbds = activeCell.Comment.Text(missing, missing, missing);
                    }
                    else
                    {
                        ZPUtilsCore.ShowSuccMsg("地址：" + activeCell.get_Address(missing, missing, Excel.XlReferenceStyle.xlA1, missing, missing) + ",还没有设置取数公式");
                    }
               }
                else if (DocType == EnumDocType.Word)
                {
                    sbds = Get_Word_Selection_BDS();
                    if (string.IsNullOrEmpty(sbds))
                    {
                        ZPUtilsCore.ShowSuccMsg("Word当前选择区域,还没有设置取数公式,请拖动鼠标选择完整公式（域代码）");
                    }
                }
            }


            if (string.IsNullOrEmpty(sbds))
            {
                return;
            }
            if (sbds.IndexOf("@") < 0)
            {
                return;
            }
            // HZGL_CHJJ_SetPro runs before validation, and its outcome is not checked here.
            ZPUtilsBDS.HZGL_CHJJ_SetPro(null, sbds, EnumExcelMakeModel.OffExcelEditor);
            string Err_str = ZPUtilsOffpub.ZPPUBQSGSBDS_JYPro(sbds);
            if (string.IsNullOrEmpty(Err_str))
            {
                return;
            }
            ZPUtilsCore.ShowSuccMsg(Err_str);
        }

        private static void Insert_HZTDCSDW_listView_ProcessSelectedItem(object sender, EventArgs e)
        {
            DevExpress.ExpressApp.ListView tmpListView = (DevExpress.ExpressApp.ListView)sender;
            ZPLiteBase myZPLiteBase = (ZPLiteBase)tmpListView.CurrentObject;
            if (ZPUtilsCore.ZPTestObjNull(myZPLiteBase))
            {
                return;
            }
            Comment_InsertPro("@函证或替代单位:" + myZPLiteBase.ToString() + "  [" + myZPLiteBase.Oid.ToString() + "]", false);
        }
        /// <summary>
        /// Accept variant; the object is unwrapped with eCurrentObj, and an object that
        /// ZPTestObjNull rejects does nothing.
        /// </summary>
        public static void Insert_HZTDCSDW_AcceptAction_Execute(Object sender, SimpleActionExecuteEventArgs e)
        {
            ZPLiteBase myZPLiteBase = (ZPLiteBase)(ZPUtilsCore.eCurrentObj(e.CurrentObject));
            if (ZPUtilsCore.ZPTestObjNull(myZPLiteBase))
            {
                return;
            }
            Comment_InsertPro("@函证或替代单位:" + myZPLiteBase.ToString() + "  [" + myZPLiteBase.Oid.ToString() + "]", false);
        }
        /// <summary>
        /// Picks a ZPAUDHZGL record to reference in a comment. Get_CellCommentWZ is called first
        /// for its side effect: in interop Excel it moves activeRangeSelection to the first cell
        /// whose comment already starts with this prefix. Choosing again therefore replaces that
        /// cell's comment. The list is filtered by the paper's project and account book, or by the
        /// current ones in GVar.SVar when the paper is not found.
        /// </summary>
        public static void Insert_TDCS(string srcOid)
        {
            Get_CellCommentWZ("函证或替代单位");
            DevExpress.ExpressApp.IObjectSpace CurObjectSpace;
            CurObjectSpace = ZpmainRemoteClient.ZPApplication.CreateObjectSpace();
            string sCriteria = string.Format("Oid='{0}'",srcOid);
            ZPPUBAUDGZDG myZPPUBAUDGZDG = CurObjectSpace.FindObject<ZPPUBAUDGZDG>(DevExpress.Data.Filtering.CriteriaOperator.Parse(sCriteria));
            if (myZPPUBAUDGZDG != null)
            {
                sCriteria = string.Format("ZPPUBDBCWCX='{0}' && ZPAUDAccountBookOid='{1}'"
                    , myZPPUBAUDGZDG.ZPPUBDBCWCX, myZPPUBAUDGZDG.ZPAUDAccountBookOid);
            }
            else
            {
                sCriteria = string.Format("ZPPUBDBCWCX='{0}' && ZPAUDAccountBookOid='{1}' "
                    , GVar.SVar.CurrentZPPUBDBCWCXOid, GVar.SVar.CurrentZPAUDAccountBookOid);
            }
            // The concrete list type comes from ZPUtilsEnum.ZPGetClassType_Add for
            // EnumClass.ZPAUDHZGL.
            DevExpress.ExpressApp.CollectionSourceBase tmpM_CollectionSource = new DevExpress.ExpressApp.CollectionSource(CurObjectSpace, ZPUtilsEnum.ZPGetClassType_Add(EnumClass.ZPAUDHZGL));
            DevExpress.ExpressApp.ListView tmpListView = ZpmainRemoteClient.ZPApplication.CreateListView("ZPPUBAUDHZGL_ListView", tmpM_CollectionSource, true);
            XafUtils.ListView_Set_NoCriteria(tmpListView, sCriteria);

            // Both ways of choosing write the same comment; the picker opens as a modal window.
            tmpListView.ProcessSelectedItem += new EventHandler(Insert_HZTDCSDW_listView_ProcessSelectedItem);
            DevExpress.ExpressApp.ShowViewParameters tempsvp = new ShowViewParameters();
            tempsvp.CreatedView = tmpListView;
            tempsvp.TargetWindow = TargetWindow.NewModalWindow;
            DevExpress.ExpressApp.SystemModule.DialogController dc = new DevExpress.ExpressApp.SystemModule.DialogController();
            ZPUtilsCore.SetDialogController(dc);
            dc.AcceptAction.Execute += new SimpleActionExecuteEventHandler(Insert_HZTDCSDW_AcceptAction_Execute);
            tempsvp.Controllers.Add(dc);
            ZpmainRemoteClient.ZPApplication.ShowViewStrategy.ShowView(tempsvp, new ShowViewSource(null, null));
        }
        private static void Insert_CHJJDX_listView_ProcessSelectedItem(object sender, EventArgs e)
        {
            DevExpress.ExpressApp.ListView tmpListView = (DevExpress.ExpressApp.ListView)sender;
            ZPLiteBase myZPLiteBase = (ZPLiteBase)ZPUtilsCore.eCurrentObj(tmpListView.CurrentObject);
            if (ZPUtilsCore.ZPTestObjNull(myZPLiteBase))
            {
                return;
            }
            Comment_InsertPro("@计价测试存货(" + myZPLiteBase.ToString() + "  [" + myZPLiteBase.Oid.ToString() + "])", false);
        }
        /// <summary>
        /// Accept variant of the CHJJDX handler, unwrapping the object with eCurrentObj.
        /// </summary>
        public static void Insert_CHJJDX_AcceptAction_Execute(Object sender, SimpleActionExecuteEventArgs e)
        {
            ZPLiteBase myZPLiteBase = (ZPLiteBase)(ZPUtilsCore.eCurrentObj(e.CurrentObject));
            if (ZPUtilsCore.ZPTestObjNull(myZPLiteBase))
            {
                return;
            }
            Comment_InsertPro("@计价测试存货(" + myZPLiteBase.ToString() + "  [" + myZPLiteBase.Oid.ToString() + "])", false);
        }
        /// <summary>
        /// Same flow as Insert_TDCS for ZPAUDCHJJ records: the cell already holding a "计价测试存货"
        /// comment is located first, then the filtered picker is shown.
        /// </summary>
        public static void Insert_CHJJDX(string srcOid)
        {
            Get_CellCommentWZ("计价测试存货");
            DevExpress.ExpressApp.IObjectSpace CurObjectSpace;
            CurObjectSpace = ZpmainRemoteClient.ZPApplication.CreateObjectSpace();
            string sCriteria = string.Format("Oid='{0}'", srcOid);
            ZPPUBAUDGZDG myZPPUBAUDGZDG = CurObjectSpace.FindObject<ZPPUBAUDGZDG>(DevExpress.Data.Filtering.CriteriaOperator.Parse(sCriteria));
            if (myZPPUBAUDGZDG != null)
            {
                sCriteria = string.Format("ZPPUBDBCWCX='{0}' && ZPAUDAccountBookOid='{1}'"
                    , myZPPUBAUDGZDG.ZPPUBDBCWCX, myZPPUBAUDGZDG.ZPAUDAccountBookOid);
            }
            else
            {
                sCriteria = string.Format("ZPPUBDBCWCX='{0}' && ZPAUDAccountBookOid='{1}' "
                    , GVar.SVar.CurrentZPPUBDBCWCXOid, GVar.SVar.CurrentZPAUDAccountBookOid);
            }
            DevExpress.ExpressApp.CollectionSourceBase tmpM_CollectionSource = new DevExpress.ExpressApp.CollectionSource(CurObjectSpace, ZPUtilsEnum.ZPGetClassType_Add(EnumClass.ZPAUDCHJJ));
            DevExpress.ExpressApp.ListView tmpListView = ZpmainRemoteClient.ZPApplication.CreateListView("ZPPUBAUDCHJJ_ListView", tmpM_CollectionSource, true);
            XafUtils.ListView_Set_NoCriteria(tmpListView, sCriteria);

            tmpListView.ProcessSelectedItem += new EventHandler(Insert_CHJJDX_listView_ProcessSelectedItem);
            DevExpress.ExpressApp.ShowViewParameters tempsvp = new ShowViewParameters();
            tempsvp.CreatedView = tmpListView;
            tempsvp.TargetWindow = TargetWindow.NewModalWindow;
            DevExpress.ExpressApp.SystemModule.DialogController dc = new DevExpress.ExpressApp.SystemModule.DialogController();
            ZPUtilsCore.SetDialogController(dc);
            dc.AcceptAction.Execute += new SimpleActionExecuteEventHandler(Insert_CHJJDX_AcceptAction_Execute);
            tempsvp.Controllers.Add(dc);
            ZpmainRemoteClient.ZPApplication.ShowViewStrategy.ShowView(tempsvp, new ShowViewSource(null, null));
        }

        /// <summary>
        /// Saves the current sheet state, then locks the paper through
        /// ZPUtilsOffpub.ZPPUBAUDGZDG_LOCK with the active sheet name. The built-in view saves
        /// through ZPUtilAllExcel.Run_SaveSheetAndAlias under the lock; otherwise
        /// Run_OffSaveSheetAndAlias runs with gzdgBZ false. SheetName stays empty when no editor
        /// supplied one.
        /// </summary>
        public static void DG_LOCK(string srcOid)
        {
            string SheetName = string.Empty;
            if (QZZPExcel == EnumDocEditType.ZPExcel)
            {
                try
                {
                    curWorkbookView.GetLock();
                    SheetName = curWorkbookView.ActiveWorksheet.Name;
                    ZPUtilAllExcel.Run_SaveSheetAndAlias(curWorkbookView.ActiveWorkbook, ZPUtils.ExcelBarMode, srcOid);
                }
                finally
                {
                    curWorkbookView.ReleaseLock();
                }
            }
            else
            {
                Run_OffSaveSheetAndAlias(srcOid, false);
                if (MSOfficeBZ)
                {
                    SheetName = activeWorksheet.Name;
                }
            }
            ZPUtilsOffpub.ZPPUBAUDGZDG_LOCK(srcOid, SheetName);
        }

        //复制其他工作底稿工作表
        public static void SheetCopyFromOther_Pro(System.Collections.IList selectedObjects)
        {
            // Copies worksheets from other papers or templates into the workbook file at
            // curProFileName. Selected sheet records are grouped by parent Oid. Each parent's
            // stored File is written to a temporary file and opened with SpreadsheetGear, and each
            // source sheet whose name matches a selected record of that parent is added after the
            // last copy. An empty selection does nothing; UserShareStr becomes "1" for each copied
            // sheet.
            if (selectedObjects.Count == 0)
            {
                return;
            }
            string ds = string.Empty;
            Dictionary<string, ZPLiteBase> tmpZPLiteBaseDict = new Dictionary<string, ZPLiteBase>(StringComparer.Ordinal);
            List<string> tmpSheetNames = new List<string>();

            if (MSOfficeBZ)
            {
                for (int i = 1; i <= activeWorkbook.Sheets.Count; i++)
                {
                    Excel.Worksheet impworksheet = (Excel.Worksheet)activeWorkbook.Sheets[i];
                    tmpSheetNames.Add(impworksheet.Name);
                }
            }

            // ExcelBar4 and ExcelBar5 work with template sheets, other modes with paper sheets,
            // and the dictionary keeps one entry per parent Oid. Example: sheets A and B of parent
            // P1 and sheet C of P2 give two entries, P1 and P2.
            if (ZPUtils.ExcelBarMode == EnumExcelBarMode.ExcelBar4 || ZPUtils.ExcelBarMode == EnumExcelBarMode.ExcelBar5)
            {
                foreach (ZPPUBGZDGTPLItemSheet myZPPUBGZDGTPLItemSheet in selectedObjects)
                {
                    ds = myZPPUBGZDGTPLItemSheet.ZPPUBGZDGTPLItem.Oid.ToString();
                    if (!tmpZPLiteBaseDict.ContainsKey(ds))
                    {
                        tmpZPLiteBaseDict.Add(ds, myZPPUBGZDGTPLItemSheet.ZPPUBGZDGTPLItem);
                    }
                }
            }
            else
            {
                foreach (ZPPUBAUDGZDGSheet myZPPUBGZDGTPLItemSheet in selectedObjects)
                {
                    ds = myZPPUBGZDGTPLItemSheet.ZPPUBAUDGZDG.Oid.ToString();
                    if (!tmpZPLiteBaseDict.ContainsKey(ds))
                    {
                        tmpZPLiteBaseDict.Add(ds, myZPPUBGZDGTPLItemSheet.ZPPUBAUDGZDG);
                    }
                }
            }
            int tmpInt1 = 0;
            if (MSOfficeBZ)
            {
                tmpInt1 = activeWorksheet.Index;
            }

            IWorkbookSet workbookSet = SpreadsheetGear.Factory.GetWorkbookSet();
            IWorkbook my_CurExcelFile;
            try
            {
                // The target opens in its own workbook set; if it cannot be opened a message is
                // shown and nothing is copied.
                my_CurExcelFile = workbookSet.Workbooks.Open(curProFileName);
            }
            catch (Exception ex)
            {
                ZPUtilsCore.ZPShowErrMessage("打开Excel文件时出现错误，可能的原因：不是Excel文件,错误信息为：" + ex.Message);
                return;
            }
            // The insertion point starts at the target's active sheet and moves to each new copy,
            // so copies keep their order after it. Example: active sheet S and copies A then B
            // give S, A, B.
            IWorksheet my_IWorksheet = my_CurExcelFile.ActiveWorksheet;
            foreach (ZPLiteBase myZPLiteBase in tmpZPLiteBaseDict.Values)
            {
                try
                {
                    // A parent without a File member value is skipped.
                    ZPPUBDocFileData tmpZPPUBDocFileData = (ZPPUBDocFileData)myZPLiteBase.GetMemberValue("File");
                    if (tmpZPPUBDocFileData == null)
                    {
                        continue;
                    }
                    string tmpTempFileName = ZPUtilsFile.ZPWriteDocFile(tmpZPPUBDocFileData.DocType,
                                tmpZPPUBDocFileData.Content, Path.GetFileName(tmpZPPUBDocFileData.FileName));
                    IWorkbook curSourceIWorkbook;
                    IWorkbookSet tmpIWorkbookSet = SpreadsheetGear.Factory.GetWorkbookSet();
                    try
                    {
                        // A source that cannot be opened is skipped silently. Any other error for
                        // a parent shows a message and returns before the target is saved.
                        curSourceIWorkbook = tmpIWorkbookSet.Workbooks.Open(tmpTempFileName);
                    }
                    catch
                    {
                        continue;
                    }
                    foreach (IWorksheet myIWorksheet in curSourceIWorkbook.Worksheets)
                    {
                        string tmpsheetName = myIWorksheet.Name;
                        foreach (ZPLiteBase myZPLiteBase_des in selectedObjects)
                        {
                            string tmpBDS = string.Empty;
                            string tmpSheetName = string.Empty;
                            if (ZPUtils.ExcelBarMode == EnumExcelBarMode.ExcelBar4 || ZPUtils.ExcelBarMode == EnumExcelBarMode.ExcelBar5)
                            {
                                ds = ((ZPPUBGZDGTPLItemSheet)myZPLiteBase_des).ZPPUBGZDGTPLItem.Oid.ToString();
                                tmpSheetName = ((ZPPUBGZDGTPLItemSheet)myZPLiteBase_des).SheetName;
                            }
                            else
                            {
                                ds = ((ZPPUBAUDGZDGSheet)myZPLiteBase_des).ZPPUBAUDGZDG.Oid.ToString();
                                tmpSheetName = ((ZPPUBAUDGZDGSheet)myZPLiteBase_des).SheetName;
                            }

                            // A copy needs both the parent Oid and an exact sheet name to match.
                            if (ds == myZPLiteBase.Oid.ToString() && tmpsheetName == tmpSheetName)
                            {
                                IWorksheet desWorksheet = my_CurExcelFile.Worksheets.AddAfter(my_IWorksheet);
                                ZPUtilAllExcel.Sheet_Copy(myIWorksheet, desWorksheet);
                                my_IWorksheet = desWorksheet;
                                tmpInt1++;
                                tmpSheetNames.Add(tmpSheetName);
                                ZpmainRemoteClient.UserShareStr = "1";
                            }
                        }
                    }

                }
                catch (Exception ex)
                {
                    ZPUtilsCore.ZPShowErrMessage("打开Excel文件时出现错误，可能的原因：不是Excel文件,错误信息为：" + ex.Message);
                    return;
                }
            }
            // Writes the changed workbook back to curProFileName.
            my_CurExcelFile.Save();
        }

        /// <summary>
        /// The list's selected objects, like the accept action's, pass through eSelectedObj before
        /// copying.
        /// </summary>
        private static void Insert_SheetCopyOther_listView_ProcessSelectedItem(object sender, EventArgs e)
        {
            DevExpress.ExpressApp.ListView tmpListView = (DevExpress.ExpressApp.ListView)sender;
            IList tmpSelectedObjects = tmpListView.SelectedObjects;
            SheetCopyFromOther_Pro(ZPUtilsCore.eSelectedObj(tmpSelectedObjects));
        }
        /// <summary>
        /// Accept variant that copies the dialog's selected objects.
        /// </summary>
        public static void Insert_SheetCopyOther_AcceptAction_Execute(Object sender, SimpleActionExecuteEventArgs e)
        {
            IList tmpSelectedObjects = (e.SelectedObjects);
            SheetCopyFromOther_Pro(ZPUtilsCore.eSelectedObj(tmpSelectedObjects));
        }
        /// <summary>
        /// Opens a multi-select picker of sheets to copy in. Template sheets (ExcelBar4 and
        /// ExcelBar5) are limited to AutoMake items or the master of the current account book's
        /// group. Paper sheets are limited to the current project and account book. The grid filter
        /// is set from the interop active sheet's name so that similarly named sheets are shown.
        /// </summary>
        public static void Sheet_Qianyi()
        {
            string strPropsesCriteria = string.Empty;
            string lvCategory = string.Empty;
            DevExpress.ExpressApp.CollectionSourceBase _tmpCollectionSroueSub = null;
            DevExpress.ExpressApp.IObjectSpace tmpIObjectSpace = ZpmainRemoteClient.ZPApplication.CreateObjectSpace();
            if (ZPUtils.ExcelBarMode == EnumExcelBarMode.ExcelBar4 || ZPUtils.ExcelBarMode == EnumExcelBarMode.ExcelBar5)
            {
                strPropsesCriteria = "ZPPUBGZDGTPLItem.AutoMake=True";
                ZPAUDAccountBook tmpLCC_CurAccountBook = AuditUtils.Get_CurTmpZPAUDAccountBook(((XPObjectSpace)tmpIObjectSpace).Session);
                if (tmpLCC_CurAccountBook != null && AuditUtils.Get_ZPPUBMBGroup(tmpLCC_CurAccountBook) != null && AuditUtils.Get_ZPPUBMBGroup(tmpLCC_CurAccountBook).ZPPUBGZDGTPLMaster != null)
                {
                    strPropsesCriteria = strPropsesCriteria + string.Format("  || [ZPPUBGZDGTPLItem.ZPPUBGZDGTPLMaster]='{0}'", AuditUtils.Get_ZPPUBMBGroup(tmpLCC_CurAccountBook).ZPPUBGZDGTPLMaster.Oid);
                }
                lvCategory = "ZPPUBGZDGTPLItemSheet_ListView_MulSel";
                _tmpCollectionSroueSub = new DevExpress.ExpressApp.CollectionSource(tmpIObjectSpace, typeof(ZPPUBGZDGTPLItemSheet));
            }
            else
            {
                strPropsesCriteria = string.Format("[ZPPUBAUDGZDG.ZPPUBDBCWCX]='{0}' && [ZPPUBAUDGZDG.ZPAUDAccountBookOid]='{1}'", GVar.SVar.CurrentZPPUBDBCWCXOid, GVar.SVar.CurrentZPAUDAccountBookOid);
                lvCategory = "ZPPUBAUDGZDGSheet_ListView_MulSel";
                _tmpCollectionSroueSub = new DevExpress.ExpressApp.CollectionSource(tmpIObjectSpace, typeof(ZPPUBAUDGZDGSheet));
            }
            string tmpsheetname=string.Empty;
            if (MSOfficeBZ)
            {
                tmpsheetname = activeWorksheet.Name;
            }
            // The name goes through ZPUtilsCore.ZPGetSubString with start 0 and length 8. It is
            // then used in a Like '%...%' filter stored in ZpmainRemoteClient.GridFilterStr before
            // the list view is created.
            tmpsheetname = ZPUtilsCore.ZPGetSubString(tmpsheetname,0,8);
            ZpmainRemoteClient.GridFilterStr = string.Format(" [SheetName] Like '%{0}%'",tmpsheetname);
            DevExpress.ExpressApp.ListView tmpListView = ZpmainRemoteClient.ZPApplication.CreateListView(lvCategory, _tmpCollectionSroueSub, true);
            XafUtils.ListView_Set_NoCriteria(tmpListView, strPropsesCriteria);
            tmpListView.ProcessSelectedItem += new EventHandler(Insert_SheetCopyOther_listView_ProcessSelectedItem);
            DevExpress.ExpressApp.ShowViewParameters tempsvp = new DevExpress.ExpressApp.ShowViewParameters();
            tempsvp.CreatedView = tmpListView;
            tempsvp.TargetWindow = TargetWindow.NewModalWindow;
            DevExpress.ExpressApp.SystemModule.DialogController dc = new DevExpress.ExpressApp.SystemModule.DialogController();
            ZPUtilsCore.SetDialogController(dc);
            dc.AcceptAction.Execute += new SimpleActionExecuteEventHandler(Insert_SheetCopyOther_AcceptAction_Execute);
            tempsvp.Controllers.Add(dc);
            ZpmainRemoteClient.ZPApplication.ShowViewStrategy.ShowView(tempsvp, new ShowViewSource(null, null));
        }

        /// <summary>
        /// Writes a value into the built-in selection. A CommandZPRangeCellValue for the top-left
        /// cell runs through the view's ActiveCommandManager, then the value is assigned to the
        /// whole selection. Example: with A1:B2 selected and "X" passed, all four cells become "X".
        /// </summary>
        public static void ZPExcel_InSertCellValue(object impObject)
        {
            try
            {
                curWorkbookView.GetLock();
                IRange RangeSelection = curWorkbookView.RangeSelection;
                CommandZPRangeCellValue myCommandZPRangeCellValue = new CommandZPRangeCellValue(RangeSelection[0, 0], impObject);
                curWorkbookView.ActiveCommandManager.Execute(myCommandZPRangeCellValue);
                RangeSelection.Value = impObject;
            }
            finally
            {
                curWorkbookView.ReleaseLock();
            }
        }//更新单元格显示的文本

        /// <summary>
        /// Creates a field at the caret whose code is the given text itself, with no MERGEFIELD
        /// prefix.
        /// </summary>
        public static void ZPWord_InSertCellValue(string impStr)
        {
            curDocument.Fields.Create(curDocument.CaretPosition, impStr);
        }
        /// <summary>
        /// Sets the value of every cell of the given interop range; missing leaves the data-type
        /// argument at its default.
        /// </summary>
        public static void Off_InSertCellValue(Excel.Range range, object impObject)
        {
            range.set_Value(missing, impObject);
        }//更新单元格显示的文本
        /// <summary>
        /// Routes one value to the built-in Excel selection, a built-in Word field or interop
        /// activeRangeSelection; with no interop selection a message is shown instead.
        /// </summary>
        public static void Off_InSertCellValue(object impObject)
        {
            if (QZZPExcel == EnumDocEditType.ZPExcel)
            {
                ZPExcel_InSertCellValue(impObject);
            }
            else if (QZZPExcel == EnumDocEditType.ZPWord)
            {
                ZPWord_InSertCellValue(ZPUtilsCore.ZPObjToString(impObject));
            }
            else if (MSOfficeBZ)
            {
                if (activeRangeSelection == null)
                {
                    ZPUtilsCore.ZPShowErrMessage("请先选择区域!");
                    return;
                }
                activeRangeSelection.set_Value(missing, impObject);
            }
        }//更新单元格显示的文本

        //获取索引号
        public static string Get_OffXYH(Excel.Worksheet tmpworksheet)
        {
            // Returns the sheet's index code: the displayed text of the cell whose comment is
            // exactly "索引号", converted by ZPUtils.XYH_ZH when not empty. The first such comment
            // wins, comments that throw are skipped, and a sheet without one gives an empty
            // string. Run_OffSaveSheetAndAlias stores the result as the sheet record's Code.
            foreach (Excel.Comment curComment in tmpworksheet.Comments)
            {
                try
                {
                    string strText = curComment.Text(missing, missing, missing);
                    if (string.IsNullOrEmpty(strText))
                    {
                        continue;
                    }
                    if (strText == "索引号")
                    {
                        Excel.Range curRange = (Excel.Range)curComment.Parent;
                        string tmp_SheetNameAddress = ZPUtilsCore.ZPObjToString(curRange.Text);
                        if (!string.IsNullOrEmpty(tmp_SheetNameAddress))
                        {
                            tmp_SheetNameAddress = ZPUtils.XYH_ZH(tmp_SheetNameAddress);
                        }
                        return tmp_SheetNameAddress;
                    }
                }
                catch
                {
                }
            }
            return "";
        }
        /// <summary>
        /// Trimmed variant of Get_Range_NoTrimString; null or empty text is returned as is.
        /// </summary>
        public static string Get_Range_String(Excel.Range usedRange, int row, int col)
        {
            string tmpString = Get_Range_NoTrimString(usedRange, row, col);
            if (!string.IsNullOrEmpty(tmpString))
            {
                tmpString = tmpString.Trim();
            }
            return tmpString;
        }
        /// <summary>
        /// Returns the displayed text of the cell at one-based row and col in usedRange, or "" when
        /// either is zero or negative. A merged cell is read from the top-left of its merge area.
        /// Example: with B2:C3 merged and showing "Total", asking for C3 returns "Total".
        /// </summary>
        public static string Get_Range_NoTrimString(Excel.Range usedRange, int row, int col)
        {
            if (col <= 0 || row <= 0)
            {
                return "";
            }

            Excel.Range impRange = usedRange[row, col];
            if (impRange.MergeCells)
            {
                impRange = impRange.MergeArea;
                impRange = impRange[1, 1];
            }
            return impRange.Text.ToString();
        }
        /// <summary>
        /// True when the cell's Formula text starts with "=". Interop Formula returns constants as
        /// plain text, so the "=" is what separates formulas from values. A zero or negative col
        /// gives false.
        /// </summary>
        public static bool Test_Range_Formula(Excel.Range usedRange, int row, int col)
        {
            if (col <= 0)
            {
                return false;
            }
            Excel.Range curRange = usedRange[row, col];
            //如果是公式
            if (curRange.Formula!=null)
            {
                string tmpFormulaGZ = curRange.Formula.ToString();
                if (!string.IsNullOrEmpty(tmpFormulaGZ))
                {
                    if (((string)tmpFormulaGZ).Substring(0, 1) == "=")
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Writes sbds as the comment of the current selection. The built-in view delegates to
        /// ZPUtilAllExcel.Comment_InsertPro. Interop leaves an identical comment alone, otherwise
        /// clears the old one and adds the new one, and with visibleBZ true shows it and selects
        /// its shape. A null selection shows a message.
        /// </summary>
        public static void Comment_InsertPro(string sbds, bool visibleBZ)
        {
            // Logs the current editor kind as a trace separator.
            DevExpress.Persistent.Base.Tracing.Tracer.LogSeparator(QZZPExcel.ToString());
            if (QZZPExcel == EnumDocEditType.ZPExcel)
            {
                try
                {
                    curWorkbookView.GetLock();
                    if (curWorkbookView.RangeSelection == null)
                    {
                        ZPUtilsCore.ZPShowErrMessage("请先选择区域!");
                        return;
                    }
                    ZPUtilAllExcel.Comment_InsertPro(curWorkbookView.RangeSelection, sbds, visibleBZ);
                }
                finally
                {
                    curWorkbookView.ReleaseLock();
                }
            }
            else if (MSOfficeBZ)
            {
                if (activeRangeSelection == null)
                {
                    ZPUtilsCore.ZPShowErrMessage("请先选择区域!");
                    return;
                }
                Excel.Range myAdaptrive_Range = activeRangeSelection;
                if (myAdaptrive_Range.Comment != null)
                {
                    if (myAdaptrive_Range.Comment.Text(missing, missing, missing) == sbds)
                    {
                        return;
                    }
                    myAdaptrive_Range.ClearComments();
                }
                Excel.Comment curComment = myAdaptrive_Range.AddComment(sbds);
                if (visibleBZ)
                {
                    myAdaptrive_Range.Comment.Visible = true;
                    curComment.Shape.Select(true);
                }
            }
        }
        public static void CellToComment()
        {
            if (QZZPExcel == EnumDocEditType.ZPExcel)
            {
                try
                {
                    curWorkbookView.GetLock();
                    if (curWorkbookView.RangeSelection == null)
                    {
                        ZPUtilsCore.ZPShowErrMessage("请先选择区域!");
                        return;
                    }
                    foreach (SpreadsheetGear.IRange TMP_Range in curWorkbookView.RangeSelection)
                    {
                        string CellText = ZPUtilAllExcel.Get_Range_String(TMP_Range, 0, 0);
                        if (string.IsNullOrEmpty(CellText))
                        {
                            return;
                        }
                        if (!string.IsNullOrEmpty(CellText))
                        {
                            if (TMP_Range.Comment != null)
                            {
                                // The comparison uses the text before wrapping. A cell with text
                                // "Name" whose comment is already "@系统字段(Name)" therefore has it
                                // cleared and written again.
                                if (TMP_Range.Comment.ToString() == CellText)
                                {
                                    continue;
                                }
                                TMP_Range.ClearComments();
                            }
                            if (!CellText.Contains("@"))
                            {
                                CellText = "@系统字段(" + CellText + ")";
                            }
                            ZPUtilAllExcel.Comment_InsertPro(TMP_Range, CellText, false);
                        }
                    }
                }
                finally
                {
                    curWorkbookView.ReleaseLock();
                }
            }
            else if (MSOfficeBZ)
            {
                if (activeRangeSelection == null)
                {
                    ZPUtilsCore.ZPShowErrMessage("请先选择区域!");
                    return;
                }
                foreach (Excel.Range TMP_Range in activeRangeSelection)
                {
                    // Row 1, column 1 of a single-cell range is that cell itself, or the first
                    // cell of its merge area when merged.
                    string CellText = Get_Range_String(TMP_Range, 1, 1);
                    if (!string.IsNullOrEmpty(CellText))
                    {
                        if (TMP_Range.Comment != null)
                        {
                            if (TMP_Range.Comment.Text(missing, missing, missing) == CellText)
                            {
                                continue;
                            }
                            TMP_Range.ClearComments();
                        }
                        TMP_Range.AddComment(CellText);
                    }
                }
            }
        }

        /// <summary>
        /// Finds a comment that begins with ImpBDS and returns its full text, or "". The built-in
        /// view delegates to ZPUtilAllExcel.Get_CellCommentWZ over the active sheet's used range,
        /// and built-in Word only checks the selection's merge-field formula. Interop Excel walks
        /// the active sheet's comments and moves activeRangeSelection to the first match, so later
        /// comment inserts target that cell.
        /// </summary>
        public static string Get_CellCommentWZ(string ImpBDS)
        {
            if (QZZPExcel == EnumDocEditType.ZPExcel)
            {
                string SetActiveZXBQ = string.Empty;
                try
                {
                    curWorkbookView.GetLock();
                    SpreadsheetGear.IRange activeCell1 = null;
                    SetActiveZXBQ = ZPUtilAllExcel.Get_CellCommentWZ(curWorkbookView.ActiveWorksheet.UsedRange, ImpBDS, ref activeCell1);
                }
                finally
                {
                    curWorkbookView.ReleaseLock();
                }
                return SetActiveZXBQ;
            }
            else if (QZZPExcel == EnumDocEditType.ZPWord)
            {
                string SetActiveZXBQ = ZPUtilsZPWord.Get_Select_BDS(curDocument, curDocument.Selection);
                if (SetActiveZXBQ.StartsWith(ImpBDS))
                {
                    return SetActiveZXBQ;
                }
            }
            else if (DocType == EnumDocType.Excel)
            {
                if (MSOfficeBZ)
                {
                    foreach (Excel.Comment myComment in activeWorksheet.Comments)
                    {
                        string strText = myComment.Text(missing, missing, missing);
                        if (!string.IsNullOrEmpty(strText))
                        {
                            if (strText.StartsWith(ImpBDS))
                            {
                                activeRangeSelection = myComment.Parent as Excel.Range;
                                return strText;
                            }
                        }
                    }
                }
            }
            return "";
        }

        /// <summary>
        /// RowCount times, copies the cell at (formulaRow, 1) and inserts it there, shifting the
        /// cells below down; only the first column is affected. Example: RowCount 3 leaves three
        /// extra copies of that cell below it. Zero or a negative count does nothing.
        /// </summary>
        public static void Range_Mul_InsertRow(Excel.Range usedRange, int formulaRow, int RowCount)
        {
            int tmpRowCount = 0;
            int InsertBlankRowCount = 0;
            while (tmpRowCount < RowCount)
            {
                usedRange[formulaRow, 1].Copy(missing);
                usedRange[formulaRow, 1].Insert(Excel.XlDirection.xlDown, missing);
                tmpRowCount++;
                InsertBlankRowCount++;
            }
        }
        /// <summary>
        /// Inserts an entire row on activeWorksheet at curRow, then copies each formula in
        /// formulaRow of usedRange into rows curRow and curRow + 1. The insert uses sheet row
        /// numbers while the copies index usedRange, so both mean the same row when the used range
        /// starts at row 1.
        /// </summary>
        public static void Range_InsertRow(Excel.Range usedRange, int curRow, int formulaRow)
        {
            activeWorksheet.Range["A" + curRow.ToString(), "A" + curRow.ToString()].EntireRow.Insert(missing, missing);
            for (int i = 1; i <= usedRange.Columns.Count; i++)
            {
                Excel.Range curRange;
                curRange = curRange = usedRange[formulaRow, i];
                if (curRange.Formula != null)
                {
                    string tmpFormulaGZ = curRange.Formula.ToString();

                    if (!string.IsNullOrEmpty(tmpFormulaGZ))
                    {
                        if (((string)tmpFormulaGZ).Substring(0, 1) == "=")
                        {
                            Excel.Range curSingle = usedRange[curRow, i];
                            curRange.Copy(curSingle);
                            curSingle = usedRange[curRow + 1, i];
                            curRange.Copy(curSingle);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Inserts rows below formulaRow in blocks, then copies each formula cell of formulaRow
        /// into rowCount rows from inSertRow. A block covers rows formulaRow+2 through
        /// formulaRow+2+n, which is n+1 rows. Example: rowCount 7 and blankrowcount 3 give two
        /// blocks of 4 rows and a remainder block of 2. blankrowcount zero makes the integer
        /// division throw.
        /// </summary>
        public static void Range_InsertMulRow(Excel.Range usedRange, int formulaRow, int inSertRow, int rowCount, int blankrowcount)
        {
            int int_InsertCount_Times = rowCount / blankrowcount;
            int int_InsertCount_Less = rowCount % blankrowcount;
            for (int i = 1; i <= int_InsertCount_Times; i++)
            {
                activeWorksheet.Range["A" + (formulaRow + 2).ToString(), "A" + (formulaRow + 2 + blankrowcount).ToString()].EntireRow.Insert(missing, missing);
            }
            //如果有剩余数据行
            if (int_InsertCount_Less > 0)
            {
                activeWorksheet.Range["A" + (formulaRow + 2).ToString(), "A" + (formulaRow + 2 + int_InsertCount_Less).ToString()].EntireRow.Insert(missing, missing);
            }

            for (int i = 1; i <= usedRange.Columns.Count; i++)
            {
                Excel.Range curRange;
                curRange = curRange = usedRange[formulaRow, i];

                if (curRange.Formula != null)
                {
                    string tmpFormulaGZ = curRange.Formula.ToString();
                    if (!string.IsNullOrEmpty(tmpFormulaGZ))
                    {
                        if (((string)tmpFormulaGZ).Substring(0, 1) == "=")
                        {
                            for (int RowIndex = 0; RowIndex < rowCount; RowIndex++)
                            {
                                Excel.Range curSingle = usedRange[inSertRow + RowIndex, i];
                                curRange.Copy(curSingle);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// True when tmpRange lies inside inRange: its first row and column are not before
        /// inRange's, and its end row and column are not past inRange's end. Example: B2:C3 in
        /// A1:D4 gives starts 2≥1 and ends 2+2=4 ≤ 1+4=5, so true.
        /// </summary>
        public static bool Range_In_Test(Excel.Range tmpRange, Excel.Range inRange)
        {
            if (tmpRange.Row < inRange.Row || tmpRange.Column < inRange.Column)
            {
                return false;
            }
            if ((tmpRange.Row + tmpRange.Rows.Count) > (inRange.Row + inRange.Rows.Count))
            {
                return false;
            }
            if ((tmpRange.Column + tmpRange.Columns.Count) > (inRange.Column + inRange.Columns.Count))
            {
                return false;
            }
            return true;
        }
        

        /// <summary>
        /// Returns the formula of the selected merge field, or "" when there is none. The built-in
        /// editor uses ZPUtilsZPWord.Get_Select_BDS. Interop takes the first selected field whose
        /// code starts with " MERGEFIELD" and the text between "\" and "\*".
        /// </summary>
        public static string Get_Word_Selection_BDS()
        {
            string sbds = string.Empty;
            if (QZZPExcel == EnumDocEditType.ZPWord)
            {
                sbds = ZPUtilsZPWord.Get_Select_BDS(curDocument, curDocument.Selection);
            }
            else if (MSOfficeBZ)
            {
                foreach (Word.Field myMergeField in wordSelection.Fields)
                {
                    string curText = myMergeField.Code.Text;
                    if (curText.StartsWith(" MERGEFIELD"))
                    {
                        sbds = ZPUtilsCore.ZPGetMSStrFromTO(curText, @"\", @"\*");
                        break;
                    }
                } 
            }
            return sbds;
        }
        /// <summary>
        /// Same extraction for one given interop field; other field kinds give an empty string.
        /// </summary>
        public static string Get_Word_MergeFieldBDS(Word.Field myMergeField)
        {
            string sbds = string.Empty;
            string curText = myMergeField.Code.Text;
            if (curText.StartsWith(" MERGEFIELD"))
            {
                sbds = ZPUtilsCore.ZPGetMSStrFromTO(curText, @"\", @"\*");
            }
            return sbds;
        }
        /// <summary>
        /// Fills the total rows of the table at the cursor. The built-in editor uses the table
        /// containing the selection start and ZPUtilsZPWord.Word_Tables_Sum; interop uses the
        /// selection's tables and Word_Tables_Sum below. No table means nothing happens.
        /// </summary>
        public static void Word_Tables_Sum_Cur()
        {
            if (QZZPExcel == EnumDocEditType.ZPWord)
            {
                /*如果该文档是Word*/
                DocumentPosition docPos = curDocument.Selection.Start;
                /*获取鼠标所在的Cell位置*/
                TableCell tableCell = curDocument.Tables.GetTableCell(docPos);
                DevExpress.XtraRichEdit.API.Native.Table table = tableCell != null ? tableCell.Table : null;
                if (table == null)
                {
                    return;
                }
                ZPUtilsZPWord.Word_Tables_Sum(curDocument, table);
            }
            else if (MSOfficeBZ)
            {
                Word.Tables wordTables = wordSelection.Tables;
                int tablecount = wordTables.Count;
                if (wordTables.Count == 0)
                {
                    return;
                }
                Word.Table myWordTable=null;
                // Each pass assigns wordTables[1], so the first table touched by the selection is
                // the one summed.
                for (int i = 1; i <= tablecount; i++)
                {
                    myWordTable = wordTables[1];
                    int RowCount = myWordTable.Rows.Count;
                    int ColCount = myWordTable.Columns.Count;
                }
                Word_Tables_Sum(myWordTable);
            }
        }
        /// <summary>
        /// Finds a cell by one-based RowIndex and ColumnIndex by walking every cell of the table's
        /// range; returns null when none matches.
        /// </summary>
        public static Word.Cell Word_Get_Cell(Word.Table myWordTable, int row, int col)
        {
            Word.Cell tmpCell = null;
            foreach (Word.Cell myCell in myWordTable.Range.Cells)
            {
                if (myCell.ColumnIndex == col && myCell.RowIndex == row)
                {
                    tmpCell = myCell;
                    break;
                }
            }
            return tmpCell;
        }
        /// <summary>
        /// Returns the cell's text without Word's end-of-cell marker "\r\a", trimmed, or "" when
        /// the cell does not exist.
        /// </summary>
        public static string Word_Get_Cell_Str(Word.Table myWordTable, int row, int col)
        {
            string str = "";
            Word.Cell tmpCell =Word_Get_Cell(myWordTable, row, col);
            if (tmpCell != null)
            {
                str = tmpCell.Range.Text;
                str = str.Replace("\r\a", "").Trim();
            }
            return str;
        }
        
        /// <summary>
        /// Recomputes total rows in an interop Word table. A total row's first-column text, with
        /// spaces and the end-of-cell marker removed, starts with "合计" and has fewer than 5
        /// characters. For each total row and each column from 2, numbers in the rows since the
        /// previous total row are added and written in N format. The first block starts at row 2,
        /// after the header.
        /// </summary>
        public static void Word_Tables_Sum(Word.Table myWordTable)
        {
            int RowCount = myWordTable.Rows.Count;
            int ColCount = myWordTable.Columns.Count;
            List<int> hjRow = new List<int>();
            foreach (Word.Cell myCell in myWordTable.Range.Cells)
            {
                if (myCell.ColumnIndex == 1)
                {
                    string impStr = myCell.Range.Text;
                    if (!string.IsNullOrEmpty(impStr))
                    {
                        impStr = impStr.Replace(" ", "");
                        impStr = impStr.Replace("\r\a", "").Trim();
                        if (!string.IsNullOrEmpty(impStr) && impStr.StartsWith("合计") && impStr.Length <5)
                        {
                            hjRow.Add(myCell.RowIndex);
                        }
                    }
                }
            }
            // Start row of the current block; it moves to the row after each total row.
            int tmpLastRow = 2;
            foreach (int CurrentRow in hjRow)
            {
                for (int curCol = 2; curCol <= ColCount; curCol++)
                {
                    decimal curSumValue = 0;
                    Word.Cell mySum_Cell = Word_Get_Cell(myWordTable, CurrentRow, curCol);
                    if (mySum_Cell != null)
                    {
                        string impStr = mySum_Cell.Range.Text;
                        if (!string.IsNullOrEmpty(impStr))
                        {
                            impStr = ZPUtilsCore.ZPZFReturn_ZH(impStr);
                            // A total cell that reads "-" after ZPUtilsCore.ZPZFReturn_ZH is left
                            // as it is.
                            if (impStr == "-")
                            {
                                continue;
                            }
                        }
                        bool isPecl = false;
                        string firstCellHZ = string.Empty;
                        foreach (Word.Cell curCell in myWordTable.Range.Cells)
                        {
                            if (curCell.ColumnIndex == curCol && curCell.RowIndex >= tmpLastRow && curCell.RowIndex < CurrentRow)
                            {
                                impStr = curCell.Range.Text;
                                if (!string.IsNullOrEmpty(impStr))
                                {
                                    firstCellHZ = impStr;
                                    impStr = ZPUtilsCore.ZPZFReturn_ZH(impStr);
                                    decimal impDecimal = 0;
                                    // Text that does not convert adds 0, and the percent flag is
                                    // set only when a cell both converts and contains "%".
                                    // Example: cells converting to 1 and 2.5 plus one that does
                                    // not convert sum to 3.5, written as 3.50 where the culture
                                    // uses two decimals and a point.
                                    try
                                    {
                                        impDecimal = Convert.ToDecimal(impStr);
                                        if (firstCellHZ.Contains("%"))
                                        {
                                            isPecl = true;
                                        }
                                    }
                                    catch
                                    {
                                    }
                                    curSumValue += impDecimal;
                                }
                            }
                        }
                        impStr = string.Format("{0:N}", curSumValue);
                        // GetZeroToNull is applied to the formatted sum, and "%" is appended when
                        // any counted cell was a percentage.
                        impStr = ZPUtilsObj.GetZeroToNull(impStr);
                        if (isPecl)
                        {
                            impStr = impStr+"%";
                        }
                        mySum_Cell.Range.Text = impStr;
                    }
                }
                // Example: total rows 5 and 9 sum rows 2 to 4 and then rows 6 to 8.
                tmpLastRow = CurrentRow + 1;
            }
        }




        /// <summary>
        /// Accept handler for the alias dialog: adds a worksheet-level name for the selection,
        /// referring to "=Sheet!Address" with spaces removed. In ExcelBar4 the chosen template
        /// alias supplies the name. For the ZPPUBFZTPLitem kind, the selected columns' header texts
        /// are first written into that item's column definitions and committed. Other modes use the
        /// paper alias's name. A rejected name shows a message.
        /// </summary>
        public static void OffExcel_Alias_AcceptAction_Execute(Object sender, SimpleActionExecuteEventArgs e)
        {
            string sGPS = string.Empty;//区域引用地址
            string tmpRefAliasStr = string.Empty;//当前引用的别名
            try
            {
                // The lock is taken only for the built-in view; the finally releases it under the
                // same test, which also covers the early returns below.
                if (QZZPExcel == EnumDocEditType.ZPExcel)
                {
                    curWorkbookView.GetLock();
                    sGPS = "=" + curWorkbookView.ActiveWorksheet.Name + "!" + curWorkbookView.RangeSelection.Address;
                }
                else if (MSOfficeBZ)
                {
                    sGPS = "=" + activeWorksheet.Name + "!" + activeRangeSelection.get_Address(missing, missing, Excel.XlReferenceStyle.xlA1, missing, missing);
                }
                sGPS = sGPS.Replace(" ", "");
                SpreadsheetGear.IRange usedRange = null;
                if (ZPUtils.ExcelBarMode == EnumExcelBarMode.ExcelBar4)
                {
                    ZPPUBGZDGTPLItemShtAlias myZPPUBGZDGTPLItemShtAlias = (ZPPUBGZDGTPLItemShtAlias)ZPUtilsCore.eCurrentObj(e.CurrentObject);
                    if (myZPPUBGZDGTPLItemShtAlias.AudShtAlias == EnumAudShtAlias.ZPPUBFZTPLitem)
                    {
                        ZPPUBFZTPLitem curZPPUBFZTPLitem = myZPPUBGZDGTPLItemShtAlias.Session.GetObjectByKey<ZPPUBFZTPLitem>(myZPPUBGZDGTPLItemShtAlias.ZPPUBFZTPLitem);
                        int curRow = 1;
                        int curCol = 1;
                        int curCol_Count = 1;
                        if (QZZPExcel == EnumDocEditType.ZPExcel)
                        {
                            IRange RangeSelection = curWorkbookView.RangeSelection;
                            // A column layout needs at least two selected columns; fewer ends the
                            // handler without adding a name.
                            if (RangeSelection.ColumnCount < 2)
                            {
                                return;
                            }
                            usedRange = ZPUtilAllExcel.Get_UsedRange(curWorkbookView.ActiveWorksheet);
                            // curRow is the selection's Row minus one, curCol its first column and
                            // curCol_Count its width.
                            curRow = RangeSelection.Row - 1;
                            curCol = RangeSelection.Column;
                            curCol_Count = RangeSelection.ColumnCount;
                        }
                        else if (MSOfficeBZ)
                        {
                            Excel.Range RangeSelection = activeRangeSelection;
                            if (RangeSelection.Columns.Count < 2)
                            {
                                return;
                            }
                            curRow = RangeSelection.Row - 1;
                            curCol = RangeSelection.Column;
                            curCol_Count = RangeSelection.Columns.Count;
                        }

                        DevExpress.ExpressApp.IObjectSpace tmpIObjectSpace_FZZYLY = ZpmainRemoteClient.ZPApplication.CreateObjectSpace();
                        curZPPUBFZTPLitem = tmpIObjectSpace_FZZYLY.GetObjectByKey<ZPPUBFZTPLitem>(myZPPUBGZDGTPLItemShtAlias.ZPPUBFZTPLitem);

                        // Existing column definitions keyed by ExcelCol; a duplicate ExcelCol
                        // keeps the first one.
                        Dictionary<int, ZPPUBFZTPLThree> tmpZPPUBFZTPLThreeDict = new Dictionary<int, ZPPUBFZTPLThree>();
                        foreach (ZPPUBFZTPLThree myZPPUBFZTPLThree in curZPPUBFZTPLitem.ZPPUBFZTPLThrees)
                        {
                            if (!tmpZPPUBFZTPLThreeDict.ContainsKey(myZPPUBFZTPLThree.ExcelCol))
                            {
                                tmpZPPUBFZTPLThreeDict.Add(myZPPUBFZTPLThree.ExcelCol, myZPPUBFZTPLThree);
                            }
                        }
                        // i is the one-based position within the selection. A missing position
                        // gets a new definition: position 1 becomes BM, and a header containing
                        // "比例" or "%" becomes BL. Non-empty header text also renames existing
                        // definitions. Example: headers "Name", "Amount" and "Rate %" create BM,
                        // untyped and BL.
                        for (int i = 1; i <= curCol_Count; i++)
                        {
                            string curFZMC = string.Empty;
                            if (QZZPExcel == EnumDocEditType.ZPExcel)
                            {
                                // The header text is read at row curRow and column curCol + i - 1.
                                curFZMC = ZPUtilAllExcel.Get_Cell_TopText(usedRange, curRow, curCol + i - 1);
                            }
                            else if (MSOfficeBZ)
                            {
                                curFZMC = Get_Cell_TopText(activeWorksheet.UsedRange, curRow, curCol + i - 1);
                            }

                            ZPPUBFZTPLThree tmp_ZPPUBFZTPLThree = null;
                            if (!tmpZPPUBFZTPLThreeDict.ContainsKey(i))
                            {
                                tmp_ZPPUBFZTPLThree = tmpIObjectSpace_FZZYLY.CreateObject<ZPPUBFZTPLThree>();
                                tmp_ZPPUBFZTPLThree.ExcelCol = i;
                                tmp_ZPPUBFZTPLThree.ZPPUBFZTPLitem = curZPPUBFZTPLitem;
                                tmp_ZPPUBFZTPLThree.Name = curFZMC;
                                if (i == 1)
                                {

                                    tmp_ZPPUBFZTPLThree.FZColType = EnumFZColType.BM;
                                }
                                else if (curFZMC.Contains("比例") || curFZMC.Contains("%"))
                                {
                                    tmp_ZPPUBFZTPLThree.FZColType = EnumFZColType.BL;
                                }
                            }
                            else
                            {
                                tmp_ZPPUBFZTPLThree = tmpZPPUBFZTPLThreeDict[i];
                            }
                            if (!string.IsNullOrEmpty(curFZMC))
                            {
                                tmp_ZPPUBFZTPLThree.Name = curFZMC;
                            }
                        }
                        // Column definitions are committed and the item opened for editing before
                        // the Excel name is added.
                        tmpIObjectSpace_FZZYLY.CommitChanges();
                        XafUtils.ShowObject(tmpIObjectSpace_FZZYLY, curZPPUBFZTPLitem, EnumXAFWin.ExcelBarEdit);
                    }

                    tmpRefAliasStr = myZPPUBGZDGTPLItemShtAlias.AliasName;
                    if (QZZPExcel == EnumDocEditType.ZPExcel)
                    {
                        INames MyNames;
                        MyNames = MyNames = curWorkbookView.ActiveWorksheet.Names;
                        try
                        {
                            // Adding to the worksheet's Names makes the alias local to that sheet.
                            MyNames.Add(tmpRefAliasStr, sGPS);
                        }
                        catch(Exception addAliasError)
                        {
                            ZPUtilsCore.ZPShowErrMessage("别名无效或已经存在(重复)，请检查别名名称及引用是否正确!->"+tmpRefAliasStr+" 错误："+addAliasError.Message);
                        }
                    }
                    else if (MSOfficeBZ)
                    {
                        Excel.Names MyNames;
                        MyNames = MyNames = activeWorksheet.Names;
                        try
                        {
                            MyNames.Add(tmpRefAliasStr, sGPS, missing, missing, missing, missing, missing, missing, missing, missing, missing);
                        }
                        catch (Exception addAliasError)
                        {
                            ZPUtilsCore.ZPShowErrMessage("别名无效或已经存在(重复)，请检查别名名称及引用是否正确!:"+tmpRefAliasStr + " 错误：" + addAliasError.Message);
                        }
                    }
                }
                else
                {
                    tmpRefAliasStr = ((ZPPUBGZDGShtAlias)ZPUtilsCore.eCurrentObj(e.CurrentObject)).AliasName;
                    if (QZZPExcel == EnumDocEditType.ZPExcel)
                    {
                        INames MyNames;
                        MyNames = MyNames = curWorkbookView.ActiveWorksheet.Names;
                        try
                        {
                            MyNames.Add(tmpRefAliasStr, sGPS);
                        }
                        catch (Exception addAliasError)
                        {
                            ZPUtilsCore.ZPShowErrMessage("别名无效或已经存在(重复)，请检查别名名称及引用是否正确!->" + tmpRefAliasStr + " 错误：" + addAliasError.Message);
                        }
                    }
                    else if (MSOfficeBZ)
                    {
                        Excel.Names MyNames;
                        MyNames = MyNames = activeWorksheet.Names;
                        try
                        {
                            MyNames.Add(tmpRefAliasStr, sGPS, missing, missing, missing, missing, missing, missing, missing, missing, missing);
                        }
                        catch
                        {
                            ZPUtilsCore.ZPShowErrMessage("别名无效或已经存在(重复)，请检查别名名称及引用是否正确!:" + tmpRefAliasStr);
                        }
                    }
                }
            }
            finally
            {
                if (QZZPExcel == EnumDocEditType.ZPExcel)
                {
                    curWorkbookView.ReleaseLock();
                }
            }
        }
        /// <summary>
        /// True when a name equal to AliasName exists. The built-in view checks the active
        /// worksheet's names; interop checks the workbook's Names. There a sheet-level name is
        /// listed as "Sheet!Name", so such names match only when AliasName carries that prefix.
        /// </summary>
        public static bool OffExcel_Alias_Test(string AliasName)
        {
            if (QZZPExcel == EnumDocEditType.ZPExcel)
            {
                try
                {
                    curWorkbookView.GetLock();
                    foreach (SpreadsheetGear.IName MyName in curWorkbookView.ActiveWorksheet.Names)
                    {
                        // 从范围名称得到一个引用类型(范围对象包括工作簿名称和别名名称)
                        if (MyName.Name.Equals(AliasName))
                        {
                            return true;
                        }
                    }
                }
                finally
                {
                    curWorkbookView.ReleaseLock();
                }
            }
            else if (MSOfficeBZ)
            {
                foreach (Excel.Name tmpName in activeWorkbook.Names)
                {
                    // 从范围名称得到一个引用类型(范围对象包括工作簿名称和别名名称)
                    if (tmpName.Name.Equals(AliasName))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Shows one line per name containing "ZPAlias", with the range it refers to, through
        /// ZPShowErrMessage even when the list is empty. The built-in view reads the active sheet's
        /// names, interop the whole workbook's.
        /// </summary>
        public static void OffExcel_Alias_Dis()
        {
            string ds = string.Empty;
            if (QZZPExcel == EnumDocEditType.ZPExcel)
            {
                try
                {
                    curWorkbookView.GetLock();
                    foreach (SpreadsheetGear.IName MyName in curWorkbookView.ActiveWorksheet.Names)
                    {
                        // 从范围名称得到一个引用类型(范围对象包括工作簿名称和别名名称)
                        if (MyName.Name.Contains("ZPAlias"))
                        {
                            ds = ds + " 别名：" + MyName.Name + "  区域:" + MyName.RefersTo + "\r\n";
                        }
                    }
                }
                finally
                {
                    curWorkbookView.ReleaseLock();
                }
            }
            else if (MSOfficeBZ)
            {
                foreach (Excel.Name tmpName in activeWorkbook.Names)
                {
                    // 从范围名称得到一个引用类型(范围对象包括工作簿名称和别名名称)
                    if (tmpName.Name.Contains("ZPAlias"))
                    {
                        ds = ds + " 别名：" + tmpName.Name + "  区域:" + tmpName.RefersTo + "\r\n";
                    }
                }
            }
            ZPUtilsCore.ZPShowErrMessage(ds);
        }
        /// <summary>
        /// Prepares an alias for the selected range and opens a dialog whose accept action creates
        /// the Excel name. In the address, "$" and ":" become "_" and "__" is collapsed, so
        /// "$B$2:$C$5" becomes "_B_2_C_5". The proposed name is "ZPAlias", a random number below
        /// 9999, "_" and the column's header text, with "!" removed, "r" made "A" and "c" made "B";
        /// 42 and "Price" give "ZPAlias42_PAiBe".
        /// </summary>
        public static void OffExcel_Alias_DYG_Pro(EnumAudShtAlias AudShtAlias, string srcOid)
        {
            string sGPS = string.Empty;//区域引用地址
            string tmpRefAliasStr = string.Empty;//当前引用的别名
            int tmpCurRowIndex = 1;
            string sTopCellText = string.Empty;
            string tmpCurSheetName = string.Empty;
            if (QZZPExcel == EnumDocEditType.ZPExcel)
            {
                try
                {
                    curWorkbookView.GetLock();
                    sGPS = curWorkbookView.RangeSelection.Address;
                    SpreadsheetGear.IRange usedRange = ZPUtilAllExcel.Get_UsedRange(curWorkbookView.ActiveWorksheet);
                    // The header row comes from ZPUtilAllExcel.Get_HeadRow, and its text is read
                    // at the selection's column.
                    tmpCurRowIndex = ZPUtilAllExcel.Get_HeadRow(usedRange);
                    sTopCellText = ZPUtilAllExcel.Get_Cell_TopText(usedRange, tmpCurRowIndex, curWorkbookView.RangeSelection.Column);
                    sGPS = sGPS.Replace("$", "_");
                    sGPS = sGPS.Replace(":", "_");
                    sGPS = sGPS.Replace("__", "_");
                    tmpRefAliasStr = string.Format("ZPAlias{0}!{1}", curWorkbookView.ActiveWorksheet.Name, sGPS);
                    if (!string.IsNullOrEmpty(sTopCellText))
                    {
                        tmpRefAliasStr = tmpRefAliasStr + "_" + sTopCellText.Trim();
                    }
                    tmpRefAliasStr = tmpRefAliasStr.Replace("!", "");
                    tmpRefAliasStr = tmpRefAliasStr.Replace("r", "A");
                    tmpRefAliasStr = tmpRefAliasStr.Replace("c", "B");
                    tmpCurSheetName = curWorkbookView.ActiveWorksheet.Name;
                }
                finally
                {
                    curWorkbookView.ReleaseLock();
                }
            }
            else if (MSOfficeBZ)
            {
                sGPS = activeRangeSelection.get_Address(missing, missing, Excel.XlReferenceStyle.xlA1, missing, missing);
                Excel.Range usedRange = activeWorksheet.UsedRange;
                tmpCurRowIndex = Get_HeadRow(usedRange);
                sTopCellText = Get_Cell_TopText(usedRange, tmpCurRowIndex, activeRangeSelection.Column);
                tmpCurSheetName = activeWorksheet.Name;
            }
            sGPS = sGPS.Replace("$", "_");
            sGPS = sGPS.Replace(":", "_");
            sGPS = sGPS.Replace("__", "_");
            // A new Random is made per call, so repeated calls propose different numbers; the name
            // does not depend on the address.
            Random curRnd = new Random();
            tmpRefAliasStr = string.Format("ZPAlias{0}", curRnd.Next(9999));
            if (!string.IsNullOrEmpty(sTopCellText))
            {
                tmpRefAliasStr = tmpRefAliasStr + "_" + sTopCellText.Trim();
            }
            tmpRefAliasStr = tmpRefAliasStr.Replace("!", "");
            tmpRefAliasStr = tmpRefAliasStr.Replace("r", "A");
            tmpRefAliasStr = tmpRefAliasStr.Replace("c", "B");
            DevExpress.ExpressApp.IObjectSpace tmpIObjectSpace = ZpmainRemoteClient.ZPApplication.CreateObjectSpace();
            DevExpress.ExpressApp.ShowViewParameters tmpShowViewParameters = new DevExpress.ExpressApp.ShowViewParameters();
            // An alias record is reused when one exists for the same parent, "=Sheet!" plus
            // transformed address, and alias kind. Only a new record gets the proposed name, so
            // reopening the dialog for the same range keeps the earlier name; SheetName is
            // refreshed either way.
            if (ZPUtils.ExcelBarMode == EnumExcelBarMode.ExcelBar4)
            {
                string tmpSheetRange=string.Concat("=",tmpCurSheetName,"!",sGPS);
                string sCriteria = string.Format("ZPPUBGZDGTPLItem.Oid='{0}' && SheetRange='{1}' && AudShtAlias={2}",srcOid,tmpSheetRange,(int)AudShtAlias);
                // The criteria combine the parent Oid, the SheetRange text and the alias kind as
                // an integer.
                ZPPUBGZDGTPLItemShtAlias tmpZPPUBGZDGTPLItemShtAlias = tmpIObjectSpace.FindObject<ZPPUBGZDGTPLItemShtAlias>(DevExpress.Data.Filtering.CriteriaOperator.Parse(sCriteria));
                if (tmpZPPUBGZDGTPLItemShtAlias == null)
                {
                    tmpZPPUBGZDGTPLItemShtAlias = new ZPPUBGZDGTPLItemShtAlias(((DevExpress.ExpressApp.Xpo.XPObjectSpace)tmpIObjectSpace).Session);
                    tmpZPPUBGZDGTPLItemShtAlias.AudShtAlias = AudShtAlias;
                    sCriteria = string.Format("Oid='{0}'",srcOid);
                    tmpZPPUBGZDGTPLItemShtAlias.ZPPUBGZDGTPLItem = tmpIObjectSpace.FindObject<ZPPUBGZDGTPLItem>(DevExpress.Data.Filtering.CriteriaOperator.Parse(sCriteria));
                    tmpZPPUBGZDGTPLItemShtAlias.SheetRange = tmpSheetRange;
                    tmpZPPUBGZDGTPLItemShtAlias.AliasName = tmpRefAliasStr;
                }
                tmpZPPUBGZDGTPLItemShtAlias.SheetName = tmpCurSheetName;
                
                tmpShowViewParameters.CreatedView = ZpmainRemoteClient.ZPApplication.CreateDetailView(tmpIObjectSpace, tmpZPPUBGZDGTPLItemShtAlias);
            }
            else
            {
                string tmpSheetRange = string.Concat("=",tmpCurSheetName,"!",sGPS);
                string sCriteria = string.Format("ZPPUBAUDGZDG.Oid='{0}' && SheetRange='{1}' && AudShtAlias={2}", srcOid, tmpSheetRange, (int)AudShtAlias);
                ZPPUBGZDGShtAlias myZPPUBGZDGShtAlias = tmpIObjectSpace.FindObject<ZPPUBGZDGShtAlias>(DevExpress.Data.Filtering.CriteriaOperator.Parse(sCriteria));
                if (myZPPUBGZDGShtAlias == null)
                {
                    myZPPUBGZDGShtAlias = tmpIObjectSpace.CreateObject<ZPPUBGZDGShtAlias>();
                    myZPPUBGZDGShtAlias.AudShtAlias = AudShtAlias;
                    sCriteria = string.Format("Oid='{0}'", srcOid);
                    myZPPUBGZDGShtAlias.ZPPUBAUDGZDG = tmpIObjectSpace.FindObject<ZPPUBAUDGZDG>(DevExpress.Data.Filtering.CriteriaOperator.Parse(sCriteria));
                    myZPPUBGZDGShtAlias.SheetRange = tmpSheetRange;
                    myZPPUBGZDGShtAlias.AliasName = tmpRefAliasStr;

                }
                myZPPUBGZDGShtAlias.SheetName = tmpCurSheetName;
                tmpShowViewParameters.CreatedView = ZpmainRemoteClient.ZPApplication.CreateDetailView(tmpIObjectSpace, myZPPUBGZDGShtAlias);
            }
            // The detail view is popped up, switched to edit mode and shown modally with the
            // accept handler wired.
            XafUtils.ZPPopupDVView(tmpShowViewParameters, EnumXAFWin.ExcelBarPopup);
            ((DevExpress.ExpressApp.DetailView)tmpShowViewParameters.CreatedView).ViewEditMode = DevExpress.ExpressApp.Editors.ViewEditMode.Edit;
            DevExpress.ExpressApp.SystemModule.DialogController tmpDialogController = new DevExpress.ExpressApp.SystemModule.DialogController();
            tmpDialogController.AcceptAction.Execute += new SimpleActionExecuteEventHandler(OffExcel_Alias_AcceptAction_Execute);
            tmpShowViewParameters.Controllers.Add(tmpDialogController);
            ZPUtilsCore.SetDialogController(tmpDialogController);
            ZpmainRemoteClient.ZPApplication.ShowViewStrategy.ShowView(tmpShowViewParameters, new ShowViewSource(null, null));
        }
        /// <summary>
        /// Lists alias records. In ExcelBar4, sName "9" lists every template alias of the item's
        /// master, "8" those of the item, and anything else those of the item on the active sheet.
        /// In ExcelBar8, "9" lists aliases of papers with the same project, account book and year,
        /// "8" this paper's, and anything else this paper's on the active sheet. A missing record
        /// leaves the criteria string empty.
        /// </summary>
        public static void OffExcel_Alias_Dis(string sName,string srcOid)
        {            
            DevExpress.ExpressApp.IObjectSpace CurObjectSpace;
            CurObjectSpace = ZpmainRemoteClient.ZPApplication.CreateObjectSpace();
            string tmpsheetname = string.Empty;
            if (QZZPExcel == EnumDocEditType.ZPExcel)
            {
                try
                {
                    curWorkbookView.GetLock();
                    tmpsheetname = curWorkbookView.ActiveWorksheet.Name;

                }
                finally
                {
                    curWorkbookView.ReleaseLock();
                }
            }
            else if (MSOfficeBZ)
            {
                tmpsheetname = activeWorksheet.Name;
            }
            if (ZPUtils.ExcelBarMode == EnumExcelBarMode.ExcelBar4)
            {
                string sCriteria = string.Format("Oid='{0}'", srcOid);
                ZPPUBGZDGTPLItem curZPPUBGZDGTPLItem = CurObjectSpace.FindObject<ZPPUBGZDGTPLItem>(DevExpress.Data.Filtering.CriteriaOperator.Parse(sCriteria));
                string strAliasCriteria = "";
                if (curZPPUBGZDGTPLItem != null)
                {
                    if (sName == "9")
                    {
                        strAliasCriteria = string.Format("ZPPUBGZDGTPLMaster.Oid='{0}'", curZPPUBGZDGTPLItem.ZPPUBGZDGTPLMaster.Oid.ToString());
                    }
                    else if (sName == "8")
                    {
                        strAliasCriteria = string.Format("ZPPUBGZDGTPLItem.Oid='{0}'", curZPPUBGZDGTPLItem.Oid.ToString());
                    }
                    else
                    {
                        strAliasCriteria = string.Format("ZPPUBGZDGTPLItem.Oid='{0}' && SheetName='{1}'", curZPPUBGZDGTPLItem.Oid.ToString(), tmpsheetname);
                    }
                }
                XafUtils.ShowListObject(CurObjectSpace, typeof(ZPPUBGZDGTPLItemShtAlias),
                   "ZPPUBGZDGTPLItemShtAlias_ListView", strAliasCriteria, true, false);
            }
            else if (ZPUtils.ExcelBarMode == EnumExcelBarMode.ExcelBar8)
            {
                string sCriteria = string.Format("Oid='{0}'", srcOid);
                ZPPUBAUDGZDG curZPPUBGZDGTPLItem = CurObjectSpace.FindObject<ZPPUBAUDGZDG>(DevExpress.Data.Filtering.CriteriaOperator.Parse(sCriteria));
                string strAliasCriteria = "";
                if (curZPPUBGZDGTPLItem != null)
                {
                    if (sName == "9")
                    {
                        strAliasCriteria = string.Format("[ZPPUBAUDGZDG.ZPPUBDBCWCX]='{0}' && [ZPPUBAUDGZDG.ZPAUDAccountBookOid]='{1}' &&  [ZPPUBAUDGZDG.Year]={2} "
                            ,curZPPUBGZDGTPLItem.ZPPUBDBCWCX, curZPPUBGZDGTPLItem.ZPAUDAccountBookOid, curZPPUBGZDGTPLItem.Year);
                    }
                    else if (sName == "8")
                    {
                        strAliasCriteria = string.Format("ZPPUBAUDGZDG.Oid='{0}'", curZPPUBGZDGTPLItem.Oid.ToString());
                    }
                    else
                    {
                        strAliasCriteria = string.Format("ZPPUBAUDGZDG.Oid='{0}' && SheetName='{1}'", curZPPUBGZDGTPLItem.Oid.ToString(), tmpsheetname);
                    }
                }
                XafUtils.ShowListObject(CurObjectSpace, typeof(ZPPUBGZDGShtAlias),
                    "ZPPUBGZDGShtAlias_ListView", strAliasCriteria, true, false);
            }
        }
        //从文本向上得到前面连续文本
        public static string Get_Cell_TopText(Excel.Range usedRange, int row, int col)
        {

            // Returns the trimmed cell text. When the cell above is merged and shows different
            // non-empty text, that text and "|" are put in front. Example: row 3 "Debit" under
            // merged "Amount" gives "Amount|Debit". Only one level up is checked, and an empty
            // cell returns empty.
            string impStr = Get_Range_NoTrimString(usedRange, row, col);
            if (!string.IsNullOrEmpty(impStr))
            {
                impStr = impStr.Trim();
                if (row > 1)
                {
                    Excel.Range curRange = usedRange[row - 1, col];
                    if (curRange.MergeCells)
                    {
                        string secondStr = Get_Range_NoTrimString(usedRange, row - 1, col);
                        if (!string.IsNullOrEmpty(secondStr))
                        {
                            if (secondStr != impStr)
                            {
                                impStr = secondStr + "|" + impStr;
                            }
                        }
                    }
                }
            }
            return impStr;
        }


        /// <summary>
        /// Returns only the header row found by Get_HeadRowfootRow.
        /// </summary>
        public static int Get_HeadRow(Excel.Range usedRange)
        {
            int headRow = 0;
            int footRow = 0;
            int BjRow = 0;
            Get_HeadRowfootRow(usedRange, ref headRow, ref footRow, ref BjRow);
            return headRow;
        }
        //查找第一个有效列下面的连续团体行最大行数
        public static void Get_HeadRowfootRow(Excel.Range usedRange, ref int headRow, ref int footRow, ref int bjRow)
        {
            // Scans rows 1 to MaxRow once Get_ValidRowCol has narrowed the area. Each row starts
            // as wz, becomes hz at its first non-empty cell passing ZPUtilsCore.HZcheck, and
            // becomes compute if a later cell fails. headRow is the last hz row with at least two
            // distinct texts found before footRow is set. footRow is the first non-wz row at least
            // two rows below headRow, and bjRow the last non-wz row.
            int MaxRow = usedRange.Rows.Count;
            int MaxCol = usedRange.Columns.Count;
            string strValue = string.Empty;
            string CellText = string.Empty;
            EnumExcelRowTest EnumExcelRowTest_VAR;

            Get_ValidRowCol(usedRange, ref MaxRow, ref MaxCol);

            for (int tmpRow = 1; tmpRow <= MaxRow; tmpRow++)
            {
                EnumExcelRowTest_VAR = EnumExcelRowTest.wz;
                CellText = string.Empty;
                for (int tmpCol = 1; tmpCol <= MaxCol; tmpCol++)
                {
                    strValue = Get_Range_Text0(usedRange, tmpRow, tmpCol);
                    if (!string.IsNullOrEmpty(strValue) && ZPUtilsCore.HZcheck((strValue)))
                    {
                        if (EnumExcelRowTest_VAR == EnumExcelRowTest.wz)
                        {
                            EnumExcelRowTest_VAR = EnumExcelRowTest.hz;
                        }
                        // Distinct texts are collected as "text;" entries, so ZPContainCount
                        // finding more than one ";" means two or more different texts.
                        if (!(CellText).Contains(strValue + ";"))
                        {
                            CellText = CellText + strValue + ";";
                        }
                    }
                    else
                    {
                        if (EnumExcelRowTest_VAR == EnumExcelRowTest.hz)
                        {
                            EnumExcelRowTest_VAR = EnumExcelRowTest.compute;
                        }
                    }
                }
                if (EnumExcelRowTest_VAR == EnumExcelRowTest.hz && footRow == 0)
                {
                    //大于两项内容
                    if (ZPUtilsCore.ZPContainCount(CellText, ';') > 1)
                    {
                        headRow = tmpRow;
                    }
                }
                if (EnumExcelRowTest_VAR != EnumExcelRowTest.wz)
                {
                    // 1 * 2 is 2, so with headRow 3 the first possible footRow is row 5.
                    if (headRow > 0 && tmpRow >= headRow + 1 * 2/*数据间隔大于两行*/ && footRow == 0)
                    {
                        footRow = tmpRow;
                    }
                    bjRow = tmpRow;
                }
            }
        }
        /// <summary>
        /// Narrows the scan area, looking at no more than the first 26 columns and 200 rows. MaxCol
        /// becomes one more than the rightmost column with text. MaxRow becomes one more than the
        /// lowest row with text in columns 1 to MaxCol. Example: last text in column E and row 120
        /// gives MaxCol 6 and MaxRow 121. When nothing is found, both keep the full used-range
        /// counts.
        /// </summary>
        public static void Get_ValidRowCol(Excel.Range usedRange, ref int MaxRow, ref int MaxCol)
        {
            int maxExcelCol = usedRange.Columns.Count;
            int maxExcelRow = usedRange.Rows.Count;
            MaxCol = maxExcelCol;
            MaxRow = maxExcelRow;
            bool findBz = false;

            string tmpValue = string.Empty;
            bool isValidCol = false;
            if (maxExcelCol > 26)
            {
                maxExcelCol = 26;
            }

            if (maxExcelRow > 200)
            {
                maxExcelRow = 200;
            }

            for (int i = maxExcelCol; i >= 1; i--)
            {
                for (int j = 1; j <= maxExcelRow; j++)
                {
                    if (!string.IsNullOrEmpty(usedRange[j, i].Text.ToString()))
                    {
                        MaxCol = i + 1;
                        findBz = true;
                        break;
                    }
                }
                if (findBz)
                {
                    break;
                }
            }
            // MaxCol is below 2 only when nothing was found in a one-column range; it is then set
            // to the capped column count.
            if (MaxCol < Convert.ToInt16(2))
            {
                MaxCol = maxExcelCol;
            }
            findBz = false;
            for (int i = maxExcelRow; i >= 1; i--)
            {
                for (int j = 1; j <= MaxCol; j++)
                {
                    if (!string.IsNullOrEmpty(usedRange[i, j].Text.ToString()))
                    {
                        MaxRow = i + 1;
                        findBz = true;
                        break;
                    }
                }
                if (findBz)
                {
                    break;
                }
            }
        }
        /// <summary>
        /// Treats a displayed "0" or "0.00" as empty; other zero spellings such as "0.0" are kept.
        /// </summary>
        public static string Get_Range_Text0(Excel.Range usedRange, int row, int col)
        {
            string tmpStr = Get_Range_String(usedRange, row, col);
            if (tmpStr == "0" || tmpStr == "0.00")
            {
                tmpStr = "";
            }
            return tmpStr;
        }

        /// <summary>
        /// Reads a cell as a decimal: first from its value, then from its displayed text cleaned by
        /// ZPUtilsCore.Del_Decimal_Str, and 0 if that also fails. An empty cell's null value
        /// converts to 0, and a negative col gives 0.
        /// </summary>
        public static decimal Get_Range_decimal(Excel.Range usedRange, int row, int col)
        {
            if (col < 0)
            {
                decimal p0 = Convert.ToDecimal(0.00);
                return p0;
            }
            Excel.Range curRange = usedRange[row, col];
            object tmpobj=curRange.get_Value(missing);
            try
            {
                decimal tmpdddda = Convert.ToDecimal(tmpobj);
                return tmpdddda;
            }
            catch
            {
                try
                {                                  
                    decimal tDecimal = Convert.ToDecimal(ZPUtilsCore.Del_Decimal_Str(ZPUtilsCore.ZPObjToString(curRange.Text)));
                    return tDecimal;
                }
                catch
                {
                    return Convert.ToDecimal(0.00);
                }
            }
        }
        /// <summary>
        /// Decides whether a parsed formula's account can be used; only templates whose AudQSMBLX
        /// has the numeric value 1002 or 1005 are checked. In ExcelBar9 or OffExcelEditor_HB mode
        /// with a current merge paper set, Test_HBBBFZ in ZPUtilsaudHB decides, a null answer
        /// meaning false; with no such paper the result is true. Otherwise the code must exist as a
        /// ZPPUBAUDFZ with AudFZRDG=4 in the current year's ZJBB class.
        /// </summary>
        public static bool Test_ZPPUBQSGSBDS_JX(ZPPUBQSGSBDS_JX curZPPUBQSGSBDS_JX, EnumExcelMakeModel ExcelMakeModel,DevExpress.ExpressApp.IObjectSpace tmpObjectSpace)
        {
            bool result=true;
            if ((int)curZPPUBQSGSBDS_JX.ZPPUBQSGSMb.AudQSMBLX == 1002 ||
                (int)curZPPUBQSGSBDS_JX.ZPPUBQSGSMb.AudQSMBLX == 1005)
            {
                if (ZPUtils.ExcelBarMode == EnumExcelBarMode.ExcelBar9||ExcelMakeModel==EnumExcelMakeModel.OffExcelEditor_HB)
                {
                    if (GVar.SVar.CurrentZPPUBHBBBGZDGOid != Guid.Empty)
                    {
                        object val1 = null;
                        // The function is called by name in the ZPUtilsaudHB module and answers
                        // through the ref argument.
                        ZPUtilsFun.ZP_GetObject(EnumDll.ZPUtilsaudHB,"Test_HBBBFZ",curZPPUBQSGSBDS_JX.SelKmdm,tmpObjectSpace,ref val1);
                        if (val1 == null)
                        {
                            return false;
                        }
                        result = (bool)val1;
                    }
                }
                else
                {
                    // The ZJBB class for GVar.SVar.CaclEndYear scopes the existence count.
                    Guid ZJBB_SearchClass = ZPUtilsFunOpen.Get_ZJBB(tmpObjectSpace, GVar.SVar.CaclEndYear);
                    string tmpCriteria=string.Format("[ZPPUBAUDZJBB_SearchClass]='{0}' && [Code]='{1}' && AudFZRDG=4",ZJBB_SearchClass,curZPPUBQSGSBDS_JX.SelKmdm);
                    result =ZPUtilsSession.Count_Exist(((DevExpress.ExpressApp.Xpo.XPObjectSpace)tmpObjectSpace).Session, typeof(ZPPUBAUDFZ), tmpCriteria);
                }
            }
            return result;
        }
        /// <summary>
        /// Copies the named sheets from another Excel file into curProFileName using a separate
        /// Excel instance with alerts off. Each source sheet whose name is in listSheetName is
        /// copied after the sheet at position tmpInt1, which starts at the interop active sheet's
        /// index and moves by one per copy. The target is saved to the same path, both books are
        /// closed, and the instance is quit in finally.
        /// </summary>
        public static void SheetCopyFromOther_ExcelFile_Pro(string impExcelFile,List<string> listSheetName)
        {
            List<string> tmpSheetNames= new List<string>();
            if (MSOfficeBZ)
            {
                for (int i = 1; i <= activeWorkbook.Sheets.Count; i++)
                {
                    Excel.Worksheet impworksheet = (Excel.Worksheet)activeWorkbook.Sheets[i]; 
                    tmpSheetNames.Add(impworksheet.Name);
                }
            }
            
            int tmpInt1 = 0;
            if (MSOfficeBZ)
            {
                tmpInt1 = activeWorksheet.Index;
            }

            Excel.Application excelApp = new Excel.Application();
            excelApp.DisplayAlerts = false;//不显示用户提示对话框  
            excelApp.AlertBeforeOverwriting = false;
            Excel.Workbook excelBook=null;
            // The target is opened from curProFileName in this instance rather than taken from
            // activeWorkbook; only the starting index comes from the interop active sheet.
            Excel.Workbook curBook = excelApp.Workbooks.Open(
                curProFileName, missing, missing, missing, missing,
                   missing, missing, missing, missing, missing, missing,
                   missing, missing, missing, missing);
            try
            {
                excelBook = excelApp.Workbooks.Open(
                    impExcelFile , missing, missing, missing, missing,
                        missing, missing, missing, missing, missing,
                        missing, missing, missing, missing, missing);
                for (int i = 1; i <= excelBook.Sheets.Count; i++)
                {
                    Excel.Worksheet impworksheet = excelBook.Sheets[i] as Excel.Worksheet;
                    string tmpsheetName = impworksheet.Name;
                    foreach (string tmpSheetName in listSheetName)
                    {
                        string DGMCtmp = tmpSheetName;
                        string sWhere = string.Empty;
                        if (tmpsheetName == DGMCtmp)
                        {
                            // Example: active sheet index 3 and names A and B put A at position 4
                            // and B at 5. A name listed twice in listSheetName is copied twice.
                            impworksheet.Copy(missing, curBook.Sheets[tmpInt1]);
                            tmpInt1++;
                            DGMCtmp=((Excel.Worksheet)curBook.Sheets[tmpInt1]).Name;
                            tmpSheetNames.Add(DGMCtmp);
                            ZpmainRemoteClient.UserShareStr = "1";
                        }
                    }
                }
                curBook.SaveAs(curProFileName, missing, missing, missing,
                    missing, missing, Excel.XlSaveAsAccessMode.xlNoChange, missing,
                    missing, missing, missing, missing);
                excelBook.Close(missing, missing, missing);
                curBook.Close(missing, missing, missing);
                excelBook = null;
                curBook = null;
            }
            catch(Exception ex)
            {
                ZPUtilsCore.ZPShowErrMessage("Excel复制错误:" + ex.Message);
            }
            finally
            {
                try
                {
                    // Quit runs after success or error, and its own failure is ignored.
                    excelApp.Quit();
                    excelApp = null;
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Writes the interop workbook's content back to persistent objects, for Excel documents
        /// only. ExcelBar15, 16 and 17 map cells to fields of report objects, and ExcelBar4 syncs
        /// the template item's sheet records with the workbook's sheets. ExcelBar8 with gzdgBZ true
        /// syncs the paper's sheet records and then imports values of ZPAlias names. Other
        /// combinations do nothing; each path works in one new object space and commits it.
        /// </summary>
        public static void Run_OffSaveSheetAndAlias(string srcOid,bool gzdgBZ)
        {
            if (DocType != EnumDocType.Excel)
            {
                return;
            }
            DevExpress.ExpressApp.IObjectSpace tmpIObjectSpace = ZpmainRemoteClient.ZPApplication.CreateObjectSpace();
            string myImpStr;

            if (ZPUtils.ExcelBarMode == EnumExcelBarMode.ExcelBar15 ||
                ZPUtils.ExcelBarMode == EnumExcelBarMode.ExcelBar16 ||
                ZPUtils.ExcelBarMode == EnumExcelBarMode.ExcelBar17)
            {
                Dictionary<string, ZPLiteBase> tmpZPLiteBaseDict = new Dictionary<string, ZPLiteBase>(StringComparer.Ordinal);
                object tmpObject = null;
                object tmpObject1 = null;
                object tmpObject2 = null;
                // The Module_Office function WZSJ_BB_Dict returns, through the ref arguments, the
                // target object, the existing detail rows keyed by text, and the report kind. A
                // null target stops the method.
                ZPUtilsFun.ZP_GetObject(EnumDll.Module_Office, "WZSJ_BB_Dict", tmpIObjectSpace, ZPUtils.ExcelBarMode, srcOid, ref tmpObject, ref tmpObject1, ref tmpObject2);
                if (tmpObject == null)
                {
                    return;
                }
                ZPLiteBase tmpOutZPLiteBase = (ZPLiteBase)tmpObject;
                tmpZPLiteBaseDict = (Dictionary<string, ZPLiteBase>)tmpObject1;

                ZPLiteBase curWZSJ_ZPLiteBase = null;
                EnumWZSJBBLX curEnumWZSJBBLX = (EnumWZSJBBLX)tmpObject2;
                string strStringCriteria = string.Format("WZSJBBLX='{0}'", curEnumWZSJBBLX);
                // Cell mappings for the report kind, sorted by field. The first mapping per field
                // is kept, and the first in sort order gives the starting row.
                DevExpress.Xpo.XPCollection<ZPPUBZHGLBBMBSZ> datasZPPUBZHGLBBMBSZs = new DevExpress.Xpo.XPCollection<ZPPUBZHGLBBMBSZ>
                    (((DevExpress.ExpressApp.Xpo.XPObjectSpace)tmpIObjectSpace).Session, DevExpress.Data.Filtering.CriteriaOperator.Parse(strStringCriteria),
                    new DevExpress.Xpo.SortProperty("WZSJBBZD", DevExpress.Xpo.DB.SortingDirection.Ascending));
                Dictionary<EnumWZSJBBZD, ZPPUBZHGLBBMBSZ> myZPPUBZHGLBBMBSZDict = new Dictionary<EnumWZSJBBZD, ZPPUBZHGLBBMBSZ>();
                ZPPUBZHGLBBMBSZ tmpZPPUBZHGLBBMBSZ = null;

                // Mapping rows and columns are one-based indexes into the active sheet's used
                // range.
                Excel.Range usedRange = activeWorksheet.UsedRange;
                if (MSOfficeBZ)
                {
                    usedRange = activeWorksheet.UsedRange;
                }
                //用于定位开始行
                ZPPUBZHGLBBMBSZ SEQ_ZPPUBZHGLBBMBSZ = null;
                foreach (ZPPUBZHGLBBMBSZ myZPPUBZHGLBBMBSZ in datasZPPUBZHGLBBMBSZs)
                {
                    if (!myZPPUBZHGLBBMBSZDict.ContainsKey(myZPPUBZHGLBBMBSZ.WZSJBBZD))
                    {
                        myZPPUBZHGLBBMBSZDict.Add(myZPPUBZHGLBBMBSZ.WZSJBBZD, myZPPUBZHGLBBMBSZ);
                    }
                    if (SEQ_ZPPUBZHGLBBMBSZ == null)
                    {
                        SEQ_ZPPUBZHGLBBMBSZ = myZPPUBZHGLBBMBSZ;
                    }
                }
                // No mapping for this kind means nothing to import.
                if (myZPPUBZHGLBBMBSZDict.Count == 0)
                {
                    return;
                }
                Type tmpRef_Type = null;
                // GSSB_B reads single header cells into the target object. The property name is
                // WZSJBBZD_MC without its first three characters; names containing "_S" get text
                // and others a decimal. Example: "ab_Qty" sets Qty from the cell's decimal and
                // "ab_Name_S" sets Name_S from its text. Cells are read only when MSOfficeBZ is
                // true.
                if (curEnumWZSJBBLX == EnumWZSJBBLX.GSSB_B)
                {
                    foreach (KeyValuePair<EnumWZSJBBZD, ZPPUBZHGLBBMBSZ> kvp in myZPPUBZHGLBBMBSZDict)
                    {
                        int tmpInt1 = 0;
                        int tmpInt2 = -1;
                        tmpZPPUBZHGLBBMBSZ = kvp.Value;
                        tmpInt1 = tmpZPPUBZHGLBBMBSZ.ExcelRow;
                        tmpInt2 = (int)tmpZPPUBZHGLBBMBSZ.ExcelCol;
                        if (tmpInt2 >= 0 && tmpInt1 >= 0)
                        {
                            myImpStr = tmpZPPUBZHGLBBMBSZ.WZSJBBZD_MC;
                            myImpStr = myImpStr.Substring(3);
                            if (MSOfficeBZ)
                            {
                                if (myImpStr.Contains("_S"))
                                {
                                    string impSBDS = Get_Range_Text0(usedRange, tmpInt1, tmpInt2);
                                    tmpOutZPLiteBase.SetMemberValue(myImpStr, impSBDS);
                                }
                                else
                                {
                                    decimal impSBDS = Get_Range_decimal(usedRange, tmpInt1, tmpInt2);
                                    tmpOutZPLiteBase.SetMemberValue(myImpStr, impSBDS);
                                }
                            }
                        }
                    }
                }
                else if (curEnumWZSJBBLX == EnumWZSJBBLX.CGXX)
                {
                    // CGXX: each data row from the start row becomes a detail object keyed by its
                    // row number. Rows without text in the KCCGFZYP_MC column, rows reading "合计"
                    // and rows whose WZXH value is zero are skipped. The WZXH, CKBH and PH
                    // mappings are read with the indexer, so they must exist.
                    int curSEQ_ExcelRow = SEQ_ZPPUBZHGLBBMBSZ.ExcelRow;
                    tmpRef_Type = ZPUtilsEnum.ZPGetClassType(EnumClass.ZPPUBZHGLWZCXXFile_WZComponent);
                    if (MSOfficeBZ)
                    {
                        for (int i = curSEQ_ExcelRow; i < usedRange.Rows.Count; i++)
                        {
                            string tmpSEQ = "";
                            EnumExcelCol tmpEnumExcelCol = myZPPUBZHGLBBMBSZDict.ContainsKey(EnumWZSJBBZD.KCCGFZYP_MC) ? myZPPUBZHGLBBMBSZDict[EnumWZSJBBZD.KCCGFZYP_MC].ExcelCol : EnumExcelCol.Null;
                            if (tmpEnumExcelCol == EnumExcelCol.Null)
                            {
                                ZPUtilsCore.ZPShowErrMessage("需要先设置品名！");
                                return;
                            }
                            tmpSEQ = Get_Range_Text0(usedRange, i, (int)tmpEnumExcelCol);
                            if (string.IsNullOrEmpty(tmpSEQ))
                            {
                                continue;
                            }
                            if (tmpSEQ.Trim() == "合计")
                            {
                                continue;
                            }

                            tmpEnumExcelCol = myZPPUBZHGLBBMBSZDict[EnumWZSJBBZD.WZXH].ExcelCol;
                            if (ZPUtils.ZPTestJE00(Get_Range_decimal(usedRange, i, (int)tmpEnumExcelCol)))
                            {
                                continue;
                            }
                            tmpEnumExcelCol = myZPPUBZHGLBBMBSZDict[EnumWZSJBBZD.CKBH].ExcelCol;
                            string impstr1 = string.Empty;
                            if (tmpEnumExcelCol != EnumExcelCol.Null)
                            {
                                impstr1 = Get_Range_Text0(usedRange, i, (int)tmpEnumExcelCol);
                            }
                            tmpEnumExcelCol = myZPPUBZHGLBBMBSZDict[EnumWZSJBBZD.PH].ExcelCol;
                            string impstr2 = string.Empty;
                            if (tmpEnumExcelCol != EnumExcelCol.Null)
                            {
                                impstr2 = Get_Range_Text0(usedRange, i, (int)tmpEnumExcelCol);
                            }
                            string tmpDictKey = i.ToString();
                            // Existing rows keyed by row number are reused and new ones are linked
                            // to the target. ZPPUBSYSFlag is set to 0 for every row read, and rows
                            // still holding 99 afterwards are deleted below.
                            if (!tmpZPLiteBaseDict.ContainsKey(tmpDictKey))
                            {
                                curWZSJ_ZPLiteBase = (ZPLiteBase)tmpIObjectSpace.CreateObject(tmpRef_Type);
                                curWZSJ_ZPLiteBase.SetMemberValue("ZPPUBZHGLWZCXXFile_WZ", tmpOutZPLiteBase);
                                tmpZPLiteBaseDict.Add(tmpDictKey, curWZSJ_ZPLiteBase);
                            }
                            else
                            {
                                curWZSJ_ZPLiteBase = tmpZPLiteBaseDict[tmpDictKey];
                            }
                            curWZSJ_ZPLiteBase.SetMemberValue("SeqId", i);
                            curWZSJ_ZPLiteBase.ZPPUBSYSFlag = 0;
                            foreach (KeyValuePair<EnumWZSJBBZD, ZPPUBZHGLBBMBSZ> kvp in myZPPUBZHGLBBMBSZDict)
                            {
                                tmpZPPUBZHGLBBMBSZ = kvp.Value;
                                int tmpInt2 = (int)tmpZPPUBZHGLBBMBSZ.ExcelCol;
                                if (tmpInt2 >= 0)
                                {
                                    myImpStr = tmpZPPUBZHGLBBMBSZ.WZSJBBZD_MC;
                                    myImpStr = myImpStr.Substring(3);
                                    if (myImpStr.Contains("_S"))
                                    {
                                        string impSBDS = Get_Range_Text0(usedRange, i, tmpInt2);
                                        curWZSJ_ZPLiteBase.SetMemberValue(myImpStr, impSBDS);
                                    }
                                    else
                                    {
                                        decimal impSBDS = Get_Range_decimal(usedRange, i, tmpInt2);
                                        curWZSJ_ZPLiteBase.SetMemberValue(myImpStr, impSBDS);
                                    }
                                }
                            }
                        }
                    }
                }
                else if (curEnumWZSJBBLX == EnumWZSJBBLX.WLBH)
                {
                    // WLBH: the SDSQSHTZ mapping's Remark marks where the audited section begins.
                    // The last row whose CGXM_MC cell equals Remark is found, and that mapping's
                    // ExcelRow is added to it. Example: Remark found at row 20 with ExcelRow 2
                    // makes row 22 the first audited row, so a decimal field "Amt" on row 25 is
                    // written to "AmtD".
                    int curSEQ_ExcelRow = SEQ_ZPPUBZHGLBBMBSZ.ExcelRow;
                    tmpRef_Type = ZPUtilsEnum.ZPGetClassType(EnumClass.ZPPUBZHGLWZCXXJ_WZComponent);
                    ZPPUBZHGLBBMBSZ tmpszpphbbbgzdg = myZPPUBZHGLBBMBSZDict.ContainsKey(EnumWZSJBBZD.SDSQSHTZ) ? myZPPUBZHGLBBMBSZDict[EnumWZSJBBZD.SDSQSHTZ] : null;
                    if (tmpszpphbbbgzdg == null || string.IsNullOrEmpty(tmpszpphbbbgzdg.Remark))
                    {
                        ZPUtilsCore.ZPShowErrMessage("需要先完整设置:审定数起始行特征！");
                        return;
                    }
                    int curIndex_Start = -1; //采购项目列
                    EnumExcelCol curEnumExcelCol = myZPPUBZHGLBBMBSZDict[EnumWZSJBBZD.CGXM_MC].ExcelCol;
                    for (int i = curSEQ_ExcelRow; i < usedRange.Rows.Count; i++)
                    {
                        string tmppd = Get_Range_Text0(usedRange, i, (int)curEnumExcelCol);
                        //审定表开始行
                        if (!string.IsNullOrEmpty(tmppd))
                        {
                            if (tmppd == tmpszpphbbbgzdg.Remark)
                            {
                                curIndex_Start = i;
                            }
                        }
                    }
                    if (curIndex_Start < 0)
                    {
                        ZPUtilsCore.ZPShowErrMessage("采购项目列没有找到字符：" + tmpszpphbbbgzdg.Remark);
                        return;
                    }
                    curIndex_Start = curIndex_Start + tmpszpphbbbgzdg.ExcelRow; //跳过注释行
                    if (MSOfficeBZ)
                    {
                        for (int i = curSEQ_ExcelRow; i < usedRange.Rows.Count; i++)
                        {
                            string impStr_ZJ = "";
                            string impStr_PH = "";
                            string impStr_NO = "";
                            curEnumExcelCol = myZPPUBZHGLBBMBSZDict[EnumWZSJBBZD.CGXM_MC].ExcelCol;
                            if (curEnumExcelCol == EnumExcelCol.Null)
                            {
                                ZPUtilsCore.ZPShowErrMessage("需要先设置采购项目！");
                                return;
                            }
                            impStr_ZJ = Get_Range_Text0(usedRange, i, (int)curEnumExcelCol);
                            if (string.IsNullOrEmpty(impStr_ZJ))
                            {
                                continue;
                            }
                            if (impStr_ZJ.Replace(" ", "") == "合计")
                            {
                                continue;
                            }

                            curEnumExcelCol = myZPPUBZHGLBBMBSZDict[EnumWZSJBBZD.WZJE_BQ].ExcelCol;
                            if (ZPUtils.ZPTestJE00(Get_Range_decimal(usedRange, i, (int)curEnumExcelCol)))
                            {
                                continue;
                            }

                            curEnumExcelCol = myZPPUBZHGLBBMBSZDict[EnumWZSJBBZD.CGPH_A].ExcelCol;
                            if (curEnumExcelCol != EnumExcelCol.Null)
                            {
                                impStr_PH = Get_Range_Text0(usedRange, i, (int)curEnumExcelCol);
                            }
                            curEnumExcelCol = myZPPUBZHGLBBMBSZDict[EnumWZSJBBZD.CGBH_A].ExcelCol;
                            if (curEnumExcelCol != EnumExcelCol.Null)
                            {
                                impStr_NO = Get_Range_Text0(usedRange, i, (int)curEnumExcelCol);
                            }

                            // Rows are keyed by number, name and batch joined with "~", so two
                            // rows with the same three texts update one object and the later row
                            // wins.
                            string tmpDictKey = impStr_NO + "~" + impStr_ZJ + "~" + impStr_PH;
                            if (!tmpZPLiteBaseDict.ContainsKey(tmpDictKey))
                            {
                                curWZSJ_ZPLiteBase = (ZPLiteBase)tmpIObjectSpace.CreateObject(tmpRef_Type);
                                curWZSJ_ZPLiteBase.SetMemberValue("ZPPUBZHGLWZCXXJ_WZ", tmpOutZPLiteBase);
                                tmpZPLiteBaseDict.Add(tmpDictKey, curWZSJ_ZPLiteBase);
                            }
                            else
                            {
                                curWZSJ_ZPLiteBase = tmpZPLiteBaseDict[tmpDictKey];
                            }
                            curWZSJ_ZPLiteBase.SetMemberValue("SeqId", i);
                            curWZSJ_ZPLiteBase.ZPPUBSYSFlag = 0;
                            foreach (KeyValuePair<EnumWZSJBBZD, ZPPUBZHGLBBMBSZ> kvp in myZPPUBZHGLBBMBSZDict)
                            {
                                tmpZPPUBZHGLBBMBSZ = kvp.Value;
                                // The marker mapping itself is not a data column.
                                if (kvp.Key == EnumWZSJBBZD.SDSQSHTZ)
                                {
                                    continue;
                                }
                                int tmpInt2 = (int)tmpZPPUBZHGLBBMBSZ.ExcelCol;
                                if (tmpInt2 >= 0)
                                {
                                    myImpStr = tmpZPPUBZHGLBBMBSZ.WZSJBBZD_MC;
                                    myImpStr = myImpStr.Substring(3);
                                    if (myImpStr.Contains("_S"))//字符串
                                    {
                                        string impSBDS = Get_Range_Text0(usedRange, i, tmpInt2);
                                        // Among text fields only WZJE_LJ gets the "D" suffix in
                                        // the audited section, while every decimal field does.
                                        if (kvp.Key == EnumWZSJBBZD.WZJE_LJ)
                                        {
                                            if (i < curIndex_Start)
                                            {
                                                curWZSJ_ZPLiteBase.SetMemberValue(myImpStr, impSBDS);
                                            }
                                            else
                                            {
                                                myImpStr = myImpStr + "D";
                                                curWZSJ_ZPLiteBase.SetMemberValue(myImpStr, impSBDS);
                                            }
                                        }
                                        else
                                        {
                                            curWZSJ_ZPLiteBase.SetMemberValue(myImpStr, impSBDS);
                                        }
                                    }
                                    else
                                    {
                                        decimal impSBDS = Get_Range_decimal(usedRange, i, tmpInt2);
                                        if (i < curIndex_Start)
                                        {
                                            curWZSJ_ZPLiteBase.SetMemberValue(myImpStr, impSBDS);
                                        }
                                        else
                                        {
                                            myImpStr = myImpStr + "D";
                                            curWZSJ_ZPLiteBase.SetMemberValue(myImpStr, impSBDS);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // Changes are committed first; then rows still flagged 99 are removed by a fast
                // criteria delete on their Oids and the table is marked for refresh.
                tmpIObjectSpace.CommitChanges();
                if (curEnumWZSJBBLX == EnumWZSJBBLX.CGXX ||
                    curEnumWZSJBBLX == EnumWZSJBBLX.WLBH)
                {
                    ArrayList tmpArrayList = new ArrayList();
                    foreach (ZPLiteBase ds in tmpZPLiteBaseDict.Values)
                    {
                        if (ds.ZPPUBSYSFlag == 99)
                        {
                            tmpArrayList.Add(ds.Oid);
                        }
                    }
                    if (tmpArrayList.Count > 0)
                    {
                        DevExpress.Data.Filtering.CriteriaOperator impDCriteriaOperator = new DevExpress.Data.Filtering.InOperator("Oid", tmpArrayList);
                        ZPUtilsSession.ZPFastDelDb(tmpRef_Type, impDCriteriaOperator);
                    }
                    ZPUtilsCore.SetRefreshTable(tmpRef_Type);
                }
                return;
            }

            // ExcelBar4: sheet records are matched to workbook sheets by exact name. Records with
            // no matching sheet are deleted, and sheets with no record get a new one whose SeqId
            // is the sheet index. A sheet whose "索引号" comment cell has text sets the record's
            // Code.
            if (ZPUtils.ExcelBarMode == EnumExcelBarMode.ExcelBar4)
            {
                string sCriteria = string.Format("Oid='{0}'", srcOid);
                ZPPUBGZDGTPLItem tmpZPPUBGZDGTPLItem = tmpIObjectSpace.FindObject<ZPPUBGZDGTPLItem>(DevExpress.Data.Filtering.CriteriaOperator.Parse(sCriteria));
                if (tmpZPPUBGZDGTPLItem == null)
                {
                    return;
                }
                Dictionary<string, ZPPUBGZDGTPLItemSheet> tmpZPPUBGZDGTPLItemSheetDict = new Dictionary<string, ZPPUBGZDGTPLItemSheet>(StringComparer.Ordinal);
                sCriteria = string.Format("[ZPPUBGZDGTPLItem]='{0}'", tmpZPPUBGZDGTPLItem.Oid);
                DevExpress.Xpo.XPCollection<ZPPUBGZDGTPLItemSheet> TMP_XPCollection = new DevExpress.Xpo.XPCollection<ZPPUBGZDGTPLItemSheet>(((DevExpress.ExpressApp.Xpo.XPObjectSpace)tmpIObjectSpace).Session, DevExpress.Data.Filtering.CriteriaOperator.Parse(sCriteria));
                List<object> delZPPUBGZDGTPLItemSheetList = new List<object>();
                ZPPUBGZDGTPLItemSheet curZPPUBGZDGTPLItemSheet;
                foreach (ZPPUBGZDGTPLItemSheet myZPPUBGZDGTPLItemSheet in TMP_XPCollection)
                {
                    myImpStr = myZPPUBGZDGTPLItemSheet.SheetName;
                    if (!tmpZPPUBGZDGTPLItemSheetDict.ContainsKey(myImpStr))
                    {
                        tmpZPPUBGZDGTPLItemSheetDict.Add(myImpStr, myZPPUBGZDGTPLItemSheet);
                    }
                    bool addbz = true;
                    if (MSOfficeBZ)
                    {
                        for (int i = 1; i <= activeWorkbook.Sheets.Count; i++)
                        {
                            Excel.Worksheet impworksheet = (Excel.Worksheet)activeWorkbook.Sheets[i];
                            if (myImpStr == impworksheet.Name)
                            {
                                addbz = false;
                                break;
                            }
                        }
                    }
                    if (addbz)
                    {
                        delZPPUBGZDGTPLItemSheetList.Add(myZPPUBGZDGTPLItemSheet);
                    }
                }
                if (MSOfficeBZ)
                {
                    for (int i = 1; i <= activeWorkbook.Sheets.Count; i++)
                    {
                        Excel.Worksheet impworksheet = (Excel.Worksheet)activeWorkbook.Sheets[i];
                        myImpStr = impworksheet.Name;
                        if (!tmpZPPUBGZDGTPLItemSheetDict.ContainsKey(myImpStr))
                        {
                            curZPPUBGZDGTPLItemSheet = tmpIObjectSpace.CreateObject<ZPPUBGZDGTPLItemSheet>();
                            curZPPUBGZDGTPLItemSheet.SeqId = (uint)impworksheet.Index;
                            curZPPUBGZDGTPLItemSheet.SheetName = myImpStr;
                            curZPPUBGZDGTPLItemSheet.ZPPUBGZDGTPLItem = tmpZPPUBGZDGTPLItem;
                        }
                        else
                        {
                            curZPPUBGZDGTPLItemSheet = tmpZPPUBGZDGTPLItemSheetDict[myImpStr];
                        }
                        string impStr = Get_OffXYH(impworksheet);
                        if (!string.IsNullOrEmpty(impStr))
                        {
                            curZPPUBGZDGTPLItemSheet.Code = impStr;
                        }
                    }
                }

                if (delZPPUBGZDGTPLItemSheetList.Count > 0)
                {
                    foreach (ZPPUBGZDGTPLItemSheet curDelItem in delZPPUBGZDGTPLItemSheetList)
                    {
                        curDelItem.Delete();
                    }
                }
                tmpIObjectSpace.CommitChanges();
                return;
            }

            // ExcelBar8 with gzdgBZ true runs the same sheet sync on the paper's ZPPUBAUDGZDGSheet
            // records and commits it before the alias import.
            if (gzdgBZ && ZPUtils.ExcelBarMode == EnumExcelBarMode.ExcelBar8)
            {
                string sCriteria = string.Format("Oid='{0}'", srcOid);
                ZPPUBAUDGZDG tmpZPPUBGZDGTPLItem = tmpIObjectSpace.FindObject<ZPPUBAUDGZDG>(DevExpress.Data.Filtering.CriteriaOperator.Parse(sCriteria));
                if (tmpZPPUBGZDGTPLItem == null)
                {
                    return;
                }
                Dictionary<string, ZPPUBAUDGZDGSheet> tmpZPPUBGZDGTPLItemSheetDict = new Dictionary<string, ZPPUBAUDGZDGSheet>(StringComparer.Ordinal);
                sCriteria = string.Format("[ZPPUBAUDGZDG]='{0}'", tmpZPPUBGZDGTPLItem.Oid);
                DevExpress.Xpo.XPCollection<ZPPUBAUDGZDGSheet> TMP_XPCollection = new DevExpress.Xpo.XPCollection<ZPPUBAUDGZDGSheet>(((DevExpress.ExpressApp.Xpo.XPObjectSpace)tmpIObjectSpace).Session, DevExpress.Data.Filtering.CriteriaOperator.Parse(sCriteria));
                List<object> delZPPUBGZDGTPLItemSheetList = new List<object>();
                ZPPUBAUDGZDGSheet curZPPUBAUDGZDGSheet;
                foreach (ZPPUBAUDGZDGSheet myZPPUBGZDGTPLItemSheet in TMP_XPCollection)
                {
                    myImpStr = myZPPUBGZDGTPLItemSheet.SheetName;
                    if (!tmpZPPUBGZDGTPLItemSheetDict.ContainsKey(myImpStr))
                    {
                        tmpZPPUBGZDGTPLItemSheetDict.Add(myImpStr, myZPPUBGZDGTPLItemSheet);
                    }
                    bool addbz = true;
                    if (MSOfficeBZ)
                    {
                        for (int i = 1; i <= activeWorkbook.Sheets.Count; i++)
                        {
                            Excel.Worksheet impworksheet = (Excel.Worksheet)activeWorkbook.Sheets[i];
                            if (myImpStr == impworksheet.Name)
                            {
                                addbz = false;
                                break;
                            }
                        }
                    }
                    if (addbz)
                    {
                        delZPPUBGZDGTPLItemSheetList.Add(myZPPUBGZDGTPLItemSheet);
                    }
                }
                if (MSOfficeBZ)
                {
                    for (int i = 1; i <= activeWorkbook.Sheets.Count; i++)
                    {
                        Excel.Worksheet impworksheet = (Excel.Worksheet)activeWorkbook.Sheets[i];
                        myImpStr = impworksheet.Name;
                        if (!tmpZPPUBGZDGTPLItemSheetDict.ContainsKey(myImpStr))
                        {
                            curZPPUBAUDGZDGSheet = tmpIObjectSpace.CreateObject<ZPPUBAUDGZDGSheet>();
                            curZPPUBAUDGZDGSheet.SeqId = (uint)impworksheet.Index;
                            curZPPUBAUDGZDGSheet.SheetName = myImpStr;
                            curZPPUBAUDGZDGSheet.ZPPUBAUDGZDG = tmpZPPUBGZDGTPLItem;
                        }
                        else
                        {
                            curZPPUBAUDGZDGSheet = tmpZPPUBGZDGTPLItemSheetDict[myImpStr];
                        }
                        string impStr = Get_OffXYH(impworksheet);
                        if (!string.IsNullOrEmpty(impStr))
                        {
                            curZPPUBAUDGZDGSheet.Code = impStr;
                        }
                    }
                }

                if (delZPPUBGZDGTPLItemSheetList.Count > 0)
                {
                    foreach (ZPPUBAUDGZDGSheet curDelItem in delZPPUBGZDGTPLItemSheetList)
                    {
                        curDelItem.Delete();
                    }
                }
                tmpIObjectSpace.CommitChanges();


                // The alias import runs only when some workbook name contains "ZPAlias", the paper
                // has a template item with a master, and that item's AliasJLS is not 0.
                bool okBZ = false;
                if (MSOfficeBZ)
                {
                    foreach (Excel.Name MyName in activeWorkbook.Names)
                    {
                        if (MyName.Name.Contains("ZPAlias"))
                        {
                            okBZ = true;
                            break;
                        }
                    }
                }
                if (!okBZ)
                {
                    return;
                }

                if (tmpZPPUBGZDGTPLItem.ZPPUBGZDGTPLItem == null ||
                    tmpZPPUBGZDGTPLItem.ZPPUBGZDGTPLItem.Oid == Guid.Empty ||
                    tmpZPPUBGZDGTPLItem.ZPPUBGZDGTPLItem.ZPPUBGZDGTPLMaster == null)
                {
                    return;
                }
                if (tmpZPPUBGZDGTPLItem.ZPPUBGZDGTPLItem != null && tmpZPPUBGZDGTPLItem.ZPPUBGZDGTPLItem.AliasJLS == 0)
                {
                    return;
                }

                // Template alias definitions of the master are keyed by AliasName, keeping the
                // first. The paper's own alias records are keyed the same way, skipping empty
                // names.
                string strAliasCriteria = string.Format("ZPPUBGZDGTPLMaster.Oid='{0}'  ", tmpZPPUBGZDGTPLItem.ZPPUBGZDGTPLItem.ZPPUBGZDGTPLMaster.Oid.ToString());
                DevExpress.Xpo.XPCollection<ZPPUBGZDGTPLItemShtAlias> TMP_XPCollection_FMRefrence =
                    new DevExpress.Xpo.XPCollection<ZPPUBGZDGTPLItemShtAlias>(((DevExpress.ExpressApp.Xpo.XPObjectSpace)tmpIObjectSpace).Session, DevExpress.Data.Filtering.CriteriaOperator.Parse(strAliasCriteria));
                Dictionary<string, ZPPUBGZDGTPLItemShtAlias> tmpZPPUBGZDGTPLItemShtAliasDict = new Dictionary<string, ZPPUBGZDGTPLItemShtAlias>(StringComparer.Ordinal);
                string tmpLYB = string.Empty;
                foreach (ZPPUBGZDGTPLItemShtAlias tmpZPPUBGZDGTPLItemShtAlias in TMP_XPCollection_FMRefrence)
                {
                    tmpLYB = tmpZPPUBGZDGTPLItemShtAlias.AliasName;
                    if (!tmpZPPUBGZDGTPLItemShtAliasDict.ContainsKey(tmpLYB))
                    {
                        tmpZPPUBGZDGTPLItemShtAliasDict.Add(tmpLYB, tmpZPPUBGZDGTPLItemShtAlias);
                    }
                }

                sCriteria = string.Format("ZPPUBAUDGZDG.Oid='{0}'", tmpZPPUBGZDGTPLItem.Oid.ToString());
                DevExpress.Xpo.XPCollection<ZPPUBGZDGShtAlias> tmpZPPUBGZDGShtAlias =
                    new DevExpress.Xpo.XPCollection<ZPPUBGZDGShtAlias>(((DevExpress.ExpressApp.Xpo.XPObjectSpace)tmpIObjectSpace).Session, DevExpress.Data.Filtering.CriteriaOperator.Parse(sCriteria));
                Dictionary<string, ZPPUBGZDGShtAlias> tmpZPPUBGZDGShtAliasDict = new Dictionary<string, ZPPUBGZDGShtAlias>(StringComparer.Ordinal);
                foreach (ZPPUBGZDGShtAlias existingShtAlias in tmpZPPUBGZDGShtAlias)
                {
                    if (!string.IsNullOrEmpty(existingShtAlias.AliasName) && !tmpZPPUBGZDGShtAliasDict.ContainsKey(existingShtAlias.AliasName))
                    {
                        tmpZPPUBGZDGShtAliasDict.Add(existingShtAlias.AliasName, existingShtAlias);
                    }
                }
                if (MSOfficeBZ)
                {
                    foreach (Excel.Name MyName in activeWorkbook.Names)
                    {
                        // 从范围名称得到一个引用类型(范围对象包括工作簿名称和别名名称)
                        string tmpAliasName = MyName.Name;
                        // Reading RefersToRange throws for names that do not refer to a range;
                        // such names are logged and skipped.
                        try
                        {
                            if (MyName.RefersToRange == null)
                            {
                                continue;
                            }
                            if (MyName.RefersToRange.Worksheet == null)
                            {
                                continue;
                            }
                        }
                        catch (Exception refRangeError)
                        {
                            DevExpress.Persistent.Base.Tracing.Tracer.LogSeparator(tmpAliasName + " 错误:" + refRangeError.Message);
                            continue;
                        }
                        //需要判断系统内部使用的别名
                        if (tmpAliasName.Contains("ZPAlias"))
                        {
                            // The name goes through ZPUtils.ZPGetMSToEndStr with "!" before
                            // lookup; workbook Names lists sheet-level names with a "Sheet!"
                            // prefix.
                            tmpAliasName = ZPUtils.ZPGetMSToEndStr(tmpAliasName, "!");

                            if (tmpZPPUBGZDGTPLItemShtAliasDict.ContainsKey(tmpAliasName))
                            {
                                Excel.Range usedRangetemp = MyName.RefersToRange;
                                if (usedRangetemp != null)
                                {
                                    int curExcelCol = usedRangetemp.Columns.Count;
                                    // At most 40 columns of the named range are read.
                                    if (curExcelCol > 40)
                                    {
                                        curExcelCol = 40;
                                    }
                                    ZPPUBGZDGTPLItemShtAlias myZPPUBGZDGTPLItemShtAlias = tmpZPPUBGZDGTPLItemShtAliasDict[tmpAliasName];
                                    if (myZPPUBGZDGTPLItemShtAlias != null)
                                    {
                                        // Kinds at or above ZYWXSX in enum order update a
                                        // ZPPUBAUDFZ for the current year's ZJBB class and the
                                        // alias's FZTPLitem, creating it if needed. This test
                                        // comes first. DYG and TZHZBB below are therefore reached
                                        // only when their values are lower than ZYWXSX, and
                                        // ZPPUBFZTPLitem only when its value is not.
                                        if (myZPPUBGZDGTPLItemShtAlias.AudShtAlias >= EnumAudShtAlias.ZYWXSX)
                                        {
                                            ZPPUBFZTPLitem curZPPUBFZTPLitem = myZPPUBGZDGTPLItemShtAlias.Session.GetObjectByKey<ZPPUBFZTPLitem>(myZPPUBGZDGTPLItemShtAlias.ZPPUBFZTPLitem);
                                            Guid curZPPUBAUDZJBB_SearchClass = ZPUtilsFunOpen.Get_ZJBB(tmpIObjectSpace, GVar.SVar.ZPAUDAccountEndYear);
                                            sCriteria = string.Format("[ZPPUBAUDZJBB_SearchClass]='{0}' && [ZPPUBFZTPLitem]='{1}'", curZPPUBAUDZJBB_SearchClass, myZPPUBGZDGTPLItemShtAlias.ZPPUBFZTPLitem);
                                            ZPPUBAUDFZ myZPPUBAUDFZ = tmpIObjectSpace.FindObject<ZPPUBAUDFZ>(DevExpress.Data.Filtering.CriteriaOperator.Parse(sCriteria));
                                            if (myZPPUBAUDFZ == null)
                                            {
                                                myZPPUBAUDFZ = tmpIObjectSpace.CreateObject<ZPPUBAUDFZ>();
                                                myZPPUBAUDFZ.ZPPUBAUDZJBB_SearchClass = curZPPUBAUDZJBB_SearchClass;
                                                myZPPUBAUDFZ.ZPPUBFZTPLitem = tmpIObjectSpace.GetObjectByKey<ZPPUBFZTPLitem>(myZPPUBGZDGTPLItemShtAlias.ZPPUBFZTPLitem);
                                            }
                                            // ZYWXSX and MDNXSM join column 1 of every row of the
                                            // range, each line ended by CRLF, into FZT or FZW
                                            // respectively; zero-like cells give empty lines.
                                            if (myZPPUBGZDGTPLItemShtAlias.AudShtAlias == EnumAudShtAlias.ZYWXSX ||
                                                myZPPUBGZDGTPLItemShtAlias.AudShtAlias == EnumAudShtAlias.MDNXSM)
                                            {
                                                string tempst = string.Empty;
                                                for (int i = 1; i <= usedRangetemp.Rows.Count; i++)
                                                {
                                                    tempst = tempst + Get_Range_Text0(usedRangetemp, i, 1) + "\r\n";
                                                }
                                                if (myZPPUBGZDGTPLItemShtAlias.AudShtAlias == EnumAudShtAlias.ZYWXSX)
                                                {
                                                    myZPPUBAUDFZ.FZT = tempst;
                                                }
                                                else
                                                {
                                                    myZPPUBAUDFZ.FZW = tempst;
                                                }
                                            }
                                            else if (myZPPUBGZDGTPLItemShtAlias.AudShtAlias == EnumAudShtAlias.ZPPUBFZTPLitem)
                                            {
                                                // Row layout import: existing rows are all marked
                                                // for deletion and keyed by SeqId, and range row n
                                                // reuses or creates the row with SeqId n. Column 1
                                                // sets Name, and TJKJ when empty; column c sets
                                                // S(c-1) to text and J(c-1) to a decimal. A row
                                                // stays marked only when all its cells are empty.
                                                // Example: a row with text in column 3 fills S2 and
                                                // J2 and is kept.
                                                Dictionary<uint, ZPPUBAUDFZThree> delDIC = new Dictionary<uint, ZPPUBAUDFZThree>();
                                                foreach (ZPPUBAUDFZThree myZPPUBAUDFZThree in myZPPUBAUDFZ.ZPPUBAUDFZThrees)
                                                {
                                                    ((ZPPUBBandDBClass)myZPPUBAUDFZThree).DeleteBZ = true;
                                                    if (!delDIC.ContainsKey(((ZPPUBBandDBClass)myZPPUBAUDFZThree).SeqId))
                                                    {
                                                        delDIC.Add(((ZPPUBBandDBClass)myZPPUBAUDFZThree).SeqId, myZPPUBAUDFZThree);
                                                    }
                                                }
                                                for (uint curFzIndex = 1; curFzIndex <= usedRangetemp.Rows.Count; curFzIndex++)
                                                {
                                                    ZPPUBAUDFZThree curZPPUBAUDFZThree = null;
                                                    if (!delDIC.ContainsKey(curFzIndex))
                                                    {
                                                        curZPPUBAUDFZThree = tmpIObjectSpace.CreateObject<ZPPUBAUDFZThree>();
                                                        curZPPUBAUDFZThree.ZPPUBAUDFZ = myZPPUBAUDFZ;
                                                        ((ZPPUBBandDBClass)curZPPUBAUDFZThree).SeqId = curFzIndex;
                                                        delDIC.Add(curFzIndex, curZPPUBAUDFZThree);
                                                    }
                                                    else
                                                    {
                                                        curZPPUBAUDFZThree = delDIC[curFzIndex];
                                                    }

                                                    bool isHBZ = true;
                                                    for (int curCol = 1; curCol <= curExcelCol; curCol++)
                                                    {
                                                        string CellText = Get_Range_Text0(usedRangetemp, (int)curFzIndex, curCol);
                                                        decimal ddecimal = Get_Range_decimal(usedRangetemp, (int)curFzIndex, curCol);
                                                        if (!string.IsNullOrEmpty(CellText))
                                                        {
                                                            isHBZ = false;
                                                        }
                                                        if (curCol == 1)
                                                        {
                                                            ((ZPPUBBandDBClass)curZPPUBAUDFZThree).Name = CellText;
                                                            if (string.IsNullOrEmpty(((ZPPUBBandDBClass)curZPPUBAUDFZThree).TJKJ))
                                                            {
                                                                ((ZPPUBBandDBClass)curZPPUBAUDFZThree).TJKJ = CellText;
                                                            }
                                                        }
                                                        else
                                                        {
                                                            curZPPUBAUDFZThree.SetMemberValue("S" + (curCol - 1).ToString(), CellText);
                                                            curZPPUBAUDFZThree.SetMemberValue("J" + (curCol - 1).ToString(), ddecimal);
                                                        }
                                                    }
                                                    ((ZPPUBBandDBClass)curZPPUBAUDFZThree).DeleteBZ = isHBZ;
                                                }
                                                List<ZPPUBAUDFZThree> delZPPUBAUDFZThreeList = new List<ZPPUBAUDFZThree>();
                                                foreach (KeyValuePair<uint, ZPPUBAUDFZThree> kvp in delDIC)
                                                {
                                                    if (((ZPPUBBandDBClass)kvp.Value).DeleteBZ)
                                                    {
                                                        delZPPUBAUDFZThreeList.Add(kvp.Value);
                                                    }
                                                }
                                                // Rows still marked, including old rows past the
                                                // range's height, are deleted.
                                                for (int i = 0; i < delZPPUBAUDFZThreeList.Count; i++)
                                                {
                                                    delZPPUBAUDFZThreeList[i].Delete();
                                                }
                                            }
                                            // Totals are recalculated and the object committed
                                            // once per alias.
                                            myZPPUBAUDFZ.MastercalculatePro();

                                            ZPUtilsCore.SetRefreshTable(typeof(ZPPUBAUDFZ));
                                            tmpIObjectSpace.CommitChanges();
                                        }
                                        else if (myZPPUBGZDGTPLItemShtAlias.AudShtAlias == EnumAudShtAlias.DYG)
                                        {
                                            // DYG: the paper's alias record is reused or created
                                            // under the stripped name and linked to its template
                                            // definition. Then the sheet name, RefersTo, and the
                                            // top-left cell's text and value are stored.
                                            ZPPUBGZDGShtAlias curZPPUBGZDGShtAlias = null;
                                            if (tmpZPPUBGZDGTPLItemShtAliasDict.ContainsKey(tmpAliasName) &&
                                                MyName.RefersToRange.Worksheet != null)
                                            {
                                                if (!tmpZPPUBGZDGShtAliasDict.ContainsKey(tmpAliasName))
                                                {
                                                    curZPPUBGZDGShtAlias = tmpIObjectSpace.CreateObject<ZPPUBGZDGShtAlias>();
                                                    curZPPUBGZDGShtAlias.AliasName = tmpAliasName;
                                                    curZPPUBGZDGShtAlias.ZPPUBAUDGZDG = tmpZPPUBGZDGTPLItem;
                                                }
                                                else
                                                {
                                                    curZPPUBGZDGShtAlias = tmpZPPUBGZDGShtAliasDict[tmpAliasName];
                                                }
                                                curZPPUBGZDGShtAlias.ZPPUBGZDGTPLItemShtAlias = tmpZPPUBGZDGTPLItemShtAliasDict[tmpAliasName];
                                                curZPPUBGZDGShtAlias.AudShtAlias = curZPPUBGZDGShtAlias.ZPPUBGZDGTPLItemShtAlias.AudShtAlias;
                                            }
                                            if (curZPPUBGZDGShtAlias == null)
                                            {
                                                if (tmpZPPUBGZDGShtAliasDict.ContainsKey(tmpAliasName))
                                                {
                                                    curZPPUBGZDGShtAlias = tmpZPPUBGZDGShtAliasDict[tmpAliasName];
                                                }
                                            }
                                            if (curZPPUBGZDGShtAlias != null)
                                            {
                                                myImpStr = MyName.RefersToRange.Worksheet.Name;
                                                curZPPUBGZDGShtAlias.SheetName = myImpStr;
                                                curZPPUBGZDGShtAlias.SheetRange = MyName.RefersTo.ToString();
                                                Excel.Range usedRange2 = MyName.RefersToRange;
                                                curZPPUBGZDGShtAlias.DYGText = Get_Range_String(usedRange2, 1, 1);
                                                curZPPUBGZDGShtAlias.DYGValue = Get_Range_decimal(usedRange2, 1, 1);
                                            }
                                        }
                                        else if (myZPPUBGZDGTPLItemShtAlias.AudShtAlias == EnumAudShtAlias.TZHZBB &&
                                            myZPPUBGZDGTPLItemShtAlias.ZPPUBZBMBItem != null)
                                        {
                                            // TZHZBB with a ZPPUBZBMBItem: the paper is fetched
                                            // again, and the top-left value and text are saved for
                                            // the paper's Year through
                                            // ZPUtilsShare.ZPPUBZBMBItem_SavePro.
                                            sCriteria = string.Format("Oid='{0}'", srcOid);
                                            tmpZPPUBGZDGTPLItem = tmpIObjectSpace.FindObject<ZPPUBAUDGZDG>(DevExpress.Data.Filtering.CriteriaOperator.Parse(sCriteria));
                                            if (tmpZPPUBGZDGTPLItem != null)
                                            {
                                                Excel.Range usedRange1 = MyName.RefersToRange;
                                                ZPUtilsShare.ZPPUBZBMBItem_SavePro(tmpIObjectSpace,
                                                    myZPPUBGZDGTPLItemShtAlias.ZPPUBZBMBItem, tmpZPPUBGZDGTPLItem.Year,
                                                    Get_Range_decimal(usedRange1, 1, 1), Get_Range_String(usedRange1, 1, 1));
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // Final commit for the sheet records, DYG aliases and TZHZBB values.
                tmpIObjectSpace.CommitChanges();
            }
        }

        /// <summary>
        /// Inserts a code at the current position: the built-in Excel selection, a built-in Word
        /// field, interop Excel activeCell or the interop Word selection text. Unlike
        /// Insert_DGMBXYH_Pro, no sheet name is appended for Word.
        /// </summary>
        public static void Insert_All_Pro(string sCode)
        {
            if (QZZPExcel == EnumDocEditType.ZPExcel)
            {
                ZPExcel_InSertCellValue(sCode);
            }
            else if (QZZPExcel == EnumDocEditType.ZPWord)
            {
                ZPWord_InSertCellValue(sCode);
            }
            else if (DocType == EnumDocType.Excel)
            {
                if (MSOfficeBZ)
                {
                    Off_InSertCellValue(activeCell, sCode);
                }
            }
            else
            {
                if (MSOfficeBZ)
                {
                    wordSelection.Text = sCode;
                }
            }
        }
    }
}
