/*
 * Fills and prunes Word working-paper documents stored as byte content on ZPPUBDocFileData
 * records, using Aspose.Words to walk MERGEFIELD fields whose code carries an "@" formula.
 * ZPPUBAUDFZ_DelTable_Pro builds the note-template working paper through a call into another
 * module, then removes the tables or paragraphs whose note number has no matching record in the
 * current list view, saves the document back and opens it. ZPWord_HTSC loads a stored document,
 * passes it to ZPPUBAUDGZDG_MakePro to compute field values and expand dynamic table rows, and
 * writes the result back to the record. ZPPUBAUDGZDG_MakePro depends on static state in
 * ZPWordExcelSYJ (column maps, current collection, class info): it clears that state at entry, and
 * helper calls fill it before rows are written. ZPWord_Bds_Cal evaluates one formula to text.
 */
using System;
using pellavel.Module.audDB;
using pellavel.Module.Public;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using DevExpress.ExpressApp;
using DevExpress.ExpressApp.Editors;
using DevExpress.ExpressApp.Actions;
using DevExpress.Xpo;
using DevExpress.Xpo.DB;
using DevExpress.Xpo.Metadata;
using DevExpress.Xpo.Metadata.Helpers;
using DevExpress.Xpo.DB.Exceptions;
using DevExpress.ExpressApp.DC;
using DevExpress.ExpressApp.Model;
using DevExpress.ExpressApp.Utils;
using pellavel.Module;
using pellavel.Module.pub;
using Aspose.Words;
using Aspose.Words.Drawing;
using Aspose.Words.Replacing;
using Aspose.Words.Reporting;
using Aspose.Words.DigitalSignatures;
using Aspose.Words.Fields;

using DevExpress.Xpo.DB.Helpers;
using DevExpress.Data.Filtering;
using DevExpress.Xpo.Helpers;
using System.Linq;
using Aspose.Words.Tables;

