/*
 * Builds a detail ledger view. The class holds an account book, a subject code and a begin and end
 * period, and its ZPAUDVoucherItems property queries the voucher lines that match them the first
 * time it is read. Nothing is stored, so callers set the filters first and then read the
 * collection.
 */
using System;
using DevExpress.Data.Filtering;
using DevExpress.Xpo;
using pellavel.Module.Public;

namespace pellavel.Module
{
    /// <summary>
    /// The detail ledger (明细账) of a subject: the voucher lines of the subject (its code or the codes
    /// under it) in an account book from a year and month to a year and month, in date order. It is
    /// made to be shown (ZPUtilsFunOpen.ZPAUD_DisMXZ) and not stored.
    /// </summary>
    [NonPersistent]
    [System.ComponentModel.DisplayName("明细账")]
    public class ZPAUD_MXZ : ZPLiteBase
    {
        /// <summary>
        /// These are the filter fields. They only take effect if they are set before
        /// ZPAUDVoucherItems is first read.
        /// </summary>
        private ZPAUDAccountBook _ZPAUDAccountBook;
        private string _KMDM;
        private ushort _Begin_Year;
        private ushort _Begin_Month;
        private ushort _End_Year;
        private ushort _End_Month;
        /// <summary>
        /// Caches the ledger query's result; it stays null until the first read.
        /// </summary>
        private XPCollection<ZPAUDVoucherItem> _ZPAUDVoucherItems;
        public ZPAUD_MXZ(Session session) : base(session) { }

        [System.ComponentModel.DisplayName("账套")]
        public ZPAUDAccountBook ZPAUDAccountBook { get { return _ZPAUDAccountBook; } set { SetPropertyValue<ZPAUDAccountBook>("ZPAUDAccountBook", ref _ZPAUDAccountBook, value); } }
        [System.ComponentModel.DisplayName("科目代码")]
        public string KMDM { get { return _KMDM; } set { SetPropertyValue<string>("KMDM", ref _KMDM, value); } }
        [System.ComponentModel.DisplayName("开始年度")]
        public ushort Begin_Year { get { return _Begin_Year; } set { SetPropertyValue<ushort>("Begin_Year", ref _Begin_Year, value); } }
        [System.ComponentModel.DisplayName("开始月份")]
        public ushort Begin_Month { get { return _Begin_Month; } set { SetPropertyValue<ushort>("Begin_Month", ref _Begin_Month, value); } }
        [System.ComponentModel.DisplayName("结束年度")]
        public ushort End_Year { get { return _End_Year; } set { SetPropertyValue<ushort>("End_Year", ref _End_Year, value); } }
        [System.ComponentModel.DisplayName("结束月份")]
        public ushort End_Month { get { return _End_Month; } set { SetPropertyValue<ushort>("End_Month", ref _End_Month, value); } }

        [System.ComponentModel.DisplayName("分录")]
        public XPCollection<ZPAUDVoucherItem> ZPAUDVoucherItems
        {
            get
            {
                // The query is built once and then kept, so later changes to the book, code or
                // period do not rebuild it. Each period is packed as Year*100+Month so that one
                // comparison covers both year and month. For example, begin 2001/3 gives 200103
                // and end 2001/11 gives 200111, so a line of 2001/7 (200107) is in range and one
                // of 2002/1 (200201) is not. StartsWith keeps lines of the code and of every code
                // under it. Ties on the same day are ordered by voucher number.
                return _ZPAUDVoucherItems ?? (_ZPAUDVoucherItems = new XPCollection<ZPAUDVoucherItem>(Session,
                    CriteriaOperator.Parse("ZPAUDAccountBook.Oid=? && StartsWith(KMDMCode, ?) && Year*100+Month>=? && Year*100+Month<=?",
                        ZPAUDAccountBook == null ? Guid.Empty : ZPAUDAccountBook.Oid, KMDM ?? "", Begin_Year * 100 + Begin_Month, End_Year * 100 + End_Month),
                    new SortProperty("Year", DevExpress.Xpo.DB.SortingDirection.Ascending), new SortProperty("Month", DevExpress.Xpo.DB.SortingDirection.Ascending),
                    new SortProperty("Day", DevExpress.Xpo.DB.SortingDirection.Ascending), new SortProperty("PZH", DevExpress.Xpo.DB.SortingDirection.Ascending)));
            }
        }
    }
}
