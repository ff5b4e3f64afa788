/*
 * Defines the persistent per-year record of an audit account book, as used for data preparation
 * and checks. It holds the year's settings: the accounting system, the codes for each account
 * class, the profit account and the subject mapping template. It also holds summaries of check
 * results and the collections that show detailed results. When a new record is created outside the
 * IsDbDr mode, it attaches itself to the current account book from GVar.SVar and stamps the
 * creation time. Two collections are built lazily from string criteria over voucher tables,
 * filtered by this record's book Oid and Year. The rest are Aggregated association collections, so
 * XPO deletes those result rows together with the year record.
 */
using System;
using System.Xml.Serialization;
using System.Data.SqlClient;
using DevExpress.Xpo;
using DevExpress.Xpo.DB;
using System.ComponentModel;
using DevExpress.ExpressApp.Editors;
using DevExpress.ExpressApp.Model;
using DevExpress.ExpressApp;
using DevExpress.Data.Filtering;
using DevExpress.Persistent.Base;
using DevExpress.Persistent.Validation;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using SpreadsheetGear;
using pellavel.Module.pub;
using DevExpress.Xpo.Metadata;
using pellavel.Module.BaseSysInfo;
using DevExpress.Xpo.Helpers;
using DisplayNameAttribute = DevExpress.Xpo.DisplayNameAttribute;
using pellavel.Module.Public;

namespace pellavel.Module.pub
{
    /// <summary>
    /// Registers the class under the public audit item menu and its table type; DefaultProperty
    /// makes the year the caption of each record.
    /// </summary>
    [ZPEnumMKAttribute(EnumMK.AudITEMPublicMenu)]
    [ZPEnumTableType(EnumTableType.ZPAUDAccountYear)]
    [ImageNameAttribute("检查3")]
    [DefaultProperty("Year")]
    [System.ComponentModel.DisplayName("数据准备及测试")]
    public class ZPAUDAccountYear : ZPAudLiteBase, ISupportAudAccount, ISupportRefreshLinkListView
    {
        /// <summary>
        /// XPO session constructor, used both for creating and for loading records.
        /// </summary>
        public ZPAUDAccountYear(Session session) : base(session){}
        /// <summary>
        /// Initial values for the ZC, FZ, QY, CB and SY class code properties. XPO overwrites these
        /// with stored values when a saved record is loaded, so they only act as defaults on new
        /// records.
        /// </summary>
        private string _ZC = "1";
        private string _FZ = "2";
        private string _QY = "3";
        private string _CB = "5";
        private string _SY = "6";
        /// <summary>
        /// Runs only for newly created records. When not in IsDbDr mode and a current book Oid is
        /// set, the record is attached to that book and CreateDate is set to now. Otherwise both
        /// stay unset.
        /// </summary>
        public override void AfterConstruction()
        {
            base.AfterConstruction();
            if (!GVar.SVar.IsDbDr && GVar.SVar.CurrentZPAUDAccountBookOid != Guid.Empty)
            {
                // The book is fetched through this record's own Session, so the reference belongs
                // to the same session as the record. Fields are written directly, without
                // SetPropertyValue, which is enough for an object that has not been saved yet.
                this._ZPAUDAccountBook = Session.GetObjectByKey<ZPAUDAccountBook>(GVar.SVar.CurrentZPAUDAccountBookOid);
                this._CreateDate = DateTime.Now;
            }
        }


        ZPAUDAccountBook _ZPAUDAccountBook;
        /// <summary>
        /// NoForeignKey tells XPO not to create a database foreign key constraint for this
        /// reference. The reference is hidden in both list and detail views.
        /// </summary>
        [NoForeignKey]
        [VisibleInListView(false)]
        [VisibleInDetailView(false)]
        [ModelDefault("AllowEdit", "False")]
        [DisplayName("所属账套")]
        public ZPAUDAccountBook ZPAUDAccountBook
        {
            get { return _ZPAUDAccountBook; }
            set { SetPropertyValue<ZPAUDAccountBook>("ZPAUDAccountBook", ref _ZPAUDAccountBook, value); }
        }

        ushort _Year;
        [Index(1)]
        [ModelDefault("AllowEdit", "False")]
        [DisplayName("会计年度")]
        [ModelDefault("DVEd", "ZYear")]
        public ushort Year
        {
            get
            {
                return _Year;
            }
            set
            {
                SetPropertyValue<ushort>("Year", ref _Year, value);
            }
        }

