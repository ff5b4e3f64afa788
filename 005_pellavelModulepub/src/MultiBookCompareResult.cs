/*
 * Holds one account subject's yearly figures from two account books side by side, so the books can
 * be compared row by row. The multi-book search creates one instance per subject code and name
 * inside its own unit of work. It adds book 1 figures into the ...1 properties and book 2 figures
 * into the ...2 properties. Each difference property is computed on read as book 1 minus book 2,
 * so it has no setter and always follows the stored values.
 */
namespace pellavel.Module.pub {
    using DevExpress.ExpressApp.Editors;
    using DevExpress.ExpressApp.Model;
    using DevExpress.Persistent.Base;
    using DevExpress.Xpo;
    using System;

    /// <summary>
    /// Marked non-persistent, so instances live only in the session that created them; the stored
    /// amounts are read-only in the UI through AllowEdit False.
    /// </summary>
    [NonPersistentEditable, System.ComponentModel.DisplayName("多账对比结果"), NonPersistent, ZPEnumMK(EnumMK.AUD_KJSJ), ZPEnumTableType(EnumTableType.AUDTABLE), ImageName("表格2")]
    public class MultiBookCompareResult : ZPPLiteBase, ISupportAudAccount {
        private string _BHZT;
        private decimal _JEDF1;
        private decimal _JEDF2;
        private decimal _DebitAmount1;
        private decimal _DebitAmount2;
        private string _KMDM;
        private string _KMDMName;
        private decimal _NCYE1;
        private decimal _NCYE2;
        private decimal _ClosingBalance1;
        private decimal _ClosingBalance2;

        public MultiBookCompareResult(Session session) : base(session) {
        }

        /// <summary>
        /// Semicolon-separated group names of the books where this subject was found, e.g. "BookA"
        /// after the first book and "BookA;BookB" after the second.
        /// </summary>
        [DisplayName("本科目包含账"), Index(13), ModelDefault("AllowEdit", "False"), ModelDefault("RowCount", "0"), VisibleInListView(true)]
        public string BHZT {
            get => 
                this._BHZT;
            set {
                base.SetPropertyValue<string>("BHZT", ref this._BHZT, value);
            }
        }

        /// <summary>
        /// Book 1 credit total up to the comparison month; subjects in one book sharing code and
        /// name add into the same row.
        /// </summary>
        [Index(0x18), ModelDefault("AllowEdit", "False"), DisplayName("账1年贷方发生")]
        public decimal JEDF1 {
            get => 
                this._JEDF1;
            set {
                base.SetPropertyValue<decimal>("JEDF1", ref this._JEDF1, value);
            }
        }

        [Index(0x19), ModelDefault("AllowEdit", "False"), DisplayName("账2年贷方发生")]
        public decimal JEDF2 {
            get => 
                this._JEDF2;
            set {
                base.SetPropertyValue<decimal>("JEDF2", ref this._JEDF2, value);
            }
        }

        /// <summary>
        /// Book 1 minus book 2 credit, e.g. 300 and 250 give 50; a subject found only in book 2
        /// shows its amount negated.
        /// </summary>
        [DisplayName("年贷方差异"), Index(0x1a)]
        public decimal JEDFCY =>
            (this.JEDF1 - this.JEDF2);

        [Index(0x15), DisplayName("账1年借方发生"), ModelDefault("AllowEdit", "False")]
        public decimal DebitAmount1 {
            get => 
                this._DebitAmount1;
            set {
                base.SetPropertyValue<decimal>("DebitAmount1", ref this._DebitAmount1, value);
            }
        }

        [DisplayName("账2年借方发生"), Index(0x16), ModelDefault("AllowEdit", "False")]
        public decimal DebitAmount2 {
            get => 
                this._DebitAmount2;
            set {
                base.SetPropertyValue<decimal>("DebitAmount2", ref this._DebitAmount2, value);
            }
        }

        [Index(0x17), DisplayName("年借方差异")]
        public decimal DebitDiff =>
            (this.DebitAmount1 - this.DebitAmount2);

        /// <summary>
        /// Set from the subject's OldCode; with the subject name it forms the key that merges both
        /// books into one row.
        /// </summary>
        [Size(60), Index(11), DisplayName("科目代码")]
        public string KMDM {
            get => 
                this._KMDM;
            set {
                base.SetPropertyValue<string>("KMDM", ref this._KMDM, value);
            }
        }

        [ModelDefault("RowCount", "0"), ModelDefault("AllowEdit", "False"), DisplayName("科目名称"), Index(12), VisibleInListView(true)]
        public string KMDMName {
            get => 
                this._KMDMName;
            set {
                base.SetPropertyValue<string>("KMDMName", ref this._KMDMName, value);
            }
        }

        /// <summary>
        /// Book 1 opening balance, taken from the subject's YE0 value.
        /// </summary>
        [Index(0x10), DisplayName("账1年初余额"), ModelDefault("AllowEdit", "False")]
        public decimal NCYE1 {
            get => 
                this._NCYE1;
            set {
                base.SetPropertyValue<decimal>("NCYE1", ref this._NCYE1, value);
            }
        }

        [Index(0x11), DisplayName("账2年初余额"), ModelDefault("AllowEdit", "False")]
        public decimal NCYE2 {
            get => 
                this._NCYE2;
            set {
                base.SetPropertyValue<decimal>("NCYE2", ref this._NCYE2, value);
            }
        }

        [DisplayName("年初余额差异"), Index(0x12)]
        public decimal NCYECY =>
            (this.NCYE1 - this.NCYE2);

        /// <summary>
        /// Book 1 balance at the comparison month, read from the subject's YE member for that
        /// month.
        /// </summary>
        [ModelDefault("AllowEdit", "False"), DisplayName("账1期末余额"), Index(0x2a)]
        public decimal ClosingBalance1 {
            get => 
                this._ClosingBalance1;
            set {
                base.SetPropertyValue<decimal>("ClosingBalance1", ref this._ClosingBalance1, value);
            }
        }

        [ModelDefault("AllowEdit", "False"), DisplayName("账2期末余额"), Index(0x2b)]
        public decimal ClosingBalance2 {
            get => 
                this._ClosingBalance2;
            set {
                base.SetPropertyValue<decimal>("ClosingBalance2", ref this._ClosingBalance2, value);
            }
        }

        [DisplayName("期末余额差异"), Index(0x2e)]
        public decimal ClosingBalanceDiff =>
            (this.ClosingBalance1 - this.ClosingBalance2);
    }
}
