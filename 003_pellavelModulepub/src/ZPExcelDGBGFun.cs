/*
 * Rewrites date, person, period and name fields in a stored Excel or Word working paper, driven by
 * the option flags of a ZPPUBParaOther. Excel_DGBGQM_Pro reloads the document record into its own
 * object space and finds candidate formulas in cell comments or MERGEFIELD codes. It hands each
 * formula to Get_DGBG_BDSText, which passes "{{...}}" pieces or the whole text to
 * Get_DGBG_BDSString. That method scans @name(argument) tokens and, for the names "系统字段" and
 * "底稿字段", asks Get_DGBG_ZDSYS_Value for a value from the options or the current working-paper
 * record. A ref flag raised there decides whether a cell or field is overwritten and the content
 * re-stored.
 */
using System;
using pellavel.Module.audDB;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DevExpress.Xpo;
using DevExpress.ExpressApp;
using DevExpress.Data.Filtering;
using SpreadsheetGear;
using DevExpress.ExpressApp.Xpo;
using DevExpress.ExpressApp.Model;
using System.Runtime.InteropServices;
using DevExpress.ExpressApp.DC;

namespace pellavel.Module.pub
{
    public class ZPExcelDGBGFun
    {


        /// <summary>
        /// Runs the same scan-and-replace on two storage forms. Excel content is edited in memory
        /// with SpreadsheetGear. Any other DocType is written to a temporary file, edited through
        /// Word automation and read back. In both branches the record is fetched again by Oid in a
        /// new object space, so the commit covers only this document, and CalOK is set when content
        /// is replaced.
        /// </summary>
        public static void Excel_DGBGQM_Pro(ZPPUBDocFileData impZPPUBDocFileData, string scaption, ZPPUBParaOther curZPPUBParaOther)
        {
            //审定表被锁定时，不允许对审定表进行以下操作
            if (ZPUtilsOther.Test_SYB_Aud(GVar.SVar.ZPAUDAccountEndYear, GVar.SVar.ZPAUDAccountEndMonth))
            {
                // When Test_SYB_Aud reports the current end year and month, nothing is changed and
                // no progress message is shown.
                return;
            }

            //处理
            ZPUtilsCore.DisplayMsg("正在后台批量变更编制信息:" + impZPPUBDocFileData.Remark + " " + scaption);

            // Set once any cell or field is rewritten; the record's content is replaced and
            // committed only when it is true, so an untouched document keeps its original bytes.
            bool SaveBZ = false;
            string curCellVal;
            if (impZPPUBDocFileData.DocType == EnumDocType.Excel)
            {
                IObjectSpace curObjectSpace = ZpmainRemoteClient.ZPApplication.CreateObjectSpace();
                ZPPUBDocFileData curZPPUBDocFileData = curObjectSpace.GetObjectByKey<ZPPUBDocFileData>(impZPPUBDocFileData.Oid);
                // The workbook is built directly from the stored bytes, so this branch needs no
                // temporary file.
                IWorkbook book = Factory.GetWorkbookSet().Workbooks.OpenFromMemory(curZPPUBDocFileData.Content);

                // ExcelBarMode_Set runs before any formula is resolved, because Get_DGBG_BDSString
                // reads ZPUtils.ExcelBarMode to choose which record supplies the system field
                // values.
                ZPUtils.ExcelBarMode_Set(curZPPUBDocFileData);

                foreach (IWorksheet sheet in book.Worksheets)
                {
                    // Indexes are relative to the used range, so i and j start at zero even when
                    // the used area begins further down or to the right on the sheet.
                    IRange cells = ZPUtilAllExcel.Get_UsedRange(sheet);
                    IRange usedRange = ZPUtilAllExcel.Get_UsedRange(sheet);
                    int rowOffset = 0;
                    int colOffset = 0;
                    int rowCount = cells.RowCount;
                    int colCount = cells.ColumnCount;
                    for (int i = rowOffset; i < rowCount; i++)
                    {
                        for (int j = colOffset; j < colCount; j++)
                        {
                            IRange cell = cells[i, j];

                            // The formula is read from the cell comment, and the comment is never
                            // modified, so a later run with different options finds the same
                            // formula and can refresh the cell again.
                            if (cell.Comment != null)
                            {
                                curCellVal = cell.Comment.ToString();
                                if (!string.IsNullOrEmpty(curCellVal))
                                {
                                    // CellBds_Pro normalises the text in place; the cheap checks
                                    // for "@", "(" and ")" filter out ordinary notes before
                                    // Test_BdsSJY is asked.
                                    ZPUtils.CellBds_Pro(ref curCellVal);
                                    if (curCellVal.Contains("@") && curCellVal.Contains("(") && curCellVal.Contains(")") && XafUtils.Test_BdsSJY(curCellVal))
                                    {
                                        bool CalTextBZ = false;
                                        // CalTextBZ is passed as the BGBZ parameter, so it turns
                                        // true only when Get_DGBG_ZDSYS_Value took a value from
                                        // the options or the record; a formula that finds no
                                        // source leaves the cell unchanged.
                                        string curNewText = Get_DGBG_BDSText(curCellVal, EnumExcelMakeModel.BiaoTiChuLiHou, EnumDateGS.YMD, curZPPUBParaOther, ref CalTextBZ);

                                        if (CalTextBZ)
                                        {
                                            // The resolved text replaces the whole cell value,
                                            // including any result written by an earlier run.
                                            cell.Value = curNewText;

                                            SaveBZ = true;
                                        }
                                    }
                                }
                            }

                        }
                    }
                }
                if (SaveBZ)
                {
                    System.IO.MemoryStream ms = new System.IO.MemoryStream();
                    // Saved in the Excel8 format whatever format the record held before, and
                    // rewound so LoadFromStream reads from the start.
                    book.SaveToStream(ms, FileFormat.Excel8);
                    ms.Position = 0;

                    string fileName = impZPPUBDocFileData.FileName;
                    // Only the bare file name is handed to LoadFromStream, without any directory
                    // part the stored name may carry.
                    fileName = System.IO.Path.GetFileName(fileName);
                    curZPPUBDocFileData.LoadFromStream(fileName, ms);
                    curZPPUBDocFileData.CalOK = true;
                    curObjectSpace.CommitChanges();
                    book = null;
                }
            }
            else
            {
                IObjectSpace curObjectSpace = ZpmainRemoteClient.ZPApplication.CreateObjectSpace();
                ZPPUBDocFileData curZPPUBDocFileData = curObjectSpace.GetObjectByKey<ZPPUBDocFileData>(impZPPUBDocFileData.Oid);
                string strSrcTypeName = curZPPUBDocFileData.SrcTypeName;
                string strFileName = curZPPUBDocFileData.FileName;
                // GetMKEditFileName builds the temporary path from the source type, file name and
                // Oid; FileMode.Create overwrites any file already at that path.
                string strFilePath = ZPUtilsFile.GetMKEditFileName(strSrcTypeName, strFileName, curZPPUBDocFileData.Oid.ToString());

                FileStream fs = new FileStream(strFilePath, System.IO.FileMode.Create);
                BinaryWriter w = new BinaryWriter(fs);
                w.Write(curZPPUBDocFileData.Content);
                w.Close();
                fs.Close();

                // If the temporary file is not there, the method stops with an error message and
                // the record is left unchanged.
                if (!System.IO.File.Exists(strFilePath))
                {
                    ZPUtilsCore.ZPShowErrMessage("加载：本机不能创建临时文件：" + strFilePath);
                    return;
                }

                object missing = System.Reflection.Missing.Value;
                bool ReadOnly = false;
                object saveOption = null;
                Microsoft.Office.Interop.Word._Application word_object = null;

                Microsoft.Office.Interop.Word._Document wdDocument = null;

                // The class id is turned into a COM type and instantiated below; the object is
                // then used through the Word application interface.
                object objOpt_ActiveDoc = Type.GetTypeFromCLSID(new Guid("000209FF-0000-0000-C000-000000000046"));


                word_object = (Microsoft.Office.Interop.Word._Application)Activator.CreateInstance((Type)objOpt_ActiveDoc);
                // Any error while hiding the window is ignored so the batch carries on.
                try
                {
                    word_object.Visible = false; //设置word应用程序为不可见的   
                }
                catch
                {
                }
                // With alerts set to none, Word raises no dialog that would wait for the user
                // during the unattended run.
                word_object.DisplayAlerts = Microsoft.Office.Interop.Word.WdAlertLevel.wdAlertsNone;

                Microsoft.Office.Interop.Word.Documents wordDocuments = word_object.Documents;    //得到document的引用
                object objFilePath = strFilePath;
                object objReadOnly = ReadOnly;
                // The file is opened writable (objReadOnly is false) because it is saved in place
                // before its bytes are read back.
                wdDocument = wordDocuments.Open(ref objFilePath,
                                                ref missing,
                                                ref objReadOnly,
                                                ref missing,
                                                ref missing,
                                                ref missing,
                                                ref missing,
        ref missing,
        ref missing,
        ref missing,
        ref missing,
        ref missing,
        ref missing,
        ref missing,
        ref missing,
        ref missing);


                // These static settings publish the open document and its selection on
                // ZPUtilsOffice. Setting ExcelBarMode to WeditUpdFields makes Get_DGBG_BDSString
                // take system field values from the current ZPPUBAUDGZDG record instead of the
                // ZPPUBHBBBGZDG one.
                ZPUtilsOffice.DocType = EnumDocType.Word;
                ZPUtils.ExcelBarMode = EnumExcelBarMode.WeditUpdFields;
                ZPUtilsOffice.MSOfficeBZ = true;
                ZPUtilsOffice.wdDocument = (Microsoft.Office.Interop.Word.Document)wdDocument;
                ZPUtilsOffice.wordSelection = ZPUtilsOffice.wdDocument.Application.ActiveWindow.Selection;




                // 加载数据
                List<Microsoft.Office.Interop.Word.Field> curFieldsAr = new List<Microsoft.Office.Interop.Word.Field>();
                // The fields are copied into a list first, so the loop below works on a fixed set
                // even if writing a result changes the document's field collection.
                foreach (Microsoft.Office.Interop.Word.Field curField in wdDocument.Fields)
                {
                    curFieldsAr.Add(curField);
                }

                foreach (Microsoft.Office.Interop.Word.Field curField in curFieldsAr)
                {
                    string curFieldStr = curField.Code.Text;

                    // Only merge fields are handled; the prefix check includes the leading space
                    // of the field code text.
                    if (curFieldStr.StartsWith(" MERGEFIELD"))
                    {
                        // The formula is the part that ZPGetMSStrFromTO takes between a backslash
                        // and the "\*" switch of the field code.
                        curCellVal = ZPUtilsCore.ZPGetMSStrFromTO(curFieldStr, "\\", "\\*");

                        if (!string.IsNullOrEmpty(curCellVal))
                        {
                            ZPUtils.CellBds_Pro(ref curCellVal);
                            // Besides the checks used for Excel cells, formulas containing "@续上"
                            // are skipped here.
                            if (curCellVal.Contains("@") && curCellVal.Contains("(") && curCellVal.Contains(")") && curCellVal.IndexOf("@续上") < 0 && XafUtils.Test_BdsSJY(curCellVal))
                            {
                                bool CalTextBZ = false;
                                string curNewText = Get_DGBG_BDSText(curCellVal, EnumExcelMakeModel.BiaoTiChuLiHou, EnumDateGS.YMD, curZPPUBParaOther, ref CalTextBZ);

                                if (CalTextBZ)
                                {
                                    // Only the displayed result is replaced; the field code keeps
                                    // its formula, so the field can be updated again later.
                                    curField.Result.Text = curNewText;

                                    SaveBZ = true;
                                }
                            }
                        }
                    }
                }

                // The document is saved to the temporary file whether or not anything changed; the
                // bytes are read back only when SaveBZ is set.
                wdDocument.Save();

                wdDocument.Close(ref missing, ref missing, ref missing);
                word_object.Quit(ref saveOption, ref saveOption, ref saveOption);

                // Releasing both COM references and forcing a collection leaves no runtime wrapper
                // holding Word open after Quit.
                if (wdDocument != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(wdDocument);
                    wdDocument = null;
                }

                if (word_object != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(word_object);
                    word_object = null;
                }

                System.GC.Collect();


                if (SaveBZ)
                {
                    string newPath = strFilePath;
                    // The whole saved file is read into a byte array that becomes the record's new
                    // content.
                    fs = new System.IO.FileStream(strFilePath, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);
                    byte[] bt1 = new byte[fs.Length];
                    fs.Read(bt1, 0, bt1.Length);
                    fs.Close();


                    if (!System.IO.File.Exists(newPath))
                    {
                        ZPUtilsCore.ZPShowErrMessage("不能保存：本机不能创建临时文件：" + newPath);
                        return;
                    }

                    curZPPUBDocFileData.Content = bt1;
                    curZPPUBDocFileData.CalOK = true;
                    curObjectSpace.CommitChanges();
                }
            }
            // Closes the progress message opened at the start of the method.
            ZPUtilsCore.StopDisplayMsg();
        }
        public static string Get_DGBG_BDSText(string impBDS, EnumExcelMakeModel ExcelMakeModel, EnumDateGS impDateGS, ZPPUBParaOther curZPPUBParaOther, ref bool BGBZ)
        {
            string strText = impBDS;
            string strOldText = strText;
            // Shared by all passes and only ever set to true by Get_DGBG_BDSString. Once one
            // system field has been resolved, later pieces are no longer sent to the Excel
            // evaluator.
            bool CalTextBZ = false;
            for (int i = 1; i < 100; i++)
            {
                if (strText.IndexOf("{{") >= 0 && strText.IndexOf("}}") >= 0)
                {
                    string curFormula = ZPUtilsCore.ZPGetMSStrFromTO(strText, "{{", "}}");
                    if (curFormula.IndexOf("@") < 0)
                    {
                        break;
                    }

                    string curcurcur = Get_DGBG_BDSString(curFormula, ExcelMakeModel, impDateGS, ref CalTextBZ, curZPPUBParaOther, ref BGBZ);
                    string StrVal = curcurcur;
                    // A piece with no system field is treated as an Excel expression and replaced
                    // by its evaluated value. It becomes an empty string when it is empty or
                    // evaluates to null.
                    if (!CalTextBZ)
                    {
                        if (string.IsNullOrEmpty(curcurcur))
                        {
                            StrVal = "";
                        }
                        else
                        {
                            object tmpval = ZPUtilsCore.GetExcelEval(curcurcur, false);
                            if (tmpval != null)
                            {
                                StrVal = tmpval.ToString();
                            }
                            else
                            {
                                StrVal = "";
                            }
                        }
                    }
                    // Splices the value over the braces: the text before "{{", the value, then the
                    // text after "}}", as returned by the two helpers.
                    strText = ZPUtilsCore.ZPGetMSBegToStr(strText, "{{") + StrVal + ZPUtils.ZPGetMSStrStart(strText, "}}");
                    strOldText = strText;
                }
                else
                {
                    // Without braces, text that holds no "@" is already final.
                    if (strText.IndexOf("@") < 0)
                    {
                        break;
                    }

                    // The whole remaining text is resolved at once; strOldText keeps this resolved
                    // string as the result if evaluation returns null.
                    strText = Get_DGBG_BDSString(strText, ExcelMakeModel, impDateGS, ref CalTextBZ, curZPPUBParaOther, ref BGBZ);
                    strOldText = strText;
                    if (!CalTextBZ)
                    {
                        if (string.IsNullOrEmpty(strText))
                        {
                            // An empty resolution ends the method at once with the empty string.
                            return strOldText;
                        }
                        object curtmp = ZPUtilsCore.GetExcelEval(strText, false);
                        if (curtmp != null)
                        {
                            strOldText = curtmp.ToString();
                        }
                    }
                }

            }
            return strOldText;
        }
        public static string Get_DGBG_BDSString(string impBDS, EnumExcelMakeModel ExcelMakeModel, EnumDateGS impDateGS, ref bool CalTextBZ, ZPPUBParaOther curZPPUBParaOther, ref bool BGBZ)
        {
            string curName = string.Empty;
            string curSQS = string.Empty;
            string Resultstr = string.Empty;

            // iBeginYHPos holds the position of an open token's "@", and iEndYHPos that of its
            // "("; -1 means none yet.
            int iBeginYHPos = -1;
            int iEndYHPos = -1;
            for (int ii = 0; ii < impBDS.Length; ii++)
            {
                char c = impBDS[ii];
                if (c == '@')
                {
                    // A new "@" while a token is still open writes the unfinished token back as
                    // "@name(argument", without a closing parenthesis, before starting the new
                    // one. A bare "@" with no name is dropped.
                    if (iBeginYHPos >= 0)
                    {
                        if (!string.IsNullOrEmpty(curName))
                        {
                            Resultstr = Resultstr + "@" + curName;
                        }

                        if (!string.IsNullOrEmpty(curSQS))
                        {
                            Resultstr = Resultstr + "(" + curSQS;
                        }
                    }
                    curName = string.Empty;
                    curSQS = string.Empty;
                    iEndYHPos = -1;
                    iBeginYHPos = ii;
                }
                else if (c == '(')
                {
                    // Inside a token every "(" only marks where the argument starts and is itself
                    // dropped, so "@a((b)" reads the argument "b".
                    if (iBeginYHPos >= 0)
                    {
                        iEndYHPos = ii;
                    }
                    else
                    {
                        Resultstr += c;
                    }
                }
                else if (c == ')')
                {
                    // A ")" closes a token only after its "(" has been seen; otherwise it is
                    // copied as plain text and the token stays open.
                    if (iEndYHPos >= 0)
                    {
                        if (curName == "系统字段" || curName == "底稿字段")
                        {
                            CalTextBZ = true;

                            // Each resolved token opens its own object space to fetch the record
                            // whose members supply the values.
                            IObjectSpace curObjectSpace = ZpmainRemoteClient.ZPApplication.CreateObjectSpace();
                            // In ExcelMakeClass mode the values come from the ZPPUBHBBBGZDG record
                            // whose Oid is kept in GVar.SVar, and nothing is added when that Oid
                            // is empty. In any other mode they come from the current ZPPUBAUDGZDG
                            // record.
                            if (ZPUtils.ExcelBarMode == EnumExcelBarMode.ExcelMakeClass)
                            {
                                if (GVar.SVar.CurrentZPPUBHBBBGZDGOid != Guid.Empty)
                                {
                                    ZPLiteBase curZPPUBHBBBGZDG = (ZPLiteBase)curObjectSpace.GetObjectByKey(ZPUtilsEnum.ZPGetClassType_Add(EnumClass.ZPPUBHBBBGZDG), GVar.SVar.CurrentZPPUBHBBBGZDGOid);
                                    Resultstr = Resultstr + Get_DGBG_ZDSYS_Value(ExcelMakeModel, impDateGS, XafTypesInfo.Instance.FindTypeInfo(ZPUtilsEnum.ZPGetClassType(EnumClass.ZPPUBHBBBGZDG)), curZPPUBHBBBGZDG, curSQS, curZPPUBParaOther, ref BGBZ);
                                }
                            }
                            else
                            {
                                ZPPUBAUDGZDG curZPPUBAUDGZDG = ((XPObjectSpace)curObjectSpace).Session.GetObjectByKey<ZPPUBAUDGZDG>(GVar.SVar.CurrentZPPUBAUDGZDGOid);
                                Resultstr = Resultstr + Get_DGBG_ZDSYS_Value(ExcelMakeModel, impDateGS, XafTypesInfo.Instance.FindTypeInfo(typeof(ZPPUBAUDGZDG)), curZPPUBAUDGZDG, curSQS, curZPPUBParaOther, ref BGBZ);
                            }
                        }

                        // Resetting all four state values ends the token, so the characters that
                        // follow are plain text again.
                        curName = string.Empty;
                        curSQS = string.Empty;
                        iBeginYHPos = -1;
                        iEndYHPos = -1;
                    }
                    else
                    {
                        Resultstr += c;
                    }
                }
                else
                {
                    if (iBeginYHPos >= 0)
                    {
                        if (iEndYHPos >= 0)
                        {
                            curSQS = curSQS + c;
                        }
                        else
                        {
                            curName = curName + c;
                        }
                    }
                    else
                    {
                        Resultstr += c;
                    }
                }
            }
            // A token still open when the text ends is not written to the result.
            return Resultstr;
        }


