using System;
using System.ComponentModel;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// A cooperation record (协同记录) of a kind given by the list it is added from.
    /// </summary>
    public class ZPPUBPHSJZLSB : ZPPLiteBase
    {
        private EnumPHSJZLSB _PHSJZLSB;
        public ZPPUBPHSJZLSB(Session session) : base(session) { }

        [System.ComponentModel.DisplayName("类别")]
        public EnumPHSJZLSB PHSJZLSB { get { return _PHSJZLSB; } set { SetPropertyValue<EnumPHSJZLSB>("PHSJZLSB", ref _PHSJZLSB, value); } }
    }
}
