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
        public ZPPUBQSGSMb(Session session) : base(session) { }

        [System.ComponentModel.DisplayName("报表类型")]
        public EnumReportType ReportType { get { return _ReportType; } set { SetPropertyValue<EnumReportType>("ReportType", ref _ReportType, value); } }
        [System.ComponentModel.DisplayName("取数类型")]
        public EnumAudQSMBLX AudQSMBLX { get { return _AudQSMBLX; } set { SetPropertyValue<EnumAudQSMBLX>("AudQSMBLX", ref _AudQSMBLX, value); } }
    }
}
