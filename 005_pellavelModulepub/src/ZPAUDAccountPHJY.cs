/*
 * Defines a persisted XPO row for one trial-balance check of a given year and month. It stores the
 * totals of asset, cost, liability, equity and income accounts, then compares the asset-plus-cost
 * side with the liability-plus-equity-plus-income side. ZCCB and FZQYSY sum the two sides and CE
 * subtracts one from the other; none of these three is stored. CY is a separate stored flag that
 * the conditional appearance paints red when true. Saving requires the owning ZPAUDAccountYear to
 * be set.
 */
using System;
using DevExpress.ExpressApp.ConditionalAppearance;
using DevExpress.Xpo;
using DevExpress.ExpressApp.Model;
using DevExpress.Persistent.Base;
using System.Reflection;
using DevExpress.Data.Filtering;
using DevExpress.Persistent.Validation;


namespace pellavel.Module.pub
{
    [System.ComponentModel.DisplayName("试算平衡校验"), ZPEnumTableType(EnumTableType.AudAccountData), ZPEnumMK(EnumMK.MJiance), Appearance("ZPAUDAccountPHJY_BackColor", TargetItems = "CY", BackColor = "Red", FontColor = "Black", Priority = 1, Criteria = "CY=true")]
    public class ZPAUDAccountPHJY : ZPAudLiteBase, ISupportAudAccount, ISupportNoShowDetailView
    {


        public ZPAUDAccountPHJY(Session session) : base(session){}

        public override void AfterConstruction() 
        {
            base.AfterConstruction();
            // Place here your initialization code.
        }


        private bool _CY;
        [DisplayName("差异"), Index(0), ModelDefault("AllowEdit", "False")]
        public bool CY
        {
            get { return _CY; }
            set { SetPropertyValue<bool>("CY", ref _CY, value); }
        }

        private ushort _Year;
        /// <summary>
        /// The DVEd model default selects the ZYear editor for this value, while AllowEdit keeps
        /// the column read-only.
        /// </summary>
        [DisplayName("年"), Index(1), ModelDefault("AllowEdit", "False"), ModelDefault("DVEd", "ZYear")]
        public ushort Year
        {
            get { return _Year; }
            set { SetPropertyValue<ushort>("Year", ref _Year, value); }
        }

        private ushort _Month;
        [DisplayName("月"), Index(2), ModelDefault("AllowEdit", "False"), ModelDefault("DVEd", "ZMonth")]
        public ushort Month
        {
            get { return _Month; }
            set { SetPropertyValue<ushort>("Month", ref _Month, value); }
        }

        /// <summary>
        /// Recomputed on each read from the two sums below, so it appears before the inputs it
        /// depends on. For example, ZC 500, CB 50, FZ 300, QY 200 and SY 40 give 550 - 540 = 10.
        /// </summary>
        [DisplayName("差额(资产合计-负债权益合计)*"), Index(3)]
        public decimal CE
        {
            get { return ZCCB - FZQYSY; }
        }

        private decimal _ZC;
        [DisplayName("资产"), Index(5)]
        public decimal ZC
        {
            get { return _ZC; }
            set { SetPropertyValue("ZC", ref _ZC, value); }
        }

        private decimal _CB;
        [DisplayName("成本(支出)"), Index(6)]
        public decimal CB
        {
            get { return _CB; }
            set { SetPropertyValue("CB", ref _CB, value); }
        }

        /// <summary>
        /// Has no setter, so it is never stored and always reflects the current ZC and CB.
        /// </summary>
        [DisplayName("资产+成本(支出)"), Index(7)]
        public decimal ZCCB
        {
            get { return ZC + CB; }
        }

        private decimal _FZ;
        [DisplayName("负债类"), Index(10)]
        public decimal FZ
        {
            get { return _FZ; }
            set { SetPropertyValue("FZ", ref _FZ, value); }
        }

        private decimal _QY;
        [DisplayName("权益类(净资产)"), Index(11)]
        public decimal QY
        {
            get { return _QY; }
            set { SetPropertyValue("QY", ref _QY, value); }
        }

        private decimal _SY;
        [DisplayName("损益类(收入)"), Index(12)]
        public decimal SY
        {
            get { return _SY; }
            set { SetPropertyValue("SY", ref _SY, value); }
        }

        /// <summary>
        /// Unlike the other columns it has no Index, so its position is left to the default
        /// ordering.
        /// </summary>
        [DisplayName("负债+权益(净资产)+损益(收入)")]
        public decimal FZQYSY
        {
            get { return FZ + QY + SY; }
        }

        private ZPAUDAccountYear _ZPAUDAccountYear;
        /// <summary>
        /// RuleRequiredField in the Save context makes validation reject saving a row whose
        /// ZPAUDAccountYear is null.
        /// </summary>
        [DisplayName("所属校验年度"), Association("ZPAUDAccountYear-ZPAUDAccountPHJY"), ModelDefault("AllowEdit", "False"), VisibleInListView(false), VisibleInDetailView(false), RuleRequiredField("", DefaultContexts.Save)]
        public ZPAUDAccountYear ZPAUDAccountYear
        {
            get{return _ZPAUDAccountYear;}
            set{SetPropertyValue<ZPAUDAccountYear>("ZPAUDAccountYear", ref _ZPAUDAccountYear, value);}
        }
    }
}
