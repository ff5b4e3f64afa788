/*
 * Abstract base for statistic rows: a Guid key, eleven integer counters and two unlimited text
 * fields, each with a backing field and change notification through SetPropertyValue. Because it
 * is NonPersistent and abstract, it has no table of its own; derived classes such as ZPPUBCalDBTmp
 * inherit these members.
 */
using System;
using System.ComponentModel;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// A row of a statistic: the key it is counted for (NBOid), counts and sums (I1..I13) and texts
    /// (M1, M2).
    /// </summary>
    [NonPersistent]
    public abstract class ZPPUBCalDBBase : ZPPLiteBase
    {
        /// <summary>
        /// Holds Guid.Empty until it is set, so rows that have no key cannot be told apart by NBOid
        /// alone.
        /// </summary>
        private Guid _NBOid;
        private int _I1;
        private int _I2;
        private int _I3;
        private int _I4;
        private int _I5;
        private int _I6;
        private int _I7;
        private int _I10;
        private int _I11;
        private int _I12;
        private int _I13;
        private string _M1;
        private string _M2;
        public ZPPUBCalDBBase(Session session) : base(session) { }

        [System.ComponentModel.DisplayName("对象")]
        public Guid NBOid { get { return _NBOid; } set { SetPropertyValue<Guid>("NBOid", ref _NBOid, value); } }
        /// <summary>
        /// The counters are int, start at 0 and hold values up to 2,147,483,647; the names jump
        /// from I7 to I10, so code must not assume that I8 or I9 exist.
        /// </summary>
        public int I1 { get { return _I1; } set { SetPropertyValue<int>("I1", ref _I1, value); } }
        public int I2 { get { return _I2; } set { SetPropertyValue<int>("I2", ref _I2, value); } }
        public int I3 { get { return _I3; } set { SetPropertyValue<int>("I3", ref _I3, value); } }
        public int I4 { get { return _I4; } set { SetPropertyValue<int>("I4", ref _I4, value); } }
        public int I5 { get { return _I5; } set { SetPropertyValue<int>("I5", ref _I5, value); } }
        public int I6 { get { return _I6; } set { SetPropertyValue<int>("I6", ref _I6, value); } }
        public int I7 { get { return _I7; } set { SetPropertyValue<int>("I7", ref _I7, value); } }
        public int I10 { get { return _I10; } set { SetPropertyValue<int>("I10", ref _I10, value); } }
        public int I11 { get { return _I11; } set { SetPropertyValue<int>("I11", ref _I11, value); } }
        public int I12 { get { return _I12; } set { SetPropertyValue<int>("I12", ref _I12, value); } }
        public int I13 { get { return _I13; } set { SetPropertyValue<int>("I13", ref _I13, value); } }
        /// <summary>
        /// Unlimited size maps M1 and M2 to large text columns, so long texts are not cut at the
        /// default string length.
        /// </summary>
        [Size(SizeAttribute.Unlimited)]
        public string M1 { get { return _M1; } set { SetPropertyValue<string>("M1", ref _M1, value); } }
        [Size(SizeAttribute.Unlimited)]
        public string M2 { get { return _M2; } set { SetPropertyValue<string>("M2", ref _M2, value); } }
    }
}
