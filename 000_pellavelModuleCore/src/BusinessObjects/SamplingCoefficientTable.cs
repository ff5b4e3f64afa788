using System;
using System.ComponentModel;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// A class of the voucher-sampling module that this program only registers (zperpaudPZCCModule);
    /// no code of it uses its members.
    /// </summary>
    public class SamplingCoefficientTable : ZPLiteBase
    {
        public SamplingCoefficientTable(Session session) : base(session) { }

    }
}
