using System;
using System.ComponentModel;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// The sample-size table (样本量表): for populations up to YBL, the sample size by basis (L, M)
    /// and confidence level (the column's number).
    /// </summary>
    [System.ComponentModel.DisplayName("样本量表")]
    public class SampleSizeTable : ZPLiteBase
    {
        private int _YBL;
        private int _L1;
        private int _M1;
        public SampleSizeTable(Session session) : base(session) { }

        [System.ComponentModel.DisplayName("样本总量")]
        public int YBL { get { return _YBL; } set { SetPropertyValue<int>("YBL", ref _YBL, value); } }
        [System.ComponentModel.DisplayName("样本量L1")]
        public int L1 { get { return _L1; } set { SetPropertyValue<int>("L1", ref _L1, value); } }
        [System.ComponentModel.DisplayName("样本量M1")]
        public int M1 { get { return _M1; } set { SetPropertyValue<int>("M1", ref _M1, value); } }
    }
}
