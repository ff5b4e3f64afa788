using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Data.Filtering;
using DevExpress.ExpressApp.Xpo;
using DevExpress.Xpo;
using pellavel.Module.Public;

namespace pellavel.Module
{
    /// <summary>
    /// Criteria for the audit queries, and the subjects that names or codes stand for.
    /// </summary>
    public static class ZPUtilsAudCX
    {
        /// <summary>The objects of the current project and account book.</summary>
        public static string ZPGetCurCwcxAcccriteria()
        {
            return string.Format("ZPPUBDBCWCX='{0}' && ZPAUDAccountBookOid='{1}'", GVar.SVar.CurrentZPPUBDBCWCXOid, GVar.SVar.CurrentZPAUDAccountBookOid);
        }

        /// <summary>
        /// The subjects of a book's year that a "a|b|" (or "a,b") list names, by code, original
        /// code, name or industry name; a subject under another named one is left out, so that
        /// sums count each amount once.
        /// </summary>
        internal static List<ZPAUDVoucherSubject> MatchSubjects(Session session, string bookOid, ushort year, string names)
        {
            HashSet<string> wanted = new HashSet<string>((names ?? "").Split('|', ',').Select(s => s.Trim()).Where(s => s.Length > 0));
            List<ZPAUDVoucherSubject> matched = new List<ZPAUDVoucherSubject>();
            if (wanted.Count == 0)
            {
                return matched;
            }
            CriteriaOperator cri = CriteriaOperator.Parse("ZPAUDAccountBook.Oid = ? && Year = ?", new Guid(bookOid), year);
            foreach (ZPAUDVoucherSubject s in session.GetObjects<ZPAUDVoucherSubject>(cri))
            {
                if (wanted.Contains(s.Code ?? "") || wanted.Contains(s.OldCode ?? "") || wanted.Contains(s.Name ?? "") || wanted.Contains(s.HYKMMC ?? ""))
                {
                    matched.Add(s);
                }
            }
            return matched.Where(s => !Ancestors(s).Any(matched.Contains)).ToList();
        }

        static IEnumerable<ZPAUDVoucherSubject> Ancestors(ZPAUDVoucherSubject s)
        {
            for (ZPAUDVoucherSubject p = s.Parent; p != null; p = p.Parent)
            {
                yield return p;
            }
        }

        /// <summary>The original codes (the code when there is none) of the subjects a list names in a book's year.</summary>
        public static List<string> ZPAudKMMCTOKMDMList(string bookOid, string year, string names)
        {
            Session session = ((XPObjectSpace)ZpmainRemoteClient.ZPApplication.CreateObjectSpace()).Session;
            return MatchSubjects(session, bookOid, Convert.ToUInt16(year), names)
                .Select(s => string.IsNullOrEmpty(s.OldCode) ? s.Code : s.OldCode).Distinct().ToList();
        }

        /// <summary>The original code of the first subject a name stands for in a book's year; empty when none.</summary>
        public static string ZPAudKMMCTOOneKMDM(string bookOid, string year, string name)
        {
            return ZPAudKMMCTOKMDMList(bookOid, year, name).FirstOrDefault() ?? "";
        }

        /// <summary>Criteria that the member (a subject code) is one of the codes a list names, in the book (the current one when null); 1=0 when it names none.</summary>
        public static string ZPStringToKMDMCriteria(ZPAUDAccountBook book, string year, string names, string field)
        {
            return ZPStringToKMDMCriteria(book, year, names, field, EnumLikeType.None);
        }

        /// <summary>The same; StartStar and StartStarList also take the codes under them.</summary>
        public static string ZPStringToKMDMCriteria(ZPAUDAccountBook book, string year, string names, string field, EnumLikeType likeType)
        {
            string bookOid = book == null ? GVar.SVar.CurrentZPAUDAccountBookOid.ToString() : book.Oid.ToString();
            string criteria = ZPUtils.ZPStringToCriteria(string.Join("|", ZPAudKMMCTOKMDMList(bookOid, year, names)), field, likeType);
            return string.IsNullOrEmpty(criteria) ? "1=0" : criteria;
        }

        /// <summary>
        /// The debits and credits of the subjects that fit the criteria in the book's audit period,
        /// from its begin year and month to its end year and month.
        /// </summary>
        public static void Get_KJQJ_FSE(Session session, ZPAUDAccountBook book, string criteria, ref decimal jf, ref decimal df)
        {
            jf = 0;
            df = 0;
            CriteriaOperator cri = CriteriaOperator.And(CriteriaOperator.Parse(criteria), new BinaryOperator("ZPAUDAccountBook", book));
            foreach (ZPAUDVoucherSubject s in session.GetObjects<ZPAUDVoucherSubject>(cri))
            {
                for (int m = 1; m <= 12; m++)
                {
                    int period = s.Year * 100 + m;
                    if (period >= book.AuditBeginYear * 100 + book.AuditBeginMonth && period <= book.AuditEndYear * 100 + book.AuditEndMonth)
                    {
                        jf += (decimal)s.GetMemberValue("J" + m);
                        df += (decimal)s.GetMemberValue("D" + m);
                    }
                }
            }
        }

