// Stand-in for DevExpress.Pdf (PDF document processing): the processor that merges PDF files,
// handing the work on to PDFsharp. Documents are appended page by page and saved to a stream.
using System.IO;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;

namespace DevExpress.Pdf
{
    public partial class PdfDocumentProcessor
    {
        readonly PdfDocument document = new PdfDocument();

        /// <summary>Appends every page of the PDF file.</summary>
        public void AppendDocument(string fileName)
        {
            using (PdfDocument source = PdfReader.Open(fileName, PdfDocumentOpenMode.Import))
                foreach (PdfPage page in source.Pages) document.AddPage(page);
        }

        /// <summary>Writes the document made so far to the stream, which stays open.</summary>
        public void SaveDocument(Stream stream) { document.Save(stream, false); }
    }
}
