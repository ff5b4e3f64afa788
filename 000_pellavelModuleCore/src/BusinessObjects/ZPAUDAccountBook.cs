/*
 * Describes an account book: the audited unit, its period and audit-window settings,
 * voucher-number settings, flags and up to eight auxiliary check dimensions, all as XPO
 * properties. AfterConstruction gives a new book default dates and, when a current project is set,
 * that project's id in ZPPUBDBCWCXOid. DictionaryAudModel_Pro later reads the Check1 to Check8
 * flags by property name and turns the set ones into EnumAudCheckModel keys. The check codes,
 * balances and voucher lines in this document point to a book.
 */
using System;
using System.ComponentModel;
using DevExpress.Xpo;
using System.Collections.Generic;

namespace pellavel.Module.Public
{
    /// <summary>
    /// An account book (账套) of an audited unit: its periods, template group and auxiliary check
    /// dimensions. Its data is kept in the data store of the project it belongs to (ZPPUBDBCWCXOid).
    /// </summary>
    [System.ComponentModel.DisplayName("账套")]
    [DefaultProperty("Name")]
    [ZPEnumTableType(EnumTableType.AudZTDB)]
    public class ZPAUDAccountBook : ZPLiteBase
    {
        /// <summary>
        /// Backing fields. Every setter goes through SetPropertyValue, which stores the value,
        /// marks the object changed and raises the change notification, so code outside the class
        /// must write the properties and not these fields.
        /// </summary>
        private string _Name;
        private string _GroupName;
        private string _ZTBS;
        private string _TaxHY;
        /// <summary>
        /// The project id is kept as text, not as a Guid. AfterConstruction fills it with
        /// Guid.ToString, so it holds the hyphenated 36-character form.
        /// </summary>
        private string _ZPPUBDBCWCXOid;
        /// <summary>
        /// The template group, the owning unit and the authorising unit are each stored as a bare
        /// Guid beside a separate name string. Nothing here keeps a Guid and its name in step, so
        /// code that sets one must also set the other.
        /// </summary>
        private Guid _ZPPUBMBGroup;
        private string _ZPPUBMBGroupName;
        private Guid _EntityCompany;
        private string _EntityCompanyName;
        private Guid _CreateCompany;
        private string _CreateCompanyName;
        private ushort _CreateYear;
        private ushort _CreateMonth;
        private ushort _CurYear;
        private ushort _CurMonth;
        private ushort _AuditBeginYear;
        private ushort _AuditBeginMonth;
        private ushort _AuditBeginDay;
        private ushort _AuditEndYear;
        private ushort _AuditEndMonth;
        private ushort _AuditEndDay;
        private string _OldFinanceRJMC;
        private string _PJH;
        private string _PJH1;
        private string _PJH2;
        private string _PJH3;
        private string _PJH4;
        private bool _PostBZCX;
        private bool _KMDCHZBZ;
        private bool _KMEJYJBZ;
        private bool _BHWB;
        /// <summary>
        /// DictionaryAudModel_Pro reads these flags by the names "Check1" to "Check8". Renaming a
        /// Check property therefore breaks it at run time, not at compile time.
        /// </summary>
        private bool _Check1;
        private bool _Check2;
        private bool _Check3;
        private bool _Check4;
        private bool _Check5;
        private bool _Check6;
        private bool _Check7;
        private bool _Check8;
        public ZPAUDAccountBook(Session session) : base(session) { }

