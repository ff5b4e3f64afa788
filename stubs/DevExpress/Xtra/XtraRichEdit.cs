// Stand-in for DevExpress.XtraRichEdit (the rich-text editor control and its document server): the
// document is held in memory as the word-processing stand-in's node tree (stubs/Aspose.Words) and
// read by character positions: each run's characters, one for each field mark and one for each
// paragraph's end. Positions handed out follow later insertions and deletions. Fields, tables,
// paragraphs and document variables are read and edited on that tree; a document loads and saves
// in that stand-in's plain XML form whatever the format asked. Nothing is shown.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Aspose.Words;
using Aspose.Words.Fields;
using W = Aspose.Words;
using WT = Aspose.Words.Tables;

namespace DevExpress.XtraRichEdit.API.Native
{
    /// <summary>A character position of a document.</summary>
    public class DocumentPosition
    {
        internal int Pos;
        internal DocumentPosition(int pos) { Pos = pos; }
        public static bool operator >=(DocumentPosition a, DocumentPosition b) { return a.Pos >= b.Pos; }
        public static bool operator <=(DocumentPosition a, DocumentPosition b) { return a.Pos <= b.Pos; }
    }

    /// <summary>The characters from Start up to End (not included).</summary>
    public class DocumentRange
    {
        internal DocumentRange(DocumentPosition start, DocumentPosition end) { Start = start; End = end; }
        public DocumentPosition Start { get; private set; }
        public DocumentPosition End { get; private set; }
    }

    public class Field
    {
        readonly Document doc;
        readonly FieldStart mark;
        internal Field(Document doc, FieldStart mark) { this.doc = doc; this.mark = mark; }

        /// <summary>The positions of the start mark, of the separator (the end mark when there is none) and of the end mark.</summary>
        int[] Marks()
        {
            Dictionary<Node, int> at = doc.Leaves().ToDictionary(l => l.Node, l => l.Start);
            Node sep = null, end = null;
            for (Node n = mark.NextSibling; n != null && end == null; n = n.NextSibling)
            {
                if (n is FieldSeparator && sep == null) sep = n;
                if (n is FieldEnd) end = n;
            }
            int e = end != null ? at[end] : at[mark.ParentNode];
            return new[] { at[mark], sep != null ? at[sep] : e, e };
        }

        public DocumentRange Range { get { int[] m = Marks(); return doc.Span(m[0], m[2] + 1); } }
        public DocumentRange CodeRange { get { int[] m = Marks(); return doc.Span(m[0] + 1, m[1]); } }
        public DocumentRange ResultRange { get { int[] m = Marks(); return doc.Span(Math.Min(m[1] + 1, m[2]), m[2]); } }
        public bool ShowCodes { get; set; }
    }

    public class FieldCollection : IEnumerable<Field>
    {
        readonly Document doc;
        internal FieldCollection(Document doc) { this.doc = doc; }
        List<Field> Items { get { return doc.Tree.GetChildNodes(NodeType.FieldStart, true).Select(n => new Field(doc, (FieldStart)n)).ToList(); } }
        public int Count { get { return Items.Count; } }
        public Field this[int index] { get { return Items[index]; } }

        /// <summary>A field with the given code and an empty result, at a position.</summary>
        public void Create(DocumentPosition pos, string code)
        {
            string c = (code ?? "").TrimStart();
            FieldStart start = new FieldStart(doc.Tree, c.StartsWith("MERGEFIELD") ? FieldType.FieldMergeField : c.StartsWith("DOCVARIABLE") ? FieldType.FieldDocVariable : FieldType.FieldNone);
            doc.Put(pos.Pos, (code ?? "").Length + 3, start, new Run(doc.Tree, code ?? ""), new FieldSeparator(doc.Tree), new FieldEnd(doc.Tree));
        }

        /// <summary>DOCVARIABLE fields show their variable's value.</summary>
        public void Update()
        {
            foreach (Field f in Items)
            {
                string code = doc.GetText(f.CodeRange).Trim();
                if (!code.StartsWith("DOCVARIABLE")) continue;
                DocumentRange result = f.ResultRange;
                doc.InsertText(result.Start, Convert.ToString(doc.Variables[code.Substring("DOCVARIABLE".Length).Trim()]));
                doc.Delete(result);
            }
        }

