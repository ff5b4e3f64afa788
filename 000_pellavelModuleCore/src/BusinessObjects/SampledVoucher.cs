/*
 * Copies one voucher entry into a sampling record. The copy holds the account book name, the
 * sampled account at up to three levels, voucher numbers and dates, debit, credit,
 * foreign-currency and quantity amounts, subject and counter subject, accounting details, and
 * eight text and flag pairs for checks. ZPPUBAUDCJGJ ties the record to the AuditSampleRun that
 * produced it, so setting it fills that run's collection. AfterConstruction runs only for a new
 * object, never for one loaded from the database, and sets the creating user at that point. All
 * other fields are copied in by whoever builds the record.
 */
using System;
using System.ComponentModel;
using DevExpress.Xpo;
using DevExpress.ExpressApp;
using pellavel.Module.Public;

namespace pellavel.Module
{
    /// <summary>
    /// A sampled voucher entry (凭证抽查记录): a copy of the entry's voucher, amounts and check codes,
    /// the account it is sampled under, its eight check marks, and the sampling run it came from.
    /// </summary>
    [System.ComponentModel.DisplayName("凭证抽查")]
    [DefaultProperty("OldPZH")]
    public class SampledVoucher : ZPAudCwcxLiteBase
    {
        /// <summary>
        /// Every field here is a plain value copy with no link back to the voucher entry, so later
        /// edits to the voucher do not reach a saved sample.
        /// </summary>
        private string _ZPAUDAccountBookName;
        /// <summary>
        /// TJKMMC, TJKMMC2 and TJKMMC3 hold the sampled account at successive levels as separate
        /// strings. Nothing keeps the lower levels consistent with the first.
        /// </summary>
        private string _TJKMMC;
        private string _TJKMMC2;
        private string _TJKMMC3;
        /// <summary>
        /// OldPZH is the DefaultProperty, so it is what lists and lookups show for a record; PZH is
        /// kept alongside it as a separate value.
        /// </summary>
        private string _OldPZH;
        /// <summary>
        /// The date is held whole and also split into Year, Month and Day. Nothing here derives the
        /// parts from PZJZDate, so a caller that sets one must set the others: a date of 5 March
        /// needs Month 3 and Day 5.
        /// </summary>
        private DateTime _PZJZDate;
        private ushort _Year;
        /// <summary>
        /// SSYear is a separate field from Year, so it can hold a different year from the one in
        /// the posting date.
        /// </summary>
        private ushort _SSYear;
        private ushort _Month;
        private ushort _Day;
        private string _PZLXH2;
        private string _PZH;
        /// <summary>
        /// FLXH is an int that starts at 0, so an entry index of 0 cannot be told apart from one
        /// that was never set.
        /// </summary>
        private int _FLXH;
        private string _PZZY;
        /// <summary>
        /// Debit and credit are separate fields. An entry with only the debit set to 500 is stored
        /// as JEJF 500 and JEDF 0.
        /// </summary>
        private decimal _JEJF;
        private decimal _JEDF;
        /// <summary>
        /// Foreign-currency and quantity amounts have one field each, unlike the split debit and
        /// credit amounts.
        /// </summary>
        private decimal _WBJF;
        private decimal _SLJF;
        private string _KMDMCode;
        private string _KMDMName;
        private string _DFKMMC;
        private string _HSXX;
        /// <summary>
        /// Each CheckNXX string pairs by number with the CheckN flag below. The eight pairs are
        /// separate properties, so a ninth would need its own field, property and DisplayName on
        /// both sides.
        /// </summary>
        private string _Check1XX;
        private string _Check2XX;
        private string _Check3XX;
        private string _Check4XX;
        private string _Check5XX;
        private string _Check6XX;
        private string _Check7XX;
        private string _Check8XX;
        /// <summary>
        /// The eight flags start false on a new record and change only when a user or other code
        /// sets them.
        /// </summary>
        private bool _Check1;
        private bool _Check2;
        private bool _Check3;
        private bool _Check4;
        private bool _Check5;
        private bool _Check6;
        private bool _Check7;
        private bool _Check8;
        /// <summary>
        /// SeqId is unsigned and starts at 0. This class never assigns it, so any numbering comes
        /// from the code that creates records.
        /// </summary>
        private uint _SeqId;
        private AuditItemKind _AudPZCCGJLX;
        /// <summary>
        /// CreateUser is filled only by AfterConstruction on a new record, and it stays null when
        /// no user is signed in at that moment.
        /// </summary>
        private ZPPUBMyUser _CreateUser;
        private AuditSampleRun _ZPPUBAUDCJGJ;
        public SampledVoucher(Session session) : base(session) { }

