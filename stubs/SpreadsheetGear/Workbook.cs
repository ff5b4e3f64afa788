// Stand-in for SpreadsheetGear (spreadsheet library): opening a workbook file and reading the
// cells of its sheets. An .xlsx file is read from its package (sheets, shared strings, visibility);
// a .csv file is one sheet named after the file. Nothing is calculated or written.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Xml.Linq;

namespace SpreadsheetGear
{
    public enum SheetVisibility { Visible, Hidden, VeryHidden }

    public static class Factory
    {
        public static IWorkbookSet GetWorkbookSet() { return new WorkbookSet(); }
    }

    public interface IWorkbookSet { IWorkbooks Workbooks { get; } }

    public interface IWorkbooks { IWorkbook Open(string fileName); }

    public interface IWorkbook { IWorksheets Worksheets { get; } }

    public interface IWorksheets : IEnumerable<IWorksheet> { int Count { get; } }

    public interface IWorksheet
    {
        string Name { get; }
        SheetVisibility Visible { get; }
        IRange UsedRange { get; }
        IRange Cells { get; }
    }

    /// <summary>A block of cells: its size, and the cells inside it by row and column from 0.</summary>
    public interface IRange
    {
        int RowCount { get; }
        int ColumnCount { get; }
        IRange this[int row, int column] { get; }
        object Value { get; }
        string Text { get; }
    }

    sealed class WorkbookSet : IWorkbookSet, IWorkbooks
    {
        public IWorkbooks Workbooks { get { return this; } }

        public IWorkbook Open(string fileName)
        {
            if (!File.Exists(fileName)) throw new FileNotFoundException("文件不存在", fileName);
            if (string.Equals(Path.GetExtension(fileName), ".csv", StringComparison.OrdinalIgnoreCase))
                return new Workbook(new[] { Worksheet.FromCsv(Path.GetFileNameWithoutExtension(fileName), File.ReadAllLines(fileName)) });
            using (ZipArchive zip = ZipFile.OpenRead(fileName))
                return new Workbook(XlsxReader.Read(zip));
        }
    }

    sealed class Workbook : IWorkbook, IWorksheets
    {
        readonly List<IWorksheet> sheets;
        public Workbook(IEnumerable<IWorksheet> sheets) { this.sheets = sheets.ToList(); }
        public IWorksheets Worksheets { get { return this; } }
        public int Count { get { return sheets.Count; } }
        public IEnumerator<IWorksheet> GetEnumerator() { return sheets.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    sealed class Worksheet : IWorksheet
    {
        readonly Dictionary<long, object> cells = new Dictionary<long, object>();
        int rows, columns;
        public Worksheet(string name, SheetVisibility visible) { Name = name; Visible = visible; }
        public string Name { get; }
        public SheetVisibility Visible { get; }
        public IRange UsedRange { get { return new Range(this, 0, 0, rows, columns); } }
        public IRange Cells { get { return new Range(this, 0, 0, 1048576, 16384); } }

        public void Set(int row, int column, object value)
        {
            if (value == null || value is string && ((string)value).Length == 0) return;
            cells[(long)row << 20 | (uint)column] = value;
            rows = Math.Max(rows, row + 1);
            columns = Math.Max(columns, column + 1);
        }

        public object Get(int row, int column)
        {
            object v;
            return cells.TryGetValue((long)row << 20 | (uint)column, out v) ? v : null;
        }

        /// <summary>Comma-separated lines; a quoted field may hold commas and doubled quotes; numbers become numbers.</summary>
        public static Worksheet FromCsv(string name, string[] lines)
        {
            var sheet = new Worksheet(name, SheetVisibility.Visible);
            for (int r = 0; r < lines.Length; r++)
            {
                var fields = new List<string>();
                var cur = new System.Text.StringBuilder();
                bool quoted = false;
                string line = lines[r];
                for (int i = 0; i < line.Length; i++)
                {
                    char ch = line[i];
                    if (quoted)
                    {
                        if (ch == '"' && i + 1 < line.Length && line[i + 1] == '"') { cur.Append('"'); i++; }
                        else if (ch == '"') quoted = false;
                        else cur.Append(ch);
                    }
                    else if (ch == '"') quoted = true;
                    else if (ch == ',') { fields.Add(cur.ToString()); cur.Clear(); }
                    else cur.Append(ch);
                }
                fields.Add(cur.ToString());
                for (int c = 0; c < fields.Count; c++) sheet.Set(r, c, Typed(fields[c]));
            }
            return sheet;
        }

        internal static object Typed(string text)
        {
            double d;
            if (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out d)) return d;
            return text;
        }
    }

