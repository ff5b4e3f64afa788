// Stand-in for the spreadsheet library's editor control, drawing, shape and chart parts: the types
// and members the code names beyond the workbook model. The editor control holds a workbook, its
// active sheet and a selection; sheets are added after others, blocks of cells copied and comments
// shown or hidden. Nothing is drawn; a drawing member gives an inert value that takes any further
// member.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;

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
        /// <summary>A new empty sheet after the given one, named "Sheet" and the first number no sheet has.</summary>
        public IWorksheet AddAfter(IWorksheet sheet)
        {
            int n = 1;
            while (this["Sheet" + n] != null) n++;
            IWorksheet added = new IWorksheet("Sheet" + n, SheetVisibility.Visible);
            Attach(added);
            sheets.Remove(added);
            sheets.Insert(sheets.IndexOf(sheet) + 1, added);
            return added;
        }
    }
    public partial class IWorksheet
    {
        internal readonly HashSet<long> ShownComments = new HashSet<long>();
        public dynamic WindowInfo { get { return Inert.Instance; } set { } }
        public dynamic DisplayAutomaticPageBreaks { get { return Inert.Instance; } set { } }
        public dynamic PageSetup { get { return Inert.Instance; } set { } }
        public dynamic Shapes { get { return Inert.Instance; } set { } }
    }
    public enum PasteOperation { None }
    public enum PasteType { All }
    public partial class IRange
    {
        /// <summary>Copies the block's values, formulas, comments and merged blocks to the same
        /// places counted from the destination's first cell; what stood there is replaced. The
        /// paste options are taken as "everything".</summary>
        public void Copy(IRange destination, params object[] options)
        {
            IWorksheet dst = destination.Worksheet;
            int dr = destination.Row - Row, dc = destination.Column - Column;
            Func<int, int, bool> inBlock = (r, c) => r >= Row && r <= LastRow && c >= Column && c <= LastColumn;
            var copied = sheet.AllCells.Where(kv => inBlock((int)(kv.Key >> 20), (int)(kv.Key & 0xFFFFF)))
                .Select(kv => new { r = (int)(kv.Key >> 20) + dr, c = (int)(kv.Key & 0xFFFFF) + dc, cell = kv.Value }).ToList();
            var merged = sheet.Merged.Where(m => inBlock(m[0], m[1]) && inBlock(m[0] + m[2] - 1, m[1] + m[3] - 1)).ToList();
            foreach (long k in dst.AllCells.Keys.Where(k => inBlock((int)(k >> 20) - dr, (int)(k & 0xFFFFF) - dc)).ToList()) dst.AllCells.Remove(k);
            dst.Merged.RemoveAll(m => inBlock(m[0] - dr, m[1] - dc));
            foreach (var x in copied)
            {
                Cell c = dst.Cell(x.r, x.c, true);
                c.Value = x.cell.Value; c.Formula = x.cell.Formula; c.Comment = x.cell.Comment;
            }
            foreach (int[] m in merged) dst.Merged.Add(new[] { m[0] + dr, m[1] + dc, m[2], m[3] });
        }
        public dynamic Width { get { return Inert.Instance; } set { } }
        public dynamic Height { get { return Inert.Instance; } set { } }
        public long CellCount { get { return (long)RowCount * ColumnCount; } }
        public dynamic Borders { get { return Inert.Instance; } set { } }
    }
    public partial class IComment
    {
        public dynamic Shape { get { return Inert.Instance; } set { } }
        /// <summary>Whether the comment is shown beside its cell (kept by the sheet).</summary>
        public bool Visible
        {
            get { return cell.Worksheet.ShownComments.Contains(Key); }
            set { if (value) cell.Worksheet.ShownComments.Add(Key); else cell.Worksheet.ShownComments.Remove(Key); }
        }
        long Key { get { return (long)cell.Row << 20 | (uint)cell.Column; } }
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

namespace SpreadsheetGear.Windows.Forms
{
    /// <summary>The spreadsheet editor control: it shows a workbook's active sheet and a
    /// selected block of it (the first cell when none was chosen).</summary>
    public partial class WorkbookView
    {
        IRange selection;
        public void GetLock() { }
        public void ReleaseLock() { }
        public IWorkbook ActiveWorkbook { get; set; }
        public IWorksheet ActiveWorksheet { get { return ActiveWorkbook == null ? null : ActiveWorkbook.ActiveWorksheet; } }
        public IWorksheet ActiveSheet { get { return ActiveWorksheet; } }
        public IRange RangeSelection
        {
            get { return selection != null && selection.Worksheet == ActiveWorksheet ? selection : ActiveWorksheet == null ? null : ActiveWorksheet.Cells[0, 0]; }
            set { selection = value; }
        }
        public CommandManager ActiveCommandManager { get; } = new CommandManager();
    }

    /// <summary>Runs the editor's commands: an object with an Execute() method.</summary>
    public sealed class CommandManager
    {
        public void Execute(object command) { command.GetType().GetMethod("Execute", Type.EmptyTypes).Invoke(command, null); }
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
