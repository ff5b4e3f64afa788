/*
 * Batch maintenance for Word working papers stored as ZPPUBDocFileData records. Word_DGHTSC fills
 * the static ZPWordExcelSYJ.plObjectDictionary for one template type and then passes the document
 * to ZPASPWordDGFun.ZPWord_HTSC. Word_Font_PL and Word_MB_PL query the same records, DocType 1
 * from three template source types. Word_Font_PL rewrites run fonts in memory with Aspose.Words;
 * Word_MB_PL strips MERGEFORMAT switches from MERGEFIELD codes through Word automation on a
 * temporary file. Both store the new bytes on the record and commit one document at a time.
 */
using DevExpress.ExpressApp;
using DevExpress.ExpressApp.Xpo;
using System;
using pellavel.Module.Public;
using System.IO;
using DevExpress.Xpo;
using DevExpress.Data.Filtering;
using System.Collections.Generic;
using Aspose.Words;
using Node = Aspose.Words.Node;
using NodeType = Aspose.Words.NodeType;
using Paragraph = Aspose.Words.Paragraph;
using SaveFormat = Aspose.Words.SaveFormat;
using Document = Aspose.Words.Document;

namespace pellavel.Module.pub
{
    public class ZPUtilsWordPLSC//WORD底稿创建类
    {
        #region 同时生成
        /// <summary>
        /// When no object space is given, a new one is created and the record is fetched again in
        /// it, so generation works on objects of that space. For ZJBBZJYEBD the dictionary is
        /// rebuilt according to DGLY; any other DGLY value leaves it empty, which ends in the error
        /// message below. Other templates go straight to generation with the model None.
        /// </summary>
        public static void Word_DGHTSC(IObjectSpace tmpObjectSpace, ZPPUBDocFileData curZPPUBDocFileData, string scaption, bool scdg, EnumExlTemplate exlTemplate, EnumDGLY DGLY)
        {
            if (tmpObjectSpace == null)
            {
                tmpObjectSpace = ZpmainRemoteClient.ZPApplication.CreateObjectSpace();
                curZPPUBDocFileData = tmpObjectSpace.GetObjectByKey<ZPPUBDocFileData>(curZPPUBDocFileData.Oid);
            }


            EnumExcelMakeModel curExcelMakeModel = EnumExcelMakeModel.None;

            if (exlTemplate == EnumExlTemplate.ZJBBZJYEBD)
            {
                ZPWordExcelSYJ.plObjectDictionary.Clear();

                // Entries are the ZPPUBAUDFZ items of the report that Get_ZJBB returns for the end
                // year, keyed by Code. Items with an empty Code are skipped, and for a repeated
                // Code the first item read is kept.
                if (DGLY == EnumDGLY.CPGJZS)
                {
                    curExcelMakeModel = EnumExcelMakeModel.ZCFZBBBH;

                    Guid curSearchClass = ZPUtilsFunOpen.Get_ZJBB(tmpObjectSpace, GVar.SVar.ZPAUDAccountEndYear);
                    // An empty Guid from Get_ZJBB stops generation with an error message.
                    if (curSearchClass == Guid.Empty)
                    {
                        ZPUtilsCore.ShowErrMsg("还未生成行业报表!");
                        return;
                    }
                    string strCriteria = string.Format("[ZPPUBAUDZJBB_SearchClass]='{0}'", curSearchClass);
                    XPCollection<ZPPUBAUDFZ> cplitem = new XPCollection<ZPPUBAUDFZ>((tmpObjectSpace as XPObjectSpace).Session, CriteriaOperator.Parse(strCriteria), new SortProperty[] { });

                    foreach (ZPPUBAUDFZ s in cplitem)
                    {
                        if (!string.IsNullOrEmpty(s.Code) && !ZPWordExcelSYJ.plObjectDictionary.ContainsKey(s.Code))
                        {
                            ZPWordExcelSYJ.plObjectDictionary.Add(s.Code, s);
                        }
                    }
                }
                else if (DGLY == EnumDGLY.ZCFZBBBHJZIEBG)
                {
                    curExcelMakeModel = EnumExcelMakeModel.ZCFZBBBH_JZIEBG;
                    object aasss = null;
                    // Here the dictionary itself is replaced by the object Get_HBBBFZ hands back.
                    // If it hands back nothing, the cleared dictionary stays and the count check
                    // below stops generation.
                    ZPUtilsFun.ZP_GetObject(EnumDll.Module_pub, "Get_HBBBFZ", tmpObjectSpace, ref aasss);
                    if (aasss != null)
                    {
                        ZPWordExcelSYJ.plObjectDictionary = (Dictionary<string, object>)aasss;
                    }
                }

                if (ZPWordExcelSYJ.plObjectDictionary.Count == 0)
                {
                    ZPUtilsCore.ShowErrMsg("还未生成任何合并附注！");
                    return;
                }
            }
            ZPASPWordDGFun.ZPWord_HTSC(tmpObjectSpace, curZPPUBDocFileData, curExcelMakeModel);
        }
        #endregion
        public static void Word_Font_PL()
        {
            IObjectSpace tmpObjectSpace = ZpmainRemoteClient.ZPApplication.CreateObjectSpace();
            // Selects records with DocType 1 whose SrcTypeName is one of three template classes;
            // Word_MB_PL uses the same filter.
            string strCriteria = " DocType=1 && (SrcTypeName='" + typeof(ZPPUBXMZYdgmb).FullName + "' || SrcTypeName='" + typeof(ZPPUBGZDGTPLBaseClass).FullName + "'  ||  SrcTypeName='" + typeof(ZPPUBGZDGTPLItem).FullName + "' )";

            XPCollection<ZPPUBDocFileData> curDocuments = new XPCollection<ZPPUBDocFileData>((tmpObjectSpace as XPObjectSpace).Session, CriteriaOperator.Parse(strCriteria), new SortProperty[] { });
            foreach (ZPPUBDocFileData curZPPUBDocFileData in curDocuments)
            {
                string curfileName = curZPPUBDocFileData.FileName;
                if (string.IsNullOrEmpty(curfileName))
                {
                    continue;
                }

                MemoryStream srcms = null;
                try
                {
                    // A record whose content cannot be wrapped in a stream is skipped.
                    srcms = new MemoryStream(curZPPUBDocFileData.Content);
                }
                catch
                {
                    continue;
                }

                ZPUtilsCore.DisplayMsg("正在处理字体:" + curfileName);
                try
                {
                    Document wdDocument = new Aspose.Words.Document(srcms);

                    foreach (Node curNodeObj in wdDocument.GetChildNodes(NodeType.Paragraph, true))
                    {
                        Paragraph curParagraphObj = (Paragraph)curNodeObj;

                        foreach (Aspose.Words.Run wdItem in curParagraphObj.Runs)
                        {
                            if (wdItem.Font != null)
                            {
                                // The "_GB2312" suffix is removed from the font name first, so a
                                // suffixed name is compared by its base name. "Times New Roman"
                                // and "方正姚体" are then replaced by "宋体".
                                wdItem.Font.Name = wdItem.Font.Name.Replace("_GB2312", "");
                                if (wdItem.Font.Name == "Times New Roman" || wdItem.Font.Name == "方正姚体")
                                {
                                    wdItem.Font.Name = "宋体";
                                }
                            }
                        }
                    }

                    MemoryStream curmemoryStream = new MemoryStream();
                    // The result is saved in the Doc format and rewound, then loaded into the
                    // record under its bare file name.
                    wdDocument.Save(curmemoryStream, SaveFormat.Doc);
                    curmemoryStream.Position = 0;

                    curfileName = System.IO.Path.GetFileName(curfileName);
                    curZPPUBDocFileData.LoadFromStream(curfileName, curmemoryStream);
                }
                catch { }

                // Committing inside the loop stores each document as soon as it is processed.
                tmpObjectSpace.CommitChanges();
            }
            ZPUtilsCore.StopDisplayMsg();
        }

