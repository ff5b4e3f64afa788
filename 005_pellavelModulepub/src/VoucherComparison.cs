/*
 * Holds one in-memory row of a voucher comparison between two account books. Each book has a
 * hidden account-book Oid and a hidden voucher-master Oid, plus a visible date, voucher number,
 * summary and total amount, with suffix 1 or 2 for the book. The class is marked NonPersistent and
 * memory-only, so rows live only in the session and are not written to a table. Every setter goes
 * through SetPropertyValue with its own property name, and BalanceDifference is worked out from
 * the two totals each time it is read.
 */
using System;
using System.Drawing;
using System.ComponentModel;

using DevExpress.Xpo;
using DevExpress.Data.Filtering;
using DevExpress.ExpressApp;
using DevExpress.ExpressApp.DC;
using DevExpress.Persistent.Base;
using DevExpress.ExpressApp.Model;
using DevExpress.ExpressApp.Utils;
using DevExpress.ExpressApp.Security;
using DevExpress.ExpressApp.Security.ClientServer;

using System.Windows.Forms;
using PELLAVEL.Properties;

using DevExpress.ExpressApp.Xpo;
using DevExpress.ExpressApp.Editors;
using DisplayNameAttribute = DevExpress.Xpo.DisplayNameAttribute;
namespace pellavel.Module.pub {
    /// <summary>
    /// 凭证对比
    /// 结果
    /// </summary>
    [ZPEnumTableType(EnumTableType.eMemOnly)]
    [System.ComponentModel.DisplayName("凭证对比结果")]
    [ImageName("表格1")]
    [ZPEnumMK(EnumMK.et_审计)]
    [NonPersistent, NonPersistentEditable]
    public class VoucherComparison : ZPAudLiteBase {
        /// <summary>
        /// ZPAUDAccountBookOid
        /// 账套
        /// </summary>
        string _ZPAUDAccountBookOid1;

        /// <summary>
        /// ZPAUDVoucherMasterOid
        /// 凭证Oid
        /// </summary>
        string _ZPAUDVoucherMasterOid1;

        /// <summary>
        /// VoucherDate
        /// 凭证日期
        /// </summary>
        string _PZRQ1;

        /// <summary>
        /// VoucherNumber
        /// 凭证号
        /// </summary>
        string _PZH1;

        /// <summary>
        /// Summary
        /// 摘要
        /// </summary>
        string _PZZY1;

        /// <summary>
        /// TotalAmount
        /// 凭证总金额
        /// </summary>
        decimal _JHJ1;


        /// <summary>
        /// ZPAUDAccountBookOid
        /// 账套
        /// </summary>
        string _ZPAUDAccountBookOid2;

        /// <summary>
        /// ZPAUDVoucherMasterOid
        /// 凭证Oid
        /// </summary>
        string _ZPAUDVoucherMasterOid2;

        /// <summary>
        /// VoucherDate
        /// 凭证日期
        /// </summary>
        string _PZRQ2;

        /// <summary>
        /// VoucherNumber
        /// 凭证号
        /// </summary>
        string _PZH2;

        /// <summary>
        /// Summary
        /// 摘要
        /// </summary>
        string _PZZY2;

        /// <summary>
        /// TotalAmount
        /// 凭证总金额
        /// </summary>
        decimal _JHJ2;

        

        /// <summary>
        /// The Session constructor is the one XPO uses to create the object inside a session. It
        /// adds nothing beyond the base.
        /// </summary>
        public VoucherComparison(Session session) : base(session) { }
        /// <summary>
        /// Sets no defaults, so the strings start as null and both totals as zero until whoever
        /// fills the row assigns them.
        /// </summary>
        public override void AfterConstruction() {
            base.AfterConstruction();
        }

        /// <summary>
        /// ZPAUDAccountBookOid
        /// 账套
        /// </summary>
        [DisplayName("账1账套Oid")]
        [VisibleInListView(false), VisibleInDetailView(false)]
        [ModelDefault("AllowEdit", "False")]
        [Index(1)]
        [Size(44)]
        public string ZPAUDAccountBookOid1 {
            // The book key is kept as a string of at most 44 characters rather than as a
            // reference, so the row carries it without loading the book. It is hidden and
            // read-only in both list and detail views.
            get { return _ZPAUDAccountBookOid1; }
            set { SetPropertyValue("ZPAUDAccountBookOid1", ref _ZPAUDAccountBookOid1, value); }
        }

        /// <summary>
        /// ZPAUDVoucherMasterOid
        /// 凭证主Oid
        /// </summary>
        [DisplayName("账1凭证主Oid")]
        [VisibleInListView(false), VisibleInDetailView(false)]
        [ModelDefault("AllowEdit", "False")]
        [Index(2)]
        [Size(44)]
        public string ZPAUDVoucherMasterOid1 {
            // Holds the voucher master's key as text under the same 44-character, hidden,
            // read-only rules as the book key.
            get {return _ZPAUDVoucherMasterOid1;}
            set {SetPropertyValue("ZPAUDVoucherMasterOid1", ref _ZPAUDVoucherMasterOid1, value);}
        }

