// Stand-in for Aspose.Words.Fields (fields of a word-processing document): a field is a start
// mark, its code runs, a separator, its result runs and an end mark, side by side in a paragraph.
using System.Collections.Generic;
using System.Text;
using Aspose.Words;

namespace Aspose.Words.Fields
{
    public enum FieldType { FieldNone, FieldMergeField, FieldDocVariable }

    public abstract class FieldChar : Node
    {
        protected FieldChar(Document doc) : base(doc) { }
    }

    public class FieldStart : FieldChar
    {
        public FieldStart(Document doc, FieldType type) : base(doc) { FieldType = type; }
        public FieldType FieldType { get; private set; }
        public override NodeType NodeType { get { return NodeType.FieldStart; } }
        public Field GetField() { return new Field(this); }
        public override Node Clone(bool isCloneChildren) { return new FieldStart(Document, FieldType); }
    }

    public class FieldSeparator : FieldChar
    {
        public FieldSeparator(Document doc) : base(doc) { }
        public override NodeType NodeType { get { return NodeType.FieldSeparator; } }
        public override Node Clone(bool isCloneChildren) { return new FieldSeparator(Document); }
    }

    public class FieldEnd : FieldChar
    {
        public FieldEnd(Document doc) : base(doc) { }
        public override NodeType NodeType { get { return NodeType.FieldEnd; } }
        public override Node Clone(bool isCloneChildren) { return new FieldEnd(Document); }
    }

    public class Field
    {
        internal Field(FieldStart start) { Start = start; }

        public FieldStart Start { get; private set; }

        /// <summary>The runs after the start mark up to the separator (or the end).</summary>
        List<Node> Part(bool result)
        {
            List<Node> list = new List<Node>();
            bool inResult = false;
            // The walk stays among the start mark's siblings and ends at the first end mark, so a
            // field nested in this one or spanning paragraphs is cut short, unlike Aspose.Words,
            // which pairs each start mark with its own end.
            for (Node n = Start.NextSibling; n != null && !(n is FieldEnd); n = n.NextSibling)
            {
                if (n is FieldSeparator) { inResult = true; continue; }
                if (inResult == result) list.Add(n);
            }
            return list;
        }

        public string GetFieldCode()
        {
            StringBuilder sb = new StringBuilder();
            foreach (Node n in Part(false)) sb.Append(n.GetText());
            return sb.ToString();
        }

        /// <summary>The result text; setting it replaces the result runs by one run.</summary>
        public string Result
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                foreach (Node n in Part(true)) sb.Append(n.GetText());
                return sb.ToString();
            }
            set
            {
                foreach (Node n in Part(true)) n.Remove();
                Node sep = Start.NextSibling;
                while (sep != null && !(sep is FieldSeparator) && !(sep is FieldEnd)) sep = sep.NextSibling;
                if (sep == null) return;
                if (sep is FieldEnd)
                {
                    FieldSeparator s = new FieldSeparator(Start.Document);
                    sep.ParentNode.InsertBefore(s, sep);
                    sep = s;
                }
                sep.ParentNode.InsertAfter(new Run(Start.Document, value), sep);
            }
        }
    }
}
