/*
 * Routes string-keyed calls into spreadsheet and Word generation and editing helpers. ZP_GetObject
 * and ZP_GetObjectM compare funID against a chain of literals, cast the untyped para arguments to
 * the types each branch expects, and call static helper classes; a branch that returns true marks
 * the ID as handled. Much of the state lives in static fields such as ZPUtilsOffice.DocType,
 * MSOfficeBZ, QZZPExcel, curWorkbookView, curWordEditControl and the cached interop workbook,
 * document and selection. IDs like "OpenPro1", "OffSave", "ExcelGZDGSC" or "Word_Cal_Pro" read
 * what "Get_oExcel", "ZPExcel_Set" or "ZPWord_Set" stored, so those setters are expected to run
 * first. Several branches open their own object space, find or create a persistent record, commit,
 * run generation and then open an editor on that record.
 */
using System;
using pellavel.Module.audDB;
using System.Collections.Generic;
using System.ComponentModel;
using DevExpress.ExpressApp.Xpo;
using System.Collections;
using System.Reflection;
using System.IO;
using DevExpress.Data.Filtering;
using DevExpress.Persistent.Base;
using DevExpress.Xpo;
using DevExpress.Data.Filtering.Helpers;
using DevExpress.ExpressApp.Model.DomainLogics;
using DevExpress.ExpressApp;
using DevExpress.ExpressApp.DC;
using System.Drawing;
using DevExpress.ExpressApp.Actions;

using DevExpress.ExpressApp.Editors;
using DevExpress.ExpressApp.SystemModule;
using SpreadsheetGear;
using Microsoft.Office.Interop.Excel;
using System.Resources;
using SpreadsheetGear.Windows.Forms;

using DevExpress.ExpressApp.Updating;


using Aspose.Words;
using Aspose.Words.Tables;

using SpreadsheetGear.Drawing;
using DevExpress.Utils;

using GVar = pellavel.Module.GVar;
using Microsoft.Office.Interop.Word;
using DevExpress.XtraRichEdit.API.Native;
using DevExpress.XtraRichEdit;

namespace pellavel.Module.pub
{
    // For more typical usage scenarios, be sure to check out http://documentation.devexpress.com/#Xaf/clsDevExpressExpressAppModuleBasetopic.
    // You can find sample updaters and module descendants at http://documentation.devexpress.com/#Xaf/clsDevExpressExpressAppModuleBasetopic2.
    public sealed class zperpaudoffModule : DevExpress.ExpressApp.ModuleBase
    {
        /// <summary>
        /// Source view passed to "Excel_MONI"; its RangeSelection is read again after its lock is
        /// released, as the selection for the simulated run on the copied workbook.
        /// </summary>
        private WorkbookView curProWorkbookView;
        /// <summary>
        /// Comment most recently added by the BDS action handler; the next call compares it with
        /// the new formula before clearing and re-adding.
        /// </summary>
        private SpreadsheetGear.IComment curComment;
        /// <summary>
        /// Disposed in Dispose only when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components;

        public zperpaudoffModule()
        {
            // InitializeComponent adds pellavelCoreModule and zperpshareModule to
            // RequiredModuleTypes, so both load with this module.
            InitializeComponent();
            isXml = false;
            CurVersionNum = 201411280;
        }

        /// <summary>
        /// Returns null rather than a list; with the two empty overrides below, the module declares
        /// no regular, exported or controller types of its own.
        /// </summary>
        protected override IEnumerable<Type> GetRegularTypes()
        {
            return null;
        }

        protected override IEnumerable<Type> GetDeclaredExportedTypes()
        {
            return Type.EmptyTypes;
        }
        protected override IEnumerable<Type> GetDeclaredControllerTypes()
        {
            return Type.EmptyTypes;
        }