        /// <summary>
        /// Size(300) makes the column wider than XPO's default string length, so long book names
        /// fit.
        /// </summary>
        [System.ComponentModel.DisplayName("账套名称")]
        [Size(300)]
        public string Name { get { return _Name; } set { SetPropertyValue<string>("Name", ref _Name, value); } }
        [System.ComponentModel.DisplayName("账套简称")]
        public string GroupName { get { return _GroupName; } set { SetPropertyValue<string>("GroupName", ref _GroupName, value); } }
        [System.ComponentModel.DisplayName("账套标识")]
        public string ZTBS { get { return _ZTBS; } set { SetPropertyValue<string>("ZTBS", ref _ZTBS, value); } }
        [System.ComponentModel.DisplayName("行业")]
        public string TaxHY { get { return _TaxHY; } set { SetPropertyValue<string>("TaxHY", ref _TaxHY, value); } }
        [System.ComponentModel.DisplayName("审计项目")]
        public string ZPPUBDBCWCXOid { get { return _ZPPUBDBCWCXOid; } set { SetPropertyValue<string>("ZPPUBDBCWCXOid", ref _ZPPUBDBCWCXOid, value); } }
        [System.ComponentModel.DisplayName("工作模版组合")]
        public Guid ZPPUBMBGroup { get { return _ZPPUBMBGroup; } set { SetPropertyValue<Guid>("ZPPUBMBGroup", ref _ZPPUBMBGroup, value); } }
        [System.ComponentModel.DisplayName("工作模版组合名称")]
        public string ZPPUBMBGroupName { get { return _ZPPUBMBGroupName; } set { SetPropertyValue<string>("ZPPUBMBGroupName", ref _ZPPUBMBGroupName, value); } }
        [System.ComponentModel.DisplayName("所属被审计单位")]
        public Guid EntityCompany { get { return _EntityCompany; } set { SetPropertyValue<Guid>("EntityCompany", ref _EntityCompany, value); } }
        [System.ComponentModel.DisplayName("被审计单位名称")]
        public string EntityCompanyName { get { return _EntityCompanyName; } set { SetPropertyValue<string>("EntityCompanyName", ref _EntityCompanyName, value); } }
        [System.ComponentModel.DisplayName("授权单位")]
        public Guid CreateCompany { get { return _CreateCompany; } set { SetPropertyValue<Guid>("CreateCompany", ref _CreateCompany, value); } }
        [System.ComponentModel.DisplayName("授权单位名称")]
        public string CreateCompanyName { get { return _CreateCompanyName; } set { SetPropertyValue<string>("CreateCompanyName", ref _CreateCompanyName, value); } }
        [System.ComponentModel.DisplayName("建账年度")]
        public ushort CreateYear { get { return _CreateYear; } set { SetPropertyValue<ushort>("CreateYear", ref _CreateYear, value); } }
        [System.ComponentModel.DisplayName("建账月份")]
        public ushort CreateMonth { get { return _CreateMonth; } set { SetPropertyValue<ushort>("CreateMonth", ref _CreateMonth, value); } }
        [System.ComponentModel.DisplayName("当前年度")]
        public ushort CurYear { get { return _CurYear; } set { SetPropertyValue<ushort>("CurYear", ref _CurYear, value); } }
        [System.ComponentModel.DisplayName("当前月份")]
        public ushort CurMonth { get { return _CurMonth; } set { SetPropertyValue<ushort>("CurMonth", ref _CurMonth, value); } }
        /// <summary>
        /// The audit window is stored as six separate ushorts, not as two dates. Nothing here
        /// checks that the begin comes before the end or that the day exists in its month.
        /// </summary>
        [System.ComponentModel.DisplayName("查账起始年度")]
        public ushort AuditBeginYear { get { return _AuditBeginYear; } set { SetPropertyValue<ushort>("AuditBeginYear", ref _AuditBeginYear, value); } }
        [System.ComponentModel.DisplayName("查账起始月份")]
        public ushort AuditBeginMonth { get { return _AuditBeginMonth; } set { SetPropertyValue<ushort>("AuditBeginMonth", ref _AuditBeginMonth, value); } }
        [System.ComponentModel.DisplayName("查账起始日")]
        public ushort AuditBeginDay { get { return _AuditBeginDay; } set { SetPropertyValue<ushort>("AuditBeginDay", ref _AuditBeginDay, value); } }
        [System.ComponentModel.DisplayName("查账截止年度")]
        public ushort AuditEndYear { get { return _AuditEndYear; } set { SetPropertyValue<ushort>("AuditEndYear", ref _AuditEndYear, value); } }
        [System.ComponentModel.DisplayName("查账截止月份")]
        public ushort AuditEndMonth { get { return _AuditEndMonth; } set { SetPropertyValue<ushort>("AuditEndMonth", ref _AuditEndMonth, value); } }
        [System.ComponentModel.DisplayName("查账截止日")]
        public ushort AuditEndDay { get { return _AuditEndDay; } set { SetPropertyValue<ushort>("AuditEndDay", ref _AuditEndDay, value); } }
        [System.ComponentModel.DisplayName("原始凭证")]
        public string OldFinanceRJMC { get { return _OldFinanceRJMC; } set { SetPropertyValue<string>("OldFinanceRJMC", ref _OldFinanceRJMC, value); } }
        [System.ComponentModel.DisplayName("凭证号")]
        public string PJH { get { return _PJH; } set { SetPropertyValue<string>("PJH", ref _PJH, value); } }
        [System.ComponentModel.DisplayName("凭证号1")]
        public string PJH1 { get { return _PJH1; } set { SetPropertyValue<string>("PJH1", ref _PJH1, value); } }
        [System.ComponentModel.DisplayName("凭证号2")]
        public string PJH2 { get { return _PJH2; } set { SetPropertyValue<string>("PJH2", ref _PJH2, value); } }
        [System.ComponentModel.DisplayName("凭证号3")]
        public string PJH3 { get { return _PJH3; } set { SetPropertyValue<string>("PJH3", ref _PJH3, value); } }
        [System.ComponentModel.DisplayName("凭证号4")]
        public string PJH4 { get { return _PJH4; } set { SetPropertyValue<string>("PJH4", ref _PJH4, value); } }
        [System.ComponentModel.DisplayName("只查已记账凭证")]
        public bool PostBZCX { get { return _PostBZCX; } set { SetPropertyValue<bool>("PostBZCX", ref _PostBZCX, value); } }
        [System.ComponentModel.DisplayName("科目多层汇总")]
        public bool KMDCHZBZ { get { return _KMDCHZBZ; } set { SetPropertyValue<bool>("KMDCHZBZ", ref _KMDCHZBZ, value); } }
        [System.ComponentModel.DisplayName("科目二级以上记账")]
        public bool KMEJYJBZ { get { return _KMEJYJBZ; } set { SetPropertyValue<bool>("KMEJYJBZ", ref _KMEJYJBZ, value); } }
        [System.ComponentModel.DisplayName("含外币")]
        public bool BHWB { get { return _BHWB; } set { SetPropertyValue<bool>("BHWB", ref _BHWB, value); } }
        /// <summary>
        /// Check1 to Check8 mark which auxiliary dimensions the book uses. In
        /// DictionaryAudModel_Pro, flag i becomes the EnumAudCheckModel value i.
        /// </summary>
        [System.ComponentModel.DisplayName("核算项目1")]
        public bool Check1 { get { return _Check1; } set { SetPropertyValue<bool>("Check1", ref _Check1, value); } }
        [System.ComponentModel.DisplayName("核算项目2")]
        public bool Check2 { get { return _Check2; } set { SetPropertyValue<bool>("Check2", ref _Check2, value); } }
        [System.ComponentModel.DisplayName("核算项目3")]
        public bool Check3 { get { return _Check3; } set { SetPropertyValue<bool>("Check3", ref _Check3, value); } }
        [System.ComponentModel.DisplayName("核算项目4")]
        public bool Check4 { get { return _Check4; } set { SetPropertyValue<bool>("Check4", ref _Check4, value); } }
        [System.ComponentModel.DisplayName("核算项目5")]
        public bool Check5 { get { return _Check5; } set { SetPropertyValue<bool>("Check5", ref _Check5, value); } }
        [System.ComponentModel.DisplayName("核算项目6")]
        public bool Check6 { get { return _Check6; } set { SetPropertyValue<bool>("Check6", ref _Check6, value); } }
        [System.ComponentModel.DisplayName("核算项目7")]
        public bool Check7 { get { return _Check7; } set { SetPropertyValue<bool>("Check7", ref _Check7, value); } }
        [System.ComponentModel.DisplayName("核算项目8")]
        public bool Check8 { get { return _Check8; } set { SetPropertyValue<bool>("Check8", ref _Check8, value); } }

