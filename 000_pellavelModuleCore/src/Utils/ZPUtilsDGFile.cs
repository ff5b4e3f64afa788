using System;
using System.IO;
using System.Linq;
using DevExpress.Data.Filtering;
using DevExpress.ExpressApp;
using DevExpress.ExpressApp.Actions;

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
            svp.Controllers.OfType<DialogController>().First().AcceptAction.Execute += acceptHandler;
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
            string dir = Path.Combine(Path.GetTempPath(), "Audit");
            Directory.CreateDirectory(dir);
            string fileName = Path.Combine(dir, string.IsNullOrEmpty(file.FileName) ? file.Oid + ".xlsx" : Path.GetFileName(file.FileName));
            File.WriteAllBytes(fileName, file.Content ?? new byte[0]);
            ZPUtils.ShowFileName(fileName);
        }
    }
}