        /// <summary>
        /// Maps a token argument to its replacement text; an unknown or empty argument gives an
        /// empty string. Several keys respond only in xafbcnr mode. Values come from the record's
        /// members when PLBGBZXXBZ is set, or else from fixed values in the options, each behind
        /// its own flag. BGBZ is raised when a branch takes one of these sources, and only then
        /// does the caller write the result.
        /// </summary>
        public static string Get_DGBG_ZDSYS_Value(EnumExcelMakeModel ExcelMakeModel, EnumDateGS impDateGS, ITypeInfo classInfo, XPBaseObject curXPBaseObject, string qsFormula, ZPPUBParaOther curZPPUBParaOther, ref bool BGBZ)
        {
            string newtext = "";

            if (string.IsNullOrEmpty(qsFormula))
            {
                return newtext;
            }

            object propertyvalue = null;
            IMemberInfo mTeamId = null;

            // The value is copied from PLBGJZRQ as it is, with no date formatting.
            if (qsFormula == "截止日期" && curZPPUBParaOther.XAFDGBGMode == EnumXAFDGBGMode.xafbcnr)
            {
                if (curZPPUBParaOther.PLBGJZRQBZ)
                {
                    BGBZ = true;
                    newtext = curZPPUBParaOther.PLBGJZRQ;
                }
            }
            else if (qsFormula == "会计期间" && curZPPUBParaOther.XAFDGBGMode == EnumXAFDGBGMode.xafbcnr)
            {
                // This key is governed by the same PLBGJZRQBZ flag, but its text comes from
                // ZPGetAccSJQJ.
                if (curZPPUBParaOther.PLBGJZRQBZ)
                {
                    BGBZ = true;
                    newtext = ZPUtilsAudCX.ZPGetAccSJQJ();
                }
            }
            else if (qsFormula == "编制日期" && curZPPUBParaOther.XAFDGBGMode == EnumXAFDGBGMode.xafbcnr)
            {
                // Starts from today, so with neither flag the text is today's date but BGBZ is not
                // raised and the caller does not write it. PLBGBZXXBZ takes precedence over the
                // fixed PLBGBZRQ.
                DateTime tmp = DateTime.Today;
                DateTime curdatetime = tmp;
                if (curZPPUBParaOther.PLBGBZXXBZ)
                {
                    mTeamId = classInfo.FindMember("CreateDate");
                    if (mTeamId != null)
                    {
                        propertyvalue = mTeamId.GetValue(curXPBaseObject);
                        if (propertyvalue != null)
                        {
                            curdatetime = Convert.ToDateTime(propertyvalue);
                            BGBZ = true;
                        }
                    }
                }
                else if (curZPPUBParaOther.PLBGBZRQBZ)
                {
                    BGBZ = true;
                    curdatetime = curZPPUBParaOther.PLBGBZRQ;
                }
                newtext = ZPUtilsDate.ZPOFFDateToStr(curdatetime, impDateGS);
            }
            else if (qsFormula == "编制人" && curZPPUBParaOther.XAFDGBGMode == EnumXAFDGBGMode.xafbcnr)
            {
                ZPPUBMyUser curUser = null;
                if (curZPPUBParaOther.PLBGBZXXBZ)
                {
                    // The record's CreateUser member is cast to ZPPUBMyUser, and its ToString
                    // becomes the text.
                    mTeamId = classInfo.FindMember("CreateUser");
                    if (mTeamId != null)
                    {
                        propertyvalue = mTeamId.GetValue(curXPBaseObject);
                        if (propertyvalue != null)
                        {
                            curUser = (ZPPUBMyUser)propertyvalue;
                            BGBZ = true;
                        }
                    }
                }
                else if (curZPPUBParaOther.PLBGBZRBZ)
                {
                    // The flag is raised even when PLBGBZR is empty; then the text stays empty and
                    // the caller writes that empty result.
                    BGBZ = true;
                    if (curZPPUBParaOther.PLBGBZR != Guid.Empty)
                    {
                        curUser = ZpmainRemoteClient.ZPApplication.CreateObjectSpace().GetObjectByKey<ZPPUBMyUser>(curZPPUBParaOther.PLBGBZR);
                    }
                }
                if (curUser != null)
                {
                    newtext = curUser.ToString();
                }
            }
            else if (qsFormula == "复核日期")
            {
                // Convert.ToDateTime(null) yields DateTime.MinValue, which serves as the no-date
                // marker tested at the end of this branch.
                DateTime tmp = Convert.ToDateTime(null);
                // This key has no xafbcnr condition. With AccidMAKE2DocX_PRJ the date is today
                // without raising BGBZ. Otherwise the AuditDate, AuditDate1 and ArchiveDate
                // members are tried in that order.
                if (ExcelMakeModel == EnumExcelMakeModel.AccidMAKE2DocX_PRJ)
                {
                    tmp = DateTime.Today;
                }
                else if (curZPPUBParaOther.PLBGBZXXBZ)
                {
                    mTeamId = classInfo.FindMember("AuditDate");
                    if (mTeamId == null)
                    {
                        mTeamId = classInfo.FindMember("AuditDate1");
                    }
                    if (mTeamId == null)
                    {
                        mTeamId = classInfo.FindMember("ArchiveDate");
                    }

                    if (mTeamId != null)
                    {
                        propertyvalue = mTeamId.GetValue(curXPBaseObject);
                        if (propertyvalue != null)
                        {
                            BGBZ = true;
                            tmp = Convert.ToDateTime(propertyvalue);
                        }
                    }
                }
                else if (curZPPUBParaOther.PLBGFHRQBZ)
                {
                    BGBZ = true;
                    tmp = curZPPUBParaOther.PLBGFHRQ;
                }

                if (tmp != Convert.ToDateTime(null))
                {
                    newtext = ZPUtilsDate.ZPOFFDateToStr(tmp, impDateGS);
                }
            }
            else if (qsFormula == "复核人")
            {
                ZPPUBMyUser curUser = null;
                if (curZPPUBParaOther.PLBGBZXXBZ)
                {
                    mTeamId = classInfo.FindMember("AuditUser");
                    if (mTeamId == null)
                    {
                        mTeamId = classInfo.FindMember("AuditUser1");
                    }
                    if (mTeamId == null)
                    {
                        mTeamId = classInfo.FindMember("ArchiveUser");
                    }

                    if (mTeamId != null)
                    {
                        propertyvalue = mTeamId.GetValue(curXPBaseObject);
                        if (propertyvalue != null)
                        {
                            BGBZ = true;
                            // A reviewer member that holds plain text is returned as it is,
                            // skipping the user cast.
                            if (propertyvalue.GetType() == typeof(string))
                            {
                                return propertyvalue.ToString();
                            }
                            curUser = (ZPPUBMyUser)propertyvalue;
                        }
                    }
                }
                else if (curZPPUBParaOther.PLBGFHRBZ)
                {
                    BGBZ = true;
                    if (curZPPUBParaOther.PLBGFHR != Guid.Empty)
                    {
                        curUser = ZpmainRemoteClient.ZPApplication.CreateObjectSpace().GetObjectByKey<ZPPUBMyUser>(curZPPUBParaOther.PLBGFHR);
                    }
                }

                if (curUser != null)
                {
                    newtext = curUser.ToString();
                }
            }
            else if (qsFormula.Contains("级复核") && curZPPUBParaOther.PLBGBZXXBZ)
            {
                // The argument's first character gives the level; converted by DAToSUZI, it is
                // appended to the member names. The unsuffixed member and then the archive member
                // are the fallbacks.
                string cursz = qsFormula.Substring(0, 1);
                cursz = ZPUtils.DAToSUZI(cursz);
                ZPPUBMyUser curUser = null;
                if (qsFormula.EndsWith("人"))
                {
                    mTeamId = classInfo.FindMember("AuditUser" + cursz);
                    if (mTeamId == null)
                    {
                        mTeamId = classInfo.FindMember("AuditUser");
                    }
                    if (mTeamId == null)
                    {
                        mTeamId = classInfo.FindMember("ArchiveUser");
                    }

                    if (mTeamId != null)
                    {
                        propertyvalue = mTeamId.GetValue(curXPBaseObject);
                        if (propertyvalue != null)
                        {
                            BGBZ = true;
                            if (propertyvalue.GetType() == typeof(string))
                            {
                                return propertyvalue.ToString();
                            }
                            curUser = (ZPPUBMyUser)propertyvalue;
                        }
                    }

                    if (curUser != null)
                    {
                        BGBZ = true;
                        newtext = curUser.ToString();
                    }
                }
                else if (qsFormula.Contains("日期"))
                {
                    DateTime tmp = Convert.ToDateTime(null);
                    mTeamId = classInfo.FindMember("AuditDate" + cursz);
                    if (mTeamId == null)
                    {
                        mTeamId = classInfo.FindMember("AuditDate");
                    }
                    if (mTeamId == null)
                    {
                        mTeamId = classInfo.FindMember("ArchiveDate");
                    }

                    if (mTeamId != null)
                    {
                        propertyvalue = mTeamId.GetValue(curXPBaseObject);
                        if (propertyvalue != null)
                        {
                            BGBZ = true;
                            tmp = Convert.ToDateTime(propertyvalue);
                        }
                    }

                    if (tmp != Convert.ToDateTime(null))
                    {
                        BGBZ = true;
                        // Arguments that contain "大写" take the date from Baodate2Chinese instead
                        // of the impDateGS format.
                        if (qsFormula.Contains("大写"))
                        {
                            newtext = ZPUtilsDate.Instance.Baodate2Chinese(tmp);
                        }
                        else
                        {
                            newtext = ZPUtilsDate.ZPOFFDateToStr(tmp, impDateGS);
                        }
                    }
                }
                else if (qsFormula.Contains("意见"))
                {
                    // Review comments come only from the FHYJ member for that level, with no
                    // fallback, and are converted by ZPObjToString.
                    mTeamId = classInfo.FindMember("FHYJ" + cursz);
                    if (mTeamId != null)
                    {
                        BGBZ = true;
                        newtext = ZPUtilsCore.ZPObjToString(mTeamId.GetValue(curXPBaseObject));
                    }
                }
            }
            else if (qsFormula == "账套名称" || qsFormula == "帐套名称" || qsFormula == "单位名称")
            {
                if (curZPPUBParaOther.XAFDGBGMode == EnumXAFDGBGMode.xafbcnr)
                {
                    if (curZPPUBParaOther.PLBGZTMCBZ)
                    {
                        BGBZ = true;
                        newtext = curZPPUBParaOther.PLBGZTMC;
                    }
                }
            }
            else if (qsFormula == "项目名称" && curZPPUBParaOther.XAFDGBGMode == EnumXAFDGBGMode.xafbcnr)
            {
                if (curZPPUBParaOther.PLBGXMMCBZ)
                {
                    BGBZ = true;
                    newtext = curZPPUBParaOther.PLBGXMMC;
                }
            }

            return newtext;
        }
    }
}
