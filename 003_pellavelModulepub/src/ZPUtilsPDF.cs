/*
 * Converts the attached files of a list of records into PDFs and merges them into one document.
 * Each record's file is written into a working folder, converted through a single shared Excel or
 * Word instance depending on its detected type, and appended to one PdfDocumentProcessor. Items
 * that fail or have an unhandled type are skipped. Both Office instances are quit and COM
 * references released after the loop. When a user key is given, the merged PDF is stored in that
 * user's ZPPUBFileMake record, committed and shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Data;

using DevExpress.ExpressApp;
using DevExpress.Persistent.Base;
using DevExpress.ExpressApp.Model;
using DevExpress.ExpressApp.Xpo;
using DevExpress.ExpressApp.Editors;
using DevExpress.Xpo;
using DevExpress.Data.Filtering;
using DevExpress.ExpressApp.Actions;
using DevExpress.Persistent.Validation;
using DevExpress.ExpressApp.Win.Layout;
using DevExpress.ExpressApp.Win;
using DevExpress.ExpressApp.Win.Editors;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;

using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Interop.Word;
using DevExpress.ExpressApp.DC;
using DevExpress.Xpo.Metadata;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.ExpressApp.Win.Controls;
using System.IO;
using System.Windows.Forms;
using ZP.Utils;
using DevExpress.Pdf;

namespace pellavel.Module.pub
{
    public class ZPUtilsPDF
    {
        public static string ZP_PDF_SC(DevExpress.ExpressApp.ListView view, string title, string UserOid, bool FileDataBZ, List<ZPLiteBase> listZPLiteBase)
        {
            string err = string.Empty;
            // destPath is joined to file names by plain concatenation below, so the returned path
            // must already end with a separator.
            string destPath = ZPUtilsFile.GetbackPath(view.ObjectTypeInfo.FullName, "PDF生成" + @"\\" + title);
            // Clearing the folder first keeps PDFs left from an earlier run from being merged when
            // the same item fails to convert this time.
            ZPUtilsFile.DeleteDir(destPath);

            ITypeInfo typeInfo = view.ObjectTypeInfo;
            // The name member is used only as a fallback file name when a stored file has no name
            // of its own.
            IMemberInfo memberInfoName = ZPUtilsCore.GetNameIMemberInfo(typeInfo);
            if (memberInfoName == null) memberInfoName = ZPUtilsXPO.GetDefaultNameMemberInfo(typeInfo);

            string fpKey = ZPUtilsFile.ZPGetFileMember(typeInfo);
            IMemberInfo memberInfoFD = typeInfo.FindMember(fpKey);
            // Without a file member nothing can be converted, so an error is shown and the method
            // returns before any Office instance is started.
            if (memberInfoFD == null) { ZPUtilsCore.ZPShowErrMessage("无File字段"); return err; }

            string destFileName = title + ".pdf";
            destFileName = destPath + ZPUtilsFile.ZPValidAllFileName(destFileName);
            if (File.Exists(destFileName)) { File.Delete(destFileName); }

            IObjectSpace os = ZpmainRemoteClient.ZPApplication.CreateObjectSpace();

            ZPPUBFileMake os_objectFileMake = null;
            // With no user key no ZPPUBFileMake record is touched, and the merged PDF is never
            // saved; only the per-item files stay in destPath.
            if (!string.IsNullOrEmpty(UserOid))
            {
                string szWhere = "UserOid=?";
                CriteriaOperator criteriaOperator = CriteriaOperator.Parse(szWhere, UserOid);
                // One record per user is reused across runs, so each run overwrites that user's
                // previous result instead of adding a new record.
                os_objectFileMake = os.FindObject<ZPPUBFileMake>(criteriaOperator);
                if (os_objectFileMake == null) { os_objectFileMake = os.CreateObject<ZPPUBFileMake>(); }
            }

            // Collects every successfully converted PDF in list order to form the merged output.
            PdfDocumentProcessor pdfDocumentAll = new PdfDocumentProcessor();

            string szSourFilefName = string.Empty; string pdfFileName = string.Empty; object missino = System.Type.Missing;
            // One Word and one Excel instance serve all items; they are quit only after the loop,
            // so each document must be closed before the next item opens.
            Microsoft.Office.Interop.Word.Application wordApp = new Microsoft.Office.Interop.Word.Application();
            Microsoft.Office.Interop.Word.Document wordDoc = null;
            Microsoft.Office.Interop.Excel.Application excelApp = new Microsoft.Office.Interop.Excel.Application();
            Microsoft.Office.Interop.Excel.Workbook excelWorkbook = null;
            int pdfCount = 0;
            foreach (ZPLiteBase mZPLiteBase in listZPLiteBase)
            {
                //执行PDF转换
                byte[] FileData = null;
                // The flag selects which file class the file member holds, ZPPUBDocFileData or
                // ZPPUBFileData; the two branches otherwise do the same work.
                if (FileDataBZ)
                {
                    ZPPUBDocFileData file = (ZPPUBDocFileData)memberInfoFD.GetValue(mZPLiteBase);
                    if (file == null) { continue; }
                    // The file is re-read by key through this object space so its Content comes
                    // from the same session; a missing file skips the record.
                    file = os.GetObjectByKey<ZPPUBDocFileData>(file.Oid);
                    if (file == null) { continue; }

                    szSourFilefName = file.FileName;
                    // When the name is empty, the record's display value becomes the name; the
                    // existing name is empty here, so += acts as a plain assignment.
                    if (string.IsNullOrEmpty(szSourFilefName))
                    {
                        string szJDValue = ZPUtilsObj.GetMemberJDDisValue(mZPLiteBase, memberInfoName);
                        if (!string.IsNullOrEmpty(szJDValue))
                        {
                            szSourFilefName += szJDValue;
                        }
                    }

                    FileData = file.Content;
                }
                else
                {
                    ZPPUBFileData file = (ZPPUBFileData)memberInfoFD.GetValue(mZPLiteBase);
                    if (file == null) { continue; }
                    file = os.GetObjectByKey<ZPPUBFileData>(file.Oid);
                    if (file == null) { continue; }

                    szSourFilefName = file.FileName;
                    if (string.IsNullOrEmpty(szSourFilefName))
                    {
                        string szJDValue = ZPUtilsObj.GetMemberJDDisValue(mZPLiteBase, memberInfoName);
                        if (!string.IsNullOrEmpty(szJDValue))
                        {
                            szSourFilefName += szJDValue;
                        }
                    }

                    FileData = file.Content;
                }

                //首先保存文件
                string sourFileFull;
                try
                {
                    szSourFilefName = ZPUtilsFile.ZPValidAllFileName(szSourFilefName);
                    EnumDocType docType = ZPUtilsFile.ZPDocTypeCheck(szSourFilefName);
                    sourFileFull = destPath + szSourFilefName;
                    // The PDF takes the source's base name, e.g. "a.xlsx" gives destPath +
                    // "a.pdf"; two sources with the same base name overwrite each other's output.
                    pdfFileName = destPath + Path.GetFileNameWithoutExtension(szSourFilefName) + ".pdf";
                    FileStream fs = new FileStream(sourFileFull, FileMode.Create);
                    BinaryWriter bw = new BinaryWriter(fs);
                    bw.Write(FileData);
                    bw.Close();
                    fs.Close();
                    pdfCount++;

                    string newfileName = sourFileFull;
                    string newfileNamePDF = pdfFileName;
                    int pageCount = 0;

                    ZPUtilsCore.DisplayMsg("正在生成PDF文件：" + pdfFileName);
                    if (docType == EnumDocType.Excel)
                    {
                        excelWorkbook = excelApp.Workbooks.Open(newfileName, missino, missino, missino, missino, missino, missino, missino, missino, missino, missino, missino, missino, missino, missino);
                        if (excelWorkbook != null)
                        {
                            foreach (Worksheet worksheet in excelWorkbook.Worksheets)
                            {
                                // FitToPagesWide = 1 squeezes each sheet's columns onto one page
                                // width before export.
                                worksheet.PageSetup.FitToPagesWide = 1;
                                pageCount += worksheet.PageSetup.Pages.Count;
                            }
                            XlFixedFormatType xlFixedFormatType = XlFixedFormatType.xlTypePDF;
                            // Standard quality, document properties included, and print areas not
                            // ignored, so a sheet's print area limits what is exported.
                            excelWorkbook.ExportAsFixedFormat(xlFixedFormatType, newfileNamePDF, XlFixedFormatQuality.xlQualityStandard, true, false, missino, missino, missino, missino);
                            if (excelWorkbook != null)
                            {
                                // Closing without saving discards the page-setup change; nulling
                                // the field tells the catch block that nothing is left open.
                                excelWorkbook.Close(false, missino, missino);
                                excelWorkbook = null;
                            }
                        }
                    }
                    else if (docType == EnumDocType.CompoundDoc || docType == EnumDocType.Picture)
                    {
                        if (docType == EnumDocType.CompoundDoc)
                        {
                            object wordFileName = newfileName;
                            wordDoc = wordApp.Documents.Open(ref wordFileName, ref missino, ref missino, ref missino, ref missino, ref missino, ref missino, ref missino, ref missino, ref missino, ref missino, ref missino, ref missino, ref missino, ref missino, ref missino);
                        }
                        else
                        {
                            // Pictures cannot be exported directly, so they are placed into an
                            // empty Word template from the application's Template folder and
                            // exported from there.
                            object filePath = ZpmainRemoteClient.AppPath + "\\Template\\NullWord.doc";
                            wordDoc = wordApp.Documents.Open(ref filePath, ref missino, ref missino, ref missino, ref missino, ref missino, ref missino, ref missino, ref missino, ref missino, ref missino, ref missino, ref missino, ref missino, ref missino, ref missino);
                            if (wordDoc != null)
                            {
                                //尝试贴图
                                object oEndOfDoc = System.Reflection.Missing.Value;
                                wordApp.Selection.ParagraphFormat.Alignment = Microsoft.Office.Interop.Word.WdParagraphAlignment.wdAlignParagraphRight;
                                // The range argument is Missing, so the picture goes in at the
                                // current selection, right-aligned by the previous line.
                                wordApp.Selection.InlineShapes.AddPicture(newfileName, ref missino, ref missino, ref oEndOfDoc);
                            }
                        }


                        if (wordDoc != null)
                        {
                            Microsoft.Office.Interop.Word.WdStatistic wdStatistic = Microsoft.Office.Interop.Word.WdStatistic.wdStatisticPages;
                            pageCount = wordDoc.ComputeStatistics(wdStatistic, ref missino);
                            //保存PDF
                            Microsoft.Office.Interop.Word.WdExportFormat wdExportFormat = Microsoft.Office.Interop.Word.WdExportFormat.wdExportFormatPDF;
                            bool openAfterExport = false;
                            Microsoft.Office.Interop.Word.WdExportOptimizeFor wdExportOptimizeFor = Microsoft.Office.Interop.Word.WdExportOptimizeFor.wdExportOptimizeForPrint;
                            Microsoft.Office.Interop.Word.WdExportRange wdExportRange = Microsoft.Office.Interop.Word.WdExportRange.wdExportAllDocument;
                            int from = 0; int to = 0;
                            Microsoft.Office.Interop.Word.WdExportItem wdExportItem = Microsoft.Office.Interop.Word.WdExportItem.wdExportDocumentContent;
                            bool includeDocProps = true;
                            bool keepIRM = true;
                            Microsoft.Office.Interop.Word.WdExportCreateBookmarks wdExportCreateBookmarks = Microsoft.Office.Interop.Word.WdExportCreateBookmarks.wdExportCreateWordBookmarks;
                            bool docStructureTags = true;
                            bool bitmapMissingFonts = true;
                            bool useISO19005_1 = false;
                            // Exports the whole document content optimized for print, with
                            // properties, structure tags and Word bookmarks, bitmapping missing
                            // fonts, and not as PDF/A.
                            wordDoc.ExportAsFixedFormat(pdfFileName, wdExportFormat, openAfterExport,
                                wdExportOptimizeFor, wdExportRange, from, to,
                                wdExportItem, includeDocProps, keepIRM, wdExportCreateBookmarks,
                                docStructureTags, bitmapMissingFonts, useISO19005_1,
                                ref missino);
                            Microsoft.Office.Interop.Word.Document missSaveChanges = wordDoc;
                            object saveChanges = false;
                            // Closing without saving keeps the source file and the shared template
                            // unchanged.
                            missSaveChanges.Close(ref saveChanges, ref missino, ref missino);
                            wordDoc = null;
                        }

                    }

                    // Types other than Excel, compound documents and pictures fall through both
                    // branches, so no PDF is written and the item is left out of the merge.
                    ZPUtilsCore.StopDisplayMsg();

                    //成功后加进來
                    if (File.Exists(pdfFileName))
                    {
                        // Only a PDF that really exists is appended; the emptied folder ensures it
                        // came from this run.
                        pdfDocumentAll.AppendDocument(pdfFileName);
                    }

                }
                catch
                {
                    // Any failure for one item is swallowed. Whatever workbook or document is
                    // still open is closed without saving so the shared instances can take the
                    // next item.
                    if (excelWorkbook != null)
                    {
                        try { excelWorkbook.Close(false, missino, missino); } catch { }
                        excelWorkbook = null;
                    }
                    if (wordDoc != null)
                    {
                        object closeNoSave = false;
                        try { wordDoc.Close(ref closeNoSave, ref missino, ref missino); } catch { }
                        wordDoc = null;
                    }
                }
            }
            if (wordApp != null)
            {
                try
                {
                    // Quit errors are ignored so a dead Office process cannot stop the merged
                    // result from being saved.
                    wordApp.Quit(ref missino, ref missino, ref missino);
                    wordApp = null;
                }
                catch { }
            }
            if (excelApp != null)
            {
                try
                {

                    excelApp.Quit(); excelApp = null;
                }
                catch { }
            }
            // Collecting and waiting twice lets the runtime-callable wrappers of the COM objects
            // be finalized, so the Word and Excel processes can end.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
            GC.WaitForPendingFinalizers();


            // Also clears the message if the last item failed before its own StopDisplayMsg ran.
            ZPUtilsCore.StopDisplayMsg();

            //保存到ZPPubFileMake并显示
            if (!string.IsNullOrEmpty(UserOid))
            {
                ZPUtilsCore.SetRefreshTable(typeof(ZPPUBFileMake));

                os_objectFileMake.UserOid = UserOid;
                os_objectFileMake.Title = title;
                os_objectFileMake.CreateDate = DateTime.Now;
                MemoryStream pdfFileStrem = new MemoryStream();
                // The merged document is saved to memory, and the position is reset to 0 so
                // LoadFromStream reads it from the start.
                pdfDocumentAll.SaveDocument(pdfFileStrem);
                pdfFileStrem.Position = 0;
                // A file data object is created on first use; later runs reload the existing one,
                // replacing its content and name.
                if (os_objectFileMake.File == null) { os_objectFileMake.File = os.CreateObject<ZPPUBFileData>(); }
                string pdfTitile = os_objectFileMake.Title + ".pdf";
                os_objectFileMake.File.LoadFromStream(pdfTitile, pdfFileStrem);
                os_objectFileMake.File.FileName = pdfTitile;
                os_objectFileMake.Save();
                // Committed before showing, so the viewer opens the stored record rather than
                // unsaved changes.
                os.CommitChanges();
                ZPUtilsFile.Show_ZPPUBFileMake(os, os_objectFileMake, EnumXAFWin.Win);
            }

            return err;
        }
    }
}
