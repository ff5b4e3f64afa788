/*
 * Represents one voucher line: its subject, debit flag and amounts, counter-subject text,
 * foreign-currency amount, quantity, sampled flag and up to eight check codes. When the link to
 * ZPAUDVoucherMaster is set, the book, year, month, day and voucher number are copied from the
 * master, not read through it. Setting the subject likewise copies the subject's code into
 * KMDMCode. A new line first takes CurrentAccountBook() as its book, and setting the master then
 * replaces it.
 */
using System;
using System.ComponentModel;
using DevExpress.Xpo;
using pellavel.Module.Public;

namespace pellavel.Module
{
    /// <summary>
    /// A line (分录) of a voucher: its subject, side and amounts, and the voucher's period and number.
    /// </summary>
    [System.ComponentModel.DisplayName("凭证分录")]
    [ZPEnumTableType(EnumTableType.AudZTDB)]
    [DefaultProperty("PZZY")]
    public class ZPAUDVoucherItem : ZPLiteBase
    {
        /// <summary>
        /// Backing fields, written only through SetPropertyValue. _ZPAUDAccountBook and _Year to
        /// _PZH repeat data held on the master and are refreshed only when the master link changes.
        /// </summary>
        private ZPAUDVoucherMaster _ZPAUDVoucherMaster;
        private ZPAUDAccountBook _ZPAUDAccountBook;
        private ushort _Year;
        private ushort _Month;
        private ushort _Day;
        private string _PZH;
        private int _FLXH;
        private string _PZZY;
        private ZPAUDVoucherSubject _KMDM;
        private string _KMDMCode;
        private bool _JDFX;
        private decimal _JEJF;
        private decimal _JEDF;
        private short _ZPPUBSYSFlag;
        private string _DFKM;
        private string _DFKMMC;
        private string _TJKMMC;
        private decimal _WBJF;
        private decimal _SLJF;
        private string _HSXX;
        private bool _BZCC;
        private ZPAUDCheckCode _Check1;
        private ZPAUDCheckCode _Check2;
        private ZPAUDCheckCode _Check3;
        private ZPAUDCheckCode _Check4;
        private ZPAUDCheckCode _Check5;
        private ZPAUDCheckCode _Check6;
        private ZPAUDCheckCode _Check7;
        private ZPAUDCheckCode _Check8;
        public ZPAUDVoucherItem(Session session) : base(session) { }

        public override void AfterConstruction()
        {
            base.AfterConstruction();
            // Gives a line that is built without a master a book; assigning ZPAUDVoucherMaster
            // later overwrites it with the master's book.
            ZPAUDAccountBook = CurrentAccountBook();
        }

