/*
 * Static helpers that fill or prune Word documents through the DevExpress RichEdit API, driven by
 * expressions embedded in MERGEFIELD and DOCVARIABLE field codes. ZPPUBAUDGZDG_MakePro is the
 * central filler: it resolves a source object, sets global parameters, then evaluates each merge
 * field either as a single value written into the field result or as a record set that is written
 * row by row into the field's table. ZPWord_HTSC wraps that filler for a stored file, loading its
 * bytes, filling them and saving them back, while ZPPUBAUDFZ_DelTable_Pro instead deletes the
 * tables and paragraphs of notes that have no matching note record. Fields_To_Values and
 * Fields_Cal_Pro work on a live RichEditControl and put computed values into document variables or
 * inserted text. The filler shares static dictionaries and the current record collection on
 * ZPWordExcelSYJ with the helpers it calls, and it clears the column dictionaries each time it
 * starts.
 */
using System;
using pellavel.Module.audDB;
using pellavel.Module.Public;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using DevExpress.ExpressApp;
using DevExpress.ExpressApp.Editors;
using DevExpress.Xpo;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.API.Native;
using pellavel.Module.audZT;
using DevExpress.Xpo.DB;

namespace pellavel.Module.pub
{
    using DevExpress.Data.Filtering;
    using DevExpress.ExpressApp.Xpo;

    /// <summary>
    /// Holds only static methods and no instance state; all state they share lives on
    /// ZPWordExcelSYJ and GVar.SVar.
    /// </summary>
    public class ZPWordDGFun
    {