        /// <summary>
        /// The accounting system chosen for this year; it is editable, unlike the Year field.
        /// </summary>
        EnumKJZD _KJZD;
        [Index(2)]
        [ZPPLED(default(EnumPledType))]
        [DisplayName("会计制度")]
        public EnumKJZD KJZD
        {
            get
            {
                return _KJZD;
            }
            set
            {
                SetPropertyValue<EnumKJZD>("KJZD", ref _KJZD, value);
            }
        }
        
        /// <summary>
        /// Editable flag recording whether first-level subjects have been mapped.
        /// </summary>
        bool _KMDZOK;
        [DisplayName("已一级科目对照")]
        [Index(3)]
        public bool KMDZOK
        {
            get
            {
                return _KMDZOK;
            }
            set
            {
                SetPropertyValue("KMDZOK", ref _KMDZOK, value);
            }
        }

        AuditToggle _MXDZ;
        [Index(4)]
        [DisplayName("明细对照")]
        public AuditToggle MXDZ
        {
            get { return _MXDZ; }
            set { SetPropertyValue<AuditToggle>("MXDZ", ref _MXDZ, value); }
        }

        /// <summary>
        /// Stores only the Guid of the subject mapping template, not an object reference. The
        /// display name is kept separately in ZPPUBSubjectTPLMasterName, and nothing in this class
        /// keeps the two in step.
        /// </summary>
        Guid _ZPPUBSubjectTPLMaster;
        /// <summary>
        /// 科目对照模版ID
        /// </summary>
        [ModelDefault("AllowEdit", "False")]
        [Browsable(false)]
        [DisplayName("科目对照模版Oid")]
        public Guid ZPPUBSubjectTPLMaster
        {
            get { return _ZPPUBSubjectTPLMaster; }
            set
            {
                SetPropertyValue<Guid>("ZPPUBSubjectTPLMaster", ref _ZPPUBSubjectTPLMaster, value);
            }
        }

        string _ZPPUBSubjectTPLMasterName;
        /// <summary>
        /// 科目对照模版名称
        /// </summary>
        [ModelDefault("AllowEdit", "False")]
        [Index(4)]
        [Size(160)]
        [VisibleInDetailView(false)]
        [DisplayName("科目对照模版")]
        public string ZPPUBSubjectTPLMasterName
        {
            get { return _ZPPUBSubjectTPLMasterName; }
            set
            {
                SetPropertyValue("ZPPUBSubjectTPLMasterName", ref _ZPPUBSubjectTPLMasterName, value);
            }
        }

        /// <summary>
        /// Editable maximum account code, stored in up to 40 characters.
        /// </summary>
        string _MaxKMDM;
        [Index(10)]
        [Size(40)]
        [DisplayName("最大科目")]
        public string MaxKMDM
        {
            get
            {
                return _MaxKMDM;
            }
            set
            {
                SetPropertyValue<string>("MaxKMDM", ref _MaxKMDM, value);
            }
        }


     

        /// <summary>
        /// Class code properties for asset, liability, equity, cost and profit-and-loss accounts.
        /// Each is required on save, so clearing the default value blocks saving. QY and CB share
        /// Index 8.
        /// </summary>
        [VisibleInListView(false)]
        [RuleRequiredField("", DefaultContexts.Save)]
        [Index(5)]
        [Size(40)]
        [DisplayName("资产类")]
        public string ZC
        {
            get
            {
                return _ZC;
            }
            set
            {
                SetPropertyValue<string>("ZC", ref _ZC, value);
            }
        }
        [Index(6)]
        [RuleRequiredField("", DefaultContexts.Save)]
        [Size(40)]
        [VisibleInListView(false)]
        [DisplayName("负债类")]
        public string FZ
        {
            get
            {
                return _FZ;
            }
            set
            {
                SetPropertyValue<string>("FZ", ref _FZ, value);
            }
        }

        [VisibleInListView(false)]
        [RuleRequiredField("", DefaultContexts.Save)]
        [Index(8)]
        [Size(40)]
        [DisplayName("权益类(净资产)")]
        public string QY
        {
            get
            {
                return _QY;
            }
            set
            {
                SetPropertyValue<string>("QY", ref _QY, value);
            }
        }
        [Index(8)]
        [RuleRequiredField("", DefaultContexts.Save)]
        [Size(40)]
        [VisibleInListView(false)]
        [DisplayName("成本类(支出)")]
        public string CB
        {
            get
            {
                return _CB;
            }
            set
            {
                SetPropertyValue<string>("CB", ref _CB, value);
            }
        }
        [Index(9)]
        [RuleRequiredField("", DefaultContexts.Save)]
        [Size(40)]
        [VisibleInListView(false)]
        [DisplayName("损益类(收入)")]
        public string SY
        {
            get
            {
                return _SY;
            }
            set
            {
                SetPropertyValue<string>("SY", ref _SY, value);
            }
        }