        public static void Word_MB_PL()
        {
            IObjectSpace tmpObjectSpace = ZpmainRemoteClient.ZPApplication.CreateObjectSpace();
            string strCriteria = " DocType=1 && (SrcTypeName='" + typeof(ZPPUBXMZYdgmb).FullName + "' || SrcTypeName='" + typeof(ZPPUBGZDGTPLBaseClass).FullName + "'  ||  SrcTypeName='" + typeof(ZPPUBGZDGTPLItem).FullName + "' )";

            XPCollection<ZPPUBDocFileData> curDocuments = new XPCollection<ZPPUBDocFileData>((tmpObjectSpace as XPObjectSpace).Session, CriteriaOperator.Parse(strCriteria), new SortProperty[] { });
            foreach (ZPPUBDocFileData curZPPUBDocFileData in curDocuments)
            {
                if (string.IsNullOrEmpty(curZPPUBDocFileData.FileName))
                {
                    continue;
                }

                // The content is written to a temporary file for Word automation to open; if
                // writing fails, the record is skipped.
                string strFilePath = ZPUtilsFile.GetMKEditFileName(curZPPUBDocFileData.SrcTypeName, curZPPUBDocFileData.FileName, curZPPUBDocFileData.Oid.ToString());
                try
                {
                    FileStream fs = new FileStream(strFilePath, System.IO.FileMode.Create);
                    BinaryWriter w = new BinaryWriter(fs);
                    w.Write(curZPPUBDocFileData.Content);
                    w.Close();
                    fs.Close();
                }
                catch
                {
                    continue;
                }

                if (File.Exists(strFilePath))
                {
                    object missing = System.Reflection.Missing.Value;
                    bool ReadOnly = false;
                    object saveOption = null;
                    Microsoft.Office.Interop.Word._Application word_object = null;

                    Microsoft.Office.Interop.Word._Document wdDocument = null;
                    // If Word cannot be started or the file cannot be opened, the record is
                    // skipped.
                    try
                    {
                        object objOpt_ActiveDoc = Type.GetTypeFromCLSID(new Guid("000209FF-0000-0000-C000-000000000046"));
                        word_object = (Microsoft.Office.Interop.Word._Application)Activator.CreateInstance((Type)objOpt_ActiveDoc);
                        word_object.Visible = false; //设置word应用程序为不可见的     
                        word_object.DisplayAlerts = Microsoft.Office.Interop.Word.WdAlertLevel.wdAlertsNone;

                        Microsoft.Office.Interop.Word.Documents wordDocuments = word_object.Documents;    //得到document的引用
                        object objFilePath = strFilePath;
                        object objReadOnly = ReadOnly;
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
                    }
                    catch
                    {
                        continue;
                    }

                    // These are the same static Word settings that Excel_DGBGQM_Pro sets before
                    // updating fields.
                    ZPUtilsOffice.DocType = EnumDocType.Word;
                    ZPUtils.ExcelBarMode = EnumExcelBarMode.WeditUpdFields;
                    ZPUtilsOffice.MSOfficeBZ = true;

                    ZPUtilsOffice.wdDocument = (Microsoft.Office.Interop.Word.Document)wdDocument;
                    ZPUtilsOffice.wordSelection = ZPUtilsOffice.wdDocument.Application.ActiveWindow.Selection;

                    // 加载数据
                    List<Microsoft.Office.Interop.Word.Field> curFieldsAr = new List<Microsoft.Office.Interop.Word.Field>();
                    // The fields are copied first so the loop below works on a fixed list while
                    // the field codes are rewritten.
                    foreach (Microsoft.Office.Interop.Word.Field curField in ZPUtilsOffice.wdDocument.Fields)
                    {
                        curFieldsAr.Add(curField);
                    }

                    bool SaveBZ = false;
                    ZPUtilsCore.DisplayMsg("正在处理:" + strFilePath);
                    foreach (Microsoft.Office.Interop.Word.Field curField in curFieldsAr)
                    {
                        Microsoft.Office.Interop.Word.Range curMSRang = curField.Code;
                        string curFieldStr = curMSRang.Text;

                        if (string.IsNullOrEmpty(curFieldStr) == false && curFieldStr.StartsWith(" MERGEFIELD"))
                        {
                            // The replacements go from the longest form to the bare word, so the
                            // leading space and the switch marker go too; for example, "
                            // MERGEFIELD x \* MERGEFORMAT " becomes " MERGEFIELD x ".
                            curFieldStr = curFieldStr.Replace(@" \* MERGEFORMAT", "");
                            curFieldStr = curFieldStr.Replace(@"\* MERGEFORMAT", "");
                            curFieldStr = curFieldStr.Replace(@"MERGEFORMAT", "");

                            // Assigning the range text replaces the field code; SaveBZ is set for
                            // every merge field, even one that had no switch.
                            curMSRang.Text = curFieldStr;
                            SaveBZ = true;
                        }
                    }
                    // The file is saved in place, and Word is closed, quit and released before the
                    // bytes are read back.
                    wdDocument.Save();
                    ZPUtilsCore.StopDisplayMsg();

                    wdDocument.Close(ref missing, ref missing, ref missing);
                    word_object.Quit(ref saveOption, ref saveOption, ref saveOption);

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
                    // Only changed documents are read back and committed; unlike Excel_DGBGQM_Pro,
                    // this method does not set CalOK.
                    if (SaveBZ)
                    {
                        string newPath = strFilePath;
                        FileStream fs = new System.IO.FileStream(strFilePath, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);
                        byte[] bt1 = new byte[fs.Length];
                        fs.Read(bt1, 0, bt1.Length);
                        fs.Close();

                        if (File.Exists(newPath))
                        {
                            curZPPUBDocFileData.Content = bt1;
                            tmpObjectSpace.CommitChanges();
                        }
                    }
                }
            }
        }
    }
}
