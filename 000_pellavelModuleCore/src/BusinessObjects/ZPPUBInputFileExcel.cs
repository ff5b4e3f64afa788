/*
 * Keeps one saved set of Excel import settings, found by the hidden ImpKey: the import kind, the
 * file path, the statement type and the ClearQC choice. Nothing here makes ImpKey unique, so a
 * lookup by key may find several records or none.
 */
using System;
using System.ComponentModel;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// The settings of an Excel import, kept by key: the file, the statement a single sheet
    /// goes to, and whether the book columns follow the imported ones.
    /// </summary>
    [System.ComponentModel.DisplayName("Excel导入设置")]
    [DefaultProperty("FileName")]
    public class ZPPUBInputFileExcel : ZPPLiteBase
    {
        private EnumInputExcelLX _InputExcelLX;
        private string _ImpKey;
        private string _FileName;
        private EnumReportType _ReportType;
        private EnumXAFYesNo _ClearQC;
        public ZPPUBInputFileExcel(Session session) : base(session) { }

        [System.ComponentModel.DisplayName("导入类型")]
        public EnumInputExcelLX InputExcelLX { get { return _InputExcelLX; } set { SetPropertyValue<EnumInputExcelLX>("InputExcelLX", ref _InputExcelLX, value); } }
        /// <summary>
        /// Browsable(false) keeps the key out of generated views, so users cannot edit it there.
        /// </summary>
        [Browsable(false)]
        [System.ComponentModel.DisplayName("设置")]
        public string ImpKey { get { return _ImpKey; } set { SetPropertyValue<string>("ImpKey", ref _ImpKey, value); } }
        /// <summary>
        /// Unlimited length, so long paths are stored whole.
        /// </summary>
        [Size(SizeAttribute.Unlimited)]
        [System.ComponentModel.DisplayName("文件")]
        public string FileName { get { return _FileName; } set { SetPropertyValue<string>("FileName", ref _FileName, value); } }
        [System.ComponentModel.DisplayName("报表类型")]
        public EnumReportType ReportType { get { return _ReportType; } set { SetPropertyValue<EnumReportType>("ReportType", ref _ReportType, value); } }
        [System.ComponentModel.DisplayName("清除期初")]
        public EnumXAFYesNo ClearQC { get { return _ClearQC; } set { SetPropertyValue<EnumXAFYesNo>("ClearQC", ref _ClearQC, value); } }
    }
}
