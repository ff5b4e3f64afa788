using System;
using System.ComponentModel;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// A voucher (凭证) of an account book: its kind, original number, posting date and lines.
    /// </summary>
    [System.ComponentModel.DisplayName("凭证")]
    [ZPEnumTableType(EnumTableType.AudZTDB)]
    [DefaultProperty("OldPZH")]
    public class ZPAUDVoucherMaster : ZPLiteBase
    {
        private EnumAudVoucherType _AudVoucherType;
        private string _OldPZH;
        private DateTime _JZDate;
        public ZPAUDVoucherMaster(Session session) : base(session) { }

        [System.ComponentModel.DisplayName("凭证类型")]
        public EnumAudVoucherType AudVoucherType { get { return _AudVoucherType; } set { SetPropertyValue<EnumAudVoucherType>("AudVoucherType", ref _AudVoucherType, value); } }
        [System.ComponentModel.DisplayName("原凭证号")]
        public string OldPZH { get { return _OldPZH; } set { SetPropertyValue<string>("OldPZH", ref _OldPZH, value); } }
        [System.ComponentModel.DisplayName("记账日期")]
        public DateTime JZDate { get { return _JZDate; } set { SetPropertyValue<DateTime>("JZDate", ref _JZDate, value); } }
        [Association("ZPAUDVoucherMaster-ZPAUDVoucherItems")]
        [Aggregated]
        [System.ComponentModel.DisplayName("分录")]
        public XPCollection<ZPAUDVoucherItem> ZPAUDVoucherItems { get { return GetCollection<ZPAUDVoucherItem>("ZPAUDVoucherItems"); } }
    }
}