        /// <summary>
        /// Code and name of the current-year profit account, each up to 40 characters and hidden in
        /// the list view.
        /// </summary>
        string _BNLYKMDM;
        [Index(20)]
        [Size(40)]
        [VisibleInListView(false)]
        [DisplayName("本年利润科目代码")]
        public string BNLYKMDM
        {
            get
            {
                return _BNLYKMDM;
            }
            set
            {
                SetPropertyValue<string>("BNLYKMDM", ref _BNLYKMDM, value);
            }
        }
        string _BNLYKMMC;
        [Index(21)]
        [Size(40)]
        [VisibleInListView(false)]
        [DisplayName("本年利润科目名称")]
        public string BNLYKMMC
        {
            get
            {
                return _BNLYKMMC;
            }
            set
            {
                SetPropertyValue<string>("BNLYKMMC", ref _BNLYKMMC, value);
            }
        }
        /// <summary>
        /// Revenue account codes held in a single string of up to 800 characters. It is hidden in
        /// both views, so it can only be set from code.
        /// </summary>
        string _SRKMDM;
        [ModelDefault("RowCount", "0")]
        [Size(800)]
        [Index(22)]
        [VisibleInDetailView(false)]
        [VisibleInListView(false)]
        [DisplayName("收入类科目")]
        public string SRKMDM
        {
            get
            {
                return _SRKMDM;
            }
            set
            {
                SetPropertyValue<string>("SRKMDM", ref _SRKMDM, value);
            }
        }
        /// <summary>
        /// Profit-and-loss account codes to skip during checking, held in one string of up to 400
        /// characters and shown only in the detail view.
        /// </summary>
        string _NOJYKMDM;
        [ModelDefault("RowCount", "0")]
        [Size(400)]
        [Index(23)]
        [VisibleInListView(false)]
        [DisplayName("不校验损益科目")]
        public string NOJYKMDM
        {
            get
            {
                return _NOJYKMDM;
            }
            set
            {
                SetPropertyValue<string>("NOJYKMDM", ref _NOJYKMDM, value);
            }
        }

        /// <summary>
        /// Labelled as the last check time. New records get the current time in AfterConstruction,
        /// and NonCloneable keeps it from being copied when a record is cloned.
        /// </summary>
        DateTime _CreateDate;
        [Index(60)]
        [NonCloneable, ModelDefault("DisplayFormat", "{0:yyyy/MM/dd}"), ModelDefault("EditMask", "yyyy/MM/dd")]
        [ModelDefault("AllowEdit", "False")]
        [DisplayName("上次校验时间")]
        public DateTime CreateDate
        {
            get
            {
                return _CreateDate;
            }
            set
            {
                SetPropertyValue("CreateDate", ref _CreateDate, value);
            }
        }

        /// <summary>
        /// Time of the last subject mapping, read-only and also excluded from cloning.
        /// </summary>
        DateTime _KMDZ_CreateDate;
        [NonCloneable, ModelDefault("DisplayFormat", "{0:yyyy/MM/dd}"), ModelDefault("EditMask", "yyyy/MM/dd")]
        [VisibleInDetailView(true)]
        [ModelDefault("AllowEdit", "False")]
        [DisplayName("上次科目对照时间")]
        public DateTime KMDZ_CreateDate
        {
            get { return _KMDZ_CreateDate; }
            set
            {
                SetPropertyValue("KMDZ_CreateDate", ref _KMDZ_CreateDate, value);
            }
        }

        /*应当一级对照的科目数*/
        int _KMDZ_Count;
        /// <summary>
        /// Read-only count of subjects that still need mapping by hand, hidden in the detail view
        /// and set from code.
        /// </summary>
        [VisibleInDetailView(false)]
        [ModelDefault("AllowEdit", "False")]
        [DisplayName("需手工科目对照数")]
        public int KMDZ_Count
        {
            get
            {
                return _KMDZ_Count;
            }
            set
            {
                SetPropertyValue("KMDZ_Count", ref _KMDZ_Count, value);
            }
        }


        #region 校验检查统计

