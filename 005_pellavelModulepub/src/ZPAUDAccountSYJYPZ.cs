/*
 * Defines a persisted XPO row for one voucher line of a profit carry-over voucher. It holds the
 * line's date, voucher number, summary, account, debit and credit amounts, and counterpart
 * accounts. Two AuditBalanceKind fields sit side by side: AudBYLRFLXZ holds the nature a user
 * confirms, and the hidden AudBYLRFLXZSave keeps the suggested value. The conditional appearance
 * compares the two and paints the confirmed cell red whenever they differ, so a manual override
 * stays visible. Among the visible columns, only SeqId, SYKMLX and the confirmed nature are left
 * editable.
 */
using System;
using DevExpress.ExpressApp.ConditionalAppearance;
using DevExpress.Xpo;
using DevExpress.ExpressApp.Model;
using DevExpress.Persistent.Base;
using System.Reflection;
using DevExpress.Data.Filtering;
using pellavel.Module.pur;


namespace pellavel.Module.pub
{
    [ZPEnumTableType(EnumTableType.AudAccountData), ZPEnumMK(EnumMK.MJiance), System.ComponentModel.DisplayName("利润结转凭证分录性质(手工确认)"), Appearance("ZPAUDAccountSYJYPZ_BackColor", TargetItems = "AudBYLRFLXZ", BackColor = "Red", FontColor = "Black", Priority = 1, Criteria = "AudBYLRFLXZ!=AudBYLRFLXZSave")]
    public class ZPAUDAccountSYJYPZ : ZPAudLiteBase, ISupportAudAccount, ISupportNoShowDetailView, ISupportZPAUDVoucherItemLC


    {
        public ZPAUDAccountSYJYPZ(Session session) : base(session){}

        public override void AfterConstruction() 
        {
            base.AfterConstruction();
            // Place here your initialization code.
        }


        /// <summary>
        /// Hidden from both the list view and the detail view, so this value is stored but never
        /// shown.
        /// </summary>
        private string _OldPZH;
        [DisplayName("原财务软件凭证号"), Index(0), Size(60), VisibleInListView(false), VisibleInDetailView(false)]
        public string OldPZH
        {
            get { return _OldPZH; }
            set { SetPropertyValue<string>("OldPZH", ref _OldPZH, value); }
        }

        private uint _SeqId;
        [DisplayName("序号"), Index(1)]
        public uint SeqId
        {
            get { return _SeqId; }
            set { SetPropertyValue<uint>("SeqId", ref _SeqId, value); }
        }

        /// <summary>
        /// Year, Month and Day are kept as separate unsigned fields, not as one date, and nothing
        /// here checks that together they form a valid day.
        /// </summary>
        private ushort _Year;
        [DisplayName("年"), Index(6), ModelDefault("AllowEdit", "False"), ModelDefault("DVEd", "ZYear")]
        public ushort Year
        {
            get { return _Year; }
            set { SetPropertyValue<ushort>("Year", ref _Year, value); }
        }

        private ushort _Month;
        [DisplayName("月"), Index(7), ModelDefault("AllowEdit", "False"), ModelDefault("DVEd", "ZMonth")]
        public ushort Month
        {
            get { return _Month; }
            set { SetPropertyValue<ushort>("Month", ref _Month, value); }
        }

        private ushort _Day;
        [DisplayName("日"), Index(8), ModelDefault("AllowEdit", "False")]
        public ushort Day
        {
            get { return _Day; }
            set { SetPropertyValue<ushort>("Day", ref _Day, value); }
        }

        /// <summary>
        /// Size(40) limits the stored voucher number, while the hidden OldPZH allows up to 60
        /// characters.
        /// </summary>
        private string _PZH;
        [DisplayName("凭证号"), Index(9), Size(40), ModelDefault("AllowEdit", "False")]
        public string PZH
        {
            get { return _PZH; }
            set { SetPropertyValue<string>("PZH", ref _PZH, value); }
        }

        private string _PZZY;
        [DisplayName("摘要"), Index(11), Size(160), VisibleInListView(true), ModelDefault("AllowEdit", "False")]
        public string PZZY
        {
            get { return _PZZY; }
            set { SetPropertyValue<string>("PZZY", ref _PZZY, value); }
        }

        private string _KMDMCode;
        [DisplayName("科目代码"), Index(12), Size(60), ModelDefault("AllowEdit", "False")]
        public string KMDMCode
        {
            get { return _KMDMCode; }
            set { SetPropertyValue<string>("KMDMCode", ref _KMDMCode, value); }
        }

