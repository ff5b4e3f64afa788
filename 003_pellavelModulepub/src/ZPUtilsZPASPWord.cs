/*
 * Fills a Word template, stored as bytes in a template object, with values read from one
 * persistent object using Aspose.Words, then saves the result as a .doc file. Merge fields without
 * a caret are evaluated once against the object. Fields written as "member^formula" are grouped by
 * collection member, and their table row is repeated so that each collection item fills its own
 * row. Unless saveBZ is true, the saved file is then passed to a remote client call or opened
 * locally. The other helpers find merge fields by table, write text into cells while keeping their
 * formatting, and fill "合计" rows with column sums.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Reflection;
using System.IO;
using System.Collections.Specialized;
using DevExpress.Xpo;
using DevExpress.ExpressApp;
using DevExpress.ExpressApp.DC;
using DevExpress.Xpo.DB;
using DevExpress.ExpressApp.Xpo;
using DevExpress.Persistent.Base;
using DevExpress.Data.Filtering;
using Aspose.Words;
using Aspose.Words.Tables;
using Aspose.Words.Fields;


namespace pellavel.Module.pub
{
    public class ZPUtilsZPASPWord
    {
        /// <summary>
        /// Returns the saved file path, or an empty string when a caret field's collection has no
        /// enclosing table; in that case nothing is saved.
        /// </summary>
        public static string TaoDaMake_Word(ZPPUBExcelTaoDaMB impZPPUBExcelTaoDaMB, XPBaseObject impXPBaseObject, ITypeInfo classInfo, bool saveBZ)
        {
            string fldName = string.Empty;
            string formule = string.Empty;
            // The template bytes are only read through a memory stream, and every later change is
            // made to this in-memory document.
            Document mySouWordDoc = new Document(new MemoryStream(impZPPUBExcelTaoDaMB.File.Content));
            DocumentBuilder builder = new DocumentBuilder(mySouWordDoc);

            // Merge field starts are gathered from the whole document, including table cells,
            // before any field result is changed.
            List<Field> mySourceWordFieldCollection = new List<Field>();
            foreach (FieldStart fieldStart in mySouWordDoc.GetChildNodes(NodeType.FieldStart, true))
            {
                if (fieldStart.FieldType == FieldType.FieldMergeField)
                {
                    mySourceWordFieldCollection.Add(fieldStart.GetField());
                }
            }

            //获取数组公式
            NameValueCollection nameValueCollection = new NameValueCollection();
            // Keyed by collection member name with ordinal comparison; only the first field met
            // for each name is kept, and that field's row becomes the template row that is copied
            // for the collection items.
            Dictionary<string, Field> dicGongshiField = new Dictionary<string, Field>(StringComparer.Ordinal);
            foreach (Field myWordFld in mySourceWordFieldCollection)
            {
                try
                {
                    string fldCode = myWordFld.GetFieldCode();
                    // The match includes the leading space, so a field code written without it is
                    // skipped.
                    if (!fldCode.StartsWith(" MERGEFIELD"))
                    {
                        continue;
                    }

                    // The expression is the text between the backslash marker and the "\*" switch;
                    // when it is empty the field keeps its current result.
                    formule = ZPUtilsCore.ZPGetMSStrFromTO(fldCode, "\\", "\\*");
                    if (string.IsNullOrEmpty(formule)) continue;

                    ZPUtils.CellBds_Pro(ref formule);

                    // For example, "Lines^Qty" in the third cell of a row gives fldName "Lines",
                    // formula "Qty", GCIndex 2, and a stored value of "2:Qty".
                    if (formule.Contains("^") == true)
                    {
                        string fmule = formule;
                        fldName = formule.Substring(0, formule.IndexOf("^"));
                        formule = formule.Substring(formule.IndexOf("^") + 1);
                        FieldStart myStart = myWordFld.Start;
                        // Caret fields must sit in a table cell; otherwise myCell is null and the
                        // resulting exception is swallowed by the catch below, so the field is
                        // skipped.
                        Aspose.Words.Tables.Cell myCell = (Aspose.Words.Tables.Cell)myStart.GetAncestor(NodeType.Cell);
                        int GCIndex = myCell.ParentRow.Cells.IndexOf(myCell);

                        if (dicGongshiField.ContainsKey(fldName) == false)
                        {
                            dicGongshiField.Add(fldName, myWordFld);
                        }

                        // The key is the whole expression and the value is "column:formula"; the
                        // second phase splits these again.
                        nameValueCollection.Add(fmule, GCIndex + ":" + formule);
                        continue;
                    }

                    // The bracketed expression is evaluated against the main object, and the text
                    // is set as the field result, so the merge field itself stays in the document.
                    formule = "[" + formule + "]";
                    string fldTmp = ZPUtilAllExcel.Get_TaoDa_Value(EnumExcelMakeModel.TheExData, classInfo, impXPBaseObject, formule);
                    myWordFld.Result = fldTmp;
                }
                catch
                {

                }
            }

            // Each key is one collection member name; every pass of this loop expands one table.
            int columnIndex = 1;
            foreach (KeyValuePair<string, Field> kv in dicGongshiField)
            {
                fldName = kv.Key;
                Field myGongshiWordFld = kv.Value;

                FieldStart myStart = myGongshiWordFld.Start;

                // Maps each column index to its item formula; when two fields share a column, the
                // first one wins.
                Dictionary<int, string> dicFld = new Dictionary<int, string>();
                for (int i = 0; i < nameValueCollection.Count; i++)
                {
                    string mKey = nameValueCollection.GetKey(i);
                    // The text before the caret is compared with the current collection name, so
                    // only that collection's columns are collected.
                    mKey = mKey.Substring(0, mKey.IndexOf("^"));

                    if (fldName == mKey)
                    {
                        string myValue = nameValueCollection.Get(i);
                        // The column index is the number before the colon, and the item formula is
                        // everything after it.
                        columnIndex = Convert.ToInt16(myValue.Substring(0, myValue.IndexOf(":")));
                        myValue = myValue.Substring(myValue.IndexOf(":") + 1);

                        if (dicFld.ContainsKey(columnIndex) == false)
                        {
                            dicFld.Add(columnIndex, myValue);
                        }
                    }
                }

                // The table enclosing the first field of the group; it is both the table that
                // grows and the table that is written into.
                Table myWordTable = (Table)myStart.GetAncestor(NodeType.Table);//取当前表格
                if (myWordTable == null)
                {
                    ZPUtilsCore.ZPShowErrMessage("公式:" + formule + "没有设置对应的表格");
                    return string.Empty;
                }
                // Only members that are aggregated collections are expanded; any other name leaves
                // the table unchanged.
                IMemberInfo mbInfo = classInfo.FindMember(fldName);//获取实例属性 


                if (mbInfo != null)
                {
                    if (mbInfo.IsAggregated == true)
                    {
                        ITypeInfo clInfo = mbInfo.ListElementTypeInfo;
                        XPBaseCollection sourceCollection = (XPBaseCollection)impXPBaseObject.GetMemberValue(fldName);
                        // AfterRow holds the first field of the group and receives the first
                        // collection item.
                        Row AfterRow = myStart.GetAncestor(NodeType.Row) as Row;//该行为新行之后的那一个行

                        Row AfterNextRow = AfterRow.NextSibling as Row;

                        int sourceCount = sourceCollection.Count;
                        if (sourceCount > 0)
                        {
                            // sourceCount minus one copies are added because the field row already
                            // serves the first item. For example, 3 items give 2 copies. Each copy
                            // is inserted directly after AfterRow, so the copies stack below it.
                            // An empty collection adds no rows and writes nothing.
                            for (int i = 0; i < (sourceCount - 1); i++)
                            {
                                // When the field row is the last row of the table, a copy of the
                                // field row is appended, so every item has cells to write into.
                                if (AfterNextRow == null)
                                {
                                    Row newRow = (Row)AfterRow.Clone(true);
                                    myWordTable.Rows.Add(newRow);
                                }
                                else
                                {
                                    Row kprow = (Row)AfterNextRow.Clone(true);
                                    AfterRow.ParentNode.InsertAfter(kprow, AfterRow);
                                }
                            }
                        }

                        // Item k, counted from 0, is written into table row rowIndex + k.
                        int rowIndex = myWordTable.Rows.IndexOf(AfterRow);
                        int beiginRowindex = rowIndex;
                        foreach (DevExpress.Xpo.XPBaseObject itemSrouceDetailForm in sourceCollection)
                        {
                            foreach (KeyValuePair<int, string> kvFld in dicFld)
                            {
                                columnIndex = kvFld.Key;
                                formule = kvFld.Value;

                                Aspose.Words.Tables.Cell myDocCell = null;
                                try
                                {
                                    // A row with fewer cells than the column index throws here,
                                    // and that column is skipped for this item.
                                    myDocCell = myWordTable.Rows[beiginRowindex].Cells[columnIndex];
                                }
                                catch
                                {
                                    continue;
                                }
                                if (myDocCell != null)
                                {
                                    formule = "[" + formule + "]";
                                    // Item formulas are evaluated against the collection's element
                                    // type and the current item, not against the main object.
                                    string fldTmp = ZPUtilAllExcel.Get_TaoDa_Value(EnumExcelMakeModel.TheExData, clInfo, itemSrouceDetailForm, formule);
                                    // Only column 0 of the first item row keeps its merge field,
                                    // by having its result set; every other cell has its content
                                    // replaced with plain text.
                                    if (columnIndex == 0 && beiginRowindex == rowIndex)
                                    {
                                        myGongshiWordFld.Result = fldTmp;
                                    }
                                    else
                                    {
                                        InsertTextIntoCell(myDocCell, fldTmp, true, false);
                                    }
                                }
                            }

                            beiginRowindex++;
                        }
                    }
                }
            }

            // The default name is the object's text plus "_套打.doc", with the creating company's
            // name as a prefix when the class has a non-null CreateCompany.
            string savefilena = impXPBaseObject.ToString() + "_套打.doc";

            if (classInfo.FindMember("CreateCompany") != null)
            {
                ZPPUBCompany myCompany = (ZPPUBCompany)impXPBaseObject.GetMemberValue("CreateCompany");
                if (myCompany != null)
                {
                    savefilena = myCompany.Name + "_" + savefilena;
                }
            }

            // The name is passed, together with the class full name, through GetbackFileName, and
            // the value it returns is the path that is saved and returned.
            savefilena = ZPUtilsFile.GetbackFileName(classInfo.FullName, savefilena, false);
            mySouWordDoc.Save(savefilena, Aspose.Words.SaveFormat.Doc);

            // When saveBZ is true the file is only saved. Otherwise EnumXAF and the sign-class
            // flag choose between a remote save call, a remote download by file name, or opening
            // the file locally.
            if (saveBZ == false)
            {
                if (ZpmainRemoteClient.XAFVer == EnumXAF.XAFYing)
                {
                    if (ZpmainRemoteClient.sys_ZPPUBSignClass.ISTaoDaED == EnumXAFYesNo.No)
                    {
                        ZPUtilsFun.ZP_GetObject(EnumDll.ZPPUBFWZYClient, "TYDGBB_Save", impZPPUBExcelTaoDaMB, impXPBaseObject, classInfo, savefilena);
                    }
                    else
                    {
                        ZPUtilsFun.ZP_GetObject(EnumDll.WinclientkhFile, "DownloadFile", Path.GetFileName(savefilena));
                    }

                }
                else
                {
                    ZPUtilsFile.OpenFile_Pro(savefilena);
                }

            }

            return savefilena;
        }

        #region ASpose

        /// <summary>
        /// Returns the expression between the backslash marker and the "\*" switch of a MERGEFIELD
        /// code, or an empty string for any other field code.
        /// </summary>
        public static string Get_ZPWord_MergeFieldBDS(Document document, Field field)
        {
            string masvalue = string.Empty;

            string fldCode = field.GetFieldCode();
            if (fldCode.StartsWith(" MERGEFIELD"))
            {
                //取得字段名
                masvalue = ZPUtilsCore.ZPGetMSStrFromTO(fldCode, "\\", "\\*");
            }

            return masvalue;
        }

        /// <summary>
        /// 获取某个表格的域
        /// </summary>
        /// <param name="document">doc 文档</param>
        /// <param name="myWordTable">doc 文档中的表格</param>
        /// <returns></returns>
        public static List<Field> Get_Table_Fields(Document document, Table myWordTable)
        {
            List<Field> listFld = new List<Field>();
            foreach (FieldStart fieldStart in document.GetChildNodes(NodeType.FieldStart, true))
            {
                if (fieldStart.FieldType == FieldType.FieldMergeField)
                {
                    Table curTable = (Table)fieldStart.GetAncestor(NodeType.Table);//取当前表格
                    if (curTable == myWordTable)
                    {
                        listFld.Add(fieldStart.GetField());
                    }
                }
            }

            return listFld;
        }

        /// <summary>
        /// 获取某个表格的域
        /// </summary>
        /// <param name="document">doc 文档</param>
        /// <param name="myWordTable">doc 文档中的表格</param>
        /// <returns></returns>
        public static Field Get_Table_Field(Document document, Table myWordTable)
        {
            foreach (FieldStart fieldStart in document.GetChildNodes(NodeType.FieldStart, true))
            {
                if (fieldStart.FieldType == FieldType.FieldMergeField)
                {
                    Table curTable = (Table)fieldStart.GetAncestor(NodeType.Table);//取当前表格
                    if (curTable == myWordTable)
                    {
                        return fieldStart.GetField();
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// When a field is given, its result is replaced so that the field stays in place;
        /// otherwise the whole cell content is replaced with the text.
        /// </summary>
        public static void Cell_Set_Value(DocumentBuilder builder, Aspose.Words.Tables.Cell curCell, string CellValue, Field myMergeField = null)
        {
            if (myMergeField != null)//判断是否已经绑定了域
            {
                myMergeField.Result = CellValue;
            }
            else
            {
                InsertTextIntoCell(curCell, CellValue, true, false);
            }

        }

        /// <summary>
        /// Aspose.Words 在单元格中插入文本
        /// </summary>
        /// <param name="cell"></param>
        /// <param name="text"></param>
        /// <param name="removeOldContent"></param>
        /// <param name="isNewLine"></param>
        public static void InsertTextIntoCell(Aspose.Words.Tables.Cell cell, string text, bool removeOldContent, bool isNewLine)
        {
            if (cell.Paragraphs.Count == 0)
            {
                isNewLine = true;
                removeOldContent = false;
            }

            //在Word 2003 以后版本可以在Cell中换行，两行数据写入时中间插入一行NewLine
            if (removeOldContent)
            {
                // isNewLine is cleared so that the cell does not gain a second empty paragraph
                // after the rebuild.
                isNewLine = false;
                Paragraph emptyPara = GetEmptyParagraph(cell);
                cell.RemoveAllChildren();
                cell.AppendChild(emptyPara);
            }
            if (isNewLine)
            {
                cell.AppendChild(GetEmptyParagraph(cell));
            }
            // In both rebuild paths the last paragraph comes from GetEmptyParagraph, which holds
            // exactly one run, so the text lands in that run.
            cell.LastParagraph.Runs[cell.LastParagraph.Runs.Count - 1].Text = cell.LastParagraph.Runs[cell.LastParagraph.Runs.Count - 1].Text + text;
        }

        /// <summary>
        /// Builds a detached paragraph owned by the cell's document. It shallow-clones the last
        /// paragraph to keep paragraph formatting, then adds a copy of the first run with empty
        /// text to keep character formatting, or a plain run when there is no run to copy.
        /// </summary>
        public static Paragraph GetEmptyParagraph(Aspose.Words.Tables.Cell cell)
        {
            Paragraph emptyPara = null;
            if (cell.Paragraphs.Count > 0)
            {
                emptyPara = (Paragraph)cell.LastParagraph.Clone(false);
                if (cell.LastParagraph.Runs.Count > 0)
                {
                    Run lastRun = (Run)cell.LastParagraph.Runs[0].Clone(true);
                    lastRun.Text = string.Empty;
                    emptyPara.AppendChild(lastRun);
                }
                else
                {
                    Run newRun = new Run(cell.Document);
                    emptyPara.AppendChild(newRun);
                }
            }
            else
            {
                emptyPara = new Paragraph(cell.Document);
                Run newRun = new Run(cell.Document);
                emptyPara.AppendChild(newRun);
            }
            return emptyPara;
        }

        /// <summary>
        /// 获取某个表格的列数
        /// </summary>
        /// <param name="document"></param>
        /// <param name="myWordTable"></param>
        /// <returns></returns>
        public static int Get_Table_ColumnCount(Document document, Table myWordTable, ref int qsRow)
        {
            Field fld = Get_Table_Field(document, myWordTable);

            int mint = 0;
            if (fld != null)
            {
                Row curRow = (Row)fld.Start.GetAncestor(NodeType.Row);//取当前行
                mint = myWordTable.Rows.IndexOf(curRow);
                qsRow = mint;
                return curRow.Cells.Count;
            }

            return myWordTable.Rows[mint].Cells.Count;
        }

        /// <summary>
        /// word 表格合计
        /// </summary>
        /// <param name="document"></param>
        /// <param name="builder"></param>
        /// <param name="myWordTable"></param>
        public static void Word_Tables_Sum(Document document, DocumentBuilder builder, Table myWordTable)
        {
            int rowCount = myWordTable.Rows.Count;

            Field fld = Get_Table_Field(document, myWordTable);

            // Row 1 is the starting row only when the table has no merge field; otherwise
            // Get_Table_ColumnCount replaces it with the field's row.
            int beginRow = 1;//从那行开始计算
            int colCount = Get_Table_ColumnCount(document, myWordTable, ref beginRow);

            //确定基础行
            int baseRow = myWordTable.Rows.Count;
            List<int> lstRows = new List<int>();
            // A total row is one whose first cell, after removing spaces and the "\r\a" cell-end
            // characters, starts with "合计" and is shorter than 5 characters.
            for (int i = beginRow; i < baseRow; i++)
            {
                Aspose.Words.Tables.Cell curCell = myWordTable.Rows[i].Cells[0];
                if (curCell != null)
                {
                    string HDvalue = curCell.GetText();
                    if (string.IsNullOrEmpty(HDvalue) == false)
                    {
                        HDvalue = HDvalue.Replace(" ", "");
                        HDvalue = HDvalue.Replace("\r\a", "").Trim();
                        if (string.IsNullOrEmpty(HDvalue) == false)
                        {
                            if (HDvalue.StartsWith("合计") && HDvalue.Length < 5)
                            {
                                lstRows.Add(i);
                            }
                        }
                    }
                }
            }

            foreach (int hdrow in lstRows)
            {
                // Column 0 holds the label, so sums start at column 1 and use the column count of
                // the starting row.
                for (int j = 1; j < colCount; j++)
                {
                    decimal decValue = decimal.Zero;

                    Aspose.Words.Tables.Cell curCell = myWordTable.Rows[hdrow].Cells[j];
                    if (curCell != null)
                    {
                        string hdvaluetmp = curCell.GetText();
                        if (string.IsNullOrEmpty(hdvaluetmp) == false)
                        {
                            hdvaluetmp = ZPUtilsCore.ZPZFReturn_ZH(hdvaluetmp);

                            // A total cell whose converted text is "-" is left as it is.
                            if (hdvaluetmp == "-")
                            {
                                continue;
                            }
                        }

                        bool bbl = false;
                        string orvalue = string.Empty;
                        // Each total covers only the rows between the starting row and itself.
                        // Cells that fail to convert add zero, and a missing cell is skipped.
                        for (int q = beginRow; q < hdrow; q++)
                        {
                            Aspose.Words.Tables.Cell curRnCell = null;
                            try
                            {
                                curRnCell = myWordTable.Rows[q].Cells[j];
                            }
                            catch
                            { continue; }
                            if (curRnCell != null)
                            {
                                hdvaluetmp = curRnCell.GetText();
                                if (string.IsNullOrEmpty(hdvaluetmp) == false)
                                {
                                    orvalue = hdvaluetmp;
                                    hdvaluetmp = ZPUtilsCore.ZPZFReturn_ZH(hdvaluetmp);

                                    decimal mtmp = decimal.Zero;
                                    try
                                    {
                                        mtmp = Convert.ToDecimal(hdvaluetmp);

                                        // The percent flag is set only when the cell's raw text
                                        // contains "%" and its converted text parsed as a number.
                                        if (orvalue.Contains("%") == true)
                                        {
                                            bbl = true;
                                        }
                                    }
                                    catch
                                    { }

                                    decValue += mtmp;
                                }
                            }
                        }

                        // The sum is formatted with the current culture's number format and two
                        // decimals; with a "." decimal separator, 1234.5 becomes "1,234.50".
                        hdvaluetmp = string.Format("{0:N}", decValue);
                        hdvaluetmp = ZPUtilsObj.GetZeroToNull(hdvaluetmp);
                        if (bbl == true)
                        {
                            hdvaluetmp = hdvaluetmp + "%";
                        }

                        Cell_Set_Value(builder, curCell, hdvaluetmp, null);
                    }
                }

                // Moving the start past this total makes each later total a subtotal. For example,
                // with totals in rows 4 and 7 and a start of 1, row 4 sums rows 1 to 3 and row 7
                // sums rows 5 and 6.
                beginRow = hdrow + 1;
            }
        }

        #endregion

    }
}
