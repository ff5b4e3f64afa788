/*
 * Stores one voucher line taken into a cash-flow analysis, in table ZPPUBAUDXJLLDJDD. Year, month,
 * voucher numbers, posting date, entry index, summary, type, subject and amounts are copied in as
 * plain values rather than held as references. The ZPPUBAUDXJLL reference is the child end of the
 * association whose parent side is CashFlowReport.ZPPUBAUDXJLLDJDDs. That collection is
 * Aggregated, so a line is deleted along with its analysis. CashFlowReport.Do_Filter narrows that
 * same collection with a criteria string.
 */
using System;
using System.ComponentModel;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// A voucher line of a cash-flow analysis: a counter line of a cash voucher with the part of
    /// the cash amount it takes (CFJE).
    /// </summary>
    [System.ComponentModel.DisplayName("现金流量凭证拆分")]
    [Persistent("ZPPUBAUDXJLLDJDD")]
    [DefaultProperty("PZZY")]
    public class CashFlowVoucherLine : ZPLiteBase
    {
        /// <summary>
        /// Setting this reference adds the line to that analysis's split-line collection, and
        /// clearing it removes the line. The association name must stay identical on both ends.
        /// </summary>
        private CashFlowReport _ZPPUBAUDXJLL;
        /// <summary>
        /// SeqId is unsigned, so it cannot go below 0, and nothing in this class assigns it.
        /// </summary>
        private uint _SeqId;
        private ushort _Year;
        private ushort _Month;
        private string _PZH;
        /// <summary>
        /// PZH and OldPZH are both kept as text, so a voucher number with letters or leading zeros
        /// survives unchanged.
        /// </summary>
        private string _OldPZH;
        private DateTime _PZJZDate;
        private int _FLXH;
        private string _PZZY;
        private EnumAudVoucherType _AudVoucherType;
        /// <summary>
        /// SGCF uses the yes/no enum rather than bool, so its starting value is that enum's zero
        /// value.
        /// </summary>
        private EnumXAFYesNo _SGCF;
        private string _KMDMCode;
        private string _KMDMName;
        /// <summary>
        /// RootHYKMMC is stored text, not a link, so a later rename of the top-level subject does
        /// not change lines already saved.
        /// </summary>
        private string _RootHYKMMC;
        /// <summary>
        /// BFJE, JE and CFJE sit side by side as independent decimals. This class neither computes
        /// CFJE from the other two nor checks that the split amounts of one voucher add up to BFJE.
        /// </summary>
        private decimal _BFJE;
        private decimal _JE;
        private decimal _CFJE;
        private string _ReMark;
        public CashFlowVoucherLine(Session session) : base(session) { }

        [Association("ZPPUBAUDXJLL-ZPPUBAUDXJLLDJDDs")]
        [System.ComponentModel.DisplayName("现金流量分析")]
        public CashFlowReport ZPPUBAUDXJLL { get { return _ZPPUBAUDXJLL; } set { SetPropertyValue<CashFlowReport>("ZPPUBAUDXJLL", ref _ZPPUBAUDXJLL, value); } }
        [System.ComponentModel.DisplayName("序号")]
        public uint SeqId { get { return _SeqId; } set { SetPropertyValue<uint>("SeqId", ref _SeqId, value); } }
        [System.ComponentModel.DisplayName("年度")]
        public ushort Year { get { return _Year; } set { SetPropertyValue<ushort>("Year", ref _Year, value); } }
        [System.ComponentModel.DisplayName("月份")]
        public ushort Month { get { return _Month; } set { SetPropertyValue<ushort>("Month", ref _Month, value); } }
        [System.ComponentModel.DisplayName("凭证号")]
        public string PZH { get { return _PZH; } set { SetPropertyValue<string>("PZH", ref _PZH, value); } }
        [System.ComponentModel.DisplayName("原凭证号")]
        public string OldPZH { get { return _OldPZH; } set { SetPropertyValue<string>("OldPZH", ref _OldPZH, value); } }
        [System.ComponentModel.DisplayName("记账日期")]
        public DateTime PZJZDate { get { return _PZJZDate; } set { SetPropertyValue<DateTime>("PZJZDate", ref _PZJZDate, value); } }
        [System.ComponentModel.DisplayName("分录序号")]
        public int FLXH { get { return _FLXH; } set { SetPropertyValue<int>("FLXH", ref _FLXH, value); } }
        [System.ComponentModel.DisplayName("摘要")]
        public string PZZY { get { return _PZZY; } set { SetPropertyValue<string>("PZZY", ref _PZZY, value); } }
        [System.ComponentModel.DisplayName("凭证类型")]
        public EnumAudVoucherType AudVoucherType { get { return _AudVoucherType; } set { SetPropertyValue<EnumAudVoucherType>("AudVoucherType", ref _AudVoucherType, value); } }
        [System.ComponentModel.DisplayName("收付")]
        public EnumXAFYesNo SGCF { get { return _SGCF; } set { SetPropertyValue<EnumXAFYesNo>("SGCF", ref _SGCF, value); } }
        [System.ComponentModel.DisplayName("科目代码")]
        public string KMDMCode { get { return _KMDMCode; } set { SetPropertyValue<string>("KMDMCode", ref _KMDMCode, value); } }
        [System.ComponentModel.DisplayName("科目")]
        public string KMDMName { get { return _KMDMName; } set { SetPropertyValue<string>("KMDMName", ref _KMDMName, value); } }
        [System.ComponentModel.DisplayName("一级行业科目")]
        public string RootHYKMMC { get { return _RootHYKMMC; } set { SetPropertyValue<string>("RootHYKMMC", ref _RootHYKMMC, value); } }
        [System.ComponentModel.DisplayName("现金金额")]
        public decimal BFJE { get { return _BFJE; } set { SetPropertyValue<decimal>("BFJE", ref _BFJE, value); } }
        [System.ComponentModel.DisplayName("金额")]
        public decimal JE { get { return _JE; } set { SetPropertyValue<decimal>("JE", ref _JE, value); } }
        [System.ComponentModel.DisplayName("拆分金额")]
        public decimal CFJE { get { return _CFJE; } set { SetPropertyValue<decimal>("CFJE", ref _CFJE, value); } }
        /// <summary>
        /// Unlimited size gives ReMark a memo column, so long notes are not cut at the default
        /// length of 100.
        /// </summary>
        [Size(SizeAttribute.Unlimited)]
        [System.ComponentModel.DisplayName("备注")]
        public string ReMark { get { return _ReMark; } set { SetPropertyValue<string>("ReMark", ref _ReMark, value); } }
    }
}
