using System;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// A voucher line picked for an audit check (抽查凭证): its project, book, subject, amounts and the kind of check.
    /// </summary>
    public class SampledVoucher : ZPPLiteBase
    {
        private Guid _ZPPUBDBCWCX;
        private Guid _ZPAUDAccountBookOid;
        private EnumAudPZCCGJLX _AudPZCCGJLX;
        private string _TJKMMC;
        private string _TJKMMC2;
        private string _TJKMMC3;
        private ushort _SSYear;
        private string _KMDMCode;
        private decimal _JEJF;
        private decimal _JEDF;
        private ushort _Year;
        private ushort _Month;
        private string _PZH;
        private uint _SeqId;
        public SampledVoucher(Session session) : base(session) { }

        public Guid ZPPUBDBCWCX { get { return _ZPPUBDBCWCX; } set { SetPropertyValue<Guid>("ZPPUBDBCWCX", ref _ZPPUBDBCWCX, value); } }
        public Guid ZPAUDAccountBookOid { get { return _ZPAUDAccountBookOid; } set { SetPropertyValue<Guid>("ZPAUDAccountBookOid", ref _ZPAUDAccountBookOid, value); } }
        public EnumAudPZCCGJLX AudPZCCGJLX { get { return _AudPZCCGJLX; } set { SetPropertyValue<EnumAudPZCCGJLX>("AudPZCCGJLX", ref _AudPZCCGJLX, value); } }
        public string TJKMMC { get { return _TJKMMC; } set { SetPropertyValue<string>("TJKMMC", ref _TJKMMC, value); } }
        public string TJKMMC2 { get { return _TJKMMC2; } set { SetPropertyValue<string>("TJKMMC2", ref _TJKMMC2, value); } }
        public string TJKMMC3 { get { return _TJKMMC3; } set { SetPropertyValue<string>("TJKMMC3", ref _TJKMMC3, value); } }
        public ushort SSYear { get { return _SSYear; } set { SetPropertyValue<ushort>("SSYear", ref _SSYear, value); } }
        public string KMDMCode { get { return _KMDMCode; } set { SetPropertyValue<string>("KMDMCode", ref _KMDMCode, value); } }
        public decimal JEJF { get { return _JEJF; } set { SetPropertyValue<decimal>("JEJF", ref _JEJF, value); } }
        public decimal JEDF { get { return _JEDF; } set { SetPropertyValue<decimal>("JEDF", ref _JEDF, value); } }
        public ushort Year { get { return _Year; } set { SetPropertyValue<ushort>("Year", ref _Year, value); } }
        public ushort Month { get { return _Month; } set { SetPropertyValue<ushort>("Month", ref _Month, value); } }
        public string PZH { get { return _PZH; } set { SetPropertyValue<string>("PZH", ref _PZH, value); } }
        public uint SeqId { get { return _SeqId; } set { SetPropertyValue<uint>("SeqId", ref _SeqId, value); } }
    }
}
