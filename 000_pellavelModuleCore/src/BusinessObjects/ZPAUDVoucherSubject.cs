/*
 * Holds one subject of an account book for one year. It keeps its place in a parent/child tree,
 * its opening balance, its year and opening debit and credit totals, the twelve monthly debits,
 * credits and balances, and forty check flags. Level, Root, FullName and RootHYKMMC are computed
 * by following Parent links up to the subject that has no parent. Happen is computed from the
 * opening balance and the monthly debit and credit members, which it reads by name, so their names
 * and decimal type are part of what it needs. The detail-ledger method does nothing, and ToString
 * gives the code and name used in lists.
 */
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
        /// <summary>
        /// Backing fields for the persistent properties; each is written through SetPropertyValue
        /// so XPO records changes for the next commit.
        /// </summary>
        private ZPAUDAccountBook _ZPAUDAccountBook;
        private string _Code;
        private string _Name;
        private ushort _Year;
        private string _OldCode;
        private string _HYKMMC;
        /// <summary>
        /// Opening balance; Happen checks it before any monthly amount.
        /// </summary>
        private decimal _YE0;
        private ZPAUDVoucherSubject _Parent;
        private decimal _NJ;
        private decimal _ND;
        private decimal _NZJ;
        private decimal _NZD;
        /// <summary>
        /// J1..J12 are the monthly debits; Happen finds them as "J" + month number, so renaming
        /// them or changing their type breaks that lookup.
        /// </summary>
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
        /// <summary>
        /// D1..D12 are the monthly credits, looked up by Happen as "D" + month number in the same
        /// way as the debits.
        /// </summary>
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
        /// <summary>
        /// Month-end balances; nothing in this class computes them from the monthly amounts, and
        /// Happen does not read them.
        /// </summary>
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
        /// <summary>
        /// Zero means no level has been stored; the Level getter then works the level out from the
        /// parent chain, e.g. a subject two steps below a top subject with nothing stored gives 3.
        /// </summary>
        private int _Level;
        /// <summary>
        /// Returned by Happen only when the opening balance and all monthly amounts are zero.
        /// </summary>
        private EnumAudDataHappen _Happen;
        private bool _DCBZ;
        private bool _DCKMBZ;
        private bool _GLFBZ;
        private bool _CheckToDG;
        private bool _WBBZ;
        private bool _SLBZ;
        /// <summary>
        /// Stored count; this class does not compute it from the Check1..Check40 flags.
        /// </summary>
        private int _CheckCount;
        private ZPPUBSubjectTPLItem _KMDZ;
        private KmdzType _KMDZTYPE;
        private EnumAudKMFX _YEFX;
        private bool _Check1;
        private bool _Check2;
        private bool _Check3;
        private bool _Check4;
        private bool _Check5;
        private bool _Check6;
        private bool _Check7;
        private bool _Check8;
        private bool _Check9;
        private bool _Check10;
        private bool _Check11;
        private bool _Check12;
        private bool _Check13;
        private bool _Check14;
        private bool _Check15;
        private bool _Check16;
        private bool _Check17;
        private bool _Check18;
        private bool _Check19;
        private bool _Check20;
        private bool _Check21;
        private bool _Check22;
        private bool _Check23;
        private bool _Check24;
        private bool _Check25;
        private bool _Check26;
        private bool _Check27;
        private bool _Check28;
        private bool _Check29;
        private bool _Check30;
        private bool _Check31;
        private bool _Check32;
        private bool _Check33;
        private bool _Check34;
        private bool _Check35;
        private bool _Check36;
        private bool _Check37;
        private bool _Check38;
        private bool _Check39;
        private bool _Check40;
        /// <summary>
        /// XPO objects are bound to a session, which loads and saves them.
        /// </summary>
        public ZPAUDVoucherSubject(Session session) : base(session) { }

        [System.ComponentModel.DisplayName("账套")]
        public ZPAUDAccountBook ZPAUDAccountBook { get { return _ZPAUDAccountBook; } set { SetPropertyValue<ZPAUDAccountBook>("ZPAUDAccountBook", ref _ZPAUDAccountBook, value); } }
        [System.ComponentModel.DisplayName("科目代码")]
        public string Code { get { return _Code; } set { SetPropertyValue<string>("Code", ref _Code, value); } }
        [System.ComponentModel.DisplayName("科目名称")]
        [Size(300)]
        public string Name { get { return _Name; } set { SetPropertyValue<string>("Name", ref _Name, value); } }
        /// <summary>
        /// Parent and Children share one association name, so XPO keeps both ends in step: setting
        /// Parent puts the subject into that parent's Children collection.
        /// </summary>
        [System.ComponentModel.DisplayName("上级科目")]
        [Association("ZPAUDVoucherSubject-Children")]
        public ZPAUDVoucherSubject Parent { get { return _Parent; } set { SetPropertyValue<ZPAUDVoucherSubject>("Parent", ref _Parent, value); } }
        [System.ComponentModel.DisplayName("下级科目")]
        [Association("ZPAUDVoucherSubject-Children")]
        public XPCollection<ZPAUDVoucherSubject> Children { get { return GetCollection<ZPAUDVoucherSubject>("Children"); } }
        /// <summary>
        /// Together with ZPAUDAccountBook, this places the subject in one book and year; the
        /// monthly fields belong to this year.
        /// </summary>
        [System.ComponentModel.DisplayName("年度")]
        public ushort Year { get { return _Year; } set { SetPropertyValue<ushort>("Year", ref _Year, value); } }
        [System.ComponentModel.DisplayName("原科目代码")]
        public string OldCode { get { return _OldCode; } set { SetPropertyValue<string>("OldCode", ref _OldCode, value); } }
        [System.ComponentModel.DisplayName("行业科目名称")]
        public string HYKMMC { get { return _HYKMMC; } set { SetPropertyValue<string>("HYKMMC", ref _HYKMMC, value); } }
        [System.ComponentModel.DisplayName("年初余额")]
        public decimal YE0 { get { return _YE0; } set { SetPropertyValue<decimal>("YE0", ref _YE0, value); } }
        /// <summary>The subject's level in the tree: as set, else 1 for a subject without a parent.</summary>
        [System.ComponentModel.DisplayName("级次")]
        public int Level { get { return _Level != 0 ? _Level : (Parent == null ? 1 : Parent.Level + 1); } set { SetPropertyValue<int>("Level", ref _Level, value); } }
        /// <summary>
        /// Whether the subject has data in its year (Happen&gt;0 when it has): 存在对应 when its opening
        /// balance or a monthly debit or credit is not zero, else as set (an import sets it).
        /// </summary>
        [System.ComponentModel.DisplayName("发生")]
        public EnumAudDataHappen Happen
        {
            // Example: YE0 = 0 and J3 = 500 returns 存在对应 when the loop reaches month 3. If YE0 and
            // every J and D are zero, the stored value is returned. So while any amount is
            // non-zero, the setter has no effect on what is read.
            get
            {
                // Checking the opening balance first skips the loop for subjects that carry a
                // balance.
                if (YE0 != 0)
                {
                    return EnumAudDataHappen.存在对应;
                }
                // Months run from 1 to 12 inclusive, matching the J1..J12 and D1..D12 member
                // names.
                for (int i = 1; i <= 12; i++)
                {
                    // GetMemberValue reads the member by name as an object; the cast to decimal
                    // unboxes it, which works only while those members stay decimal.
                    if ((decimal)GetMemberValue("J" + i) != 0 || (decimal)GetMemberValue("D" + i) != 0)
                    {
                        return EnumAudDataHappen.存在对应;
                    }
                }
                // Returns whatever was last set, for example by an import, when the subject has no
                // amounts.
                return _Happen;
            }
            set { SetPropertyValue<EnumAudDataHappen>("Happen", ref _Happen, value); }
        }
        /// <summary>The first-level subject above this one (itself at level 1).</summary>
        [System.ComponentModel.DisplayName("一级科目")]
        public ZPAUDVoucherSubject Root
        {
            // Each read walks the whole chain to the top; Parent links must not form a cycle, or
            // the loop never ends.
            get
            {
                // Starting at this subject makes a subject without a parent its own root.
                ZPAUDVoucherSubject root = this;
                while (root.Parent != null)
                {
                    root = root.Parent;
                }
                return root;
            }
        }
        /// <summary>The names from the first-level subject down to this one, separated by '\\'.</summary>
        [System.ComponentModel.DisplayName("科目全称")]
        public string FullName { get { return Parent == null ? Name : Parent.FullName + "\\" + Name; } }
        /// <summary>
        /// Stored flag; this class does not derive it from whether Children is empty, and it does
        /// not tie it to DCKMBZ.
        /// </summary>
        [System.ComponentModel.DisplayName("底层科目")]
        public bool DCBZ { get { return _DCBZ; } set { SetPropertyValue<bool>("DCBZ", ref _DCBZ, value); } }
        [System.ComponentModel.DisplayName("底层科目标志")]
        public bool DCKMBZ { get { return _DCKMBZ; } set { SetPropertyValue<bool>("DCKMBZ", ref _DCKMBZ, value); } }
        public bool GLFBZ { get { return _GLFBZ; } set { SetPropertyValue<bool>("GLFBZ", ref _GLFBZ, value); } }
        public bool CheckToDG { get { return _CheckToDG; } set { SetPropertyValue<bool>("CheckToDG", ref _CheckToDG, value); } }
        [System.ComponentModel.DisplayName("外币")]
        public bool WBBZ { get { return _WBBZ; } set { SetPropertyValue<bool>("WBBZ", ref _WBBZ, value); } }
        [System.ComponentModel.DisplayName("数量")]
        public bool SLBZ { get { return _SLBZ; } set { SetPropertyValue<bool>("SLBZ", ref _SLBZ, value); } }
        /// <summary>
        /// Set from outside; nothing here counts the check flags.
        /// </summary>
        [System.ComponentModel.DisplayName("核算项目数")]
        public int CheckCount { get { return _CheckCount; } set { SetPropertyValue<int>("CheckCount", ref _CheckCount, value); } }
        /// <summary>
        /// Points to a template item; KMDZTYPE below records how the match was made, and this class
        /// does not check that the two agree.
        /// </summary>
        [System.ComponentModel.DisplayName("对照科目")]
        public ZPPUBSubjectTPLItem KMDZ { get { return _KMDZ; } set { SetPropertyValue<ZPPUBSubjectTPLItem>("KMDZ", ref _KMDZ, value); } }
        [System.ComponentModel.DisplayName("对照方式")]
        public KmdzType KMDZTYPE { get { return _KMDZTYPE; } set { SetPropertyValue<KmdzType>("KMDZTYPE", ref _KMDZTYPE, value); } }
        /// <summary>
        /// Balance direction of the subject; no balance in this class is computed with it.
        /// </summary>
        [System.ComponentModel.DisplayName("余额方向")]
        public EnumAudKMFX YEFX { get { return _YEFX; } set { SetPropertyValue<EnumAudKMFX>("YEFX", ref _YEFX, value); } }
        /// <summary>
        /// Check1..Check40 are plain stored flags with no logic in this class.
        /// </summary>
        public bool Check1 { get { return _Check1; } set { SetPropertyValue<bool>("Check1", ref _Check1, value); } }
        public bool Check2 { get { return _Check2; } set { SetPropertyValue<bool>("Check2", ref _Check2, value); } }
        public bool Check3 { get { return _Check3; } set { SetPropertyValue<bool>("Check3", ref _Check3, value); } }
        public bool Check4 { get { return _Check4; } set { SetPropertyValue<bool>("Check4", ref _Check4, value); } }
        public bool Check5 { get { return _Check5; } set { SetPropertyValue<bool>("Check5", ref _Check5, value); } }
        public bool Check6 { get { return _Check6; } set { SetPropertyValue<bool>("Check6", ref _Check6, value); } }
        public bool Check7 { get { return _Check7; } set { SetPropertyValue<bool>("Check7", ref _Check7, value); } }
        public bool Check8 { get { return _Check8; } set { SetPropertyValue<bool>("Check8", ref _Check8, value); } }
        public bool Check9 { get { return _Check9; } set { SetPropertyValue<bool>("Check9", ref _Check9, value); } }
        public bool Check10 { get { return _Check10; } set { SetPropertyValue<bool>("Check10", ref _Check10, value); } }
        public bool Check11 { get { return _Check11; } set { SetPropertyValue<bool>("Check11", ref _Check11, value); } }
        public bool Check12 { get { return _Check12; } set { SetPropertyValue<bool>("Check12", ref _Check12, value); } }
        public bool Check13 { get { return _Check13; } set { SetPropertyValue<bool>("Check13", ref _Check13, value); } }
        public bool Check14 { get { return _Check14; } set { SetPropertyValue<bool>("Check14", ref _Check14, value); } }
        public bool Check15 { get { return _Check15; } set { SetPropertyValue<bool>("Check15", ref _Check15, value); } }
        public bool Check16 { get { return _Check16; } set { SetPropertyValue<bool>("Check16", ref _Check16, value); } }
        public bool Check17 { get { return _Check17; } set { SetPropertyValue<bool>("Check17", ref _Check17, value); } }
        public bool Check18 { get { return _Check18; } set { SetPropertyValue<bool>("Check18", ref _Check18, value); } }
        public bool Check19 { get { return _Check19; } set { SetPropertyValue<bool>("Check19", ref _Check19, value); } }
        public bool Check20 { get { return _Check20; } set { SetPropertyValue<bool>("Check20", ref _Check20, value); } }
        public bool Check21 { get { return _Check21; } set { SetPropertyValue<bool>("Check21", ref _Check21, value); } }
        public bool Check22 { get { return _Check22; } set { SetPropertyValue<bool>("Check22", ref _Check22, value); } }
        public bool Check23 { get { return _Check23; } set { SetPropertyValue<bool>("Check23", ref _Check23, value); } }
        public bool Check24 { get { return _Check24; } set { SetPropertyValue<bool>("Check24", ref _Check24, value); } }
        public bool Check25 { get { return _Check25; } set { SetPropertyValue<bool>("Check25", ref _Check25, value); } }
        public bool Check26 { get { return _Check26; } set { SetPropertyValue<bool>("Check26", ref _Check26, value); } }
        public bool Check27 { get { return _Check27; } set { SetPropertyValue<bool>("Check27", ref _Check27, value); } }
        public bool Check28 { get { return _Check28; } set { SetPropertyValue<bool>("Check28", ref _Check28, value); } }
        public bool Check29 { get { return _Check29; } set { SetPropertyValue<bool>("Check29", ref _Check29, value); } }
        public bool Check30 { get { return _Check30; } set { SetPropertyValue<bool>("Check30", ref _Check30, value); } }
        public bool Check31 { get { return _Check31; } set { SetPropertyValue<bool>("Check31", ref _Check31, value); } }
        public bool Check32 { get { return _Check32; } set { SetPropertyValue<bool>("Check32", ref _Check32, value); } }
        public bool Check33 { get { return _Check33; } set { SetPropertyValue<bool>("Check33", ref _Check33, value); } }
        public bool Check34 { get { return _Check34; } set { SetPropertyValue<bool>("Check34", ref _Check34, value); } }
        public bool Check35 { get { return _Check35; } set { SetPropertyValue<bool>("Check35", ref _Check35, value); } }
        public bool Check36 { get { return _Check36; } set { SetPropertyValue<bool>("Check36", ref _Check36, value); } }
        public bool Check37 { get { return _Check37; } set { SetPropertyValue<bool>("Check37", ref _Check37, value); } }
        public bool Check38 { get { return _Check38; } set { SetPropertyValue<bool>("Check38", ref _Check38, value); } }
        public bool Check39 { get { return _Check39; } set { SetPropertyValue<bool>("Check39", ref _Check39, value); } }
        public bool Check40 { get { return _Check40; } set { SetPropertyValue<bool>("Check40", ref _Check40, value); } }
        /// <summary>The industry name of the subject's first-level subject (its name when it has none).</summary>
        [System.ComponentModel.DisplayName("一级行业科目")]
        public string RootHYKMMC
        {
            // Computed on each read from the first-level subject, not from this subject's own
            // HYKMMC.
            get
            {
                // Root is read once and reused for both the test and the result.
                ZPAUDVoucherSubject root = Root;
                // A root with a null or empty HYKMMC falls back to its Name. For example, a root
                // named "现金" with no industry name yields "现金".
                return string.IsNullOrEmpty(root.HYKMMC) ? root.Name : root.HYKMMC;
            }
        }
        /// <summary>
        /// NJ, ND, NZJ and NZD are stored values; this class does not sum them from the monthly
        /// fields, and Happen ignores them.
        /// </summary>
        public decimal NJ { get { return _NJ; } set { SetPropertyValue<decimal>("NJ", ref _NJ, value); } }
        public decimal ND { get { return _ND; } set { SetPropertyValue<decimal>("ND", ref _ND, value); } }
        public decimal NZJ { get { return _NZJ; } set { SetPropertyValue<decimal>("NZJ", ref _NZJ, value); } }
        public decimal NZD { get { return _NZD; } set { SetPropertyValue<decimal>("NZD", ref _NZD, value); } }
        /// <summary>
        /// Monthly debit properties; Happen reads their values by the same names.
        /// </summary>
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
        /// <summary>
        /// Monthly credit properties; Happen reads their values by the same names.
        /// </summary>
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
        /// <summary>
        /// Month-end balances for months 1 to 12, stored as given.
        /// </summary>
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
        /// Makes the subject's copy of its voucher lines for the detail ledger. The ledgers of this
        /// program read the voucher lines (ZPAUDVoucherItem) themselves (ZPUtilsFunOpen.ZPAUD_DisMXZ)
        /// and keep no such copy, so there is nothing to make: the subject is left as it is.
        /// </summary>
        public void Make_KJ_ZPAUDVoucherItemCore()
        {
        }

        /// <summary>
        /// Example: Code "1001" and Name "现金" give "1001 现金". A null Code or Name is treated as
        /// empty by string concatenation, so the result keeps the space.
        /// </summary>
        public override string ToString() { return Code + " " + Name; }
    }
}
