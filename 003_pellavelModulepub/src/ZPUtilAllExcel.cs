/*
 * Reads and writes SpreadsheetGear workbooks for audit work and saves their structure to XPO
 * records through DevExpress object spaces. Run_SaveSheetAndAlias syncs a workbook's sheet list,
 * and for audit workpapers its "ZPAlias" defined names, into template or workpaper records.
 * Excel_DGHTSC reaches it after generating and saving a workpaper. The cell helpers follow merged
 * areas and blank out zero-like text; the scan, border, comment, copy and chart helpers build on
 * them. Sheet_Qianyi opens a modal picker whose two handlers both call Insert_CurSheet_Pro to copy
 * the chosen sheets into the workbook view. The shared static ZPUtils.ExcelBarMode decides which
 * record type is listed, cast and matched in that flow.
 */
using System;
using pellavel.Module.audDB;
using pellavel.Module.Public;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Xpo;
using DevExpress.Data.Filtering;
using DevExpress.ExpressApp;
using DevExpress.Xpo.DB;
using DevExpress.ExpressApp.DC;
using DevExpress.ExpressApp.Xpo;
using System.Security.Principal;
using System.Data.SqlClient;
using DevExpress.Persistent.BaseImpl;
using DevExpress.ExpressApp.SystemModule;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Persistent.Base;
using System.Data;
using DevExpress.ExpressApp.Actions;
using DevExpress.XtraEditors;
using DevExpress.Persistent.Validation;
using System.Collections;
using SpreadsheetGear;
using SpreadsheetGear.Advanced.Cells;
using DevExpress.RichEdit;
using SpreadsheetGear.Shapes;
using SpreadsheetGear.Drawing;
using DevExpress.Utils;
using System.IO;
using SpreadsheetGear.Charts;
using ChartType = SpreadsheetGear.Charts.ChartType;
using Aspose.Words;



