/*
 * Fills the Word merge fields of a document, or of the passed selection, with data found through a
 * DevExpress XAF object space. A field whose formula gives a single value gets that text written
 * into its result. A field whose formula gives a list, and that sits in a table, is expanded: rows
 * are inserted when needed, and each record is written across one table row, with an optional
 * second block of columns written at a continuation-marker row. The static fields of
 * ZPWordExcelSYJ carry the column maps, the current record collection and its class info between
 * the query step and the writing step. Fields are walked twice: a setup pass over all formulas,
 * then the fill pass.
 */
using System;
using pellavel.Module.Public;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Word;

namespace pellavel.Module.pub
{
    /// <summary>
    /// Stateless static helper. All data it shares between steps is kept in ZPWordExcelSYJ and
    /// GVar.
    /// </summary>
    public class ZPOffWordDGFun
    {
        /// <summary>
        /// ExcelMakeModel is passed by value, but it is reassigned by the fallback lookup and
        /// passed by ref to ZPPUBGZDG_GVar_Pro, so the mode that drives the rest of the method can
        /// differ from the one the caller gave. impSelection supplies the fields in the two
        /// selected modes, and it is collapsed after each row insertion.
        /// </summary>
        public static void ZPPUBAUDGZDG_MakePro(EnumExcelMakeModel ExcelMakeModel, string impTypeName, string impSrcOid, string TaoDaMBTypeName, string ZPPUBGZDGTPLBaseClassOid, Document wdDocument, Selection impSelection)
        {
            string Z_Err = string.Empty;
            // Every Selection read below comes from the application, not from the document. It
            // depends on where the last wf.Select() or Cell.Select() left the cursor, so those
            // Select calls must stay before each table or row lookup.
            Application wordApplication = wdDocument.Application;
            // One object space is created per call, and every lookup, formula parse and query in
            // the method uses it.
            DevExpress.ExpressApp.IObjectSpace objectSpace = ZpmainRemoteClient.ZPApplication.CreateObjectSpace();
            string whereCondition = string.Empty;
            // The shared column maps are cleared only here, once per call. After the first list
            // field has built ColFieldDictionary, later list fields in the same call take the
            // reuse branch instead of rebuilding it from their own template items.
            ZPWordExcelSYJ.ColFieldDictionary.Clear();
            ZPWordExcelSYJ.ColDisCaptionDictionary.Clear();
            // The copies let the preview case swap in the template type and base-class oid, while
            // the original type name and oid stay available for the fallback lookup and for the
            // row class lookup.
            string impTypeName2 = impTypeName;
            string impSrcOid2 = impSrcOid;
            if (impTypeName == "pellavel.Module.pub.ZPPUBDocPreView")
            {
                impTypeName2 = TaoDaMBTypeName;
                impSrcOid2 = ZPPUBGZDGTPLBaseClassOid;
            }
            ZPLiteBase zPLiteBase = null;
            // The type is resolved from its name string, and the record is looked up by the
            // parameterised criterion "Oid=?". If either part is empty, no lookup is made and
            // zPLiteBase stays null for the fallback below.
            if (!string.IsNullOrEmpty(impSrcOid2) && !string.IsNullOrEmpty(impTypeName2))
            {
                whereCondition = "Oid=?";
                zPLiteBase = (ZPLiteBase)(objectSpace.FindObject(ZPUtilsEnum.ZPGetStrType_Pro(impTypeName2), DevExpress.Data.Filtering.CriteriaOperator.Parse(whereCondition, impSrcOid2)));
            }
            // Fallback when no record was found: the template type is searched with the caller's
            // original impSrcOid, and the mode is forced to DGZDG_Word_Qc. That changes which
            // branches apply to every field later on.
            if (zPLiteBase == null && !string.IsNullOrEmpty(TaoDaMBTypeName))
            {
                whereCondition = "Oid=?";
                zPLiteBase = (ZPLiteBase)(objectSpace.FindObject(ZPUtilsEnum.ZPGetStrType_Pro(TaoDaMBTypeName), DevExpress.Data.Filtering.CriteriaOperator.Parse(whereCondition, impSrcOid)));
                ExcelMakeModel = EnumExcelMakeModel.DGZDG_Word_Qc;
            }
            string sPageInf = string.Empty;
            // This runs even when zPLiteBase is still null, and it may change ExcelMakeModel
            // through the ref argument, so the mode checks below must come after it.
            ZPUtilsShare.ZPPUBGZDG_GVar_Pro(impTypeName2, zPLiteBase, ref sPageInf, ref ExcelMakeModel);
            // When a current GVar Oid is set (not Guid.Empty), HZGL_SetPro is called by name
            // through ZP_GetObject. It always gets the DGZDG_Word_Qc mode, whatever ExcelMakeModel
            // holds, and it runs before the null-record return.
            if (GVar.SVar.CurrentZPPUBAUDHZGLOid != Guid.Empty)
            {
                ZPUtilsFun.ZP_GetObject(EnumDll.Win, "HZGL_SetPro", objectSpace, GVar.SVar.CurrentZPPUBAUDHZGLOid.ToString(), EnumExcelMakeModel.DGZDG_Word_Qc);
            }
            // Without a record there is nothing to fill. The method returns before screen updating
            // is turned off, so the finally block is not needed on this path.
            if (zPLiteBase == null) return; 
            try
            {
                // Screen updating stays off for the whole fill. The finally block turns it back on
                // after an exception and after the early return inside the template-item loop.
                wdDocument.Application.ScreenUpdating = false;
                // The fields are copied into a list before any rows are inserted or deleted, so
                // both passes walk the same field references taken at the start.
                List<Field> dicFields = new List<Field>();
                // In the two selected modes, only fields inside impSelection are processed. Every
                // other mode takes all fields of the document.
                if (ExcelMakeModel == EnumExcelMakeModel.DGZDG_Word_Selected || ExcelMakeModel == EnumExcelMakeModel.DGZDG_WordMb_Selected)
                {
                    foreach (Microsoft.Office.Interop.Word.Field wf in impSelection.Fields)
                    {
                        dicFields.Add(wf);
                    }
                }
                else
                {
                    foreach (Microsoft.Office.Interop.Word.Field wf in wdDocument.Fields)
                    {
                        dicFields.Add(wf);
                    }
                }
                string sBDS = string.Empty;
                string MRvalue = string.Empty;
                // Setup pass: HZGL_CHJJ_SetPro is called for every field that has a formula string
                // before the second pass computes any value. Merging the two loops would let early
                // fields be filled before later formulas had been set up.
                foreach (Field wf in dicFields)
                {
                    sBDS = ZPUtilsOffice.Get_Word_MergeFieldBDS(wf);
                    if (!string.IsNullOrEmpty(sBDS))
                    {
                        ZPUtilsBDS.HZGL_CHJJ_SetPro(objectSpace, sBDS, ExcelMakeModel);
                    }
                }
                foreach (Field wf in dicFields)
                {
                    // Only field codes that start with " MERGEFIELD", leading space included, are
                    // handled. All other fields are left untouched.
                    string fCode = wf.Code.Text;
                    if (fCode.StartsWith(" MERGEFIELD"))
                    {
                        // The formula is cut out of the field code with a backslash and the \*
                        // switch given as its bounds. An empty result skips the field.
                        sBDS = ZPUtilsCore.ZPGetMSStrFromTO(fCode, "\\", "\\*");
                        if (!string.IsNullOrEmpty(sBDS))
                        {
                            // CellBds_Pro rewrites sBDS in place through ref, and the tests below
                            // read that rewritten text.
                            ZPUtils.CellBds_Pro(ref sBDS);
                            // Only formulas that contain "@", "(" and ")" are filled. The
                            // continuation-marker fields ("@续上") are excluded here; the table scan
                            // below locates them and uses them only as row anchors.
                            if (sBDS.Contains("@") && sBDS.Contains("(") && sBDS.Contains(")") && sBDS.IndexOf("@续上")<0)
                            {
                                // If Test_BdsSJY accepts the formula, it yields one value that
                                // goes straight into this field's result. Otherwise the formula is
                                // treated as a list formula that fills table rows.
                                if (XafUtils.Test_BdsSJY(sBDS))
                                {
                                    MRvalue = ZPWordExcelFun.GetBDSText(sBDS, ExcelMakeModel, EnumDateGS.CHN, 0, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, null, string.Empty, string.Empty, string.Empty, string.Empty, EnumBDS_TZTP.bds_tz);
                                    wf.Result.Text = MRvalue;
                                }
                                else
                                {
                                    int curCol = 1;
                                    // Selecting the field moves the application selection into its
                                    // cell, so Selection.Tables and Selection.Information describe
                                    // the field's own table and position. A field outside any
                                    // table gives a count of 0 and is left unchanged.
                                    wf.Select();
                                    Tables theTables =  wordApplication.Application.Selection.Tables;
                                    if (theTables.Count > 0)
                                    {
                                        // Word collections are 1-based, so index 1 is the first
                                        // table of the selection.
                                        Table theTable = theTables[1];
                                        // The start row is the row at the end of the selected
                                        // field range, which is the field's own row. Rows are
                                        // filled from here downward.
                                        Int32 iStartRow = (Int32)wordApplication.Selection.Information[WdInformation.wdEndOfRangeRowNumber];
                                        Int32 iStartCol = (Int32)wordApplication.Selection.Information[WdInformation.wdEndOfRangeColumnNumber];
                                        Int32 ColsCount = theTable.Columns.Count;
                                        Int32 RowsCount = theTable.Rows.Count;
                                        // RowsCountMax is the number of table rows available for
                                        // records before any row is inserted. It starts at 1 and
                                        // is recomputed once the formula parses.
                                        Int32 RowsCountMax = 1;
                                        Int32 WZRowCount = 0;
                                        bool TableContains = false;
                                        Microsoft.Office.Interop.Word.Field fieldContinue = null;
                                        // Every field in the table is checked for the continuation
                                        // marker. If several markers are present, the last one
                                        // found sets fieldContinue and WZRowCount. This scan moves
                                        // the selection away from wf, which is why wf is selected
                                        // again before rows are inserted.
                                        foreach (Field wfMS in theTable.Range.Fields)
                                        {
                                            string sBDSContinue = ZPUtilsOffice.Get_Word_MergeFieldBDS(wfMS);
                                            if (!string.IsNullOrEmpty(sBDSContinue) && sBDSContinue.IndexOf("@续上") >= 0)
                                            {
                                                TableContains = true;
                                                wfMS.Select();
                                                fieldContinue = wfMS;
                                                WZRowCount = (Int32)wordApplication.Selection.Information[WdInformation.wdEndOfRangeRowNumber];
                                            }
                                        }
                                        
                                        // The formula is parsed against the object space into its
                                        // settings object. A null result leaves the field as it
                                        // is.
                                        ZPPUBQSGSBDS_JX theZPPUBQSGSBDS_JX = ZPUtilsBDS_JXQS.ZPPUBQSGSBDS_JX_Pro(objectSpace, sBDS, true);

                                        if (theZPPUBQSGSBDS_JX != null)
                                        {
                                            if (TableContains)
                                            {
                                                // With a continuation block, the space left for
                                                // records depends on both the continuation row and
                                                // the start row. For example, WZRowCount 10 and
                                                // iStartRow 3 give 10 - 3 = 7.
                                                RowsCountMax = WZRowCount - iStartRow;
                                            }
                                            else
                                            {
                                                // Without a continuation block, the rows run to the
                                                // end of the table. For example, 10 rows and
                                                // iStartRow 3 give 7, and 8 when HJBZ is false
                                                // because the last row is then counted too. When
                                                // HJBZ is true, the last row stays out of the count,
                                                // and the same flag later triggers Word_Tables_Sum.
                                                RowsCountMax = RowsCount - iStartRow;
                                                if (!theZPPUBQSGSBDS_JX.HJBZ)
                                                {
                                                    RowsCountMax += 1;
                                                }
                                            }
                                            // Test_ZPPUBQSGSBDS_JX decides whether this list
                                            // formula is filled at all in the current mode.
                                            if (ZPUtilsOffice.Test_ZPPUBQSGSBDS_JX(theZPPUBQSGSBDS_JX, ExcelMakeModel, objectSpace))
                                            {
                                                // In the two HBMbPrt modes, the records come from
                                                // ZPWordExcelSYJ.plObjectDictionary, keyed by
                                                // SelKmdm. An empty key, or one missing from the
                                                // dictionary, skips to the next field through
                                                // continue.
                                                if (ExcelMakeModel == EnumExcelMakeModel.DGZDG_WordHBMbPrt_Selected || ExcelMakeModel == EnumExcelMakeModel.DGZDG_WordHBMbPrt)
                                                {
                                                    if (string.IsNullOrEmpty(theZPPUBQSGSBDS_JX.SelKmdm) || !ZPWordExcelSYJ.plObjectDictionary.ContainsKey(theZPPUBQSGSBDS_JX.SelKmdm))
                                                    {
                                                        continue;
                                                    }
                                                    ZPPUBFZTPLitem sZPPUBFZTPLitem = null;
                                                    // In the selected HBMbPrt mode, the dictionary value
                                                    // is cast to ZPPUBAUDFZ, and its ZPPUBAUDFZThrees
                                                    // collection and template item are used directly.
                                                    if (ExcelMakeModel == EnumExcelMakeModel.DGZDG_WordHBMbPrt_Selected)
                                                    {
                                                        ZPPUBAUDFZ ZPPUBAUDFZ_mx = (ZPPUBAUDFZ)ZPWordExcelSYJ.plObjectDictionary[theZPPUBQSGSBDS_JX.SelKmdm];
                                                        ZPWordExcelSYJ.curXPBaseCollection = ZPPUBAUDFZ_mx.ZPPUBAUDFZThrees;
                                                        sZPPUBFZTPLitem = ZPPUBAUDFZ_mx.ZPPUBFZTPLitem;
                                                    }
                                                    else
                                                    {
                                                        object ZPPUBAUDFZ_mx = ZPWordExcelSYJ.plObjectDictionary[theZPPUBQSGSBDS_JX.SelKmdm];
                                                        object cXPBaseCollection = null;
                                                        object oZPPUBFZTPLitem = null;
                                                        // In the non-selected HBMbPrt mode, the collection
                                                        // and template item are fetched through
                                                        // HBBBFZ_Value. When it returns no collection,
                                                        // the field is skipped.
                                                        ZPUtilsFun.ZP_GetObject(EnumDll.Lite, "HBBBFZ_Value", ZPPUBAUDFZ_mx, ref cXPBaseCollection, ref oZPPUBFZTPLitem);
                                                        if (cXPBaseCollection != null)
                                                        {
                                                            ZPWordExcelSYJ.curXPBaseCollection = (DevExpress.Xpo.XPBaseCollection)cXPBaseCollection;
                                                            sZPPUBFZTPLitem = (ZPPUBFZTPLitem)oZPPUBFZTPLitem;
                                                        }
                                                        else
                                                        {
                                                            continue;
                                                        }
                                                    }
                                                    // Records are sorted by the SeqIdSort property, so
                                                    // rows come out in sequence order. collectclassInfo
                                                    // is set to ZPPUBAUDFZThree, and the value reads
                                                    // below use it to resolve member names.
                                                    DevExpress.Xpo.SortingCollection myole = new DevExpress.Xpo.SortingCollection();
                                                    myole.Add(ZPUtilsCore.SeqIdSort());
                                                    ZPWordExcelSYJ.curXPBaseCollection.Sorting = myole;
                                                    ZPWordExcelSYJ.collectclassInfo = DevExpress.ExpressApp.XafTypesInfo.Instance.FindTypeInfo(typeof(ZPPUBAUDFZThree));
                                                    // If this call leaves ColFieldDictionary non-empty,
                                                    // the mapping below skips the template-item loop and
                                                    // uses these columns instead.
                                                    ZPWordExcelSYJ.ZPPUBFZTPLitem_ColField_Pro(sZPPUBFZTPLitem, 1, 1);
                                                }
                                                else
                                                {
                                                    // In all other modes, the records are produced by
                                                    // Excel_QUTC_MakePro. The code below reads them from
                                                    // the shared ZPWordExcelSYJ.curXPBaseCollection,
                                                    // which this method does not reset between fields.
                                                    ZPWordExcelSYJ.Excel_QUTC_MakePro(objectSpace, theZPPUBQSGSBDS_JX, ExcelMakeModel);
                                                }

                                                // A null or empty collection writes nothing and
                                                // leaves the table unchanged for this field.
                                                if (ZPWordExcelSYJ.curXPBaseCollection != null)
                                                {
                                                    if (ZPWordExcelSYJ.curXPBaseCollection.Count > 0)
                                                    {
                                                        // A negative room count means the continuation row
                                                        // lies above the start row. The count is then
                                                        // treated as 2 rows.
                                                        if (RowsCountMax < 0)
                                                        {
                                                            RowsCountMax = 2;
                                                        }
                                                        if (ZPWordExcelSYJ.curXPBaseCollection.Count > 0)
                                                        {
                                                            int iRowsCount = ZPWordExcelSYJ.curXPBaseCollection.Count;
                                                            // MaxJLS caps the rows only when it is above 1. For
                                                            // example, 50 records with MaxJLS 20 give 20 rows,
                                                            // while MaxJLS 0 or 1 leaves all 50.
                                                            if (theZPPUBQSGSBDS_JX.MaxJLS > 1 && iRowsCount > theZPPUBQSGSBDS_JX.MaxJLS)
                                                            {
                                                                iRowsCount = theZPPUBQSGSBDS_JX.MaxJLS;
                                                            }
                                                            // The progress message names the formula being
                                                            // filled. The finally block always closes it with
                                                            // StopDisplayMsg.
                                                            string sMsg = "正在填充MS Word公式对应的数据：" + theZPPUBQSGSBDS_JX.BDS;
                                                            ZPUtilsCore.DisplayMsg(sMsg);
                                                            int FiedContinueNum = 0;
                                                            // When the records exceed the room, the shortfall is
                                                            // inserted below the field's row. For example, 12
                                                            // records and room for 7 insert 5 rows. The count is
                                                            // boxed into an object because the COM method takes
                                                            // it by ref.
                                                            if (iRowsCount > RowsCountMax)
                                                            {
                                                                wf.Select();
                                                                object misValue = iRowsCount - RowsCountMax;
                                                                object objCollapseStart = Microsoft.Office.Interop.Word.WdCollapseDirection.wdCollapseStart;
                                                                wordApplication.Application.Selection.InsertRowsBelow(ref misValue);
                                                                impSelection.Collapse(ref objCollapseStart);
                                                                // FiedContinueNum holds the number of rows
                                                                // inserted, and the continuation
                                                                // fill below uses it to move its start row.
                                                                FiedContinueNum = iRowsCount - RowsCountMax;
                                                                if (TableContains)
                                                                {
                                                                    // With a continuation block, the same number of rows
                                                                    // is also inserted below the marker row. The marker
                                                                    // has already shifted down by the first insert, and
                                                                    // the continuation fill adds FiedContinueNum to
                                                                    // WZRowCount for the same reason.
                                                                    fieldContinue.Select();
                                                                    wordApplication.Application.Selection.InsertRowsBelow(ref misValue);
                                                                    impSelection.Collapse(ref objCollapseStart);
                                                                }
                                                            }
                                                            DevExpress.ExpressApp.DC.ITypeInfo rowClassInfo;
                                                            if (ZPWordExcelSYJ.curXPBaseCollection != null)
                                                            {
                                                                // The row class comes from the records' own class.
                                                                // Template item names are resolved to member names
                                                                // against this class.
                                                                rowClassInfo = DevExpress.ExpressApp.XafTypesInfo.Instance.FindTypeInfo(ZPWordExcelSYJ.curXPBaseCollection.GetObjectClassInfo().FullName);
                                                            }
                                                            else
                                                            {
                                                                rowClassInfo = DevExpress.ExpressApp.XafTypesInfo.Instance.FindTypeInfo(impTypeName);
                                                            }
                                                            // QYColFieldDictionary is emptied for each list
                                                            // field, while ColFieldDictionary is kept. Only the
                                                            // continuation map is rebuilt every time.
                                                            curCol = 1;
                                                            ZPWordExcelSYJ.QYColFieldDictionary.Clear();
                                                            if (ZPWordExcelSYJ.ColFieldDictionary.Count == 0)
                                                            {
                                                                // The template items are sorted by ExcelCol so that
                                                                // columns are assigned left to right. An ExcelCol
                                                                // that is already mapped is skipped, so the first
                                                                // item with that column wins.
                                                                DevExpress.Xpo.SortingCollection mySortSub = new DevExpress.Xpo.SortingCollection();
                                                                mySortSub.Add(new DevExpress.Xpo.SortProperty("ExcelCol", DevExpress.Xpo.DB.SortingDirection.Ascending));
                                                                theZPPUBQSGSBDS_JX.ZPPUBQSGSMb.ZPPUBQSGSMbItems.Sorting = mySortSub;
                                                                foreach (ZPPUBQSGSMbItem mytem in theZPPUBQSGSBDS_JX.ZPPUBQSGSMb.ZPPUBQSGSMbItems)
                                                                {
                                                                    if (!ZPWordExcelSYJ.ColFieldDictionary.ContainsKey((int)mytem.ExcelCol))
                                                                    {
                                                                        string sFieldName = string.Empty;
                                                                        if (string.IsNullOrEmpty(mytem.ZPPUBWNCXTableItemName))
                                                                        {
                                                                            // An item without a table item name stops the whole
                                                                            // method after showing an error. The finally block
                                                                            // still restores screen updating, but fields not yet
                                                                            // reached stay unfilled and the maps stay partly
                                                                            // built.
                                                                            ZPUtilsCore.ZPShowErrMessage("Guid错误！请重新选择“数据源返回栏目”：" + theZPPUBQSGSBDS_JX.ZPPUBQSGSMb);
                                                                            return;
                                                                        }
                                                                        if (!string.IsNullOrEmpty(mytem.ZPPUBWNCXTableItemName))
                                                                        {
                                                                            sFieldName = ZPUtilsXPO.Get_ZPPUBWNCXTableItem_MemberName(rowClassInfo, mytem.ZPPUBWNCXTableItemName);
                                                                        }
                                                                        // When the table has a continuation block, the first
                                                                        // mapped column goes into both maps, so each block
                                                                        // repeats it as a key. Columns beyond the table
                                                                        // width go only to the continuation map.
                                                                        // QYColFieldDictionary is cleared before each
                                                                        // list field is mapped.
                                                                        if (TableContains)
                                                                        {
                                                                            // For example, ColsCount 4 and six items with
                                                                            // ExcelCol 1 to 6 give ColFieldDictionary {1,2,3,4}
                                                                            // and QYColFieldDictionary {1,5,6}.
                                                                            if (curCol == 1)
                                                                            {
                                                                                ZPWordExcelSYJ.QYColFieldDictionary.Add((int)mytem.ExcelCol, sFieldName);
                                                                            }

                                                                            if (curCol <= ColsCount)
                                                                            {
                                                                                ZPWordExcelSYJ.ColFieldDictionary.Add((int)mytem.ExcelCol, sFieldName);
                                                                            }
                                                                            else if (curCol > ColsCount)
                                                                            {
                                                                                ZPWordExcelSYJ.QYColFieldDictionary.Add((int)mytem.ExcelCol, sFieldName);
                                                                            }
                                                                        }
                                                                        else
                                                                        {
                                                                            ZPWordExcelSYJ.ColFieldDictionary.Add((int)mytem.ExcelCol, sFieldName);
                                                                        }
                                                                        curCol += 1;
                                                                    }
                                                                }
                                                            }
                                                            else
                                                            {
                                                                // On reuse, the continuation map is rebuilt by
                                                                // position from the existing map: the first entry,
                                                                // plus any entry whose position is beyond the table
                                                                // width.
                                                                if (TableContains)
                                                                {
                                                                    foreach (KeyValuePair<int, string> fieldClass in ZPWordExcelSYJ.ColFieldDictionary)
                                                                    {
                                                                        if (curCol == 1 || curCol > ColsCount)
                                                                        {
                                                                            ZPWordExcelSYJ.QYColFieldDictionary.Add(fieldClass.Key, fieldClass.Value);
                                                                        }
                                                                        curCol += 1;
                                                                    }
                                                                }
                                                            }
                                                            // Selecting from column 2 of the start row and
                                                            // extending the end by iRowsCount rows marks the
                                                            // block about to be filled. Deleting that selection
                                                            // clears it before any values are written.
                                                            theTable.Cell(iStartRow, 2).Select();
                                                            object MissingValue = Microsoft.Office.Interop.Word.WdUnits.wdRow;
                                                            object ExtendValue = iRowsCount;
                                                            wordApplication.Application.Selection.MoveEnd(ref MissingValue, ref ExtendValue);
                                                            object deleteUnit = System.Type.Missing;
                                                            object deleteCount = System.Type.Missing;
                                                            wordApplication.Application.Selection.Delete(ref deleteUnit, ref deleteCount);
                                                            // rowFlag is the table row being written, and rowRg
                                                            // counts the records actually written. The two drift
                                                            // apart when records are skipped.
                                                            int rowFlag = iStartRow;
                                                            int rowRg = 0;
                                                            string sText = string.Empty;
                                                            foreach (DevExpress.Xpo.XPBaseObject sLiteBase in ZPWordExcelSYJ.curXPBaseCollection)
                                                            {
                                                                curCol = 1;
                                                                // A ZPLiteBase record whose ZPPUBSYSFlag equals Yes
                                                                // is not written, but rowFlag still moves on, so its
                                                                // row is left as cleared. Records that are not
                                                                // ZPLiteBase subclasses are always written.
                                                                if (!sLiteBase.GetType().IsSubclassOf(typeof(ZPLiteBase)) || ((ZPLiteBase)sLiteBase).ZPPUBSYSFlag != (int)EnumYesNo.Yes)
                                                                {
                                                                    foreach (KeyValuePair<int, string> fieldClass in ZPWordExcelSYJ.ColFieldDictionary)
                                                                    {
                                                                        string sFieldName = fieldClass.Value;
                                                                        if (!string.IsNullOrEmpty(sFieldName))
                                                                        {
                                                                            // In ABS mode, SeqId shows the count of written
                                                                            // records, not the stored value. For example, if the
                                                                            // second record is skipped, the third one is
                                                                            // numbered 2.
                                                                            if (sFieldName.Equals("SeqId") && theZPPUBQSGSBDS_JX.MBSeqID == EnumMBSeqID.ABS)
                                                                            {
                                                                                sText = (rowRg + 1).ToString();
                                                                            }
                                                                            else
                                                                            {
                                                                                // The display value is formatted with CHN dates and
                                                                                // the formula's JEDW setting, and member names are
                                                                                // resolved through collectclassInfo.
                                                                                sText = ZPUtilsObj.GetMemberDisValue(EnumDateGS.CHN, theZPPUBQSGSBDS_JX.JEDW, true, sLiteBase, ZPWordExcelSYJ.collectclassInfo, sFieldName).ToString();
                                                                            }
                                                                            // Empty text leaves the cell as it is, but the
                                                                            // column still advances. A mapping with an empty
                                                                            // field name does not advance the column, so the
                                                                            // next named field takes its place.
                                                                            if (!string.IsNullOrEmpty(sText))
                                                                            {
                                                                                // If the cell holds a field, only the first field's
                                                                                // result is set, which keeps the field in place.
                                                                                // Otherwise the cell's whole text is replaced.
                                                                                Microsoft.Office.Interop.Word.Cell mycell = ZPUtilsOffice.Word_Get_Cell(theTable, rowFlag, curCol);
                                                                                if (mycell != null)
                                                                                {
                                                                                    if (mycell.Range.Fields.Count > 0)
                                                                                    {
                                                                                        mycell.Range.Fields[1].Result.Text = sText;
                                                                                    }
                                                                                    else
                                                                                    {
                                                                                        mycell.Range.Text = sText;
                                                                                    }
                                                                                }
                                                                            }
                                                                            curCol += 1;
                                                                            // Columns past the table width are not written.
                                                                            // Those values go to the continuation block instead,
                                                                            // through its own map.
                                                                            if (curCol > ColsCount)
                                                                            {
                                                                                break;
                                                                            }
                                                                        }
                                                                    }
                                                                    rowRg += 1;
                                                                    // Writing stops once iRowsCount records have been
                                                                    // written, which matches the rows cleared and
                                                                    // inserted above.
                                                                    if (rowRg >= iRowsCount)
                                                                    {
                                                                        break;
                                                                    }
                                                                }
                                                                rowFlag += 1;
                                                            }
                                                            if (TableContains)
                                                            {
                                                                // The continuation block walks the same records
                                                                // again and writes the continuation-map columns from
                                                                // column 1 at the marker rows. For example, the map
                                                                // {1,5,6} writes ExcelCol 1, 5 and 6 into columns 1,
                                                                // 2 and 3.
                                                                rowRg = 0;
                                                                // The continuation rows start at the marker row.
                                                                // When rows were inserted, they start that many rows lower.
                                                                rowFlag = WZRowCount + FiedContinueNum;
                                                                // FiedContinueNum is never negative here, so this
                                                                // check keeps the start at or below the marker row.
                                                                if (rowFlag < WZRowCount)
                                                                {
                                                                    rowFlag = WZRowCount;
                                                                }
                                                                foreach (DevExpress.Xpo.XPBaseObject sLiteBase in ZPWordExcelSYJ.curXPBaseCollection)
                                                                {
                                                                    curCol = 1;
                                                                    if (!sLiteBase.GetType().IsSubclassOf(typeof(ZPLiteBase)) || ((ZPLiteBase)sLiteBase).ZPPUBSYSFlag != (int)EnumYesNo.Yes)
                                                                    {
                                                                        foreach (KeyValuePair<int, string> fieldClass in ZPWordExcelSYJ.QYColFieldDictionary)
                                                                        {
                                                                            string sFieldName = fieldClass.Value;
                                                                            if (!string.IsNullOrEmpty(sFieldName))
                                                                            {
                                                                                if (sFieldName.Equals("SeqId") && theZPPUBQSGSBDS_JX.MBSeqID == EnumMBSeqID.ABS)
                                                                                {
                                                                                    sText = (rowRg + 1).ToString();
                                                                                }
                                                                                else
                                                                                {
                                                                                    sText = ZPUtilsObj.GetMemberDisValue(EnumDateGS.CHN, theZPPUBQSGSBDS_JX.JEDW, true, sLiteBase, ZPWordExcelSYJ.collectclassInfo, sFieldName).ToString();
                                                                                }
                                                                                // Unlike the main block, the text is written even
                                                                                // when it is empty, so the target cell is
                                                                                // overwritten with empty text.
                                                                                Microsoft.Office.Interop.Word.Cell mycell = ZPUtilsOffice.Word_Get_Cell(theTable, rowFlag, curCol);
                                                                                if (mycell != null)
                                                                                {
                                                                                    if (mycell.Range.Fields.Count > 0)
                                                                                    {
                                                                                        mycell.Range.Fields[1].Result.Text = sText;
                                                                                    }
                                                                                    else
                                                                                    {
                                                                                        mycell.Range.Text = sText;
                                                                                    }
                                                                                }
                                                                                curCol += 1;
                                                                                if (curCol > ColsCount)
                                                                                {
                                                                                    break;
                                                                                }
                                                                            }
                                                                        }
                                                                        rowRg += 1;
                                                                    }
                                                                    rowFlag += 1;
                                                                }
                                                            }
                                                            // When HJBZ is set, Word_Tables_Sum runs on the
                                                            // table after all rows are written. That matches the
                                                            // last row being kept out of the room count above.
                                                            if (theZPPUBQSGSBDS_JX.HJBZ)
                                                            {
                                                                ZPUtilsOffice.Word_Tables_Sum(theTable);
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            finally
            {
                // This runs after exceptions and after the early return too, so the progress
                // message is closed and screen updating is always turned back on.
                ZPUtilsCore.StopDisplayMsg();
                wdDocument.Application.ScreenUpdating = true;
            }
            // Z_Err is shown as an error prompt only when it holds text. It is checked after the
            // finally block has restored the screen.
            if (!string.IsNullOrEmpty(Z_Err))
            {
                ZPUtilsCore.ZPShowMessage(EnumPromptMessage.Error, "", Z_Err);
            }
        }
    }
}
