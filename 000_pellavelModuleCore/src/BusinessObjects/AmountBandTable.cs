/*
 * Stores one row of the tolerable-misstatement table: a population size and twenty decimal bounds,
 * arranged as four lettered series of five. With no Persistent attribute, XPO maps the class to a
 * table named after the class itself. The class has no logic of its own. Each property only stores
 * its value and reports the change through SetPropertyValue, and nothing here chooses a column for
 * a given population or basis.
 */
using System;
using System.ComponentModel;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// The tolerable-misstatement table (金额区间表): by population band (1..5: up to 1000, 2000,
    /// 10000, 50000, more), the two bounds by basis (A and B, or C and D).
    /// </summary>
    [System.ComponentModel.DisplayName("金额区间表")]
    public class AmountBandTable : ZPLiteBase
    {
        /// <summary>
        /// Population size shown as 样本总量. It is an int, so it holds whole counts only, and no
        /// setter here rejects zero or negative values.
        /// </summary>
        private int _YBL;
        /// <summary>
        /// The digit in each name is the band number from the class summary, and the letter is the
        /// bound and basis. For example, a population of 1500 lies above 1000 and up to 2000, so it
        /// falls in band 2 and reads A2 and B2 on one basis, or C2 and D2 on the other.
        /// </summary>
        private decimal _A1;
        private decimal _A2;
        private decimal _A3;
        private decimal _A4;
        private decimal _A5;
        /// <summary>
        /// B1 to B5 are the partners of A1 to A5, band by band, so A4 and B4 give the two bounds of
        /// band 4 on the same basis.
        /// </summary>
        private decimal _B1;
        private decimal _B2;
        private decimal _B3;
        private decimal _B4;
        private decimal _B5;
        /// <summary>
        /// C1 to C5 begin the second basis and follow the same band numbering as the A series.
        /// </summary>
        private decimal _C1;
        private decimal _C2;
        private decimal _C3;
        private decimal _C4;
        private decimal _C5;
        /// <summary>
        /// D1 to D5 pair with C1 to C5. All twenty bounds default to 0 until they are set, so a row
        /// that has only its population filled gives zero bounds.
        /// </summary>
        private decimal _D1;
        private decimal _D2;
        private decimal _D3;
        private decimal _D4;
        private decimal _D5;
        public AmountBandTable(Session session) : base(session) { }

        /// <summary>
        /// Every property below is a plain stored value whose display name repeats its own code, so
        /// in the UI the columns show A1 to D5 as they stand.
        /// </summary>
        [System.ComponentModel.DisplayName("样本总量")]
        public int YBL { get { return _YBL; } set { SetPropertyValue<int>("YBL", ref _YBL, value); } }
        [System.ComponentModel.DisplayName("A1")]
        public decimal A1 { get { return _A1; } set { SetPropertyValue<decimal>("A1", ref _A1, value); } }
        [System.ComponentModel.DisplayName("A2")]
        public decimal A2 { get { return _A2; } set { SetPropertyValue<decimal>("A2", ref _A2, value); } }
        [System.ComponentModel.DisplayName("A3")]
        public decimal A3 { get { return _A3; } set { SetPropertyValue<decimal>("A3", ref _A3, value); } }
        [System.ComponentModel.DisplayName("A4")]
        public decimal A4 { get { return _A4; } set { SetPropertyValue<decimal>("A4", ref _A4, value); } }
        [System.ComponentModel.DisplayName("A5")]
        public decimal A5 { get { return _A5; } set { SetPropertyValue<decimal>("A5", ref _A5, value); } }
        [System.ComponentModel.DisplayName("B1")]
        public decimal B1 { get { return _B1; } set { SetPropertyValue<decimal>("B1", ref _B1, value); } }
        [System.ComponentModel.DisplayName("B2")]
        public decimal B2 { get { return _B2; } set { SetPropertyValue<decimal>("B2", ref _B2, value); } }
        [System.ComponentModel.DisplayName("B3")]
        public decimal B3 { get { return _B3; } set { SetPropertyValue<decimal>("B3", ref _B3, value); } }
        [System.ComponentModel.DisplayName("B4")]
        public decimal B4 { get { return _B4; } set { SetPropertyValue<decimal>("B4", ref _B4, value); } }
        [System.ComponentModel.DisplayName("B5")]
        public decimal B5 { get { return _B5; } set { SetPropertyValue<decimal>("B5", ref _B5, value); } }
        [System.ComponentModel.DisplayName("C1")]
        public decimal C1 { get { return _C1; } set { SetPropertyValue<decimal>("C1", ref _C1, value); } }
        [System.ComponentModel.DisplayName("C2")]
        public decimal C2 { get { return _C2; } set { SetPropertyValue<decimal>("C2", ref _C2, value); } }
        [System.ComponentModel.DisplayName("C3")]
        public decimal C3 { get { return _C3; } set { SetPropertyValue<decimal>("C3", ref _C3, value); } }
        [System.ComponentModel.DisplayName("C4")]
        public decimal C4 { get { return _C4; } set { SetPropertyValue<decimal>("C4", ref _C4, value); } }
        [System.ComponentModel.DisplayName("C5")]
        public decimal C5 { get { return _C5; } set { SetPropertyValue<decimal>("C5", ref _C5, value); } }
        [System.ComponentModel.DisplayName("D1")]
        public decimal D1 { get { return _D1; } set { SetPropertyValue<decimal>("D1", ref _D1, value); } }
        [System.ComponentModel.DisplayName("D2")]
        public decimal D2 { get { return _D2; } set { SetPropertyValue<decimal>("D2", ref _D2, value); } }
        [System.ComponentModel.DisplayName("D3")]
        public decimal D3 { get { return _D3; } set { SetPropertyValue<decimal>("D3", ref _D3, value); } }
        [System.ComponentModel.DisplayName("D4")]
        public decimal D4 { get { return _D4; } set { SetPropertyValue<decimal>("D4", ref _D4, value); } }
        [System.ComponentModel.DisplayName("D5")]
        public decimal D5 { get { return _D5; } set { SetPropertyValue<decimal>("D5", ref _D5, value); } }
    }
}
