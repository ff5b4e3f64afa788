using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Data.Filtering;
using DevExpress.ExpressApp.Xpo;
using DevExpress.Xpo;
using pellavel.Module.Public;

namespace pellavel.Module
{
    /// <summary>Figures of the audited books.</summary>
    public static class ZPUtilsAud
    {
        /// <summary>
        /// The year's debits and credits of the subjects a list of names or codes stands for in the
        /// book. The first flag and the group mode choose among the product's ways of reading a
        /// group's books; a single book is read the same way by all of them.
        /// </summary>
        public static SubjectTotals ZPAUD_DKMTZHJ_Pro(bool withDetail, ZPAUDAccountBook book, ushort year, string names, JtczMode mode)
        {
            if (book == null)
            {
                return null;
            }
            SubjectTotals totals = new SubjectTotals();
            Session session = ((XPObjectSpace)ZpmainRemoteClient.ZPApplication.CreateObjectSpace()).Session;
            foreach (ZPAUDVoucherSubject s in ZPUtilsAudCX.MatchSubjects(session, book.Oid.ToString(), year, names))
            {
                for (int m = 1; m <= 12; m++)
                {
                    totals.BNZJ += (decimal)s.GetMemberValue("J" + m);
                    totals.BNJS += (decimal)s.GetMemberValue("D" + m);
                }
            }
            return totals;
        }

        /// <summary>
        /// The accounting standard of a book's year, read from the classes of its first-level
        /// subjects: a class 6 (profit and loss) means the enterprise chart (KJZC00_OLD); else a
        /// class-4 subject named as income (收入) means the income and expenditure chart (KJZD2007X);
        /// else a class 5 means the old industry chart (KJZZ_OLD); else it is not recognised
        /// (AUD_NULL), as for a book or year without subjects. The last flag is the callers' and
        /// changes nothing here.
        /// </summary>
        public static EnumKJZD GetKJZD(ZPAUDAccountBook book, short year, bool fromEndYear)
        {
            if (book == null)
            {
                return EnumKJZD.AUD_NULL;
            }
            Session session = book.Session;
            List<ZPAUDVoucherSubject> roots = new XPCollection<ZPAUDVoucherSubject>(session,
                CriteriaOperator.Parse("ZPAUDAccountBook.Oid=? && Year=?", book.Oid, (ushort)year)).Where(s => s.Parent == null).ToList();
            Func<ZPAUDVoucherSubject, string> code = s => string.IsNullOrEmpty(s.OldCode) ? (s.Code ?? "") : s.OldCode;
            if (roots.Any(s => code(s).StartsWith("6")))
            {
                return EnumKJZD.KJZC00_OLD;
            }
            if (roots.Any(s => code(s).StartsWith("4") && (s.Name ?? "").Contains("收入")))
            {
                return EnumKJZD.KJZD2007X;
            }
            if (roots.Any(s => code(s).StartsWith("5")))
            {
                return EnumKJZD.KJZZ_OLD;
            }
            return EnumKJZD.AUD_NULL;
        }

        /// <summary>The first template item that fits the criteria, or null.</summary>
        public static ZPPUBGZDGTPLItem ZPGetZPPUBGZDGTPLItem(Session session, string criteria)
        {
            return session.FindObject<ZPPUBGZDGTPLItem>(CriteriaOperator.Parse(criteria));
        }

        /// <summary>
        /// After a working paper of a subject's template item is made: a paper without a year gets
        /// the book's end year.
        /// </summary>
        public static void ZPPUBGZDG_SFYS_Pro(pellavel.Module.audDB.ZPPUBAUDGZDG paper)
        {
            if (paper != null && paper.Year == 0)
            {
                paper.Year = GVar.SVar.ZPAUDAccountEndYear;
            }
        }
    }
}