        //Word--附注专用--删除附注中的内置表格--这个函数是为以后设计人养成好习惯，防止我们以后制作附注模板的人，把较重的任务--核查明细表--放在附注中去了。
        public static void ZPPUBAUDFZ_DelTable_Pro(DevExpress.ExpressApp.ListView view)
        {

            // Its own object space, so the file content it changes is committed separately from
            // whatever space the list view uses.
            IObjectSpace tmpObjectSpace = ZpmainRemoteClient.ZPApplication.CreateObjectSpace();
            ZPPUBMBGroup curZPPUBMBGroup = AuditUtils.Get_ZPPUBMBGroup(AuditUtils.Get_ZPAUDAccountBook(null));
            // The template group must name a notes format template; if not, the user is told to
            // run the work template combination first and nothing is changed.
            if (curZPPUBMBGroup.ZPPUBGZDGTPLItemFZ != Guid.Empty)
            {
            }
            else
            {
                ZPUtilsCore.ZPShowErrMessage("请先执行【工作模版组合】，选择“附注格式模版”");
                return;
            }
            tmpObjectSpace.CommitChanges();
            object outobject = false;
            object errActive = null;
            // Asks the audDG module, by method name, to build or find the working paper for the
            // notes template at the current account end year and month; the paper comes back in
            // outobject and a flag in errActive.
            ZPUtilsFun.ZP_GetObjectM(EnumDll.audDG, "MakeGZDGOid", curZPPUBMBGroup.ZPPUBGZDGTPLItemFZ.ToString(), EnumAudDGJZRQ.AuditByZT, GVar.SVar.ZPAUDAccountEndYear, GVar.SVar.ZPAUDAccountEndMonth, EnumXAFWin.ListView, false, true, ref outobject, ref errActive);
            ZPPUBAUDGZDG curZPPUBAUDGZDG = (ZPPUBAUDGZDG)outobject;
            if (curZPPUBAUDGZDG == null)
            {
                ZPUtilsCore.ZPShowErrMessage("无法生成附注底稿");
                return;
            }
            // A true flag means the notes working paper has not been produced yet, so the method
            // stops with a message before touching the document.
            bool ChangFlag = (bool)errActive;
            // Re-fetches the paper in tmpObjectSpace so that the file content changed below is
            // saved by the CommitChanges call in this method.
            curZPPUBAUDGZDG = tmpObjectSpace.GetObject<ZPPUBAUDGZDG>(curZPPUBAUDGZDG);
            ZPPUBDocFileData curZPPUBDocFileData = curZPPUBAUDGZDG.File;
            if (ChangFlag)
            {
                ZPUtilsCore.ZPShowErrMessage("请先生成附注（底稿）！");
                return;
            }
            IList ZPPUBAUDFZs = ZPUtilsSession.GetViewXPCollection(view);
            // Maps a note code to its note record, using ordinal comparison so codes that differ
            // only in case count as different.
            Dictionary<string, ZPPUBAUDFZ> plObjectDictionary = new Dictionary<string, ZPPUBAUDFZ>(StringComparer.Ordinal);
            foreach (ZPPUBAUDFZ ZPPUBAUDFZ in ZPPUBAUDFZs)
            {
                // Only notes with a non-blank code, a template item and AudFZRDG set to Close are
                // kept; when two notes share a code, the first in view order wins and later ones
                // are ignored.
                if (string.IsNullOrEmpty(ZPPUBAUDFZ.Code) == false && string.IsNullOrEmpty(ZPPUBAUDFZ.Code.Trim()) == false && ZPPUBAUDFZ.ZPPUBFZTPLitem != null && ZPPUBAUDFZ.AudFZRDG == EnumAudFZRDG.Close)
                {
                    if (plObjectDictionary.ContainsKey(ZPPUBAUDFZ.Code) == false)
                    {
                        plObjectDictionary.Add(ZPPUBAUDFZ.Code, ZPPUBAUDFZ);
                    }
                }
            }
            // With no qualifying note there is nothing to match fields against, so the method
            // stops instead of deleting every note table.
            if (plObjectDictionary.Count == 0)
            {
                ZPUtilsCore.ShowErrMsg("还未生成任何附注！");
                return;
            }

            RichEditDocumentServer server = new RichEditDocumentServer();
            Document document = server.Document;
            // The stored content is read as a binary .doc file; the same format is used when
            // saving below.
            Stream tmpStream = new MemoryStream(curZPPUBDocFileData.Content);
            server.LoadDocument(tmpStream, DocumentFormat.Doc);

            // Copies the fields into a list first, because removing tables and paragraphs changes
            // document.Fields while it is being walked.
            List<Field> tmp_Fields = new List<Field>();
            foreach (var item in document.Fields)
            {
                tmp_Fields.Add(item);
            }
            foreach (Field field in tmp_Fields)
            {
                // Any exception while handling one field is swallowed, so that field is left as it
                // is and the loop goes on with the next one.
                try
                {
                    // Only MERGEFIELD codes are handled; the test includes the leading space that
                    // a field code carries before its keyword.
                    string fieldCode = document.GetText(field.CodeRange);
                    if (fieldCode.StartsWith(" MERGEFIELD") == false)
                    {
                        continue;
                    }
                    // The expression is the text between the first backslash and the format
                    // switch; for a code such as " MERGEFIELD \@附注体(A01)\* MERGEFORMAT" it is
                    // "@附注体(A01)" before normalising.
                    string Bookmark = ZPUtilsCore.ZPGetMSStrFromTO(fieldCode, @"\", @"\*");
                    if (string.IsNullOrEmpty(Bookmark))
                    {
                        continue;
                    }
                    // Normalises the expression in place through the shared helper; the same
                    // helper is used before the checks in ZPPUBAUDGZDG_MakePro and ZPWord_Bds_Cal.
                    ZPUtils.CellBds_Pro(ref Bookmark);
                    if (Bookmark.Contains("@") == false || Bookmark.Contains("(") == false || Bookmark.Contains(")") == false)
                    {
                        continue;
                    }
                    // Continuation markers belong to a table that another field already owns, so
                    // they are never a reason to delete anything on their own.
                    if (Bookmark.IndexOf("@续上") >= 0)
                    {
                        continue;//这个是Excel中的处理
                    }
                    // Only note expressions can lead to a deletion; any other expression in the
                    // document is left untouched.
                    if (Bookmark.Contains("@附注") == false)
                    {
                        continue;
                    }
                    // The note code is the text in parentheses; in the "@附注体(A01)" example it is
                    // "A01".
                    string programSnippet = ZPUtilsCore.ZPGetMSStrFromTO(Bookmark, @"(", ")");
                    if (string.IsNullOrEmpty(programSnippet))
                    {
                        continue;
                    }

                    // A code that matches a collected note means the note exists, so its table or
                    // paragraph stays.
                    if (plObjectDictionary.ContainsKey(programSnippet))
                    {
                        continue;
                    }

                    ZPUtilsCore.DisplayMsg(string.Concat("正在后台删除表格：", Bookmark));
                    // Body and group expressions sit inside a table and remove that whole table;
                    // any other note expression removes only the paragraph that holds the field.
                    if (Bookmark.Contains("@附注体") || Bookmark.Contains("@附注组"))
                    {
                        // If the field is not inside a table, this lookup fails and the catch
                        // below leaves the field in place.
                        Table cx_Item = document.Tables.GetTableCell(field.CodeRange.Start).Table;
                        if (cx_Item != null)
                        {
                            document.Tables.Remove(cx_Item);
                        }
                    }
                    else
                    {
                        Paragraph paragraph2 =
                            document.Paragraphs.Get(field.CodeRange.Start);
                        document.Delete(paragraph2.Range);
                    }
                }
                catch
                { }
            }
            // Clears the progress message shown for each deleted table once the loop is done.
            ZPUtilsCore.StopDisplayMsg();

            // A new stream is needed for saving; the one holding the original bytes is not reused.
            tmpStream = new MemoryStream();
            server.SaveDocument(tmpStream, DocumentFormat.Doc);

            // After saving, the stream position is at the end, so it is rewound before all of its
            // bytes are copied out.
            byte[] buffer = new byte[tmpStream.Length];
            tmpStream.Seek(0, SeekOrigin.Begin);
            tmpStream.Read(buffer, 0, buffer.Length);

            // The pruned bytes replace the file content and the file is marked as calculated
            // before one commit saves both.
            curZPPUBDocFileData.Content = buffer;
            curZPPUBDocFileData.CalOK = true;
            tmpObjectSpace.CommitChanges();

            // Opens the updated working paper for editing once the change has been committed.
            ZPUtilsDGFile.Doc_Edit(curZPPUBAUDGZDG, EnumDocProMode.OnBufferE, EnumXAFWin.None);
        }

        //下面涉及能用：为科目的输出提供新的方法--设计大底案例文档生成附注时调用
        public static void ZPWord_HTSC(IObjectSpace tmpObjectSpace, ZPPUBDocFileData curZPPUBDocFileData, EnumExcelMakeModel curMakeModel)
        {

            // Works on an off-screen document server, so no editor control is needed to fill the
            // stored file.
            RichEditDocumentServer server = new RichEditDocumentServer();
            Stream tmpStream = new MemoryStream(curZPPUBDocFileData.Content);
            server.LoadDocument(tmpStream, DocumentFormat.Doc);
            // Fills the document from the source that the file records; passing no selection means
            // ZPPUBAUDGZDG_MakePro must not be in one of its selection modes here.
            ZPPUBAUDGZDG_MakePro(curMakeModel, curZPPUBDocFileData.SrcTypeName, curZPPUBDocFileData.SrcOid, curZPPUBDocFileData.TaoDaMBTypeName, curZPPUBDocFileData.ZPPUBGZDGTPLBaseClassOid, server.Document, null);
            // Takes the file record from the caller's object space by its key, so the update below
            // is committed through tmpObjectSpace even if the passed instance came from another
            // space.
            curZPPUBDocFileData = tmpObjectSpace.GetObjectByKey<ZPPUBDocFileData>(curZPPUBDocFileData.Oid);
            tmpStream = new MemoryStream();
            server.SaveDocument(tmpStream, DocumentFormat.Doc);
            curZPPUBDocFileData.CalOK = true;
            // Saving leaves the position at the end, so it is reset to let LoadFromStream read the
            // whole filled document.
            tmpStream.Position = 0;
            string fileName = curZPPUBDocFileData.FileName;
            // Keeps only the name part of the stored file name, dropping any directory before it
            // is passed on with the new content.
            fileName = Path.GetFileName(fileName);
            curZPPUBDocFileData.LoadFromStream(fileName, tmpStream);
            tmpObjectSpace.CommitChanges();

        }

        //这里计算的还是那种样式的公式
        public static string ZPWord_Bds_Cal(string CellBds)
        {
            // The empty string is the result whenever the expression is not one this method can
            // compute.
            string ReStr = string.Empty;

            // Normalises in place before checking for the "@", "(" and ")" that every handled
            // expression must contain.
            ZPUtils.CellBds_Pro(ref CellBds);
            if (CellBds.Contains("@") == false || CellBds.Contains("(") == false || CellBds.Contains(")") == false)
            {
                return ReStr;
            }
            // The expression is evaluated by cell, since a single value is wanted here and not a
            // record set.
            EnumExcelMakeModel probMakeModel = EnumExcelMakeModel.ByCell;
            if (XafUtils.Test_BdsSJY(CellBds))
            {
                // Only expressions that Test_BdsSJY accepts are evaluated, the same test
                // ZPPUBAUDGZDG_MakePro uses to choose the single-value path; for all others the
                // result stays empty.
                ReStr = ZPWordExcelFun.GetBDSText(CellBds, probMakeModel, EnumDateGS.YMDSpecial, EnumBDSDTCal.ForAudGS, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, null, string.Empty, string.Empty, string.Empty, string.Empty, 2);
            }
            return ReStr;
        }

        //在合同审计项目中，我们使用的word公式域，和excel公式域还是不能统一的问题。这是因为合同审计项目中，数据在会计科目余额表中配置对象
        //联锁关系的问题，在我们的合同审计项目中部分是存在的。所以我们这里有这个帮助，在其他地方一定要注意
        //帮助文档中也要强调这个低问题
        public static void Fields_To_Values(RichEditControl control)
        {

            // Both the control and its document are put into update mode, and the two finally
            // blocks end them in reverse order even if a step throws.
            control.BeginUpdate();
            try
            {
                Document document = control.Document;
                document.BeginUpdate();
                try
                {
                    DevExpress.XtraRichEdit.API.Native.FieldCollection documentFields = document.Fields;
                    int fieldCou = documentFields.Count;
                    List<Field> tmp_Fields = new List<Field>();

                    // Walks from the last field to the first, so tmp_Fields holds the fields in
                    // reverse document order and both later loops handle them in that order.
                    for (int index = fieldCou - 1; index >= 0; index--)
                    {
                        Field field = documentFields[index];
                        string fildCode = document.GetText(field.CodeRange);
                        if (string.IsNullOrEmpty(fildCode) == false)
                        {

                            // A field is skipped only when its code holds both "DOCVARIABLE" and
                            // "XXX"; every other field with non-empty code, DOCVARIABLE or not, is
                            // kept and switched to show its result.
                            if (fildCode.Contains("DOCVARIABLE") == false || fildCode.Contains("XXX") == false)
                            {
                                field.ShowCodes = false;
                                tmp_Fields.Add(field);
                            }
                        }
                    }

                    //第一次循环，把它全部置空
                    //就是说Word文档的显示字段在没有变量输入时，字段显示空。在有变量时才显示
                    //查阅DocVariable帮助，可以找到答案
                    foreach (var item in tmp_Fields)
                    {
                        // The variable name is the whole field code after "DOCVARIABLE" is removed
                        // and the rest is trimmed, switches included, so it matches what the field
                        // itself looks up.
                        string fieldCode = document.GetText(item.CodeRange);
                        if (string.IsNullOrEmpty(fieldCode) == false)
                        {
                            // Replace removes every occurrence of the keyword, not only the
                            // leading one.
                            string fildCode = fieldCode.Replace("DOCVARIABLE", "");
                            fildCode = fildCode.Trim();
                            if (string.IsNullOrEmpty(fildCode) == false)
                            {
                                string VariableName = fildCode;
                                // Each variable is set to empty, created if missing, so a field
                                // with no value yet shows nothing instead of keeping an old
                                // result.
                                if (document.Variables[VariableName] == null)
                                {
                                    document.Variables.Add(VariableName, string.Empty);
                                }
                                else
                                {
                                    document.Variables[VariableName] = string.Empty;
                                }
                                // All fields are refreshed after every variable change, so the
                                // document shows the cleared values before the second loop reads
                                // any text.
                                documentFields.Update();
                            }
                        }
                    }

                    //第二次循环中，计算BDS赋值
                    //是先清空，在编辑。有这个必要，字段计算的结果一定是准确的
                    foreach (var item in tmp_Fields)
                    {
                        string fieldCode = document.GetText(item.CodeRange);
                        if (string.IsNullOrEmpty(fieldCode) == false)
                        {
                            string fildCode = fieldCode.Replace("DOCVARIABLE", "");
                            fildCode = fildCode.Trim();
                            if (string.IsNullOrEmpty(fildCode) == false)
                            {
                                // Narrows the code to the expression between the backslash and the
                                // format switch, the same extraction ZPPUBAUDGZDG_MakePro uses for
                                // merge fields.
                                fildCode = ZPUtilsCore.ZPGetMSStrFromTO(fildCode, @"\", @"\*");
                                if (string.IsNullOrEmpty(fildCode) == false && fildCode.Contains("@") && fildCode.Contains("(") && fildCode.Contains(")"))
                                {
                                    //我们增加额后缀
                                    fildCode = fildCode.Trim();
                                    // The "XXX" variable stores the length of the text last
                                    // inserted for this expression; for "@A(1)" it is named
                                    // "@A(1)XXX".
                                    string VariableName = fildCode + "XXX";

                                    //这个参数是对标准格式的改变
                                    object outobject = null;
                                    // The WinExcel module evaluates the expression by name; a null
                                    // result is turned into text by ZPObjToString before it is
                                    // compared or inserted.
                                    ZPUtilsFun.ZP_GetObject(EnumDll.WinExcel, "BDS_Word_Cal", fildCode, ref outobject);
                                    string Val_Str = ZPUtilsCore.ZPObjToString(outobject);

                                    // New text is placed at the start of the field's range, and
                                    // earlier text for the same expression is expected to start
                                    // there too.
                                    DocumentPosition currentPosition = item.Range.Start;
                                    if (document.Variables[VariableName] != null)
                                    {
                                        // The stored length is read back through Convert.ToInt16;
                                        // if it was 8, the eight characters from the field start
                                        // are taken as the old value.
                                        int LengthVal = Convert.ToInt16(ZPUtilsCore.ZPObjToString(document.Variables[VariableName]));
                                        DocumentRange tmp_DocumentRange = document.CreateRange(currentPosition, LengthVal);
                                        string old_Val_Str = document.GetText(tmp_DocumentRange);

                                        // If the text already in place equals the new value, the
                                        // document is left alone for this field.
                                        if (Val_Str.Equals(old_Val_Str))
                                        {
                                            continue;
                                        }
                                        else
                                        {
                                            // The stored value is set to the new length, so later
                                            // runs read the span of the text inserted now.
                                            document.Variables[VariableName] = Val_Str.Length;
                                            document.Delete(tmp_DocumentRange);
                                        }
                                    }
                                    else
                                    {
                                        // A first run has no earlier text to remove, so it only
                                        // records the length; inserting "1,200.00" stores 8.
                                        document.Variables.Add(VariableName, Val_Str.Length);
                                    }

                                    // Runs both for a first insert and after old text of a
                                    // different length was deleted.
                                    document.InsertText(currentPosition, Val_Str);
                                }
                            }
                        }
                    }
                }
                finally
                {
                    // Ending the document update before the control's makes the document changes
                    // visible to the control when it redraws.
                    document.EndUpdate();
                }
            }
            finally
            {
                control.EndUpdate();
            }
        }

        //为了解决全部开启与全部关闭问题，我改变了操作模式
        public static void Fields_Cal_Pro(RichEditControl richEditControl)
        {

            // Same update bracketing as Fields_To_Values, ended in finally blocks.
            richEditControl.BeginUpdate();
            try
            {
                Document document = richEditControl.Document;
                document.BeginUpdate();
                try
                {
                    FieldCollection documentFields = document.Fields;
                    // Walks the fields from last to first; the variables set here are keyed by
                    // expression, so the order does not change the values.
                    for (int index = documentFields.Count - 1; index >= 0; index--)
                    {
                        Field field = documentFields[index];
                        string fldCode = document.GetText(field.CodeRange);
                        if (string.IsNullOrEmpty(fldCode) == false)
                        {
                            fldCode = fldCode.Trim();
                            // Only fields whose trimmed code starts with DOCVARIABLE are
                            // evaluated; merge fields and others are left alone.
                            if (fldCode.StartsWith("DOCVARIABLE"))
                            {
                                // The remaining text is used both as the expression to evaluate
                                // and as the variable key, with no backslash extraction unlike
                                // Fields_To_Values.
                                string expressionStr = fldCode.Replace("DOCVARIABLE", "");
                                expressionStr = expressionStr.Trim();
                                string tmpRuKey = expressionStr;
                                //这个参数是对标准格式的改变
                                object outobject = null;
                                // The result object is stored as it is, not turned into text
                                // first, so the field shows whatever the variable value renders
                                // as.
                                ZPUtilsFun.ZP_GetObject(EnumDll.WinExcel, "BDS_Word_Cal", expressionStr, ref outobject);

                                // Creates the variable on first use and overwrites it afterwards,
                                // so repeated runs keep one variable per expression.
                                if (richEditControl.Document.Variables[tmpRuKey] == null)
                                {
                                    richEditControl.Document.Variables.Add(tmpRuKey, outobject);
                                }
                                else
                                {
                                    richEditControl.Document.Variables[tmpRuKey] = outobject;
                                }
                                // Refreshing after each variable change makes the DOCVARIABLE
                                // field results show the newly computed value.
                                documentFields.Update();
                            }
                        }
                    }
                }
                finally
                {
                    document.EndUpdate();
                }
            }
            finally
            {
                richEditControl.EndUpdate();
            }
        }

        #region 入口函数
        public static void ZPPUBAUDGZDG_MakePro(EnumExcelMakeModel ExcelMakeModel, string impTypeName, string impSrcOid, string TaoDaMBTypeName, string ZPPUBGZDGTPLBaseClassOid, Document document, DocumentRange impSelection)
        {
            string curWarning = string.Empty;

            // A separate object space used to find the source object, to set global parameters and
            // to read template items while the document is filled.
            IObjectSpace curObjectSpace = ZpmainRemoteClient.ZPApplication.CreateObjectSpace();
            string curGCriteria = string.Empty;

            // The column maps are static and shared with ZPWordExcelSYJ; clearing them here means
            // the first table expression of this run fills them and later table expressions in the
            // same run reuse them.
            ZPWordExcelSYJ.ColFieldDictionary.Clear();
            ZPWordExcelSYJ.ColDisCaptionDictionary.Clear();

            //增加判断为了实现传入附注（底稿）对象的功能
            string TmpImpTypeName = impTypeName;
            string TmpImpSrcOid = impSrcOid;
            // A preview object is not a data source itself, so the template type and template base
            // class key are used in its place.
            if (impTypeName == "pellavel.Module.pub.ZPPUBDocPreView")
            {
                TmpImpTypeName = TaoDaMBTypeName;
                TmpImpSrcOid = ZPPUBGZDGTPLBaseClassOid;
            }

            ZPLiteBase curActiveObject = null;
            // Both a type name and a key are needed to look up the source object by Oid.
            if (!string.IsNullOrEmpty(TmpImpSrcOid) && !string.IsNullOrEmpty(TmpImpTypeName))
            {
                curGCriteria = "Oid=?";
                curActiveObject = (ZPLiteBase)curObjectSpace.FindObject(ZPUtilsEnum.ZPGetStrType_Pro(TmpImpTypeName), CriteriaOperator.Parse(curGCriteria, TmpImpSrcOid));
            }

            // Falls back to the template type looked up with the caller's original key, and then
            // forces the template mode; this only runs if the first lookup found nothing.
            if (curActiveObject == null && !string.IsNullOrEmpty(TaoDaMBTypeName))
            {
                curGCriteria = "Oid=?";
                curActiveObject = (ZPLiteBase)curObjectSpace.FindObject(ZPUtilsEnum.ZPGetStrType_Pro(TaoDaMBTypeName), CriteriaOperator.Parse(curGCriteria, impSrcOid));
                ExcelMakeModel = EnumExcelMakeModel.TaoDa;
            }

            // The global-parameter helper below receives the source object and may change
            // ExcelMakeModel through its ref argument, so the mode tested further down can differ
            // from the one passed in.
            string expstr = string.Empty;
            //curActiveObject为当前编辑的对象，如果curActiveObject为空，公式将出错！
            ZPUtilsShare.ZPPUBGZDG_GVar_Pro(TmpImpTypeName, curActiveObject, ref expstr, ref ExcelMakeModel);

            // When a current collection record is set, the audHZGL module sets its global
            // parameters from it, always in template mode.
            if (GVar.SVar.CurrentZPPUBAUDHZGLOid != Guid.Empty)
            {
                //通过远程机构设置全局参数
                ZPUtilsFun.ZP_GetObject(EnumDll.audHZGL, "HZGL_SetPro", curObjectSpace, GVar.SVar.CurrentZPPUBAUDHZGLOid.ToString(), EnumExcelMakeModel.TaoDa);
            }

            // Without a source object the expressions cannot be evaluated, so the method returns
            // after the global setup and before touching the document.
            if (curActiveObject == null)
            {
                return;
            }

            try
            {
                List<Field> tmp_Fields = new List<Field>();
                // In the two selection modes only fields whose code lies wholly inside
                // impSelection are handled, so impSelection must not be null there.
                if (ExcelMakeModel == EnumExcelMakeModel.PartSelText || ExcelMakeModel == EnumExcelMakeModel.PartSelStage)
                {
                    foreach (var item in document.Fields)
                    {
                        if (item.CodeRange.Start >= impSelection.Start && item.CodeRange.End <= impSelection.End)
                        {
                            tmp_Fields.Add(item);
                        }
                    }
                }
                else
                {
                    foreach (var item in document.Fields)
                    {
                        tmp_Fields.Add(item);
                    }
                }

                string cellBdsEXZ = string.Empty;
                string makeStr = string.Empty;

                // A first pass hands every merge-field expression to HZGL_CHJJ_SetPro before any
                // field is filled, so settings drawn from all expressions are in place for the
                // second pass.
                foreach (Field field in tmp_Fields)
                {
                    cellBdsEXZ = ZPUtilsZPWord.Get_ZPWord_MergeFieldBDS(document, field);
                    if (!string.IsNullOrEmpty(cellBdsEXZ))
                    {
                        ZPUtilsBDS.HZGL_CHJJ_SetPro(curObjectSpace, cellBdsEXZ, ExcelMakeModel);
                    }
                }

                foreach (Field field in tmp_Fields)
                {
                    string fildCode = document.GetText(field.CodeRange);
                    // As in ZPPUBAUDFZ_DelTable_Pro, only codes starting with " MERGEFIELD" are
                    // filled, and the expression is the text between the backslash and the format
                    // switch.
                    if (fildCode.StartsWith(" MERGEFIELD"))
                    {
                        cellBdsEXZ = ZPUtilsCore.ZPGetMSStrFromTO(fildCode, @"\", @"\*");
                        if (!string.IsNullOrEmpty(cellBdsEXZ))
                        {
                            ZPUtils.CellBds_Pro(ref cellBdsEXZ);
                            if (cellBdsEXZ.Contains("@") && cellBdsEXZ.Contains("(") && cellBdsEXZ.Contains(")"))
                            {
                                // Continuation fields are not filled on their own; they are filled
                                // while their table's main field is handled below.
                                if (cellBdsEXZ.IndexOf("@续上") >= 0)
                                {
                                    continue;//这个是Excel中的处理
                                }
                                //判断公式意义--如果是数学公式直接输入
                                if (XafUtils.Test_BdsSJY(cellBdsEXZ))
                                {
                                    // Single-value path: the expression is turned into text in the
                                    // current mode and written as the field result.
                                    makeStr = ZPWordExcelFun.GetBDSText(cellBdsEXZ, ExcelMakeModel, EnumDateGS.YMDSpecial, EnumBDSDTCal.ForAudGS, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, null, string.Empty, string.Empty, string.Empty, string.Empty, 2);
                                    // The new text goes in at the start of the old result and the
                                    // old result range is then deleted, so only the new value
                                    // remains.
                                    DocumentRange ReDocumentRange = field.ResultRange;
                                    document.InsertText(ReDocumentRange.Start, makeStr);
                                    document.Delete(ReDocumentRange);
                                }
                                else
                                {
                                    // Table path: the field must sit inside a table cell; its row
                                    // becomes the first data row and its row's cell count limits
                                    // how many columns are written.
                                    int mergeCol = 0;
                                    DocumentPosition currentPosition = field.Range.Start;
                                    Table curTable = document.Tables.GetTableCell(currentPosition).Table;
                                    TableCell curTableCell = document.Tables.GetTableCell(currentPosition);
                                    int startRow = curTableCell.Row.Index;
                                    int tmpStartRow = curTableCell.Row.Index;
                                    int allCols = curTable.Rows[startRow].Cells.Count;
                                    int allRows = curTable.Rows.Count;
                                    int OldNum = 1;
                                    int TmpRowNum = 0;
                                    bool LastRowChanged = false;
                                    Field MergeField = null;
                                    // Looks for a continuation field in the same table; if there
                                    // are several, the last one found sets MergeField and
                                    // TmpRowNum.
                                    foreach (Field TField in ZPUtilsZPWord.Get_Table_Fields(document, curTable))
                                    {
                                        string QuyuBDS = ZPUtilsZPWord.Get_ZPWord_MergeFieldBDS(document, TField);
                                        if (!string.IsNullOrEmpty(QuyuBDS) && QuyuBDS.IndexOf("@续上") >= 0)
                                        {
                                            LastRowChanged = true;
                                            MergeField = TField;
                                            TmpRowNum = document.Tables.GetTableCell(TField.Range.Start).Row.Index;
                                        }
                                    }

                                    // Parses the expression into a record that carries the
                                    // template, the row cap, the totals flag and the amount unit
                                    // used below; a null result leaves this field as it is.
                                    ZPPUBQSGSBDS_JX curZPPUBQSGSBDS_JX = ZPUtilsBDS_JXQS.ZPPUBQSGSBDS_JX_Pro(curObjectSpace, cellBdsEXZ, true);

                                    if (curZPPUBQSGSBDS_JX != null)
                                    {
                                        if (LastRowChanged)
                                        {
                                            // With the start row at 1 and the "@续上" row at 6,
                                            // OldNum is 6 - 1 - 1 = 4. A negative result is
                                            // replaced by 2 further down.
                                            OldNum = TmpRowNum - tmpStartRow - 1;
                                        }
                                        else
                                        {
                                            // Without continuation, the data rows run from the
                                            // start row to the last row, less one for a totals
                                            // row; with 10 rows and the field in row 2 that gives
                                            // 7, or 8 when HJBZ is false.
                                            OldNum = allRows - tmpStartRow - 1;
                                            if (!curZPPUBQSGSBDS_JX.HJBZ)
                                            {
                                                OldNum += 1;
                                            }
                                        }

                                        // Expressions that fail this check are skipped before any
                                        // data is loaded.
                                        if (ZPUtilsOffice.Test_ZPPUBQSGSBDS_JX(curZPPUBQSGSBDS_JX, ExcelMakeModel, curObjectSpace) == false)
                                        {
                                            continue;
                                        }

                                        //这里为PartStage、PartText模式单独取值--注意啊--下面是Word和Excel的个性化代码
                                        if (ExcelMakeModel == EnumExcelMakeModel.PartStage || ExcelMakeModel == EnumExcelMakeModel.PartText)
                                        {
                                            //这边要先有科目才行啊
                                            if (string.IsNullOrEmpty(curZPPUBQSGSBDS_JX.SelKmdm))
                                            {
                                                continue;
                                            }

                                            // The code chosen by the expression must have an entry
                                            // in ZPWordExcelSYJ.plObjectDictionary, otherwise this
                                            // field is skipped.
                                            if (ZPWordExcelSYJ.plObjectDictionary.ContainsKey(curZPPUBQSGSBDS_JX.SelKmdm) == false)
                                            {
                                                continue;
                                            }
                                            ZPPUBFZTPLitem tmpFZTPLitem = null;
                                            // In PartStage mode the entry is a note record, and
                                            // its ZPPUBAUDFZThrees collection becomes the shared
                                            // current collection.
                                            if (ExcelMakeModel == EnumExcelMakeModel.PartStage)
                                            {
                                                ZPPUBAUDFZ tmpZPPUBAUDFZ = (ZPPUBAUDFZ)(ZPWordExcelSYJ.plObjectDictionary[curZPPUBQSGSBDS_JX.SelKmdm]);
                                                ZPWordExcelSYJ.curXPBaseCollection = tmpZPPUBAUDFZ.ZPPUBAUDFZThrees;
                                                tmpFZTPLitem = tmpZPPUBAUDFZ.ZPPUBFZTPLitem;
                                            }
                                            else if (ExcelMakeModel == EnumExcelMakeModel.PartText)
                                            {
                                                // In PartText mode the audHBBB module returns the
                                                // collection and template item for the entry; a null
                                                // collection skips the field.
                                                object tmpZPPUBAUDHBBBFZ = ZPWordExcelSYJ.plObjectDictionary[curZPPUBQSGSBDS_JX.SelKmdm];
                                                object tmpXPBaseCollection = null;
                                                object pTmpFZTPLitem = null;
                                                ZPUtilsFun.ZP_GetObject(EnumDll.audHBBB, "HBBBFZ_Value", tmpZPPUBAUDHBBBFZ, ref tmpXPBaseCollection, ref pTmpFZTPLitem);
                                                if (tmpXPBaseCollection != null)
                                                {
                                                    ZPWordExcelSYJ.curXPBaseCollection = (XPBaseCollection)tmpXPBaseCollection;
                                                    tmpFZTPLitem = (ZPPUBFZTPLitem)pTmpFZTPLitem;
                                                }
                                                else
                                                {
                                                    continue;
                                                }
                                            }

                                            // Rows are written in SeqId order, so table rows
                                            // follow the record sequence.
                                            SortingCollection Sorting = new SortingCollection();
                                            Sorting.Add(ZPUtilsCore.SeqIdSort());
                                            ZPWordExcelSYJ.curXPBaseCollection.Sorting = Sorting;
                                            // Member values below are read through the
                                            // ZPPUBAUDFZThree type info, matching the collection
                                            // set up in these two modes.
                                            ZPWordExcelSYJ.collectclassInfo = DevExpress.ExpressApp.XafTypesInfo.Instance.FindTypeInfo(typeof(ZPPUBAUDFZThree));
                                            ZPWordExcelSYJ.ZPPUBFZTPLitem_ColField_Pro(tmpFZTPLitem, 1, 1);
                                        }
                                        else
                                        {
                                            // Every other mode lets ZPWordExcelSYJ load the
                                            // records for the parsed expression into the shared
                                            // current collection.
                                            ZPWordExcelSYJ.Excel_QUTC_MakePro(curObjectSpace, curZPPUBQSGSBDS_JX, ExcelMakeModel);
                                        }

                                        // Nothing is written when the shared collection is missing
                                        // or empty.
                                        if (ZPWordExcelSYJ.curXPBaseCollection == null || ZPWordExcelSYJ.curXPBaseCollection.Count == 0)
                                        {
                                            continue;
                                        }

                                        // A negative count of available rows is turned into 2, as
                                        // the existing comment above notes.
                                        if (OldNum < 0)
                                        {
                                            OldNum = 2;//凡是引用源都会多一行
                                        }

                                        if (ZPWordExcelSYJ.curXPBaseCollection.Count == 0)
                                        {
                                            continue;
                                        }
                                        // The number of records to write is capped at MaxJLS only
                                        // when MaxJLS is above 1; with 30 records and a cap of 20,
                                        // 20 are written, and a cap of 0 or 1 means no limit.
                                        int allJLS = ZPWordExcelSYJ.curXPBaseCollection.Count;
                                        if (curZPPUBQSGSBDS_JX.MaxJLS > 1)
                                        {
                                            if (allJLS > curZPPUBQSGSBDS_JX.MaxJLS)
                                            {
                                                allJLS = curZPPUBQSGSBDS_JX.MaxJLS;
                                            }
                                        }

                                        ZPUtilsCore.DisplayMsg(string.Concat("正在填充内置Word公式对应的数据：", curZPPUBQSGSBDS_JX.BDS));
                                        int addLine = 0;
                                        // Rows are inserted only when there are more records than
                                        // existing rows. With allJLS 12 and OldNum 7, five rows
                                        // are added after startRow. addLine becomes the number of
                                        // rows added.
                                        if (allJLS > OldNum)
                                        {
                                            int AllNum = allJLS - OldNum;
                                            addLine = AllNum;
                                            // With continuation, each row inserted after the start
                                            // row is matched by a row appended at the table end,
                                            // so the continuation block also gets room for the
                                            // extra records.
                                            if (LastRowChanged)
                                            {
                                                for (int cou_I = 0; cou_I < AllNum; cou_I++)
                                                {
                                                    curTable.Rows.InsertAfter(startRow);
                                                    curTable.Rows.Append();
                                                }
                                            }
                                            else
                                            {
                                                for (int cou_I = 0; cou_I < AllNum; cou_I++)
                                                {
                                                    curTable.Rows.InsertAfter(startRow);
                                                }
                                            }
                                        }

                                        // mergeCol counts template columns here to decide which
                                        // map each one goes into, and later counts target table
                                        // columns.
                                        mergeCol = 0;
                                        // The continuation map is rebuilt for every table
                                        // expression, while the main map is shared and only filled
                                        // if still empty.
                                        ZPWordExcelSYJ.QYColFieldDictionary.Clear();
                                        if (ZPWordExcelSYJ.ColFieldDictionary.Count == 0)
                                        {
                                            SortingCollection tmpSorting = new SortingCollection();
                                            // Template items are taken in ExcelCol order, so the
                                            // first mapped entry is the lowest Excel column.
                                            tmpSorting.Add(new SortProperty("ExcelCol", DevExpress.Xpo.DB.SortingDirection.Ascending));
                                            curZPPUBQSGSBDS_JX.ZPPUBQSGSMb.ZPPUBQSGSMbItems.Sorting = tmpSorting;
                                            foreach (ZPPUBQSGSMbItem item in curZPPUBQSGSBDS_JX.ZPPUBQSGSMb.ZPPUBQSGSMbItems)
                                            {
                                                if (ZPWordExcelSYJ.ColFieldDictionary.ContainsKey((int)item.ExcelCol) == false)
                                                {
                                                    string colField = string.Empty;
                                                    // A template item without a valid return column
                                                    // stops the whole run: the message is shown and the
                                                    // method returns, with the finally block clearing
                                                    // the progress message.
                                                    if (item.ZPPUBWNCXTableItem == null || item.ZPPUBWNCXTableItem.Oid == Guid.Empty)
                                                    {
                                                        ZPUtilsCore.ZPShowErrMessage("Guid错误！请重新选择“数据源返回栏目”：" + curZPPUBQSGSBDS_JX.ZPPUBQSGSMb);
                                                        return;//我们这边的数据和Excel中可能会有不一致的地方，这个需要进一步发现
                                                    }
                                                    if (item.ZPPUBWNCXTableItem != null)
                                                    {
                                                        colField = ZPUtilsXPO.Get_ZPPUBWNCXTableItem_MemberName(item.ZPPUBWNCXTableItem);
                                                    }
                                                    // With continuation, the first template column goes
                                                    // to both maps, later ones up to allCols go to the
                                                    // main map and those beyond allCols only to the
                                                    // continuation map.
                                                    if (LastRowChanged)
                                                    {
                                                        if (mergeCol == 0)
                                                        {
                                                            ZPWordExcelSYJ.QYColFieldDictionary.Add((int)item.ExcelCol, colField);
                                                        }
                                                        // Uses <= so one more column than the table row
                                                        // width still goes to the main map.
                                                        if (mergeCol <= allCols)
                                                        {
                                                            ZPWordExcelSYJ.ColFieldDictionary.Add((int)item.ExcelCol, colField);
                                                        }
                                                        else if (mergeCol > allCols)
                                                        {
                                                            ZPWordExcelSYJ.QYColFieldDictionary.Add((int)item.ExcelCol, colField);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // Without continuation every template column goes to
                                                        // the main map, keyed by its Excel column so a
                                                        // repeated column is added only once.
                                                        ZPWordExcelSYJ.ColFieldDictionary.Add((int)item.ExcelCol, colField);
                                                    }
                                                    mergeCol++;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // When the main map was already filled by an earlier
                                            // table expression, the continuation map is rebuilt
                                            // from it with the same split: the first entry plus
                                            // those past allCols.
                                            if (LastRowChanged)
                                            {
                                                foreach (KeyValuePair<int, string> item in ZPWordExcelSYJ.ColFieldDictionary)
                                                {
                                                    if (mergeCol == 0 || mergeCol > allCols)
                                                    {
                                                        ZPWordExcelSYJ.QYColFieldDictionary.Add(item.Key, item.Value);
                                                    }
                                                    mergeCol++;
                                                }
                                            }
                                        }
                                        // RowsCount is the table row being written and m the
                                        // number of records written so far.
                                        int RowsCount = startRow;
                                        int m = 0;
                                        string makeString = string.Empty;
                                        foreach (XPBaseObject ZPPUBLiteObject in ZPWordExcelSYJ.curXPBaseCollection)
                                        {
                                            mergeCol = 0;
                                            // Records whose ZPPUBSYSFlag is 5 take a row but write
                                            // nothing, and they are not counted in m, so they do
                                            // not use up the MaxJLS cap.
                                            if (ZPPUBLiteObject.GetType().IsSubclassOf(typeof(ZPLiteBase)) && ((ZPLiteBase)ZPPUBLiteObject).ZPPUBSYSFlag == 5)//重要
                                            {
                                                RowsCount = RowsCount + 1;
                                                continue;
                                            }
                                            foreach (KeyValuePair<int, string> item in ZPWordExcelSYJ.ColFieldDictionary)
                                            {
                                                string columnsField = item.Value;
                                                // A mapping with no field name is skipped without
                                                // advancing mergeCol, so the next mapped field is
                                                // written into that table column instead.
                                                if (string.IsNullOrEmpty(columnsField))
                                                {
                                                    continue;
                                                }
                                                // For the SeqId column with PreMB numbering the
                                                // written value is the running count, 1 for the
                                                // first record written, instead of the stored SeqId.
                                                if (columnsField.Equals("SeqId") && curZPPUBQSGSBDS_JX.MBSeqID == EnumMBSeqID.PreMB)
                                                {
                                                    makeString = (m + 1).ToString();
                                                }
                                                else
                                                {
                                                    // Other values are read as display text, with the
                                                    // amount unit from the expression applied.
                                                    makeString = ZPUtilsObj.GetMemberDisValue(EnumDateGS.YMDSpecial, curZPPUBQSGSBDS_JX.JEDW, true, ZPPUBLiteObject, ZPWordExcelSYJ.collectclassInfo, columnsField).ToString();
                                                }
                                                // An empty value leaves the cell untouched but still
                                                // moves to the next column.
                                                if (string.IsNullOrEmpty(makeString) == false)
                                                {
                                                    TableCell tmpTableCellE = null;
                                                    try
                                                    {
                                                        // If the row or column does not exist, the value is
                                                        // dropped and the column index is not advanced.
                                                        tmpTableCellE = curTable.Cell(RowsCount, mergeCol);
                                                    }
                                                    catch
                                                    {
                                                        continue;
                                                    }

                                                    if (tmpTableCellE != null)
                                                    {
                                                        // Only the first cell of the start row is given the
                                                        // merge field itself; every other cell is written
                                                        // without a field.
                                                        if (mergeCol == 0 && RowsCount == startRow)
                                                        {
                                                            ZPUtilsZPWord.Cell_Set_Value(document, tmpTableCellE, makeString, field);
                                                        }
                                                        else
                                                        {
                                                            ZPUtilsZPWord.Cell_Set_Value(document, tmpTableCellE, makeString, null);
                                                        }
                                                    }
                                                }
                                                mergeCol++;
                                                // Columns beyond the table row width are never
                                                // written.
                                                if (mergeCol >= allCols)
                                                {
                                                    break;
                                                }
                                            }
                                            m++;
                                            // Stops once allJLS records have been written; the
                                            // last row index is not advanced after the final
                                            // record.
                                            if (m >= allJLS)
                                            {
                                                break;
                                            }
                                            RowsCount = RowsCount + 1;
                                        }

                                        if (LastRowChanged)
                                        {
                                            // The continuation block is filled from the same
                                            // records, starting again at record number 1.
                                            m = 0;
                                            // The "@续上" rows begin at the row that held that
                                            // field, moved down by addLine, the count of rows added.
                                            // The check below only matters if addLine were ever
                                            // negative.
                                            RowsCount = TmpRowNum + addLine;

                                            if (RowsCount < TmpRowNum)
                                            {
                                                RowsCount = TmpRowNum;
                                            }

                                            //替换特殊行--同理
                                            foreach (XPBaseObject ZPPUBLiteObject in ZPWordExcelSYJ.curXPBaseCollection)
                                            {
                                                // This loop has no allJLS limit and, unlike the main
                                                // loop, writes values even when they are empty.
                                                mergeCol = 0;
                                                if (ZPPUBLiteObject.GetType().IsSubclassOf(typeof(ZPLiteBase)) && ((ZPLiteBase)ZPPUBLiteObject).ZPPUBSYSFlag == 5)//重要
                                                {
                                                    RowsCount = RowsCount + 1;
                                                    continue;
                                                }
                                                // Uses only the continuation map, so the first
                                                // template column plus those past the main table
                                                // width go into the continuation rows.
                                                foreach (KeyValuePair<int, string> item in ZPWordExcelSYJ.QYColFieldDictionary)
                                                {
                                                    string columnsField = item.Value;
                                                    if (string.IsNullOrEmpty(columnsField))
                                                    {
                                                        continue;
                                                    }
                                                    if (columnsField.Equals("SeqId") && curZPPUBQSGSBDS_JX.MBSeqID == EnumMBSeqID.PreMB)
                                                    {
                                                        makeString = (m + 1).ToString();
                                                    }
                                                    else
                                                    {
                                                        makeString = ZPUtilsObj.GetMemberDisValue(EnumDateGS.YMDSpecial, curZPPUBQSGSBDS_JX.JEDW, true, ZPPUBLiteObject, ZPWordExcelSYJ.collectclassInfo, columnsField).ToString();
                                                    }
                                                    TableCell tmpTableCellE = null;
                                                    try
                                                    {
                                                        tmpTableCellE = curTable.Cell(RowsCount, mergeCol);
                                                    }
                                                    catch
                                                    {
                                                        continue;
                                                    }
                                                    if (tmpTableCellE != null)
                                                    {
                                                        // The first cell of the first continuation row is
                                                        // given the continuation field itself, the
                                                        // counterpart of the start-row cell in the main
                                                        // block.
                                                        if (mergeCol == 0 && RowsCount == (TmpRowNum + addLine))
                                                        {
                                                            ZPUtilsZPWord.Cell_Set_Value(document, tmpTableCellE, makeString, MergeField);
                                                        }
                                                        else
                                                        {
                                                            ZPUtilsZPWord.Cell_Set_Value(document, tmpTableCellE, makeString, null);
                                                        }
                                                    }
                                                    mergeCol++;
                                                    if (mergeCol >= allCols)
                                                    {
                                                        break;
                                                    }
                                                }
                                                // Each record moves down one continuation row, so
                                                // the records fill consecutive rows from TmpRowNum
                                                // plus addLine.
                                                m++;
                                                RowsCount = RowsCount + 1;
                                            }
                                        }

                                        //增加自动合计功能
                                        if (curZPPUBQSGSBDS_JX.HJBZ)
                                        {
                                            // Totals are added to the table only when the
                                            // expression asks for them.
                                            ZPUtilsZPWord.Word_Tables_Sum(document, curTable);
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
                // Clears the progress message even if a step above throws or the method returns
                // early.
                ZPUtilsCore.StopDisplayMsg();
            }

            if (!string.IsNullOrEmpty(curWarning))
            {
                ZPUtilsCore.ZPShowMessage(EnumPromptMessage.Warning, string.Empty, curWarning);
            }
        }
        #endregion

    }
}
