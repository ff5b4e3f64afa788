/*
 * Runs a financial indicator analysis of reports over a template and a range of periods. The
 * parameters are set first. DoSearch then replaces the result and caption collections and hands
 * them to ZPPUBAUDZBFX_SearchClass.Analyse to fill. Afterwards it picks the J1 column as the value
 * column and raises change notices so that bound views see the new collections. Before any search,
 * both collections are empty in-memory lists.
 */
using System;
using System.ComponentModel;
using System.Linq;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// A financial indicator analysis of reports (报表指标分析) of a template over a period.
    /// </summary>
    [System.ComponentModel.DisplayName("报表指标分析")]
    [NonPersistent]
    public class ZPPUBAUDBBZBFX_SearchClass : ZPAudLiteBase
    {
        /// <summary>
        /// This is the template whose indicators are analysed. DoSearch reads its Name and items,
        /// so it must be set first, or the search throws a null reference error.
        /// </summary>
        private ZPPUBCWZBMBMaster _ZPPUBCWZBMBMaster;
        private short _ZPPUBSYSFlag;
        private bool _HTYX;
        private ushort _Begin_Year;
        private ushort _Begin_Month;
        private ushort _End_Year;
        private ushort _End_Month;
        private string _ValueMember;
        private string _MemberCaption;
        public ZPPUBAUDBBZBFX_SearchClass(Session session) : base(session) { }

        [System.ComponentModel.DisplayName("财务指标模版")]
        public ZPPUBCWZBMBMaster ZPPUBCWZBMBMaster { get { return _ZPPUBCWZBMBMaster; } set { SetPropertyValue<ZPPUBCWZBMBMaster>("ZPPUBCWZBMBMaster", ref _ZPPUBCWZBMBMaster, value); } }
        [Browsable(false)]
        [System.ComponentModel.DisplayName("取数方式")]
        public short ZPPUBSYSFlag { get { return _ZPPUBSYSFlag; } set { SetPropertyValue<short>("ZPPUBSYSFlag", ref _ZPPUBSYSFlag, value); } }
        [System.ComponentModel.DisplayName("后台运行")]
        public bool HTYX { get { return _HTYX; } set { SetPropertyValue<bool>("HTYX", ref _HTYX, value); } }
        [System.ComponentModel.DisplayName("起始年度")]
        public ushort Begin_Year { get { return _Begin_Year; } set { SetPropertyValue<ushort>("Begin_Year", ref _Begin_Year, value); } }
        [System.ComponentModel.DisplayName("起始月份")]
        public ushort Begin_Month { get { return _Begin_Month; } set { SetPropertyValue<ushort>("Begin_Month", ref _Begin_Month, value); } }
        [System.ComponentModel.DisplayName("截止年度")]
        public ushort End_Year { get { return _End_Year; } set { SetPropertyValue<ushort>("End_Year", ref _End_Year, value); } }
        [System.ComponentModel.DisplayName("截止月份")]
        public ushort End_Month { get { return _End_Month; } set { SetPropertyValue<ushort>("End_Month", ref _End_Month, value); } }
        [Browsable(false)]
        [System.ComponentModel.DisplayName("值字段")]
        public string ValueMember { get { return _ValueMember; } set { SetPropertyValue<string>("ValueMember", ref _ValueMember, value); } }
        [Browsable(false)]
        [System.ComponentModel.DisplayName("值标题")]
        public string MemberCaption { get { return _MemberCaption; } set { SetPropertyValue<string>("MemberCaption", ref _MemberCaption, value); } }

        /// <summary>
        /// Holds the in-memory result rows, made on first read or replaced by DoSearch.
        /// </summary>
        XPCollection<ZPPUBAUDBBZBFX> result;
        /// <summary>The rows the analysis gives.</summary>
        [System.ComponentModel.DisplayName("分析结果")]
        public XPCollection<ZPPUBAUDBBZBFX> SearchClassResult
        {
            get { return result ?? (result = new XPCollection<ZPPUBAUDBBZBFX>(Session, false)); }
        }

        /// <summary>
        /// Holds the column captions that pair with the result; DoSearch replaces them at the same
        /// time as the result.
        /// </summary>
        XPCollection<ZPPUBDTCaptionThree> captions;
        /// <summary>The captions of the result's columns, as the analysis gives them.</summary>
        [System.ComponentModel.DisplayName("列标题")]
        public XPCollection<ZPPUBDTCaptionThree> XPZPPUBDTCaptionThrees
        {
            get { return captions ?? (captions = new XPCollection<ZPPUBDTCaptionThree>(Session, false)); }
        }

        /// <summary>
        /// Works out the template's indicators for each month from the begin to the end period into
        /// the result and its captions, as the indicator analysis does (ZPPUBAUDZBFX_SearchClass).
        /// </summary>
        public void DoSearch()
        {
            // Both collections are replaced with new objects rather than cleared, which is why the
            // change notices at the end are needed.
            result = new XPCollection<ZPPUBAUDBBZBFX>(Session, false);
            captions = new XPCollection<ZPPUBDTCaptionThree>(Session, false);
            // The factory lambda makes Analyse create its rows as ZPPUBAUDBBZBFX objects in this
            // session, and the two fresh collections receive what it produces.
            ZPPUBAUDZBFX_SearchClass.Analyse(Session, ZPPUBAUDZBFX_SearchClass.Indicators(ZPPUBCWZBMBMaster.Name, ZPPUBCWZBMBMaster.ZPPUBZBFXitems),
                Begin_Year, Begin_Month, End_Year, End_Month, false, () => new ZPPUBAUDBBZBFX(Session), result, captions);
            // J1 names the value column. Its caption is looked up among the captions just made,
            // and MemberCaption becomes null if no caption has that field name.
            ValueMember = "J1";
            MemberCaption = captions.Where(c => c.FieldName == "J1").Select(c => c.Name).FirstOrDefault();
            // The fields were assigned directly rather than through the property setters, so these
            // notices are the only signal to bindings that the two collections changed.
            OnChanged("SearchClassResult");
            OnChanged("XPZPPUBDTCaptionThrees");
        }
    }
}
