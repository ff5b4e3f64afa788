/*
 * Runs a year-end cut-off search over one account. DoSearch finds the current account book, turns
 * the account text into a subject criterion and reads the voucher lines of December of End_Year
 * and January of the next year. It then copies each line into an in-memory result row.
 * SearchClassResult holds those rows between searches and is cleared at the start of every search.
 */
using System;
using System.ComponentModel;
using DevExpress.Xpo;
using DevExpress.Data.Filtering;
using pellavel.Module.Public;

namespace pellavel.Module
{
    /// <summary>
    /// The year-end cut-off search (截止测试) of one account: the entries of the current book's
    /// account (TJKMMC, a name or code of the book's subjects) in the last month of End_Year and the
    /// first month after it.
    /// </summary>
    [NonPersistent]
    [System.ComponentModel.DisplayName("截止测试")]
    public class ZPAUD_QS4_TCCCGJ_SearchClass : ZPLiteBase
    {
        private short _ZPPUBSYSFlag;
        private bool _HTYX;
        private ushort _End_Year;
        private string _TJKMMC;
        /// <summary>
        /// This in-memory result list is created on first use by SearchClassResult.
        /// </summary>
        XPCollection<AccountVoucherSearchItem> result;
        public ZPAUD_QS4_TCCCGJ_SearchClass(Session session) : base(session) { }

        [System.ComponentModel.DisplayName("系统标志")]
        public short ZPPUBSYSFlag { get { return _ZPPUBSYSFlag; } set { SetPropertyValue<short>("ZPPUBSYSFlag", ref _ZPPUBSYSFlag, value); } }
        [System.ComponentModel.DisplayName("有效")]
        public bool HTYX { get { return _HTYX; } set { SetPropertyValue<bool>("HTYX", ref _HTYX, value); } }
        [System.ComponentModel.DisplayName("截止年度")]
        public ushort End_Year { get { return _End_Year; } set { SetPropertyValue<ushort>("End_Year", ref _End_Year, value); } }
        [System.ComponentModel.DisplayName("科目")]
        public string TJKMMC { get { return _TJKMMC; } set { SetPropertyValue<string>("TJKMMC", ref _TJKMMC, value); } }

        /// <summary>The entries the last search found.</summary>
        [System.ComponentModel.DisplayName("查询结果")]
        public XPCollection<AccountVoucherSearchItem> SearchClassResult
        {
            // Passing false makes a collection that does not load, so it holds only the rows
            // DoSearch adds and never reads the database itself.
            get { return result ?? (result = new XPCollection<AccountVoucherSearchItem>(Session, false)); }
        }

        /// <summary>Fills the result with the account's entries of the cut-off months, by date.</summary>
        public void DoSearch()
        {
            // Clearing first keeps rows of an earlier search from piling up. On the first call,
            // reading the property also creates the list.
            SearchClassResult.Clear();
            ZPAUDAccountBook book = AuditUtils.Get_ZPAUDAccountBook(Session);
            // With no current account book, the search ends here and the result stays empty.
            if (book == null)
            {
                return;
            }
            // Turns the TJKMMC text into a criterion string over KMDM.OldCode for End_Year, using
            // EnumLikeType.Left. The string is parsed and joined to the period test below.
            string accounts = ZPUtilsAudCX.ZPStringToKMDMCriteria(book, End_Year.ToString(), TJKMMC, "KMDM.OldCode", EnumLikeType.Left);
            // Selects the two cut-off months: for End_Year 2001, this keeps lines of 2001/12 and
            // of 2002/1.
            CriteriaOperator cri = CriteriaOperator.And(
                CriteriaOperator.Parse("ZPAUDAccountBook.Oid=? && ((Year=? && Month=12) || (Year=? && Month=1))", book.Oid, End_Year, (ushort)(End_Year + 1)),
                CriteriaOperator.Parse(accounts));
            // Sorting by year, month and day brings the rows out in date order across the year
            // boundary.
            XPCollection<ZPAUDVoucherItem> items = new XPCollection<ZPAUDVoucherItem>(Session, cri,
                new SortProperty("Year", DevExpress.Xpo.DB.SortingDirection.Ascending),
                new SortProperty("Month", DevExpress.Xpo.DB.SortingDirection.Ascending),
                new SortProperty("Day", DevExpress.Xpo.DB.SortingDirection.Ascending));
            foreach (ZPAUDVoucherItem item in items)
            {
                // Each line is copied into a new search row in the same session, so the result
                // holds copies of the listed fields rather than the voucher lines themselves.
                AccountVoucherSearchItem row = new AccountVoucherSearchItem(Session);
                row.Year = item.Year;
                row.Month = item.Month;
                row.Day = item.Day;
                row.PZH = item.PZH;
                row.PZZY = item.PZZY;
                row.KMDMCode = item.KMDMCode;
                row.JEJF = item.JEJF;
                row.JEDF = item.JEDF;
                SearchClassResult.Add(row);
            }
        }
    }
}
