/*
 * Holds one voucher of an account book, with its posting date, number, summary and an owned
 * collection of voucher lines. A newly created voucher attaches itself to the current account book
 * in AfterConstruction. The debit total and the balance flag are stored fields that change only
 * when MastercalculatePro sums the debit and credit amounts of the lines. Until that call they can
 * disagree with the lines.
 */
using System;
using System.ComponentModel;
using DevExpress.Xpo;
using pellavel.Module.Public;

namespace pellavel.Module
{
    /// <summary>
    /// A voucher (凭证) of an account book: its kind, original number, posting date and lines.
    /// </summary>
    [System.ComponentModel.DisplayName("凭证")]
    [ZPEnumTableType(EnumTableType.AudZTDB)]
    [DefaultProperty("OldPZH")]
    public class ZPAUDVoucherMaster : ZPLiteBase
    {
        /// <summary>
        /// Backing fields for the persistent properties below; each setter goes through
        /// SetPropertyValue, so XPO sees the change and saves it on the next commit.
        /// </summary>
        private EnumAudVoucherType _AudVoucherType;
        private string _OldPZH;
        private DateTime _JZDate;
        private ZPAUDAccountBook _ZPAUDAccountBook;
        private ushort _Year;
        private ushort _Month;
        private ushort _Day;
        private string _PZH;
        private string _PZZY;
        private ZPAUDVoucherCategory _PZLB;
        private decimal _JHJ;
        private bool _JHPH;
        private int _PostBZ;
        private string _ReMark;
        private string _TJKMMC;
        private string _PZLXH2;
        /// <summary>
        /// XPO objects are bound to a session, which loads and saves them.
        /// </summary>
        public ZPAUDVoucherMaster(Session session) : base(session) { }

        public override void AfterConstruction()
        {
            // The base initialisation runs before the account book is assigned.
            base.AfterConstruction();
            // XPO calls AfterConstruction only for newly created objects, not for objects loaded
            // from the database, so a stored voucher keeps its saved book; CurrentAccountBook
            // comes from the base class.
            ZPAUDAccountBook = CurrentAccountBook();
        }

        [System.ComponentModel.DisplayName("凭证类型")]
        public EnumAudVoucherType AudVoucherType { get { return _AudVoucherType; } set { SetPropertyValue<EnumAudVoucherType>("AudVoucherType", ref _AudVoucherType, value); } }
        [System.ComponentModel.DisplayName("原凭证号")]
        public string OldPZH { get { return _OldPZH; } set { SetPropertyValue<string>("OldPZH", ref _OldPZH, value); } }
        [System.ComponentModel.DisplayName("记账日期")]
        public DateTime JZDate { get { return _JZDate; } set { SetPropertyValue<DateTime>("JZDate", ref _JZDate, value); } }
        /// <summary>
        /// Aggregated makes the lines owned by the voucher, so they are deleted with it; the
        /// association name must match the one on the line's back-reference.
        /// </summary>
        [Association("ZPAUDVoucherMaster-ZPAUDVoucherItems")]
        [Aggregated]
        [System.ComponentModel.DisplayName("分录")]
        public XPCollection<ZPAUDVoucherItem> ZPAUDVoucherItems { get { return GetCollection<ZPAUDVoucherItem>("ZPAUDVoucherItems"); } }
        /// <summary>
        /// NoForeignKey stops XPO from creating a database foreign-key constraint for this
        /// reference.
        /// </summary>
        [System.ComponentModel.DisplayName("账套"), NoForeignKey]
        public ZPAUDAccountBook ZPAUDAccountBook { get { return _ZPAUDAccountBook; } set { SetPropertyValue<ZPAUDAccountBook>("ZPAUDAccountBook", ref _ZPAUDAccountBook, value); } }
        /// <summary>
        /// Year, Month and Day are stored apart from JZDate, and this class does not derive them
        /// from it.
        /// </summary>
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
        [System.ComponentModel.DisplayName("凭证类别")]
        public ZPAUDVoucherCategory PZLB { get { return _PZLB; } set { SetPropertyValue<ZPAUDVoucherCategory>("PZLB", ref _PZLB, value); } }
        /// <summary>
        /// Written only by MastercalculatePro; it holds the debit sum, not the credit sum.
        /// </summary>
        [System.ComponentModel.DisplayName("借方合计")]
        public decimal JHJ { get { return _JHJ; } set { SetPropertyValue<decimal>("JHJ", ref _JHJ, value); } }
        [System.ComponentModel.DisplayName("借贷平衡")]
        public bool JHPH { get { return _JHPH; } set { SetPropertyValue<bool>("JHPH", ref _JHPH, value); } }
        [System.ComponentModel.DisplayName("记账标志")]
        public int PostBZ { get { return _PostBZ; } set { SetPropertyValue<int>("PostBZ", ref _PostBZ, value); } }
        [System.ComponentModel.DisplayName("备注")]
        public string ReMark { get { return _ReMark; } set { SetPropertyValue<string>("ReMark", ref _ReMark, value); } }
        [System.ComponentModel.DisplayName("对照科目")]
        public string TJKMMC { get { return _TJKMMC; } set { SetPropertyValue<string>("TJKMMC", ref _TJKMMC, value); } }
        [System.ComponentModel.DisplayName("凭证类型")]
        public string PZLXH2 { get { return _PZLXH2; } set { SetPropertyValue<string>("PZLXH2", ref _PZLXH2, value); } }

        /// <summary>Works out the voucher's debit total from its lines, and whether its debits and credits balance.</summary>
        public void MastercalculatePro()
        {
            // Example: lines with debit/credit (100,0), (0,60), (0,40) give debit 100 and credit
            // 100, so JHJ is 100 and JHPH is true. With no lines, both totals are 0 and the
            // voucher counts as balanced.
            decimal debit = 0, credit = 0;
            foreach (ZPAUDVoucherItem item in ZPAUDVoucherItems)
            {
                debit += item.JEJF;
                credit += item.JEDF;
            }
            // Assigning through the properties marks the object as modified, so the results are
            // saved with the next commit.
            JHJ = debit;
            JHPH = debit == credit;
        }
    }
}
