using System;
using System.ComponentModel;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// A row of a multi-year analysis of a statement (报表多年度分析): a line of the statement and its
    /// audited closing figure (QMOK) in each year, J1 for the first year, up to six; the analysis's
    /// captions name the years. It is made by the analysis (DoSearch) and not stored.
    /// </summary>
    [System.ComponentModel.DisplayName("报表多年度分析结果")]
    [NonPersistent]
    public class ZPPUBAUDZJBBDNFX : ZPAudLiteBase
    {
        private string _Name;
        private decimal _J1;
        private decimal _J2;
        private decimal _J3;
        private decimal _J4;
        private decimal _J5;
        private decimal _J6;
        public ZPPUBAUDZJBBDNFX(Session session) : base(session) { }

        [System.ComponentModel.DisplayName("项目")]
        public string Name { get { return _Name; } set { SetPropertyValue<string>("Name", ref _Name, value); } }
        public decimal J1 { get { return _J1; } set { SetPropertyValue<decimal>("J1", ref _J1, value); } }
        public decimal J2 { get { return _J2; } set { SetPropertyValue<decimal>("J2", ref _J2, value); } }
        public decimal J3 { get { return _J3; } set { SetPropertyValue<decimal>("J3", ref _J3, value); } }
        public decimal J4 { get { return _J4; } set { SetPropertyValue<decimal>("J4", ref _J4, value); } }
        public decimal J5 { get { return _J5; } set { SetPropertyValue<decimal>("J5", ref _J5, value); } }
        public decimal J6 { get { return _J6; } set { SetPropertyValue<decimal>("J6", ref _J6, value); } }
    }
}
