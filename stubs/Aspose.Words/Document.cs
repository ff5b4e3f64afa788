// Stand-in for Aspose.Words (word-processing document library): a document as a tree of nodes
// (paragraphs, runs, tables, rows, cells, merge fields), read and saved in a plain XML form of
// that tree. Every save format writes this form; nothing is rendered.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Aspose.Words.Fields;
using Aspose.Words.Tables;

namespace Aspose.Words
{
    public enum NodeType { Any, Document, Paragraph, Run, Table, Row, Cell, FieldStart, FieldSeparator, FieldEnd }

    public enum SaveFormat { Doc }

    public abstract class Node
    {
        protected Node(Document doc) { Document = doc; }

        public Document Document { get; internal set; }
        public CompositeNode ParentNode { get; internal set; }
        public abstract NodeType NodeType { get; }

        public Node NextSibling
        {
            get
            {
                if (ParentNode == null) return null;
                int i = ParentNode.Children.IndexOf(this);
                return i + 1 < ParentNode.Children.Count ? ParentNode.Children[i + 1] : null;
            }
        }

        public Paragraph ParentParagraph { get { return GetAncestor(NodeType.Paragraph) as Paragraph; } }

        public void Remove()
        {
            if (ParentNode != null)
            {
                ParentNode.Children.Remove(this);
                ParentNode = null;
            }
        }

        public CompositeNode GetAncestor(NodeType type)
        {
            CompositeNode p = ParentNode;
            while (p != null && p.NodeType != type) p = p.ParentNode;
            return p;
        }

        public abstract Node Clone(bool isCloneChildren);

        /// <summary>The node's text: paragraphs end with "\r", cells and rows with "\a".</summary>
        public virtual string GetText() { return ""; }
    }

    public abstract class CompositeNode : Node
    {
        internal readonly List<Node> Children = new List<Node>();

        protected CompositeNode(Document doc) : base(doc) { }

        /// <summary>
        /// The collection is a copy taken at the call, so nodes added or removed later do not show
        /// in it, unlike Aspose.Words, whose collection from GetChildNodes is live.
        /// </summary>
        public NodeCollection GetChildNodes(NodeType type, bool isDeep)
        {
            List<Node> list = new List<Node>();
            Collect(this, type, isDeep, list);
            return new NodeCollection(list);
        }

        static void Collect(CompositeNode parent, NodeType type, bool deep, List<Node> list)
        {
            foreach (Node n in parent.Children)
            {
                if (type == NodeType.Any || n.NodeType == type) list.Add(n);
                if (deep && n is CompositeNode c) Collect(c, type, deep, list);
            }
        }

        public Node AppendChild(Node node)
        {
            node.Remove();
            node.ParentNode = this;
            Children.Add(node);
            return node;
        }

        /// <summary>
        /// A reference node that is not a child of this node gives index -1, so the new node goes
        /// first, unlike Aspose.Words, which throws an ArgumentException for such a node.
        /// </summary>
        public Node InsertAfter(Node newChild, Node refChild)
        {
            newChild.Remove();
            int i = refChild == null ? -1 : Children.IndexOf(refChild);
            newChild.ParentNode = this;
            Children.Insert(i + 1, newChild);
            return newChild;
        }

        public Node InsertBefore(Node newChild, Node refChild)
        {
            newChild.Remove();
            int i = refChild == null ? Children.Count : Children.IndexOf(refChild);
            newChild.ParentNode = this;
            Children.Insert(i, newChild);
            return newChild;
        }

        public void RemoveAllChildren()
        {
            foreach (Node n in Children) n.ParentNode = null;
            Children.Clear();
        }

        protected T CloneInto<T>(T copy, bool deep) where T : CompositeNode
        {
            if (deep)
            {
                foreach (Node n in Children) copy.AppendChild(n.Clone(true));
            }
            return copy;
        }

        public override string GetText()
        {
            return string.Concat(Children.Select(c => c.GetText()));
        }
    }

    /// <summary>Nodes found by GetChildNodes, in document order, as they were when asked.</summary>
    public class NodeCollection : IEnumerable<Node>
    {
        readonly List<Node> items;
        internal NodeCollection(List<Node> items) { this.items = items; }
        public IEnumerator<Node> GetEnumerator() { return items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return items.GetEnumerator(); }
    }

    /// <summary>The children of one kind of a node, live.</summary>
    public class ChildList<T> : IEnumerable<T> where T : Node
    {
        readonly CompositeNode owner;
        internal ChildList(CompositeNode owner) { this.owner = owner; }
        List<T> Items { get { return owner.Children.OfType<T>().ToList(); } }
        public int Count { get { return Items.Count; } }
        public T this[int index] { get { return Items[index]; } }
        public int IndexOf(T node) { return Items.IndexOf(node); }
        public void Add(T node) { owner.AppendChild(node); }
        public IEnumerator<T> GetEnumerator() { return Items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return Items.GetEnumerator(); }
    }

