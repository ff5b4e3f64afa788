/*
 * Describes one fetch template item as an XPO persistent object: its report type, fetch type, a
 * row-sequence choice, a column setting, two flags, an Excel chart type with two column ints, and
 * a name, plus the owned list of column mappings in ZPPUBQSGSMbItems. That list and each item's
 * ZPPUBQSGSMb reference are the two ends of one association, so XPO keeps them in step.
 */
using System;
using System.ComponentModel;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// An item of a working-paper fetch template: which report lines it reads.
    /// </summary>
    [System.ComponentModel.DisplayName("取数模版项目")]
    public class ZPPUBQSGSMb : ZPPLiteBase
    {
        private EnumReportType _ReportType;
        private EnumAudQSMBLX _AudQSMBLX;
        private EnumMBSeqID _MBSeqID;
        private EnumAudSJYColDY _AudSJYColDY;
        private bool _AudIPO;
        private bool _TXFXSel;
        private int _TXFXQSCol;
        private int _TXFXColCount;
        private EnumExcelChartType _TXFXChartType;
        private string _Name;
        public ZPPUBQSGSMb(Session session) : base(session) { }

        [System.ComponentModel.DisplayName("报表类型")]
        public EnumReportType ReportType { get { return _ReportType; } set { SetPropertyValue<EnumReportType>("ReportType", ref _ReportType, value); } }
        [System.ComponentModel.DisplayName("取数类型")]
        public EnumAudQSMBLX AudQSMBLX { get { return _AudQSMBLX; } set { SetPropertyValue<EnumAudQSMBLX>("AudQSMBLX", ref _AudQSMBLX, value); } }

        public EnumMBSeqID MBSeqID { get { return _MBSeqID; } set { SetPropertyValue<EnumMBSeqID>("MBSeqID", ref _MBSeqID, value); } }
        public EnumAudSJYColDY AudSJYColDY { get { return _AudSJYColDY; } set { SetPropertyValue<EnumAudSJYColDY>("AudSJYColDY", ref _AudSJYColDY, value); } }
        public bool AudIPO { get { return _AudIPO; } set { SetPropertyValue<bool>("AudIPO", ref _AudIPO, value); } }
        public bool TXFXSel { get { return _TXFXSel; } set { SetPropertyValue<bool>("TXFXSel", ref _TXFXSel, value); } }
        /// <summary>
        /// TXFXQSCol and TXFXColCount are plain ints with no range check; a new object holds 0 in
        /// both.
        /// </summary>
        public int TXFXQSCol { get { return _TXFXQSCol; } set { SetPropertyValue<int>("TXFXQSCol", ref _TXFXQSCol, value); } }
        public int TXFXColCount { get { return _TXFXColCount; } set { SetPropertyValue<int>("TXFXColCount", ref _TXFXColCount, value); } }
        public EnumExcelChartType TXFXChartType { get { return _TXFXChartType; } set { SetPropertyValue<EnumExcelChartType>("TXFXChartType", ref _TXFXChartType, value); } }
        /// <summary>
        /// The association name must be spelled the same here and on ZPPUBQSGSMbItem.ZPPUBQSGSMb;
        /// GetCollection loads the items from the session on first access, and adding an item here
        /// sets its back reference.
        /// </summary>
        [Association("ZPPUBQSGSMb-ZPPUBQSGSMbItems")]
        public XPCollection<ZPPUBQSGSMbItem> ZPPUBQSGSMbItems { get { return GetCollection<ZPPUBQSGSMbItem>("ZPPUBQSGSMbItems"); } }

        public string Name { get { return _Name; } set { SetPropertyValue<string>("Name", ref _Name, value); } }
    }
}
