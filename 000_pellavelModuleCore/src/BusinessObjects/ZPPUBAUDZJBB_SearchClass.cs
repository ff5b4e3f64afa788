/*
 * Holds one report set of an account book and returns its stored AuditReport lines split by
 * statement type. Each statement property builds a query collection through Result the first time
 * it is read and caches it in a field of its own, so each collection is read from the database
 * once. DoSearch reloads only the caches that already exist. AfterConstruction fills the book name
 * and time of a new set, and BBName joins the book name with the period for display and ToString.
 */
using System;
using System.ComponentModel;
using DevExpress.Xpo;
using DevExpress.Data.Filtering;
using DevExpress.Xpo.DB;

namespace pellavel.Module
{
    /// <summary>
    /// A report set (会计报表) of an account book for one period end and period mode: its report
    /// lines, split by statement, and the settings of its performance evaluation.
    /// </summary>
    [System.ComponentModel.DisplayName("会计报表")]
    [DefaultProperty("BBName")]
    public class ZPPUBAUDZJBB_SearchClass : ZPAudCwcxLiteBase
    {
        private string _ZPAUDAccountBookName;
        private ushort _End_Year;
        private ushort _End_Month;
        private AuditCutoffMode _KJQJMode;
        private ZPPUBReportTPLMaster _ZPPUBReportTPLMaster;
        private string _HY;
        private string _HYOid;
        private EnumXAFYesNo _DisXJLL;
        private EnumXAFYesNo _ReadSBOK;
        private bool _CalBZ;
        private DateTime _CreateDate;
        public ZPPUBAUDZJBB_SearchClass(Session session) : base(session) { }

        [System.ComponentModel.DisplayName("账套名称")]
        public string ZPAUDAccountBookName { get { return _ZPAUDAccountBookName; } set { SetPropertyValue<string>("ZPAUDAccountBookName", ref _ZPAUDAccountBookName, value); } }
        [System.ComponentModel.DisplayName("报表年度")]
        public ushort End_Year { get { return _End_Year; } set { SetPropertyValue<ushort>("End_Year", ref _End_Year, value); } }
        [System.ComponentModel.DisplayName("报表月份")]
        public ushort End_Month { get { return _End_Month; } set { SetPropertyValue<ushort>("End_Month", ref _End_Month, value); } }
        [System.ComponentModel.DisplayName("会计期间模式")]
        public AuditCutoffMode KJQJMode { get { return _KJQJMode; } set { SetPropertyValue<AuditCutoffMode>("KJQJMode", ref _KJQJMode, value); } }
        [System.ComponentModel.DisplayName("会计报表模版")]
        public ZPPUBReportTPLMaster ZPPUBReportTPLMaster { get { return _ZPPUBReportTPLMaster; } set { SetPropertyValue<ZPPUBReportTPLMaster>("ZPPUBReportTPLMaster", ref _ZPPUBReportTPLMaster, value); } }
        [System.ComponentModel.DisplayName("绩效评价行业")]
        public string HY { get { return _HY; } set { SetPropertyValue<string>("HY", ref _HY, value); } }
        /// <summary>
        /// Unlimited size maps the column to a large text type, and Browsable(false) keeps it out
        /// of the UI.
        /// </summary>
        [Size(SizeAttribute.Unlimited)]
        [Browsable(false)]
        [System.ComponentModel.DisplayName("绩效评价标准")]
        public string HYOid { get { return _HYOid; } set { SetPropertyValue<string>("HYOid", ref _HYOid, value); } }
        [System.ComponentModel.DisplayName("显示现金流量表")]
        public EnumXAFYesNo DisXJLL { get { return _DisXJLL; } set { SetPropertyValue<EnumXAFYesNo>("DisXJLL", ref _DisXJLL, value); } }
        [System.ComponentModel.DisplayName("已导入报表数")]
        public EnumXAFYesNo ReadSBOK { get { return _ReadSBOK; } set { SetPropertyValue<EnumXAFYesNo>("ReadSBOK", ref _ReadSBOK, value); } }
        [System.ComponentModel.DisplayName("已计算")]
        public bool CalBZ { get { return _CalBZ; } set { SetPropertyValue<bool>("CalBZ", ref _CalBZ, value); } }
        [System.ComponentModel.DisplayName("计算时间")]
        public DateTime CreateDate { get { return _CreateDate; } set { SetPropertyValue<DateTime>("CreateDate", ref _CreateDate, value); } }
        /// <summary>
        /// Worked out on each read and never stored; a null book name concatenates as empty, which
        /// gives a name that starts with "_".
        /// </summary>
        [System.ComponentModel.DisplayName("报表名称")]
        public string BBName { get { return ZPAUDAccountBookName + "_" + ZPUtilsDate.ZPYearMonthStr(End_Year, End_Month); } }
        /// <summary>
        /// Aggregated, so the AuditReport lines belong to the set and are deleted with it. The
        /// collection is hidden because the five statement properties below show subsets of these
        /// same lines, filtered by type.
        /// </summary>
        [Association("ZPPUBAUDZJBB_SearchClass-ZPPUBAUDZJBBs")]
        [Aggregated]
        [Browsable(false)]
        [System.ComponentModel.DisplayName("报表项目")]
        public XPCollection<AuditReport> ZPPUBAUDZJBBs { get { return GetCollection<AuditReport>("ZPPUBAUDZJBBs"); } }
        [Association("ZPPUBAUDZJBB_SearchClass-ZPPUBAUDZJBBHSItems")]
        [Aggregated]
        [System.ComponentModel.DisplayName("核算项目")]
        public XPCollection<ZPPUBAUDZJBBHSItem> ZPPUBAUDZJBBHSItems { get { return GetCollection<ZPPUBAUDZJBBHSItem>("ZPPUBAUDZJBBHSItems"); } }
        /// <summary>
        /// Each statement property passes its own cache field by ref, so the five collections are
        /// independent; the enum value picks which template type the lines must have.
        /// </summary>
        [System.ComponentModel.DisplayName("资产负债表(Z)")]
        public XPCollection<AuditReport> SearchClassResultZC { get { return Result(ref resultZC, EnumReportType.Z); } }
        [System.ComponentModel.DisplayName("利润表(S)")]
        public XPCollection<AuditReport> SearchClassResultLR { get { return Result(ref resultLR, EnumReportType.S); } }
        [System.ComponentModel.DisplayName("现金流量表(X)")]
        public XPCollection<AuditReport> SearchClassResultXJLL { get { return Result(ref resultXJLL, EnumReportType.X); } }
        [System.ComponentModel.DisplayName("所有者权益变动表(Q)")]
        public XPCollection<AuditReport> SearchClassResultQYBD { get { return Result(ref resultQYBD, EnumReportType.Q); } }
        [System.ComponentModel.DisplayName("财务指标(ZBFX)")]
        public XPCollection<AuditReport> SearchClassResultZBFX { get { return Result(ref resultZBFX, EnumReportType.ZBFX); } }

