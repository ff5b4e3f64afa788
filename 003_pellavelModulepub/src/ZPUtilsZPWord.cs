/*
 * Reads and edits a DevExpress rich-edit document, mostly its tables. Fields are matched to a
 * table or selection by whether their code range lies inside that range, and the first match is
 * used to find a table's data start row and column count. Word_Tables_Sum relies on that start row
 * to fill each row labelled 合计 with running subtotals, writing the results through Cell_Set_Value.
 */
using System;
using System.Collections.Generic;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.API.Native;

namespace pellavel.Module.pub
{
    public class ZPUtilsZPWord
    {
        public static String Get_ZPWord_MergeFieldBDS(Document document, Field field)
        {
            // The code range holds the field instruction text, not its displayed result.
            string WordCode = document.GetText(field.CodeRange);
            string BDS = string.Empty;
            // Only codes starting with a space then MERGEFIELD are parsed; any other field gives
            // an empty string.
            if (WordCode.StartsWith(@" MERGEFIELD"))
            {
                // Takes the text ZPUtilsCore.ZPGetMSStrFromTO returns between a backslash and the
                // backslash-asterisk switch marker.
                BDS = ZPUtilsCore.ZPGetMSStrFromTO(WordCode, "\\", "\\*");
            }
            return BDS;
        }
        public static List<Field> Get_Table_Fields(Document document, Table myWordTable)
        {
            List<Field> lsField = new List<Field>();
            foreach (Field field in document.Fields)
            {
                // A field counts only when its whole code range falls within the table's range.
                if (field.CodeRange.Start >= myWordTable.Range.Start &
                    field.CodeRange.End <= myWordTable.Range.End)
                {
                    lsField.Add(field);
                }
            }
            return lsField;
            
        }
        /// <summary>
        /// 包含文本编辑框和数据绑定类型
        /// </summary>
        public static Field Get_Table_Field(Document document, Table myWordTable)
        {
            // Returns the first contained field in document.Fields order, or null when the table
            // holds none.
            foreach (Field field in document.Fields)
            {
                if (field.CodeRange.Start >= myWordTable.Range.Start &
                    field.CodeRange.End <= myWordTable.Range.End)
                {
                    return field;
                }
            }
            return null;
  
        }
        public static Field Get_Select_Field(Document document, DocumentRange impSelection)
        {
            foreach (Field field in document.Fields)
            {
                // Same containment test as the table lookup, but against an arbitrary range such
                // as the current selection.
                if (field.CodeRange.Start >= impSelection.Start &
                    field.CodeRange.End <= impSelection.End)
                {
                    return field;
                }
            }
            return null;

        }
        public static string Get_Select_BDS(Document document, DocumentRange impSelection)
        {
            Field field = Get_Select_Field(document, impSelection);
            if (field == null)
            {
                return String.Empty;
            }
            // Unlike Get_ZPWord_MergeFieldBDS, the code text is parsed without checking that it is
            // a MERGEFIELD.
            string FS = document.GetText(field.CodeRange);
            string BDS = ZPUtilsCore.ZPGetMSStrFromTO(FS, "\\", "\\*");
            return BDS;
        }
        public static void Cell_Set_Value(Document document, TableCell curCell,String CellValue,Field myMergeField)
        {
            DocumentRange newDotRange;
            if (myMergeField!=null)
            {
                  // With a field, the new text goes in front of the field's result and the old
                  // result range is then deleted.
                  newDotRange = myMergeField.ResultRange;
                  document.InsertText(newDotRange.Start, CellValue);
                  document.Delete(newDotRange);
            } 
            else
            {
                  // The start position is saved before deleting the cell contents so the value is
                  // inserted where the cell began.
                  DocumentPosition curCel_POS = curCell.Range.Start;
                  document.Delete(curCell.Range);
                  document.InsertText(curCel_POS, CellValue);
  
              } 
        }
        public static int Get_Table_ColumnCount(Document document, Table myWordTable, ref int qsRow)
        {
            Field F0Mergerfield = Get_Table_Field(document, myWordTable);
            int rowIndex = 0;
            if (F0Mergerfield != null)
            {
                // The row of the cell holding the first field in the table is taken as the first
                // data row.
                rowIndex = document.Tables.GetTableCell(F0Mergerfield.Range.Start).Row.Index;

                qsRow = rowIndex;        //数据起始行
            }
            // Without a field, row 0 sets the column count and qsRow keeps the caller's value.
            return myWordTable.Rows[rowIndex].Cells.Count;
        }
        public static void Word_Tables_Sum(Document document, Table myWordTable)
        {
            // Defaults to 1 so that row 0 is treated as a header when the table has no field.
            int qsRow = 1;
            int columnCount = Get_Table_ColumnCount(document,myWordTable,ref qsRow);
            int RowCount  = ( myWordTable.Rows).Count;
            List<int> lrow = new List<int>();
            for (int iRow = qsRow; iRow < RowCount; iRow++)
            {
                TableCell curCell = myWordTable[iRow, 0];
                string Value = document.GetText(curCell.Range);
                if (!String.IsNullOrEmpty(Value))
                {
                    Value = Value.Replace(" ", "");
                    // Cell text ends with the "\r\a" marker, which must be removed before the
                    // label test.
                    Value = Value.Replace("\r\a", "").Trim();
                    // A first-column label such as 合计 or 合计行 marks a total row; longer texts
                    // starting with it are ignored.
                    if (!String.IsNullOrEmpty(Value) & Value.StartsWith("合计")
                        & Value.Length < 5
                        )
                    {
                        // Rows are collected in ascending order, which the block logic below
                        // depends on.
                        lrow.Add(iRow);
                    }
                }
            }
            foreach (var iRow in lrow)
            {
                // Column 0 holds the label, so summing starts at column 1.
                for (int iCol = 1; iCol < columnCount; iCol++)
                {
                    decimal iTotal = 0;
                    TableCell curCell = null;
                    try
                    {
                        // A missing cell, for example in a shorter or merged row, makes the
                        // indexer throw; the cell is then left null and skipped.
                        curCell = myWordTable[iRow , iCol];
                    } catch { }
                    if (curCell != null)
                    {
                        String Value = document.GetText(curCell.Range);
                        if (!String.IsNullOrEmpty(Value))
                        {
                            Value = ZPUtilsCore.ZPZFReturn_ZH( Value);
                            // A total cell reading "-" after ZPZFReturn_ZH is left untouched.
                            if (Value=="-")
                            {
                                continue;
                            }
                        }
                        for (int iR = qsRow; iR <iRow ; iR++ )
                        {
                            TableCell sumCell = null;
                            try
                            {
                                sumCell = myWordTable[iR, iCol ];
                            } catch { }
                            if (sumCell != null)
                            {
                                Value = document.GetText(sumCell.Range);
                                if (!String.IsNullOrEmpty(Value))
                                {
                                    Value = ZPUtilsCore.ZPZFReturn_ZH(Value);
                                    decimal iValue = 0;
                                    try
                                    {
                                        // Text that cannot be converted adds 0 to the total.
                                        iValue = Convert.ToDecimal(Value);
                                    }
                                    catch { }
                                    iTotal += iValue;
                                }
                            }
                        }
                        // The N format uses group separators and two decimals in the current
                        // culture, e.g. 1234.5 becomes 1,234.50.
                        String sTotal = string.Format("{0:N}",iTotal);
                        sTotal = ZPUtilsObj.GetZeroToNull(sTotal);
                        Cell_Set_Value(document, curCell, sTotal, null);
                    }
                }
                // Each total covers only the rows after the previous one: with qsRow 1 and totals
                // at rows 4 and 8, row 4 sums rows 1–3 and row 8 sums rows 5–7.
                qsRow = (iRow + 1);
            }
        }
    }
}
