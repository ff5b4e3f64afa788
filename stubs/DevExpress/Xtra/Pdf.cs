// Stand-in for DevExpress.Pdf (PDF document processing): the types and members the code names,
// typed dynamic. No PDF is drawn or merged here.
using System;
using System.Collections;

namespace DevExpress.Pdf
{
    public partial class PdfDocumentProcessor
    {
        public dynamic AppendDocument(params object[] args) { return null; }
        public dynamic SaveDocument(params object[] args) { return null; }
    }
}