        /// <summary>A new set carries the current book's name and the time it is made.</summary>
        public override void AfterConstruction()
        {
            // The base runs first so that its defaults are in place. AfterConstruction runs only
            // for newly created objects, so sets loaded from the database keep their stored name
            // and time.
            base.AfterConstruction();
            ZPAUDAccountBookName = GVar.SVar.CWbookName;
            CreateDate = DateTime.Now;
        }

        /// <summary>
        /// Each field stays null until its property is first read; these private fields belong to
        /// this object instance only and are not persisted.
        /// </summary>
        XPCollection<AuditReport> resultZC, resultLR, resultXJLL, resultQYBD, resultZBFX;

        /// <summary>The lines of one statement, in their template order, read once until DoSearch.</summary>
        XPCollection<AuditReport> Result(ref XPCollection<AuditReport> lines, EnumReportType reportType)
        {
            if (lines == null)
            {
                // Matches lines of this set whose template has the given ReportType, so a line
                // with no template appears in none of the five lists; lines with SeqIds 3, 1, 2
                // come back as 1, 2, 3.
                lines = new XPCollection<AuditReport>(Session, CriteriaOperator.Parse("ZPPUBAUDZJBB_SearchClass = ? && ZPPUBReportTPL.ReportType = ?", this, reportType),
                    new SortProperty("SeqId", SortingDirection.Ascending));
            }
            return lines;
        }

        /// <summary>Reads the lines of each statement again, as they are stored now.</summary>
        public void DoSearch()
        {
            // A statement that was never opened has a null cache and is skipped; its first read
            // queries fresh data anyway.
            foreach (XPCollection<AuditReport> lines in new[] { resultZC, resultLR, resultXJLL, resultQYBD, resultZBFX })
            {
                if (lines != null)
                {
                    // Reload drops the loaded objects so that the next access queries the database
                    // again.
                    lines.Reload();
                }
            }
        }

        /// <summary>Marks the set to be saved with its new calculation time.</summary>
        public void Save_TSStamp()
        {
            // Sets no field itself: CreateDate, CalBZ and the other fields are stored as they
            // stand at the time of the call.
            Save();
        }

        public override string ToString() { return BBName; }
    }
}
