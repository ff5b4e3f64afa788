// Stand-in for SpreadsheetGear (spreadsheet library): workbooks of sheets whose cells hold values,
// formula text and comments, with workbook names and merged blocks; rows can be inserted. A
// workbook opens from an .xlsx package (values, formulas, comments, merged blocks and workbook
// names), a .csv file, or the plain XML form this stand-in saves; every save format writes that
// plain XML form. Nothing is calculated or drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace SpreadsheetGear
{
    public enum SheetVisibility { Visible, Hidden, VeryHidden }

    /// <summary>
    /// This stub has only these two formats; SpreadsheetGear's FileFormat also has others, such as
    /// CSV.
    /// </summary>
    public enum FileFormat { OpenXMLWorkbook, Excel8 }

    public static class Factory
    {
        public static IWorkbookSet GetWorkbookSet() { return new IWorkbookSet(); }
    }

    public partial class IWorkbookSet
    {
        readonly IWorkbooks workbooks;
        internal IWorkbookSet() { workbooks = new IWorkbooks(); }
        public IWorkbooks Workbooks { get { return workbooks; } }
    }

    public partial class IWorkbooks
    {
        IWorkbook Keep(IWorkbook wb, string name) { wb.FullName = name; return wb; }

        public IWorkbook Open(string fileName)
        {
            if (!File.Exists(fileName)) throw new FileNotFoundException("文件不存在", fileName);
            if (string.Equals(Path.GetExtension(fileName), ".csv", StringComparison.OrdinalIgnoreCase))
            {
                IWorkbook wb = new IWorkbook();
                wb.Worksheets.Attach(IWorksheet.FromCsv(Path.GetFileNameWithoutExtension(fileName), File.ReadAllLines(fileName)));
                return Keep(wb, fileName);
            }
            return Keep(Read(File.ReadAllBytes(fileName)), fileName);
        }

        public IWorkbook OpenFromMemory(byte[] content) { return Keep(Read(content), ""); }

        static IWorkbook Read(byte[] content)
        {
            if (content == null || content.Length == 0) throw new IOException("工作簿内容为空");
            IWorkbook wb = new IWorkbook();
            // Content that does not start with the zip signature is parsed as XML. Binary .xls
            // content (the Excel8 format) therefore fails in XDocument.Load here, whereas
            // SpreadsheetGear opens such workbooks.
            if (content.Length > 1 && content[0] == 'P' && content[1] == 'K')
            {
                using (ZipArchive zip = new ZipArchive(new MemoryStream(content), ZipArchiveMode.Read))
                    XlsxReader.Read(zip, wb);
            }
            else
            {
                XDocument doc = XDocument.Load(new MemoryStream(content));
                foreach (XElement se in doc.Root.Elements("sheet"))
                {
                    string vis = (string)se.Attribute("visible");
                    IWorksheet sheet = new IWorksheet((string)se.Attribute("name"), vis == null ? SheetVisibility.Visible : (SheetVisibility)Enum.Parse(typeof(SheetVisibility), vis));
                    foreach (XElement ce in se.Elements("c"))
                    {
                        int r = (int)ce.Attribute("r"), c = (int)ce.Attribute("c");
                        string type = (string)ce.Attribute("t");
                        XAttribute v = ce.Attribute("v");
                        if (v != null) sheet.Set(r, c, type == "n" ? (object)double.Parse(v.Value, CultureInfo.InvariantCulture) : type == "b" ? (object)bool.Parse(v.Value) : v.Value);
                        XAttribute f = ce.Attribute("f");
                        if (f != null) sheet.Cell(r, c, true).Formula = f.Value;
                        XAttribute m = ce.Attribute("comment");
                        if (m != null) sheet.Cell(r, c, true).Comment = m.Value;
                    }
                    foreach (XElement me in se.Elements("merge"))
                        sheet.Merged.Add(new[] { (int)me.Attribute("r"), (int)me.Attribute("c"), (int)me.Attribute("rows"), (int)me.Attribute("columns") });
                    wb.Worksheets.Attach(sheet);
                }
                foreach (XElement ne in doc.Root.Elements("name"))
                    wb.Names.Add((string)ne.Attribute("name"), (string)ne.Attribute("refersTo"));
            }
            return wb;
        }
    }

    public partial class IWorkbook
    {
        readonly IWorksheets worksheets;
        readonly INames names;
        internal IWorkbook() { worksheets = new IWorksheets(this); names = new INames(this, null); }
        public IWorksheets Worksheets { get { return worksheets; } }
        public INames Names { get { return names; } }
        public string FullName { get; internal set; }
        public IWorksheet ActiveWorksheet { get { return worksheets.Active; } }
        public IWorksheet ActiveSheet { get { return worksheets.Active; } }

        /// <summary>Writes the workbook in the stand-in's plain XML form, whatever the format asked.</summary>
        public void SaveToStream(Stream stream, FileFormat format)
        {
            // SpreadsheetGear writes the requested format: an .xlsx package for OpenXMLWorkbook
            // and a binary .xls for Excel8. Here both give the same XML document, so the stream
            // holds neither an .xlsx nor an .xls file.
            XElement root = new XElement("workbook");
            foreach (IWorksheet sheet in worksheets)
            {
                XElement se = new XElement("sheet", new XAttribute("name", sheet.Name));
                if (sheet.Visible != SheetVisibility.Visible) se.SetAttributeValue("visible", sheet.Visible);
                foreach (KeyValuePair<long, Cell> kv in sheet.AllCells.OrderBy(k => k.Key))
                {
                    Cell cell = kv.Value;
                    if (cell.Value == null && cell.Formula == null && cell.Comment == null) continue;
                    XElement ce = new XElement("c", new XAttribute("r", (int)(kv.Key >> 20)), new XAttribute("c", (int)(kv.Key & 0xFFFFF)));
                    if (cell.Value != null)
                    {
                        bool num = cell.Value is double || cell.Value is int || cell.Value is decimal || cell.Value is long || cell.Value is short || cell.Value is float;
                        ce.SetAttributeValue("t", num ? "n" : cell.Value is bool ? "b" : "s");
                        ce.SetAttributeValue("v", num ? Convert.ToDouble(cell.Value).ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(cell.Value, CultureInfo.InvariantCulture));
                    }
                    if (cell.Formula != null) ce.SetAttributeValue("f", cell.Formula);
                    if (cell.Comment != null) ce.SetAttributeValue("comment", cell.Comment);
                    se.Add(ce);
                }
                foreach (int[] m in sheet.Merged)
                    se.Add(new XElement("merge", new XAttribute("r", m[0]), new XAttribute("c", m[1]), new XAttribute("rows", m[2]), new XAttribute("columns", m[3])));
                root.Add(se);
            }
            foreach (IName n in names) root.Add(new XElement("name", new XAttribute("name", n.Name), new XAttribute("refersTo", n.RefersTo ?? "")));
            new XDocument(root).Save(stream);
        }

        /// <summary>
        /// The file gets this stub's XML form even when its name ends in .xlsx or .xls.
        /// </summary>
        public void SaveAs(string fileName, FileFormat format)
        {
            using (FileStream fs = File.Create(fileName)) SaveToStream(fs, format);
            FullName = fileName;
        }

        public void Save() { if (!string.IsNullOrEmpty(FullName)) SaveAs(FullName, FileFormat.OpenXMLWorkbook); }

    }

    public partial class IWorksheets : IEnumerable<IWorksheet>
    {
        readonly List<IWorksheet> sheets = new List<IWorksheet>();
        readonly IWorkbook workbook;
        internal IWorksheet Active;
        internal IWorksheets(IWorkbook workbook) { this.workbook = workbook; }
        public int Count { get { return sheets.Count; } }
        public IWorksheet this[string name] { get { return sheets.FirstOrDefault(s => s.Name == name); } }
        internal void Attach(IWorksheet sheet)
        {
            sheet.Workbook = workbook;
            sheets.Add(sheet);
            if (Active == null) Active = sheet;
        }
        internal int IndexOf(IWorksheet sheet) { return sheets.IndexOf(sheet); }
        public IEnumerator<IWorksheet> GetEnumerator() { return sheets.ToList().GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    /// <summary>One cell's content.</summary>
    internal sealed class Cell
    {
        public object Value;
        public string Formula;
        public string Comment;
    }

    public partial class IWorksheet
    {
        readonly Dictionary<long, Cell> cells = new Dictionary<long, Cell>();
        readonly INames names;
        internal IWorksheet(string name, SheetVisibility visible) { Name = name; Visible = visible; names = new INames(null, this); }
        public string Name { get; set; }
        public SheetVisibility Visible { get; set; }
        public IWorkbook Workbook { get; internal set; }
        public INames Names { get { return names; } }
        public int Index { get { return Workbook == null ? 0 : Workbook.Worksheets.IndexOf(this); } }
        internal Dictionary<long, Cell> AllCells { get { return cells; } }
        /// <summary>The merged blocks, each as first row, first column, rows, columns.</summary>
        internal readonly List<int[]> Merged = new List<int[]>();

        /// <summary>The merged block that holds a cell, or null.</summary>
        internal int[] MergedAt(int row, int column)
        {
            return Merged.FirstOrDefault(m => row >= m[0] && row < m[0] + m[2] && column >= m[1] && column < m[1] + m[3]);
        }

        /// <summary>From the first cell to the last row and column that hold anything.</summary>
        public IRange UsedRange
        {
            get
            {
                int rows = 0, columns = 0;
                foreach (long k in cells.Keys)
                {
                    rows = Math.Max(rows, (int)(k >> 20) + 1);
                    columns = Math.Max(columns, (int)(k & 0xFFFFF) + 1);
                }
                return new IRange(this, 0, 0, Math.Max(rows, 1), Math.Max(columns, 1));
            }
        }
        public IRange Cells { get { return new IRange(this, 0, 0, 1048576, 16384); } }
        public IRange Range { get { return Cells; } }

        internal Cell Cell(int row, int column, bool create)
        {
            Cell c;
            long key = (long)row << 20 | (uint)column;
            if (!cells.TryGetValue(key, out c) && create) cells[key] = c = new Cell();
            return c;
        }

        public void Set(int row, int column, object value)
        {
            if (value == null || value is string && ((string)value).Length == 0)
            {
                Cell c = Cell(row, column, false);
                if (c != null) c.Value = null;
                return;
            }
            Cell(row, column, true).Value = value;
        }

        public object Get(int row, int column)
        {
            Cell c = Cell(row, column, false);
            return c == null ? null : c.Value;
        }

        /// <summary>Moves the rows from a row on down by a count, leaving empty rows.</summary>
        internal void InsertRows(int atRow, int count)
        {
            List<KeyValuePair<long, Cell>> moved = cells.Where(k => (k.Key >> 20) >= atRow).ToList();
            foreach (var kv in moved) cells.Remove(kv.Key);
            foreach (var kv in moved) cells[kv.Key + ((long)count << 20)] = kv.Value;
            foreach (int[] m in Merged)
            {
                if (m[0] >= atRow) m[0] += count;
                else if (m[0] + m[2] > atRow) m[2] += count;
            }
        }

        /// <summary>Comma-separated lines; a quoted field may hold commas and doubled quotes; numbers become numbers.</summary>
        public static IWorksheet FromCsv(string name, string[] lines)
        {
            var sheet = new IWorksheet(name, SheetVisibility.Visible);
            for (int r = 0; r < lines.Length; r++)
            {
                var fields = new List<string>();
                var cur = new StringBuilder();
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
            if (double.TryParse(text, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out d)) return d;
            return text;
        }
    }

    /// <summary>A cell comment; its text is what ToString gives.</summary>
    public partial class IComment
    {
        readonly IRange cell;
        internal IComment(IRange cell) { this.cell = cell; }
        public override string ToString() { Cell c = cell.Worksheet.Cell(cell.Row, cell.Column, false); return c == null ? "" : c.Comment ?? ""; }
    }

    /// <summary>A block of cells of a sheet, from a first row and column (from 0), with a size.</summary>
    public partial class IRange : IEnumerable
    {
        readonly IWorksheet sheet;
        internal IRange(IWorksheet sheet, int row, int column, int rows, int columns)
        {
            this.sheet = sheet; Row = row; Column = column; RowCount = rows; ColumnCount = columns;
        }
        public IWorksheet Worksheet { get { return sheet; } }
        public int Row { get; private set; }
        public int Column { get; private set; }
        public int RowCount { get; private set; }
        public int ColumnCount { get; private set; }
        public int LastRow { get { return Row + RowCount - 1; } }
        public int LastColumn { get { return Column + ColumnCount - 1; } }
        public IRange Cells { get { return this; } }
        /// <summary>The cell at a row and column counted from this block's first cell.</summary>
        public IRange this[int r, int c] { get { return new IRange(sheet, Row + r, Column + c, 1, 1); } }
        /// <summary>The cells from one position to another, counted from this block's first cell.</summary>
        public IRange this[int r1, int c1, int r2, int c2] { get { return new IRange(sheet, Row + r1, Column + c1, r2 - r1 + 1, c2 - c1 + 1); } }
        public IRange EntireRow { get { return new IRange(sheet, Row, 0, RowCount, 16384); } }

        public object Value
        {
            get { return sheet.Get(Row, Column); }
            set
            {
                // Only the first 65536 rows and 256 columns of the block are set, while
                // SpreadsheetGear sets every cell of the range. For example, EntireRow spans 16384
                // columns, and setting its Value here fills only columns 0 to 255 and leaves the
                // rest unchanged.
                for (int r = 0; r < Math.Min(RowCount, 65536); r++)
                    for (int c = 0; c < Math.Min(ColumnCount, 256); c++) sheet.Set(Row + r, Column + c, value);
            }
        }

        public string Text
        {
            get
            {
                // SpreadsheetGear gives the text as the cell's number format shows it. This stub
                // applies no format: a double uses the current culture's general form, and a bool
                // gives "True" or "False" rather than "TRUE" or "FALSE".
                object v = Value;
                return v is double ? ((double)v).ToString(CultureInfo.CurrentCulture) : Convert.ToString(v, CultureInfo.CurrentCulture) ?? "";
            }
        }

        public string Formula
        {
            get { Cell c = sheet.Cell(Row, Column, false); return c == null ? "" : c.Formula ?? Convert.ToString(c.Value, CultureInfo.InvariantCulture) ?? ""; }
            set
            {
                // Only the formula text is stored, and nothing is calculated, so Value keeps what
                // the cell held before. For example, setting "=1+1" on an empty cell leaves Value
                // null and Text "", where SpreadsheetGear would give 2.
                if (value != null && value.StartsWith("=")) sheet.Cell(Row, Column, true).Formula = value;
                else { Cell c = sheet.Cell(Row, Column, false); if (c != null) c.Formula = null; Value = IWorksheet.Typed(value ?? ""); }
            }
        }

        /// <summary>Whether the block's first cell lies in a merged block.</summary>
        public bool MergeCells { get { return sheet.MergedAt(Row, Column) != null; } }
        /// <summary>The merged block that holds the first cell; a block not merged is its own.</summary>
        public IRange MergeArea { get { int[] m = sheet.MergedAt(Row, Column); return m == null ? this : new IRange(sheet, m[0], m[1], m[2], m[3]); } }

        public ValueType ValueType
        {
            get
            {
                object v = Value;
                // SpreadsheetGear's ValueType also has Error. This stub never returns it: an error
                // cell read from an .xlsx holds its error text as a string and so is reported as
                // Text.
                if (v == null || v is string && ((string)v).Length == 0) return ValueType.Empty;
                if (v is bool) return ValueType.Logical;
                if (v is string) return ValueType.Text;
                return ValueType.Number;
            }
        }

        /// <summary>The first cell's comment, or null when it has none.</summary>
        public IComment Comment { get { Cell c = sheet.Cell(Row, Column, false); return c == null || c.Comment == null ? null : new IComment(this[0, 0]); } }

        public IComment AddComment(string text)
        {
            sheet.Cell(Row, Column, true).Comment = text ?? "";
            return new IComment(this[0, 0]);
        }

        public void ClearComments()
        {
            // As with the Value setter, only the first 65536 rows and 256 columns of the block are
            // cleared, where SpreadsheetGear clears the comments of every cell in the range.
            for (int r = 0; r < Math.Min(RowCount, 65536); r++)
                for (int c = 0; c < Math.Min(ColumnCount, 256); c++)
                {
                    Cell cell = sheet.Cell(Row + r, Column + c, false);
                    if (cell != null) cell.Comment = null;
                }
        }

        /// <summary>Inserts as many whole rows as the block has, above it; the rows below move down.</summary>
        public void Insert() { sheet.InsertRows(Row, RowCount); }

        /// <summary>"$B$3" for the cell in row 2, column 1 (from 0); "$B$3:$C$4" for a block.</summary>
        public string Address
        {
            get
            {
                string a = "$" + ColumnName(Column) + "$" + (Row + 1);
                return RowCount == 1 && ColumnCount == 1 ? a : a + ":$" + ColumnName(LastColumn) + "$" + (LastRow + 1);
            }
        }

        public static string ColumnName(int column)
        {
            string s = "";
            for (int c = column + 1; c > 0; c = (c - 1) / 26) s = (char)('A' + (c - 1) % 26) + s;
            return s;
        }

        public IEnumerator GetEnumerator()
        {
            for (int r = 0; r < RowCount; r++)
                for (int c = 0; c < ColumnCount; c++) yield return this[r, c];
        }
    }

    public enum ValueType { Empty, Number, Text, Logical }

    /// <summary>The defined names of a workbook (or of a sheet).</summary>
    public partial class INames : IEnumerable<IName>
    {
        readonly List<IName> names = new List<IName>();
        readonly IWorkbook workbook;
        readonly IWorksheet worksheet;
        internal INames(IWorkbook workbook, IWorksheet worksheet) { this.workbook = workbook; this.worksheet = worksheet; }
        internal IWorkbook Workbook { get { return workbook ?? (worksheet == null ? null : worksheet.Workbook); } }
        public IName this[string name] { get { return names.FirstOrDefault(n => n.Name == name); } }
        public IName Add(string name, string refersTo)
        {
            IName n = this[name];
            if (n == null) { n = new IName(this, name); names.Add(n); }
            n.RefersTo = refersTo;
            return n;
        }
        public IEnumerator<IName> GetEnumerator() { return names.ToList().GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    /// <summary>A defined name: "=Sheet1!$A$1:$B$2" refers to a block of a sheet.</summary>
    public partial class IName
    {
        readonly INames owner;
        internal IName(INames owner, string name) { this.owner = owner; Name = name; }
        public string Name { get; set; }
        public string RefersTo { get; set; }
        public IRange RefersToRange
        {
            get
            {
                string r = (RefersTo ?? "").TrimStart('=');
                int bang = r.LastIndexOf('!');
                if (bang < 0 || owner.Workbook == null) return null;
                IWorksheet sheet = owner.Workbook.Worksheets[r.Substring(0, bang).Trim('\'')];
                if (sheet == null) return null;
                string[] parts = r.Substring(bang + 1).Replace("$", "").Split(':');
                int r1, c1, r2, c2;
                if (!XlsxReader.CellRef(parts[0], out r1, out c1)) return null;
                if (parts.Length < 2 || !XlsxReader.CellRef(parts[1], out r2, out c2)) { r2 = r1; c2 = c1; }
                return new IRange(sheet, r1, c1, r2 - r1 + 1, c2 - c1 + 1);
            }
        }
    }

    /// <summary>The sheets of an .xlsx package, with their cells' values, formulas and comments, and the workbook's names.</summary>
    static class XlsxReader
    {
        static readonly XNamespace Main = "http://schemas.openxmlformats.org/spreadsheetml/2006/main";
        static readonly XNamespace Rel = "http://schemas.openxmlformats.org/officeDocument/2006/relationships";
        static readonly XNamespace PackageRel = "http://schemas.openxmlformats.org/package/2006/relationships";

        public static void Read(ZipArchive zip, IWorkbook workbook)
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
            foreach (XElement s in wb.Root.Element(Main + "sheets").Elements(Main + "sheet"))
            {
                string state = (string)s.Attribute("state");
                var sheet = new IWorksheet((string)s.Attribute("name"),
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
                            else value = v == null ? null : IWorksheet.Typed(v.Value);
                            sheet.Set(row, col, value);
                            XElement f = c.Element(Main + "f");
                            if (f != null && f.Value.Length > 0) sheet.Cell(row, col, true).Formula = "=" + f.Value;
                        }
                    if (doc != null)
                        foreach (XElement mc in doc.Descendants(Main + "mergeCell"))
                        {
                            string[] ends = ((string)mc.Attribute("ref") ?? "").Split(':');
                            int r1, c1, r2, c2;
                            if (ends.Length == 2 && CellRef(ends[0], out r1, out c1) && CellRef(ends[1], out r2, out c2))
                                sheet.Merged.Add(new[] { r1, c1, r2 - r1 + 1, c2 - c1 + 1 });
                        }
                    int slash = path.LastIndexOf('/');
                    XDocument sheetRels = Load(zip, path.Substring(0, slash) + "/_rels" + path.Substring(slash) + ".rels");
                    if (sheetRels != null)
                        foreach (XElement r in sheetRels.Root.Elements(PackageRel + "Relationship").Where(r => ((string)r.Attribute("Type") ?? "").EndsWith("/comments")))
                        {
                            XDocument comments = Load(zip, PartPath(path, (string)r.Attribute("Target")));
                            if (comments != null)
                                foreach (XElement cm in comments.Descendants(Main + "comment"))
                                {
                                    int row, col;
                                    if (CellRef((string)cm.Attribute("ref"), out row, out col))
                                        sheet.Cell(row, col, true).Comment = string.Concat(cm.Descendants(Main + "t").Select(t => t.Value));
                                }
                        }
                }
                workbook.Worksheets.Attach(sheet);
            }
            XElement names = wb.Root.Element(Main + "definedNames");
            if (names != null)
                foreach (XElement n in names.Elements(Main + "definedName").Where(n => n.Attribute("localSheetId") == null))
                    workbook.Names.Add((string)n.Attribute("name"), "=" + n.Value);
        }

        /// <summary>The part a relationship's target names, from the part that holds the relationship.</summary>
        static string PartPath(string from, string target)
        {
            if (target.StartsWith("/")) return target.Substring(1);
            var parts = from.Split('/').ToList();
            parts.RemoveAt(parts.Count - 1);
            foreach (string p in target.Split('/'))
            {
                if (p == "..") parts.RemoveAt(parts.Count - 1);
                else if (p != ".") parts.Add(p);
            }
            return string.Join("/", parts);
        }

        static XDocument Load(ZipArchive zip, string path)
        {
            ZipArchiveEntry e = zip.GetEntry(path);
            if (e == null) return null;
            using (Stream s = e.Open()) return XDocument.Load(s);
        }

        /// <summary>"B3" is row 2, column 1 (from 0).</summary>
        internal static bool CellRef(string reference, out int row, out int col)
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