namespace pellavel.Module.pub
{
    public partial class ZPUtilAllExcel
    {
        /// <summary>
        /// Branches on ExcelBarMode. For 定稿表Sheet it reconciles the ZPPUBGZDGTPLItemSheet rows of
        /// the template item whose Oid is srcOid with the workbook's sheets. For 审计工作底稿Sheet it
        /// reconciles the ZPPUBAUDGZDGSheet rows of the workpaper, then processes defined names
        /// containing "ZPAlias". Any other mode changes nothing. Reconciling by sheet name means
        /// rows whose name is no longer in the workbook are deleted, new sheets get rows, and every
        /// sheet's Code is refreshed from its "索引号" cell.
        /// </summary>
        public static void Run_SaveSheetAndAlias(IWorkbook activeWorkbook, EnumExcelBarMode ExcelBarMode, string srcOid)
        {
             // The method works in an object space of its own, so its commits do not include
             // pending changes in a caller's object space, and objects loaded here are separate
             // instances.
             IObjectSpace tmpObjectSpace = ZpmainRemoteClient.ZPApplication.CreateObjectSpace();
             string sName;
             // 保存或发布
             if (ExcelBarMode == EnumExcelBarMode.定稿表Sheet)
             {
                 string se = string.Format("Oid='{0}'", srcOid);
                 ZPPUBGZDGTPLItem tmpZPPUBGZDGTPLItem = tmpObjectSpace.FindObject<ZPPUBGZDGTPLItem>(CriteriaOperator.Parse(se));
                 // If no template item has this Oid, the method returns before touching the
                 // workbook or any record.
                 if (tmpZPPUBGZDGTPLItem == null) return;


                 // Maps each stored sheet name to its record. When two records share a name, only
                 // the first one enumerated is indexed, so only that one receives Code updates
                 // below.
                 Dictionary<string, ZPPUBGZDGTPLItemSheet> oSheets = new Dictionary<string, ZPPUBGZDGTPLItemSheet>();
                 se = string.Format("[ZPPUBGZDGTPLItem]='{0}'", tmpZPPUBGZDGTPLItem.Oid);
                 XPCollection<ZPPUBGZDGTPLItemSheet> tmpZPPUBGZDGTPLItemSheets = new XPCollection<ZPPUBGZDGTPLItemSheet>((tmpObjectSpace as XPObjectSpace).Session, CriteriaOperator.Parse(se));
                 List<Object> DelList = new List<object>();
                 foreach (ZPPUBGZDGTPLItemSheet tmpZPPUBGZDGTPLItemSheet in tmpZPPUBGZDGTPLItemSheets)
                 {
                     sName = tmpZPPUBGZDGTPLItemSheet.SheetName;
                     if (!oSheets.ContainsKey(sName))
                     {
                         oSheets.Add(sName, tmpZPPUBGZDGTPLItemSheet);
                     }
                     // bFind starts true and is cleared when a worksheet with the same name
                     // exists. A true value therefore means "missing from the workbook". The
                     // comparison uses string ==, so it is case-sensitive: a record "Cash" with a
                     // sheet "cash" is marked for deletion and a new record is made for "cash".
                     bool bFind = true;
                     foreach (IWorksheet tmpWorksheet in activeWorkbook.Worksheets)
                     {
                         if (sName == tmpWorksheet.Name)
                         {
                             bFind = false; break;
                         }
                     }
                     if (bFind)
                     {
                         // Missing records are only collected here and deleted after the update
                         // loop, so the collection being enumerated is not changed inside the
                         // loop.
                         DelList.Add(tmpZPPUBGZDGTPLItemSheet);
                     }
                 }

                 // Second pass, driven by the workbook. A sheet without a stored record gets a new
                 // one whose SeqId is its zero-based Index plus one, so the third sheet (Index 2)
                 // gets SeqId 3. Existing records keep their old SeqId even if the sheet has been
                 // moved.
                 foreach (IWorksheet tmpWorksheet in activeWorkbook.Worksheets)
                 {
                     sName = tmpWorksheet.Name;
                     ZPPUBGZDGTPLItemSheet tmpZPPUBGZDGTPLItemSheet = null;
                     if (!oSheets.ContainsKey(sName))
                     {
                         tmpZPPUBGZDGTPLItemSheet = tmpObjectSpace.CreateObject<ZPPUBGZDGTPLItemSheet>();
                         tmpZPPUBGZDGTPLItemSheet.SeqId = (uint)tmpWorksheet.Index + 1;
                          tmpZPPUBGZDGTPLItemSheet.SheetName = sName;
                         tmpZPPUBGZDGTPLItemSheet.ZPPUBGZDGTPLItem = tmpZPPUBGZDGTPLItem;
                     }
                     else  tmpZPPUBGZDGTPLItemSheet = oSheets[sName];
                     
                     // 更新索引号
                     string ZPCode = ZPUtilAllExcel.Get_XYH(tmpWorksheet.UsedRange);
                     // When Get_XYH finds no "索引号" cell, or that cell is empty, Code is left as
                     // stored. A record created just above is still saved, because CreateObject
                     // has already registered it with the object space.
                     if (string.IsNullOrEmpty(ZPCode)) continue;
                     tmpZPPUBGZDGTPLItemSheet.Code = ZPCode;
                 }
                 if (DelList.Count > 0)
                 {
                     // 删除
                     foreach (ZPPUBGZDGTPLItemSheet tmpZPPUBGZDGTPLItemSheet in DelList) tmpZPPUBGZDGTPLItemSheet.Delete();
                 }
                 // One commit saves the new records, the Code updates and the deletions together.
                 tmpObjectSpace.CommitChanges();
             }
             else if (ExcelBarMode == EnumExcelBarMode.审计工作底稿Sheet)
             {

                 // The workpaper branch repeats the sheet reconciliation for ZPPUBAUDGZDGSheet
                 // rows that point to the workpaper with this Oid, and returns early when no
                 // workpaper is found.
                 string se = string.Format("Oid='{0}'", srcOid);
                 ZPPUBAUDGZDG tmpZPPUBAUDGZDG = tmpObjectSpace.FindObject<ZPPUBAUDGZDG>(CriteriaOperator.Parse(se));
                 if (tmpZPPUBAUDGZDG == null) return;

                 // oSheets is also read later in the alias pass to copy a sheet's Code onto alias
                 // rows. It only holds records that existed before this call, so sheets that
                 // receive new records in this call are not in it.
                 Dictionary<string, ZPPUBAUDGZDGSheet> oSheets = new Dictionary<string, ZPPUBAUDGZDGSheet>();
                 se = string.Format("[ZPPUBAUDGZDG]='{0}'", tmpZPPUBAUDGZDG.Oid);
                 XPCollection<ZPPUBAUDGZDGSheet> tmpZPPUBAUDGZDGSheets = new XPCollection<ZPPUBAUDGZDGSheet>((tmpObjectSpace as XPObjectSpace).Session, CriteriaOperator.Parse(se));
                 List<Object> DelList = new List<object>();
                 foreach (ZPPUBAUDGZDGSheet tmpZPPUBAUDGZDGSheet in tmpZPPUBAUDGZDGSheets)
                 {
                     sName = tmpZPPUBAUDGZDGSheet.SheetName;
                     if (!oSheets.ContainsKey(sName))
                     {
                         oSheets.Add(sName, tmpZPPUBAUDGZDGSheet);
                     }
                     bool bFind = true;
                     foreach (IWorksheet tmpWorksheet in activeWorkbook.Worksheets)
                     {
                         if (sName == tmpWorksheet.Name)
                         {
                             bFind = false; break;
                         }
                     }
                     if (bFind)
                     {
                         DelList.Add(tmpZPPUBAUDGZDGSheet);
                     }
                 }


                 // Same rule as the template branch: new sheets get SeqId = Index + 1, and a sheet
                 // without a "索引号" value keeps its stored Code.
                 foreach (IWorksheet tmpWorksheet in activeWorkbook.Worksheets)
                 {

                     sName = tmpWorksheet.Name;
                     ZPPUBAUDGZDGSheet tmpZPPUBAUDGZDGSheet = null;
                     if (!oSheets.ContainsKey(sName))
                     {
                         tmpZPPUBAUDGZDGSheet = tmpObjectSpace.CreateObject<ZPPUBAUDGZDGSheet>();
                         tmpZPPUBAUDGZDGSheet.SeqId = (uint)tmpWorksheet.Index + 1;
                         tmpZPPUBAUDGZDGSheet.SheetName = sName;
                         tmpZPPUBAUDGZDGSheet.ZPPUBAUDGZDG = tmpZPPUBAUDGZDG;
                     }
                     else tmpZPPUBAUDGZDGSheet = oSheets[sName];


                     // 更新索引号
                     string ZPCode = ZPUtilAllExcel.Get_XYH(tmpWorksheet.UsedRange);
                     if (string.IsNullOrEmpty(ZPCode)) continue;
                     tmpZPPUBAUDGZDGSheet.Code = ZPCode;
                 }
                 if (DelList.Count > 0)
                 {
                     // 删除
                     foreach (ZPPUBAUDGZDGSheet tmpZPPUBAUDGZDGSheet in DelList) tmpZPPUBAUDGZDGSheet.Delete();
                 }
                 // The sheet records are committed here, before the alias pass. The early return
                 // below leaves this commit in place.
                 tmpObjectSpace.CommitChanges();


                 // Looks for any workbook-level name whose text contains "ZPAlias" (case-sensitive
                 // substring). If there is none, the alias pass is skipped entirely.
                 Boolean HasAlias = false;
                 foreach (IName tmpIName in activeWorkbook.Names)
                 {
                     if (tmpIName.Name.Contains("ZPAlias"))
                     {
                         HasAlias = true;
                         break;
                     }
                 }
                 if (!HasAlias) return;

                 // Template alias definitions are loaded through the workpaper's ZPPUBGZDGTPLItem
                 // and its ZPPUBGZDGTPLMaster. This path needs both references to be set, because
                 // a null in that chain throws before any alias is read.
                 se = string.Format("ZPPUBGZDGTPLMaster.Oid='{0}'  ", tmpZPPUBAUDGZDG.ZPPUBGZDGTPLItem.ZPPUBGZDGTPLMaster.Oid.ToString());
                 XPCollection<ZPPUBGZDGTPLItemShtAlias> tmpZPPUBGZDGTPLItemShtAliases = new XPCollection<ZPPUBGZDGTPLItemShtAlias>((tmpObjectSpace as XPObjectSpace).Session, CriteriaOperator.Parse(se));
                 // oSPAlias indexes the template definitions by AliasName. The first definition
                 // with a given name wins and later duplicates are ignored.
                 Dictionary<string, ZPPUBGZDGTPLItemShtAlias> oSPAlias = new Dictionary<string, ZPPUBGZDGTPLItemShtAlias>();
                 string xName = string.Empty;
                 foreach (ZPPUBGZDGTPLItemShtAlias tmpZPPUBGZDGTPLItemShtAlias in tmpZPPUBGZDGTPLItemShtAliases)
                 {
                     xName = tmpZPPUBGZDGTPLItemShtAlias.AliasName;
                     if (!oSPAlias.ContainsKey(xName)) oSPAlias.Add(xName, tmpZPPUBGZDGTPLItemShtAlias);
                 }
                 Dictionary<string, ZPPUBGZDGShtAlias> oAlias = new Dictionary<string, ZPPUBGZDGShtAlias>();
                 // Loads the alias rows already stored for this workpaper, using a parameterised
                 // criteria. Rows with a null AliasName are not indexed and so are never updated
                 // here.
                 XPCollection<ZPPUBGZDGShtAlias> tmpZPPUBGZDGShtAliases = new XPCollection<ZPPUBGZDGShtAlias>((tmpObjectSpace as XPObjectSpace).Session, CriteriaOperator.Parse("ZPPUBAUDGZDG=?", tmpZPPUBAUDGZDG.Oid));
                 foreach (ZPPUBGZDGShtAlias xZPPUBGZDGShtAlias in tmpZPPUBGZDGShtAliases)
                 {
                     if (xZPPUBGZDGShtAlias.AliasName != null && !oAlias.ContainsKey(xZPPUBGZDGShtAlias.AliasName)) oAlias.Add(xZPPUBGZDGShtAlias.AliasName, xZPPUBGZDGShtAlias);
                 }

                 // Each qualifying name is reduced by ZPUtils.ZPGetMSToEndStr with "!" before
                 // lookup. That reduced text is the key used against both oSPAlias and oAlias, so
                 // names without a matching template definition are ignored.
                 foreach (IName tmpIName in activeWorkbook.Names)
                 {
                     String tName = tmpIName.Name;
                     if (tName.Contains("ZPAlias"))
                     {
                         tName = ZPUtils.ZPGetMSToEndStr(tName, "!");
                         if (tName.Contains("C_13")) xName = tName;
                         if (oSPAlias.ContainsKey(tName))
                         {
                             // A name that does not resolve to a cell range has a null
                             // RefersToRange and is skipped.
                             IRange tmpIRange = tmpIName.RefersToRange;
                             if (tmpIRange != null)
                             {
                                 // Caps the number of columns read for 三级明细账体系 rows at 40. A
                                 // 55-column named range therefore fills Name plus S1..S39 and
                                 // J1..J39, and the remaining columns are not read.
                                 int cnt = tmpIRange.ColumnCount;
                                 if (cnt > 40) cnt = 40;


                                 ZPPUBGZDGTPLItemShtAlias tmpZPPUBGZDGTPLItemShtAlias = oSPAlias[tName];
                                 if (tmpZPPUBGZDGTPLItemShtAlias != null)
                                 {
                                     // Relies on enum order. Every kind at or above 附注单位 is
                                     // handled as a note item, and only when ZPPUBFZTPLitem is
                                     // set. The 工作底稿取值 and 保存数值 branches below are reached only
                                     // for kinds ordered below 附注单位.
                                     if (tmpZPPUBGZDGTPLItemShtAlias.AudShtAlias >= EnumAudShtAlias.附注单位)
                                     {
                                         if (tmpZPPUBGZDGTPLItemShtAlias.ZPPUBFZTPLitem != System.Guid.Empty)
                                         {
                                             // The note record ZPPUBAUDFZ is keyed by the ZJBB id
                                             // that ZPUtilsFunOpen.Get_ZJBB returns for the
                                             // current account end year, together with the
                                             // template note item. If none exists, one is created
                                             // with both keys set.
                                             Guid tmpZPPUBAUDZJBB_SearchClass = ZPUtilsFunOpen.Get_ZJBB(tmpObjectSpace, GVar.SVar.ZPAUDAccountEndYear);
                                             se = string.Format("[ZPPUBAUDZJBB_SearchClass]='{0}' && [ZPPUBFZTPLitem]='{1}'", tmpZPPUBAUDZJBB_SearchClass, tmpZPPUBGZDGTPLItemShtAlias.ZPPUBFZTPLitem);
                                             ZPPUBAUDFZ tmpZPPUBAUDFZ = tmpObjectSpace.FindObject<ZPPUBAUDFZ>(CriteriaOperator.Parse(se));
                                             if (tmpZPPUBAUDFZ == null)
                                             {
                                                 tmpZPPUBAUDFZ = tmpObjectSpace.CreateObject<ZPPUBAUDFZ>();
                                                 tmpZPPUBAUDFZ.ZPPUBAUDZJBB_SearchClass = tmpZPPUBAUDZJBB_SearchClass;
                                                 tmpZPPUBAUDFZ.ZPPUBFZTPLitem = tmpObjectSpace.GetObjectByKey<ZPPUBFZTPLitem>(tmpZPPUBGZDGTPLItemShtAlias.ZPPUBFZTPLitem);
                                             }

                                             // For 附注单位 and 披露差异单位, the first column of every row
                                             // is joined with "\r\n", including a trailing one.
                                             // Rows "A", "0.00", "B" give "A\r\n\r\nB\r\n",
                                             // because Get_Range_Text0 blanks zero text. The
                                             // result replaces FZT or FZW respectively.
                                             if (tmpZPPUBGZDGTPLItemShtAlias.AudShtAlias == EnumAudShtAlias.附注单位 || tmpZPPUBGZDGTPLItemShtAlias.AudShtAlias == EnumAudShtAlias.披露差异单位)
                                             {
                                                 String ssXY = string.Empty;
                                                 for (int i = 1; i <= tmpIRange.RowCount; i++)
                                                 {
                                                     ssXY = ssXY + Get_Range_Text0(tmpIRange, i - 1, 0) + "\r\n";
                                                 }
                                                 if (tmpZPPUBGZDGTPLItemShtAlias.AudShtAlias == EnumAudShtAlias.附注单位) tmpZPPUBAUDFZ.FZT = ssXY;
                                                 else tmpZPPUBAUDFZ.FZW = ssXY;
                                             }
                                             else if (tmpZPPUBGZDGTPLItemShtAlias.AudShtAlias == EnumAudShtAlias.三级明细账体系)
                                             {
                                                 // 清除掉所有
                                                 Dictionary<uint, ZPPUBAUDFZThree> oZPPUBAUDFZThree = new Dictionary<uint, ZPPUBAUDFZThree>();
                                                 // Every existing child row is first marked DeleteBZ
                                                 // and indexed by SeqId. Rows refilled below get the
                                                 // flag recomputed. Rows with a SeqId beyond the
                                                 // range's row count stay marked and are deleted
                                                 // afterwards. A row whose SeqId repeats an indexed
                                                 // one stays marked but is not in the dictionary, so
                                                 // it is not deleted.
                                                 foreach (ZPPUBAUDFZThree xZPPUBAUDFZThree in tmpZPPUBAUDFZ.ZPPUBAUDFZThrees)
                                                 {
                                                     xZPPUBAUDFZThree.DeleteBZ = true;
                                                     if (!oZPPUBAUDFZThree.ContainsKey(xZPPUBAUDFZThree.SeqId)) oZPPUBAUDFZThree.Add(xZPPUBAUDFZThree.SeqId, xZPPUBAUDFZThree);
                                                 }
                                                 // Range row i (counting from 1) maps to the child
                                                 // row with SeqId i, so row order in the sheet
                                                 // decides which record each line updates.
                                                 for (int i = 1; i <= tmpIRange.RowCount; i++)
                                                 {
                                                     ZPPUBAUDFZThree tmpThree = null;
                                                     if (!oZPPUBAUDFZThree.ContainsKey((uint)i))
                                                     {
                                                         tmpThree = tmpObjectSpace.CreateObject<ZPPUBAUDFZThree>();
                                                         tmpThree.ZPPUBAUDFZ = tmpZPPUBAUDFZ;
                                                         tmpThree.SeqId = (uint)i;
                                                         oZPPUBAUDFZThree.Add((uint)i, tmpThree);
                                                     }
                                                     else tmpThree = oZPPUBAUDFZThree[(uint)i];

                                                     // A row keeps bDeleteBZ true only if every column
                                                     // read gives empty text after Get_Range_Text0. A row
                                                     // holding only blanks or values such as "0.00" is
                                                     // therefore deleted.
                                                     bool bDeleteBZ = true;
                                                     for (int j = 0; j < cnt; j++)
                                                     {
                                                         String sColText = Get_Range_Text0(tmpIRange, i - 1, j);
                                                         Decimal dColText = Get_Range_decimal(tmpIRange, i - 1, j);
                                                         if (!String.IsNullOrEmpty(sColText)) bDeleteBZ = false;
                                                         // Column 0 sets Name, and fills TJKJ only while TJKJ
                                                         // is empty, so later saves do not overwrite it. Each
                                                         // later column j writes text to the member "S"+j and
                                                         // the numeric value to "J"+j; for example j = 3 sets
                                                         // S3 and J3. The type needs members named S1..S39
                                                         // and J1..J39 to take a full 40-column range.
                                                         if (j == 0)
                                                         {
                                                             tmpThree.Name = sColText;
                                                             if (String.IsNullOrEmpty(tmpThree.TJKJ)) tmpThree.TJKJ = sColText;
                                                         }
                                                         else
                                                         {
                                                             tmpThree.SetMemberValue("S" + j.ToString(), sColText);
                                                             tmpThree.SetMemberValue("J" + j.ToString(), dColText);
                                                         }
                                                     }
                                                     tmpThree.DeleteBZ = bDeleteBZ;
                                                 }

                                                 // 删掉处理
                                                 List<ZPPUBAUDFZThree> DelList1 = new List<ZPPUBAUDFZThree>();
                                                 // Deletion runs after the fill loop, over the
                                                 // dictionary, so rows that were refilled with
                                                 // content are kept.
                                                 foreach (KeyValuePair<uint, ZPPUBAUDFZThree> oPair in oZPPUBAUDFZThree)
                                                 {
                                                     if (oPair.Value.DeleteBZ) DelList1.Add(oPair.Value);
                                                 }

                                                 for (int i = 0; i < DelList1.Count; i++)
                                                 {
                                                     DelList1[i].Delete();
                                                 }

                                             }


                                             // The note record is recalculated, the ZPPUBAUDFZ
                                             // table is flagged for refresh, and the changes are
                                             // committed. Each note alias therefore commits on its
                                             // own, before the next name is processed.
                                             tmpZPPUBAUDFZ.MastercalculatePro();
                                             ZPUtilsCore.SetRefreshTable(typeof(ZPPUBAUDFZ));
                                             tmpObjectSpace.CommitChanges();
                                         }
                                     }
                                     else if (tmpZPPUBGZDGTPLItemShtAlias.AudShtAlias == EnumAudShtAlias.工作底稿取值)
                                     {
                                         ZPPUBGZDGShtAlias tmpZPPUBGZDGShtAlias = null;
                                         // oAlias holds the stored workpaper alias rows by name, so
                                         // a matching name updates its row instead of adding another.
                                         if (oSPAlias.ContainsKey(tName) && (tmpIName.RefersToRange.Worksheet != null))
                                         {
                                             if (!oAlias.ContainsKey(tName))
                                             {
                                                 tmpZPPUBGZDGShtAlias = tmpObjectSpace.CreateObject<ZPPUBGZDGShtAlias>();
                                                 tmpZPPUBGZDGShtAlias.AliasName = tName;
                                                 tmpZPPUBGZDGShtAlias.ZPPUBAUDGZDG = tmpZPPUBAUDGZDG;
                                                 oAlias.Add(tName, tmpZPPUBGZDGShtAlias);
                                             }
                                             else
                                             {
                                                 tmpZPPUBGZDGShtAlias = oAlias[tName];
                                             }
                                             tmpZPPUBGZDGShtAlias.ZPPUBGZDGTPLItemShtAlias = oSPAlias[tName];
                                             tmpZPPUBGZDGShtAlias.AudShtAlias = tmpZPPUBGZDGShtAlias.ZPPUBGZDGTPLItemShtAlias.AudShtAlias;
                                         }

                                         // When the block above was skipped because the name's
                                         // range has no worksheet, an existing stored row for this
                                         // alias is still picked up and refreshed.
                                         if (tmpZPPUBGZDGShtAlias == null && oAlias.ContainsKey(tName)) tmpZPPUBGZDGShtAlias = oAlias[tName];
                                         if (tmpZPPUBGZDGShtAlias != null)
                                         {
                                             // The sheet name recorded is that of the sheet the name
                                             // refers to, falling back to the active sheet when the
                                             // range has no worksheet.
                                             sName = (tmpIRange.Worksheet != null) ? tmpIRange.Worksheet.Name : activeWorkbook.ActiveSheet.Name;
                                             tmpZPPUBGZDGShtAlias.SheetName = sName;
                                             // SheetRange stores the name's RefersTo formula text.
                                             // DYGText and DYGValue come from the top-left cell of
                                             // the range. DYGText is trimmed and taken from the
                                             // merge area's first cell when that cell is merged.
                                             // DYGValue is 0 unless the cell holds a number.
                                             tmpZPPUBGZDGShtAlias.SheetRange = tmpIName.RefersTo;
                                             IRange curIRange = tmpIName.RefersToRange;
                                             tmpZPPUBGZDGShtAlias.DYGText = Get_Range_String(curIRange, 0, 0);
                                             tmpZPPUBGZDGShtAlias.DYGValue = Get_Range_decimal(curIRange, 0, 0);
                                             // The sheet Code is copied only when oSheets has a
                                             // record for that sheet name, which excludes sheets
                                             // whose records were created earlier in this same
                                             // call.
                                             if (oSheets.ContainsKey(sName))
                                             {
                                                 tmpZPPUBGZDGShtAlias.Code = oSheets[sName].Code;
                                             }
                                         }
                                     }
                                     else if (tmpZPPUBGZDGTPLItemShtAlias.AudShtAlias == EnumAudShtAlias.保存数值 && tmpZPPUBGZDGTPLItemShtAlias.ZPPUBZBMBItem != null)
                                     {
                                         // 保存数值 reloads the workpaper by srcOid and passes its
                                         // Year, plus the numeric value and trimmed text of the
                                         // named range's top-left cell, to
                                         // ZPUtilsShare.ZPPUBZBMBItem_SavePro.
                                         se = string.Format("Oid='{0}'", srcOid);
                                         tmpZPPUBAUDGZDG = tmpObjectSpace.FindObject<ZPPUBAUDGZDG>(CriteriaOperator.Parse(se));
                                         if (tmpZPPUBAUDGZDG != null)
                                         {
                                             IRange curIRange = tmpIName.RefersToRange;
                                             ZPUtilsShare.ZPPUBZBMBItem_SavePro(tmpObjectSpace, tmpZPPUBGZDGTPLItemShtAlias.ZPPUBZBMBItem, tmpZPPUBAUDGZDG.Year, Get_Range_decimal(curIRange, 0, 0), Get_Range_String(curIRange, 0, 0));
                                         }

                                     }
                                 }
                             }
                         }
                     }
                 }
                 // Commits the alias rows created or updated in the 工作底稿取值 branch, and anything
                 // else still pending in this object space.
                 tmpObjectSpace.CommitChanges();
             }

        }
        /// <summary>
        /// Scans columns from right to left, and each column from top to bottom, for the first cell
        /// whose comment text equals "索引号" exactly. Its non-empty text is passed through
        /// ZPUtils.XYH_ZH. If cells at B2 and D5 both carry that comment, D5 is returned because
        /// column D is scanned first. The result is "" when no cell matches and the found cell's
        /// text when that text is empty.
        /// </summary>
        public static String Get_XYH(IRange usedRange)
        {
            for (int i = (usedRange.ColumnCount - 1); i >= 0; i--)
            {
                for (int j = 0; j < usedRange.RowCount; j++)
                {
                    IRange curCell = usedRange[j, i];
                    if (curCell.Comment != null)
                    {
                        string sBDS = curCell.Comment.ToString();
                        if (!String.IsNullOrEmpty(sBDS))
                        {
                            if (sBDS == "索引号")
                            {
                                string sTemp = curCell.Text;
                                if (!String.IsNullOrEmpty(sTemp)) sTemp = ZPUtils.XYH_ZH(sTemp);
                                return sTemp;
                            }
                        }
                    }
                }
            }
            return "";
        }

