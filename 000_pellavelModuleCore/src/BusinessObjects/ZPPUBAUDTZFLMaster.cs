/*
 * Stores one adjusting entry with its period, kind, source, posted flag, remark, and debit and
 * credit totals, and owns its lines through an aggregated association. When the entry is created,
 * AfterConstruction stamps it with the current book's end year and month, taken from the global
 * GVar.SVar. MastercalculatePro then rebuilds the two totals from the lines, so they are only as
 * fresh as its last call.
 */
using System;
using System.ComponentModel;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// An adjusting entry (调整分录) of an account book: its kind, source, period, remark and lines;
    /// AUDTZFLOK is set once it is posted to the books.
    /// </summary>
    [System.ComponentModel.DisplayName("调整分录")]
    [DefaultProperty("ReMark")]
    public class ZPPUBAUDTZFLMaster : ZPAudCwcxLiteBase, ISupporMastercalc
    {
        private ushort _Year;
        private ushort _Month;
        private EnumAUDTZFLType _AUDTZFLType;
        private EnumAUDTZFLLY _AUDTZFLLY;
        private EnumXAFYesNo _AUDTZFLOK;
        private string _ReMark;
        private decimal _JEJF;
        private decimal _JEDF;
        public ZPPUBAUDTZFLMaster(Session session) : base(session) { }

        [System.ComponentModel.DisplayName("年度")]
        public ushort Year { get { return _Year; } set { SetPropertyValue<ushort>("Year", ref _Year, value); } }
        [System.ComponentModel.DisplayName("月份")]
        public ushort Month { get { return _Month; } set { SetPropertyValue<ushort>("Month", ref _Month, value); } }
        [System.ComponentModel.DisplayName("调整类型")]
        public EnumAUDTZFLType AUDTZFLType { get { return _AUDTZFLType; } set { SetPropertyValue<EnumAUDTZFLType>("AUDTZFLType", ref _AUDTZFLType, value); } }
        [System.ComponentModel.DisplayName("来源")]
        public EnumAUDTZFLLY AUDTZFLLY { get { return _AUDTZFLLY; } set { SetPropertyValue<EnumAUDTZFLLY>("AUDTZFLLY", ref _AUDTZFLLY, value); } }
        /// <summary>
        /// A yes/no enum rather than a bool. Nothing in this class sets it.
        /// </summary>
        [System.ComponentModel.DisplayName("已入账")]
        public EnumXAFYesNo AUDTZFLOK { get { return _AUDTZFLOK; } set { SetPropertyValue<EnumXAFYesNo>("AUDTZFLOK", ref _AUDTZFLOK, value); } }
        [Size(SizeAttribute.Unlimited)]
        [System.ComponentModel.DisplayName("说明")]
        public string ReMark { get { return _ReMark; } set { SetPropertyValue<string>("ReMark", ref _ReMark, value); } }
        [System.ComponentModel.DisplayName("借方合计")]
        public decimal JEJF { get { return _JEJF; } set { SetPropertyValue<decimal>("JEJF", ref _JEJF, value); } }
        [System.ComponentModel.DisplayName("贷方合计")]
        public decimal JEDF { get { return _JEDF; } set { SetPropertyValue<decimal>("JEDF", ref _JEDF, value); } }
        /// <summary>
        /// With Aggregated, deleting the entry deletes its lines, and the lines are edited as part
        /// of the entry.
        /// </summary>
        [Association("ZPPUBAUDTZFLMaster-ZPPUBAUDTZFLItems")]
        [Aggregated]
        [System.ComponentModel.DisplayName("分录")]
        public XPCollection<ZPPUBAUDTZFLItem> ZPPUBAUDTZFLItems { get { return GetCollection<ZPPUBAUDTZFLItem>("ZPPUBAUDTZFLItems"); } }

        /// <summary>A new entry is of the book's end period.</summary>
        public override void AfterConstruction()
        {
            // The base runs first so its own defaults are in place before the period is set. XPO
            // calls this only for new objects, never when an object is loaded.
            base.AfterConstruction();
            // Reads the global book state, so it depends on which account book is current when the
            // entry is made.
            Year = GVar.SVar.ZPAUDAccountEndYear;
            Month = GVar.SVar.ZPAUDAccountEndMonth;
        }

        /// <summary>Sums the lines' debits and credits into the entry's totals.</summary>
        public void MastercalculatePro()
        {
            // The totals start at zero, so an entry with no lines ends with both totals at 0. For
            // example, lines of 100/0 and 0/100 give JEJF 100 and JEDF 100.
            decimal jf = 0;
            decimal df = 0;
            foreach (ZPPUBAUDTZFLItem item in ZPPUBAUDTZFLItems)
            {
                jf += item.JEJF;
                df += item.JEDF;
            }
            // Both totals are written even when they are unequal. No balance check happens here.
            JEJF = jf;
            JEDF = df;
        }
    }
}