        /// <summary>
        /// Check summaries are read-only text written from code, one per kind of check, each up to
        /// 40 characters.
        /// </summary>
        string _PZPHJY;
        /// <summary>
        /// 凭证借贷不平衡
        /// </summary>
        [Size(40)]
        [Index(24)]
        [ModelDefault("AllowEdit", "False")]
        [DisplayName("凭证借贷不平衡校验")]
        public string PZPHJY
        {
            get
            {
                return _PZPHJY;
            }
            set
            {
                SetPropertyValue("PZPHJY", ref _PZPHJY, value);
            }
        }

        string _JGPHJY;
        [Size(40)]
        [Index(25)]
        [ModelDefault("AllowEdit", "False")]
        [DisplayName("试算平衡校验")]
        public string JGPHJY
        {
            get
            {
                return _JGPHJY;
            }
            set
            {
                SetPropertyValue("JGPHJY", ref _JGPHJY, value);
            }
        }

        string _JGNDJJY;
        [Size(40)]
        [Index(26)]
        [ModelDefault("AllowEdit", "False")]
        [DisplayName("年度间科目结转总校验")]
        public string JGNDJJY
        {
            get
            {
                return _JGNDJJY;
            }
            set
            {
                SetPropertyValue("JGNDJJY", ref _JGNDJJY, value);
            }
        }

        /// <summary>
        /// Numeric result of the year-to-year subject difference check, hidden in both views.
        /// </summary>
        int _JGNDJKMCY;
        [VisibleInListView(false)]
        [VisibleInDetailView(false)]
        [ModelDefault("AllowEdit", "False")]
        [Index(27)]
        [DisplayName("年度间科目差异校验")]
        public int JGNDJKMCY
        {
            get
            {
                return _JGNDJKMCY;
            }
            set
            {
                SetPropertyValue("JGNDJKMCY", ref _JGNDJKMCY, value);
            }
        }

        /// <summary>
        /// Profit-and-loss check summary, which allows up to 60 characters, more than the other
        /// summaries.
        /// </summary>
        string _SYJYYE;
        [Size(60)]
        [DisplayName("损益校验")]
        [ModelDefault("AllowEdit", "False")]
        [Index(28)]
        public string SYJYYE
        {
            get
            {
                return _SYJYYE;
            }
            set
            {
                SetPropertyValue("SYJYYE", ref _SYJYYE, value);
            }
        }

        #endregion

        /// <summary>
        /// Vouchers of this book and year whose JHPH flag is False, shown as unbalanced vouchers.
        /// The collection is built on first access and cached in the field. Changing Year or the
        /// book afterwards does not rebuild it.
        /// </summary>
        XPCollection<ZPAUDVoucherMaster> _ZPAUDVoucherMastersNPH;
        [Aggregated, DisplayName("凭证借贷不平衡"), NonCloneable]
        [Index(100), ModelDefault("AllowEdit", "False")]
        public XPCollection<ZPAUDVoucherMaster> ZPAUDVoucherMastersNPHs
        {
            get
            {
                if (_ZPAUDVoucherMastersNPH == null)
                {
                    // A new, unsaved record uses the criteria 1=0, which matches no row, so
                    // nothing is queried before the record has a book and year stored.
                    string _opStr = "1=0";
                    if (!Session.IsNewObject(this))
                    {
                        // The book Oid is inserted as a quoted string and the year as a number;
                        // for example, Year 2020 ends the criteria with "Year=2020".
                        _opStr = "ZPAUDAccountBook.Oid='" + this.ZPAUDAccountBook.Oid.ToString() + "'  && JHPH=False  && Year=" + this.Year.ToString();
                    }
                    _ZPAUDVoucherMastersNPH = new XPCollection<ZPAUDVoucherMaster>(Session, CriteriaOperator.Parse(_opStr), new SortProperty[0]);
                }
                return _ZPAUDVoucherMastersNPH;
            }
        }
        /// <summary>
        /// Voucher lines of this book and year posted to non-leaf accounts, built lazily and cached
        /// the same way as the unbalanced voucher collection.
        /// </summary>
        XPCollection<ZPAUDVoucherItem> _ZPAUDVoucherItemsNPH;
        [Aggregated, DisplayName("凭证非底层科目检测"), NonCloneable]
        [Index(101), ModelDefault("AllowEdit", "False")]
        public XPCollection<ZPAUDVoucherItem> ZPAUDVoucherItemsNPHs
        {
            get
            {
        
                if (_ZPAUDVoucherItemsNPH == null)
                {
                    string _opStr = "1=0";
                    if (!Session.IsNewObject(this))
                    {
                        // Selects voucher lines posted to non-leaf accounts (DCBZ=False) with
                        // ZPPUBSYSFlag below 31.
                        _opStr = "ZPAUDAccountBook.Oid='" + this.ZPAUDAccountBook.Oid.ToString() + "'  && KMDM.DCBZ=False  && ZPPUBSYSFlag<31 && Year=" + this.Year.ToString();
                    }
                    _ZPAUDVoucherItemsNPH = new XPCollection<ZPAUDVoucherItem>(Session, CriteriaOperator.Parse(_opStr), new SortProperty[0]);
                }
                return _ZPAUDVoucherItemsNPH;
            }
        }
        #region 校验结果明细
        /// <summary>
        /// Result rows of the trial balance check. GetCollection returns the XPO association
        /// collection, and each result class must declare the same association name on its
        /// reference back to this record.
        /// </summary>
        [Association("ZPAUDAccountYear-ZPAUDAccountPHJY"), Aggregated, DisplayName("试算平衡校验结果")]
        [Index(102), ModelDefault("AllowEdit", "False")]
        public XPCollection<ZPAUDAccountPHJY> ZPAUDAccountPHJYs
        {
            get
            {
                return GetCollection<ZPAUDAccountPHJY>("ZPAUDAccountPHJYs");
            }
        }
        /// <summary>
        /// Results of the year-to-year carry-forward check, owned by this record through the
        /// association.
        /// </summary>
        [Association("ZPAUDAccountYear-ZPAUDAccountNDJJY"), Aggregated, DisplayName("年度间科目结转总校验")]
        [Index(104), ModelDefault("AllowEdit", "False")]
        public XPCollection<ZPAUDAccountNDJJY> ZPAUDAccountNDJJYs
        {
            get
            {
                return GetCollection<ZPAUDAccountNDJJY>("ZPAUDAccountNDJJYs");
            }
        }

