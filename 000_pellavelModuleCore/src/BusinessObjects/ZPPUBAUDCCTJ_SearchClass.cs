using System;
using System.ComponentModel;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// A class of the voucher-sampling module that this program only registers (zperpaudPZCCModule);
    /// no code of it uses its members.
    /// </summary>
    public class ZPPUBAUDCCTJ_SearchClass : ZPLiteBase
    {
        public ZPPUBAUDCCTJ_SearchClass(Session session) : base(session) { }

    }
}