namespace pellavel.Module.pub
{
    /// <summary>
    /// Holds only static methods and no instance state, but the methods read and write the static
    /// members of ZPWordExcelSYJ, so one call can affect the next.
    /// </summary>
    public class ZPASPWordDGFun
    {
        public static void ZPPUBAUDFZ_DelTable_Pro(DevExpress.ExpressApp.ListView view)
        {
            // A separate object space is used so that the template change and the rewritten file
            // content are committed here, first at the commit before generation and then after the
            // document is rewritten.
            IObjectSpace tmpObjectSpace = ZpmainRemoteClient.ZPApplication.CreateObjectSpace();
            // Passing null to Get_ZPAUDAccountBook yields the account book whose template group
            // supplies the note-format template item id.
            ZPPUBMBGroup curZPPUBMBGroup = AuditUtils.Get_ZPPUBMBGroup(AuditUtils.Get_ZPAUDAccountBook(null));

            bool blnCheck = true;
            // An empty Guid means no note-format template has been chosen in the group, so nothing
            // can be generated.
            if (curZPPUBMBGroup.ZPPUBGZDGTPLItemFZ == Guid.Empty)
            {
                blnCheck = false;
            }
            else 
            {
                ZPPUBGZDGTPLItem _r1 = tmpObjectSpace.GetObjectByKey<ZPPUBGZDGTPLItem>(curZPPUBMBGroup.ZPPUBGZDGTPLItemFZ);
                if (_r1 == null)
                {
                    blnCheck = false;
                }
                else
                {
                    // The item's template kind is set before the first commit, so the change is
                    // stored before MakeGZDGOid is called.
                    _r1.ExlTemplate = EnumExlTemplate.Model\u9644\u6CE8\u683C\u5F0F\u6A21\u7248;
                }
            }
            if (!blnCheck)
            {
                // Asks the user to run the template combination step and pick the note-format
                // template first.
                ZPUtilsCore.ZPShowErrMessage("请先执行【工作模版组合】，选择“附注格式模版”");
                return;
            }
            tmpObjectSpace.CommitChanges();

            // Both values are passed by ref; x_ReturnObj is expected to come back as the working
            // paper and x_ErrMsg is later read as a bool flag, not as a message.
            object x_ReturnObj = false;
            object x_ErrMsg = null;

            ZPUtilsFun.ZP_GetObjectM(EnumDll.pellavel_Module_audoff, "MakeGZDGOid", curZPPUBMBGroup.ZPPUBGZDGTPLItemFZ.ToString(), EnumAudDGJZRQ.z\u73B0\u4F59, GVar.SVar.ZPAUDAccountEndYear, GVar.SVar.ZPAUDAccountEndMonth,
                EnumXAFWin.bak, false, true, ref x_ReturnObj, ref x_ErrMsg);
            // A null or differently typed result means no working paper could be produced, and the
            // method stops before touching any document.
            ZPPUBAUDGZDG curZPPUBAUDDG = x_ReturnObj as ZPPUBAUDGZDG;
            if (curZPPUBAUDDG == null)
            {
                ZPUtilsCore.ZPShowErrMessage("无法生成附注底稿"); return;
            }
            bool blnUseCS = (bool)x_ErrMsg;
            // Re-fetches the working paper inside tmpObjectSpace so the edits to its File record
            // are tracked and committed by this space.
            curZPPUBAUDDG = tmpObjectSpace.GetObject<ZPPUBAUDGZDG>(curZPPUBAUDDG);
            ZPPUBDocFileData curZPPUBDocFileData = curZPPUBAUDDG.File;
            // When the flag returned by the call is true the note working paper has not been
            // generated yet, so the user is told to generate it first.
            if (blnUseCS)
            {
                ZPUtilsCore.ZPShowErrMessage("请先生成附注（底稿）！"); return;
            }

            System.Collections.IList mView = ZPUtilsSession.GetViewXPCollection(view);
            // Maps each note Code (ordinal, case-sensitive) to its record; only these codes
            // survive in the document, and every note formula whose number is absent gets its
            // table or paragraph removed.
            Dictionary<string, ZPPUBAUDFZ> ZPAUDFZDic = new Dictionary<string, ZPPUBAUDFZ>(StringComparer.Ordinal);
            foreach (ZPPUBAUDFZ currentZPPUBAUDFZ in mView)
            {
                // Null, empty or whitespace-only codes cannot match a formula's note number, so
                // they are skipped.
                if (string.IsNullOrEmpty(currentZPPUBAUDFZ.Code) || string.IsNullOrEmpty(currentZPPUBAUDFZ.Code.Trim()))
                {
                    continue;
                }
                if (currentZPPUBAUDFZ.ZPPUBFZTPLitem == null)
                {
                    continue;
                }
                // Only records of kind QK count as existing notes; records of any other kind are
                // treated as if absent.
                if (currentZPPUBAUDFZ.AudFZRDG != EnumAudFZRDG.QK)
                {
                    continue;
                }
                // When two records share a code the first one seen is kept and later ones are
                // ignored, avoiding a duplicate-key exception from Add.
                if (ZPAUDFZDic.ContainsKey(currentZPPUBAUDFZ.Code))
                {
                    continue;
                }
                ZPAUDFZDic.Add(currentZPPUBAUDFZ.Code, currentZPPUBAUDFZ);
            }
            // With no qualifying note at all, the method stops here and the stored document is
            // left unchanged.
            if (ZPAUDFZDic.Count == 0)
            {
                ZPUtilsCore.ShowErrMsg("还未生成任何附注！"); return;
            }
            // Content is expected to hold the whole document as a byte array.
            MemoryStream memoryStream = new MemoryStream((byte[])curZPPUBDocFileData.Content);
            Aspose.Words.Document document = new Aspose.Words.Document(memoryStream);
            DocumentBuilder builder = new DocumentBuilder(document);
            // Fields are gathered into a list first so that removing tables and paragraphs in the
            // next loop does not disturb the walk over the document's nodes.
            List<Field> fieldList = new List<Field>();
            foreach (FieldStart fStart in document.GetChildNodes(NodeType.FieldStart, true))
            {
                if (fStart.FieldType == FieldType.FieldMergeField)
                {
                    fieldList.Add(fStart.GetField());
                }
            }
            foreach (Field field in fieldList)
            {
                // Any exception while handling one field is swallowed, so the remaining fields are
                // still processed and the document is still saved.
                try
                {
                    string strFieldCode = field.GetFieldCode();
                    // Field codes are matched with their leading space, so only merge fields
                    // written as " MERGEFIELD..." are examined.
                    if (!strFieldCode.StartsWith(" MERGEFIELD"))
                    {
                        continue;
                    }
                    // Takes the formula part of the field code between the "\" and "\*" markers;
                    // an empty result means the field carries no formula.
                    string bds = ZPUtilsCore.ZPGetMSStrFromTO(strFieldCode, "\\", "\\*");
                    if (string.IsNullOrEmpty(bds))
                    {
                        continue;
                    }

                    // The formula is normalised by CellBds_Pro before any of the text tests below,
                    // so they see the processed form.
                    ZPUtils.CellBds_Pro(ref bds);
                    if (!bds.Contains("@") || !bds.Contains("(") || !bds.Contains(")"))
                    {
                        continue;
                    }
                    // Continuation markers ("@续上") are anchors for another field's data, not note
                    // formulas of their own, so they are never removed here.
                    if (bds.IndexOf("@续上") >= 0)
                    {
                        continue;
                    }
                    // Only formulas containing "@附注" refer to a note; all other formulas stay in
                    // the document.
                    if (!bds.Contains("@附注"))
                    {
                        continue;
                    }
                    // The note number is the first item inside the parentheses before any comma or
                    // semicolon: if the helper returns "5.1,2" the split yields "5.1", which is
                    // then looked up in ZPAUDFZDic.
                    string fzbh = ZPUtilsCore.ZPGetMSStrFromTO(bds, "(", ")").Split(',', ';')[0].Trim();
                    if (string.IsNullOrEmpty(fzbh))
                    {
                        continue;
                    }
                    // A note with a matching record keeps its content; only numbers missing from
                    // the dictionary fall through to removal.
                    if (ZPAUDFZDic.ContainsKey(fzbh))
                    {
                        continue;
                    }
                    ZPUtilsCore.DisplayMsg("正在后台删除表格：" + bds);
                    // Body and group formulas own a whole table, so the enclosing table is
                    // removed; a body or group field outside any table removes nothing, and any
                    // other note formula removes just the paragraph holding the field start.
                    if (bds.Contains("@附注体") || bds.Contains("@附注组"))
                    {
                        Table t = field.Start.GetAncestor(NodeType.Table) as Table;
                        if (t != null)
                        {
                            t.Remove();
                        }
                    }
                    else
                    {
                        field.Start.ParentParagraph.Remove();
                    }
                }
                catch
                {
                }
            }
            ZPUtilsCore.StopDisplayMsg();

            // A fresh stream receives the edited document, saved in the binary .doc format.
            memoryStream = new MemoryStream();
            document.Save(memoryStream, Aspose.Words.SaveFormat.Doc);
            byte[] iFileByte = new byte[memoryStream.Length];
            // Save leaves the stream position at the end, so it is moved back to the start before
            // the bytes are copied out.
            memoryStream.Seek(0, SeekOrigin.Begin);
            memoryStream.Read(iFileByte, 0, iFileByte.Length);
            curZPPUBDocFileData.Content = iFileByte;
            // CalOK marks the file as already computed before the commit.
            curZPPUBDocFileData.CalOK = true;

            tmpObjectSpace.CommitChanges();
            // After commit the updated working paper is opened in check mode.
            ZPUtilsDGFile.Doc_Edit(curZPPUBAUDDG, EnumDocProMode.Check, EnumXAFWin.win);
        }

