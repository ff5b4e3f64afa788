namespace pellavel.Module
{
    /// <summary>Document kind of a working paper.</summary>
    public enum EnumDocType
    {
        ExcelTXT = 0,
        Excel = 1,
        Word = 2,
        Excel文档 = Excel,
        Word文档 = Word,
        CompoundDoc = 5,
        Picture = 6
    }
}
