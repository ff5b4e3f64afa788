/*
 * Records one income or expense account subject for one month of a checked year, setting amounts
 * recorded before a check against amounts rebuilt after it. The stored credit, debit and
 * closing-entry figures are set from outside, and the derived properties chain together.
 * ActualAmountAfterCheck combines them according to SYKMLX, and AmountDifference compares that
 * with the pre-check side matching the same kind. HasDifference turns the difference into a flag
 * that the appearance rule colours red. Each row belongs to one ZPAUDAccountYear through an
 * association.
 */
namespace pellavel.Module.pub {
    using DevExpress.ExpressApp.ConditionalAppearance;
    using DevExpress.ExpressApp.Model;
    using DevExpress.Persistent.Base;
    using DevExpress.Xpo;
    using System;

    /// <summary>
    /// Paints only the HasDifference cell red with black text while the flag is true; Priority 1
    /// orders it against other appearance rules on the same item.
    /// </summary>
    [DevExpress.ExpressApp.ConditionalAppearance.AppearanceAttribute("ZPAUDAccountSYJYCY_BackColor", TargetItems="HasDifference", BackColor="Red", FontColor="Black", Priority=1, Criteria="HasDifference=true")]
    [ZPEnumMKAttribute(EnumMK.AUD_KJSJ), ZPEnumTableTypeAttribute(EnumTableType.PUBTABLE), System.ComponentModel.DisplayName("损益类科目校验前后_数据差异")]
    public class ZPAUDAccountSYJYCY : ZPAudLiteBase, ISupportAudAccount, ISupportNoShowDetailView {
        private string _CYSM;
        private System.DateTime _CreateDate;
        private decimal _NonProfitCredit;
        private decimal _NonProfitDebit;
        private decimal _ClosingAmount;
        private ushort _Month;
        private decimal _PreCheckCredit;
        private decimal _PreCheckDebit;
        private string _SYKMDM;
        private string _SYKMMC;
        private ProfitAccountKind _SYKMLX;
        private ZPAUDAccountYear _ZPAUDAccountYear;
        private decimal _ProfitClosingActual;
        public ZPAUDAccountSYJYCY(Session session) : base(session) {
        }

        /// <summary>
        /// Stamps CreateDate with the current time only when GVar.SVar.IsDbDr is false; the field
        /// is written directly, so no property change notification is raised here.
        /// </summary>
        public override void AfterConstruction() {
            base.AfterConstruction();
            if (!GVar.SVar.IsDbDr) {
                this._CreateDate = DateTime.Now;
            }
        }

        /// <summary>
        /// Cost subjects are compared with the pre-check debit, all other kinds with the pre-check
        /// credit. Example: a non-Cost subject with an after-check amount of 420 and PreCheckCredit
        /// 400 gives 20.
        /// </summary>
        [DisplayName("发生数差异(校验后-校验前)"), Index(0x1f)]
        public decimal AmountDifference =>
            ((this.SYKMLX != ProfitAccountKind.Cost) ? (this.ActualAmountAfterCheck - this.PreCheckCredit) : (this.ActualAmountAfterCheck - this.PreCheckDebit));

        /// <summary>
        /// Negation of ZPUtils.ZPTestJE00 applied to AmountDifference; recalculated on every read,
        /// it drives the red highlight declared on the class.
        /// </summary>
        [DisplayName("差异"), Index(0)]
        public bool HasDifference =>
            !ZPUtils.ZPTestJE00(this.AmountDifference);

        [Size(160), DisplayName("差异说明*"), Index(6)]
        public string CYSM {
            get => 
                this._CYSM;
            set {
                base.SetPropertyValue<string>("CYSM", ref this._CYSM, value);
            }
        }

        [Index(0x5d), ModelDefault("DisplayFormat", "{0:yyyy/MM/dd HH:mm:ss }"), DisplayName("上次校验日期"), ModelDefault("EditMask", "yyyy/MM/dd HH:mm:ss"), ModelDefault("AllowEdit", "False")]
        public System.DateTime CreateDate {
            get => 
                this._CreateDate;
            set {
                base.SetPropertyValue<System.DateTime>("CreateDate", ref this._CreateDate, value);
            }
        }

        [Index(13), DisplayName("非利润结转凭证-月贷"), ModelDefault("AllowEdit", "False")]
        public decimal NonProfitCredit {
            get => 
                this._NonProfitCredit;
            set {
                base.SetPropertyValue<decimal>("NonProfitCredit", ref this._NonProfitCredit, value);
            }
        }

