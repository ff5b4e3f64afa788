namespace pellavel.Module
{
    /// <summary>
    /// Document kind of a working paper or stored file. The notes module and the working-paper
    /// module name the spreadsheet kind ExcelTXT, Excel and Excel文档, the Word kind Word and Word文档;
    /// stored Word files are found by "DocType=1". A file to be merged into a PDF is a compound
    /// document (what a word processor opens), a workbook, a picture or a PDF file.
    /// </summary>
    public enum EnumDocType
    {
        ExcelTXT = 0,
        Excel = 0,
        Excel文档 = 0,
        Word = 1,
        Word文档 = 1,
        CompoundDoc = 2,
        Picture = 3,
        PDF = 4
    }
}
