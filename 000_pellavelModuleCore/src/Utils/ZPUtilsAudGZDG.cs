using System;
using DevExpress.ExpressApp;

namespace pellavel.Module
{
    /// <summary>Showing working-paper templates.</summary>
    public static class ZPUtilsAudGZDG
    {
        /// <summary>Shows the template item of an index code; tells the user when there is none.</summary>
        public static void DisZPPUBGZDGTPLItemCode(string code)
        {
            IObjectSpace os = ZpmainRemoteClient.ZPApplication.CreateObjectSpace();
            ZPPUBGZDGTPLItem item = os.FindObject<ZPPUBGZDGTPLItem>(DevExpress.Data.Filtering.CriteriaOperator.Parse("Code=?", code));
            if (item == null)
            {
                ZPUtilsCore.ZPShowErrMessage("没有索引号为" + code + "的底稿模版");
                return;
            }
            XafUtils.ShowObject(os, item, EnumXAFWin.Open);
        }

        /// <summary>Shows the print-fill template document of a stored file.</summary>
        public static void DocTaoDaMB_DisPro(ZPPUBDocFileData file, EnumXAFWin win)
        {
            if (file == null)
            {
                ZPUtilsCore.ZPShowErrMessage("没有套打模版文件");
                return;
            }
            ZPUtilsDGFile.DocFileData_DisPro(null, file, win);
        }
    }
}
