/*
 * Fills an Excel workbook with data driven by formulas stored in cell comments. The single method
 * first resolves a source business object and, in some modes, per-sheet lock records. It then
 * walks the sheets: one pass hands every comment text to HZGL_CHJJ_SetPro, and a second pass
 * either writes a computed value straight into the cell or queues a list formula. Each queued
 * formula runs through the shared static state in ZPWordExcelSYJ (current collection,
 * column-to-member map, captions, grouping settings). Rows are inserted when the records outgrow
 * the space below the anchor, and values are then written row by row, optionally as two
 * side-by-side groups. Cell write errors are collected and shown in one message at the end.
 */
using System;
using pellavel.Module.audDB;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Data.SqlClient;
using System.Reflection;
using System.Reflection.Emit;
using System.Xml.Serialization;
using DevExpress.ExpressApp;
using DevExpress.Persistent.Base;
using DevExpress.Persistent.Validation;
using DevExpress.ExpressApp.Xpo;
using DevExpress.Xpo;
using DevExpress.Xpo.Generators;
using DevExpress.Data.Filtering;
using DevExpress.ExpressApp.Utils;
using DevExpress.ExpressApp.DC;
using System.Windows.Forms;

namespace pellavel.Module.pub
{
    /// <summary>
    /// Has no state of its own; the state it relies on is held in static members of ZPWordExcelSYJ
    /// and GVar.
    /// </summary>
    public class ZPOffExcelDGFun
    {
        /// <summary>
        /// ExcelMakeModel sets the scope. ToExcel制作1 and ToExcel制作2 process only the sheet named
        /// sheetName, and ToExcel制作2 also keeps only comments whose cells fall inside impRange.
        /// Models ordered before ToExecl三方协议 honour per-sheet approval locks. The model can be
        /// changed by the lookup steps before it is used.
        /// </summary>
        public static void ZPPUBAUDGZDG_MakePro(EnumExcelMakeModel ExcelMakeModel, string impTypeName, string impSrcOid, string TaoDaMBTypeName, string ZPPUBGZDGTPLBaseClassOid, Microsoft.Office.Interop.Excel.Workbook workbook, string sheetName, Microsoft.Office.Interop.Excel.Range impRange)
        {
            string msg = string.Empty;

            Microsoft.Office.Interop.Excel.Range totalRange;
            IObjectSpace os = ZpmainRemoteClient.ZPApplication.CreateObjectSpace();
            string cs = string.Empty;
            // Both maps are static and shared. Because they are cleared here, the first queued
            // formula that reaches the mapping step builds the column map for the run.
            ZPWordExcelSYJ.ColFieldDictionary.Clear();
            ZPWordExcelSYJ.ColDisCaptionDictionary.Clear();
            string typename = impTypeName;
            string implOid = impSrcOid;
            // For the document preview type, the type and Oid to load come from the template
            // arguments instead of impTypeName and impSrcOid.
            bool isSpecialSC = (impTypeName == "pellavel.Module.pub.ZPPUBDocPreView");
            if (isSpecialSC)
            {
                typename = TaoDaMBTypeName;
                implOid = ZPPUBGZDGTPLBaseClassOid;
            }
            ZPLiteBase obj = null;
            if (!string.IsNullOrEmpty(implOid) && !string.IsNullOrEmpty(typename))
            {
                cs = "Oid=?";
                obj = (ZPLiteBase)os.FindObject(ZPUtilsEnum.ZPGetStrType_Pro(typename), CriteriaOperator.Parse(cs, implOid));
            }
            // Entering this fallback switches the model to ToExecl三方协议 whether or not an object is
            // found. ZPPUBGZDG_GVar_Pro can still change it again by ref.
            if (obj == null && !string.IsNullOrEmpty(TaoDaMBTypeName))
            {
                cs = "Oid=?";
                obj = (ZPLiteBase)os.FindObject(ZPUtilsEnum.ZPGetStrType_Pro(TaoDaMBTypeName), CriteriaOperator.Parse(cs, impSrcOid ?? string.Empty));
                ExcelMakeModel = EnumExcelMakeModel.ToExecl三方协议;
            }
            string RepTitle = string.Empty;
            // Returns the bar mode and may rewrite RepTitle and ExcelMakeModel through ref; the
            // checks below use the values it leaves.
            EnumExcelBarMode excelMode = ZPUtilsShare.ZPPUBGZDG_GVar_Pro(typename, obj, ref RepTitle, ref ExcelMakeModel);
            Dictionary<string, ZPPUBAUDGZDGSheet> _dicArrSheet = new Dictionary<string, ZPPUBAUDGZDGSheet>(StringComparer.Ordinal);

            // The < comparison depends on the enum's declared order. Sheet records are loaded only
            // for models ordered before ToExecl三方协议, and never for the preview type.
            if (excelMode == EnumExcelBarMode.ToExcel && ExcelMakeModel < EnumExcelMakeModel.ToExecl三方协议 && !isSpecialSC)
            {
                cs = "[ZPPUBAUDGZDG]=?";
                XPCollection<ZPPUBAUDGZDGSheet> xpCol = new XPCollection<ZPPUBAUDGZDGSheet>(
                    ((XPObjectSpace)os).Session,
                    DevExpress.Data.Filtering.CriteriaOperator.Parse(cs, implOid ?? string.Empty));

                foreach (ZPPUBAUDGZDGSheet oSht in xpCol)
                {
                    // Records are keyed by sheet name with ordinal, case-sensitive matching. If
                    // two records share a name, the first one returned wins.
                    if (!_dicArrSheet.ContainsKey(oSht.SheetName))
                    {
                        _dicArrSheet.Add(oSht.SheetName, oSht);
                    }

                }
            }
            // Runs before the null check below, so it happens even when no source object is found.
            if (GVar.SVar.CurrentZPPUBAUDHZGLOid != System.Guid.Empty)
            {
                //处理会所特殊化模板设置
                ZPUtilsFun.ZP_GetObject(EnumDll.audZT, "HZGL_SetPro", os,
                    GVar.SVar.CurrentZPPUBAUDHZGLOid.ToString(), EnumExcelMakeModel.ToExecl三方协议);
            }
            // Returning here leaves the workbook untouched, but the sheet records and the HZGL
            // setup have already run.
            if (obj == null)
            {
                return;
            }
            try
            {
                // Screen updating stays off during all cell writes. The finally block restores it,
                // and that also covers the return taken inside the mapping loop.
                workbook.Application.ScreenUpdating = false;
                // Excel's Sheets collection is 1-based.
                for (int i = 1; i <= workbook.Sheets.Count; i++)
                {
                    Microsoft.Office.Interop.Excel.Worksheet sheet = (Microsoft.Office.Interop.Excel.Worksheet)workbook.Sheets[i];
                    if (ExcelMakeModel == EnumExcelMakeModel.ToExcel制作1 || ExcelMakeModel == EnumExcelMakeModel.ToExcel制作2)
                    {
                        if (sheet.Name != sheetName)
                            continue;
                    }
                    if (ExcelMakeModel < EnumExcelMakeModel.ToExecl三方协议 && _dicArrSheet.ContainsKey(sheet.Name))
                    {
                        // Sheets whose record is approval-locked are skipped entirely.
                        if (_dicArrSheet[sheet.Name].XAFLock == EnumXAFLock.XAF审批锁定)
                            continue;
                    }
                    // UsedRange is read before any row is inserted, and that same range is passed
                    // to every Range_InsertRow call on this sheet.
                    totalRange = sheet.UsedRange;
                    // Queued list formulas for this sheet, keyed as sheet name plus the cell's A1
                    // address. A cell holds at most one comment, so keys can't collide within a
                    // sheet.
                    Dictionary<string, ZPPUBQSGSBDS_JX> _dicQSBDS = new Dictionary<string, ZPPUBQSGSBDS_JX>(StringComparer.Ordinal);
                    // This first pass hands every comment on the sheet to HZGL_CHJJ_SetPro before
                    // the second pass evaluates any of them. Whatever one comment sets up is
                    // therefore in place for all formulas on the sheet.
                    foreach (Microsoft.Office.Interop.Excel.Comment comment in sheet.Comments)
                    {
                        Microsoft.Office.Interop.Excel.Range range =
                            comment.Parent as Microsoft.Office.Interop.Excel.Range;
                        if (ExcelMakeModel == EnumExcelMakeModel.ToExcel制作2)
                        {
                            if (!ZPUtilsOffice.Range_In_Test(range, impRange))
                            {
                                continue;
                            }
                        }
                        cs = comment.Text(Type.Missing, Type.Missing, Type.Missing);
                        if (!string.IsNullOrEmpty(cs))
                        {
                            ZPUtilsBDS.HZGL_CHJJ_SetPro(os, cs, ExcelMakeModel);
                        }
                    }
                    // The second pass classifies each comment. It applies the same impRange filter
                    // as the first pass.
                    cs = string.Empty;
                    foreach (Microsoft.Office.Interop.Excel.Comment comment in sheet.Comments)
                    {
                        Microsoft.Office.Interop.Excel.Range range =
                            comment.Parent as Microsoft.Office.Interop.Excel.Range;
                        if (ExcelMakeModel == EnumExcelMakeModel.ToExcel制作2)
                        {
                            if (!ZPUtilsOffice.Range_In_Test(range, impRange))
                            {
                                continue;
                            }
                        }
                        cs = comment.Text(Type.Missing, Type.Missing, Type.Missing);
                        if (!string.IsNullOrEmpty(cs))
                        {
                            // CellBds_Pro may rewrite the text in place; only the rewritten text
                            // is tested and stored from here on.
                            ZPUtils.CellBds_Pro(ref cs);
                            // Only text that contains '@' and both parentheses counts as a
                            // formula; any other comment is left alone.
                            if (cs.Contains("@") && cs.Contains("(") && cs.Contains(")"))
                            {
                                // Formulas accepted by Test_BdsSJY are evaluated at once, and the
                                // result overwrites the cell value. All others become list
                                // formulas, queued with their cell position for the fill stage.
                                if (XafUtils.Test_BdsSJY(cs))
                                {
                                    range.Value = ZPWordExcelFun.GetBDSText(cs,
                                        ExcelMakeModel,
                                        EnumDateGS.平台,
                                        EnumBDSDTCal.Normal,
                                        string.Empty,
                                        string.Empty,
                                        string.Empty,
                                        string.Empty,
                                        string.Empty,
                                        null,
                                        string.Empty,
                                        string.Empty,
                                        string.Empty,
                                        string.Empty);

                                }
                                else
                                {
                                    //如果表内含有批注公式的话，那么我们就不需要塞公式过去了！
                                    ZPPUBQSGSBDS_JX objQSBDS = ZPUtilsBDS_JXQS.ZPPUBQSGSBDS_JX_Pro(os, cs, true);
                                    // A null result leaves the cell as is and queues nothing.
                                    if (objQSBDS != null)
                                    {
                                        objQSBDS.Col = range.Column;
                                        objQSBDS.Row = range.Row;
                                        objQSBDS.BDS = cs;
                                        _dicQSBDS.Add(string.Format("{0}!{1}", sheet.Name,
                                                                    range.get_Address(Type.Missing, Type.Missing, Microsoft.Office.Interop.Excel.XlReferenceStyle.xlA1, Type.Missing, Type.Missing)), objQSBDS);

                                    }
                                }
                            }
                        }


                    }
                    // _jll counts the rows already inserted on this sheet by earlier formulas, and
                    // each later anchor row is shifted down by it. _col keeps the last column
                    // touched, for error messages.
                    ZPPUBQSGSBDS_JX qsbds;
                    int _jll = 0;
                    int _col = 1;
                    foreach (KeyValuePair<string, ZPPUBQSGSBDS_JX> item in _dicQSBDS)
                    {

                        DevExpress.ExpressApp.DC.ITypeInfo _classInfo;
                        // _classInfo is resolved before Excel_QUTC_MakePro runs. It therefore uses
                        // whatever collection ZPWordExcelSYJ holds at this point, and falls back
                        // to impTypeName when none is set.
                        if (ZPWordExcelSYJ.curXPBaseCollection != null)
                        {
                            _classInfo = DevExpress.ExpressApp.XafTypesInfo.Instance.FindTypeInfo(ZPWordExcelSYJ.curXPBaseCollection.GetObjectClassInfo().FullName);
                        }
                        else
                        {
                            _classInfo = DevExpress.ExpressApp.XafTypesInfo.Instance.FindTypeInfo(impTypeName);
                        }

                        qsbds = item.Value;
                        cs = qsbds.BDS;
                        // After this query, a null or empty curXPBaseCollection means the formula
                        // writes nothing and inserts no rows.
                        ZPWordExcelSYJ.Excel_QUTC_MakePro(os, qsbds, ExcelMakeModel);
                        if (ZPWordExcelSYJ.curXPBaseCollection == null || ZPWordExcelSYJ.curXPBaseCollection.Count == 0)
                        {
                            continue;
                        }
                        int jp = qsbds.Row;
                        int col = qsbds.Col;
                        // QYYLRow is compared with the record count to decide how many rows to
                        // insert. A negative value is treated as 20.
                        int tmp = qsbds.QYYLRow;
                        if (tmp < 0) tmp = 20;
                        if (ZPWordExcelSYJ.curXPBaseCollection.Count == 0)
                        {
                            continue;
                        }
                        ZPUtilsCore.DisplayMsg(@"正在填充MS Excel公式对应的数据：" + qsbds.BDS);



                        // Example: an anchor at row 10 after 5 rows were inserted above gives
                        // printrow 15.
                        int printrow = jp + _jll;
                        int start_row = printrow;

                        int recInt = ZPWordExcelSYJ.curXPBaseCollection.Count;
                        // With two groups, only records whose SeqId is below Group2QSSeqID are
                        // counted, because the second group prints beside the first on the same
                        // rows. Example: SeqIds 1 to 10 with Group2QSSeqID 6 give recInt 5.
                        if (ZPWordExcelSYJ.GroupCount > 1)
                        {
                            //默认是1，将结果集分成两个部分显示！
                            recInt = 0;
                            foreach (XPBaseObject obj2 in ZPWordExcelSYJ.curXPBaseCollection)
                            {
                                if (Convert.ToInt16(obj2.GetMemberValue("SeqId")) < ZPWordExcelSYJ.Group2QSSeqID)
                                {
                                    recInt += 1;
                                }
                            }
                        }
                        // A MaxJLS of 0 or 1 means no cap. Otherwise, for example, 50 records with
                        // MaxJLS 30 give recInt 30.
                        if (qsbds.MaxJLS > 1 && recInt > qsbds.MaxJLS)
                        {
                            recInt = qsbds.MaxJLS;
                        }

                        // Inserts recInt - tmp rows. Example: 25 records with tmp 20 insert 5
                        // rows, so content below the list is pushed down rather than overwritten.
                        if (recInt > tmp)
                            for (int k = jp; k < jp + recInt - tmp; k++)
                            {
                                ZPUtilsOffice.Range_InsertRow(
                                    totalRange,
                                    jp + _jll + 2,
                                    jp + _jll);
                            }
                        // The map is built only while it is empty, and this method clears it only
                        // at its start. Later formulas therefore reuse the map built by the first
                        // one to get here.
                        if (ZPWordExcelSYJ.ColFieldDictionary.Count == 0)
                        {
                            //排序,记住XPO的排序永远是内存排序,属性中的条件和其它排序在取数时是无效的
                            DevExpress.Xpo.SortingCollection _sorting = new SortingCollection();
                            _sorting.Add(new SortProperty("ExcelCol", DevExpress.Xpo.DB.SortingDirection.Ascending));
                            qsbds.ZPPUBQSGSMb.ZPPUBQSGSMbItems.Sorting = _sorting;
                            // In relative mode, tmpmb holds the previous item's ExcelCol, with -1
                            // marking the first item. Under any other column setting, col starts
                            // at the formula cell's column and grows by one per item. Example: a
                            // formula in column 2 with three items maps columns 2, 3 and 4.
                            int tmpmb = -1;
                            foreach (ZPPUBQSGSMbItem mbItem in qsbds.ZPPUBQSGSMb.ZPPUBQSGSMbItems)
                            {
                                // An item with no source column still uses up one column position.
                                if (string.IsNullOrEmpty(mbItem.ZPPUBWNCXTableItemName))
                                {
                                    col += 1;
                                    continue;
                                }
                                // With regular column definition, each item's ExcelCol is its
                                // absolute column. In the merged relative mode, the first item
                                // sets the start column and later items keep only their ExcelCol
                                // gap. Example: ExcelCols 3, 5 and 6 give columns 3, 5 and 6.
                                if (qsbds.ZPPUBQSGSMb.AudSJYColDY == EnumAudSJYColDY.按常规列定义)
                                {
                                    col = (int)mbItem.ExcelCol;
                                }
                                else if (qsbds.ZPPUBQSGSMb.AudSJYColDY == EnumAudSJYColDY.合并相同的并按EXCEL列相对定义)
                                {
                                    if (tmpmb == -1)
                                    {
                                        col = (int)mbItem.ExcelCol;
                                    }
                                    else
                                    {
                                        col += ((int)mbItem.ExcelCol - tmpmb - 1);
                                    }
                                    tmpmb = (int)mbItem.ExcelCol;
                                }


                                // If two items land on the same column, the first one keeps it.
                                if (!ZPWordExcelSYJ.ColFieldDictionary.ContainsKey(col))
                                {
                                    string memberName = string.Empty;
                                    if (string.IsNullOrEmpty(mbItem.ZPPUBWNCXTableItemName))
                                    {
                                        ZPUtilsCore.ZPShowErrMessage(@"Guid错误！请重新选择“数据源返回栏目”：" + qsbds.ZPPUBQSGSMb);
                                        return;
                                    }
                                    if (!string.IsNullOrEmpty(mbItem.ZPPUBWNCXTableItemName))
                                    {
                                        memberName = ZPUtilsXPO.Get_ZPPUBWNCXTableItem_MemberName(_classInfo,
                                            mbItem.ZPPUBWNCXTableItemName);
                                    }
                                    // With two groups, a second 'Name' member in a column past 3
                                    // marks where the second group's columns begin.
                                    if (ZPWordExcelSYJ.GroupCount > 1 && (int)mbItem.ExcelCol > 3 && memberName == "Name" && ZPWordExcelSYJ.ColFieldDictionary.ContainsValue(memberName))
                                    {
                                        ZPWordExcelSYJ.Group2QSCol = (int)mbItem.ExcelCol;
                                    }
                                    // An item whose name resolves to no member is not mapped, and
                                    // its column stays empty.
                                    if (!string.IsNullOrEmpty(memberName))
                                    {
                                        ZPWordExcelSYJ.ColFieldDictionary.Add(col, memberName);
                                    }
                                }
                                col += 1;
                            }
                        }
                        if (ZPWordExcelSYJ.ColDisCaptionDictionary.Count > 0)
                        {
                            foreach (KeyValuePair<int, string> item2 in ZPWordExcelSYJ.ColDisCaptionDictionary)
                            {
                                _col = item2.Key;
                                // Captions go in the row just above the first data row.
                                Microsoft.Office.Interop.Excel.Range r_TmpRange = sheet.Cells[printrow - 1, _col];
                                r_TmpRange.Value =  item2.Value;
                            }
                        }

                        object val = null;

                        int _srlNUM = 0;
                        foreach (XPBaseObject oo in ZPWordExcelSYJ.curXPBaseCollection)
                        {
                            // Second-group records are left for the loop further down.
                            if (ZPWordExcelSYJ.GroupCount > 1)
                            {
                                if (Convert.ToInt16(oo.GetMemberValue("SeqId")) >= ZPWordExcelSYJ.Group2QSSeqID)
                                {
                                    continue;
                                }
                            }
                            // Records with ZPPUBSYSFlag 5 leave a blank row. They don't advance
                            // _srlNUM, so they don't count toward the recInt limit.
                            if (oo.GetType().IsSubclassOf(typeof(ZPLiteBase)) && ((ZPLiteBase)oo).ZPPUBSYSFlag == 5)
                            {
                                printrow += 1;
                                continue;
                            }
                            foreach (KeyValuePair<int, string> item2 in ZPWordExcelSYJ.ColFieldDictionary)
                            {
                                string _memberName = item2.Value;
                                if (string.IsNullOrEmpty(_memberName))
                                {
                                    continue;
                                }
                                _col = item2.Key;
                                if (ZPWordExcelSYJ.GroupCount > 1)
                                {
                                    // Columns from Group2QSCol on belong to the second group.
                                    if (_col >= ZPWordExcelSYJ.Group2QSCol)
                                        continue;
                                }
                                Microsoft.Office.Interop.Excel.Range r_TmpRange = sheet.Cells[printrow, _col];
                                // With in-template numbering, SeqId is replaced by a running
                                // number from 1. The number counts only records that were written.
                                if (_memberName.Equals("SeqId") && qsbds.MBSeqID == EnumMBSeqID.MB内部)
                                {
                                    //内部序号，不写到数据库
                                    val = _srlNUM + 1;
                                }
                                else
                                {
                                    val = ZPUtilsObj.GetMemberDisValue(EnumDateGS.平台, qsbds.JEDW, true, oo, ZPWordExcelSYJ.collectclassInfo, _memberName);
                                }
                                try
                                {
                                    // A failed cell write is appended to msg, and the remaining
                                    // columns still run.
                                    r_TmpRange.Value = val;
                                }
                                catch (Exception ex)
                                {
                                    msg = msg + sheet.Name + ":" + printrow + " " + _col + "->" + val + " 错误：" + ex.Message + "\r\n";
                                }
                            }
                            _srlNUM++;
                            // Stops once recInt records are written, which applies the MaxJLS cap.
                            // The break comes before the increment, so printrow ends on the last
                            // written row.
                            if (_srlNUM >= recInt) break;
                            printrow += 1;
                        }
                        // The second group restarts at the same first row and fills only columns
                        // from Group2QSCol on, beside the first group. It has no recInt limit, and
                        // records flagged 5 still use up a row and a serial number here.
                        if (ZPWordExcelSYJ.GroupCount > 1)
                        {
                            _srlNUM = 0;
                            printrow = jp + _jll;
                            foreach (XPBaseObject oo in ZPWordExcelSYJ.curXPBaseCollection)
                            {
                                if (Convert.ToInt16(oo.GetMemberValue("SeqId")) < ZPWordExcelSYJ.Group2QSSeqID)
                                {
                                    continue;
                                }
 
                                // An exception drops the rest of that record's columns and skips
                                // its serial increment, but the loop still moves to the next row.
                                try
                                {
                                    if (!(oo.GetType().IsSubclassOf(typeof(ZPLiteBase)) && ((ZPLiteBase)oo).ZPPUBSYSFlag == 5))
                                    {
                                        foreach (KeyValuePair<int, string> item2 in ZPWordExcelSYJ.ColFieldDictionary)
                                        {
                                            string _memberName = item2.Value;
                                            if (string.IsNullOrEmpty(_memberName))
                                            {
                                                continue;
                                            }
                                            _col = item2.Key;
                                            if (ZPWordExcelSYJ.GroupCount > 1)
                                            {
                                                if (_col < ZPWordExcelSYJ.Group2QSCol)
                                                    continue;
                                            }

                                            Microsoft.Office.Interop.Excel.Range r_TmpRange = sheet.Cells[printrow, _col];
                                            if (_memberName.Equals("SeqId") && qsbds.MBSeqID == EnumMBSeqID.MB内部)
                                            {
                                                //内部序号，不写到数据库
                                                val = _srlNUM + 1;
                                            }
                                            else
                                            {
                                                val = ZPUtilsObj.GetMemberDisValue(EnumDateGS.平台, qsbds.JEDW, true, oo, ZPWordExcelSYJ.collectclassInfo, _memberName);
                                            }
                                            r_TmpRange.Value = val;
                                        }
                                    }
                                    _srlNUM++;
                                }
                                catch (Exception ex)
                                {
                                    msg = msg + sheet.Name + ":" + printrow + " " + _col + "->" + val + " 错误：" + ex.Message + "\r\n";
                                }
                                printrow += 1;
                            }
                        }




                        // _jll grows by the inserted rows so that later anchors on this sheet
                        // shift down. Example: 5 inserted rows move a later anchor at row 40 to
                        // row 45.
                        if (recInt > tmp)
                        {
                            _jll += recInt - tmp;
                            cs = qsbds.BDS;
                            // The new comment text is built from the formula, qsbds.WZ and the
                            // record count. It goes on the anchor cell at start_row, which already
                            // includes earlier shifts.
                            string comment = ZPUtils.ZPString_WZ_Replace(cs, ",", qsbds.WZ, recInt.ToString());
                            Microsoft.Office.Interop.Excel.Range _range = sheet.Cells[start_row, qsbds.Col];
                            Microsoft.Office.Interop.Excel.Comment originalComment = _range.Comment;
                            if (originalComment != null)
                            {

                                // If the comment already matches, nothing is rewritten and the
                                // loop moves to the next formula.
                                if (originalComment.Text(Type.Missing, Type.Missing, Type.Missing) == comment)
                                {
                                    continue;
                                }
                                _range.ClearComments();
                            }
                            // Checked again after clearing, so at most one comment stays on the
                            // cell.
                            if (_range.Comment == null)
                            {
                                originalComment = _range.AddComment(comment);
                            }
                        }
                    }
                }
            }
            finally
            {
                // Runs even when a COM call throws, so the progress message is closed and screen
                // updating comes back.
                ZPUtilsCore.StopDisplayMsg();
                workbook.Application.ScreenUpdating = true;
            }
            // Write errors gathered across all sheets are shown once, as a notice, after the
            // workbook is done.
            if (!string.IsNullOrEmpty(msg))
            {
                ZPUtilsCore.ZPShowMessage(EnumPromptMessage.TiShi, string.Empty, msg);
            }
        }



    }
}
