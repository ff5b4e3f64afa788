/*
 * Names a report template and stores one row limit for each of the balance sheet, income
 * statement, cash flow statement, indicators and equity-change statement. Its lines point to it
 * from ZPPUBReportTPL, and ToString returns the name, which can be null.
 */
using System;
using System.ComponentModel;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// A report template: a named set of template lines, with the last row of each statement
    /// that working papers fill (0 for all).
    /// </summary>
    [System.ComponentModel.DisplayName("会计报表模版")]
    [DefaultProperty("Name")]
    public class ZPPUBReportTPLMaster : ZPPLiteBase
    {
        /// <summary>
        /// Name is the DefaultProperty, so it is the member used when a template is shown as a
        /// single value, as in a lookup.
        /// </summary>
        private string _Name;
        /// <summary>
        /// The five limits are plain ints with no check against the SeqId values of the template's
        /// lines; a new template starts with 0 in each.
        /// </summary>
        private int _QSSeqIDZC;
        private int _QSSeqIDLR;
        private int _QSSeqIDXJLL;
        private int _QSSeqIDZBFX;
        private int _QSSeqIDQYBD;
        public ZPPUBReportTPLMaster(Session session) : base(session) { }

        [System.ComponentModel.DisplayName("名称")]
        public string Name { get { return _Name; } set { SetPropertyValue<string>("Name", ref _Name, value); } }
        [System.ComponentModel.DisplayName("资产负债表取数行")]
        public int QSSeqIDZC { get { return _QSSeqIDZC; } set { SetPropertyValue<int>("QSSeqIDZC", ref _QSSeqIDZC, value); } }
        [System.ComponentModel.DisplayName("利润表取数行")]
        public int QSSeqIDLR { get { return _QSSeqIDLR; } set { SetPropertyValue<int>("QSSeqIDLR", ref _QSSeqIDLR, value); } }
        [System.ComponentModel.DisplayName("现金流量表取数行")]
        public int QSSeqIDXJLL { get { return _QSSeqIDXJLL; } set { SetPropertyValue<int>("QSSeqIDXJLL", ref _QSSeqIDXJLL, value); } }
        [System.ComponentModel.DisplayName("指标取数行")]
        public int QSSeqIDZBFX { get { return _QSSeqIDZBFX; } set { SetPropertyValue<int>("QSSeqIDZBFX", ref _QSSeqIDZBFX, value); } }
        [System.ComponentModel.DisplayName("权益变动表取数行")]
        public int QSSeqIDQYBD { get { return _QSSeqIDQYBD; } set { SetPropertyValue<int>("QSSeqIDQYBD", ref _QSSeqIDQYBD, value); } }

        public override string ToString() { return Name; }
    }
}
