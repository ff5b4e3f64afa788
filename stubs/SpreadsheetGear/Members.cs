// Stand-in for the spreadsheet library's editor control, drawing, shape and chart parts: the types
// and members the code names beyond the workbook model, typed dynamic. Nothing is drawn; a
// drawing member gives an inert value that takes any further member.
using System;
using System.Collections;
using System.Dynamic;

namespace SpreadsheetGear
{
    public partial class IWorksheetWindowInfo
    {
        public dynamic ColumnToPoints(params object[] args) { return Inert.Instance; }
        public dynamic RowToPoints(params object[] args) { return Inert.Instance; }
    }
    public enum LineStyle { None, Continuous, Dash }
    public enum BorderWeight { Thin, Medium }
    public enum BordersIndex { EdgeLeft, EdgeTop, EdgeBottom, EdgeRight, DiagonalDown, DiagonalUp }
    public partial class IWorksheets
    {
        public dynamic AddAfter(params object[] args) { return Inert.Instance; }
    }
    public partial class IWorksheet
    {
        public dynamic WindowInfo { get { return Inert.Instance; } set { } }
        public dynamic DisplayAutomaticPageBreaks { get { return Inert.Instance; } set { } }
        public dynamic PageSetup { get { return Inert.Instance; } set { } }
        public dynamic Shapes { get { return Inert.Instance; } set { } }
    }
    public partial class PasteOperation
    {
        public static dynamic None { get { return Inert.Instance; } set { } }
    }
    public partial class PasteType
    {
        public static dynamic All { get { return Inert.Instance; } set { } }
    }
    public partial class IRange
    {
        public dynamic Copy(params object[] args) { return Inert.Instance; }
        public dynamic Width { get { return Inert.Instance; } set { } }
        public dynamic Height { get { return Inert.Instance; } set { } }
        public dynamic CellCount { get { return Inert.Instance; } set { } }
        public dynamic Borders { get { return Inert.Instance; } set { } }
    }
    public partial class IComment
    {
        public dynamic Shape { get { return Inert.Instance; } set { } }
    }
    public partial class IBorder
    {
        public dynamic LineStyle { get { return Inert.Instance; } set { } }
        public dynamic Weight { get { return Inert.Instance; } set { } }
    }
    /// <summary>A value that takes any member, call, index or conversion and does nothing.</summary>
    public sealed class Inert : DynamicObject
    {
        public static readonly Inert Instance = new Inert();
        public override bool TryGetMember(GetMemberBinder binder, out object result) { result = this; return true; }
        public override bool TrySetMember(SetMemberBinder binder, object value) { return true; }
        public override bool TryInvokeMember(InvokeMemberBinder binder, object[] args, out object result) { result = this; return true; }
        public override bool TryGetIndex(GetIndexBinder binder, object[] indexes, out object result) { result = this; return true; }
        public override bool TrySetIndex(SetIndexBinder binder, object[] indexes, object value) { return true; }
        public override bool TryInvoke(InvokeBinder binder, object[] args, out object result) { result = this; return true; }
        public override bool TryConvert(ConvertBinder binder, out object result)
        {
            result = binder.Type.IsValueType ? Activator.CreateInstance(binder.Type) : null;
            return true;
        }
        public override bool TryBinaryOperation(BinaryOperationBinder binder, object arg, out object result) { result = false; return true; }
        public override string ToString() { return ""; }
    }
}
namespace SpreadsheetGear.Windows { internal static class NamespaceHolder { } }
namespace SpreadsheetGear.Shapes { internal static class NamespaceHolder { } }
namespace SpreadsheetGear.Drawing { internal static class NamespaceHolder { } }
namespace SpreadsheetGear.Charts { internal static class NamespaceHolder { } }

namespace SpreadsheetGear.Windows.Forms
{
    public partial class WorkbookView
    {
        public dynamic GetLock(params object[] args) { return Inert.Instance; }
        public dynamic ActiveWorksheet { get { return Inert.Instance; } set { } }
        public dynamic ReleaseLock(params object[] args) { return Inert.Instance; }
        public dynamic ActiveWorkbook { get { return Inert.Instance; } set { } }
        public dynamic RangeSelection { get { return Inert.Instance; } set { } }
        public dynamic ActiveCommandManager { get { return Inert.Instance; } set { } }
        public dynamic ActiveSheet { get { return Inert.Instance; } set { } }
    }
}

namespace SpreadsheetGear.Charts
{
    public enum ChartType { BarClustered, Pie3D, Line }
    public enum RowCol { Rows, Columns }
    public partial class IChart
    {
        public dynamic ChartType { get { return Inert.Instance; } set { } }
        public dynamic SetSourceData(params object[] args) { return Inert.Instance; }
        public dynamic SeriesCollection { get { return Inert.Instance; } set { } }
        public dynamic HasTitle { get { return Inert.Instance; } set { } }
        public dynamic ChartTitle { get { return Inert.Instance; } set { } }
    }
}

namespace SpreadsheetGear.Shapes
{
    public partial class IShape
    {
        public dynamic Select(params object[] args) { return Inert.Instance; }
        public dynamic Name { get { return Inert.Instance; } set { } }
        public dynamic Chart { get { return Inert.Instance; } set { } }
    }
    public partial class IShapes : IEnumerable
    {
        public IEnumerator GetEnumerator() { return new object[0].GetEnumerator(); }
        public dynamic AddChart(params object[] args) { return Inert.Instance; }
    }
    public partial class IFillFormat
    {
        public dynamic ForeColor { get { return Inert.Instance; } set { } }
    }
}

namespace SpreadsheetGear.Drawing
{
    public partial class Color
    {
        public static explicit operator Color(System.Drawing.Color c) { return new Color(); }
    }
}