        /// <summary>
        /// Returns false, writing a trace entry where the cause is known, if the content cannot be
        /// read into a stream, parsed as a document or given a builder; otherwise it fills the
        /// document, stores it back on the record and returns true.
        /// </summary>
        public static Boolean ZPWord_HTSC(IObjectSpace tmpObjectSpace, ZPPUBDocFileData curZPPUBDocFileData, EnumExcelMakeModel curMakeModel)
        {
            MemoryStream memoryStream = null;
            try
            {
                // The cast throws when Content is not a byte array, which is caught and reported
                // as a stream error.
                memoryStream = new MemoryStream((byte[])curZPPUBDocFileData.Content);
            }
            catch (Exception ObjErr)
            {
                DevExpress.Persistent.Base.Tracing.Tracer.LogSeparator("Aspose  Word后台打开memoryStream 错误:" + ObjErr.Message);
                return false;
            }
            Aspose.Words.Document doc = null;
            try
            {
                doc = new Aspose.Words.Document(memoryStream);
            }
            catch (Exception ObjErr)
            {
                DevExpress.Persistent.Base.Tracing.Tracer.LogSeparator("Aspose  Word后台打开Document 错误:" + ObjErr.Message);
                return false;
            }
            DocumentBuilder builder = null;
            try
            {
                builder = new DocumentBuilder(doc);
            }
            catch
            {
                return false;
            }
            // The record's source type, source id, template type and template base id select the
            // data object that drives the fill.
            ZPPUBAUDGZDG_MakePro(curMakeModel, curZPPUBDocFileData.SrcTypeName, curZPPUBDocFileData.SrcOid, curZPPUBDocFileData.TaoDaMBTypeName, curZPPUBDocFileData.ZPPUBGZDGTPLBaseClassOid, doc, builder);
            // The record is reloaded by Oid from the caller's object space so the content and
            // CalOK changes are tracked and committed there.
            curZPPUBDocFileData = (ZPPUBDocFileData)tmpObjectSpace.GetObjectByKey(typeof(ZPPUBDocFileData), curZPPUBDocFileData.Oid);

            MemoryStream ObjMemory = new MemoryStream();
            doc.Save(ObjMemory, SaveFormat.Doc);
            curZPPUBDocFileData.CalOK = true;
            // LoadFromStream reads from the current position, so the stream is rewound after Save
            // leaves it at the end.
            ObjMemory.Position = 0;
            string FileName = curZPPUBDocFileData.FileName;
            // Only the file name part is kept, so a stored value such as "C:\a\b.doc" becomes
            // "b.doc".
            FileName = System.IO.Path.GetFileName(FileName);
            curZPPUBDocFileData.LoadFromStream(FileName, ObjMemory);
            tmpObjectSpace.CommitChanges();
            return true;
        }

        /// <summary>
        /// 计算底稿公式
        /// </summary>
        /// <param name="CellBds"></param>
        /// <returns></returns>
        public static string ZPWord_Bds_Cal(string CellBds)
        {
            // An empty string is the result for anything that is not a recognised data formula.
            string strResult = string.Empty;
            ZPUtils.CellBds_Pro(ref CellBds);
            // A formula needs "@", "(" and ")" after normalisation; any other text returns empty
            // at once.
            if (!CellBds.Contains("@") || !CellBds.Contains("(") || !CellBds.Contains(")"))
            {
                return strResult;
            }
            EnumExcelMakeModel curMakeModel = EnumExcelMakeModel.Default;
            // Only formulas accepted by Test_BdsSJY are evaluated, and always in the Default make
            // mode; all others return the empty string.
            if (XafUtils.Test_BdsSJY(CellBds))
            {
                strResult = ZPWordExcelFun.GetBDSText(CellBds, curMakeModel, EnumDateGS.\u8FD4\u56DE\u5224\u65AD, EnumBDSDTCal.ByFieldName, string.Empty
                    , string.Empty, string.Empty, string.Empty, string.Empty, null, string.Empty, string.Empty, string.Empty, string.Empty, 2);
            }
            return strResult;
        }

