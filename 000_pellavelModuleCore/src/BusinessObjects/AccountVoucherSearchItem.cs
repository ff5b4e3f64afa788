/*
 * Holds one voucher line for the cut-off search list: its date split into year, month and day,
 * voucher number, summary, account code, and debit and credit amounts. The class is
 * non-persistent, so its rows live only in the session's memory and are never written to a table.
 * Each setter goes through SetPropertyValue, so a list bound to these rows sees every change.
 */
using System;
using System.ComponentModel;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// A row of the year-end cut-off search (截止测试): one voucher entry of the account near the end
    /// of the audit year.
    /// </summary>
    [NonPersistent]
    [System.ComponentModel.DisplayName("截止测试分录")]
    public class AccountVoucherSearchItem : ZPLiteBase
    {
        /// <summary>
        /// The date is kept as three separate numbers rather than a DateTime, so ordering rows by
        /// date means comparing Year, then Month, then Day; the setters store whatever values they
        /// are given.
        /// </summary>
        private ushort _Year;
        private ushort _Month;
        private ushort _Day;
        private string _PZH;
        private string _PZZY;
        private string _KMDMCode;
        /// <summary>
        /// Debit and credit are kept in two members, and both start at 0, so an amount that was
        /// never set reads as zero rather than as missing.
        /// </summary>
        private decimal _JEJF;
        private decimal _JEDF;
        /// <summary>
        /// The session passed in is the one the row belongs to; rows made in different sessions
        /// cannot refer to each other.
        /// </summary>
        public AccountVoucherSearchItem(Session session) : base(session) { }

        [System.ComponentModel.DisplayName("年")]
        public ushort Year { get { return _Year; } set { SetPropertyValue<ushort>("Year", ref _Year, value); } }
        [System.ComponentModel.DisplayName("月")]
        public ushort Month { get { return _Month; } set { SetPropertyValue<ushort>("Month", ref _Month, value); } }
        [System.ComponentModel.DisplayName("日")]
        public ushort Day { get { return _Day; } set { SetPropertyValue<ushort>("Day", ref _Day, value); } }
        [System.ComponentModel.DisplayName("凭证号")]
        public string PZH { get { return _PZH; } set { SetPropertyValue<string>("PZH", ref _PZH, value); } }
        [System.ComponentModel.DisplayName("摘要")]
        public string PZZY { get { return _PZZY; } set { SetPropertyValue<string>("PZZY", ref _PZZY, value); } }
        [System.ComponentModel.DisplayName("科目代码")]
        public string KMDMCode { get { return _KMDMCode; } set { SetPropertyValue<string>("KMDMCode", ref _KMDMCode, value); } }
        [System.ComponentModel.DisplayName("借方金额")]
        public decimal JEJF { get { return _JEJF; } set { SetPropertyValue<decimal>("JEJF", ref _JEJF, value); } }
        [System.ComponentModel.DisplayName("贷方金额")]
        public decimal JEDF { get { return _JEDF; } set { SetPropertyValue<decimal>("JEDF", ref _JEDF, value); } }
    }
}