        /// <summary>
        /// Caches the Office context for later calls: para1 becomes DocType, para2 ExcelBarMode,
        /// para3 MSOfficeBZ. Only when MSOfficeBZ is true is para4 used, as an interop Workbook for
        /// Excel or an interop Document otherwise. The workbook branch also stores the active
        /// sheet, window range selection and active cell; the Word branch stores the window
        /// selection. Each empty catch skips the assignment, so the static field keeps whatever it
        /// held before when, for example, there is no active window or cell.
        /// </summary>
        public void Get_oExcel(object para1, object para2, object para3, object para4)
        {

            ZPUtilsOffice.DocType = (EnumDocType)para1;
            ZPUtils.ExcelBarMode = (EnumExcelBarMode)para2;
            ZPUtilsOffice.MSOfficeBZ = (bool)para3;
            // Any DocType other than Excel takes the Word branch.
            if (ZPUtilsOffice.DocType == EnumDocType.Excel)
            {
                if (ZPUtilsOffice.MSOfficeBZ)
                {
                    ZPUtilsOffice.activeWorkbook = (Microsoft.Office.Interop.Excel.Workbook)para4;
                    ZPUtilsOffice.activeWorksheet = (Microsoft.Office.Interop.Excel.Worksheet)ZPUtilsOffice.activeWorkbook.ActiveSheet;
                    try
                    {
                        ZPUtilsOffice.activeRangeSelection = ZPUtilsOffice.activeWorkbook.Application.ActiveWindow.RangeSelection;
                    }
                    catch
                    {

                    }
                    try
                    {
                        ZPUtilsOffice.activeCell = ZPUtilsOffice.activeWorkbook.Application.ActiveCell;
                    }
                    catch
                    {

                    }
                }
            }
            else
            {
                if (ZPUtilsOffice.MSOfficeBZ)
                {
                    ZPUtilsOffice.wdDocument = (Microsoft.Office.Interop.Word.Document)para4;
                    try
                    {
                        ZPUtilsOffice.wordSelection = ZPUtilsOffice.wdDocument.Application.ActiveWindow.Selection;
                    }
                    catch
                    {

                    }
                }
            }

        }
        /// <summary>
        /// Eight-parameter dispatcher. The four "_DGHTSC_Pro" IDs share one argument shape: para1
        /// the document type, para2 the object space, para3 the file data, para4 the file name,
        /// para5 a flag and para6 the template. Each passes a fixed EnumDGLY value to the Excel or
        /// Word generator.
        /// </summary>
        public override bool ZP_GetObjectM(string funID, object para1, object para2, object para3, object para4, object para5, object para6, object para7, object para8, ref object result1, ref object result2, ref object result3, ref object result4, ref object result5, ref object result6, ref object result7, ref object result8)
        {
            if (funID == "HBBB_DGHTSC_Pro")
            {
                EnumDocType docType = (EnumDocType)para1;
                EnumExlTemplate template = (EnumExlTemplate)para6;
                // Excel goes to ZPUtilAllExcel; every other document type goes to the Word batch
                // generator.
                if (docType == EnumDocType.Excel)
                {
                    ZPUtilAllExcel.Excel_DGHTSC((IObjectSpace)para2, (ZPPUBDocFileData)para3, (string)para4, (bool)para5, template, EnumDGLY.合并报表索引);
                }
                else
                {
                    ZPUtilsWordPLSC.Word_DGHTSC((IObjectSpace)para2, (ZPPUBDocFileData)para3, (string)para4, (bool)para5, template, EnumDGLY.合并报表索引);
                }
                return true;
            }
            if (funID == "GCSJ_DGHTSC_Pro")
            {
                EnumDocType docType = (EnumDocType)para1;
                EnumExlTemplate template = (EnumExlTemplate)para6;
                if (docType == EnumDocType.Excel)
                {
                    ZPUtilAllExcel.Excel_DGHTSC((IObjectSpace)para2, (ZPPUBDocFileData)para3, (string)para4, (bool)para5, template, EnumDGLY.工程数据);
                }
                else
                {
                    ZPUtilsWordPLSC.Word_DGHTSC((IObjectSpace)para2, (ZPPUBDocFileData)para3, (string)para4, (bool)para5, template, EnumDGLY.工程数据);
                }
                return true;
            }
            if (funID == "JTCW_DGHTSC_Pro")
            {
                EnumDocType docType = (EnumDocType)para1;
                EnumExlTemplate template = (EnumExlTemplate)para6;
                if (docType == EnumDocType.Excel)
                {
                    ZPUtilAllExcel.Excel_DGHTSC((IObjectSpace)para2, (ZPPUBDocFileData)para3, (string)para4, (bool)para5, template, EnumDGLY.集团财务);
                }
                else
                {
                    ZPUtilsWordPLSC.Word_DGHTSC((IObjectSpace)para2, (ZPPUBDocFileData)para3, (string)para4, (bool)para5, template, EnumDGLY.集团财务);
                }
                return true;
            }

            if (funID == "XMZY_DGHTSC_Pro")
            {
                EnumDocType docType = (EnumDocType)para1;
                EnumExlTemplate template = (EnumExlTemplate)para6;
                if (docType == EnumDocType.Excel)
                {
                    ZPUtilAllExcel.Excel_DGHTSC((IObjectSpace)para2, (ZPPUBDocFileData)para3, (string)para4, (bool)para5, template, EnumDGLY.集团财务);
                }
                else
                {
                    ZPUtilsWordPLSC.Word_DGHTSC((IObjectSpace)para2, (ZPPUBDocFileData)para3, (string)para4, (bool)para5, template, EnumDGLY.集团财务);
                }
                return true;
            }
            else if (funID == "TYDGBB_View_Pro")
            {
                // Finds or creates one ZPPUBTYDGBB per source object, matched on SrcOid. The
                // template item, name, category and period bounds are written only when the record
                // is created. A later call with other years or months therefore keeps the stored
                // period.
                DevExpress.ExpressApp.View view = (DevExpress.ExpressApp.View)para1;
                Guid tplItemOid = (Guid)para2;
                // These casts unbox, so each para must hold a boxed ushort exactly; a boxed int
                // throws InvalidCastException here.
                ushort beginYear = (ushort)para3;
                ushort beginMonth = (ushort)para4;
                ushort endYear = (ushort)para5;
                ushort endMonth = (ushort)para6;

                // The view's current object must derive from ZPLiteBase; its ToString becomes the
                // report name for a new record.
                ZPLiteBase srcObj = (ZPLiteBase)ZPUtilsCore.CurrentObj(view);
                string srcName = srcObj.ToString();
                // A separate object space is used so the commits below do not save edits still
                // pending in the view's own space.
                IObjectSpace os = base.Application.CreateObjectSpace();

                // For an Oid of 1a2b…, the criteria reads "SrcOid='1a2b…' ", a string comparison
                // parsed by CriteriaOperator.
                string criteria = string.Format("SrcOid='{0}' ", srcObj.Oid);
                ZPPUBTYDGBB report = os.FindObject<ZPPUBTYDGBB>(CriteriaOperator.Parse(criteria));
                if (report == null)
                {
                    report = os.CreateObject<ZPPUBTYDGBB>();
                    ZPUtilsCore.SetRefreshTable(typeof(ZPPUBTYDGBB));
                    report.ZPPUBGZDGTPLItem = os.GetObjectByKey<ZPPUBGZDGTPLItem>(tplItemOid);
                    report.Name = srcName;
                    report.SrcOid = srcObj.Oid;
                    report.SrcTypeName = view.ObjectTypeInfo.FullName;
                    // The category is filled only when the view's type carries ZPEnumMKAttribute;
                    // otherwise CategoryGL2 stays unset.
                    ZPEnumMKAttribute mkAttribute = view.ObjectTypeInfo.FindAttribute<ZPEnumMKAttribute>();
                    if (mkAttribute != null)
                    {
                        report.CategoryGL2 = ZPUtilsEnum.ZPGetEnumDes(typeof(EnumMK), mkAttribute.IsEnumMK);
                    }

                    report.Begin_Year = beginYear;
                    report.Begin_Month = beginMonth;
                    report.End_Year = endYear;
                    report.End_Month = endMonth;
                    // UpdateMasterMember runs before the first commit so the new record is saved
                    // with it applied.
                    report.UpdateMasterMember();
                    os.CommitChanges();
                }
                // The report's Oid is stored under the 打印查询从页面获取文件 key before generation starts.
                // Excel_DGHTSC is then requested by name from Zlzpaudgz_Module, with the report's
                // file and file name and the flag true.
                ZPUtilsRunPara.Set_DictViewXXCT(EnumViewXXCT.打印查询从页面获取文件.ToString(), EnumViewXXCT.打印查询从页面获取文件, report.Oid.ToString());
                ZPUtilsFun.ZP_GetObject(EnumDll.Zlzpaudgz_Module, "Excel_DGHTSC", (object)os, (object)report.File, (object)report.File.FileName, (object)true);
                // A second commit saves whatever generation changed in os, before the document is
                // opened for editing.
                os.CommitChanges();
                ZPUtilsDGFile.Doc_Edit(report, EnumDocProMode.RoadControl, EnumXAFWin.Open);

            }
            // Any ID that did not return above ends here with false.
            return false;
        }
        /// <summary>
        /// Five-parameter dispatcher. The ID checks run in source order, and most matching branches
        /// return true to mark the call handled. Results are passed back only through the ref
        /// result parameters, mainly result1.
        /// </summary>
        public override bool ZP_GetObject(string funID, object para1, object para2, object para3, object para4, object para5, ref object result1, ref object result2, ref object result3, ref object result4, ref object result5)
        {
            // para1 sets the editing mode in QZZPExcel; the other four arguments go to Get_oExcel
            // unchanged.
            if (funID == "Get_oExcel")
            {
                ZPUtilsOffice.QZZPExcel = (EnumDocEditType)para1;
                Get_oExcel(para2, para3, para4, para5);
                return true;
            }
            // When QZZPExcel is Excel, the in-process workbook is saved under the view's lock, and
            // finally releases that lock even when saving throws. Any other mode saves through the
            // Office helper; its exceptions are logged and swallowed, so the caller still receives
            // true.
            if (funID == "OffSave")
            {
                string fileName = (string)para1;
                bool saveFlag = (bool)para2;
                if (ZPUtilsOffice.QZZPExcel == EnumDocEditType.Excel)
                {
                    try
                    {
                        if (ZPUtilsOffice.curWorkbookView != null)
                        {
                            ZPUtilsOffice.curWorkbookView.GetLock();
                        }

                        ZPUtilAllExcel.Run_SaveSheetAndAlias(ZPUtilsOffice.curWorkbookView.ActiveWorkbook, ZPUtils.ExcelBarMode, fileName);
                    }
                    finally
                    {
                        if (ZPUtilsOffice.curWorkbookView != null)
                        {
                            ZPUtilsOffice.curWorkbookView.ReleaseLock();
                        }
                    }
                }
                else
                {
                    try
                    {
                        ZPUtilsOffice.Run_OffSaveSheetAndAlias(fileName, saveFlag);
                    }
                    catch (Exception ex)
                    {
                        Tracing.Tracer.LogSeparator("保存Excel附加:" + ex.Message);
                    }
                }
                return true;
            }
            if (funID == "Word_MB_PL")
            {
                ZPUtilsWordPLSC.Word_MB_PL();

                return true;
            }
            if (funID == "Word_Font_PL")
            {

                ZPUtilsWordPLSC.Word_Font_PL();
                return true;
            }
            // Stores the in-process WorkbookView that "OffSave", "ExcelGZDGSC" and the BDS action
            // handler later lock and read.
            if (funID == "ZPExcel_Set")
            {
                ZPUtilsOffice.QZZPExcel = (EnumDocEditType)para1;
                ZPUtilsOffice.DocType = (EnumDocType)para2;
                ZPUtils.ExcelBarMode = (EnumExcelBarMode)para3;
                ZPUtilsOffice.curWorkbookView = (WorkbookView)para4;
                return true;
            }
            // para4 must be a RichEditControl; its Document is cached next to it for the Word
            // paths that follow.
            if (funID == "ZPWord_Set")
            {

                ZPUtilsOffice.QZZPExcel = (EnumDocEditType)para1;
                ZPUtilsOffice.DocType = (EnumDocType)para2;
                ZPUtils.ExcelBarMode = (EnumExcelBarMode)para3;
                ZPUtilsOffice.curWordEditControl = (RichEditControl)para4;
                ZPUtilsOffice.curDocument = ZPUtilsOffice.curWordEditControl.Document;
                return true;
            }
            if (funID == "DGJZRQ_Set")
            {
                ZPWordExcelSYJ.curAudDGJZRQ = (EnumAudDGJZRQ)para1;
                return true;
            }
            // Validation result comes back through result1.
            if (funID == "BDS_JY")
            {
                string bds = (string)para1;
                result1 = ZPUtilsOffpub.ZPPUBQSGSBDS_JYPro(bds);
                return true;
            }

            // Calculated value comes back through result1.
            if (funID == "BDS_Word_Cal")
            {
                string bds = (string)para1;
                result1 = ZPASPWordDGFun.ZPWord_Bds_Cal(bds);
                return true;
            }

            if (funID == "FZDGSC_Pro")
            {

                ZPUtilsaudoff.ZPPUBAUDFZ_Pro((bool)para1);
                return true;
            }
            if (funID == "FZ_DelTable_Pro")
            {
                ZPASPWordDGFun.ZPPUBAUDFZ_DelTable_Pro((ListView)para1);
                return true;
            }
            // Clears CurrentZPPUBAUDHZGLOid to Guid.Empty before generating, as the other
            // generation branches below do. Generation then runs with the default template and
            // source 无.
            if (funID == "Excel_DGHTSC")
            {
                GVar.SVar.CurrentZPPUBAUDHZGLOid = Guid.Empty;
                IObjectSpace os = (IObjectSpace)para1;
                ZPPUBDocFileData fileData = (ZPPUBDocFileData)para2;
                string fileName = (string)para3;
                bool flag = (bool)para4;
                EnumExlTemplate template = EnumExlTemplate.默认;
                EnumDGLY source = EnumDGLY.无;
                ZPUtilAllExcel.Excel_DGHTSC(os, fileData, fileName, flag, template, source);
                return true;
            }
            // Same as "Excel_DGHTSC", except para2 is a ZPPUBAUDGZDG and its File is what gets
            // generated.
            if (funID == "Excel_GZDG_HTSC")
            {
                GVar.SVar.CurrentZPPUBAUDHZGLOid = Guid.Empty;
                IObjectSpace os = (IObjectSpace)para1;
                ZPPUBDocFileData fileData = ((ZPPUBAUDGZDG)para2).File;
                string fileName = (string)para3;
                bool flag = (bool)para4;
                EnumExlTemplate template = EnumExlTemplate.默认;
                EnumDGLY source = EnumDGLY.无;
                ZPUtilAllExcel.Excel_DGHTSC(os, fileData, fileName, flag, template, source);
                return true;
            }
            if (funID == "GZDG_HTSC")
            {
                GVar.SVar.CurrentZPPUBAUDHZGLOid = Guid.Empty;
                ZPPUBAUDGZDG gzdg = (ZPPUBAUDGZDG)para1;
                // A null working paper counts as handled and returns true without doing any work.
                if (ZPUtilsCore.ZPTestObjNull(gzdg))
                {
                    return true;
                }
                // Spreadsheet and Word records are generated here. They
                // are reloaded in a fresh object space so the commit does not save changes pending
                // in the caller's space.
                if (gzdg.SelDocType == EnumDocType.Excel || gzdg.SelDocType == EnumDocType.Word)
                {
                    IObjectSpace os = base.Application.CreateObjectSpace();
                    gzdg = os.GetObjectByKey<ZPPUBAUDGZDG>(gzdg.Oid);
                    // Generation runs only when a file exists and CalOK is false, so a file
                    // already marked calculated is not rebuilt; the commit runs in either case.
                    if (gzdg.File != null && !gzdg.File.CalOK)
                    {
                        ZPUtilAllExcel.HTSC_GZDG(os, gzdg, gzdg.Name, true);
                    }
                    os.CommitChanges();
                }
                return true;
            }
            if (funID == "Excel_DGBGQM_Pro")
            {
                GVar.SVar.CurrentZPPUBAUDHZGLOid = Guid.Empty;
                ZPPUBDocFileData fileData = (ZPPUBDocFileData)para1;
                string name = (string)para2;
                ZPPUBParaOther paraOther = (ZPPUBParaOther)para3;
                ZPExcelDGBGFun.Excel_DGBGQM_Pro(fileData, name, paraOther);
                return true;
            }
            // A working paper without File returns true at once. Otherwise the branch sets the bar
            // mode to 抽取其母底稿 and the current working-paper Oid as globals. It then configures the
            // shared parameters so that only PLBGBZXXBZ is on, and calls the same routine as
            // "Excel_DGBGQM_Pro".
            if (funID == "Excel_DGFHXX_Pro")
            {
                GVar.SVar.CurrentZPPUBAUDHZGLOid = Guid.Empty;
                ZPPUBAUDGZDG gzdg = (ZPPUBAUDGZDG)para1;
                if (gzdg.File == null)
                {
                    return true;
                }
                ZPPUBDocFileData fileData = gzdg.File;
                string name = gzdg.Name;
                IObjectSpace os = base.Application.CreateObjectSpace();
                // paraOther is read through the new space's session; the flag changes below are
                // committed with os before the generation call.
                ZPPUBParaOther paraOther = ZPUtilsObj.Get_ZPPUBParaOther(((XPObjectSpace)os).Session);
                ZPUtils.ExcelBarMode = EnumExcelBarMode.抽取其母底稿;
                GVar.SVar.CurrentZPPUBAUDGZDGOid = gzdg.Oid;
                paraOther.XAFDGBGMode = EnumXAFDGBGMode.导入当前底稿索引;
                paraOther.PLBGBZXXBZ = true;
                paraOther.PLBGZTMCBZ = false;
                paraOther.PLBGXMMCBZ = false;
                paraOther.PLBGBZRBZ = false;
                paraOther.PLBGBZRQBZ = false;
                paraOther.PLBGFHRBZ = false;
                paraOther.PLBGFHRQBZ = false;
                paraOther.PLBGJZRQBZ = false;

                os.CommitChanges();
                ZPExcelDGBGFun.Excel_DGBGQM_Pro(fileData, name, paraOther);
                return true;
            }

            // Same shape as the "_DGHTSC_Pro" IDs of the eight-parameter method, but the template
            // is always 默认 and the source is 往年初熊.
            if (funID == "WNCX_DGHTSC")
            {
                EnumDocType docType = (EnumDocType)para1;
                EnumExlTemplate template = EnumExlTemplate.默认;
                if (docType == EnumDocType.Excel)
                {
                    ZPUtilAllExcel.Excel_DGHTSC((IObjectSpace)para2, (ZPPUBDocFileData)para3, (string)para4, (bool)para5, template, EnumDGLY.往年初熊);
                }
                else
                {
                    ZPUtilsWordPLSC.Word_DGHTSC((IObjectSpace)para2, (ZPPUBDocFileData)para3, (string)para4, (bool)para5, template, EnumDGLY.往年初熊);
                }
                return true;
            }

            // Builds content into the active document. The interop Excel path passes the active
            // sheet's name and the range selection cached by Get_oExcel. The interop Word path
            // passes the cached document and selection. The finally block turns ScreenUpdating
            // back on for the Office application even when generation throws.
            if (funID == "OpenPro1")
            {
                try
                {
                    EnumExcelMakeModel makeModel = (EnumExcelMakeModel)para1;
                    ZPPUBDocFileData fileData = (ZPPUBDocFileData)para2;
                    // DocType and MSOfficeBZ come from the last Get_oExcel or ZPExcel_Set call,
                    // not from this call's arguments.
                    if (ZPUtilsOffice.DocType == EnumDocType.Excel)
                    {
                        if (ZPUtilsOffice.MSOfficeBZ)
                        {
                            string sheetName = ZPUtilsOffice.activeWorksheet.Name;
                            ZPOffExcelDGFun.ZPPUBAUDGZDG_MakePro(makeModel, fileData.SrcTypeName, fileData.SrcOid, fileData.TaoDaMBTypeName, fileData.ZPPUBGZDGTPLBaseClassOid, ZPUtilsOffice.activeWorkbook, sheetName, ZPUtilsOffice.activeRangeSelection);
                        }
                    }
                    else
                    {
                        if (ZPUtilsOffice.QZZPExcel == EnumDocEditType.Shell)
                        {
                            ZPUtilsOffice.curWordEditControl.BeginUpdate();
                            try
                            {
                                ZPUtilsOffice.curDocument = ZPUtilsOffice.curWordEditControl.Document;
                                ZPUtilsOffice.curDocument.BeginUpdate();
                                try
                                {

                                }
                                finally
                                {
                                    ZPUtilsOffice.curDocument.EndUpdate();
                                }
                            }
                            finally
                            {
                                ZPUtilsOffice.curWordEditControl.EndUpdate();
                            }
                        }
                        else
                        {
                            if (ZPUtilsOffice.MSOfficeBZ)
                            {
                                ZPOffWordDGFun.ZPPUBAUDGZDG_MakePro(makeModel, fileData.SrcTypeName, fileData.SrcOid, fileData.TaoDaMBTypeName, fileData.ZPPUBGZDGTPLBaseClassOid, ZPUtilsOffice.wdDocument, ZPUtilsOffice.wordSelection);
                            }
                        }

                    }
                }
                finally
                {
                    if (ZPUtilsOffice.DocType == EnumDocType.Excel)
                    {
                        if (ZPUtilsOffice.MSOfficeBZ)
                        {
                            ZPUtilsOffice.activeWorkbook.Application.ScreenUpdating = true;
                        }

                    }
                    else
                    {
                        if (ZPUtilsOffice.MSOfficeBZ)
                        {
                            ZPUtilsOffice.wdDocument.Application.ScreenUpdating = true;
                        }
                    }
                }
                return true;
            }

            // Stores the file name for later calls such as "MNCalculate11" and switches the bar
            // mode to 科目组装. It then runs Sheet_Qianyi on the in-process workbook or through
            // Office, depending on QZZPExcel.
            if (funID == "ZuZhuang4")
            {
                ZPUtilsOffice.curProFileName = (string)para1;
                ZPUtils.ExcelBarMode = EnumExcelBarMode.科目组装;
                if (ZPUtilsOffice.QZZPExcel == EnumDocEditType.Excel)
                {
                    ZPUtilAllExcel.Sheet_Qianyi();
                }
                else
                {
                    ZPUtilsOffice.Sheet_Qianyi();
                }
                return true;
            }
            // Same as "ZuZhuang4" but leaves ExcelBarMode as it was, so Sheet_Qianyi runs under
            // whatever mode an earlier call set.
            if (funID == "Qianyi5")
            {
                ZPUtilsOffice.curProFileName = (string)para1;
                if (ZPUtilsOffice.QZZPExcel == EnumDocEditType.Excel)
                {
                    ZPUtilAllExcel.Sheet_Qianyi();
                }
                else
                {
                    ZPUtilsOffice.Sheet_Qianyi();
                }
                return true;
            }
            if (funID == "QianyiOther")
            {
                ZPUtilsOffice.curProFileName = (string)para1;
                ZPUtilsOffice.SheetCopyFromOther_ExcelFile_Pro((string)para2, (List<string>)para3);
            }

            // para1 is a string code, "1" to "10" or "CH", choosing one action. A code that
            // matches none does nothing and still returns true. Only codes "7", "CH" and "10" read
            // fileData.
            if (funID == "InsertBDS6")
            {
                string mode = (string)para1;
                ZPPUBDocFileData fileData = (ZPPUBDocFileData)para2;
                if (mode == "1")
                {
                    ZPUtilsOffice.Insert_Excel_QSGSBD();
                }
                else if (mode == "2")
                {
                    ZPUtilsOffice.Comment_InsertPro(mode, true);
                }
                else if (mode == "3")
                {
                    // Code "3" asks for confirmation first; declining returns true without
                    // clearing anything.
                    if (!ZPUtilsDialogC.ConfirmOK("清除当前选择区域全部公式"))
                    {
                        return true;
                    }
                    ZPUtilsOffice.Clear_Comment();
                }
                else if (mode == "4")
                {
                    // Codes "4" and "5" call the same helper with true and false respectively;
                    // code "6" calls the all-comments variant with false.
                    ZPUtilsOffice.Comment_ShowHidePro(true);
                }
                else if (mode == "5")
                {
                    ZPUtilsOffice.Comment_ShowHidePro(false);
                }
                else if (mode == "6")
                {
                    ZPUtilsOffice.Comment_ShowHideProALL(false);
                }
                else if (mode == "7")
                {
                    ZPUtilsOffice.Insert_TDCS(fileData.SrcOid);
                }
                else if (mode == "CH")
                {
                    ZPUtilsOffice.Insert_CHJJDX(fileData.SrcOid);
                }
                else if (mode == "8")
                {
                    ZPUtilsOffpub.View_QTDG();
                }
                else if (mode == "9")
                {
                    
                    ZPUtilsOffice.CellToComment();
                }
                else if (mode == "10")
                {
                    ZPUtilsAudGZDG.DocTaoDaMB_DisPro(fileData, EnumXAFWin.Open);
                }
                
                return true;
            }
            if (funID == "InsertBDS6_WD")
            {

                ZPUtilsOffice.Insert_Word_QSGSBD();
                return true;
            }
            if (funID == "Comment_Insert")
            {
                ZPUtilsOffice.Comment_InsertPro((string)para1, false);
                return true;
            }
            if (funID == "Word_QSGS")
            {
                string value1 = (string)para1;
                string value2 = (string)para2;
                ZPUtilsOffice.Insert_Word_QSGS(value1, value2);
                return true;
            }

            if (funID == "Insert_SJJL")
            {
                // Shares Insert_SJJL_SJBS with "QTDG14", which passes false instead of true.
                ZPUtilsOffice.Insert_SJJL_SJBS(true);
                return true;
            }
            else if (funID == "Alias9")
            {
                // Codes "7", "8" and "9" pass the alias name with the code, and "Dis" calls the
                // parameterless variant. Any other code maps to an EnumAudShtAlias that starts as
                // 对照稿, so "DYG" and unknown codes both end as 对照稿. For example, "ZB" gives 借贷方 and
                // "DYGFZ" gives 核销对照稿.
                string mode = (string)para1;
                string aliasName = (string)para2;
                if (mode == "7" || mode == "8" || mode == "9")
                {
                    ZPUtilsOffice.OffExcel_Alias_Dis(mode, aliasName);
                }
                else if (mode == "Dis")
                {
                    ZPUtilsOffice.OffExcel_Alias_Dis();
                }
                else
                {
                    EnumAudShtAlias alias = EnumAudShtAlias.对照稿;
                    if (mode == "DYG")
                    {
                        alias = EnumAudShtAlias.对照稿;
                    }

                    else if (mode == "ZB")
                    {
                        alias = EnumAudShtAlias.借贷方;
                    }

                    else if (mode == "FZRange")
                    {
                        alias = EnumAudShtAlias.FZRange;
                    }

                    else if (mode == "DYGFZ")
                    {
                        alias = EnumAudShtAlias.核销对照稿;
                    }
                    else if (mode == "DYGFZW")
                    {
                        alias = EnumAudShtAlias.化学FZ;
                    }
                    ZPUtilsOffice.OffExcel_Alias_DYG_Pro(alias, aliasName);
                }
                return true;
            }
            if (funID == "CalcTool10")
            {
                IObjectSpace os = (IObjectSpace)para1;
                ZPPUBDocFileData fileData = (ZPPUBDocFileData)para2;
                // Reads the cell-comment text tagged 函证或替代单位. Only a non-empty value is sent, with
                // mode 检查, to "HZGL_SetPro" in Zlzpaudhz_Module.
                string unitName = ZPUtilsOffice.Get_CellCommentWZ("函证或替代单位");
                if (!string.IsNullOrEmpty(unitName))
                {
                    ZPUtilsFun.ZP_GetObject(EnumDll.Zlzpaudhz_Module, "HZGL_SetPro", os, unitName, EnumExcelMakeModel.检查);
                }

                // The globals are set from the file's source type and Oid before LYZB and the
                // calculation tool run, in that order.
                ZPUtilsShare.ZPPUBGZDG_GVar_JD_Pro(fileData.SrcTypeName, fileData.SrcOid);
                ZPUtilsOffice.ZPPUBGZDG_LYZB(fileData);
                ZPUtilsOffice.BDSCalcTool_SJLY();
                return true;
            }

            if (funID == "MNCalculate11")
            {
                // Picks the type name for preview: 工作底稿创建 selects ZPPUBGZDGTPLItem, and every
                // other mode keeps ZPPUBAUDGZDG. The preview uses curProFileName as stored by an
                // earlier "ZuZhuang4", "Qianyi5" or "QianyiOther" call.
                EnumExcelBarMode barMode = (EnumExcelBarMode)para1;
                ZPPUBDocFileData fileData = (ZPPUBDocFileData)para2;
                string typeName = typeof(ZPPUBAUDGZDG).FullName;
                if (barMode == EnumExcelBarMode.工作底稿创建)
                {
                    typeName = typeof(ZPPUBGZDGTPLItem).FullName;
                }
                ZPUtilsDGFile.FileToZPPUBDocPreView(typeName, fileData.SrcOid.ToString(), ZPUtilsOffice.curProFileName, "Office模拟生成", "底稿模拟生成");
            }
            if (funID == "JCSY12")
            {
                ZPUtilsOffice.Insert_JCSY();
                return true;
            }
            if (funID == "LCDG13")
            {
                ZPUtilsOffice.LCDG();
                return true;
            }
            if (funID == "QTDG14")
            {
                ZPUtilsOffice.Insert_SJJL_SJBS(false);
                return true;
            }
            if (funID == "FHYJ15")
            {
                string mode = (string)para1;
                EnumExcelBarMode barMode = (EnumExcelBarMode)para2;
                string oid = (string)para3;
                // Mode "1.1" with bar mode 抽取其母底稿 opens the working paper's detail view in a fresh
                // object space. It returns before the other modes are checked, and a missing
                // record also returns true.
                if (mode == "1.1" && barMode == EnumExcelBarMode.抽取其母底稿)
                {
                    IObjectSpace os = base.Application.CreateObjectSpace();
                    // The "?" placeholder passes oid as a value, so quotes in it need no escaping
                    // here.
                    ZPPUBAUDGZDG gzdg = os.FindObject<ZPPUBAUDGZDG>(CriteriaOperator.Parse("Oid=?", oid));
                    if (ZPUtilsCore.ZPTestObjNull(gzdg))
                    {
                        return true;
                    }
                    XafUtils.ShowObject(os, gzdg, "ZPPUBBZDJSHBase_DetailView", EnumXAFWin.Open);
                    return true;
                }
                if (mode == "1" || mode == "2" || mode == "3")
                {
                    ZPUtilsOffice.FB_DG_FHYJ(mode, oid);
                }
                else if (mode == "4" || mode == "5")
                {
                    ZPUtilsOffice.FHYJ_ViewDG(mode, oid);
                }
                else if (mode == "JCFH")
                {
                    // Single quotes are doubled and a null oid becomes an empty string. For
                    // example, oid a'b gives "MainObjOid='a''b' ".
                    string criteria = string.Format("MainObjOid='{0}' ", (oid ?? string.Empty).Replace("'", "''"));
                    XafUtils.ShowListObject(null, typeof(ZPPUBNewTodoSimplePro), "", criteria, false, true);
                }
                return true;
            }
            if (funID == "LOCK16")
            {
                ZPUtilsOffice.DG_LOCK((string)para1);
                return true;
            }
            if (funID == "TCTrue17")
            {
                // Writes the literal "√" through the Office cell-value helper.
                ZPUtilsOffice.Off_InSertCellValue("√");
                return true;
            }

            if (funID == "WDHJ20")
            {
                ZPUtilsOffice.Word_Tables_Sum_Cur();
                return true;
            }
            if (funID == "DGTO_CZ")
            {
                string mode = (string)para1;
                // The workbook's KM value is read here and forwarded with the mode to
                // "Aud_DGTO_CZ" in Zlzpauddg_Module.
                string km = ZPUtilsOffice.Get_Workbook_KM();
                ZPUtilsFun.ZP_GetObject(EnumDll.Zlzpauddg_Module, "Aud_DGTO_CZ", mode, km);
                return true;
            }
            if (funID == "TCTAODA")
            {
                string mode = (string)para1;
                string field = (string)para2;
                // The field name is wrapped in brackets, e.g. Amount becomes [Amount], before
                // insertion.
                field = "[" + field + "]";
                if (mode == "1")
                {
                    ZPUtilsOffice.Insert_All_Pro(field);
                }
                else
                {
                    ZPUtilsOffice.Insert_All_Pro(field);
                }
                return true;
            }
            if (funID == "QZD")
            {
                // Creates or reuses one companion working paper per source, linked by QZDOid. A
                // missing source returns true without changes.
                string oid = (string)para1;
                IObjectSpace os = base.Application.CreateObjectSpace();
                ZPPUBAUDGZDG source = os.FindObject<ZPPUBAUDGZDG>(CriteriaOperator.Parse("Oid=?", oid));
                if (ZPUtilsCore.ZPTestObjNull(source))
                {
                    return true;
                }
                ZPPUBAUDGZDG evidence = os.FindObject<ZPPUBAUDGZDG>(CriteriaOperator.Parse("QZDOid=?", oid));
                bool isNew = evidence == null;
                if (evidence == null)
                {
                    evidence = os.CreateObject<ZPPUBAUDGZDG>();
                }

                // The template item and the classification fields below are written on every call,
                // so an existing companion picks up the source's current values.
                evidence.ZPPUBGZDGTPLItem = ZPUtilsAud.ZPGetZPPUBGZDGTPLItem(((XPObjectSpace)os).Session, "Code='QZD'");
                if (isNew)
                {
                    // Only a new record gets a code. The sequence key string joins "ZPPUBAUDGZDG"
                    // with the current CurrentZPPUBDBCWCXOid and CurrentZPAUDAccountBookOid, using
                    // the prefix "QZD".
                    string code = ZPUtilsCore.ZPGetSeqString(EnumXAFSeqMode.Table, 4, "ZPPUBAUDGZDG" + GVar.SVar.CurrentZPPUBDBCWCXOid.ToString() + GVar.SVar.CurrentZPAUDAccountBookOid.ToString(), "QZD", ((XPObjectSpace)os).Session);
                    evidence.Code = code;
                }
                evidence.QZDOid = source.Oid.ToString();
                evidence.QZDDGMC = source.Name;
                // A source named Cash gives a companion named Cash_取证单.
                evidence.Name = source.Name + "_取证单";
                evidence.WTFL = source.WTFL;
                evidence.SJWT = source.SJWT;
                evidence.FXWT = source.FXWT;
                evidence.GLPZFL = source.GLPZFL;
                evidence.ZPPUBTreeLBdafjfl = source.ZPPUBTreeLBdafjfl;
                evidence.UpdateMasterMember();
                // The record is committed before generation and again after it. Generation runs
                // only when a file exists that is not yet marked CalOK, and the result opens in
                // View mode.
                os.CommitChanges();
                if (evidence.File != null && !evidence.File.CalOK)
                {
                    ZPUtilAllExcel.HTSC_GZDG(os, evidence, evidence.Name, true);
                    os.CommitChanges();
                }
                ZPUtilsDGFile.Doc_Edit(evidence, EnumDocProMode.RoadControl, EnumXAFWin.View);

                return true;
            }
            if (funID == "ExcelGZDGSC")
            {
                ZPPUBDocFileData fileData = (ZPPUBDocFileData)para1;
                string sheetName = (string)para2;
                EnumExcelMakeModel makeModel = (EnumExcelMakeModel)para3;

                // Uses the view stored by "ZPExcel_Set". The lock taken here is released in
                // finally, after the make routine runs on the active workbook and selection.
                WorkbookView view = ZPUtilsOffice.curWorkbookView;
                view.GetLock();

                ZPUtils.ExcelBarMode_Set(fileData);
                try
                {
                    ZPExcelDGFun.ZPPUBAUDGZDG_MakePro(makeModel, fileData.SrcTypeName, fileData.SrcOid, view.ActiveWorkbook, sheetName, view.RangeSelection);
                }
                finally
                {
                    view.ReleaseLock();
                }

                return true;
            }
            // Selects the bar mode and runs LYZB for the file, then generates into the current
            // rich-edit document. Control and document updates are nested, and each EndUpdate sits
            // in its own finally, so both are ended in reverse order even when generation throws.
            if (funID == "Word_Cal_Pro")
            {
                ZPPUBDocFileData fileData = (ZPPUBDocFileData)para1;
                EnumExcelMakeModel makeModel = (EnumExcelMakeModel)para2;
                ZPUtils.ExcelBarMode_Set(fileData);
                ZPUtilsOffice.ZPPUBGZDG_LYZB(fileData);
                ZPUtilsOffice.curWordEditControl.BeginUpdate();
                try
                {
                    // Re-reads Document from the control so generation targets the control's
                    // current document, not a stale cached one.
                    ZPUtilsOffice.curDocument = ZPUtilsOffice.curWordEditControl.Document;
                    ZPUtilsOffice.curDocument.BeginUpdate();
                    try
                    {
                        ZPWordDGFun.ZPPUBAUDGZDG_MakePro(makeModel, fileData.SrcTypeName, fileData.SrcOid, fileData.TaoDaMBTypeName, fileData.ZPPUBGZDGTPLBaseClassOid, ZPUtilsOffice.curDocument, ZPUtilsOffice.curDocument.Selection);
                    }
                    finally
                    {
                        ZPUtilsOffice.curDocument.EndUpdate();
                    }
                }
                finally
                {
                    ZPUtilsOffice.curWordEditControl.EndUpdate();
                }
                return true;
            }


            if (funID == "Excel_MONI")
            {
                // Copies the source workbook into a memory stream in Excel8 format while holding
                // its lock. "OpenExcelStream" in ZPMdiFormSDIX opens the copy and returns its view
                // through viewObj. The source lock is released before the copy's view is locked,
                // so the two locks are never held together.
                curProWorkbookView = (WorkbookView)para1;
                ZPPUBDocFileData fileData = (ZPPUBDocFileData)para2;
                WorkbookView simView = null;
                curProWorkbookView.GetLock();
                try
                {
                    MemoryStream stream = new MemoryStream();
                    curProWorkbookView.ActiveWorkbook.SaveToStream(stream, FileFormat.Excel8);
                    object viewObj = null;
                    ZPUtilsFun.ZP_GetObject(EnumDll.ZPMdiFormSDIX, "OpenExcelStream", stream, ref viewObj);
                    simView = (WorkbookView)viewObj;
                }
                finally
                {
                    curProWorkbookView.ReleaseLock();
                }
                simView.GetLock();
                ZPUtils.ExcelBarMode_Set(fileData);
                try
                {
                    // Runs generation in 模拟生成 mode on the copy's workbook with an empty sheet
                    // name, passing the source view's current selection.
                    ZPExcelDGFun.ZPPUBAUDGZDG_MakePro(EnumExcelMakeModel.模拟生成, fileData.SrcTypeName, fileData.SrcOid, simView.ActiveWorkbook, "", curProWorkbookView.RangeSelection);
                }
                finally
                {
                    simView.ReleaseLock();
                }

                return true;
            }
            if (funID == "TYDGBB_Pro")
            {

                // Like "TYDGBB_View_Pro", but the report is keyed by template item instead of a
                // source object. SrcOid holds the template item's Oid, and SrcTypeName holds the
                // report type's own name.
                Guid tplItemOid = (Guid)para1;
                IObjectSpace os = base.Application.CreateObjectSpace();

                string criteria = string.Format("ZPPUBGZDGTPLItem='{0}' ", tplItemOid);
                ZPPUBTYDGBB report = os.FindObject<ZPPUBTYDGBB>(CriteriaOperator.Parse(criteria));
                if (report == null)
                {
                    report = os.CreateObject<ZPPUBTYDGBB>();
                    ZPUtilsCore.SetRefreshTable(typeof(ZPPUBTYDGBB));
                    report.ZPPUBGZDGTPLItem = os.GetObjectByKey<ZPPUBGZDGTPLItem>(tplItemOid);
                    report.Code = report.ZPPUBGZDGTPLItem.Code;
                    report.Name = report.ZPPUBGZDGTPLItem.Name;
                    report.SrcOid = tplItemOid;
                    report.SrcTypeName = typeof(ZPPUBTYDGBB).FullName;
                    // On creation the period end comes from the system year and month; the start
                    // is not set here.
                    report.End_Year = ZpmainRemoteClient.SysYear;
                    report.End_Month = ZpmainRemoteClient.SysMonth;
                    report.UpdateMasterMember();

                    os.CommitChanges();
                }
                // The same store, generate, commit and open sequence as in "TYDGBB_View_Pro"
                // follows.
                ZPUtilsRunPara.Set_DictViewXXCT(EnumViewXXCT.打印查询从页面获取文件.ToString(), EnumViewXXCT.打印查询从页面获取文件, report.Oid.ToString());
                ZPUtilsFun.ZP_GetObject(EnumDll.Zlzpaudgz_Module, "Excel_DGHTSC", (object)os, (object)report.File, (object)report.File.FileName, (object)true);
                os.CommitChanges();
                ZPUtilsDGFile.Doc_Edit(report, EnumDocProMode.RoadControl, EnumXAFWin.Open);
                return true;

            }
            if (funID == "ZP_PDF_SC")
            {
                // The PDF helper's return value is passed back through result1.
                result1 = ZPUtilsPDF.ZP_PDF_SC((ListView)para1, (string)para2, (string)para3, (bool)para4, (List<ZPLiteBase>)para5);
            }

            if (funID == "InsertTextIntoCell")
            {
                // para1 must be an Aspose.Words table cell; both booleans go to the helper
                // unchanged.
                Aspose.Words.Tables.Cell cell = (Aspose.Words.Tables.Cell)para1;
                string text = (string)para2;
                bool option1 = (bool)para3;
                bool option2 = (bool)para4;
                ZPUtilsZPASPWord.InsertTextIntoCell(cell, text, option1, option2);
                return true;
            }
            if (funID == "TaoDaMake_Word")
            {
                ZPPUBExcelTaoDaMB taoDaMB = (ZPPUBExcelTaoDaMB)para1;
                XPBaseObject obj = (XPBaseObject)para2;
                ITypeInfo typeInfo = (ITypeInfo)para3;
                bool flag = (bool)para4;
                // The generated Word result is passed back through result1.
                result1 = ZPUtilsZPASPWord.TaoDaMake_Word(taoDaMB, obj, typeInfo, flag);
            }
            return false;
        }