        /// <summary>
        /// XPO pairs this reference with the collection on ZPAUDVoucherMaster that carries the same
        /// association name, so the two names must stay identical. Adding a line to that collection
        /// sets this property.
        /// </summary>
        [Association("ZPAUDVoucherMaster-ZPAUDVoucherItems")]
        [System.ComponentModel.DisplayName("凭证")]
        public ZPAUDVoucherMaster ZPAUDVoucherMaster
        {
            get { return _ZPAUDVoucherMaster; }
            // The copy runs only when the master actually changes, not during loading, and not for
            // null. So detaching a line keeps its old book, date and number, and later edits to
            // the master's Year, Month, Day or PZH do not reach lines that are already linked.
            set
            {
                // A line takes its voucher's book, date and number.
                if (SetPropertyValue<ZPAUDVoucherMaster>("ZPAUDVoucherMaster", ref _ZPAUDVoucherMaster, value) && !IsLoading && value != null)
                {
                    // Each copy goes through the target property's setter, so every copied value
                    // raises its own change notification.
                    ZPAUDAccountBook = value.ZPAUDAccountBook;
                    Year = value.Year;
                    Month = value.Month;
                    Day = value.Day;
                    PZH = value.PZH;
                }
            }
        }
        /// <summary>
        /// Unlike the book references in ZPAUDCheckBalance and ZPAUDCheckCode, this one has no
        /// NoForeignKey attribute, so XPO may generate a foreign key for it.
        /// </summary>
        [System.ComponentModel.DisplayName("账套")]
        public ZPAUDAccountBook ZPAUDAccountBook { get { return _ZPAUDAccountBook; } set { SetPropertyValue<ZPAUDAccountBook>("ZPAUDAccountBook", ref _ZPAUDAccountBook, value); } }
        [System.ComponentModel.DisplayName("年度")]
        public ushort Year { get { return _Year; } set { SetPropertyValue<ushort>("Year", ref _Year, value); } }
        [System.ComponentModel.DisplayName("月份")]
        public ushort Month { get { return _Month; } set { SetPropertyValue<ushort>("Month", ref _Month, value); } }
        [System.ComponentModel.DisplayName("日")]
        public ushort Day { get { return _Day; } set { SetPropertyValue<ushort>("Day", ref _Day, value); } }
        [System.ComponentModel.DisplayName("凭证号")]
        public string PZH { get { return _PZH; } set { SetPropertyValue<string>("PZH", ref _PZH, value); } }
        /// <summary>
        /// FLXH is an int set by whoever creates the line; nothing here numbers the lines or checks
        /// that the numbers are unique within a voucher.
        /// </summary>
        [System.ComponentModel.DisplayName("分录序号")]
        public int FLXH { get { return _FLXH; } set { SetPropertyValue<int>("FLXH", ref _FLXH, value); } }
        [System.ComponentModel.DisplayName("摘要")]
        public string PZZY { get { return _PZZY; } set { SetPropertyValue<string>("PZZY", ref _PZZY, value); } }
        [System.ComponentModel.DisplayName("科目")]
        public ZPAUDVoucherSubject KMDM
        {
            get { return _KMDM; }
            set
            {
                // This uses the same guarded copy as the master link: only on a change, not during
                // loading, and not for null. Clearing KMDM keeps the previous KMDMCode.
                if (SetPropertyValue<ZPAUDVoucherSubject>("KMDM", ref _KMDM, value) && !IsLoading && value != null)
                {
                    KMDMCode = value.Code;
                }
            }
        }
        [System.ComponentModel.DisplayName("科目代码")]
        public string KMDMCode { get { return _KMDMCode; } set { SetPropertyValue<string>("KMDMCode", ref _KMDMCode, value); } }
        /// <summary>
        /// JDFX is a bool kept apart from the two amount fields. Nothing here checks that it agrees
        /// with which of JEJF and JEDF is nonzero.
        /// </summary>
        [System.ComponentModel.DisplayName("借方")]
        public bool JDFX { get { return _JDFX; } set { SetPropertyValue<bool>("JDFX", ref _JDFX, value); } }
        [System.ComponentModel.DisplayName("借方金额")]
        public decimal JEJF { get { return _JEJF; } set { SetPropertyValue<decimal>("JEJF", ref _JEJF, value); } }
        [System.ComponentModel.DisplayName("贷方金额")]
        public decimal JEDF { get { return _JEDF; } set { SetPropertyValue<decimal>("JEDF", ref _JEDF, value); } }
        [System.ComponentModel.DisplayName("系统标志")]
        public short ZPPUBSYSFlag { get { return _ZPPUBSYSFlag; } set { SetPropertyValue<short>("ZPPUBSYSFlag", ref _ZPPUBSYSFlag, value); } }
        /// <summary>
        /// DFKM, DFKMMC and TJKMMC are free strings, not references to ZPAUDVoucherSubject, so they
        /// do not follow changes to a subject.
        /// </summary>
        [System.ComponentModel.DisplayName("对方科目")]
        public string DFKM { get { return _DFKM; } set { SetPropertyValue<string>("DFKM", ref _DFKM, value); } }
        [System.ComponentModel.DisplayName("对方科目名称")]
        public string DFKMMC { get { return _DFKMMC; } set { SetPropertyValue<string>("DFKMMC", ref _DFKMMC, value); } }
        [System.ComponentModel.DisplayName("对照科目")]
        public string TJKMMC { get { return _TJKMMC; } set { SetPropertyValue<string>("TJKMMC", ref _TJKMMC, value); } }
        [System.ComponentModel.DisplayName("外币金额")]
        public decimal WBJF { get { return _WBJF; } set { SetPropertyValue<decimal>("WBJF", ref _WBJF, value); } }
        [System.ComponentModel.DisplayName("数量")]
        public decimal SLJF { get { return _SLJF; } set { SetPropertyValue<decimal>("SLJF", ref _SLJF, value); } }
        [System.ComponentModel.DisplayName("核算信息")]
        public string HSXX { get { return _HSXX; } set { SetPropertyValue<string>("HSXX", ref _HSXX, value); } }
        [System.ComponentModel.DisplayName("已抽查")]
        public bool BZCC { get { return _BZCC; } set { SetPropertyValue<bool>("BZCC", ref _BZCC, value); } }
        /// <summary>
        /// Eight nullable slots for check codes, each without a database foreign key; a null slot
        /// means the line has no code in that position. Nothing here ties slot i to the account
        /// book's Check i flag or checks the code's CheckModel.
        /// </summary>
        [System.ComponentModel.DisplayName("核算项目1"), NoForeignKey]
        public ZPAUDCheckCode Check1 { get { return _Check1; } set { SetPropertyValue<ZPAUDCheckCode>("Check1", ref _Check1, value); } }
        [System.ComponentModel.DisplayName("核算项目2"), NoForeignKey]
        public ZPAUDCheckCode Check2 { get { return _Check2; } set { SetPropertyValue<ZPAUDCheckCode>("Check2", ref _Check2, value); } }
        [System.ComponentModel.DisplayName("核算项目3"), NoForeignKey]
        public ZPAUDCheckCode Check3 { get { return _Check3; } set { SetPropertyValue<ZPAUDCheckCode>("Check3", ref _Check3, value); } }
        [System.ComponentModel.DisplayName("核算项目4"), NoForeignKey]
        public ZPAUDCheckCode Check4 { get { return _Check4; } set { SetPropertyValue<ZPAUDCheckCode>("Check4", ref _Check4, value); } }
        [System.ComponentModel.DisplayName("核算项目5"), NoForeignKey]
        public ZPAUDCheckCode Check5 { get { return _Check5; } set { SetPropertyValue<ZPAUDCheckCode>("Check5", ref _Check5, value); } }
        [System.ComponentModel.DisplayName("核算项目6"), NoForeignKey]
        public ZPAUDCheckCode Check6 { get { return _Check6; } set { SetPropertyValue<ZPAUDCheckCode>("Check6", ref _Check6, value); } }
        [System.ComponentModel.DisplayName("核算项目7"), NoForeignKey]
        public ZPAUDCheckCode Check7 { get { return _Check7; } set { SetPropertyValue<ZPAUDCheckCode>("Check7", ref _Check7, value); } }
        [System.ComponentModel.DisplayName("核算项目8"), NoForeignKey]
        public ZPAUDCheckCode Check8 { get { return _Check8; } set { SetPropertyValue<ZPAUDCheckCode>("Check8", ref _Check8, value); } }
    }
}