        [System.ComponentModel.DisplayName("账套名称")]
        public string ZPAUDAccountBookName { get { return _ZPAUDAccountBookName; } set { SetPropertyValue<string>("ZPAUDAccountBookName", ref _ZPAUDAccountBookName, value); } }
        [System.ComponentModel.DisplayName("对照科目")]
        public string TJKMMC { get { return _TJKMMC; } set { SetPropertyValue<string>("TJKMMC", ref _TJKMMC, value); } }
        [System.ComponentModel.DisplayName("二级科目")]
        public string TJKMMC2 { get { return _TJKMMC2; } set { SetPropertyValue<string>("TJKMMC2", ref _TJKMMC2, value); } }
        [System.ComponentModel.DisplayName("三级科目")]
        public string TJKMMC3 { get { return _TJKMMC3; } set { SetPropertyValue<string>("TJKMMC3", ref _TJKMMC3, value); } }
        [System.ComponentModel.DisplayName("凭证号")]
        public string OldPZH { get { return _OldPZH; } set { SetPropertyValue<string>("OldPZH", ref _OldPZH, value); } }
        [System.ComponentModel.DisplayName("记账日期")]
        public DateTime PZJZDate { get { return _PZJZDate; } set { SetPropertyValue<DateTime>("PZJZDate", ref _PZJZDate, value); } }
        [System.ComponentModel.DisplayName("年")]
        public ushort Year { get { return _Year; } set { SetPropertyValue<ushort>("Year", ref _Year, value); } }
        [System.ComponentModel.DisplayName("所属年度")]
        public ushort SSYear { get { return _SSYear; } set { SetPropertyValue<ushort>("SSYear", ref _SSYear, value); } }
        [System.ComponentModel.DisplayName("月")]
        public ushort Month { get { return _Month; } set { SetPropertyValue<ushort>("Month", ref _Month, value); } }
        [System.ComponentModel.DisplayName("日")]
        public ushort Day { get { return _Day; } set { SetPropertyValue<ushort>("Day", ref _Day, value); } }
        [System.ComponentModel.DisplayName("凭证类型")]
        public string PZLXH2 { get { return _PZLXH2; } set { SetPropertyValue<string>("PZLXH2", ref _PZLXH2, value); } }
        [System.ComponentModel.DisplayName("凭证编号")]
        public string PZH { get { return _PZH; } set { SetPropertyValue<string>("PZH", ref _PZH, value); } }
        [System.ComponentModel.DisplayName("分录序号")]
        public int FLXH { get { return _FLXH; } set { SetPropertyValue<int>("FLXH", ref _FLXH, value); } }
        [System.ComponentModel.DisplayName("摘要")]
        public string PZZY { get { return _PZZY; } set { SetPropertyValue<string>("PZZY", ref _PZZY, value); } }
        [System.ComponentModel.DisplayName("借方金额")]
        public decimal JEJF { get { return _JEJF; } set { SetPropertyValue<decimal>("JEJF", ref _JEJF, value); } }
        [System.ComponentModel.DisplayName("贷方金额")]
        public decimal JEDF { get { return _JEDF; } set { SetPropertyValue<decimal>("JEDF", ref _JEDF, value); } }
        [System.ComponentModel.DisplayName("外币金额")]
        public decimal WBJF { get { return _WBJF; } set { SetPropertyValue<decimal>("WBJF", ref _WBJF, value); } }
        [System.ComponentModel.DisplayName("数量")]
        public decimal SLJF { get { return _SLJF; } set { SetPropertyValue<decimal>("SLJF", ref _SLJF, value); } }
        [System.ComponentModel.DisplayName("科目代码")]
        public string KMDMCode { get { return _KMDMCode; } set { SetPropertyValue<string>("KMDMCode", ref _KMDMCode, value); } }
        [System.ComponentModel.DisplayName("科目名称")]
        public string KMDMName { get { return _KMDMName; } set { SetPropertyValue<string>("KMDMName", ref _KMDMName, value); } }
        [System.ComponentModel.DisplayName("对方科目")]
        public string DFKMMC { get { return _DFKMMC; } set { SetPropertyValue<string>("DFKMMC", ref _DFKMMC, value); } }
        [System.ComponentModel.DisplayName("核算信息")]
        public string HSXX { get { return _HSXX; } set { SetPropertyValue<string>("HSXX", ref _HSXX, value); } }
        [System.ComponentModel.DisplayName("核算1")]
        public string Check1XX { get { return _Check1XX; } set { SetPropertyValue<string>("Check1XX", ref _Check1XX, value); } }
        [System.ComponentModel.DisplayName("核算2")]
        public string Check2XX { get { return _Check2XX; } set { SetPropertyValue<string>("Check2XX", ref _Check2XX, value); } }
        [System.ComponentModel.DisplayName("核算3")]
        public string Check3XX { get { return _Check3XX; } set { SetPropertyValue<string>("Check3XX", ref _Check3XX, value); } }
        [System.ComponentModel.DisplayName("核算4")]
        public string Check4XX { get { return _Check4XX; } set { SetPropertyValue<string>("Check4XX", ref _Check4XX, value); } }
        [System.ComponentModel.DisplayName("核算5")]
        public string Check5XX { get { return _Check5XX; } set { SetPropertyValue<string>("Check5XX", ref _Check5XX, value); } }
        [System.ComponentModel.DisplayName("核算6")]
        public string Check6XX { get { return _Check6XX; } set { SetPropertyValue<string>("Check6XX", ref _Check6XX, value); } }
        [System.ComponentModel.DisplayName("核算7")]
        public string Check7XX { get { return _Check7XX; } set { SetPropertyValue<string>("Check7XX", ref _Check7XX, value); } }
        [System.ComponentModel.DisplayName("核算8")]
        public string Check8XX { get { return _Check8XX; } set { SetPropertyValue<string>("Check8XX", ref _Check8XX, value); } }
        [System.ComponentModel.DisplayName("核对1")]
        public bool Check1 { get { return _Check1; } set { SetPropertyValue<bool>("Check1", ref _Check1, value); } }
        [System.ComponentModel.DisplayName("核对2")]
        public bool Check2 { get { return _Check2; } set { SetPropertyValue<bool>("Check2", ref _Check2, value); } }
        [System.ComponentModel.DisplayName("核对3")]
        public bool Check3 { get { return _Check3; } set { SetPropertyValue<bool>("Check3", ref _Check3, value); } }
        [System.ComponentModel.DisplayName("核对4")]
        public bool Check4 { get { return _Check4; } set { SetPropertyValue<bool>("Check4", ref _Check4, value); } }
        [System.ComponentModel.DisplayName("核对5")]
        public bool Check5 { get { return _Check5; } set { SetPropertyValue<bool>("Check5", ref _Check5, value); } }
        [System.ComponentModel.DisplayName("核对6")]
        public bool Check6 { get { return _Check6; } set { SetPropertyValue<bool>("Check6", ref _Check6, value); } }
        [System.ComponentModel.DisplayName("核对7")]
        public bool Check7 { get { return _Check7; } set { SetPropertyValue<bool>("Check7", ref _Check7, value); } }
        [System.ComponentModel.DisplayName("核对8")]
        public bool Check8 { get { return _Check8; } set { SetPropertyValue<bool>("Check8", ref _Check8, value); } }
        [System.ComponentModel.DisplayName("抽查号")]
        public uint SeqId { get { return _SeqId; } set { SetPropertyValue<uint>("SeqId", ref _SeqId, value); } }
        [System.ComponentModel.DisplayName("归集类型")]
        public AuditItemKind AudPZCCGJLX { get { return _AudPZCCGJLX; } set { SetPropertyValue<AuditItemKind>("AudPZCCGJLX", ref _AudPZCCGJLX, value); } }
        [System.ComponentModel.DisplayName("创建人")]
        public ZPPUBMyUser CreateUser { get { return _CreateUser; } set { SetPropertyValue<ZPPUBMyUser>("CreateUser", ref _CreateUser, value); } }
        /// <summary>
        /// The association name must equal the one on AuditSampleRun.SampledVouchers. Setting this
        /// property adds the record to that run's collection, and setting it to null takes the
        /// record out.
        /// </summary>
        [Association("AuditSampleRun-SampledVouchers")]
        [System.ComponentModel.DisplayName("抽查轨迹")]
        public AuditSampleRun ZPPUBAUDCJGJ { get { return _ZPPUBAUDCJGJ; } set { SetPropertyValue<AuditSampleRun>("ZPPUBAUDCJGJ", ref _ZPPUBAUDCJGJ, value); } }

        /// <summary>A new record belongs to the current project and account book and is made by the current user.</summary>
        public override void AfterConstruction()
        {
            // The base call runs first, so whatever the base class prepares on a new object is in
            // place before the user is assigned.
            base.AfterConstruction();
            // CurrentUserId is null when nobody is signed in. In that case CreateUser stays null
            // rather than a lookup being made with a null key.
            if (SecuritySystem.CurrentUserId != null)
            {
                // The user is loaded through this record's own Session, because an XPO reference
                // must point to an object of the same session. Assigning a user from another
                // session would fail when the record is saved.
                CreateUser = Session.GetObjectByKey<ZPPUBMyUser>(SecuritySystem.CurrentUserId);
            }
        }
    }
}
