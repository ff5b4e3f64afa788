using System;
using DevExpress.ExpressApp;
using pellavel.Module.audDB;

namespace pellavel.Module
{
    /// <summary>
    /// Settings shared by the working-paper functions: the period a formula reads and the globals
    /// that the document being made sets (its paper, its bar mode).
    /// </summary>
    public static class ZPUtilsShare
    {
        /// <summary>
        /// The period a formula reads: an end period left at 0 is the current book's end period, a
        /// begin period left at 0 is the first month of the end year; a single-period balance
        /// (余额统计单项) begins where it ends.
        /// </summary>
        public static void GetXAFCWCXNian(EnumXAFNianMode nianMode, EnumXAFFunNianType nianType, ref ushort beginYear, ref ushort beginMonth, ref ushort endYear, ref ushort endMonth)
        {
            if (endYear == 0)
            {
                endYear = GVar.SVar.ZPAUDAccountEndYear;
                endMonth = GVar.SVar.ZPAUDAccountEndMonth;
            }
            if (nianType == EnumXAFFunNianType.余额统计单项)
            {
                beginYear = endYear;
                beginMonth = endMonth;
            }
            else if (beginYear == 0)
            {
                beginYear = endYear;
                beginMonth = 1;
            }
        }

        /// <summary>The period formulas read, from the current book's end period where none is set.</summary>
        public static void CaclYear_From_Set()
        {
            if (GVar.SVar.CaclEndYear == 0)
            {
                GVar.SVar.CaclEndYear = GVar.SVar.ZPAUDAccountEndYear;
                GVar.SVar.CaclEndMonth = GVar.SVar.ZPAUDAccountEndMonth;
            }
            if (GVar.SVar.CaclBeginYear == 0)
            {
                GVar.SVar.CaclBeginYear = GVar.SVar.CaclEndYear;
                GVar.SVar.CaclBeginMonth = 1;
            }
        }

        /// <summary>
        /// Sets the globals for the object a document is made for and returns the editor bar
        /// mode: a working paper becomes the current paper (审计工作底稿Sheet), a template item
        /// gives the template mode (定稿表Sheet), anything else is a preview.
        /// </summary>
        public static EnumExcelBarMode ZPPUBGZDG_GVar_Pro(string typeName, ZPLiteBase obj, ref string sheetRange, ref EnumExcelMakeModel makeModel)
        {
            CaclYear_From_Set();
            bool template;
            EnumExcelBarMode mode = ZPUtilsDGFile.Get_ExcelBarMode(obj == null ? "" : obj.GetType().FullName, out template);
            ZPPUBAUDGZDG paper = obj as ZPPUBAUDGZDG;
            if (paper != null)
            {
                GVar.SVar.CurrentZPPUBAUDGZDGOid = paper.Oid;
            }
            ZPUtils.ExcelBarMode = mode;
            return mode;
        }

        /// <summary>ZPPUBGZDG_GVar_Pro for the object of a type name and key.</summary>
        public static void ZPPUBGZDG_GVar_JD_Pro(string typeName, string oid)
        {
            Type type = ZPUtilsEnum.ZPGetStrType_Pro(typeName);
            Guid key;
            ZPLiteBase obj = null;
            if (type != null && Guid.TryParse(oid, out key))
            {
                obj = ZpmainRemoteClient.ZPApplication.CreateObjectSpace().GetObjectByKey(type, key) as ZPLiteBase;
            }
            string range = "";
            EnumExcelMakeModel model = EnumExcelMakeModel.Default;
            ZPPUBGZDG_GVar_Pro(typeName, obj, ref range, ref model);
        }

        /// <summary>Saves a value taken from a working paper to an indicator item, for a year.</summary>
        public static void ZPPUBZBMBItem_SavePro(IObjectSpace os, ZPPUBZBMBItem item, ushort year, decimal value, string text)
        {
            if (item == null)
            {
                return;
            }
            item = os.GetObject(item);
            item.Year = year;
            item.Value = value;
            item.ValueText = text;
            os.CommitChanges();
        }
    }
}
