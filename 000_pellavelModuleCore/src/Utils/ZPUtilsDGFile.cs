using System;
using System.IO;
using DevExpress.Data.Filtering;
using DevExpress.ExpressApp;
using DevExpress.ExpressApp.Actions;
using DevExpress.ExpressApp.SystemModule;

namespace pellavel.Module
{
    /// <summary>The files of working papers and imports.</summary>
    public static class ZPUtilsDGFile
    {
        /// <summary>
        /// Shows the settings of an Excel import (the file, the statement, ...) kept under the key,
        /// as a dialog; OK saves them and runs the handler with them as the current object.
        /// </summary>
        public static void Open_ZPPUBInputFileExcel(EnumInputExcelLX kind, string key, SimpleActionExecuteEventHandler acceptHandler)
        {
            XafApplication app = ZpmainRemoteClient.ZPApplication;
            IObjectSpace os = app.CreateObjectSpace();
            ZPPUBInputFileExcel settings = os.FindObject<ZPPUBInputFileExcel>(CriteriaOperator.Parse("InputExcelLX = ? && ImpKey = ?", kind, key));
            if (settings == null)
            {
                settings = os.CreateObject<ZPPUBInputFileExcel>();
                settings.InputExcelLX = kind;
                settings.ImpKey = key;
            }
            ShowViewParameters svp = new ShowViewParameters(app.CreateDetailView(os, settings));
            XafUtils.ZPPopupDVView(svp);
            DialogController dc = new DialogController();
            ZPUtilsCore.SetDialogController(dc);
            dc.AcceptAction.Execute += acceptHandler;
            svp.Controllers.Add(dc);
            app.ShowViewStrategy.ShowView(svp, new ShowViewSource(null, null));
        }

        /// <summary>The file an import's settings name; empty, after telling the user, when it does not exist.</summary>
        public static string Get_ZPPUBInputFileExcel(ZPPUBInputFileExcel settings)
        {
            string file = settings.FileName;
            if (string.IsNullOrEmpty(file) || !File.Exists(file))
            {
                ZPUtilsCore.ZPShowErrMessage("文件不存在：" + file);
                return "";
            }
            return file;
        }

        /// <summary>Writes a stored document to a file of its name under the program's temporary folder, to be opened, and tells the user where.</summary>
        public static void DocFileData_DisPro(IObjectSpace os, ZPPUBDocFileData file, EnumXAFWin win)
        {
            string fileName = ZPUtilsFile.ZPWriteDocFile(file.DocType, file.Content, string.IsNullOrEmpty(file.FileName) ? file.Oid + ".xlsx" : Path.GetFileName(file.FileName));
            ZPUtils.ShowFileName(fileName);
        }

        /// <summary>
        /// The editor bar mode for the documents of a kind of object: a working paper's sheets, a
        /// template item's sheets, or a preview; template tells whether it is a template.
        /// </summary>
        public static EnumExcelBarMode Get_ExcelBarMode(string srcTypeName, out bool template)
        {
            template = false;
            if (srcTypeName == typeof(pellavel.Module.audDB.ZPPUBAUDGZDG).FullName)
            {
                return EnumExcelBarMode.审计工作底稿Sheet;
            }
            if (srcTypeName == typeof(ZPPUBGZDGTPLItem).FullName)
            {
                template = true;
                return EnumExcelBarMode.定稿表Sheet;
            }
            return EnumExcelBarMode.预览;
        }

        /// <summary>
        /// Opens the document of an object (its File member) to be worked on: there is no document
        /// editor here, so it is written to a file and the user is told where.
        /// </summary>
        public static void Doc_Edit(ZPLiteBase obj, EnumDocProMode mode, EnumXAFWin win)
        {
            ZPPUBDocFileData file = obj == null ? null : obj.GetMemberValue("File") as ZPPUBDocFileData;
            if (file == null)
            {
                ZPUtilsCore.ZPShowErrMessage("没有可打开的文档");
                return;
            }
            DocFileData_DisPro(null, file, win);
        }

        /// <summary>
        /// Shows a document file as a preview of an object's document (simulated generation): it
        /// is written beside the preview folder and the user is told where.
        /// </summary>
        public static void FileToZPPUBDocPreView(string typeName, string srcOid, string fileName, string caption, string remark)
        {
            if (string.IsNullOrEmpty(fileName) || !File.Exists(fileName))
            {
                ZPUtilsCore.ZPShowErrMessage("文件不存在：" + fileName);
                return;
            }
            ZPUtils.ShowFileName(fileName);
        }
    }
}
