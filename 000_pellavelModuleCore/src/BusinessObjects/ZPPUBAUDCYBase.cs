/*
 * Holds the conditions of a statistical sampling search as plain properties with no logic of their
 * own. Each setter goes through SetPropertyValue, which stores the value and raises a change
 * notice under the property's name. The class is non-persistent, so the values are not written to
 * a table. Nothing here checks the properties against one another: a begin date after the end
 * date, or a lower bound above the upper one, is kept as given.
 */
using System;
using System.ComponentModel;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// The conditions of a statistical sampling search (抽样条件): the period, the accounts and summaries
    /// left out, the amount bounds and sign, the side, voucher category and check code, and how the
    /// sample size is read.
    /// </summary>
    [NonPersistent]
    public class ZPPUBAUDCYBase : ZPLiteBase
    {
        /// <summary>
        /// The period is kept as six separate ushort parts rather than two dates, so nothing checks
        /// that they form a real day. Each part is 0 until it is set.
        /// </summary>
        private ushort _Begin_Year;
        private ushort _Begin_Month;
        private ushort _Begin_Day;
        private ushort _End_Year;
        private ushort _End_Month;
        private ushort _End_Day;
        /// <summary>
        /// These are free-text exclusions, one string of subject codes and one of summary text.
        /// Both are null until set.
        /// </summary>
        private string _NODFKMCode;
        private string _NOPZZY;
        /// <summary>
        /// These are the amount bounds as decimals, both 0 until set. The class does not require
        /// JE1 to be below JE2.
        /// </summary>
        private decimal _JE1;
        private decimal _JE2;
        /// <summary>
        /// Enum filters for the entry's sign and for the debit or credit side, going by their
        /// display names. Each starts at the enum value 0 until it is set.
        /// </summary>
        private EnumAudRedPZ _AudRedPZ;
        private EnumAudJDFXCX _JDFX;
        /// <summary>
        /// The voucher category and the check code are references to other objects and stay null
        /// until chosen. CheckName is a separate string and is not kept in step with SelCheck.
        /// </summary>
        private ZPAUDVoucherCategory _SelPZLB;
        private string _CheckName;
        private ZPAUDCheckCode _SelCheck;
        /// <summary>
        /// Sampling settings, going by their display names: confidence level, sampling basis,
        /// whether already-checked vouchers are deducted, and the drawing mode. DecYJCC starts
        /// false.
        /// </summary>
        private SamplingLevel _AudPZCYYQCZL;
        private SamplingBasis _AudPZCYKKCD;
        private bool _DecYJCC;
        private EnumAudPZCQMode _AudPZCQMode;
        public ZPPUBAUDCYBase(Session session) : base(session) { }

        [System.ComponentModel.DisplayName("起始年")]
        public ushort Begin_Year { get { return _Begin_Year; } set { SetPropertyValue<ushort>("Begin_Year", ref _Begin_Year, value); } }
        [System.ComponentModel.DisplayName("起始月")]
        public ushort Begin_Month { get { return _Begin_Month; } set { SetPropertyValue<ushort>("Begin_Month", ref _Begin_Month, value); } }
        [System.ComponentModel.DisplayName("起始日")]
        public ushort Begin_Day { get { return _Begin_Day; } set { SetPropertyValue<ushort>("Begin_Day", ref _Begin_Day, value); } }
        [System.ComponentModel.DisplayName("截止年")]
        public ushort End_Year { get { return _End_Year; } set { SetPropertyValue<ushort>("End_Year", ref _End_Year, value); } }
        [System.ComponentModel.DisplayName("截止月")]
        public ushort End_Month { get { return _End_Month; } set { SetPropertyValue<ushort>("End_Month", ref _End_Month, value); } }
        [System.ComponentModel.DisplayName("截止日")]
        public ushort End_Day { get { return _End_Day; } set { SetPropertyValue<ushort>("End_Day", ref _End_Day, value); } }
        [System.ComponentModel.DisplayName("不含科目")]
        public string NODFKMCode { get { return _NODFKMCode; } set { SetPropertyValue<string>("NODFKMCode", ref _NODFKMCode, value); } }
        [System.ComponentModel.DisplayName("摘要不含")]
        public string NOPZZY { get { return _NOPZZY; } set { SetPropertyValue<string>("NOPZZY", ref _NOPZZY, value); } }
        [System.ComponentModel.DisplayName("金额大于")]
        public decimal JE1 { get { return _JE1; } set { SetPropertyValue<decimal>("JE1", ref _JE1, value); } }
        [System.ComponentModel.DisplayName("金额小于")]
        public decimal JE2 { get { return _JE2; } set { SetPropertyValue<decimal>("JE2", ref _JE2, value); } }
        [System.ComponentModel.DisplayName("红蓝字")]
        public EnumAudRedPZ AudRedPZ { get { return _AudRedPZ; } set { SetPropertyValue<EnumAudRedPZ>("AudRedPZ", ref _AudRedPZ, value); } }
        [System.ComponentModel.DisplayName("借贷方向")]
        public EnumAudJDFXCX JDFX { get { return _JDFX; } set { SetPropertyValue<EnumAudJDFXCX>("JDFX", ref _JDFX, value); } }
        [System.ComponentModel.DisplayName("凭证类别")]
        public ZPAUDVoucherCategory SelPZLB { get { return _SelPZLB; } set { SetPropertyValue<ZPAUDVoucherCategory>("SelPZLB", ref _SelPZLB, value); } }
        [System.ComponentModel.DisplayName("核算项目名称")]
        public string CheckName { get { return _CheckName; } set { SetPropertyValue<string>("CheckName", ref _CheckName, value); } }
        [System.ComponentModel.DisplayName("核算项目")]
        public ZPAUDCheckCode SelCheck { get { return _SelCheck; } set { SetPropertyValue<ZPAUDCheckCode>("SelCheck", ref _SelCheck, value); } }
        [System.ComponentModel.DisplayName("置信水平")]
        public SamplingLevel AudPZCYYQCZL { get { return _AudPZCYYQCZL; } set { SetPropertyValue<SamplingLevel>("AudPZCYYQCZL", ref _AudPZCYYQCZL, value); } }
        [System.ComponentModel.DisplayName("抽样依据")]
        public SamplingBasis AudPZCYKKCD { get { return _AudPZCYKKCD; } set { SetPropertyValue<SamplingBasis>("AudPZCYKKCD", ref _AudPZCYKKCD, value); } }
        [System.ComponentModel.DisplayName("扣除已抽查")]
        public bool DecYJCC { get { return _DecYJCC; } set { SetPropertyValue<bool>("DecYJCC", ref _DecYJCC, value); } }
        [System.ComponentModel.DisplayName("抽取方式")]
        public EnumAudPZCQMode AudPZCQMode { get { return _AudPZCQMode; } set { SetPropertyValue<EnumAudPZCQMode>("AudPZCQMode", ref _AudPZCQMode, value); } }
    }
}