        /// <summary>A new book belongs to the current project and audits the current year.</summary>
        public override void AfterConstruction()
        {
            base.AfterConstruction();
            // The clock is read on each creation. For example, a book created in March of year Y
            // gets CreateYear, CurYear, AuditBeginYear and AuditEndYear Y, CreateMonth 1, CurMonth
            // 3, and an audit window from 1 January to 31 December of Y.
            ushort year = (ushort)DateTime.Now.Year;
            CreateYear = year;
            CreateMonth = 1;
            CurYear = year;
            CurMonth = (ushort)DateTime.Now.Month;
            AuditBeginYear = year;
            AuditBeginMonth = 1;
            AuditBeginDay = 1;
            AuditEndYear = year;
            AuditEndMonth = 12;
            AuditEndDay = 31;
            // When GVar.SVar.CurrentZPPUBDBCWCXOid equals Guid.Empty, the project id is left
            // unset, so the book is tied to no project until code sets ZPPUBDBCWCXOid.
            if (GVar.SVar.CurrentZPPUBDBCWCXOid != Guid.Empty)
            {
                ZPPUBDBCWCXOid = GVar.SVar.CurrentZPPUBDBCWCXOid.ToString();
            }
        }

        /// <summary>The auxiliary check dimensions the book uses, each with its name.</summary>
        public Dictionary<EnumAudCheckModel, string> DictionaryAudModel_Pro()
        {
            // Each call builds a new dictionary, so a caller may change it freely. With no Check
            // flag set, it comes back empty.
            Dictionary<EnumAudCheckModel, string> models = new Dictionary<EnumAudCheckModel, string>();
            // The bounds 1 to 8 match the properties Check1 to Check8; a ninth flag would need
            // this bound raised as well.
            for (int i = 1; i <= 8; i++)
            {
                // Looks the property up by its string name through XPO and unboxes the result; the
                // cast holds because every Check property is bool.
                if ((bool)GetMemberValue("Check" + i))
                {
                    // The loop index is cast straight to the enum, so the keys rely on
                    // EnumAudCheckModel values 1 to 8 lining up with Check1 to Check8. For
                    // example, if Check2 and Check5 are true, the keys are 2 and 5, added in that
                    // order.
                    EnumAudCheckModel model = (EnumAudCheckModel)i;
                    // The value is the enum's own ToString text. Add cannot meet a duplicate key
                    // because each i is visited once.
                    models.Add(model, model.ToString());
                }
            }
            return models;
        }

        /// <summary>
        /// Returns Name, so a book with no name gives null.
        /// </summary>
        public override string ToString() { return Name; }
    }
}