        public IEnumerator<Field> GetEnumerator() { return Items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class Paragraph
    {
        readonly Document doc;
        readonly W.Paragraph node;
        internal Paragraph(Document doc, W.Paragraph node) { this.doc = doc; this.node = node; }
        public DocumentRange Range { get { return doc.SpanOf(node, true); } }
    }

    public class ParagraphCollection
    {
        readonly Document doc;
        internal ParagraphCollection(Document doc) { this.doc = doc; }
        /// <summary>The paragraph that holds a position.</summary>
        public Paragraph Get(DocumentPosition pos)
        {
            Node n = doc.NodeAt(pos.Pos);
            W.Paragraph p = n as W.Paragraph ?? (n == null ? null : n.ParentParagraph);
            return p == null ? null : new Paragraph(doc, p);
        }
    }

    public class TableCell
    {
        readonly Document doc;
        readonly WT.Cell node;
        internal TableCell(Document doc, WT.Cell node) { this.doc = doc; this.node = node; }
        public Table Table { get { return new Table(doc, (WT.Table)node.GetAncestor(NodeType.Table)); } }
        /// <summary>The cell's text, without the end of its last paragraph.</summary>
        public DocumentRange Range { get { return doc.SpanOf(node, false); } }
        public TableRow Row { get { return new TableRow(node.ParentRow); } }
    }

    public class TableCellCollection
    {
        readonly WT.Row row;
        internal TableCellCollection(WT.Row row) { this.row = row; }
        public int Count { get { return row.Cells.Count; } }
    }

    public class TableRow
    {
        readonly WT.Row node;
        internal TableRow(WT.Row node) { this.node = node; }
        public int Index { get { return ((WT.Table)node.ParentNode).Rows.IndexOf(node); } }
        public TableCellCollection Cells { get { return new TableCellCollection(node); } }
    }

    public class TableRowCollection
    {
        readonly Document doc;
        readonly WT.Table table;
        internal TableRowCollection(Document doc, WT.Table table) { this.doc = doc; this.table = table; }
        public int Count { get { return table.Rows.Count; } }
        public TableRow this[int index] { get { return new TableRow(table.Rows[index]); } }
        /// <summary>A row of empty cells, as many as the given row has, after it.</summary>
        public void InsertAfter(int index) { doc.AddRow(table.Rows[index]); }
        public void Append() { doc.AddRow(table.Rows[table.Rows.Count - 1]); }
    }

    public class Table
    {
        readonly Document doc;
        internal readonly WT.Table Node;
        internal Table(Document doc, WT.Table node) { this.doc = doc; Node = node; }
        public TableRowCollection Rows { get { return new TableRowCollection(doc, Node); } }
        public DocumentRange Range { get { return doc.SpanOf(Node, true); } }
        /// <summary>The cell at a row and column (from 0); outside the table it throws.</summary>
        public TableCell Cell(int row, int column) { return new TableCell(doc, Node.Rows[row].Cells[column]); }
        public TableCell this[int row, int column] { get { return Cell(row, column); } }
    }

    public class TableCollection
    {
        readonly Document doc;
        internal TableCollection(Document doc) { this.doc = doc; }
        /// <summary>The table cell that holds a position, or null outside tables.</summary>
        public TableCell GetTableCell(DocumentPosition pos)
        {
            Node n = doc.NodeAt(pos.Pos);
            WT.Cell cell = n == null ? null : (WT.Cell)n.GetAncestor(NodeType.Cell);
            return cell == null ? null : new TableCell(doc, cell);
        }

        public void Remove(Table table)
        {
            DocumentRange r = table.Range;
            table.Node.Remove();
            doc.Removed(Enumerable.Range(r.Start.Pos, r.End.Pos - r.Start.Pos).ToList());
        }
    }

    /// <summary>The document's named values, which DOCVARIABLE fields show.</summary>
    public class DocumentVariableCollection
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public object this[string name]
        {
            get { object v; return values.TryGetValue(name, out v) ? v : null; }
            set { values[name] = value; }
        }
        public void Add(string name, object value) { values.Add(name, value); }
    }

    public partial class Document
    {
        /// <summary>One character place of the text, or (for a run) as many as it holds.</summary>
        internal struct Leaf
        {
            public Node Node;   // a run, a field mark, or a paragraph for its end
            public int Start;
            public int Width;
        }

