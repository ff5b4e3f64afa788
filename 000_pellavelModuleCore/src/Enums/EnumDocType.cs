namespace pellavel.Module
{
    /// <summary>Document kind of a working paper.</summary>
    public enum EnumDocType
    {
        ExcelTXT = 0
    }
}
