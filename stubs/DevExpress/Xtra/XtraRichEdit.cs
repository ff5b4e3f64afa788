// Stand-in for DevExpress.XtraRichEdit (the rich-text editor control): the types and members the
// code names, typed dynamic. No editor is shown here; the branches that work in a live editor do
// not run.
using System;
using System.Collections;

namespace DevExpress.XtraRichEdit.API.Native
{
    public partial class FieldCollection
    {
        public dynamic Count { get; set; }
        public dynamic this[params object[] index] { get { return null; } set { } }
        public dynamic Update(params object[] args) { return null; }
    }
    public partial class DocumentPosition
    {
    }
    public partial class Paragraph
    {
        public dynamic Range { get; set; }
    }
    public partial class DocumentRange
    {
        public dynamic Start { get; set; }
        public dynamic End { get; set; }
    }
    public partial class TableCell
    {
        public dynamic Table { get; set; }
        public dynamic Range { get; set; }
        public dynamic Row { get; set; }
    }
    public partial class Table
    {
        public dynamic Rows { get; set; }
        public dynamic Range { get; set; }
        public dynamic Cell(params object[] args) { return null; }
        public dynamic this[params object[] index] { get { return null; } set { } }
    }
    public partial class Field
    {
        public dynamic Range { get; set; }
        public dynamic CodeRange { get; set; }
        public dynamic ResultRange { get; set; }
        public dynamic ShowCodes { get; set; }
    }
    public partial class Document
    {
        public dynamic Fields { get; set; }
        public dynamic Selection { get; set; }
        public dynamic CaretPosition { get; set; }
        public dynamic Tables { get; set; }
        public dynamic GetText(params object[] args) { return null; }
        public dynamic InsertText(params object[] args) { return null; }
        public dynamic Delete(params object[] args) { return null; }
        public dynamic Paragraphs { get; set; }
        public dynamic BeginUpdate(params object[] args) { return null; }
        public dynamic Variables { get; set; }
        public dynamic CreateRange(params object[] args) { return null; }
        public dynamic EndUpdate(params object[] args) { return null; }
    }
}

namespace DevExpress.XtraRichEdit
{
    public enum DocumentFormat { Doc, OpenXml, Rtf, PlainText }
    public partial class RichEditDocumentServer
    {
        public dynamic SaveDocument(params object[] args) { return null; }
        public dynamic LoadDocument(params object[] args) { return null; }
        public dynamic Document { get; set; }
    }
    public partial class RichEditControl
    {
        public dynamic BeginUpdate(params object[] args) { return null; }
        public dynamic Document { get; set; }
        public dynamic EndUpdate(params object[] args) { return null; }
    }
}