        //返回文本并去掉空格
        public static String Get_Range_String(IRange usedRange, int row, int col)
        {
            // Negative row or column indexes give "" through Get_Range_NoTrimString, and the trim
            // is skipped for empty text.
            string sTemp = Get_Range_NoTrimString(usedRange, row, col);
            if (!String.IsNullOrEmpty(sTemp)) sTemp = sTemp.Trim();
            return sTemp;
        }
        /// <summary>
        /// A cell inside a merged block is read through the block's top-left cell, so every cell of
        /// the block returns the same text. The value is the formatted display Text, not the raw
        /// value: 1234.5 shown with "#,##0.00" returns "1,234.50". An empty cell returns "".
        /// </summary>
        public static String Get_Range_NoTrimString(IRange usedRange, int row, int col)
        {
            if (col < 0 || row < 0) return "";
            String sText = "";
            IRange tmpIRange;
            if (usedRange[row, col].MergeCells)
            {
                tmpIRange = usedRange[row, col].MergeArea;
                tmpIRange = tmpIRange[0, 0];
            }
            else  tmpIRange = usedRange[row, col];
            if (tmpIRange.ValueType != SpreadsheetGear.ValueType.Empty) sText = tmpIRange.Text;
            return sText;
        }
        /// <summary>
        /// Returns true only when the cell's Formula text starts with "=". Negative indexes and
        /// empty cells return false. Unlike the text helpers, this does not redirect to the
        /// top-left cell of a merge area.
        /// </summary>
        public static Boolean Test_Range_Formula(IRange usedRange, int row, int col)
        {
            if (col < 0 || row < 0) return false;
            string tmpObj = usedRange[row, col].Formula;
            if (!string.IsNullOrEmpty(tmpObj))
            {
                String sText = tmpObj.ToString();
                if (sText.Substring(0, 1) == "=") return true;
            }
            return false;
        }
        /// <summary>
        /// Only cells whose ValueType is Number give a value, so text such as "123" typed as text
        /// returns 0. The raw Value is converted first. If that fails, the displayed Text cleaned
        /// by ZPUtilsCore.Del_Decimal_Str is tried, and 0 is the final fallback. Merged areas are
        /// not followed, so non-top-left cells of a merged block read as 0.
        /// </summary>
        public static decimal Get_Range_decimal(IRange usedRange, int row, int col)
        {
            if (col < 0 || row < 0) return decimal.Zero;
            if (usedRange[row, col].ValueType != SpreadsheetGear.ValueType.Number) return decimal.Zero;

            object tempObj = usedRange[row, col].Value;
            try
            {
                return Convert.ToDecimal(tempObj);
            }
            catch
            {
                try
                {
                    return Convert.ToDecimal(ZPUtilsCore.Del_Decimal_Str(usedRange[row, col].Text));
                }
                catch
                {
                    return decimal.Zero;
                }
            }
        }
        /// <summary>
        /// Converts through Int32, so values outside the int range fail both attempts and return 0.
        /// Fractions are rounded by Convert, for example 2.5 becomes 2 and 3.5 becomes 4.
        /// </summary>
        public static int Get_Range_int(IRange usedRange, int row, int col)
        {
            if (col < 0 || row < 0) return 0;
            if (usedRange[row, col].ValueType != SpreadsheetGear.ValueType.Number) return 0;

            object tempObj = usedRange[row, col].Value;
            try
            {
                return Convert.ToInt32(tempObj);
            }
            catch
            {
                try
                {
                    // This second attempt parses the displayed Text without cleanup, unlike
                    // Get_Range_decimal, so text such as "1,000" or "12.5" fails to parse and the
                    // method returns 0.
                    return Convert.ToInt32(usedRange[row, col].Text);
                }
                catch
                {
                    return 0;
                }

            }
        }

