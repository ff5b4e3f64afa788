using System;
using System.ComponentModel;
using DevExpress.Xpo;
using pellavel.Module.Public;

namespace pellavel.Module
{
    /// <summary>
    /// A subject (科目) of an account book with its tree (Parent, Children), its year's debits and
    /// credits (NJ, ND), the opening debit and credit (NZJ, NZD), the monthly debits and credits
    /// (J1..J12, D1..D12) and month-end balances (YE1..YE12).
    /// </summary>
    [System.ComponentModel.DisplayName("科目")]
    [DefaultProperty("Code")]
    [ZPEnumTableType(EnumTableType.AudZTDB)]
    public class ZPAUDVoucherSubject : ZPLiteBase
    {
        private ZPAUDAccountBook _ZPAUDAccountBook;
        private string _Code;
        private string _Name;
        private ushort _Year;
        private string _OldCode;
        private string _HYKMMC;
        private decimal _YE0;
        private ZPAUDVoucherSubject _Parent;
        private decimal _NJ;
        private decimal _ND;
        private decimal _NZJ;
        private decimal _NZD;
        private decimal _J1;
        private decimal _J2;
        private decimal _J3;
        private decimal _J4;
        private decimal _J5;
        private decimal _J6;
        private decimal _J7;
        private decimal _J8;
        private decimal _J9;
        private decimal _J10;
        private decimal _J11;
        private decimal _J12;
        private decimal _D1;
        private decimal _D2;
        private decimal _D3;
        private decimal _D4;
        private decimal _D5;
        private decimal _D6;
        private decimal _D7;
        private decimal _D8;
        private decimal _D9;
        private decimal _D10;
        private decimal _D11;
        private decimal _D12;
        private decimal _YE1;
        private decimal _YE2;
        private decimal _YE3;
        private decimal _YE4;
        private decimal _YE5;
        private decimal _YE6;
        private decimal _YE7;
        private decimal _YE8;
        private decimal _YE9;
        private decimal _YE10;
        private decimal _YE11;
        private decimal _YE12;
        public ZPAUDVoucherSubject(Session session) : base(session) { }

