/*
 * Defines a persistent cell setting of a comprehensive-management report template. It places one
 * field of a report type at the sheet cell given by ExcelRow and ExcelCol and adds a display name
 * and a remark.
 */
using System;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// A report-cell setting of a comprehensive-management report template: which field a cell of the sheet fills.
    /// </summary>
    public class ZPPUBZHGLBBMBSZ : ZPPLiteBase
    {
        private EnumWZSJBBLX _WZSJBBLX;
        private EnumWZSJBBZD _WZSJBBZD;
        /// <summary>
        /// WZSJBBZD_MC is text kept beside the WZSJBBZD enum. Nothing here keeps the two in step.
        /// </summary>
        private string _WZSJBBZD_MC;
        /// <summary>
        /// ExcelRow is an int with no range check, so zero or negative values are stored as given.
        /// </summary>
        private int _ExcelRow;
        /// <summary>
        /// The column is limited to the members of EnumExcelCol rather than being a free number.
        /// </summary>
        private EnumExcelCol _ExcelCol;
        private string _Remark;
        public ZPPUBZHGLBBMBSZ(Session session) : base(session) { }

        public EnumWZSJBBLX WZSJBBLX { get { return _WZSJBBLX; } set { SetPropertyValue<EnumWZSJBBLX>("WZSJBBLX", ref _WZSJBBLX, value); } }
        public EnumWZSJBBZD WZSJBBZD { get { return _WZSJBBZD; } set { SetPropertyValue<EnumWZSJBBZD>("WZSJBBZD", ref _WZSJBBZD, value); } }
        public string WZSJBBZD_MC { get { return _WZSJBBZD_MC; } set { SetPropertyValue<string>("WZSJBBZD_MC", ref _WZSJBBZD_MC, value); } }
        public int ExcelRow { get { return _ExcelRow; } set { SetPropertyValue<int>("ExcelRow", ref _ExcelRow, value); } }
        public EnumExcelCol ExcelCol { get { return _ExcelCol; } set { SetPropertyValue<EnumExcelCol>("ExcelCol", ref _ExcelCol, value); } }
        public string Remark { get { return _Remark; } set { SetPropertyValue<string>("Remark", ref _Remark, value); } }
    }
}