        /// <summary>
        /// Writes to the top-left cell when the target lies in a merged block, since only that cell
        /// holds the block's value. Any exception from the assignment is swallowed, so callers
        /// cannot tell whether the value was written.
        /// </summary>
        public static void Set_Cell_Value(IRange usedRange, int row, int col, object TCObj)
        {
            IRange tmpIRange = usedRange[row, col];
            if (tmpIRange.MergeCells) // 遇合并区域时，写入第一行第一列
            {
                tmpIRange = tmpIRange.MergeArea;
                tmpIRange = tmpIRange[0, 0];
            }
            try
            {
                tmpIRange.Value = TCObj;
            }
            catch { }

        }

        /// <summary>
        /// Sums the numeric cells of a range and ignores text and empty cells. A range of more than
        /// 1000 cells, such as A1:A1001, returns 0 without reading any cell. If any numeric cell
        /// fails both conversions, the whole result is 0, not a partial sum.
        /// </summary>
        public static decimal RangeCacl_Pro(IRange range)
        {
            decimal dDecimalValue;
            dDecimalValue = decimal.Zero;
            if (range.CellCount > 1000) return decimal.Zero;
            foreach (IRange c in range.Cells)
            {
                decimal dValue;
                dValue = decimal.Zero;
                if (c.ValueType == SpreadsheetGear.ValueType.Number)
                {
                    object tempObj = c.Value;
                    try
                    {
                        dValue = Convert.ToDecimal(tempObj);
                    }
                    catch
                    {
                        try
                        {
                            dValue = Convert.ToDecimal(c.Text);
                        }
                        catch
                        {
                            return decimal.Zero;
                        }
                    }
                    dDecimalValue = dDecimalValue + dValue;
                }
            }
            return dDecimalValue;
        }


        /// <summary>
        /// Turns the exact texts "0", "0.0", "0.00", "0.000" and "0.0000" into "". Other zero
        /// forms, such as "0.00000", "-0" or "0%", are returned unchanged, and so is "1,234.00".
        /// </summary>
        public static String Get_Range_Text0(IRange usedRange, int row, int col)
        {
            String sTemp = Get_Range_String(usedRange, row, col);
            if (sTemp == "0" || sTemp == "0.0" || sTemp == "0.00" ||
                sTemp == "0.000" || sTemp == "0.0000"
                ) sTemp = "";
            return sTemp;
        }

        /// <summary>
        /// Prefixes the cell text with the text of the cell directly above when that upper cell is
        /// merged, has text, and differs from this one. A merged header "Amount" over "Debit" gives
        /// "Amount|Debit". The cell's own text is trimmed but the upper text is not. A cell with no
        /// text returns "" with no prefix.
        /// </summary>
        public static String Get_Cell_TopText(IRange usedRange, int row, int col)
        {
            String sTemp = Get_Range_NoTrimString(usedRange, row, col);
            if (!String.IsNullOrEmpty(sTemp))
            {
                sTemp = sTemp.Trim();
                if (row >= 1)
                {
                    if (usedRange[row - 1, col].MergeCells)
                    {
                        string sTop = Get_Range_NoTrimString(usedRange, row - 1, col);
                        if (!string.IsNullOrEmpty(sTop))
                        {
                            if (sTop != sTemp) sTemp = sTop + "|" + sTemp;
                        }
                    }
                }
            }
            return sTemp;
        }

        /// <summary>
        /// Builds a range that always starts at A1, so indexes passed to the helpers are
        /// sheet-absolute. A UsedRange of C3:F20 has Row 2 and RowCount 18, so MaxRow is 20. Its
        /// Column 2 plus ColumnCount 4 gives MaxCol 6, so the first range is A1:F20.
        /// Get_ValidRowCol may then change MaxRow before the final range is cut.
        /// </summary>
        public static IRange Get_UsedRange(IWorksheet tmpWorksheet)
        {
            IRange tmpIRange = tmpWorksheet.Range;
            IRange oRange = tmpWorksheet.UsedRange;
            int MaxRow = oRange.Row + oRange.RowCount;
            int MaxCol = oRange.Column + oRange.ColumnCount;
            oRange = tmpIRange[0, 0, MaxRow - 1, MaxCol - 1];
            ZPUtilAllExcel.Get_ValidRowCol(oRange, ref MaxRow, ref MaxCol);
            oRange = tmpIRange[0, 0, MaxRow - 1, MaxCol - 1];
            return oRange;
        }
        /// <summary>
        /// MaxRow and MaxCol are in-out values. MaxCol is replaced with the range's width only when
        /// the caller passes less than 2. MaxRow ends as the row after the last row holding
        /// content, unless the short-range rule at the end applies.
        /// </summary>
        public static void Get_ValidRowCol(IRange usedRange, ref int MaxRow, ref int MaxCol)
        {
            Boolean bFind = false;
            for (int j = usedRange.ColumnCount - 1; j >= 0; j--)
            {
                for (int k = 0; k < usedRange.RowCount; k++)
                {
                    if (usedRange[k, j].Value != null)
                    {
                        if (!string.IsNullOrEmpty(usedRange[k, j].Value.ToString()))
                        {
                            MaxRow = k + 1;
                            bFind = true;
                            break;
                        }
                    }
                    else if (usedRange[k, j].Comment != null)
                    {
                        MaxRow = k + 1;
                        bFind = true;
                        break;
                    }
                }
                if (bFind) break;
            }


            // A caller value below 2 widens the row scan to every column of the range. For
            // example, MaxCol 1 on a 6-column range becomes 6.
            if (MaxCol < 2) MaxCol = usedRange.ColumnCount;
            bFind = false;
            // Scans rows from the bottom up within the first MaxCol columns. The first row holding
            // a non-empty value or a cell comment sets MaxRow to that row plus one. If the last
            // content sits at row index 19, MaxRow becomes 20. A commented empty cell counts as
            // content.
            for (int j = usedRange.RowCount - 1; j >= 0; j--)
            {
                for (int k = 0; k < MaxCol; k++)
                {
                    if (usedRange[j, k].Value != null)
                    {
                        if (!string.IsNullOrEmpty(usedRange[j, k].Value.ToString()))
                        {
                            MaxRow = j + 1;
                            bFind = true;
                            break;
                        }
                    }
                    else if (usedRange[j, k].Comment != null)
                    {
                        MaxRow = j + 1;
                        bFind = true;
                        break;
                    }
                }
                if (bFind) break;
            }
            // A result under 10 rows is replaced by the full row count whenever the range has more
            // than 10 rows. A 30-row range whose content ends at row 5 therefore keeps all 30
            // rows.
            if (MaxRow < 10 && usedRange.RowCount > 10) MaxRow = usedRange.RowCount;
        }
    


        /// <summary>
        /// Same right-to-left, top-to-bottom scan as Get_XYH. It returns the Text of the first cell
        /// whose comment starts with ImpBDS but not with "@" followed by ImpBDS, so comments marked
        /// with "@" are skipped. The result is "" when nothing matches.
        /// </summary>
        public static String Get_CellComment(IRange usedRange, string ImpBDS)
        {
            for (int i = (usedRange.ColumnCount - 1); i >= 0; i--)
            {
                for (int j = 0; j < usedRange.RowCount; j++)
                {
                    IRange curCell = usedRange[j, i];
                    if (curCell.Comment != null)
                    {
                        string sBDS = curCell.Comment.ToString();
                        if (!String.IsNullOrEmpty(sBDS) && !sBDS.StartsWith("@"+ImpBDS) )
                        {
                            if (sBDS.StartsWith(ImpBDS)) return curCell.Text;
                        }
                    }
                }
            }
            return "";
        }
        /// <summary>
        /// Unlike Get_CellComment, this accepts the comment with or without the "@" prefix. It
        /// returns the comment text itself, not the cell text, and hands the cell back through
        /// CurCell. When nothing matches, CurCell is left unchanged and "" is returned.
        /// </summary>
        public static String Get_CellCommentWZ(IRange usedRange, string ImpBDS, ref IRange CurCell)
        {
            for (int i = (usedRange.ColumnCount - 1); i >= 0; i--)
            {
                for (int j = 0; j < usedRange.RowCount; j++)
                {
                    IRange curCell = usedRange[j, i];
                    if (curCell.Comment != null)
                    {
                        string sBDS = curCell.Comment.ToString();
                        if (!String.IsNullOrEmpty(sBDS))
                        {
                            if (sBDS.StartsWith(ImpBDS) || sBDS.StartsWith("@" + ImpBDS))
                            {
                                CurCell = curCell;
                                return sBDS;
                            }
                        }
                    }
                }
            }
            return "";
        }
        /// <summary>
        /// Same scan as Get_CellCommentWZ, but with its own fixed set of four prefixes: "函证或替代单位"
        /// and "计价测试存货", each with or without "@". The first match in scan order wins.
        /// </summary>
        public static String Get_CellCommentZPWZ(IRange usedRange, ref IRange CurCell)
        {
            for (int i = (usedRange.ColumnCount - 1); i >= 0; i--)
            {
                for (int j = 0; j < usedRange.RowCount; j++)
                {
                    IRange curCell = usedRange[j, i];
                    if (curCell.Comment != null)
                    {
                        string sBDS = curCell.Comment.ToString();
                        if (!String.IsNullOrEmpty(sBDS))
                        {
                            if (sBDS.StartsWith("函证或替代单位") || sBDS.StartsWith("@函证或替代单位") ||
                                sBDS.StartsWith("计价测试存货") || sBDS.StartsWith("@计价测试存货")
                                )
                            {
                                CurCell = curCell;
                                return sBDS;
                            }
                        }
                    }
                }
            }
            return "";
        }

        /// <summary>
        /// Inserts a whole sheet row at curRow; column 1 is only used to reach that row. For each
        /// column whose formulaRow cell holds a formula, it copies the cell at curRow + 1, the row
        /// that was pushed down, into the new row. formulaRow is read after the insert, so it
        /// indexes the shifted layout.
        /// </summary>
        public static void Range_InsertRow(IRange usedRange, int curRow, int formulaRow)
        {
            usedRange[curRow, 1].EntireRow.Insert();
            for (int i = 0; i < usedRange.ColumnCount; i++)
            {
                string tempObj = usedRange[formulaRow, i].Formula;
                if (!string.IsNullOrEmpty(tempObj))
                {
                    string sTemp = tempObj.ToString().Substring(0, 1);
                    if (sTemp == "=")
                    {
                        usedRange[curRow + 1, i].Copy(usedRange[curRow, i]);
                    }
                }
            }
        }