        /// <summary>
        /// Writes the chosen formula as a comment on the top-left cell of the in-process selection,
        /// holding the view's lock throughout. A null object or an empty BDS returns early; the
        /// finally still releases the lock.
        /// </summary>
        private void ExcelEditor_ButtonItemBDSCalc_AcceptAction_Execute(object sender, SimpleActionExecuteEventArgs e)
        {
            ZPUtilsOffice.curWorkbookView.GetLock();
            try
            {
                ZPPUBQSGSBDS bdsObj = (ZPPUBQSGSBDS)e.CurrentObject;
                if (ZPUtilsCore.ZPTestObjNull(bdsObj))
                {
                    return;
                }

                string formula = bdsObj.BDS;
                if (string.IsNullOrEmpty(formula))
                {
                    return;
                }
                // RangeSelection[0, 0] is the selection's top-left cell; for a selection of B2:D5
                // it is B2.
                SpreadsheetGear.IRange cell = ZPUtilsOffice.curWorkbookView.RangeSelection[0, 0];

                // When the last added comment's ToString equals the formula the handler stops.
                // Otherwise the comments on the target cell are cleared before a new one is added.
                if (curComment != null)
                {
                    if (curComment.ToString() == formula)
                    {
                        return;
                    }
                    cell.ClearComments();
                }

                // A new comment is added only when the cell has none left. Its text is set to
                // non-bold, and it is kept in curComment for the next comparison.
                SpreadsheetGear.IComment comment = cell.Comment;
                if (comment == null)
                {
                    curComment = cell.AddComment(formula);
                    curComment.Shape.TextFrame.Characters.Font.Bold = false;
                }
            }
            finally
            {
                ZPUtilsOffice.curWorkbookView.ReleaseLock();
            }
        }

        /// <summary>
        /// Disposes the designer container, if one exists, before the base class cleans up.
        /// </summary>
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
            this.RequiredModuleTypes.Add(typeof(pellavelCoreModule));
            this.RequiredModuleTypes.Add(typeof(pellavel.Module.zperpshareModule));
        }

        #endregion
    }
}