        /// <summary>
        /// VoucherDate
        /// 日期
        /// </summary>
        [DisplayName("账1日期")]
        [Index(4)]
        [Size(40)]
        public string VoucherDate1 {
            // The date is held as text of up to 40 characters, so it shows exactly as supplied and
            // compares as a string, not as a calendar date.
            get {return _PZRQ1;}
            set {SetPropertyValue("VoucherDate1", ref _PZRQ1, value);}
        }

        /// <summary>
        /// VoucherNumber
        /// 凭证号
        /// </summary>
        [DisplayName("账1凭证号")]
        [Index(5)]
        [Size(60)]
        public string VoucherNumber1 {
            // The voucher number is text of up to 60 characters.
            get {return _PZH1;}
            set {SetPropertyValue("VoucherNumber1", ref _PZH1, value);}
        }

        /// <summary>
        /// Summary
        /// 凭证摘要
        /// </summary>
        [DisplayName("账1摘要")]
        [Index(6)]
        [Size(160)]
        public string Summary1 {
            // The summary is text of up to 160 characters.
            get {return _PZZY1;}
            set {SetPropertyValue("Summary1", ref _PZZY1, value);}
        }

        /// <summary>
        /// TotalAmount
        /// 凭证总金额
        /// </summary>
        [DisplayName("账1凭证总金额")]
        [Index(7)]
        public decimal TotalAmount1 {
            // Side 1's total is the amount subtracted in BalanceDifference.
            get {return _JHJ1;}
            set {SetPropertyValue("TotalAmount1", ref _JHJ1,value);}
        }








        /// <summary>
        /// ZPAUDAccountBookOid
        /// 账套
        /// </summary>
        [DisplayName("账2账套Oid")]
        [VisibleInListView(false), VisibleInDetailView(false)]
        [ModelDefault("AllowEdit", "False")]
        [Index(21)]
        [Size(44)]
        public string ZPAUDAccountBookOid2 {
            // Side 2 repeats the side 1 layout with indexes shifted by 20 (21–27 instead of 1–7),
            // so every book 1 column is ordered before any book 2 column.
            get { return _ZPAUDAccountBookOid2; }
            set { SetPropertyValue("ZPAUDAccountBookOid2", ref _ZPAUDAccountBookOid2, value); }
        }

        /// <summary>
        /// ZPAUDVoucherMasterOid
        /// 凭证主Oid
        /// </summary>
        [DisplayName("账2凭证主Oid")]
        [VisibleInListView(false), VisibleInDetailView(false)]
        [ModelDefault("AllowEdit", "False")]
        [Index(22)]
        [Size(44)]
        public string ZPAUDVoucherMasterOid2 {
            // Book 2's voucher master key follows the same 44-character, hidden, read-only rules
            // as book 1's.
            get { return _ZPAUDVoucherMasterOid2; }
            set { SetPropertyValue("ZPAUDVoucherMasterOid2", ref _ZPAUDVoucherMasterOid2, value); }
        }

        /// <summary>
        /// VoucherDate
        /// 日期
        /// </summary>
        [DisplayName("账2日期")]
        [Index(24)]
        [Size(40)]
        public string VoucherDate2 {
            // Book 2's date is also plain text of up to 40 characters.
            get { return _PZRQ2; }
            set { SetPropertyValue("VoucherDate2", ref _PZRQ2, value); }
        }

        /// <summary>
        /// VoucherNumber
        /// 凭证号
        /// </summary>
        [DisplayName("账2凭证号")]
        [Index(25)]
        [Size(60)]
        public string VoucherNumber2 {
            get { return _PZH2; }
            set { SetPropertyValue("VoucherNumber2", ref _PZH2, value); }
        }

        /// <summary>
        /// Summary
        /// 凭证摘要
        /// </summary>
        [DisplayName("账2摘要")]
        [Index(26)]
        [Size(160)]
        public string Summary2 {
            get { return _PZZY2; }
            set { SetPropertyValue("Summary2", ref _PZZY2, value); }
        }

        /// <summary>
        /// TotalAmount
        /// 凭证总金额
        /// </summary>
        [DisplayName("账2凭证总金额")]
        [Index(27)]
        public decimal TotalAmount2 {
            // Side 2's total is the amount BalanceDifference subtracts from.
            get { return _JHJ2; }
            set { SetPropertyValue("TotalAmount2", ref _JHJ2, value); }
        }

        /// <summary>
        /// 差异=账2-账1
        /// </summary>
        [DisplayName("余额差异")]
        [Index(46)]
        public decimal BalanceDifference{
            // Worked out on every read, with no field of its own. For TotalAmount1 = 1000.00 and
            // TotalAmount2 = 1200.00 it returns 200.00; a negative result means book 1's total is
            // the larger.
            get { return TotalAmount2 - TotalAmount1; }
        }
    }
}