        /// <summary>
        /// Returns only the header row index computed by Get_HeadRowfootRow, which is 0 when no row
        /// qualifies.
        /// </summary>
        public static int Get_HeadRow(IRange usedRange)
        {
            int headRow = 0; int footRow = 0; int bjRow = 0;
            ZPUtilAllExcel.Get_HeadRowfootRow(usedRange, ref headRow, ref footRow, ref bjRow);
            return headRow;
        }
        /// <summary>
        /// Returns footRow minus headRow from Get_HeadRowfootRow. It is 0 both when no row
        /// qualifies and when the header is also the last qualifying row.
        /// </summary>
        public static int Get_HeadFootJG(IRange usedRange)
        {
            int headRow = 0; int footRow = 0; int bjRow = 0;
            ZPUtilAllExcel.Get_HeadRowfootRow(usedRange, ref headRow, ref footRow, ref bjRow);
            return footRow - headRow;
        }
        /// <summary>
        /// Trims the range with Get_ValidRowCol. For each row it collects the distinct cell texts
        /// accepted by ZPUtilsCore.HZcheck into a ";"-separated list and counts them with
        /// ZPUtilsCore.ZPContainCount. Rows with a count above zero are recorded.
        /// </summary>
        public static void Get_HeadRowfootRow(IRange usedRange, ref int headRow, ref int footRow, ref int bjRow)
        {
            int MaxRow = usedRange.RowCount;
            int MaxCol = usedRange.ColumnCount;
            string sText0 = string.Empty;
            string sText1 = string.Empty;
            ZPUtilAllExcel.Get_ValidRowCol(usedRange, ref MaxRow, ref MaxCol);
            // 寻找最长列
            Dictionary<int, int> hrList = new Dictionary<int, int>();
            for (int i = 0; i < MaxRow; i++)
            {
                sText1 = string.Empty;
                for (int j = 0; j < MaxCol; j++)
                {
                    sText0 = ZPUtilAllExcel.Get_Range_Text0(usedRange, i, j);
                    if (!string.IsNullOrEmpty(sText0) && ZPUtilsCore.HZcheck(sText0))
                    {
                        // A text is appended only when its form followed by ";" is not already in
                        // the row's list, so a label repeated across merged or adjacent cells is
                        // counted once.
                        if (!sText1.Contains(sText0 + ";")) sText1 = sText1 + sText0 + ";";
                    }
                }
                int xCount = ZPUtilsCore.ZPContainCount(sText1, ';', false);
                if (xCount > 0) hrList.Add(i, xCount);
            }

            int tmpCount = 0;
            // headRow becomes the row with the largest count. Because the test is >=, a tie goes
            // to the row visited later. footRow and bjRow both end at the final entry visited, so
            // with no qualifying row all three keep the caller's values.
            foreach (KeyValuePair<int, int> kvp in hrList)
            {
                if (kvp.Value >= tmpCount)
                {
                    headRow = kvp.Key;
                    tmpCount = kvp.Value;
                }

                footRow = kvp.Key;
                bjRow = kvp.Key;
            }

        }

        public static void Bord_Set_None(IBorder impBorder)
        {
            impBorder.LineStyle = SpreadsheetGear.LineStyle.None;
        }
        public static void Bord_Set(IBorder impBorder, SpreadsheetGear.LineStyle impLineStyle, SpreadsheetGear.BorderWeight impWeight)
        {
            impBorder.LineStyle = impLineStyle;
            impBorder.Weight = impWeight;
        }
        /// <summary>
        /// Clears the four outer edges and both diagonals, then applies the preset for the code.
        /// Codes 1 to 3 draw a thin top, left or right edge, and 4 a dashed top. Codes 5 and 6 draw
        /// a medium top; 7 and 8 a thin bottom with a dashed top; 9 a thin bottom with a medium
        /// top. Code 10 draws all edges and diagonals thin, 11 medium edges with thin diagonals, 12
        /// thin edges, and 13 medium edges. Inside borders of a multi-cell range are not touched,
        /// and any other code leaves the range with no outer borders.
        /// </summary>
        public static void Bord_Set_Range(IRange range, int sel_barEditItem_Bord)
        {
            try
            {
                // 先全部设置为 没有边框
                Bord_Set_None(range.Borders[BordersIndex.EdgeLeft]);
                Bord_Set_None(range.Borders[BordersIndex.EdgeBottom]);
                Bord_Set_None(range.Borders[BordersIndex.EdgeTop]);
                Bord_Set_None(range.Borders[BordersIndex.EdgeRight]);
                Bord_Set_None(range.Borders[BordersIndex.DiagonalDown]);
                Bord_Set_None(range.Borders[BordersIndex.DiagonalUp]);
                switch (sel_barEditItem_Bord)
                {
                    case 1:// 上边框线
                        Bord_Set(range.Borders[BordersIndex.EdgeTop], SpreadsheetGear.LineStyle.Continuous, SpreadsheetGear.BorderWeight.Thin);
                        break;
                    case 2:
                        Bord_Set(range.Borders[BordersIndex.EdgeLeft], SpreadsheetGear.LineStyle.Continuous, SpreadsheetGear.BorderWeight.Thin);
                        break;
                    case 3:
                        Bord_Set(range.Borders[BordersIndex.EdgeRight], SpreadsheetGear.LineStyle.Continuous, SpreadsheetGear.BorderWeight.Thin);
                        break;
                    case 4:
                        Bord_Set(range.Borders[BordersIndex.EdgeTop], SpreadsheetGear.LineStyle.Dash, SpreadsheetGear.BorderWeight.Thin);
                        break;
                    case 5:// 上粗边框线
                        Bord_Set(range.Borders[BordersIndex.EdgeTop], SpreadsheetGear.LineStyle.Continuous, SpreadsheetGear.BorderWeight.Medium);
                        break;
                    case 6:
                        Bord_Set(range.Borders[BordersIndex.EdgeTop], SpreadsheetGear.LineStyle.Continuous, SpreadsheetGear.BorderWeight.Medium);
                        break;

                    case 7:
                        Bord_Set(range.Borders[BordersIndex.EdgeBottom], SpreadsheetGear.LineStyle.Continuous, SpreadsheetGear.BorderWeight.Thin);
                        Bord_Set(range.Borders[BordersIndex.EdgeTop], SpreadsheetGear.LineStyle.Dash, SpreadsheetGear.BorderWeight.Thin);
                        break;
                    case 8:
                        Bord_Set(range.Borders[BordersIndex.EdgeBottom], SpreadsheetGear.LineStyle.Continuous, SpreadsheetGear.BorderWeight.Thin);
                        Bord_Set(range.Borders[BordersIndex.EdgeTop], SpreadsheetGear.LineStyle.Dash, SpreadsheetGear.BorderWeight.Thin);
                        break;
                    case 9:
                        Bord_Set(range.Borders[BordersIndex.EdgeBottom], SpreadsheetGear.LineStyle.Continuous, SpreadsheetGear.BorderWeight.Thin);
                        Bord_Set(range.Borders[BordersIndex.EdgeTop], SpreadsheetGear.LineStyle.Continuous, SpreadsheetGear.BorderWeight.Medium);
                        break;
                    case 10:
                        {
                            Bord_Set(range.Borders[BordersIndex.EdgeLeft], SpreadsheetGear.LineStyle.Continuous, SpreadsheetGear.BorderWeight.Thin);
                            Bord_Set(range.Borders[BordersIndex.EdgeRight], SpreadsheetGear.LineStyle.Continuous, SpreadsheetGear.BorderWeight.Thin);
                            Bord_Set(range.Borders[BordersIndex.EdgeBottom], SpreadsheetGear.LineStyle.Continuous, SpreadsheetGear.BorderWeight.Thin);
                            Bord_Set(range.Borders[BordersIndex.EdgeTop], SpreadsheetGear.LineStyle.Continuous, SpreadsheetGear.BorderWeight.Thin);
                            Bord_Set(range.Borders[BordersIndex.DiagonalDown], SpreadsheetGear.LineStyle.Continuous, SpreadsheetGear.BorderWeight.Thin);
                            Bord_Set(range.Borders[BordersIndex.DiagonalUp], SpreadsheetGear.LineStyle.Continuous, SpreadsheetGear.BorderWeight.Thin);
                        }
                        break;
                    case 11:
                        {
                            Bord_Set(range.Borders[BordersIndex.EdgeLeft], SpreadsheetGear.LineStyle.Continuous, SpreadsheetGear.BorderWeight.Medium);
                            Bord_Set(range.Borders[BordersIndex.EdgeRight], SpreadsheetGear.LineStyle.Continuous, SpreadsheetGear.BorderWeight.Medium);
                            Bord_Set(range.Borders[BordersIndex.EdgeBottom], SpreadsheetGear.LineStyle.Continuous, SpreadsheetGear.BorderWeight.Medium);
                            Bord_Set(range.Borders[BordersIndex.EdgeTop], SpreadsheetGear.LineStyle.Continuous, SpreadsheetGear.BorderWeight.Medium);
                            Bord_Set(range.Borders[BordersIndex.DiagonalDown], SpreadsheetGear.LineStyle.Continuous, SpreadsheetGear.BorderWeight.Thin);
                            Bord_Set(range.Borders[BordersIndex.DiagonalUp], SpreadsheetGear.LineStyle.Continuous, SpreadsheetGear.BorderWeight.Thin);
                        }
                        break;
                    case 12:
                        {
                            Bord_Set(range.Borders[BordersIndex.EdgeLeft], SpreadsheetGear.LineStyle.Continuous, SpreadsheetGear.BorderWeight.Thin);
                            Bord_Set(range.Borders[BordersIndex.EdgeRight], SpreadsheetGear.LineStyle.Continuous, SpreadsheetGear.BorderWeight.Thin);
                            Bord_Set(range.Borders[BordersIndex.EdgeBottom], SpreadsheetGear.LineStyle.Continuous, SpreadsheetGear.BorderWeight.Thin);
                            Bord_Set(range.Borders[BordersIndex.EdgeTop], SpreadsheetGear.LineStyle.Continuous, SpreadsheetGear.BorderWeight.Thin);
                            break;
                        }
                    case 13:
                        // Excel2007边框方式，
                        {
                            Bord_Set(range.Borders[BordersIndex.EdgeLeft], SpreadsheetGear.LineStyle.Continuous, SpreadsheetGear.BorderWeight.Medium);
                            Bord_Set(range.Borders[BordersIndex.EdgeRight], SpreadsheetGear.LineStyle.Continuous, SpreadsheetGear.BorderWeight.Medium);
                            Bord_Set(range.Borders[BordersIndex.EdgeBottom], SpreadsheetGear.LineStyle.Continuous, SpreadsheetGear.BorderWeight.Medium);
                            Bord_Set(range.Borders[BordersIndex.EdgeTop], SpreadsheetGear.LineStyle.Continuous, SpreadsheetGear.BorderWeight.Medium);
                            break;
                        }
                    default:
                        break;
                }// switch
            }
            catch (Exception ex)
            {
                // A failure while setting borders is shown to the user through ZPShowErrMessage
                // instead of being thrown to the caller.
                ZPUtilsCore.ZPShowErrMessage(ex.Message);
            }

        }