        [System.ComponentModel.DisplayName("账套")]
        public ZPAUDAccountBook ZPAUDAccountBook { get { return _ZPAUDAccountBook; } set { SetPropertyValue<ZPAUDAccountBook>("ZPAUDAccountBook", ref _ZPAUDAccountBook, value); } }
        [System.ComponentModel.DisplayName("科目代码")]
        public string Code { get { return _Code; } set { SetPropertyValue<string>("Code", ref _Code, value); } }
        [System.ComponentModel.DisplayName("科目名称")]
        [Size(300)]
        public string Name { get { return _Name; } set { SetPropertyValue<string>("Name", ref _Name, value); } }
        [System.ComponentModel.DisplayName("上级科目")]
        [Association("ZPAUDVoucherSubject-Children")]
        public ZPAUDVoucherSubject Parent { get { return _Parent; } set { SetPropertyValue<ZPAUDVoucherSubject>("Parent", ref _Parent, value); } }
        [System.ComponentModel.DisplayName("下级科目")]
        [Association("ZPAUDVoucherSubject-Children")]
        public XPCollection<ZPAUDVoucherSubject> Children { get { return GetCollection<ZPAUDVoucherSubject>("Children"); } }
        [System.ComponentModel.DisplayName("年度")]
        public ushort Year { get { return _Year; } set { SetPropertyValue<ushort>("Year", ref _Year, value); } }
        [System.ComponentModel.DisplayName("原科目代码")]
        public string OldCode { get { return _OldCode; } set { SetPropertyValue<string>("OldCode", ref _OldCode, value); } }
        [System.ComponentModel.DisplayName("行业科目名称")]
        public string HYKMMC { get { return _HYKMMC; } set { SetPropertyValue<string>("HYKMMC", ref _HYKMMC, value); } }
        [System.ComponentModel.DisplayName("年初余额")]
        public decimal YE0 { get { return _YE0; } set { SetPropertyValue<decimal>("YE0", ref _YE0, value); } }
        /// <summary>The subject's level in the tree: 1 for a subject without a parent.</summary>
        [System.ComponentModel.DisplayName("级次")]
        public int Level { get { return Parent == null ? 1 : Parent.Level + 1; } }
        /// <summary>The size of the subject's year: its opening balance and its debits and credits, each counted positive.</summary>
        [System.ComponentModel.DisplayName("发生")]
        public decimal Happen
        {
            get
            {
                decimal sum = Math.Abs(YE0);
                for (int i = 1; i <= 12; i++)
                {
                    sum += Math.Abs((decimal)GetMemberValue("J" + i)) + Math.Abs((decimal)GetMemberValue("D" + i));
                }
                return sum;
            }
        }
        /// <summary>The industry name of the subject's first-level subject (its name when it has none).</summary>
        [System.ComponentModel.DisplayName("一级行业科目")]
        public string RootHYKMMC
        {
            get
            {
                ZPAUDVoucherSubject root = this;
                while (root.Parent != null)
                {
                    root = root.Parent;
                }
                return string.IsNullOrEmpty(root.HYKMMC) ? root.Name : root.HYKMMC;
            }
        }
        public decimal NJ { get { return _NJ; } set { SetPropertyValue<decimal>("NJ", ref _NJ, value); } }
        public decimal ND { get { return _ND; } set { SetPropertyValue<decimal>("ND", ref _ND, value); } }
        public decimal NZJ { get { return _NZJ; } set { SetPropertyValue<decimal>("NZJ", ref _NZJ, value); } }
        public decimal NZD { get { return _NZD; } set { SetPropertyValue<decimal>("NZD", ref _NZD, value); } }
        public decimal J1 { get { return _J1; } set { SetPropertyValue<decimal>("J1", ref _J1, value); } }
        public decimal J2 { get { return _J2; } set { SetPropertyValue<decimal>("J2", ref _J2, value); } }
        public decimal J3 { get { return _J3; } set { SetPropertyValue<decimal>("J3", ref _J3, value); } }
        public decimal J4 { get { return _J4; } set { SetPropertyValue<decimal>("J4", ref _J4, value); } }
        public decimal J5 { get { return _J5; } set { SetPropertyValue<decimal>("J5", ref _J5, value); } }
        public decimal J6 { get { return _J6; } set { SetPropertyValue<decimal>("J6", ref _J6, value); } }
        public decimal J7 { get { return _J7; } set { SetPropertyValue<decimal>("J7", ref _J7, value); } }
        public decimal J8 { get { return _J8; } set { SetPropertyValue<decimal>("J8", ref _J8, value); } }
        public decimal J9 { get { return _J9; } set { SetPropertyValue<decimal>("J9", ref _J9, value); } }
        public decimal J10 { get { return _J10; } set { SetPropertyValue<decimal>("J10", ref _J10, value); } }
        public decimal J11 { get { return _J11; } set { SetPropertyValue<decimal>("J11", ref _J11, value); } }
        public decimal J12 { get { return _J12; } set { SetPropertyValue<decimal>("J12", ref _J12, value); } }
        public decimal D1 { get { return _D1; } set { SetPropertyValue<decimal>("D1", ref _D1, value); } }
        public decimal D2 { get { return _D2; } set { SetPropertyValue<decimal>("D2", ref _D2, value); } }
        public decimal D3 { get { return _D3; } set { SetPropertyValue<decimal>("D3", ref _D3, value); } }
        public decimal D4 { get { return _D4; } set { SetPropertyValue<decimal>("D4", ref _D4, value); } }
        public decimal D5 { get { return _D5; } set { SetPropertyValue<decimal>("D5", ref _D5, value); } }
        public decimal D6 { get { return _D6; } set { SetPropertyValue<decimal>("D6", ref _D6, value); } }
        public decimal D7 { get { return _D7; } set { SetPropertyValue<decimal>("D7", ref _D7, value); } }
        public decimal D8 { get { return _D8; } set { SetPropertyValue<decimal>("D8", ref _D8, value); } }
        public decimal D9 { get { return _D9; } set { SetPropertyValue<decimal>("D9", ref _D9, value); } }
        public decimal D10 { get { return _D10; } set { SetPropertyValue<decimal>("D10", ref _D10, value); } }
        public decimal D11 { get { return _D11; } set { SetPropertyValue<decimal>("D11", ref _D11, value); } }
        public decimal D12 { get { return _D12; } set { SetPropertyValue<decimal>("D12", ref _D12, value); } }
        public decimal YE1 { get { return _YE1; } set { SetPropertyValue<decimal>("YE1", ref _YE1, value); } }
        public decimal YE2 { get { return _YE2; } set { SetPropertyValue<decimal>("YE2", ref _YE2, value); } }
        public decimal YE3 { get { return _YE3; } set { SetPropertyValue<decimal>("YE3", ref _YE3, value); } }
        public decimal YE4 { get { return _YE4; } set { SetPropertyValue<decimal>("YE4", ref _YE4, value); } }
        public decimal YE5 { get { return _YE5; } set { SetPropertyValue<decimal>("YE5", ref _YE5, value); } }
        public decimal YE6 { get { return _YE6; } set { SetPropertyValue<decimal>("YE6", ref _YE6, value); } }
        public decimal YE7 { get { return _YE7; } set { SetPropertyValue<decimal>("YE7", ref _YE7, value); } }
        public decimal YE8 { get { return _YE8; } set { SetPropertyValue<decimal>("YE8", ref _YE8, value); } }
        public decimal YE9 { get { return _YE9; } set { SetPropertyValue<decimal>("YE9", ref _YE9, value); } }
        public decimal YE10 { get { return _YE10; } set { SetPropertyValue<decimal>("YE10", ref _YE10, value); } }
        public decimal YE11 { get { return _YE11; } set { SetPropertyValue<decimal>("YE11", ref _YE11, value); } }
        public decimal YE12 { get { return _YE12; } set { SetPropertyValue<decimal>("YE12", ref _YE12, value); } }

        /// <summary>
        /// Makes the subject's core voucher items (the detail the ledgers are read from). The voucher
        /// items are not part of this program, so there is nothing to make from: the subject is left as
        /// it is.
        /// </summary>
        public void Make_KJ_ZPAUDVoucherItemCore()
        {
        }

        public override string ToString() { return Code + " " + Name; }
    }
}