        /// <summary>
        /// Rows listing subject differences between years; their count is separate from the
        /// JGNDJKMCY number.
        /// </summary>
        [Association("ZPAUDAccountYear-ZPAUDAccountNDJKMCY"), Aggregated, DisplayName("年度间科目差异")]
        [Index(108), ModelDefault("AllowEdit", "False")]
        public XPCollection<ZPAUDAccountNDJKMCY> ZPAUDAccountNDJKMCYs
        {
            get
            {
                return GetCollection<ZPAUDAccountNDJKMCY>("ZPAUDAccountNDJKMCYs");
            }
        }

        /// <summary>
        /// Results of the general ledger auxiliary accounting check.
        /// </summary>
        [Association("ZPAUDAccountYear-ZPAUDAccountZZHSCY"), Aggregated, DisplayName("总账辅助核算校验")]
        [Index(109), ModelDefault("AllowEdit", "False")]
        public XPCollection<ZPAUDAccountZZHSCY> ZPAUDAccountZZHSCYs
        {
            get
            {
                return GetCollection<ZPAUDAccountZZHSCY>("ZPAUDAccountZZHSCYs");
            }
        }
        
        /// <summary>
        /// Profit transfer voucher entries whose nature is confirmed by hand. Unlike the other
        /// result collections, it has no AllowEdit False setting, so it can be edited in the UI.
        /// </summary>
        [Association("ZPAUDAccountYear-ZPAUDAccountSYJYPZ"), Aggregated, DisplayName("利润结转凭证分录性质(手工确认)*")]
        [Index(110)]
        public XPCollection<ZPAUDAccountSYJYPZ> ZPAUDAccountSYJYPZs
        {
            get
            {
                return GetCollection<ZPAUDAccountSYJYPZ>("ZPAUDAccountSYJYPZs");
            }
        }
        /// <summary>
        /// Differences in profit-and-loss account data before and after checking. It is also left
        /// editable and, like every association collection here, is removed together with the year
        /// record.
        /// </summary>
        [Association("ZPAUDAccountYear-ZPAUDAccountSYJYCY"), Aggregated, DisplayName("损益类科目校验前后_数据差异")]
        [Index(111)]
        public XPCollection<ZPAUDAccountSYJYCY> ZPAUDAccountSYJYCYs
        {
            get
            {
                return GetCollection<ZPAUDAccountSYJYCY>("ZPAUDAccountSYJYCYs");
            }
        }
        #endregion
    }
}
