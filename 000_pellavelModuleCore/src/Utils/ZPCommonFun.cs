using System;
using System.Linq;
using DevExpress.ExpressApp;
using DevExpress.ExpressApp.Xpo;
using pellavel.Module.Public;

namespace pellavel.Module
{
    /// <summary>The common functions (EnumDll.ZPCommon) that this program answers.</summary>
    public static class ZPCommonFun
    {
        /// <summary>
        /// The account summary (科目汇总查询, KMHZCX) of a subject: the detail view of the book's
        /// subject that the name, code or formula text names (the first when it names several), in
        /// the last of the years asked that holds it, with its balances and its sub-subjects with
        /// theirs; null, after a message, when no year holds it.
        /// </summary>
        public static View KMHZCX(ZPAUDAccountBook book, string kmmc, ushort beginYear, ushort endYear)
        {
            IObjectSpace os = ZpmainRemoteClient.ZPApplication.CreateObjectSpace();
            for (ushort year = endYear; year >= beginYear && year > 0; year--)
            {
                ZPAUDVoucherSubject subject = ZPUtilsAudCX.MatchSubjects(((XPObjectSpace)os).Session, book.Oid.ToString(), year, kmmc).FirstOrDefault();
                if (subject != null)
                {
                    return ZpmainRemoteClient.ZPApplication.CreateDetailView(os, "ZPAUDVoucherSubject_DetailView", true, subject);
                }
            }
            ZPUtilsCore.ZPShowErrMessage("账套中没有科目：" + kmmc);
            return null;
        }
    }
}