        public static void ZPPUBAUDGZDG_MakePro(EnumExcelMakeModel ExcelMakeModel, string impTypeName, string impSrcOid, string TaoDaMBTypeName, string ZPPUBGZDGTPLBaseClassOid, Aspose.Words.Document document, Aspose.Words.DocumentBuilder builder)
        {
            string ZP_Msg = string.Empty;

            // This object space is separate from the caller's, and all lookups and formula parsing
            // in this method go through it.
            IObjectSpace tmpObjectSpace = ZpmainRemoteClient.ZPApplication.CreateObjectSpace();
            string ZPCriteria = string.Empty;
            // The column maps are static and shared, so they are emptied here to keep a previous
            // document's column layout from leaking in; once ColFieldDictionary is filled later,
            // every following table formula in this document reuses it.
            ZPWordExcelSYJ.ColFieldDictionary.Clear();
            ZPWordExcelSYJ.ColDisCaptionDictionary.Clear();

                 
            // By default the record's own source type and id locate the base object; a preview
            // record uses the template type and template base id instead.
            string strType = impTypeName;
            string strOid = impSrcOid;
            ////如果是引用校正，则strOid和impClassName是底稿的。如果是引用其他报表，则strOid和impClassName是TaoDaMBTypeName
            if (impTypeName == "pellavel.Module.pub.ZPPUBDocPreView")
            {
                strType = TaoDaMBTypeName;
                strOid = ZPPUBGZDGTPLBaseClassOid;
            }

            ZPLiteBase BaseObject = null;
            // A lookup happens only when both a type name and an id are present.
            if (!(string.IsNullOrEmpty(strOid) || string.IsNullOrEmpty(strType)))
            {
                ZPCriteria = "Oid=?";
                // The type name is resolved to a type and the object is found by Oid using a
                // parameterised criterion.
                BaseObject = (ZPLiteBase)tmpObjectSpace.FindObject(ZPUtilsEnum.ZPGetStrType_Pro(strType), DevExpress.Data.Filtering.CriteriaOperator.Parse(ZPCriteria, strOid));
            }
            ////如果没找到数据，则用打底稿的Oid
            if (BaseObject == null && !string.IsNullOrEmpty(TaoDaMBTypeName))
            {
                // Fallback when nothing was found: the template type is searched with the record's
                // own source id, and the make mode is switched to the template base class mode for
                // all later evaluation.
                ZPCriteria = "Oid=?";
                BaseObject = (ZPLiteBase)tmpObjectSpace.FindObject(ZPUtilsEnum.ZPGetStrType_Pro(TaoDaMBTypeName), DevExpress.Data.Filtering.CriteriaOperator.Parse(ZPCriteria, impSrcOid));
                ExcelMakeModel = EnumExcelMakeModel.ZPPUBGZDGTPLBaseClass;
            }

            string CellBds=string.Empty;
            // The helper may change ExcelMakeModel through its ref parameter, so the mode used
            // below can differ from the one passed in.
            ZPUtilsShare.ZPPUBGZDG_GVar_Pro(strType, BaseObject, ref CellBds, ref ExcelMakeModel);

            // When a current HZGL id is set, a Core module routine is invoked for it before any
            // field is evaluated.
            if (GVar.SVar.CurrentZPPUBAUDHZGLOid != System.Guid.Empty)
            {
                ZPUtilsFun.ZP_GetObject(EnumDll.pellavel_Module_Core, "HZGL_SetPro", tmpObjectSpace, GVar.SVar.CurrentZPPUBAUDHZGLOid.ToString(), EnumExcelMakeModel.ZPPUBGZDGTPLBaseClass);
            }

            // Without a base object no field is evaluated and the document is left as it was.
            if (BaseObject == null)
            {
                return;
            }
            // The finally block stops the progress message on every exit, including the early
            // returns on table errors below.
            try
            {

                // Fields are collected before any row is inserted, so fields inside cloned rows
                // are not processed as new formulas.
                List<Field> fieldList = new List<Field>();
                foreach (FieldStart fieldStart in document.GetChildNodes(NodeType.FieldStart, true))
                {
                    if (fieldStart.FieldType == FieldType.FieldMergeField)
                    {
                        fieldList.Add(fieldStart.GetField());
                    }
                }

                ////--------------处理插入数据
                string strBDS = "";
                string strValue = "";
                Dictionary<string, ZPPUBQSGSBDS_JX> dicBDS = new Dictionary<string, ZPPUBQSGSBDS_JX>(StringComparer.Ordinal);
                ////--------------1.计算橙黄色的内置数据
                foreach (Field field in fieldList)
                {
                    // First pass: every field's formula, as read by Get_ZPWord_MergeFieldBDS, goes
                    // to HZGL_CHJJ_SetPro before any value is written by the second pass.
                    strBDS = ZPUtilsZPASPWord.Get_ZPWord_MergeFieldBDS(document, field);
                    if (!string.IsNullOrEmpty(strBDS))
                    {
                        ZPUtilsBDS.HZGL_CHJJ_SetPro(tmpObjectSpace, strBDS, ExcelMakeModel);
                    }
                }
                ////--------------2.计算正常内置数据
                foreach (Field field in fieldList)
                {
                    // Second pass: each merge field's formula is either a single value or a
                    // table-filling formula.
                    string strFieldCode = field.GetFieldCode();
                    if (strFieldCode.StartsWith(" MERGEFIELD"))
                    {
                        strBDS = ZPUtilsCore.ZPGetMSStrFromTO(strFieldCode, "\\", "\\*");
                        if (!string.IsNullOrEmpty(strBDS))
                        {
                            ZPUtils.CellBds_Pro(ref strBDS);
                            // Continuation fields are skipped here because the table formula that
                            // owns them fills their rows.
                            if (strBDS.Contains("@") && strBDS.Contains("(") && strBDS.Contains(")") && strBDS.IndexOf("@续上") < 0)
                            {
                                ////--------------（1）读取原内置“审计”数据
                                if (XafUtils.Test_BdsSJY(strBDS))
                                {
                                    // A data formula accepted by Test_BdsSJY is evaluated with the
                                    // current make mode and its text replaces the field's
                                    // displayed result.
                                    strValue = ZPWordExcelFun.GetBDSText(strBDS, ExcelMakeModel, EnumDateGS.\u8FD4\u56DE\u5224\u65AD, EnumBDSDTCal.ByFieldName, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty
                                        , null, string.Empty, string.Empty, string.Empty, string.Empty, 2);

                                    field.Result = strValue;
                                }
                                else
                                {
                                    ////--------------（2）填充动态行数据。开始到上级循环体，空行到低2级循环体
                                    int iCol = 0; int dymbjls = 0; string strCellSxV;

                                    // Otherwise the formula fills table rows: its own row is the
                                    // first data row and the row after it is the template for any
                                    // extra rows.
                                    FieldStart CellFieldStart = field.Start;

                                    Table currTable = (Aspose.Words.Tables.Table)CellFieldStart.GetAncestor(NodeType.Table);

                                    // A table formula outside a table ends the whole fill, not
                                    // just this field, after showing the error.
                                    if (currTable == null)
                                    {
                                        ZPUtilsCore.ZPShowErrMessage(string.Concat("公式:", strBDS, "没有设置对应的表格")); return;
                                    }
                                    Row CellRow = (Aspose.Words.Tables.Row)CellFieldStart.GetAncestor(NodeType.Row);
                                    if (CellRow == null)
                                    {
                                        ZPUtilsCore.ZPShowErrMessage(string.Concat("公式:", strBDS, "不在表格中")); return;
                                    }
                                    // NewCellRow may be null when the formula row is the last row;
                                    // that case is handled differently in each insertion branch.
                                    Row NewCellRow = (Aspose.Words.Tables.Row)CellRow.NextSibling;
                                    int tmpRow = currTable.Rows.IndexOf(CellRow);
                                    int SbRow = tmpRow;
                                    // The cell count of the formula row caps how many columns are
                                    // written per data row.
                                    int iColCount = currTable.Rows[tmpRow].Cells.Count;
                                    int iRow = currTable.Rows.Count;
                                    int n3Row = 0;
                                    bool blnQX = false;
                                    Aspose.Words.Fields.Field NextField = null;
                                    Aspose.Words.Tables.Row NextFieldRow = null;

                                    //标记“前”的单元格所在行，并把填充数据让前方动态插入行！
                                    foreach (Field tmpField in ZPUtilsZPASPWord.Get_Table_Fields(document, currTable))
                                    {
                                        // Looks for a continuation field anywhere in the same
                                        // table; if several exist the last one found wins, and its
                                        // row index n3Row marks where the second section starts.
                                        strCellSxV = ZPUtilsZPASPWord.Get_ZPWord_MergeFieldBDS(document, tmpField);
                                        if (!string.IsNullOrEmpty(strCellSxV) && strCellSxV.IndexOf("@续上") >= 0)
                                        {
                                            blnQX = true; NextField = tmpField;
                                            NextFieldRow = (Aspose.Words.Tables.Row)NextField.Start.GetAncestor(NodeType.Row);
                                            n3Row = currTable.Rows.IndexOf(NextFieldRow);
                                        }
                                    }
                                    // Parses the formula into its settings (data source, column
                                    // template, totals flag, row cap, amount unit); a null result
                                    // leaves this field untouched.
                                    ZPPUBQSGSBDS_JX AudSjBdsJx = ZPUtilsBDS_JXQS.ZPPUBQSGSBDS_JX_Pro(tmpObjectSpace, strBDS, true); //读取数据方法
                                    if (AudSjBdsJx != null)
                                    {
                                        // dymbjls counts the rows already available for data. With
                                        // a continuation field at row 6 and the formula at row 1
                                        // it is 6-1-1 = 4 (rows 1 to 4); without one, a 5-row
                                        // table with the formula at row 1 gives 5-1-1 = 3, leaving
                                        // the last row for totals, or 4 when there is no totals
                                        // row.
                                        if (blnQX)
                                        {
                                            dymbjls = n3Row - SbRow - 1;
                                        }
                                        else
                                        {
                                            dymbjls = iRow - SbRow - 1;
                                            if (!AudSjBdsJx.HJBZ)
                                            {
                                                dymbjls++;
                                            }
                                        }
                                        // The remaining steps run only when Test_ZPPUBQSGSBDS_JX
                                        // accepts the parsed formula for this mode.
                                        if (ZPUtilsOffice.Test_ZPPUBQSGSBDS_JX(AudSjBdsJx, ExcelMakeModel, tmpObjectSpace))
                                        {

                                            // In the QCBD and QCCZ modes the data collection comes
                                            // from plObjectDictionary keyed by SelKmdm; other
                                            // modes build it through Excel_QUTC_MakePro.
                                            if (ExcelMakeModel == EnumExcelMakeModel.QCBD || ExcelMakeModel == EnumExcelMakeModel.QCCZ)
                                            {
                                                if (string.IsNullOrEmpty(AudSjBdsJx.SelKmdm))
                                                {
                                                    // This continue skips to the next merge field,
                                                    // leaving the table as it is.
                                                    continue;
                                                }
                                                if (ZPWordExcelSYJ.plObjectDictionary.ContainsKey(AudSjBdsJx.SelKmdm))
                                                {
                                                    ZPPUBFZTPLitem curZPPUBFZTPLitem = null;
                                                    if (ExcelMakeModel == EnumExcelMakeModel.QCBD)
                                                    {
                                                        // QCBD: the dictionary entry is a note record, and
                                                        // its third-level detail collection and template
                                                        // item are used.
                                                        ZPPUBAUDFZ curZPPUBAUDFZ = (ZPPUBAUDFZ)ZPWordExcelSYJ.plObjectDictionary[AudSjBdsJx.SelKmdm];
                                                        ZPWordExcelSYJ.curXPBaseCollection = curZPPUBAUDFZ.ZPPUBAUDFZThrees;
                                                        curZPPUBFZTPLitem = curZPPUBAUDFZ.ZPPUBFZTPLitem;
                                                    }
                                                    else if (ExcelMakeModel == EnumExcelMakeModel.QCCZ)
                                                    {
                                                        object tmpObject = ZPWordExcelSYJ.plObjectDictionary[AudSjBdsJx.SelKmdm];
                                                        object tmpCol = null;
                                                        object tmpZPPUBFZTPLitem = null;
                                                        // QCCZ: a routine in the audFZ module returns the
                                                        // collection and template item through its ref
                                                        // parameters; a null collection skips this field.
                                                        ZPUtilsFun.ZP_GetObject(EnumDll.pellavel_Module_audFZ, "HBBBFZ_Value", tmpObject, ref tmpCol, ref tmpZPPUBFZTPLitem);
                                                        if (tmpCol != null)
                                                        {
                                                            ZPWordExcelSYJ.curXPBaseCollection = ((XPBaseCollection)tmpCol);
                                                            curZPPUBFZTPLitem = (ZPPUBFZTPLitem)tmpZPPUBFZTPLitem;
                                                        }
                                                        else
                                                        {
                                                            continue;
                                                        }
                                                    }

                                                    // Rows are written in SeqId order, so the collection
                                                    // is sorted before it is enumerated.
                                                    SortingCollection sorting = new SortingCollection();
                                                    sorting.Add(ZPUtilsCore.SeqIdSort());
                                                    ZPWordExcelSYJ.curXPBaseCollection.Sorting = sorting;

                                                    // Member values read during row filling use the
                                                    // ZPPUBAUDFZThree class info set here.
                                                    ZPWordExcelSYJ.collectclassInfo = DevExpress.ExpressApp.XafTypesInfo.Instance.FindTypeInfo(typeof(ZPPUBAUDFZThree));
                                                    ZPWordExcelSYJ.ZPPUBFZTPLitem_ColField_Pro(curZPPUBFZTPLitem, 1, 1);
                                                }
                                                else
                                                {
                                                    continue;
                                                }
                                            }
                                            else
                                            {
                                                ZPWordExcelSYJ.Excel_QUTC_MakePro(tmpObjectSpace, AudSjBdsJx, ExcelMakeModel);
                                            }

                                            // With no data rows there is nothing to write or
                                            // insert, so the table keeps its template rows.
                                            if (ZPWordExcelSYJ.curXPBaseCollection == null || ZPWordExcelSYJ.curXPBaseCollection.Count == 0)
                                            {
                                                continue;
                                            }
                                            // A continuation row above the formula row makes
                                            // dymbjls negative, for example n3Row 0 and SbRow 2
                                            // give -3, which is then treated as 2 available rows.
                                            if (dymbjls < 0)
                                            {
                                                dymbjls = 2;
                                            }
                                            if (ZPWordExcelSYJ.curXPBaseCollection.Count == 0)
                                            {
                                                continue;
                                            }
                                            int selectRows;
                                            // MaxJLS caps the rows only when it is above 1: 50
                                            // items with MaxJLS 20 fill 20 rows, while MaxJLS 0 or
                                            // 1 means no cap.
                                            selectRows = ZPWordExcelSYJ.curXPBaseCollection.Count;
                                            if (AudSjBdsJx.MaxJLS > 1 && selectRows > AudSjBdsJx.MaxJLS)
                                            {
                                                selectRows = AudSjBdsJx.MaxJLS;
                                            }

                                            ZPUtilsCore.DisplayMsg("正在填充Lumora内置Word公式对应的数据：" + AudSjBdsJx.BDS);

                                            int XJ = 0;
                                            // Rows are added only for the shortfall: 7 items with
                                            // 3 available rows clone 4 more.
                                            if (selectRows > dymbjls)
                                            {
                                                int iCount = selectRows - dymbjls;
                                                //先数据，多生成行
                                                XJ++;
                                                if (blnQX)
                                                {
                                                    // With a continuation section, clones of the row
                                                    // after the formula row go directly after the
                                                    // continuation row, which keeps its own index, and a
                                                    // missing template row stops the whole fill with a
                                                    // layout error.
                                                    for (int i = 0; i < iCount; i++)
                                                    {
                                                        if (NewCellRow == null)
                                                        {
                                                            ZPUtilsCore.ZPShowErrMessage("表格必须包含：表头+数据体+空行，如果需要合计，则必须4行，否则：无法动态插入行:" + strBDS); return;
                                                        }
                                                        Row templateRow = (Row)NewCellRow.Clone(true);
                                                        NextFieldRow = (Row)NextField.Start.GetAncestor(NodeType.Row);
                                                        NextFieldRow.ParentNode.InsertAfter(templateRow, NextFieldRow);
                                                    }
                                                }
                                                else
                                                {
                                                    // Without a continuation, clones go directly after
                                                    // the formula row, pushing any totals row down; if
                                                    // the formula row is last, empty rows with no cells
                                                    // are appended to the end of the table.
                                                    for (int i = 0; i < iCount; i++)
                                                    {
                                                        if (NewCellRow == null)
                                                        {
                                                            Row r = new Row(document);
                                                            currTable.Rows.Add(r);
                                                        }
                                                        else
                                                        {
                                                            Row templateRow = (Row)NewCellRow.Clone(true);
                                                            CellRow.ParentNode.InsertAfter(templateRow, CellRow);
                                                        }
                                                    }
                                                }
                                            }
                                            iCol = 0;
                                            // The secondary column map belongs to this field only
                                            // and is rebuilt for it below.
                                            ZPWordExcelSYJ.QYColFieldDictionary.Clear();
                                            DevExpress.ExpressApp.DC.ITypeInfo currXAFTypeInfo;
                                            // The type info used to resolve column member names
                                            // comes from the data collection's class, or from the
                                            // import type name when there is no collection.
                                            if (ZPWordExcelSYJ.curXPBaseCollection != null)
                                            {
                                                currXAFTypeInfo = XafTypesInfo.Instance.FindTypeInfo(ZPWordExcelSYJ.curXPBaseCollection.GetObjectClassInfo().FullName);
                                            }
                                            else {
                                                currXAFTypeInfo = XafTypesInfo.Instance.FindTypeInfo(impTypeName);
                                            }
#region 提取列集合
                                            // Builds the ExcelCol-to-member-name map from the
                                            // template items in ascending ExcelCol order, keeping
                                            // the first item for each column; a missing item name
                                            // shows an error and ends the whole fill.
                                            if (ZPWordExcelSYJ.ColFieldDictionary.Count == 0)
                                            {
                                                SortingCollection sorting = new SortingCollection();
                                                sorting.Add(new SortProperty("ExcelCol", DevExpress.Xpo.DB.SortingDirection.Ascending));
                                                AudSjBdsJx.ZPPUBQSGSMb.ZPPUBQSGSMbItems.Sorting = sorting;
                                                foreach (ZPPUBQSGSMbItem MBItem2 in AudSjBdsJx.ZPPUBQSGSMb.ZPPUBQSGSMbItems)
                                                {
                                                    if (!ZPWordExcelSYJ.ColFieldDictionary.ContainsKey((int)MBItem2.ExcelCol))
                                                    {
                                                        string strMemberName = string.Empty;
                                                        if (string.IsNullOrEmpty(MBItem2.ZPPUBWNCXTableItemName))
                                                        {
                                                            ZPUtilsCore.ZPShowErrMessage("Guid错误！请重新选择“数据源返回栏目”：" + AudSjBdsJx.ZPPUBQSGSMb); return;
                                                        }
                                                        else
                                                        {
                                                            if (!string.IsNullOrEmpty(MBItem2.ZPPUBWNCXTableItemName))
                                                            {
                                                                strMemberName = ZPUtilsXPO.Get_ZPPUBWNCXTableItem_MemberName(currXAFTypeInfo, MBItem2.ZPPUBWNCXTableItemName);
                                                            }
                                                        }
                                                        // With a continuation section the first column goes
                                                        // to both maps, positions up to iColCount to the
                                                        // main map and later ones to the secondary map: with
                                                        // iColCount 3, positions 0 to 3 go to the main map
                                                        // (0 also to the secondary) and 4 onward to the
                                                        // secondary.
                                                        if (blnQX)
                                                        {
                                                            if (iCol == 0)
                                                            {
                                                                ZPWordExcelSYJ.QYColFieldDictionary.Add((int)MBItem2.ExcelCol, strMemberName);
                                                            }
                                                            if (iCol <= iColCount)
                                                            {
                                                                ZPWordExcelSYJ.ColFieldDictionary.Add((int)MBItem2.ExcelCol, strMemberName);
                                                            }
                                                            else if (iCol > iColCount)
                                                            {
                                                                ZPWordExcelSYJ.QYColFieldDictionary.Add((int)MBItem2.ExcelCol, strMemberName);
                                                            }
                                                        }
                                                        else
                                                        {
                                                            ZPWordExcelSYJ.ColFieldDictionary.Add((int)MBItem2.ExcelCol, strMemberName);
                                                        }
                                                        iCol++;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                if (blnQX)
                                                {
                                                    // When the main map already exists, the secondary
                                                    // map is rebuilt from its first entry and every
                                                    // entry at position iColCount or later, so with
                                                    // iColCount 3 positions 0, 3, 4 and onward are
                                                    // taken.
                                                    foreach (var pair in ZPWordExcelSYJ.ColFieldDictionary)
                                                    {
                                                        if (iCol == 0 || iCol >= iColCount)
                                                        {
                                                            ZPWordExcelSYJ.QYColFieldDictionary.Add(pair.Key, pair.Value);
                                                        }
                                                        iCol++;
                                                    }
                                                }
                                            }


#endregion
                                            // XH walks the table rows from the formula row, one
                                            // row per data object; cells are addressed by position
                                            // in the map, not by the ExcelCol value.
                                            int XH = SbRow;
                                            int i3 = 0;
                                            string FormatErr = string.Empty;
                                            foreach (XPBaseObject curXPBaseObject in ZPWordExcelSYJ.curXPBaseCollection)
                                            {
                                                iCol = 0;

                                                // Objects flagged with ZPPUBSYSFlag 5 leave their
                                                // row unwritten but still advance XH, and do not
                                                // count toward the row cap.
                                                if (!curXPBaseObject.GetType().IsSubclassOf(typeof(ZPLiteBase)) || ((ZPLiteBase)(curXPBaseObject)).ZPPUBSYSFlag != 5)
                                                {
                                                    foreach (var currPair in ZPWordExcelSYJ.ColFieldDictionary)
                                                    {
                                                        // An empty member name skips without advancing iCol,
                                                        // so the next mapped member is written into the same
                                                        // cell position.
                                                        if (string.IsNullOrEmpty(currPair.Value))
                                                        {
                                                            continue;
                                                        }
                                                        // With automatic numbering the SeqId column shows a
                                                        // running count starting at 1 instead of the stored
                                                        // value.
                                                        if (currPair.Value.Equals("SeqId") && AudSjBdsJx.MBSeqID == EnumMBSeqID.Auto)
                                                        {
                                                            strValue = (i3 + 1).ToString();
                                                        }
                                                        else
                                                        {
                                                            strValue = ZPUtilsObj.GetMemberDisValue(EnumDateGS.返回判断, AudSjBdsJx.JEDW, true, curXPBaseObject, ZPWordExcelSYJ.collectclassInfo, currPair.Value).ToString();
                                                        }
                                                        if (!string.IsNullOrEmpty(strValue))
                                                        {
                                                            Cell CurCell = null;
                                                            try
                                                            {
                                                                // A row or cell index outside the table throws; the
                                                                // catch skips this value without advancing iCol.
                                                                CurCell = currTable.Rows[XH].Cells[iCol];
                                                            }
                                                            catch
                                                            {
                                                                continue;
                                                            }
                                                            if (CurCell != null)
                                                            {
                                                                // The top-left data cell is written with the formula
                                                                // field itself passed in; every other cell receives
                                                                // only its value.
                                                                if ((iCol == 0) && (XH == SbRow))
                                                                {
                                                                    ZPUtilsZPASPWord.Cell_Set_Value(builder, CurCell, strValue, field);
                                                                }
                                                                else
                                                                {
                                                                    ZPUtilsZPASPWord.Cell_Set_Value(builder, CurCell, strValue);
                                                                }
                                                            }
                                                        }
                                                        iCol++;
                                                        // Columns beyond the formula row's cell count are
                                                        // not written, even if the map has more entries.
                                                        if (iCol >= iColCount)
                                                        {
                                                            break;
                                                        }
                                                    }
                                                    i3++;
                                                    // Once selectRows objects have been written the
                                                    // outer loop ends, leaving any extra objects out.
                                                    if (i3 >= selectRows)
                                                    {
                                                        break;
                                                    }
                                                }
                                                XH++;
                                            }

                                            // Second pass for the continuation section, using the
                                            // secondary column map; unlike the first pass, empty
                                            // values are written too.
                                            if (blnQX)
                                            {
                                                i3 = 0;
                                                // The second pass starts at the continuation row,
                                                // which keeps its index because extra rows are
                                                // inserted after it.
                                                XH = n3Row;
                                                if (XH < n3Row)
                                                {
                                                    XH = n3Row;
                                                }
                                                foreach (XPBaseObject curXPBaseObject in ZPWordExcelSYJ.curXPBaseCollection)
                                                {

                                                    iCol = 0;

                                                    // Flagged objects are skipped here in the same way
                                                    // as in the first pass and still use up a row.
                                                    if (!curXPBaseObject.GetType().IsSubclassOf(typeof(ZPLiteBase)) || ((ZPLiteBase)(curXPBaseObject)).ZPPUBSYSFlag != 5)
                                                    {
                                                        foreach (var currPair in ZPWordExcelSYJ.QYColFieldDictionary)
                                                        {
                                                            if (string.IsNullOrEmpty(currPair.Value))
                                                            {
                                                                continue;
                                                            }
                                                            if (currPair.Value.Equals("SeqId") && AudSjBdsJx.MBSeqID == EnumMBSeqID.Auto)
                                                            {
                                                                strValue = (i3 + 1).ToString();
                                                            }
                                                            else
                                                            {
                                                                strValue = ZPUtilsObj.GetMemberDisValue(EnumDateGS.返回判断, AudSjBdsJx.JEDW, true, curXPBaseObject, ZPWordExcelSYJ.collectclassInfo, currPair.Value).ToString();
                                                            }
                                                            {
                                                                Cell CurCell = null;
                                                                try
                                                                {
                                                                    CurCell = currTable.Rows[XH].Cells[iCol];
                                                                }
                                                                catch
                                                                {
                                                                    continue;
                                                                }
                                                                if (CurCell != null)
                                                                {
                                                                    // The continuation row's top-left cell is written
                                                                    // with the continuation field passed in, the same
                                                                    // way the formula field is passed in the first pass.
                                                                    if ((iCol == 0) && (XH == n3Row))
                                                                    {
                                                                        ZPUtilsZPASPWord.Cell_Set_Value(builder, CurCell, strValue, NextField);
                                                                    }
                                                                    else
                                                                    {

                                                                        ZPUtilsZPASPWord.Cell_Set_Value(builder, CurCell, strValue);
                                                                    }
                                                                }
                                                            }
                                                            iCol++;
                                                            if (iCol >= iColCount)
                                                            {
                                                                break;
                                                            }
                                                        }
                                                        i3++;
                                                        if (i3 >= selectRows)
                                                        {
                                                            break;
                                                        }
                                                    }
                                                    XH++;

                                                }
                                            }
                                            // When the formula has a totals row, the table's
                                            // totals are calculated after all rows are filled.
                                            if (AudSjBdsJx.HJBZ)
                                            {
                                                ZPUtilsZPASPWord.Word_Tables_Sum(document, builder, currTable);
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
                // Runs on every exit from the fill, including the early returns inside the table
                // branch.
                ZPUtilsCore.StopDisplayMsg();
            }
            if (!string.IsNullOrEmpty(ZP_Msg))
            {
                ZPUtilsCore.ZPShowMessage(EnumPromptMessage.\u6EAF\u6E90\u89E3\u6790\u5185\u7F6E\u516C\u5F0F\u9519\u8BEF, string.Empty, ZP_Msg);
            }
        }
    }
}
