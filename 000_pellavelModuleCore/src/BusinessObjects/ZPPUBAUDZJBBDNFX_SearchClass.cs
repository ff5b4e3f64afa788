using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// A multi-year analysis of a statement (报表多年度分析) up to a year.
    /// </summary>
    [System.ComponentModel.DisplayName("报表多年度分析")]
    [NonPersistent]
    public class ZPPUBAUDZJBBDNFX_SearchClass : ZPAudLiteBase
    {
        private short _ZPPUBSYSFlag;
        private bool _HTYX;
        private ushort _End_Year;
        private EnumReportType _ReportType;
        public ZPPUBAUDZJBBDNFX_SearchClass(Session session) : base(session) { }

        [Browsable(false)]
        [System.ComponentModel.DisplayName("取数方式")]
        public short ZPPUBSYSFlag { get { return _ZPPUBSYSFlag; } set { SetPropertyValue<short>("ZPPUBSYSFlag", ref _ZPPUBSYSFlag, value); } }
        [System.ComponentModel.DisplayName("后台运行")]
        public bool HTYX { get { return _HTYX; } set { SetPropertyValue<bool>("HTYX", ref _HTYX, value); } }
        [System.ComponentModel.DisplayName("截止年度")]
        public ushort End_Year { get { return _End_Year; } set { SetPropertyValue<ushort>("End_Year", ref _End_Year, value); } }
        [System.ComponentModel.DisplayName("报表类型")]
        public EnumReportType ReportType { get { return _ReportType; } set { SetPropertyValue<EnumReportType>("ReportType", ref _ReportType, value); } }

        XPCollection<ZPPUBAUDZJBBDNFX> result;
        /// <summary>The rows the analysis gives.</summary>
        [System.ComponentModel.DisplayName("分析结果")]
        public XPCollection<ZPPUBAUDZJBBDNFX> SearchClassResult
        {
            get { return result ?? (result = new XPCollection<ZPPUBAUDZJBBDNFX>(Session, false)); }
        }

        XPCollection<ZPPUBDTCaptionThree> captions;
        /// <summary>The captions of the result's columns, as the analysis gives them.</summary>
        [System.ComponentModel.DisplayName("列标题")]
        public XPCollection<ZPPUBDTCaptionThree> XPZPPUBDTCaptionThrees
        {
            get { return captions ?? (captions = new XPCollection<ZPPUBDTCaptionThree>(Session, false)); }
        }

        /// <summary>
        /// One row a line of the statement (ReportType), in the lines' order, with its audited
        /// closing figure (QMOK) of each year's report of the current book, from the audit begin
        /// year to the end year, at most six years; a year without a report gets no column. The
        /// captions name the line (Name) and the years (J1, J2 ...).
        /// </summary>
        public void DoSearch()
        {
            result = new XPCollection<ZPPUBAUDZJBBDNFX>(Session, false);
            captions = new XPCollection<ZPPUBDTCaptionThree>(Session, false);
            captions.Add(new ZPPUBDTCaptionThree(Session) { FieldName = "Name", Name = "项目", ExcelCol = 0 });
            Dictionary<string, ZPPUBAUDZJBBDNFX> rows = new Dictionary<string, ZPPUBAUDZJBBDNFX>(StringComparer.Ordinal);
            int column = 0;
            for (int year = Math.Max(GVar.SVar.ZPAUDAccountBeginYear, End_Year - 5); year <= End_Year; year++)
            {
                ZPPUBAUDZJBB_SearchClass set = pellavel.Module.pub.ZPUtilsaudBB.Get_ZPPUBAUDZJBB_SearchClass(Session, GVar.SVar.CurrentZPAUDAccountBookOid, (ushort)year, 12);
                if (set == null)
                {
                    continue;
                }
                column++;
                captions.Add(new ZPPUBDTCaptionThree(Session) { FieldName = "J" + column, Name = year + "年", ExcelCol = column });
                foreach (AuditReport line in set.ZPPUBAUDZJBBs.Where(l => l.ReportType == ReportType).OrderBy(l => l.SeqId))
                {
                    ZPPUBAUDZJBBDNFX row;
                    if (!rows.TryGetValue(line.Code ?? "", out row))
                    {
                        row = new ZPPUBAUDZJBBDNFX(Session) { Name = line.Name };
                        rows.Add(line.Code ?? "", row);
                        result.Add(row);
                    }
                    row.SetMemberValue("J" + column, line.QMOK);
                }
            }
            OnChanged("SearchClassResult");
            OnChanged("XPZPPUBDTCaptionThrees");
        }
    }
}
