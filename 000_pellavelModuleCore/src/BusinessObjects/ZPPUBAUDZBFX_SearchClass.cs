using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// An indicator analysis (指标分析) of a template over a period.
    /// </summary>
    [System.ComponentModel.DisplayName("指标分析")]
    [NonPersistent]
    public class ZPPUBAUDZBFX_SearchClass : ZPAudLiteBase
    {
        private ZPPUBZBFXMaster _ZPPUBZBFXMaster;
        private string _ZBFXMastercriteriastr;
        private ushort _Begin_Year;
        private ushort _Begin_Month;
        private ushort _End_Year;
        private ushort _End_Month;
        private EnumAudZBFXNY _ZBFXNY;
        private bool _HTYX;
        private decimal _BCXValue;
        private string _AudGZD;
        private string _ValueMember;
        private string _MemberCaption;
        public ZPPUBAUDZBFX_SearchClass(Session session) : base(session) { }

        [System.ComponentModel.DisplayName("指标分析模版")]
        public ZPPUBZBFXMaster ZPPUBZBFXMaster { get { return _ZPPUBZBFXMaster; } set { SetPropertyValue<ZPPUBZBFXMaster>("ZPPUBZBFXMaster", ref _ZPPUBZBFXMaster, value); } }
        [Browsable(false)]
        [System.ComponentModel.DisplayName("模版条件")]
        public string ZBFXMastercriteriastr { get { return _ZBFXMastercriteriastr; } set { SetPropertyValue<string>("ZBFXMastercriteriastr", ref _ZBFXMastercriteriastr, value); } }
        [System.ComponentModel.DisplayName("起始年度")]
        public ushort Begin_Year { get { return _Begin_Year; } set { SetPropertyValue<ushort>("Begin_Year", ref _Begin_Year, value); } }
        [System.ComponentModel.DisplayName("起始月份")]
        public ushort Begin_Month { get { return _Begin_Month; } set { SetPropertyValue<ushort>("Begin_Month", ref _Begin_Month, value); } }
        [System.ComponentModel.DisplayName("截止年度")]
        public ushort End_Year { get { return _End_Year; } set { SetPropertyValue<ushort>("End_Year", ref _End_Year, value); } }
        [System.ComponentModel.DisplayName("截止月份")]
        public ushort End_Month { get { return _End_Month; } set { SetPropertyValue<ushort>("End_Month", ref _End_Month, value); } }
        [System.ComponentModel.DisplayName("分析期间")]
        public EnumAudZBFXNY ZBFXNY { get { return _ZBFXNY; } set { SetPropertyValue<EnumAudZBFXNY>("ZBFXNY", ref _ZBFXNY, value); } }
        [System.ComponentModel.DisplayName("后台运行")]
        public bool HTYX { get { return _HTYX; } set { SetPropertyValue<bool>("HTYX", ref _HTYX, value); } }
        [System.ComponentModel.DisplayName("分析值")]
        public decimal BCXValue { get { return _BCXValue; } set { SetPropertyValue<decimal>("BCXValue", ref _BCXValue, value); } }
        [Size(SizeAttribute.Unlimited)]
        [System.ComponentModel.DisplayName("审计关注点")]
        public string AudGZD { get { return _AudGZD; } set { SetPropertyValue<string>("AudGZD", ref _AudGZD, value); } }
        [Browsable(false)]
        [System.ComponentModel.DisplayName("值字段")]
        public string ValueMember { get { return _ValueMember; } set { SetPropertyValue<string>("ValueMember", ref _ValueMember, value); } }
        [Browsable(false)]
        [System.ComponentModel.DisplayName("值标题")]
        public string MemberCaption { get { return _MemberCaption; } set { SetPropertyValue<string>("MemberCaption", ref _MemberCaption, value); } }

        /// <summary>A new analysis runs over the current book's audit period.</summary>
        public override void AfterConstruction()
        {
            base.AfterConstruction();
            Begin_Year = GVar.SVar.ZPAUDAccountBeginYear;
            Begin_Month = GVar.SVar.ZPAUDAccountBeginMonth;
            End_Year = GVar.SVar.ZPAUDAccountEndYear;
            End_Month = GVar.SVar.ZPAUDAccountEndMonth;
        }

        XPCollection<ZPPUBAUDZBFX> result;
        /// <summary>The rows the analysis gives: one a period.</summary>
        [System.ComponentModel.DisplayName("分析结果")]
        public XPCollection<ZPPUBAUDZBFX> SearchClassResult
        {
            get { return result ?? (result = new XPCollection<ZPPUBAUDZBFX>(Session, false)); }
        }

        XPCollection<ZPPUBDTCaptionThree> captions;
        /// <summary>The captions of the result's columns, as the analysis gives them.</summary>
        [System.ComponentModel.DisplayName("列标题")]
        public XPCollection<ZPPUBDTCaptionThree> XPZPPUBDTCaptionThrees
        {
            get { return captions ?? (captions = new XPCollection<ZPPUBDTCaptionThree>(Session, false)); }
        }

        /// <summary>
        /// Works out the template's indicators for each period, each month from the begin to the end
        /// period, or each year (ZBFXNY Year), into the result and its captions; the analysis value
        /// (BCXValue) is the first indicator's value in the last period.
        /// </summary>
        public void DoSearch()
        {
            result = new XPCollection<ZPPUBAUDZBFX>(Session, false);
            captions = new XPCollection<ZPPUBDTCaptionThree>(Session, false);
            BCXValue = Analyse(Session, Indicators(ZPPUBZBFXMaster.Name, ZPPUBZBFXMaster.ZPPUBZBFXitems),
                Begin_Year, Begin_Month, End_Year, End_Month, ZBFXNY == EnumAudZBFXNY.Year, () => new ZPPUBAUDZBFX(Session), result, captions);
            ValueMember = "J1";
            MemberCaption = captions.Where(c => c.FieldName == "J1").Select(c => c.Name).FirstOrDefault();
            OnChanged("SearchClassResult");
            OnChanged("XPZPPUBDTCaptionThrees");
        }

        /// <summary>
        /// The indicators of a template's items with their captions: an item's formula, captioned by
        /// the template's name, or for a multiple item (Multiple) each of its functions, captioned by
        /// the subjects it names.
        /// </summary>
        internal static List<KeyValuePair<string, string>> Indicators(string name, IEnumerable<ZPPUBZBFXitem> items)
        {
            List<KeyValuePair<string, string>> indicators = new List<KeyValuePair<string, string>>();
            foreach (ZPPUBZBFXitem item in items.Where(i => !string.IsNullOrEmpty(i.BDS)))
            {
                if (item.ZBFXLX < EnumAudZBFXLX.Multiple)
                {
                    indicators.Add(new KeyValuePair<string, string>(name, item.BDS));
                    continue;
                }
                foreach (string part in item.BDS.Trim().Split(')').Where(p => p.Trim().Length > 0))
                {
                    string subjects = ZPUtilsCore.ZPGetMSBegToStr(ZPUtils.ZPGetMSStrStart(part, ","), ",");
                    indicators.Add(new KeyValuePair<string, string>(subjects, part + ")"));
                }
            }
            return indicators;
        }

        /// <summary>
        /// Fills the rows, one a period (its text in YueStr, the first ten indicators' values,
        /// ZPWordExcelFun.GetBDSValue of the period's year and month, in J1, J2 ...), and the captions
        /// of those columns (the period at column 0, indicator n at column n). A period is a month
        /// from the begin period to the end period, or with byYear a year, at its month 12 or the end
        /// month in the end year. Gives the first indicator's value in the last period.
        /// </summary>
        internal static decimal Analyse(Session session, List<KeyValuePair<string, string>> indicators, ushort beginYear, ushort beginMonth,
            ushort endYear, ushort endMonth, bool byYear, Func<ZPPUBAUDZBFX> newRow, IList rows, IList captions)
        {
            indicators = indicators.Take(10).ToList();
            captions.Add(new ZPPUBDTCaptionThree(session) { FieldName = "YueStr", Name = "期间", ExcelCol = 0 });
            for (int n = 1; n <= indicators.Count; n++)
            {
                captions.Add(new ZPPUBDTCaptionThree(session) { FieldName = "J" + n, Name = indicators[n - 1].Key, ExcelCol = n });
            }
            decimal last = 0;
            for (int period = beginYear * 12 + beginMonth - 1; period <= endYear * 12 + endMonth - 1; period++)
            {
                ushort year = (ushort)(period / 12), month = (ushort)(period % 12 + 1);
                if (byYear && month != 12 && period != endYear * 12 + endMonth - 1)
                {
                    continue;
                }
                ZPPUBAUDZBFX row = newRow();
                row.YueStr = byYear ? year + "年" : ZPUtilsDate.ZPYearMonthStr(year, month);
                for (int n = 1; n <= indicators.Count; n++)
                {
                    row.SetMemberValue("J" + n, ZPWordExcelFun.GetBDSValue(indicators[n - 1].Value, EnumBDSDTCal.年月, year.ToString(), month.ToString()));
                }
                last = row.J1;
                rows.Add(row);
            }
            return last;
        }
    }
}