    sealed class Range : IRange
    {
        readonly Worksheet sheet;
        readonly int row, column;
        public Range(Worksheet sheet, int row, int column, int rows, int columns)
        {
            this.sheet = sheet; this.row = row; this.column = column; RowCount = rows; ColumnCount = columns;
        }
        public int RowCount { get; }
        public int ColumnCount { get; }
        public IRange this[int r, int c] { get { return new Range(sheet, row + r, column + c, 1, 1); } }
        public object Value { get { return sheet.Get(row, column); } }
        public string Text
        {
            get
            {
                object v = Value;
                return v is double ? ((double)v).ToString(CultureInfo.CurrentCulture) : Convert.ToString(v, CultureInfo.CurrentCulture) ?? "";
            }
        }
    }

    /// <summary>The sheets of an .xlsx package, with their cells' values.</summary>
    static class XlsxReader
    {
        static readonly XNamespace Main = "http://schemas.openxmlformats.org/spreadsheetml/2006/main";
        static readonly XNamespace Rel = "http://schemas.openxmlformats.org/officeDocument/2006/relationships";
        static readonly XNamespace PackageRel = "http://schemas.openxmlformats.org/package/2006/relationships";

        public static IEnumerable<IWorksheet> Read(ZipArchive zip)
        {
            List<string> shared = new List<string>();
            XDocument sst = Load(zip, "xl/sharedStrings.xml");
            if (sst != null)
                foreach (XElement si in sst.Root.Elements(Main + "si"))
                    shared.Add(string.Concat(si.Descendants(Main + "t").Select(t => t.Value)));
            XDocument wb = Load(zip, "xl/workbook.xml");
            XDocument rels = Load(zip, "xl/_rels/workbook.xml.rels");
            var targets = rels == null ? new Dictionary<string, string>()
                : rels.Root.Elements(PackageRel + "Relationship").ToDictionary(r => (string)r.Attribute("Id"), r => (string)r.Attribute("Target"));
            var result = new List<IWorksheet>();
            foreach (XElement s in wb.Root.Element(Main + "sheets").Elements(Main + "sheet"))
            {
                string state = (string)s.Attribute("state");
                var sheet = new Worksheet((string)s.Attribute("name"),
                    state == "hidden" ? SheetVisibility.Hidden : state == "veryHidden" ? SheetVisibility.VeryHidden : SheetVisibility.Visible);
                string target;
                if (targets.TryGetValue((string)s.Attribute(Rel + "id") ?? "", out target))
                {
                    string path = target.StartsWith("/") ? target.Substring(1) : "xl/" + target;
                    XDocument doc = Load(zip, path);
                    if (doc != null)
                        foreach (XElement c in doc.Descendants(Main + "c"))
                        {
                            int row, col;
                            if (!CellRef((string)c.Attribute("r"), out row, out col)) continue;
                            string type = (string)c.Attribute("t");
                            XElement v = c.Element(Main + "v");
                            object value;
                            if (type == "s" && v != null) value = shared[int.Parse(v.Value, CultureInfo.InvariantCulture)];
                            else if (type == "inlineStr") value = string.Concat(c.Descendants(Main + "t").Select(t => t.Value));
                            else if (type == "str" || type == "b" || type == "e") value = v == null ? null : v.Value;
                            else value = v == null ? null : Worksheet.Typed(v.Value);
                            sheet.Set(row, col, value);
                        }
                }
                result.Add(sheet);
            }
            return result;
        }

        static XDocument Load(ZipArchive zip, string path)
        {
            ZipArchiveEntry e = zip.GetEntry(path);
            if (e == null) return null;
            using (Stream s = e.Open()) return XDocument.Load(s);
        }

        /// <summary>"B3" is row 2, column 1 (from 0).</summary>
        static bool CellRef(string reference, out int row, out int col)
        {
            row = col = 0;
            if (string.IsNullOrEmpty(reference)) return false;
            int i = 0;
            while (i < reference.Length && char.IsLetter(reference[i])) { col = col * 26 + (char.ToUpperInvariant(reference[i]) - 'A' + 1); i++; }
            if (i == 0 || !int.TryParse(reference.Substring(i), out row)) return false;
            row--; col--;
            return true;
        }
    }
}

namespace SpreadsheetGear.Advanced.Cells { internal static class NamespaceHolder { } }
namespace SpreadsheetGear.Formulas { internal static class NamespaceHolder { } }
namespace SpreadsheetGear.CalcEngine { internal static class NamespaceHolder { } }