        /// <summary>
        /// For Excel documents, the stored bytes are opened into a new workbook set, and a load
        /// failure is reported through ZPShowErrMessage. Other document types do nothing.
        /// </summary>
        public static void ZPPUBDocFileData_Print(ZPPUBDocFileData impZPPUBDocFileData)
        {

            if (impZPPUBDocFileData.DocType == EnumDocType.Excel文档)
            {
                IWorkbookSet tmpWorkbookSet = SpreadsheetGear.Factory.GetWorkbookSet();
                try
                {
                    tmpWorkbookSet.Workbooks.OpenFromMemory(impZPPUBDocFileData.Content);
                }
                catch (Exception ex)
                {
                    ZPUtilsCore.ZPShowErrMessage("打开Excel文件时出现错误，可能的原因：不是Excel文件,错误信息为：" + ex.Message);
                }
            }
        }

        /// <summary>
        /// Works only on the top-left cell of the range. If that cell's comment text already equals
        /// sbds, the method returns and keeps the comment's current visibility and look. Otherwise
        /// the old comment is cleared and a new one is added with non-bold text and a PaleGreen
        /// fill. When visibleBZ is set, the new comment is made visible and its shape selected.
        /// </summary>
        public static void Comment_InsertPro(IRange range, string sbds, Boolean visibleBZ)
        {
            IRange tmpIRange = range[0, 0];
            if (tmpIRange.Comment != null)
            {
                if (tmpIRange.Comment.ToString() == sbds) return;
                tmpIRange.ClearComments();
            }
            // This check runs after ClearComments, so a cell whose different comment was just
            // removed also gets the new comment.
            if (tmpIRange.Comment == null)
            {
                SpreadsheetGear.IComment tmpIComment = tmpIRange.AddComment(sbds);
                tmpIComment.Shape.TextFrame.Characters.Font.Bold = false;
                SpreadsheetGear.Shapes.IFillFormat myIFillFormat = tmpIComment.Shape.Fill;
                if (myIFillFormat != null) myIFillFormat.ForeColor.RGB = (SpreadsheetGear.Drawing.Color)System.Drawing.Color.PaleGreen;
                if (visibleBZ)
                {
                    tmpIRange.Comment.Visible = true;
                    tmpIComment.Shape.Select(true);
                }
            }

        }

