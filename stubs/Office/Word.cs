// Stand-in for Microsoft.Office.Interop.Word (automation of an installed word processor): the
// types and members the code names, the members typed dynamic, the constants as enums. There is no
// such program here; nothing creates these objects, so the branches that use them do not run.
using System;
using System.Collections;

namespace Microsoft.Office.Interop.Word
{
    public enum WdInformation { wdEndOfRangeRowNumber, wdEndOfRangeColumnNumber }
    public partial class Range
    {
        public dynamic Text { get; set; }
    }
    public enum WdExportCreateBookmarks { wdExportCreateWordBookmarks }
    public enum WdExportItem { wdExportDocumentContent }
    public enum WdExportRange { wdExportAllDocument }
    public enum WdExportOptimizeFor { wdExportOptimizeForPrint }
    public enum WdExportFormat { wdExportFormatPDF }
    public enum WdStatistic { wdStatisticPages }
    public enum WdParagraphAlignment { wdAlignParagraphRight }
    public enum WdFieldType { wdFieldMergeField }
    public enum WdUnits { wdRow }
    public enum WdCollapseDirection { wdCollapseStart }
    public partial class Application : _Application
    {
        public dynamic Selection { get; set; }
    }
    public partial class Tables
    {
        public dynamic Count { get; set; }
        /// <summary>
        /// The getter always gives null and the setter ignores its value, unlike Word, where
        /// Tables[i] gives the i-th table of the collection, counted from 1.
        /// </summary>
        public dynamic this[params object[] index] { get { return null; } set { } }
    }
    public partial class Documents
    {
        /// <summary>
        /// This stub opens nothing and gives null for every argument, unlike Word, which opens the
        /// named file and returns its Document.
        /// </summary>
        public dynamic Open(ref object a0, ref object a1, ref object a2, ref object a3, ref object a4, ref object a5, ref object a6, ref object a7, ref object a8, ref object a9, ref object a10, ref object a11, ref object a12, ref object a13, ref object a14, ref object a15) { return null; }
    }
    public enum WdAlertLevel { wdAlertsNone }
    public partial class _Document
    {
        public dynamic Fields { get; set; }
        public dynamic Save(params object[] args) { return null; }
        public dynamic Close(ref object a0, ref object a1, ref object a2) { return null; }
    }
    public partial class _Application
    {
        public dynamic Application { get; set; }
        public dynamic Visible { get; set; }
        public dynamic DisplayAlerts { get; set; }
        public dynamic Documents { get; set; }
        public dynamic Quit(ref object a0, ref object a1, ref object a2) { return null; }
    }
    public partial class Table
    {
        public dynamic Columns { get; set; }
        public dynamic Rows { get; set; }
        public dynamic Range { get; set; }
        public dynamic Cell(params object[] args) { return null; }
    }
    public partial class Cell
    {
        public dynamic Range { get; set; }
        public dynamic ColumnIndex { get; set; }
        public dynamic RowIndex { get; set; }
    }
    public partial class Field
    {
        public dynamic Select(params object[] args) { return null; }
        public dynamic Code { get; set; }
        public dynamic Result { get; set; }
    }
    public partial class Selection
    {
        public dynamic Collapse(ref object a0) { return null; }
        public dynamic Fields { get; set; }
        public dynamic Tables { get; set; }
        public dynamic Text { get; set; }
        public dynamic Range { get; set; }
    }
    public partial class Document : _Document
    {
        public dynamic Application { get; set; }
        public dynamic ComputeStatistics(object a0, ref object a1) { return null; }
        public dynamic ExportAsFixedFormat(object a0, object a1, object a2, object a3, object a4, object a5, object a6, object a7, object a8, object a9, object a10, object a11, object a12, object a13, ref object a14) { return null; }
    }
}
