// Stand-in for Aspose.Words.Tables (tables of a word-processing document): a table holds rows,
// a row holds cells, a cell holds paragraphs.
using Aspose.Words;

namespace Aspose.Words.Tables
{
    public class Table : CompositeNode
    {
        public Table(Document doc) : base(doc) { }
        public override NodeType NodeType { get { return NodeType.Table; } }
        public ChildList<Row> Rows { get { return new ChildList<Row>(this); } }
        public override Node Clone(bool isCloneChildren) { return CloneInto(new Table(Document), isCloneChildren); }
    }

    public class Row : CompositeNode
    {
        public Row(Document doc) : base(doc) { }
        public override NodeType NodeType { get { return NodeType.Row; } }
        public ChildList<Cell> Cells { get { return new ChildList<Cell>(this); } }
        public override Node Clone(bool isCloneChildren) { return CloneInto(new Row(Document), isCloneChildren); }
        public override string GetText() { return base.GetText() + "\a"; }
    }

    public class Cell : CompositeNode
    {
        public Cell(Document doc) : base(doc) { }
        public override NodeType NodeType { get { return NodeType.Cell; } }
        public ChildList<Paragraph> Paragraphs { get { return new ChildList<Paragraph>(this); } }
        public Paragraph LastParagraph { get { int n = Paragraphs.Count; return n > 0 ? Paragraphs[n - 1] : null; } }
        public Row ParentRow { get { return ParentNode as Row; } }
        public override Node Clone(bool isCloneChildren) { return CloneInto(new Cell(Document), isCloneChildren); }
        public override string GetText() { return base.GetText() + "\a"; }
    }
}
