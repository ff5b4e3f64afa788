using System;
using System.ComponentModel;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// A row of a ledger-detail screen (明细账): the voucher entry it shows, by key, and whether that
    /// entry has been sampled.
    /// </summary>
    [System.ComponentModel.DisplayName("明细账")]
    public class LedgerDetail : ZPLiteBase
    {
        private Guid _ZPAUDVoucherItemOid1;
        private bool _BZCC;
        public LedgerDetail(Session session) : base(session) { }

        [System.ComponentModel.DisplayName("分录")]
        public Guid ZPAUDVoucherItemOid1 { get { return _ZPAUDVoucherItemOid1; } set { SetPropertyValue<Guid>("ZPAUDVoucherItemOid1", ref _ZPAUDVoucherItemOid1, value); } }
        [System.ComponentModel.DisplayName("已抽查")]
        public bool BZCC { get { return _BZCC; } set { SetPropertyValue<bool>("BZCC", ref _BZCC, value); } }
    }
}
