using System;
using System.ComponentModel;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// A row of an indicator analysis (指标分析): a period (YueStr) and the values the template's
    /// indicators take in it, J1 for the first indicator, J2 for the next, up to ten; the analysis's
    /// captions name them. It is made by the analysis (DoSearch) and not stored.
    /// </summary>
    [System.ComponentModel.DisplayName("指标分析结果")]
    [NonPersistent]
    public class ZPPUBAUDZBFX : ZPAudLiteBase
    {
        private string _YueStr;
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
        public ZPPUBAUDZBFX(Session session) : base(session) { }

        [System.ComponentModel.DisplayName("期间")]
        public string YueStr { get { return _YueStr; } set { SetPropertyValue<string>("YueStr", ref _YueStr, value); } }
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
    }
}