        /// <summary>
        /// Criteria that a text member holding counterpart subjects (DFKM) names one of the codes of
        /// the subjects a list (split by the separator) stands for; 1=0 when it names none.
        /// </summary>
        public static string ZPStringToDFKMCriteria(ZPAUDAccountBook book, string year, string names, string field, EnumLikeType likeType, string separator)
        {
            string bookOid = book == null ? GVar.SVar.CurrentZPAUDAccountBookOid.ToString() : book.Oid.ToString();
            List<string> codes = new List<string>();
            foreach (string name in (names ?? "").Split(new[] { separator }, StringSplitOptions.RemoveEmptyEntries))
            {
                codes.AddRange(ZPAudKMMCTOKMDMList(bookOid, year, name));
            }
            string criteria = ZPUtils.ZPStringToCriteria(string.Join("|", codes.Distinct()), field, EnumLikeType.Contains);
            return string.IsNullOrEmpty(criteria) ? "1=0" : criteria;
        }

        /// <summary>Criteria that a voucher line carries a check code whose name holds the text, in any of its eight check slots.</summary>
        public static string CheckNameLikeCriteria(string checkName)
        {
            string text = "'" + (checkName ?? "").Replace("'", "''") + "'";
            List<string> parts = new List<string>();
            for (int i = 1; i <= 8; i++)
            {
                parts.Add("Contains([Check" + i + ".Name], " + text + ")");
            }
            return "(" + string.Join(" Or ", parts) + ")";
        }

        /// <summary>The subject of the book's (end) year with the given original code (or code), in the object space; null when none.</summary>
        public static ZPAUDVoucherSubject ZPAudKMDMTOZPAUDVoucherSubject(DevExpress.ExpressApp.IObjectSpace os, string bookOid, string beginYear, string endYear, string kmdm)
        {
            CriteriaOperator inYear = CriteriaOperator.Parse("ZPAUDAccountBook.Oid=? && Year=?", new Guid(bookOid), Convert.ToUInt16(endYear));
            return os.FindObject<ZPAUDVoucherSubject>(CriteriaOperator.And(inYear, CriteriaOperator.Parse("OldCode=?", kmdm)))
                ?? os.FindObject<ZPAUDVoucherSubject>(CriteriaOperator.And(inYear, CriteriaOperator.Parse("Code=?", kmdm)));
        }

        /// <summary>The objects of the current project that belong to the given account book.</summary>
        public static string ZPGetCwcxAcccriteria(ZPAUDAccountBook book)
        {
            return string.Format("ZPPUBDBCWCX='{0}' && ZPAUDAccountBookOid='{1}'", GVar.SVar.CurrentZPPUBDBCWCXOid, book.Oid);
        }

        /// <summary>The statistical account name (the industry name of its first-level subject) of a code in a book's year; empty when the code names no subject.</summary>
        public static string ZPAudKMDMTOTJKMMC(ZPAUDAccountBook book, string year, string kmCode)
        {
            if (book == null || string.IsNullOrEmpty(year) || string.IsNullOrEmpty(kmCode))
            {
                return "";
            }
            ZPAUDVoucherSubject subject = ZPAudKMDMTOZPAUDVoucherSubject(ZpmainRemoteClient.ZPApplication.CreateObjectSpace(), book.Oid.ToString(), year, year, kmCode);
            return subject == null ? "" : subject.RootHYKMMC;
        }

        /// <summary>
        /// The name and statistical account name of a code in a book's (end) year; false when the
        /// code names no subject.
        /// </summary>
        public static bool ZPAudKMDMTOMC(ZPAUDAccountBook book, string beginYear, string endYear, string kmCode, ref string kmmc, ref string tjkmmc)
        {
            if (book == null || string.IsNullOrEmpty(kmCode))
            {
                return false;
            }
            ZPAUDVoucherSubject subject = ZPAudKMDMTOZPAUDVoucherSubject(ZpmainRemoteClient.ZPApplication.CreateObjectSpace(), book.Oid.ToString(), beginYear, endYear, kmCode);
            if (subject == null)
            {
                return false;
            }
            kmmc = subject.Name;
            tjkmmc = subject.RootHYKMMC;
            return true;
        }

        /// <summary>The objects of the current project.</summary>
        public static string ZPGetCurCwcxcriteria()
        {
            return string.Format("ZPPUBDBCWCX='{0}'", GVar.SVar.CurrentZPPUBDBCWCXOid);
        }

        /// <summary>The kind of a formula by its function name (the text between "@" and "("), by the kind's name or description; the first kind when none fits.</summary>
        public static EnumAudQSMBBDSLX Get_AudQSMBBDSLX(string functionName)
        {
            foreach (EnumAudQSMBBDSLX kind in Enum.GetValues(typeof(EnumAudQSMBBDSLX)))
            {
                if (kind.ToString() == functionName || ZPUtilsEnum.ZPGetEnumDes(typeof(EnumAudQSMBBDSLX), kind) == functionName)
                {
                    return kind;
                }
            }
            return default(EnumAudQSMBBDSLX);
        }

        /// <summary>The accounting period of the current book: "2023年1月-2023年12月".</summary>
        public static string ZPGetAccSJQJ()
        {
            return ZPUtilsDate.ZPYearMonthStr(GVar.SVar.ZPAUDAccountBeginYear, GVar.SVar.ZPAUDAccountBeginMonth, GVar.SVar.ZPAUDAccountEndYear, GVar.SVar.ZPAUDAccountEndMonth);
        }
    }
}