        readonly List<WeakReference> positions = new List<WeakReference>();
        internal W.Document Tree;

        public Document() { W.Document tree = new W.Document(); tree.AppendChild(new W.Paragraph(tree)); Load(tree); }

        internal void Load(W.Document tree)
        {
            Tree = tree;
            positions.Clear();
            Fields = new FieldCollection(this);
            Tables = new TableCollection(this);
            Paragraphs = new ParagraphCollection(this);
            Variables = new DocumentVariableCollection();
            CaretPosition = Position(0);
            Selection = Span(0, 0);
        }

        public FieldCollection Fields { get; private set; }
        public TableCollection Tables { get; private set; }
        public ParagraphCollection Paragraphs { get; private set; }
        public DocumentVariableCollection Variables { get; private set; }
        public DocumentRange Selection { get; set; }
        public DocumentPosition CaretPosition { get; set; }
        public void BeginUpdate() { }
        public void EndUpdate() { }

        internal List<Leaf> Leaves()
        {
            List<Leaf> list = new List<Leaf>();
            int pos = 0;
            Walk(Tree, list, ref pos);
            return list;
        }

        static void Walk(CompositeNode parent, List<Leaf> list, ref int pos)
        {
            foreach (Node n in parent.GetChildNodes(NodeType.Any, false))
            {
                int width = n is Run ? ((Run)n).Text.Length : n is FieldChar ? 1 : 0;
                if (n is CompositeNode)
                {
                    Walk((CompositeNode)n, list, ref pos);
                    if (n is W.Paragraph) width = 1;
                }
                list.Add(new Leaf { Node = n, Start = pos, Width = width });
                pos += width;
            }
        }

        static string TextOf(Leaf l)
        {
            if (l.Node is Run) return ((Run)l.Node).Text;
            if (l.Node is W.Paragraph) return "\r";
            return l.Node is FieldStart ? "\u0013" : l.Node is FieldSeparator ? "\u0014" : l.Node is FieldEnd ? "\u0015" : "";
        }

        internal DocumentPosition Position(int pos)
        {
            DocumentPosition p = new DocumentPosition(pos);
            positions.RemoveAll(w => !w.IsAlive);
            positions.Add(new WeakReference(p));
            return p;
        }

        internal DocumentRange Span(int start, int end) { return new DocumentRange(Position(start), Position(Math.Max(start, end))); }

        /// <summary>The characters of a node; without the last paragraph's end when asked.</summary>
        internal DocumentRange SpanOf(CompositeNode node, bool withLastEnd)
        {
            List<Leaf> inside = Leaves().Where(l => l.Width > 0 && (l.Node == node || l.Node.GetAncestor(node.NodeType) == node)).ToList();
            if (inside.Count == 0) return Span(0, 0);
            Leaf last = inside[inside.Count - 1];
            return Span(inside[0].Start, last.Start + (withLastEnd || !(last.Node is W.Paragraph) ? last.Width : 0));
        }

        /// <summary>The node whose character is at a position, or null past the end.</summary>
        internal Node NodeAt(int pos)
        {
            return Leaves().Where(l => l.Width > 0 && l.Start <= pos && pos < l.Start + l.Width).Select(l => l.Node).FirstOrDefault();
        }

        /// <summary>Puts nodes in at a position (splitting a run there), moving later positions by the characters added.</summary>
        internal void Put(int pos, int added, params Node[] nodes)
        {
            Leaf at = Leaves().FirstOrDefault(l => l.Width > 0 && l.Start <= pos && pos < l.Start + l.Width);
            CompositeNode parent;
            Node before = null;
            if (at.Node == null || at.Node is W.Paragraph)
            {
                parent = (CompositeNode)at.Node ?? (CompositeNode)Tree.GetChildNodes(NodeType.Paragraph, true).LastOrDefault() ?? (CompositeNode)Tree.AppendChild(new W.Paragraph(Tree));
            }
            else
            {
                parent = at.Node.ParentNode;
                before = at.Node;
                if (at.Node is Run && pos > at.Start)
                {
                    Run left = (Run)at.Node;
                    Run right = (Run)left.Clone(false);
                    right.Text = left.Text.Substring(pos - at.Start);
                    left.Text = left.Text.Substring(0, pos - at.Start);
                    before = parent.InsertAfter(right, left);
                }
            }
            foreach (Node n in nodes)
            {
                if (before == null) parent.AppendChild(n); else parent.InsertBefore(n, before);
            }
            Shift(pos, added);
        }

