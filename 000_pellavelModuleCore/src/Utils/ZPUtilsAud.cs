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
    }
}
