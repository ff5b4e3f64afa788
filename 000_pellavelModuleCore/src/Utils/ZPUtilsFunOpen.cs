using System;
using DevExpress.ExpressApp;
using pellavel.Module.Public;
using pellavel.Module.pub;

namespace pellavel.Module
{
    /// <summary>Views of other functions, opened by their function ids.</summary>
    public static class ZPUtilsFunOpen
    {
        /// <summary>
        /// The account summary (科目汇总查询) of a subject over the years to a month, as the common
        /// functions (KMHZCX) make it; null when the book has no such subject.
        /// </summary>
        public static View ZPAUD_DisKMHZCX(ZPAUDAccountBook book, string kmmc, ushort beginYear, ushort endYear, ushort month, string filter, bool result)
        {
            return ZPCommonFun.KMHZCX(book, kmmc, beginYear, endYear);
        }

        /// <summary>Criteria text of the current book: "ZPAUDAccountBook.Oid='...'" (the key is a Guid, not user text).</summary>
        static string CurrentBook()
        {
            return "ZPAUDAccountBook.Oid='" + GVar.SVar.CurrentZPAUDAccountBookOid + "'";
        }

        /// <summary>The cross-year subject adjustments (跨年科目调整) of the current book.</summary>
        public static void Open_KN_KMTZ_Pro(EnumXAFShowForm showForm)
        {
            XafUtils.ShowListObject(null, typeof(ZPAUDAccountKMKNTZ), "ZPAUDAccountKMKNTZ_ListView", CurrentBook(), false, true);
        }

        /// <summary>The cross-year subject adjustments, opened from the year list's tools (1.1).</summary>
        public static void Open_KMKNTZKK(EnumXAFShowForm showForm)
        {
            Open_KN_KMTZ_Pro(showForm);
        }

        /// <summary>The check codes (核算对象) of the current book, with their merge marks.</summary>
        public static void Open_HSTZ_Pro(EnumXAFShowForm showForm)
        {
            XafUtils.ShowListObject(null, typeof(ZPAUDCheckCode), "ZPAUDCheckCode_ListView", CurrentBook(), false, true);
        }

        /// <summary>The check codes, opened from the year list's tools (1.2).</summary>
        public static void Open_KMHS(EnumXAFShowForm showForm)
        {
            Open_HSTZ_Pro(showForm);
        }

        /// <summary>The account years of the current book with their subject mapping (批量科目对照).</summary>
        public static void Open_KN_KMDZ_Pro(EnumXAFShowForm listForm, EnumXAFShowForm resultForm)
        {
            XafUtils.ShowListObject(null, typeof(ZPAUDAccountYear), "ZPAUDAccountYear_ListView_KMDZ", CurrentBook(), false, true);
        }

        /// <summary>The subjects of the current book's end year, where subjects are added and imported.</summary>
        public static void Open_AddKM(EnumXAFShowForm showForm)
        {
            XafUtils.ShowListObject(null, typeof(ZPAUDVoucherSubject), "ZPAUDVoucherSubject_ListView_KMSZ_ZZPP",
                CurrentBook() + " && Year=" + GVar.SVar.ZPAUDAccountEndYear, false, true);
        }

        /// <summary>The vouchers of the current book.</summary>
        public static void Open_AddPZ(EnumXAFShowForm showForm)
        {
            XafUtils.ShowListObject(null, typeof(ZPAUDVoucherMaster), "ZPAUDVoucherMaster_ListView", CurrentBook(), false, true);
        }

        /// <summary>Foreign-currency and quantity openings: not kept in this program, so the user is told.</summary>
        public static void Open_WBSLYE_DetailView_BGC(EnumXAFShowForm showForm, string criteria)
        {
            ZPUtilsCore.ZPShowErrMessage("此功能的数据不在本程序中");
        }

        /// <summary>The check-code balances (辅助核算年初) that fit the criteria.</summary>
        public static void Open_HSYE_DetailView_BGC(EnumXAFShowForm showForm, string criteria)
        {
            XafUtils.ShowListObject(null, typeof(ZPAUDCheckBalance), "ZPAUDCheckBalance_ListView", criteria, false, true);
        }

        /// <summary>The mapping states of subjects that no template item was found for: they still need a manual mapping.</summary>
        static string ManualMapping()
        {
            return " && KMDZTYPE In (" + (int)KmdzType.NO + "," + (int)KmdzType.NEWNO + "," + (int)KmdzType.NEWMCZCYZJ + ")";
        }

        /// <summary>The subjects of the current book's end year that still need a manual mapping (需手工对照).</summary>
        public static void Open_XSGDZ_Pro(EnumXAFShowForm showForm)
        {
            XafUtils.ShowListObject(null, typeof(ZPAUDVoucherSubject), "ZPAUDVoucherSubject_ListView_KMDZ_ZZPP",
                CurrentBook() + " && Year=" + GVar.SVar.ZPAUDAccountEndYear + ManualMapping(), false, true);
        }

        /// <summary>The same over the audit period's years.</summary>
        public static void Open_XSGDZ_All_Pro(EnumXAFShowForm showForm)
        {
            XafUtils.ShowListObject(null, typeof(ZPAUDVoucherSubject), "ZPAUDVoucherSubject_ListView_KMDZ_ZZPP",
                CurrentBook() + " && Year>=" + GVar.SVar.ZPAUDAccountBeginYear + " && Year<=" + GVar.SVar.ZPAUDAccountEndYear
                + ManualMapping(), false, true);
        }

        /// <summary>
        /// The detail ledger (明细账): the voucher lines of a subject (its code or the codes under it)
        /// in the book from a year and month to a year and month, as a detail view of the ledger with the
        /// lines nested; null without a book.
        /// </summary>
        public static View ZPAUD_DisMXZ(ZPAUDAccountBook book, string kmdm, ushort beginYear, ushort beginMonth, ushort endYear, ushort endMonth,
            EnumAudBalanceMode balanceMode, EnumAudMXZMode mxzMode, string check, string filter, string viewId, EnumAudPostBZHZCX postMode)
        {
            if (book == null)
            {
                return null;
            }
            XafApplication app = ZpmainRemoteClient.ZPApplication;
            IObjectSpace os = app.CreateObjectSpace();
            ZPAUD_MXZ ledger = os.CreateObject<ZPAUD_MXZ>();
            ledger.ZPAUDAccountBook = os.GetObject(book);
            ledger.KMDM = kmdm;
            ledger.Begin_Year = beginYear;
            ledger.Begin_Month = beginMonth;
            ledger.End_Year = endYear;
            ledger.End_Month = endMonth;
            return app.CreateDetailView(os, "ZPAUD_MXZ_DetailView", true, ledger);
        }

        /// <summary>The Oid of a year's industry report (ZJBB) of the current book, from the report module.</summary>
        public static Guid Get_ZJBB(IObjectSpace os, ushort year)
        {
            object oid = null;
            ZPUtilsFun.ZP_GetObject(EnumDll.audBS, "GetZJBBOidYear", os, year, ref oid);
            return oid is Guid ? (Guid)oid : Guid.Empty;
        }
    }
}