        [Index(12), DisplayName("非利润结转凭证-月借"), ModelDefault("AllowEdit", "False")]
        public decimal NonProfitDebit {
            get => 
                this._NonProfitDebit;
            set {
                base.SetPropertyValue<decimal>("NonProfitDebit", ref this._NonProfitDebit, value);
            }
        }
        /// <summary>
        /// Added to the after-check amount for every kind, unlike the credit and debit pair whose
        /// order depends on SYKMLX.
        /// </summary>
        [Index(14),DisplayName("利润结转凭证-实际发生数")]
        public decimal ProfitClosingActual {
            get => 
                this._ProfitClosingActual;
            set {
                base.SetPropertyValue<decimal>("ProfitClosingActual", ref this._ProfitClosingActual, value);
            }
        }
        /// <summary>
        /// Non-Cost subjects use credit minus debit, Cost subjects debit minus credit, and both add
        /// ProfitClosingActual. Example: NonProfitCredit 500, NonProfitDebit 100 and
        /// ProfitClosingActual 20 give 420 for a non-Cost subject and -380 for a Cost subject.
        /// </summary>
        [DisplayName("校验后-实际发生数*"), Index(0x10)]
        public decimal ActualAmountAfterCheck =>
            ((this.SYKMLX != ProfitAccountKind.Cost) ? ((this.NonProfitCredit - this.NonProfitDebit)+this.ProfitClosingActual) : ((this.NonProfitDebit - this.NonProfitCredit)+this.ProfitClosingActual));

        [Index(15), DisplayName("利润结转凭证-结转数*")]
        public decimal ClosingAmount {
            get => 
                this._ClosingAmount;
            set {
                base.SetPropertyValue<decimal>("ClosingAmount", ref this._ClosingAmount, value);
            }
        }

        /// <summary>
        /// What remains after the closing entry; an after-check amount of 420 with ClosingAmount
        /// 400 leaves 20.
        /// </summary>
        [DisplayName("余额(实际发生数-结转数)"), Index(0x12)]
        public decimal BalanceAfterCheck {
            get => 
                (this.ActualAmountAfterCheck - this.ClosingAmount);
        }

        [DisplayName("月"), ModelDefault("DVEd", "ZMonth"), ModelDefault("AllowEdit", "False"), Index(4)]
        public ushort Month {
            get => 
                this._Month;
            set {
                base.SetPropertyValue<ushort>("Month", ref this._Month, value);
            }
        }

        [ModelDefault("AllowEdit", "False"), DisplayName("校验前-月贷"), Index(11)]
        public decimal PreCheckCredit {
            get => 
                this._PreCheckCredit;
            set {
                base.SetPropertyValue<decimal>("PreCheckCredit", ref this._PreCheckCredit, value);
            }
        }

        [ModelDefault("AllowEdit", "False"), DisplayName("校验前-月借"), Index(10)]
        public decimal PreCheckDebit {
            get => 
                this._PreCheckDebit;
            set {
                base.SetPropertyValue<decimal>("PreCheckDebit", ref this._PreCheckDebit, value);
            }
        }

        [Size(60), DisplayName("科目代码"), ModelDefault("AllowEdit", "False"), Index(1)]
        public string SYKMDM {
            get => 
                this._SYKMDM;
            set {
                base.SetPropertyValue<string>("SYKMDM", ref this._SYKMDM, value);
            }
        }

        [ModelDefault("RowCount", "0"), Index(2), DisplayName("科目全称"), Size(600), ModelDefault("AllowEdit", "False"), VisibleInListView(true)]
        public string SYKMMC {
            get => 
                this._SYKMMC;
            set {
                base.SetPropertyValue<string>("SYKMMC", ref this._SYKMMC, value);
            }
        }

        /// <summary>
        /// Sets the sign rules in ActualAmountAfterCheck and AmountDifference; Cost is the only
        /// value handled differently, and every other value takes the credit-side formulas.
        /// </summary>
        [ModelDefault("AllowEdit", "False"), DisplayName("类别"), Index(3)]
        public ProfitAccountKind SYKMLX {
            get => 
                this._SYKMLX;
            set {
                base.SetPropertyValue<ProfitAccountKind>("SYKMLX", ref this._SYKMLX, value);
            }
        }

        /// <summary>
        /// Many-to-one end of the ZPAUDAccountYear-ZPAUDAccountSYJYCY association, hidden in both
        /// list and detail views.
        /// </summary>
        [VisibleInDetailView(false), Association("ZPAUDAccountYear-ZPAUDAccountSYJYCY"), VisibleInListView(false), ModelDefault("AllowEdit", "False"), DisplayName("所属校验年度")]
        public ZPAUDAccountYear ZPAUDAccountYear {
            get => 
                this._ZPAUDAccountYear;
            set {
                base.SetPropertyValue<ZPAUDAccountYear>("ZPAUDAccountYear", ref this._ZPAUDAccountYear, value);
            }
        }
    }
}