        public static void Sheet_Copy(IWorksheet srcWorksheet, IWorksheet dstWorksheet)
        {
            
            // 复制单元格
            IRange sourceRange = ZPUtilAllExcel.Get_UsedRange(srcWorksheet);
            // Copies every cell of the source sheet (values, formulas and formats, via
            // PasteType.All) before the view and page settings are copied one by one below.
            srcWorksheet.Cells.Copy(dstWorksheet.Cells, SpreadsheetGear.PasteType.All, SpreadsheetGear.PasteOperation.None, false, false);
            // 复制其它
            dstWorksheet.WindowInfo.DisplayFormulas = srcWorksheet.WindowInfo.DisplayFormulas;
            dstWorksheet.WindowInfo.DisplayGridlines = srcWorksheet.WindowInfo.DisplayGridlines;
            dstWorksheet.WindowInfo.GridlineColor = srcWorksheet.WindowInfo.GridlineColor;
            dstWorksheet.WindowInfo.DisplayHeadings = srcWorksheet.WindowInfo.DisplayHeadings;
            dstWorksheet.WindowInfo.DisplayOutline = srcWorksheet.WindowInfo.DisplayOutline;
            dstWorksheet.WindowInfo.DisplayZeros = srcWorksheet.WindowInfo.DisplayZeros;
            dstWorksheet.WindowInfo.Zoom = srcWorksheet.WindowInfo.Zoom;
            dstWorksheet.DisplayAutomaticPageBreaks = srcWorksheet.DisplayAutomaticPageBreaks;

            dstWorksheet.PageSetup.Orientation = srcWorksheet.PageSetup.Orientation;
            dstWorksheet.PageSetup.FitToPages = srcWorksheet.PageSetup.FitToPages;
            dstWorksheet.PageSetup.FitToPagesTall = srcWorksheet.PageSetup.FitToPagesTall;
            dstWorksheet.PageSetup.FitToPagesWide = srcWorksheet.PageSetup.FitToPagesWide;
            dstWorksheet.PageSetup.Zoom = srcWorksheet.PageSetup.Zoom;
            dstWorksheet.PageSetup.FirstPageNumber = srcWorksheet.PageSetup.FirstPageNumber;
            dstWorksheet.PageSetup.TopMargin = srcWorksheet.PageSetup.TopMargin;
            dstWorksheet.PageSetup.BottomMargin = srcWorksheet.PageSetup.BottomMargin;
            dstWorksheet.PageSetup.LeftMargin = srcWorksheet.PageSetup.LeftMargin;
            dstWorksheet.PageSetup.RightMargin = srcWorksheet.PageSetup.RightMargin;
            dstWorksheet.PageSetup.HeaderMargin = srcWorksheet.PageSetup.HeaderMargin;
            dstWorksheet.PageSetup.FooterMargin = srcWorksheet.PageSetup.FooterMargin;
            dstWorksheet.PageSetup.CenterVertically = srcWorksheet.PageSetup.CenterVertically;
            dstWorksheet.PageSetup.CenterHorizontally = srcWorksheet.PageSetup.CenterHorizontally;
            dstWorksheet.PageSetup.LeftHeader = srcWorksheet.PageSetup.LeftHeader;
            dstWorksheet.PageSetup.CenterHeader = srcWorksheet.PageSetup.CenterHeader;
            dstWorksheet.PageSetup.RightHeader = srcWorksheet.PageSetup.RightHeader;
            dstWorksheet.PageSetup.LeftFooter = srcWorksheet.PageSetup.LeftFooter;
            dstWorksheet.PageSetup.CenterFooter = srcWorksheet.PageSetup.CenterFooter;
            dstWorksheet.PageSetup.RightFooter = srcWorksheet.PageSetup.RightFooter;
            dstWorksheet.PageSetup.PrintArea = srcWorksheet.PageSetup.PrintArea;
            dstWorksheet.PageSetup.PrintTitleRows = srcWorksheet.PageSetup.PrintTitleRows;
            dstWorksheet.PageSetup.PrintTitleColumns = srcWorksheet.PageSetup.PrintTitleColumns;
            dstWorksheet.PageSetup.PrintGridlines = srcWorksheet.PageSetup.PrintGridlines;
            dstWorksheet.PageSetup.BlackAndWhite = srcWorksheet.PageSetup.BlackAndWhite;
            dstWorksheet.PageSetup.PrintHeadings = srcWorksheet.PageSetup.PrintHeadings;
            dstWorksheet.PageSetup.PrintComments = srcWorksheet.PageSetup.PrintComments;
            dstWorksheet.PageSetup.PrintErrors = srcWorksheet.PageSetup.PrintErrors;
            dstWorksheet.PageSetup.Order = srcWorksheet.PageSetup.Order;
            dstWorksheet.WindowInfo.ScrollRow = srcWorksheet.WindowInfo.ScrollRow;//必须
            dstWorksheet.WindowInfo.ScrollColumn = srcWorksheet.WindowInfo.ScrollColumn;
            dstWorksheet.WindowInfo.SplitRows = srcWorksheet.WindowInfo.SplitRows;
            dstWorksheet.WindowInfo.SplitColumns = srcWorksheet.WindowInfo.SplitColumns;
            dstWorksheet.WindowInfo.FreezePanes = srcWorksheet.WindowInfo.FreezePanes;
            // Copies sheet-level names by plain text replacement of the source sheet name with the
            // destination name, in both the name and its RefersTo. Copying from "Sheet1" to
            // "Sheet1_2" turns "Sheet1!ZPAliasX" into "Sheet1_2!ZPAliasX". Every occurrence of the
            // text is replaced, and a name that fails to add is skipped silently.
            foreach (SpreadsheetGear.IName tmpIName in srcWorksheet.Names)
            {
                try
                {
                    string sName = tmpIName.Name;
                    string sRefersTo = tmpIName.RefersTo;
                    sName = sName.Replace(srcWorksheet.Name, dstWorksheet.Name);
                    sRefersTo = sRefersTo.Replace(srcWorksheet.Name, dstWorksheet.Name);
                    dstWorksheet.Names.Add(sName, sRefersTo);

                }
                catch { }

            }
        }
        /// <summary>
        /// The template style defaults to 自适应 unless the workpaper has a template item. The work
        /// goes to the Excel or Word generator according to SelDocType, always with source 底稿生成周期.
        /// When the template item has a SelKmdm, ZPUtilsAud.ZPPUBGZDG_SFYS_Pro runs afterwards on
        /// the workpaper.
        /// </summary>
        public static void HTSC_GZDG(IObjectSpace tmpObjectSpace, ZPPUBAUDGZDG proObj, string scaption,Boolean scdg)
        {
            EnumExlTemplate exlTemplate = EnumExlTemplate.自适应;
            if (proObj.ZPPUBGZDGTPLItem != null) exlTemplate = proObj.ZPPUBGZDGTPLItem.ExlTemplate;
            if (proObj.SelDocType == EnumDocType.Excel文档) Excel_DGHTSC(tmpObjectSpace, proObj.File, scaption, scdg, exlTemplate, EnumDGLY.底稿生成周期);
            else ZPUtilsWordPLSC.Word_DGHTSC(tmpObjectSpace, proObj.File, scaption, scdg, exlTemplate, EnumDGLY.底稿生成周期);
            if (proObj.ZPPUBGZDGTPLItem != null )
            {
                if (!String.IsNullOrEmpty(proObj.ZPPUBGZDGTPLItem.SelKmdm)) 
                {
                    ZPUtilsAud.ZPPUBGZDG_SFYS_Pro(proObj);
                }
            }
        }
        /// 单个函证生成，代号：previewDGWorkbook
        public static void Excel_DGHTSC(IObjectSpace tmpObjectSpace, ZPPUBDocFileData impZPPUBDocFileData,
            string scaption, Boolean scdg, EnumExlTemplate exlTemplate, EnumDGLY DGLY)
        {

            // When ZPUtilsOther.Test_SYB_Aud returns true for the current account end year and
            // month, the method returns before any message is shown or anything is generated.
            if (ZPUtilsOther.Test_SYB_Aud(GVar.SVar.ZPAUDAccountEndYear, GVar.SVar.ZPAUDAccountEndMonth)) return;
            try
            {
                ZPUtilsCore.DisplayMsg("正在后台生成:" + impZPPUBDocFileData.Remark + " " + scaption);
                ZPPUBDocFileData tmpZPPUBDocFileData = impZPPUBDocFileData;
                // Without a caller object space, one is created and the document record is
                // reloaded into it, so the commit below saves through that space. Otherwise the
                // passed record and space are used as they are.
                if (tmpObjectSpace == null)
                {
                    tmpObjectSpace = ZpmainRemoteClient.ZPApplication.CreateObjectSpace();
                    tmpZPPUBDocFileData = tmpObjectSpace.GetObjectByKey<ZPPUBDocFileData>(impZPPUBDocFileData.Oid);
                }

                ZPUtils.ExcelBarMode_Set(tmpZPPUBDocFileData);
                if (impZPPUBDocFileData.DocType == EnumDocType.Excel文档)
                {

                    IWorkbookSet tmpWorkbookSet = SpreadsheetGear.Factory.GetWorkbookSet();
                    // The workbook exists only in memory. Changes made by the generator reach the
                    // database only through the save-and-load steps under scdg.
                    IWorkbook curWorkbook = tmpWorkbookSet.Workbooks.OpenFromMemory(tmpZPPUBDocFileData.Content);
                    if (scdg)
                    {
                        // With scdg set, the workpaper content for the current sheet is built into
                        // the workbook from the record's source type and Oid. The workbook is then
                        // written back into the record below.
                        ZPExcelDGFun.ZPPUBAUDGZDG_MakePro(EnumExcelMakeModel.目前工作表, impZPPUBDocFileData.SrcTypeName,
                        impZPPUBDocFileData.SrcOid, curWorkbook, "", null);
                        // ---------------------保存-----------------------------  
                        MemoryStream tmpMemoryStream = new MemoryStream();
                        // The workbook is saved as an Open XML workbook, and the stream is rewound
                        // to position 0 so LoadFromStream reads it from the start rather than from
                        // the end.
                        curWorkbook.SaveToStream(tmpMemoryStream, FileFormat.OpenXMLWorkbook);
                        tmpMemoryStream.Position = 0;
                        string sfName = impZPPUBDocFileData.FileName;
                        sfName = System.IO.Path.GetFileName(sfName);

                        // The stored file name is reduced to its file part without directories.
                        // CalOK is then set and both are committed with the new content.
                        tmpZPPUBDocFileData.LoadFromStream(sfName, tmpMemoryStream);
                        // 增加计算否
                        tmpZPPUBDocFileData.CalOK = true;
                        tmpObjectSpace.CommitChanges();
                    }
                    // Sheet and alias sync runs for audit workpaper sources whether or not scdg is
                    // set, using the in-memory workbook. It commits through its own object space,
                    // separately from tmpObjectSpace.
                    if (impZPPUBDocFileData.SrcTypeName == "pellavel.Module.audDB.ZPPUBAUDGZDG")
                    {
                        Run_SaveSheetAndAlias(curWorkbook, EnumExcelBarMode.审计工作底稿Sheet, tmpZPPUBDocFileData.SrcOid);
                    }
                    curWorkbook = null;
                }
                else  if (impZPPUBDocFileData.DocType == EnumDocType.Word文档)
                {
                    // For Word documents, generation happens only when scdg is set. The Excel path
                    // above does not use exlTemplate or DGLY.
                    if (scdg) ZPUtilsWordPLSC.Word_DGHTSC(tmpObjectSpace, impZPPUBDocFileData, scaption, scdg, exlTemplate, EnumDGLY.底稿生成周期);
                }

            }
            catch (Exception ex)
            {
                // Any exception in generation or sync is shown as a message. StopDisplayMsg then
                // always runs because it follows the try/catch.
                ZPUtilsCore.ZPShowErrMessage(ex.Message);
            }
            ZPUtilsCore.StopDisplayMsg();
        }
        // 获取图表类型
        public static ChartType  Get_ChartType(EnumExcelChartType ExcelChartType, ref  SpreadsheetGear.Charts.RowCol rowbz)
        {

            // Maps the chart enum to a SpreadsheetGear chart type and series direction. Pie3D and
            // BarClustered plot by columns, their _Row variants and Line plot by rows, and any
            // other value falls back to BarClustered by rows.
            ChartType tChartType = ChartType.BarClustered;
            rowbz = SpreadsheetGear.Charts.RowCol.Rows;
            if (ExcelChartType == EnumExcelChartType.Pie3D)
            {
                tChartType = ChartType.Pie3D;
                rowbz = SpreadsheetGear.Charts.RowCol.Columns;
            }
            else if (ExcelChartType == EnumExcelChartType.Pie3D_Row)
            {
                tChartType = ChartType.Pie3D;
                rowbz = SpreadsheetGear.Charts.RowCol.Rows;
            }
            else if (ExcelChartType == EnumExcelChartType.BarClustered)
            {
                tChartType = ChartType.BarClustered;
                rowbz = SpreadsheetGear.Charts.RowCol.Columns;
            }
            else if (ExcelChartType == EnumExcelChartType.BarClustered_Row)
            {
                tChartType = ChartType.BarClustered;
                rowbz = SpreadsheetGear.Charts.RowCol.Rows;
            }
            else if (ExcelChartType == EnumExcelChartType.Line)
            {
                tChartType = ChartType.Line;
                rowbz = SpreadsheetGear.Charts.RowCol.Rows;
            }
            return  tChartType;
        }
        // 插入图表
        public static void Insert_Chart(IWorkbook workbook, IWorksheet worksheet, EnumExcelChartType ExcelChartType, int gscol, int qsrow, int qscol, int zzrow, int zzcol)
        {
            SpreadsheetGear.Charts.RowCol rowbz = SpreadsheetGear.Charts.RowCol.Columns;
            ChartType tChartType = ZPUtilAllExcel.Get_ChartType(ExcelChartType, ref   rowbz);
            try
            {
                IWorksheetWindowInfo curWin = worksheet.WindowInfo;
                IRange usedRange = ZPUtilAllExcel.Get_UsedRange(worksheet);
                IRange xy_IRange = null;
                IRange curIRange = usedRange[qsrow, gscol, zzrow, zzcol]; // 列不变
                IRange curCel = curIRange[0, 0];
                double cellX = curWin.ColumnToPoints(curCel.Column);
                double cellY = curWin.RowToPoints(curCel.Row);
                
                int width = (int)curIRange.Width; // 宽度
                int height = (int)curIRange.Height * 4;
                // Chart height is four times the block height, capped at 200 points. A block of
                // three 15-point rows (45 points) gives 180, and five rows (75 points) give 300,
                // which is capped to 200.
                if (rowbz == RowCol.Rows)
                {
                    height = (int)curIRange.Height * 4;
                    if (height > 200) height = 200;
                }
                else if (tChartType == ChartType.Line)
                {
                    height = (int)curIRange.Height * 2;
                    if (height > 300) height = 300;
                }
                else
                {
                    if (height > 200) height = 200;
                }
                cellY = cellY + curIRange.Height + 40;
                // 如果存在,不再增加
                IRange tmpIRange = usedRange[qsrow, qscol, zzrow, zzcol];
                // The chart name is built from the block indexes, for example "TX_3_2_10_5". If a
                // shape with that name already exists, the method returns, so a block gets only
                // one chart.
                String XYName = string.Format("TX_{0}_{1}_{2}_{3}", qsrow, qscol, zzrow, zzcol);

                int i = tmpIRange.Row;
                int j = tmpIRange.Column;
                // When the block does not start in the first column, the column to its left is
                // used as labels: as series names in column mode, and as category values
                // otherwise.
                if (j > 0)
                {
                    xy_IRange = usedRange[i, j - 1];
                    xy_IRange = usedRange[i, j - 1, tmpIRange.Row + tmpIRange.RowCount, tmpIRange.Column + tmpIRange.ColumnCount - 1];
                }

                SpreadsheetGear.Shapes.IShapes allCharts = worksheet.Shapes;
                foreach (SpreadsheetGear.Shapes.IShape tmpIShape in allCharts)
                    if (tmpIShape.Name == XYName) return;

                SpreadsheetGear.Shapes.IShape tmpChartShape = null;
                SpreadsheetGear.Charts.IChart tmpChart = null;
                // Column mode makes a single chart. Series x is named from the label column one
                // row below the block's first row plus x. For a block starting at B3, series 0 is
                // named from A4 and series 1 from A5.
                if (rowbz == RowCol.Columns)
                {
                    tmpChartShape = allCharts.AddChart(cellX, cellY, width, height);
                    tmpChart = tmpChartShape.Chart;
                    tmpChart.ChartType = tChartType;
                    tmpChart.SetSourceData(tmpIRange, rowbz);
                    if (j > 0)
                    {
                        for (int x = 0; x < tmpChart.SeriesCollection.Count; x++)
                        {
                            tmpChart.SeriesCollection[x].Name = usedRange[i + x + 1, j - 1].Text;
                           
                        }
                    }
                }
                else if (ExcelChartType == EnumExcelChartType.Line)
                {
                    for (int x = 0; x < tmpIRange.ColumnCount; x++)
                    {
                        xy_IRange = usedRange[i, j + x, tmpIRange.Row + tmpIRange.RowCount, j + x];
                        width = 350;
                        height = 380; double curX = (cellX + x * 350);
                        if (x != 0)
                        {
                            curX += x * 20;
                        }
                        tmpChartShape = allCharts.AddChart(curX, cellY, width, height);
                        tmpChart = tmpChartShape.Chart;
                        tmpChart.ChartType = tChartType;
                        tmpChart.SetSourceData(xy_IRange, rowbz);
                        tmpChart.HasTitle = true;
                             tmpChart.ChartTitle.Text = usedRange[i, j + x].Text;
                        if (j > 0)
                        {
                            IRange tmp1 = usedRange[i + 1, j - 1, tmpIRange.Row + tmpIRange.RowCount, j - 1];
                            tmpChart.SeriesCollection[0].XValues = tmp1.Address;
                        }
                    }
                }
                else
                {
                    tmpChartShape = allCharts.AddChart(cellX, cellY, width, height); //显示图表区域
                    tmpChart = tmpChartShape.Chart;
                    tmpChart.ChartType = tChartType;
                    tmpChart.SetSourceData(tmpIRange, rowbz);
                    if (j > 0)
                    {
                        IRange tmp1 = usedRange[i + 1, j - 1, tmpIRange.Row + tmpIRange.RowCount, j - 1];
                        tmpChart.SeriesCollection[0].XValues = tmp1.Address;
                    }
                }
                // Only the shape created last carries the block name, which in the Line branch is
                // the chart of the block's last column. The duplicate check above matches that
                // shape.
                tmpChartShape.Name = XYName;
                tmpChartShape.Select(true);
            }
            catch { }
        }
        /// <summary>
        /// Lets the user pick stored sheets in a modal list. In 定稿表Sheet or 预览 mode it lists
        /// template sheet records whose item is AutoMake or belongs to the current account book's
        /// template master. In other modes it lists workpaper sheet records for the current
        /// CurrentZPPUBDBCWCXOid and CurrentZPAUDAccountBookOid in GVar.SVar. Both accept paths
        /// call Insert_CurSheet_Pro.
        /// </summary>
        public static void Sheet_Qianyi()
        {
            string se = string.Empty;
            string ssfPage = string.Empty;
            CollectionSourceBase tmpCollectionSourceBase = null;
            IObjectSpace tmpObjectSpace = ZpmainRemoteClient.ZPApplication.CreateObjectSpace();


            // 从模板中选择
            if (ZPUtils.ExcelBarMode == EnumExcelBarMode.定稿表Sheet || ZPUtils.ExcelBarMode == EnumExcelBarMode.预览)
            {
                se = "ZPPUBGZDGTPLItem.AutoMake=True";
                // The master condition is OR-ed onto the AutoMake condition only when the account
                // book, its group and the group's template master all exist. Otherwise just
                // AutoMake items are listed.
                ZPAUDAccountBook tmpZPAUDAccountBook = AuditUtils.Get_CurTmpZPAUDAccountBook((tmpObjectSpace as XPObjectSpace).Session);
                if (tmpZPAUDAccountBook != null)
                {
                   
                    if (AuditUtils.Get_ZPPUBMBGroup(tmpZPAUDAccountBook) != null)
                    {
                       
                        if (AuditUtils.Get_ZPPUBMBGroup(tmpZPAUDAccountBook).ZPPUBGZDGTPLMaster != null)
                        {
                            se = se + string.Format("  || [ZPPUBGZDGTPLItem.ZPPUBGZDGTPLMaster]='{0}'", AuditUtils.Get_ZPPUBMBGroup(tmpZPAUDAccountBook).ZPPUBGZDGTPLMaster.Oid);
                        }
                    }
                   

                }
                ssfPage = "ZPPUBGZDGTPLItemSheet_ListView_MulSel";
                tmpCollectionSourceBase = new CollectionSource(tmpObjectSpace, typeof(ZPPUBGZDGTPLItemSheet));
            }


            else
            {
                se = string.Format("[ZPPUBAUDGZDG.ZPPUBDBCWCX]='{0}' && [ZPPUBAUDGZDG.ZPAUDAccountBookOid]='{1}'",
                    GVar.SVar.CurrentZPPUBDBCWCXOid, GVar.SVar.CurrentZPAUDAccountBookOid);
                ssfPage = "ZPPUBAUDGZDGSheet_ListView_MulSel";
                tmpCollectionSourceBase = new CollectionSource(tmpObjectSpace, typeof(ZPPUBAUDGZDGSheet));
            }


            // 输入参数过滤显示
            ZPUtilsOffice.curWorkbookView.GetLock();
            string sTlocation = ZPUtilsOffice.curWorkbookView.ActiveWorksheet.Name;
            ZPUtilsOffice.curWorkbookView.ReleaseLock();
            sTlocation = ZPUtilsCore.ZPGetSubString(sTlocation, 0, 8);
            // The list starts filtered to sheet names containing the active sheet name shortened
            // by ZPUtilsCore.ZPGetSubString from 0 with length 8. The filter is passed through the
            // shared ZpmainRemoteClient.GridFilterStr, which is set both before and after the view
            // is created.
            ZpmainRemoteClient.GridFilterStr = string.Format(" [SheetName] Like '%{0}%'", sTlocation);
            DevExpress.ExpressApp.ListView tmpListView = ZpmainRemoteClient.ZPApplication.CreateListView(ssfPage, tmpCollectionSourceBase, true);
            XafUtils.ListView_Set_NoCriteria(tmpListView, se);
            // Double-clicking an item and pressing the dialog's accept button both copy the
            // selection, through Insert_CurSheet_listView_ProcessSelectedItem and
            // Insert_CurSheet_AcceptAction_Execute.
            tmpListView.ProcessSelectedItem += Insert_CurSheet_listView_ProcessSelectedItem;
            sTlocation = ZPUtilsCore.ZPGetSubString(sTlocation, 0, 8);
            ZpmainRemoteClient.GridFilterStr = string.Format(" [SheetName] Like '%{0}%' ", sTlocation); // 过滤

            // 声明显示窗口
            ShowViewParameters tmpShowViewParameters = new ShowViewParameters();
            tmpShowViewParameters.CreatedView = tmpListView;
            tmpShowViewParameters.TargetWindow = TargetWindow.NewModalWindow;

            // 声明显示窗口控制器
            DialogController tmpDialogController = new DialogController(); // 显示方式
            ZPUtilsCore.SetDialogController(tmpDialogController);
            tmpDialogController.AcceptAction.Execute += Insert_CurSheet_AcceptAction_Execute;

            tmpShowViewParameters.Controllers.Add(tmpDialogController); // 显示方式
            ZpmainRemoteClient.ZPApplication.ShowViewStrategy.ShowView(tmpShowViewParameters, new ShowViewSource(null, null));
        }
        private static void Insert_CurSheet_listView_ProcessSelectedItem(object sender, EventArgs e)
        {
            // Both handlers pass the selection through ZPUtilsCore.eSelectedObj before copying, so
            // the two routes copy the same way.
            Insert_CurSheet_Pro(ZPUtilsCore.eSelectedObj(((DevExpress.ExpressApp.ListView)sender).SelectedObjects));
        }
        private static void Insert_CurSheet_AcceptAction_Execute(object sender, SimpleActionExecuteEventArgs e)
        {
            Insert_CurSheet_Pro(ZPUtilsCore.eSelectedObj(e.SelectedObjects));
        }
        /// <summary>
        /// Holds the workbook view lock for the whole copy and releases it in finally, even when a
        /// cast or a load throws. Selected objects are cast according to ZPUtils.ExcelBarMode, so
        /// that mode must still match the list shown by Sheet_Qianyi.
        /// </summary>
        private static void Insert_CurSheet_Pro(System.Collections.IList selectedObjects)
        {
            ZPUtilsOffice.curWorkbookView.GetLock();
            try
            {
                string s;
                Dictionary<string, ZPLiteBase> docLst = new Dictionary<string, ZPLiteBase>();
                IWorksheet curWorksheet = ZPUtilsOffice.curWorkbookView.ActiveWorksheet;
                IWorkbook curWorkbook = ZPUtilsOffice.curWorkbookView.ActiveWorkbook;
                // Collects current sheet names up front and extends the list after each insert, so
                // name clashes are also checked against sheets added in this call.
                List<string> shtNameLst = new List<string>();
                foreach (IWorksheet tmpIWorksheet in curWorkbook.Worksheets)
                {
                     shtNameLst.Add(tmpIWorksheet.Name);
                }


                // Groups the selected sheet records by their parent document Oid, so each parent's
                // file is opened once even when several of its sheets are chosen.
                if (ZPUtils.ExcelBarMode == EnumExcelBarMode.定稿表Sheet || ZPUtils.ExcelBarMode == EnumExcelBarMode.预览)
                {
                    
                    foreach (ZPPUBGZDGTPLItemSheet tmp in selectedObjects)
                    {
                        s = tmp.ZPPUBGZDGTPLItem.Oid.ToString();
                        if (!docLst.ContainsKey(s)) docLst.Add(s, tmp.ZPPUBGZDGTPLItem);
                    }
                }
                else
                {
                    foreach (ZPPUBAUDGZDGSheet tmp in selectedObjects)
                    {
                        s = tmp.ZPPUBAUDGZDG.Oid.ToString();
                        if (!docLst.ContainsKey(s)) docLst.Add(s, tmp.ZPPUBAUDGZDG);

                    }
                }
                IWorkbookSet tmpWorkbookSet = SpreadsheetGear.Factory.GetWorkbookSet();
                foreach (ZPLiteBase tmpLin in docLst.Values)
                {
                    // The parent's "File" member holds the stored document, and parents without
                    // one are skipped.
                    ZPPUBDocFileData tmpZPPUBDocFileData = (ZPPUBDocFileData)tmpLin.GetMemberValue("File");
                    if (tmpZPPUBDocFileData == null) continue;
                    
                    // 来自同一条数据
                    IWorkbook tmpIWorkbook = tmpWorkbookSet.Workbooks.OpenFromMemory(tmpZPPUBDocFileData.Content);
                    // Each sheet of the source file is matched against every selected record by
                    // parent Oid and sheet name. Copies follow the source workbook's sheet order,
                    // and each is inserted after the previous one because curWorksheet advances.
                    foreach (IWorksheet tmpIWorksheet in tmpIWorkbook.Worksheets)
                    {
                        string sName = tmpIWorksheet.Name;

                        foreach (Object oObj in selectedObjects)
                        {
                            string curSheetName = string.Empty;
                            string curOid = string.Empty;
                            if (ZPUtils.ExcelBarMode == EnumExcelBarMode.定稿表Sheet || ZPUtils.ExcelBarMode == EnumExcelBarMode.预览)
                            {
                                curOid = ((ZPPUBGZDGTPLItemSheet)oObj).ZPPUBGZDGTPLItem.Oid.ToString();
                                curSheetName = ((ZPPUBGZDGTPLItemSheet)oObj).SheetName;
                            }
                            else
                            {
                                curOid = ((ZPPUBAUDGZDGSheet)oObj).ZPPUBAUDGZDG.Oid.ToString();
                                curSheetName = ((ZPPUBAUDGZDGSheet)oObj).SheetName;


                            }
                            // 添加指定工作表
                            if (curOid == tmpLin.Oid.ToString() && sName == curSheetName)
                            {
                               
                                IWorksheet addWorksheet = curWorkbook.Worksheets.AddAfter(curWorksheet);
                                string addName = sName;
                                // On a clash, the name gets "_" plus the last character of the new
                                // sheet's default name, and if that also exists, the whole default
                                // name is appended. With "Cash" taken and a default name of
                                // "Sheet5", the result is "Cash_5", or "CashSheet5" if "Cash_5"
                                // exists too.
                                if (shtNameLst.IndexOf(sName) >= 0) //存在相同的表名不行
                                {
                                    addName = sName + "_" + addWorksheet.Name.Substring(addWorksheet.Name.Length - 1, 1);
                                    if (shtNameLst.IndexOf(addName) >= 0) //存在相同的表名不行
                                    {
                                        addName = sName + addWorksheet.Name;
                                    }
                                }
                                addName = ZPUtilsCore.ExcelSheetName_Valid(addName);
                                try
                                {
                                    // A failed rename is ignored, and the sheet keeps its default
                                    // name. The name recorded next is read back from the sheet, so
                                    // the clash list stays accurate.
                                    addWorksheet.Name = addName;
                                }
                                catch { }

                                shtNameLst.Add(addWorksheet.Name);
                                ZPUtilAllExcel.Sheet_Copy(tmpIWorksheet, addWorksheet);
                                curWorksheet = addWorksheet;
                            }
                        }
                    }

                }
            }
            finally
            {
                ZPUtilsOffice.curWorkbookView.ReleaseLock();
            }
        }


    }
}
