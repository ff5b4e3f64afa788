/*
 * Fills the worksheets of a workbook from expression strings kept as cell comments, after looking
 * up a source object by type name and Oid. Each eligible sheet is scanned twice: the first pass
 * hands every comment to HZGL_CHJJ_SetPro, and the second turns comments holding "@", "(" and ")"
 * into a direct cell value or into a descriptor kept per cell. For each descriptor,
 * Excel_QUTC_MakePro loads records into ZPWordExcelSYJ's static collection. Rows are then inserted
 * when the records outrun the reserved rows, values are written through a column-to-member map, an
 * optional chart is added and the cell comment is rewritten with the new row count. The static
 * dictionaries, group settings and collection in ZPWordExcelSYJ are shared state, and this code
 * reads them only after the calls that fill them.
 */
namespace pellavel.Module.pub
{
    using DevExpress.Data.Filtering;
    using pellavel.Module.audDB;
    using DevExpress.ExpressApp;
    using DevExpress.ExpressApp.DC;
    using DevExpress.ExpressApp.Xpo;
    using DevExpress.Xpo;
    using DevExpress.Xpo.DB;
    using SpreadsheetGear;
    using SpreadsheetGear.Windows.Forms;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Reflection;
    using System.Windows.Forms;
    using pellavel.Module.pub;