    /// <summary>A run's font; a run without its own font name has an empty one.</summary>
    public class Font
    {
        string name = "";
        public string Name { get { return name; } set { name = value ?? ""; } }
    }

    public class Run : Node
    {
        public Run(Document doc) : base(doc) { Text = ""; Font = new Font(); }
        public Run(Document doc, string text) : this(doc) { Text = text ?? ""; }
        public override NodeType NodeType { get { return NodeType.Run; } }
        public string Text { get; set; }
        public Font Font { get; private set; }
        public override Node Clone(bool isCloneChildren)
        {
            Run r = new Run(Document, Text);
            r.Font.Name = Font.Name;
            return r;
        }
        public override string GetText() { return Text; }
    }

    public class Paragraph : CompositeNode
    {
        public Paragraph(Document doc) : base(doc) { }
        public override NodeType NodeType { get { return NodeType.Paragraph; } }
        public ChildList<Run> Runs { get { return new ChildList<Run>(this); } }
        public override Node Clone(bool isCloneChildren) { return CloneInto(new Paragraph(Document), isCloneChildren); }
        public override string GetText() { return base.GetText() + "\r"; }
    }

    /// <summary>A whole document: paragraphs and tables in order.</summary>
    public class Document : CompositeNode
    {
        public Document() : base(null) { Document = this; }

        /// <summary>
        /// Only the XML form that Save writes is read, unlike Aspose.Words, which loads DOC, DOCX
        /// and other word-processing formats from the stream.
        /// </summary>
        public Document(Stream stream) : this()
        {
            Load(XDocument.Load(stream));
        }

        public override NodeType NodeType { get { return NodeType.Document; } }

        public override Node Clone(bool isCloneChildren) { return CloneInto(new Document(), isCloneChildren); }

        /// <summary>
        /// The format is ignored and the XML tree is written, unlike Aspose.Words, which writes a
        /// binary Word document for SaveFormat.Doc.
        /// </summary>
        public void Save(Stream stream, SaveFormat format)
        {
            ToXml().Save(stream);
        }

        public void Save(string fileName, SaveFormat format)
        {
            using (FileStream fs = File.Create(fileName)) Save(fs, format);
        }

        void Load(XDocument x)
        {
            foreach (XElement e in x.Root.Elements()) AppendChild(Read(e));
        }

        Node Read(XElement e)
        {
            switch (e.Name.LocalName)
            {
                case "r":
                    Run r = new Run(this, e.Value);
                    r.Font.Name = (string)e.Attribute("font");
                    return r;
                case "fieldStart":
                    return new FieldStart(this, (FieldType)Enum.Parse(typeof(FieldType), (string)e.Attribute("type") ?? "FieldMergeField"));
                case "fieldSeparator": return new FieldSeparator(this);
                case "fieldEnd": return new FieldEnd(this);
            }
            CompositeNode c;
            switch (e.Name.LocalName)
            {
                case "table": c = new Table(this); break;
                case "row": c = new Row(this); break;
                case "cell": c = new Cell(this); break;
                default: c = new Paragraph(this); break;
            }
            foreach (XElement k in e.Elements()) c.AppendChild(Read(k));
            return c;
        }

        XDocument ToXml()
        {
            return new XDocument(Write(this));
        }

        static XElement Write(Node n)
        {
            switch (n.NodeType)
            {
                case NodeType.Run:
                    Run r = (Run)n;
                    XElement re = new XElement("r", r.Text);
                    if (r.Font.Name.Length > 0) re.SetAttributeValue("font", r.Font.Name);
                    return re;
                case NodeType.FieldStart: return new XElement("fieldStart", new XAttribute("type", ((FieldStart)n).FieldType));
                case NodeType.FieldSeparator: return new XElement("fieldSeparator");
                case NodeType.FieldEnd: return new XElement("fieldEnd");
            }
            string name = n.NodeType == NodeType.Document ? "document" : n.NodeType == NodeType.Table ? "table"
                : n.NodeType == NodeType.Row ? "row" : n.NodeType == NodeType.Cell ? "cell" : "p";
            return new XElement(name, ((CompositeNode)n).Children.Select(Write));
        }
    }

    /// <summary>The library's writer into a document; the callers only create it and pass it along.</summary>
    public class DocumentBuilder
    {
        /// <summary>
        /// The document is ignored and the builder has no members, unlike Aspose.Words, whose
        /// builder is tied to the document and writes into it.
        /// </summary>
        public DocumentBuilder(Document doc) { }
    }
}
