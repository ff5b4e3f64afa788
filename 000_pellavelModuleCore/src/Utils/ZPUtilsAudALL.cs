using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Data.Filtering;
using DevExpress.ExpressApp;
using pellavel.Module.Public;

namespace pellavel.Module
{
    /// <summary>Settings of the audit work.</summary>
    public static class ZPUtilsAudALL
    {
        /// <summary>True when working papers are saved per year (the user's parameter 底稿按年度保存).</summary>
        public static bool Test_ZPPUBGZDGSaveYearBZ()
        {
            return ZPUtilsCore.Get_ZPPUBParaUser().GZDGSaveYearBZ;
        }

        /// <summary>The criteria of the objects of the current project and account book.</summary>
        public static string Get_Current_CWCX_Account_TJ()
        {
            return ZPUtilsAudCX.ZPGetCurCwcxAcccriteria();
        }

        /// <summary>True, and the user is told, when no account book is given.</summary>
        public static bool ZPAUDAccountBookNullTest(ZPAUDAccountBook book)
        {
            if (book == null)
            {
                ZPUtilsCore.ZPShowErrMessage("请选择账套!");
                return true;
            }
            return false;
        }

        /// <summary>
        /// Sums a book's year up its subject tree (all of it, or the tree of the given first-level
        /// subject): each parent's opening balance and monthly debits and credits become the sums of
        /// its children's, and every subject's month-end balances from the begin to the end month
        /// follow from them (YE[m] = YE[m-1] + J[m] - D[m]). The changes are committed.
        /// </summary>
        public static void ZDKM_HZ_Pro(IObjectSpace os, string bookOid, ushort year, int beginMonth, int endMonth, bool kmdchzbz, ZPAUDVoucherSubject root)
        {
            if (os == null)
            {
                os = ZpmainRemoteClient.ZPApplication.CreateObjectSpace();
            }
            List<ZPAUDVoucherSubject> subjects = os.GetObjects<ZPAUDVoucherSubject>(
                CriteriaOperator.Parse("ZPAUDAccountBook.Oid=? && Year=?", new Guid(bookOid), year)).Cast<ZPAUDVoucherSubject>().ToList();
            if (root != null)
            {
                subjects = subjects.Where(s => s.Root.Oid == root.Oid).ToList();
            }
            List<ZPAUDVoucherSubject> leaves = subjects.Where(s => s.Children.Count == 0).ToList();
            AuditUtils.RollUpParentSubjectTotals(leaves);
            foreach (ZPAUDVoucherSubject s in subjects.OrderByDescending(s => s.Level))
            {
                if (s.Children.Count > 0)
                {
                    s.YE0 = s.Children.Sum(c => c.YE0);
                }
            }
            foreach (ZPAUDVoucherSubject s in subjects)
            {
                for (int m = Math.Max(beginMonth, 1); m <= Math.Min(endMonth, 12); m++)
                {
                    decimal before = (decimal)s.GetMemberValue("YE" + (m - 1));
                    s.SetMemberValue("YE" + m, before + (decimal)s.GetMemberValue("J" + m) - (decimal)s.GetMemberValue("D" + m));
                }
            }
            os.CommitChanges();
        }

        /// <summary>
        /// Carries a book's year-end balances into the next year (滚至下期): mode 1 the subjects'
        /// opening balances (YE0 = last year's YE12, matched by code), mode 2 the check-code
        /// balances, mode 0 both (foreign-currency and quantity balances, mode 3, are not kept in
        /// this program). A next year without subjects is left alone. The changes are committed.
        /// </summary>
        public static void MoveToNextNian(IObjectSpace os, string bookOid, ushort year, ushort mode, bool showMsg)
        {
            if (os == null)
            {
                os = ZpmainRemoteClient.ZPApplication.CreateObjectSpace();
            }
            Guid book = new Guid(bookOid);
            int moved = 0;
            if (mode == 0 || mode == 1)
            {
                Dictionary<string, ZPAUDVoucherSubject> next = new Dictionary<string, ZPAUDVoucherSubject>(StringComparer.Ordinal);
                foreach (ZPAUDVoucherSubject s in os.GetObjects<ZPAUDVoucherSubject>(CriteriaOperator.Parse("ZPAUDAccountBook.Oid=? && Year=?", book, year + 1)))
                {
                    if (!string.IsNullOrEmpty(s.Code))
                    {
                        next[s.Code] = s;
                    }
                }
                foreach (ZPAUDVoucherSubject s in os.GetObjects<ZPAUDVoucherSubject>(CriteriaOperator.Parse("ZPAUDAccountBook.Oid=? && Year=?", book, year)))
                {
                    ZPAUDVoucherSubject n;
                    if (s.Code != null && next.TryGetValue(s.Code, out n))
                    {
                        n.YE0 = s.YE12;
                        moved++;
                    }
                }
            }
            if (mode == 0 || mode == 2)
            {
                Dictionary<string, ZPAUDCheckBalance> next = new Dictionary<string, ZPAUDCheckBalance>(StringComparer.Ordinal);
                foreach (ZPAUDCheckBalance b in os.GetObjects<ZPAUDCheckBalance>(CriteriaOperator.Parse("ZPAUDAccountBook.Oid=? && Year=?", book, year + 1)))
                {
                    next[CheckBalanceKey(b)] = b;
                }
                foreach (ZPAUDCheckBalance b in os.GetObjects<ZPAUDCheckBalance>(CriteriaOperator.Parse("ZPAUDAccountBook.Oid=? && Year=?", book, year)))
                {
                    ZPAUDCheckBalance n;
                    if (next.TryGetValue(CheckBalanceKey(b), out n))
                    {
                        n.YE0 = b.YE12;
                        moved++;
                    }
                }
            }
            os.CommitChanges();
            if (showMsg)
            {
                ZPUtilsCore.ShowSuccMsg(year + "年->" + (year + 1) + "年,滚至下期完成:" + moved);
            }
        }

        static string CheckBalanceKey(ZPAUDCheckBalance b)
        {
            return (b.KMDM == null ? b.KMDMCode : b.KMDM.Code) + "~" + (int)b.CheckModel + "~" + (b.Check == null ? "" : b.Check.Code);
        }

        /// <summary>
        /// The name of the given level in a subject's text ("code name", the levels of the name
        /// joined by "\\" as in FullName); empty when the name has no such level.
        /// </summary>
        public static string GetLevelMC(string accountText, int level)
        {
            string text = accountText ?? "";
            int space = text.IndexOf(' ');
            string[] names = (space < 0 ? text : text.Substring(space + 1)).Split('\\');
            return level >= 1 && level <= names.Length ? names[level - 1] : "";
        }
    }
}
