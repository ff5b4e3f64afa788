/*
 * Records one sampling pass over an account book's entries: the book name, a method and a source
 * enum, the account it ran under, three counts, two decimal amounts, condition and remark texts,
 * the year, and the sampled entries it produced. Each setter goes through SetPropertyValue, which
 * stores the value and raises a change notification so XPO knows the record must be saved.
 * SampledVouchers is one end of a two-way link whose other end is SampledVoucher.ZPPUBAUDCJGJ.
 * Setting that reference on a sampled entry is what puts the entry in this collection.
 */
using System;
using System.ComponentModel;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// A sampling run (抽查轨迹): how and under which account entries were sampled, the population and
    /// sample sizes, and the sampled records it made.
    /// </summary>
    [System.ComponentModel.DisplayName("抽查轨迹")]
    public class AuditSampleRun : ZPAudCwcxLiteBase
    {
        private string _ZPAUDAccountBookName;
        /// <summary>
        /// Method and source are enums, so a new run starts with each at its zero value until one
        /// is chosen.
        /// </summary>
        private EnumAudPZCYType _AudPZCYType;
        private EnumAudPZCCLY _AudPZCCLY;
        private string _TJKMMC;
        private string _KMDMCode;
        private string _KMDMName;
        private int _CYPZCount;
        /// <summary>
        /// CYPZCount, YBZL and YBL are plain stored integers that each start at 0. Nothing in this
        /// class ties the sample count to the population count, so any relation between them comes
        /// from the code that fills the run.
        /// </summary>
        private int _YBZL;
        private int _YBL;
        /// <summary>
        /// KJSCC1 and KJSCC2 are two independent decimals shown as 可接受错报1 and 可接受错报2. No code here
        /// derives one from the other or from the counts.
        /// </summary>
        private decimal _KJSCC1;
        private decimal _KJSCC2;
        /// <summary>
        /// The conditions are kept as free text, so they describe the run for a reader and are not
        /// re-applied by this class.
        /// </summary>
        private string _CCTJSM;
        private string _ReMark;
        /// <summary>
        /// Year is a ushort, so it holds 0 to 65535 and is 0 on a new run until set.
        /// </summary>
        private ushort _Year;
        public AuditSampleRun(Session session) : base(session) { }

        [System.ComponentModel.DisplayName("账套名称")]
        public string ZPAUDAccountBookName { get { return _ZPAUDAccountBookName; } set { SetPropertyValue<string>("ZPAUDAccountBookName", ref _ZPAUDAccountBookName, value); } }
        [System.ComponentModel.DisplayName("抽样方法")]
        public EnumAudPZCYType AudPZCYType { get { return _AudPZCYType; } set { SetPropertyValue<EnumAudPZCYType>("AudPZCYType", ref _AudPZCYType, value); } }
        [System.ComponentModel.DisplayName("来源")]
        public EnumAudPZCCLY AudPZCCLY { get { return _AudPZCCLY; } set { SetPropertyValue<EnumAudPZCCLY>("AudPZCCLY", ref _AudPZCCLY, value); } }
        [System.ComponentModel.DisplayName("对照科目")]
        public string TJKMMC { get { return _TJKMMC; } set { SetPropertyValue<string>("TJKMMC", ref _TJKMMC, value); } }
        [System.ComponentModel.DisplayName("科目代码")]
        public string KMDMCode { get { return _KMDMCode; } set { SetPropertyValue<string>("KMDMCode", ref _KMDMCode, value); } }
        [System.ComponentModel.DisplayName("科目名称")]
        public string KMDMName { get { return _KMDMName; } set { SetPropertyValue<string>("KMDMName", ref _KMDMName, value); } }
        [System.ComponentModel.DisplayName("抽查凭证数")]
        public int CYPZCount { get { return _CYPZCount; } set { SetPropertyValue<int>("CYPZCount", ref _CYPZCount, value); } }
        [System.ComponentModel.DisplayName("样本总量")]
        public int YBZL { get { return _YBZL; } set { SetPropertyValue<int>("YBZL", ref _YBZL, value); } }
        [System.ComponentModel.DisplayName("样本量")]
        public int YBL { get { return _YBL; } set { SetPropertyValue<int>("YBL", ref _YBL, value); } }
        [System.ComponentModel.DisplayName("可接受错报1")]
        public decimal KJSCC1 { get { return _KJSCC1; } set { SetPropertyValue<decimal>("KJSCC1", ref _KJSCC1, value); } }
        [System.ComponentModel.DisplayName("可接受错报2")]
        public decimal KJSCC2 { get { return _KJSCC2; } set { SetPropertyValue<decimal>("KJSCC2", ref _KJSCC2, value); } }
        [System.ComponentModel.DisplayName("抽查条件")]
        public string CCTJSM { get { return _CCTJSM; } set { SetPropertyValue<string>("CCTJSM", ref _CCTJSM, value); } }
        [System.ComponentModel.DisplayName("备注")]
        public string ReMark { get { return _ReMark; } set { SetPropertyValue<string>("ReMark", ref _ReMark, value); } }
        [System.ComponentModel.DisplayName("年度")]
        public ushort Year { get { return _Year; } set { SetPropertyValue<ushort>("Year", ref _Year, value); } }
        /// <summary>
        /// The association name must match the one on SampledVoucher.ZPPUBAUDCJGJ exactly, or XPO
        /// cannot pair the two ends. This collection carries no Aggregated attribute, so deleting a
        /// run does not, through that attribute, delete its sampled entries.
        /// </summary>
        [Association("AuditSampleRun-SampledVouchers")]
        [System.ComponentModel.DisplayName("抽查记录")]
        public XPCollection<SampledVoucher> SampledVouchers { get { return GetCollection<SampledVoucher>("SampledVouchers"); } }
    }
}