        private string _KMMC;
        [DisplayName("科目名称"), Index(13), Size(160), ModelDefault("AllowEdit", "False")]
        public string KMMC
        {
            get { return _KMMC; }
            set { SetPropertyValue<string>("KMMC", ref _KMMC, value); }
        }

        /// <summary>
        /// Left editable, unlike the surrounding account columns, so the category can be adjusted
        /// per line.
        /// </summary>
        private ProfitAccountKind _SYKMLX;
        [DisplayName("类别"), Index(14)]
        public ProfitAccountKind SYKMLX
        {
            get { return _SYKMLX; }
            set { SetPropertyValue<ProfitAccountKind>("SYKMLX", ref _SYKMLX, value); }
        }

        /// <summary>
        /// Declared before the debit column but given Index 16, so it is displayed after JEJF
        /// (Index 15). Index values, not declaration order, set the column order.
        /// </summary>
        private decimal _JEDF;
        [DisplayName("贷方金额"), Index(16), ModelDefault("AllowEdit", "False")]
        public decimal JEDF
        {
            get { return _JEDF; }
            set { SetPropertyValue("JEDF", ref _JEDF, value); }
        }

        private decimal _JEJF;
        [DisplayName("借方金额"), Index(15), ModelDefault("AllowEdit", "False")]
        public decimal JEJF
        {
            get { return _JEJF; }
            set { SetPropertyValue("JEJF", ref _JEJF, value); }
        }

        /// <summary>
        /// The appearance rule compares this value with AudBYLRFLXZSave. Setting it back to the
        /// suggested value clears the red highlight.
        /// </summary>
        private AuditBalanceKind _AudBYLRFLXZ;
        [DisplayName("分录性质*"), Index(27), ZPPLED(EnumPledType.AudBYLRFLXZ)]
        public AuditBalanceKind AudBYLRFLXZ
        {
            get { return _AudBYLRFLXZ; }
            set { SetPropertyValue<AuditBalanceKind>("AudBYLRFLXZ", ref _AudBYLRFLXZ, value); }
        }

        /// <summary>
        /// Hidden in both views, so it can only change from code. It is the baseline that the
        /// highlight rule measures user edits against.
        /// </summary>
        private AuditBalanceKind _AudBYLRFLXZSave;
        [DisplayName("分录性质推荐"), Index(28), VisibleInListView(false), VisibleInDetailView(false)]
        public AuditBalanceKind AudBYLRFLXZSave
        {
            get { return _AudBYLRFLXZSave; }
            set { SetPropertyValue<AuditBalanceKind>("AudBYLRFLXZSave", ref _AudBYLRFLXZSave, value); }
        }

        /// <summary>
        /// Size(600) allows a far longer value than the row's own account code, which is limited to
        /// 60.
        /// </summary>
        private string _DFKM;
        [DisplayName("对方科目代码"), Index(50), Size(600), VisibleInListView(true), ModelDefault("AllowEdit", "False")]
        public string DFKM
        {
            get { return _DFKM; }
            set { SetPropertyValue<string>("DFKM", ref _DFKM, value); }
        }

        private string _DFKMMC;
        /// <summary>
        /// The RowCount model default applies to the editor used for this long text, which is
        /// read-only like the code column above it.
        /// </summary>
        [DisplayName("对方科目名称"), Index(51), Size(600), ModelDefault("RowCount", "0"), ModelDefault("AllowEdit", "False")]
        public string DFKMMC
        {
            get { return _DFKMMC; }
            set { SetPropertyValue<string>("DFKMMC", ref _DFKMMC, value); }
        }

        /// <summary>
        /// The association name must match the name used on the ZPAUDAccountYear side for XPO to
        /// link the two ends.
        /// </summary>
        private ZPAUDAccountYear _ZPAUDAccountYear;
        [DisplayName("所属校验年度"), Association("ZPAUDAccountYear-ZPAUDAccountSYJYPZ"), ModelDefault("AllowEdit", "False"), VisibleInListView(false), VisibleInDetailView(false)]
        public ZPAUDAccountYear ZPAUDAccountYear
        {
            get{return _ZPAUDAccountYear;}
            set{SetPropertyValue<ZPAUDAccountYear>("ZPAUDAccountYear", ref _ZPAUDAccountYear, value);}
        }



    }
}