        internal void Shift(int pos, int added)
        {
            foreach (WeakReference w in positions)
            {
                DocumentPosition p = (DocumentPosition)w.Target;
                if (p != null && p.Pos >= pos) p.Pos += added;
            }
        }

        internal void AddRow(WT.Row after)
        {
            int pos = SpanOf(after, true).End.Pos;
            WT.Row row = (WT.Row)after.Clone(false);
            foreach (WT.Cell c in after.Cells) row.AppendChild(c.Clone(false));
            foreach (WT.Cell c in row.Cells) c.AppendChild(new W.Paragraph(Tree));
            after.ParentNode.InsertAfter(row, after);
            Shift(pos, row.Cells.Count);
        }

        /// <summary>Moves the positions back over the characters (at the positions given, in order) that were taken out.</summary>
        internal void Removed(List<int> gone)
        {
            foreach (WeakReference w in positions)
            {
                DocumentPosition p = (DocumentPosition)w.Target;
                if (p != null) p.Pos -= gone.Count(g => g < p.Pos);
            }
        }

        public string GetText(DocumentRange range)
        {
            int s = range.Start.Pos, e = range.End.Pos;
            return string.Concat(Leaves().Where(l => l.Width > 0 && l.Start < e && l.Start + l.Width > s).Select(l =>
            {
                string t = TextOf(l);
                int a = Math.Max(s, l.Start) - l.Start;
                return t.Substring(a, Math.Min(e, l.Start + l.Width) - l.Start - a);
            }));
        }

        public void InsertText(DocumentPosition pos, string text)
        {
            text = text ?? "";
            Put(pos.Pos, text.Length, new Run(Tree, text));
        }

        /// <summary>Takes the characters out; a paragraph whose end goes is joined with the next
        /// paragraph, and the end of a paragraph before a table or at the end of a cell stays.</summary>
        public void Delete(DocumentRange range)
        {
            int s = range.Start.Pos, e = range.End.Pos;
            List<int> gone = new List<int>();
            List<W.Paragraph> joined = new List<W.Paragraph>();
            foreach (Leaf l in Leaves())
            {
                int a = Math.Max(s, l.Start), b = Math.Min(e, l.Start + l.Width);
                if (a >= b) continue;
                if (l.Node is Run)
                {
                    Run r = (Run)l.Node;
                    r.Text = r.Text.Remove(a - l.Start, b - a);
                    if (r.Text.Length == 0) r.Remove();
                }
                else if (l.Node is W.Paragraph)
                {
                    if (!(l.Node.NextSibling is W.Paragraph)) continue;
                    joined.Add((W.Paragraph)l.Node);
                }
                else l.Node.Remove();
                gone.AddRange(Enumerable.Range(a, b - a));
            }
            for (int i = joined.Count - 1; i >= 0; i--)
            {
                W.Paragraph next = (W.Paragraph)joined[i].NextSibling;
                foreach (Node n in next.GetChildNodes(NodeType.Any, false)) joined[i].AppendChild(n);
                next.Remove();
            }
            Removed(gone);
        }

        public DocumentRange CreateRange(DocumentPosition start, int length) { return Span(start.Pos, start.Pos + length); }
    }
}

namespace DevExpress.XtraRichEdit
{
    using DevExpress.XtraRichEdit.API.Native;

    public enum DocumentFormat { Doc }

    /// <summary>A document without a control.</summary>
    public partial class RichEditDocumentServer
    {
        public Document Document { get; } = new Document();
        public void LoadDocument(Stream stream, DocumentFormat format) { Document.Load(new W.Document(stream)); }
        public void SaveDocument(Stream stream, DocumentFormat format) { Document.Tree.Save(stream, SaveFormat.Doc); }
    }

    /// <summary>The editor control: it holds the document it shows.</summary>
    public partial class RichEditControl
    {
        public Document Document { get; set; } = new Document();
        public void BeginUpdate() { }
        public void EndUpdate() { }
    }
}
