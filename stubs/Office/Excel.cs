// Stand-in for Microsoft.Office.Interop.Excel (automation of an installed spreadsheet program):
// the types and members the code names, the members typed dynamic, the constants as enums. There
// is no such program here; nothing creates these objects, so the branches that use them do not run.
using System;
using System.Collections;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlFixedFormatType { xlTypePDF }
    public enum XlFixedFormatQuality { xlQualityStandard }
    public enum XlSaveAsAccessMode { xlNoChange }
    public partial class Application
    {
        public dynamic DisplayAlerts { get; set; }
        public dynamic AlertBeforeOverwriting { get; set; }
        public dynamic Workbooks { get; set; }
        public dynamic Quit(params object[] args) { return null; }
    }
    public partial class _Name
    {
        public dynamic Name { get; set; }
    }
    public partial class Name : _Name
    {
        public dynamic RefersTo { get; set; }
        public dynamic RefersToRange { get; set; }
    }
    public partial class Names
    {
        public dynamic Add(params object[] args) { return null; }
    }
    public enum XlDirection { xlDown }
    public enum XlReferenceStyle { xlA1 }
    public partial class Comment
    {
        public dynamic Parent { get; set; }
        public dynamic Text(params object[] args) { return null; }
        public dynamic Shape { get; set; }
        public dynamic Visible { get; set; }
    }
    public partial class Worksheet
    {
        public dynamic Name { get; set; }
        public dynamic UsedRange { get; set; }
        public dynamic Comments { get; set; }
        public dynamic Cells { get; set; }
        public dynamic Index { get; set; }
        public dynamic Range { get; set; }
        public dynamic Names { get; set; }
        public dynamic Copy(params object[] args) { return null; }
        public dynamic PageSetup { get; set; }
    }
    public partial class Range : IEnumerable
    {
        public dynamic Value { get; set; }
        public dynamic Column { get; set; }
        public dynamic Row { get; set; }
        public dynamic get_Address(params object[] args) { return null; }
        public dynamic Cells { get; set; }
        public dynamic Comment { get; set; }
        public dynamic ClearComments(params object[] args) { return null; }
        public dynamic AddComment(params object[] args) { return null; }
        public dynamic set_Value(params object[] args) { return null; }
        public dynamic Text { get; set; }
        public dynamic this[params object[] index] { get { return null; } set { } }
        public dynamic MergeCells { get; set; }
        public dynamic MergeArea { get; set; }
        public dynamic Formula { get; set; }
        /// <summary>
        /// Enumerating this stub yields nothing, unlike Excel, where a For Each over a Range visits
        /// each of its cells in turn.
        /// </summary>
        public IEnumerator GetEnumerator() { return new object[0].GetEnumerator(); }
        public dynamic Columns { get; set; }
        public dynamic Copy(params object[] args) { return null; }
        public dynamic Rows { get; set; }
        public dynamic get_Value(params object[] args) { return null; }
    }
    public partial class Workbook
    {
        public dynamic Application { get; set; }
        public dynamic Sheets { get; set; }
        public dynamic Names { get; set; }
        public dynamic SaveAs(params object[] args) { return null; }
        public dynamic Close(params object[] args) { return null; }
        public dynamic Worksheets { get; set; }
        public dynamic ExportAsFixedFormat(params object[] args) { return null; }
        public dynamic ActiveSheet { get; set; }
    }
}
