namespace pellavel.Module
{
    /// <summary>EnumDocEditType: the values the code names.</summary>
    public enum EnumDocEditType
    {
        ZPExcel = 0,
        ZPWord = 1,
        ZPExcel2007 = 2,
        Excel = ZPExcel,
        Shell = ZPWord
    }
}