    /// <summary>
    /// Holds one static entry point and keeps no instance state of its own.
    /// </summary>
    public class ZPExcelDGFun
    {
        /// <summary>
        /// Returns without writing to the workbook when srcOid or srcTypeName is empty, or when no
        /// object matches. Even then the sheet settings load and the HZGL step still run first. In
        /// the UIPut modes only the sheet named sheetName is touched, and with UIPut only the block
        /// given by impRange is scanned.
        /// </summary>
        public static void ZPPUBAUDGZDG_MakePro(EnumExcelMakeModel ExcelMakeModel, string srcTypeName, string srcOid, IWorkbook workbook, string sheetName, IRange impRange)
        {
            string sBDS = string.Empty;
            // This one object space serves every lookup, query and descriptor in the call, so all
            // objects read here share a single session.
            IObjectSpace objectSpace = ZpmainRemoteClient.ZPApplication.CreateObjectSpace();
            string criteria = string.Empty;
            // Both dictionaries are cleared only here, once per call, and not once per descriptor.
            // The column map built for the first descriptor is therefore reused by every later
            // descriptor and sheet, as the check before the map is built shows.
            ZPWordExcelSYJ.ColFieldDictionary.Clear();
            ZPWordExcelSYJ.ColDisCaptionDictionary.Clear();
            ZPLiteBase srcObj = null;
            if (!string.IsNullOrEmpty(srcOid) && !string.IsNullOrEmpty(srcTypeName))
            {
                criteria = "Oid=?";
                srcObj = (ZPLiteBase) objectSpace.FindObject(ZPUtilsEnum.ZPGetStrType_Pro(srcTypeName), CriteriaOperator.Parse(criteria, new object[] { srcOid }));
            }
            string gZDG = string.Empty;
            // The gZDG string and ExcelMakeModel are both passed by ref, so the model tested from
            // here on is whatever this call leaves in it. The bar mode it returns decides whether
            // the per-sheet settings are loaded.
            EnumExcelBarMode barMode = ZPUtilsShare.ZPPUBGZDG_GVar_Pro(srcTypeName, srcObj, ref gZDG, ref ExcelMakeModel);
            Dictionary<string, ZPPUBAUDGZDGSheet> sheetDictionary = new Dictionary<string, ZPPUBAUDGZDGSheet>(StringComparer.Ordinal);
            // The less-than test relies on the declaration order of EnumExcelMakeModel. Only
            // models declared before Excel_HZGLSyj, together with the _all bar mode, load sheet
            // settings.
            if ((barMode == EnumExcelBarMode._all) && (ExcelMakeModel < EnumExcelMakeModel.Excel_HZGLSyj))
            {
                criteria = "[ZPPUBAUDGZDG]=?";
                // Selects the sheet records whose ZPPUBAUDGZDG reference equals srcOid, in no set
                // order.
                XPCollection <ZPPUBAUDGZDGSheet> sheets = new XPCollection<ZPPUBAUDGZDGSheet>(((XPObjectSpace) objectSpace).Session, CriteriaOperator.Parse(criteria, new object[] { srcOid }), new SortProperty[0]);
                foreach (ZPPUBAUDGZDGSheet sheet in sheets)
                {
                    // When two records share a sheet name, the first one read wins. The ordinal
                    // comparer treats names that differ only in case as different sheets.
                    if (!sheetDictionary.ContainsKey(sheet.SheetName))
                    {
                        sheetDictionary.Add(sheet.SheetName, sheet);
                    }
                }
            }
            // This runs before the null check on srcObj, so it happens even when no source object
            // was found.
            if (GVar.SVar.CurrentZPPUBAUDHZGLOid != Guid.Empty)
            {
                ZPUtilsFun.ZP_GetObject(EnumDll.audHZGL, "HZGL_SetPro", objectSpace, GVar.SVar.CurrentZPPUBAUDHZGLOid.ToString(), EnumExcelMakeModel.Excel_HZGLSyj);
            }
            if (srcObj == null)
            {
                return;
            }
            try
            {
                foreach (IWorksheet worksheet in workbook.Worksheets)
                {
                    if (((ExcelMakeModel == EnumExcelMakeModel.UIPut) || (ExcelMakeModel == EnumExcelMakeModel.UIPut_Sel)) && (worksheet.Name != sheetName))
                    {
                        continue;
                    }
                    // At or above Excel_HZGLSyj every sheet is processed. Below it, a sheet is
                    // skipped only when it has a stored setting whose XAFLock is pickf.
                    if ((ExcelMakeModel >= EnumExcelMakeModel.Excel_HZGLSyj) || (!sheetDictionary.ContainsKey(worksheet.Name) || (sheetDictionary[worksheet.Name].XAFLock != EnumXAFLock.pickf)))
                    {
                        IRange usedRange = ZPUtilAllExcel.Get_UsedRange(worksheet);
                        ZPUtilAllExcel.Get_UsedRange(worksheet);
                        // By default the scan covers the whole used range, using zero-based
                        // indexes into that range.
                        int startRow = 0;
                        int startCol = 0;
                        int rowCount = usedRange.RowCount;
                        int columnCount = usedRange.ColumnCount;
                        // The end bounds are start plus count. For example, impRange.Row 4 with
                        // RowCount 3 makes the loops run over indexes 4, 5 and 6 of usedRange.
                        if (ExcelMakeModel == EnumExcelMakeModel.UIPut)
                        {
                            startRow = impRange.Row;
                            startCol = impRange.Column;
                            rowCount = impRange.Row + impRange.RowCount;
                            columnCount = impRange.Column + impRange.ColumnCount;
                        }
                        // This dictionary is rebuilt for each sheet. Its key joins the sheet name
                        // and cell address, so there is at most one descriptor per cell.
                        Dictionary<string, ZPPUBQSGSBDS_JX> bdsDictionary = new Dictionary<string, ZPPUBQSGSBDS_JX>(StringComparer.Ordinal);
                        // This first pass hands every non-empty raw comment to HZGL_CHJJ_SetPro
                        // before any comment is parsed into a descriptor. The second pass reads
                        // the same comments again.
                        for (int i = startRow; i < rowCount; i++)
                        {
                            for (int j = startCol; j < columnCount; j++)
                            {
                                IRange cell = usedRange[i, j];
                                if (cell.Comment != null)
                                {
                                    sBDS = cell.Comment.ToString();
                                    if (!string.IsNullOrEmpty(sBDS))
                                    {
                                        ZPUtilsBDS.HZGL_CHJJ_SetPro(objectSpace, sBDS, ExcelMakeModel);
                                    }
                                }
                            }
                        }
                        for (int k = startRow; k < rowCount; k++)
                        {
                            for (int m = startCol; m < columnCount; m++)
                            {
                                IRange bdsCell = usedRange[k, m];
                                if (bdsCell.Comment != null)
                                {
                                    sBDS = bdsCell.Comment.ToString();
                                    if (string.IsNullOrEmpty(sBDS))
                                    {
                                        continue;
                                    }
                                    // The call may rewrite sBDS by ref, and the tests that follow
                                    // check the rewritten text.
                                    ZPUtils.CellBds_Pro(ref sBDS);
                                    if ((sBDS.Contains("@") && sBDS.Contains("(")) && sBDS.Contains(")"))
                                    {
                                        // When Test_BdsSJY accepts the expression, the cell value
                                        // is computed and written at once. Any other expression
                                        // becomes a descriptor that is filled later from queried
                                        // records.
                                        if (XafUtils.Test_BdsSJY(sBDS))
                                        {
                                            bdsCell.Value = ZPWordExcelFun.GetBDSText(sBDS, ExcelMakeModel, EnumDateGS.yyyymmdd, EnumBDSDTCal.def, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, null, string.Empty, string.Empty, string.Empty, string.Empty);
                                        }
                                        else
                                        {
                                            ZPPUBQSGSBDS_JX czPPUBQSGSBDS_JX = ZPUtilsBDS_JXQS.ZPPUBQSGSBDS_JX_Pro(objectSpace, sBDS, true);
                                            if (czPPUBQSGSBDS_JX != null)
                                            {
                                                // Row keeps the zero-based index k, while Col stores
                                                // m + 1 and so is one-based. Later writes subtract 1
                                                // again: m = 2 gives Col 3, which is written back at
                                                // index 2.
                                                czPPUBQSGSBDS_JX.Row = k;
                                                czPPUBQSGSBDS_JX.Col = m + 1;
                                                czPPUBQSGSBDS_JX.BDS = sBDS;
                                                bdsDictionary.Add($"{worksheet.Name}!{bdsCell.Address}", czPPUBQSGSBDS_JX);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // Counts the rows inserted by descriptors already handled on this sheet.
                        // Later descriptors add it to their stored row so that they land below the
                        // grown blocks.
                        int rowOffset = 0;
                        foreach (KeyValuePair<string, ZPPUBQSGSBDS_JX> bdsPair in bdsDictionary)
                        {
                            ITypeInfo objTypeInfo;
                            // This is read before Excel_QUTC_MakePro runs for this descriptor. It
                            // therefore reflects the collection left by an earlier descriptor, or
                            // srcTypeName when there is none.
                            if (ZPWordExcelSYJ.curXPBaseCollection != null)
                            {
                                objTypeInfo = XafTypesInfo.Instance.FindTypeInfo(ZPWordExcelSYJ.curXPBaseCollection.GetObjectClassInfo().FullName);
                            }
                            else
                            {
                                objTypeInfo = XafTypesInfo.Instance.FindTypeInfo(srcTypeName);
                            }
                            ZPPUBQSGSBDS_JX czPPUBQSGSBDS_JX = bdsPair.Value;
                            EnumAudQSMBLX audQSMBLX = czPPUBQSGSBDS_JX.ZPPUBQSGSMb.AudQSMBLX;
                            object objValue = null;
                            // This call fills curXPBaseCollection and the related shared fields
                            // that the rest of the loop reads. A descriptor that gets no records
                            // is skipped with nothing written.
                            ZPWordExcelSYJ.Excel_QUTC_MakePro(objectSpace, czPPUBQSGSBDS_JX, ExcelMakeModel);
                            if ((ZPWordExcelSYJ.curXPBaseCollection == null) || (ZPWordExcelSYJ.curXPBaseCollection.Count <= 0))
                                continue;
                            int bdsRow = czPPUBQSGSBDS_JX.Row;
                            int col = czPPUBQSGSBDS_JX.Col;
                            int qYYLRow = czPPUBQSGSBDS_JX.QYYLRow;
                            // A negative reserved row count falls back to 20 rows.
                            if (qYYLRow < 0)
                            {
                                qYYLRow = 20;
                            }
                            if (ZPWordExcelSYJ.curXPBaseCollection.Count <= 0)
                            {
                                continue;
                            }
                            ZPUtilsCore.DisplayMsg("正在填充内置Excel公式对应的数据：" + czPPUBQSGSBDS_JX.BDS);
                            int startFillRow = bdsRow + rowOffset;
                            int currow = startFillRow;
                            int recordCount = ZPWordExcelSYJ.curXPBaseCollection.Count;
                            // With more than one group, only records whose SeqId is below
                            // Group2QSSeqID count here. Records at or above that SeqId are written
                            // in the second block further down.
                            if (ZPWordExcelSYJ.GroupCount > 1)
                            {
                                recordCount = 0;
                                foreach (XPBaseObject groupObj in ZPWordExcelSYJ.curXPBaseCollection)
                                {
                                    if (Convert.ToInt16(groupObj.GetMemberValue("SeqId")) < ZPWordExcelSYJ.Group2QSSeqID)
                                    {
                                        recordCount++;
                                    }
                                }
                            }
                            // The cap applies only when MaxJLS is above 1. For example, MaxJLS 10
                            // with 25 records gives recordCount 10.
                            if ((czPPUBQSGSBDS_JX.MaxJLS > 1) && (recordCount > czPPUBQSGSBDS_JX.MaxJLS))
                            {
                                recordCount = czPPUBQSGSBDS_JX.MaxJLS;
                            }
                            // Inserts one row for each record beyond the reserved rows. With
                            // recordCount 25 and qYYLRow 20, n runs from bdsRow to bdsRow + 4,
                            // which is five inserts.
                            if (recordCount > qYYLRow)
                            {
                                for (int n = bdsRow; n < ((bdsRow + recordCount) - qYYLRow); n++)
                                {
                                    // The anchor cell sits two rows below the descriptor's shifted
                                    // row, at its zero-based column.
                                    IRange rng = usedRange[bdsRow + rowOffset + 2, czPPUBQSGSBDS_JX.Col - 1];
                                    if (!ZPExcelPand.ExcelInsertRowCol(null, rng, usedRange, 1, EnumRowColCZ.nul, bdsRow + rowOffset, false))
                                    {
                                        // A failed insert ends the whole method, not just this
                                        // descriptor. The finally block still stops the progress
                                        // message.
                                        return;
                                    }
                                }
                            }
                            // The map is built only while it is empty, which in practice means
                            // only for the first descriptor that reaches this point in the call.
                            if (ZPWordExcelSYJ.ColFieldDictionary.Count == 0)
                            {
                                SortingCollection collection = new SortingCollection {
                                    new SortProperty("ExcelCol", SortingDirection.Ascending)
                                };
                                // Sorting by ExcelCol puts the items in column order, which the
                                // plus-mode gap arithmetic below depends on.
                                czPPUBQSGSBDS_JX.ZPPUBQSGSMb.ZPPUBQSGSMbItems.Sorting = collection;
                                int lastExcelCol = -1;
                                foreach (ZPPUBQSGSMbItem item in czPPUBQSGSBDS_JX.ZPPUBQSGSMb.ZPPUBQSGSMbItems)
                                {
                                    // An item with no table item name still moves the column on by
                                    // one, which leaves an empty column in the output.
                                    if (string.IsNullOrEmpty(item.ZPPUBWNCXTableItemName))
                                    {
                                        col++;
                                        continue;
                                    }
                                    // In def mode the column is the item's ExcelCol itself. In
                                    // plus mode the first item is placed at its ExcelCol and each
                                    // later one moves by the ExcelCol gap from the column before
                                    // it. For example, ExcelCol 2 then 5 gives columns 2 and 5.
                                    // In any other mode the columns run on from the expression's
                                    // own column.
                                    if (czPPUBQSGSBDS_JX.ZPPUBQSGSMb.AudSJYColDY == EnumAudSJYColDY.def)
                                    {
                                        col = (int) item.ExcelCol;
                                    }
                                    else if (czPPUBQSGSBDS_JX.ZPPUBQSGSMb.AudSJYColDY == EnumAudSJYColDY.plus)
                                    {
                                        if (lastExcelCol == -1)
                                        {
                                            col = (int) item.ExcelCol;
                                        }
                                        else
                                        {
                                            // The minus 1 undoes the col++ at the end of the
                                            // previous pass. For example, after ExcelCol 2 col is
                                            // 3, so the next item with ExcelCol 5 gives 3 + 5 - 2
                                            // - 1 = 5.
                                            col = (col + ((int) item.ExcelCol)) - lastExcelCol - 1;
                                        }
                                        lastExcelCol = (int) item.ExcelCol;
                                    }
                                    // When two items fall on the same column, the first one keeps
                                    // it.
                                    if (!ZPWordExcelSYJ.ColFieldDictionary.ContainsKey(col))
                                    {
                                        string zPPUBWNCXTableItemNameForDis = string.Empty;
                                        if (string.IsNullOrEmpty(item.ZPPUBWNCXTableItemName))
                                        {
                                            ZPUtilsCore.ZPShowErrMessage("Guid错误！请重新选择“数据源返回栏目”：" + czPPUBQSGSBDS_JX.ZPPUBQSGSMb);
                                            return;
                                        }
                                        if (!string.IsNullOrEmpty(item.ZPPUBWNCXTableItemName))
                                        {
                                            // Turns the stored table item name into a member name
                                            // of objTypeInfo. This is the name that is later read
                                            // from each record.
                                            zPPUBWNCXTableItemNameForDis = ZPUtilsXPO.Get_ZPPUBWNCXTableItem_MemberName(objTypeInfo, item.ZPPUBWNCXTableItemName);
                                        }
                                        // With grouping, a second "Name" item beyond column 3
                                        // marks the column where the second group's block begins.
                                        if ((ZPWordExcelSYJ.GroupCount > 1) && ((((int) item.ExcelCol) > 3) && ((zPPUBWNCXTableItemNameForDis == "Name") && ZPWordExcelSYJ.ColFieldDictionary.ContainsValue(zPPUBWNCXTableItemNameForDis))))
                                        {
                                            ZPWordExcelSYJ.Group2QSCol = (int) item.ExcelCol;
                                        }
                                        if (!string.IsNullOrEmpty(zPPUBWNCXTableItemNameForDis))
                                        {
                                            ZPWordExcelSYJ.ColFieldDictionary.Add(col, zPPUBWNCXTableItemNameForDis);
                                        }
                                    }
                                    col++;
                                }
                            }
                            // With no mapped columns the descriptor is skipped. Because the map is
                            // still empty, the next descriptor tries to build it again.
                            if (ZPWordExcelSYJ.ColFieldDictionary.Count == 0)
                            {
                                ZPUtilsCore.ShowErrMsg("表达式:【" + czPPUBQSGSBDS_JX.BDS + "】未设置对应填充栏目定义");
                                continue;
                            }
                            if (ZPWordExcelSYJ.ColDisCaptionDictionary.Count > 0)
                            {
                                foreach (KeyValuePair<int, string> caption in ZPWordExcelSYJ.ColDisCaptionDictionary)
                                {
                                    // Captions go on the row just above the first data row. Their
                                    // keys are one-based columns, so 1 is subtracted.
                                    ZPUtilAllExcel.Set_Cell_Value(usedRange, currow - 1, caption.Key - 1, caption.Value);
                                }
                            }
                            int seq = 0;
                            // This loop writes the first block: every record when there are no
                            // groups, or otherwise only those with SeqId below Group2QSSeqID. A
                            // ZPLiteBase-derived record whose ZPPUBSYSFlag is 5 writes nothing and
                            // does not add to seq, but currow still moves, so it leaves a blank
                            // row.
                            foreach (XPBaseObject rowObj in ZPWordExcelSYJ.curXPBaseCollection)
                            {
                                if ((ZPWordExcelSYJ.GroupCount <= 1) || (Convert.ToInt16(rowObj.GetMemberValue("SeqId")) < ZPWordExcelSYJ.Group2QSSeqID))
                                {
                                    if (!rowObj.GetType().IsSubclassOf(typeof(ZPLiteBase)) || (((ZPLiteBase) rowObj).ZPPUBSYSFlag != 5))
                                    {
                                        foreach (KeyValuePair<int, string> colField in ZPWordExcelSYJ.ColFieldDictionary)
                                        {
                                            string fieldName = colField.Value;
                                            if (string.IsNullOrEmpty(fieldName))
                                            {
                                                continue;
                                            }
                                            col = colField.Key;
                                            // In grouped mode, columns from Group2QSCol onward are
                                            // left for the second block.
                                            if ((ZPWordExcelSYJ.GroupCount > 1) && (col >= ZPWordExcelSYJ.Group2QSCol))
                                            {
                                                continue;
                                            }
                                            // With the cont setting, a SeqId column shows a
                                            // running number counted from 1 over the written
                                            // records instead of the stored value.
                                            if (fieldName.Equals("SeqId") && (czPPUBQSGSBDS_JX.MBSeqID == EnumMBSeqID.cont))
                                            {
                                                objValue = seq + 1;
                                            }
                                            else
                                            {
                                                objValue = ZPUtilsObj.GetMemberDisValue(EnumDateGS.yyyymmdd, czPPUBQSGSBDS_JX.JEDW, true, rowObj, ZPWordExcelSYJ.collectclassInfo, fieldName);
                                            }
                                            // A write that throws is ignored. The cell keeps its
                                            // old content and the loop goes on.
                                            try
                                            {
                                                usedRange[currow, col - 1].Value = objValue;
                                            }
                                            catch
                                            {
                                            }
                                        }
                                        seq++;
                                        // The loop stops after recordCount records have been
                                        // written. It breaks before currow moves on.
                                        if (seq >= recordCount)
                                        {
                                            break;
                                        }
                                    }
                                    currow++;
                                }
                            }
                            // The second group is written side by side with the first. It restarts
                            // at startFillRow and uses only columns from Group2QSCol onward, and
                            // it has no recordCount cap.
                            if (ZPWordExcelSYJ.GroupCount > 1)
                            {
                                seq = 0;
                                currow = startFillRow;
                                foreach (XPBaseObject rowObj in ZPWordExcelSYJ.curXPBaseCollection)
                                {
                                    if (Convert.ToInt16(rowObj.GetMemberValue("SeqId")) < ZPWordExcelSYJ.Group2QSSeqID)
                                    {
                                        continue;
                                    }
                                    if (!rowObj.GetType().IsSubclassOf(typeof(ZPLiteBase)) || (((ZPLiteBase) rowObj).ZPPUBSYSFlag != 5))
                                    {
                                        foreach (KeyValuePair<int, string> colField in ZPWordExcelSYJ.ColFieldDictionary)
                                        {
                                            string fieldName = colField.Value;
                                            if (string.IsNullOrEmpty(fieldName))
                                            {
                                                continue;
                                            }
                                            col = colField.Key;
                                            if (col >= ZPWordExcelSYJ.Group2QSCol)
                                            {
                                                if (fieldName.Equals("SeqId") && (czPPUBQSGSBDS_JX.MBSeqID == EnumMBSeqID.cont))
                                                {
                                                    objValue = seq + 1;
                                                }
                                                else
                                                {
                                                    objValue = ZPUtilsObj.GetMemberDisValue(EnumDateGS.yyyymmdd, czPPUBQSGSBDS_JX.JEDW, true, rowObj, ZPWordExcelSYJ.collectclassInfo, fieldName);
                                                }
                                                try
                                                {
                                                    usedRange[currow, col - 1].Value = objValue;
                                                }
                                                catch
                                                {
                                                }
                                            }
                                        }
                                        seq++;
                                    }
                                    currow++;
                                }
                            }
                            // A chart is added only for model types inside this enum range, and
                            // only when TXFXSel is set.
                            if ((audQSMBLX >= EnumAudQSMBLX.Tree_QS_DLLTXFX) && ((audQSMBLX <= EnumAudQSMBLX.Tree_QS_TSZTXXJZFX) && czPPUBQSGSBDS_JX.ZPPUBQSGSMb.TXFXSel))
                            {
                                // The chart starts on the caption row above the data. Its first
                                // column combines the one-based Col with TXFXQSCol: Col 3 and
                                // TXFXQSCol 2 give index 3.
                                int chartFirstRow = (bdsRow + rowOffset) - 1;
                                int chartFirstCol = (czPPUBQSGSBDS_JX.Col + czPPUBQSGSBDS_JX.ZPPUBQSGSMb.TXFXQSCol) - 2;
                                int lastrow = chartFirstRow + recordCount;
                                int chartLastCol = chartFirstCol;
                                // Types up to Tree_QS_MXZTXFX get a fixed width of 12 columns. The
                                // other types in the range span TXFXColCount columns.
                                if (audQSMBLX <= EnumAudQSMBLX.Tree_QS_MXZTXFX)
                                {
                                    chartLastCol += 11;
                                }
                                else if (audQSMBLX == EnumAudQSMBLX.Tree_QS_TXXJZFX)
                                {
                                    chartLastCol += czPPUBQSGSBDS_JX.ZPPUBQSGSMb.TXFXColCount - 1;
                                }
                                else if (audQSMBLX <= EnumAudQSMBLX.Tree_QS_TSZTXXJZFX)
                                {
                                    chartLastCol += czPPUBQSGSBDS_JX.ZPPUBQSGSMb.TXFXColCount - 1;
                                }
                                ZPUtilAllExcel.Insert_Chart(workbook, worksheet, czPPUBQSGSBDS_JX.ZPPUBQSGSMb.TXFXChartType, czPPUBQSGSBDS_JX.Col - 1, chartFirstRow, chartFirstCol, lastrow, chartLastCol);
                            }
                            if (recordCount > qYYLRow)
                            {
                                // With 25 records against 20 reserved rows, rowOffset grows by 5.
                                // The stored expression then gets 20 + 25 - 20 = 25 at position
                                // WZ, taking the stored QYYLRow as 20.
                                rowOffset = (rowOffset + recordCount) - qYYLRow;
                                string sNewBDS = ZPUtils.ZPString_WZ_Replace(czPPUBQSGSBDS_JX.BDS, ",", czPPUBQSGSBDS_JX.WZ, ((czPPUBQSGSBDS_JX.QYYLRow + recordCount) - qYYLRow).ToString());
                                IRange startCell = usedRange[startFillRow, czPPUBQSGSBDS_JX.Col - 1];
                                IComment comment = startCell.Comment;
                                if (comment != null)
                                {
                                    // When the comment already holds the new expression, it is
                                    // left alone.
                                    if (comment.ToString() == sNewBDS)
                                    {
                                        continue;
                                    }
                                    startCell.ClearComments();
                                }
                                if (startCell.Comment == null)
                                {
                                    // The rewritten comment is placed on the first filled cell, so
                                    // the stored expression carries the grown row count. Bold is
                                    // turned off on the new comment's text.
                                    comment = startCell.AddComment(sNewBDS);
                                    comment.Shape.TextFrame.Characters.Font.Bold = false;
                                }
                            }
                        }
                    }
                }
            }
            finally
            {
                // Runs on every exit from the sheet loop, including the early returns inside it,
                // so the progress message never stays on screen.
                ZPUtilsCore.StopDisplayMsg();
            }
        }
    }
}
