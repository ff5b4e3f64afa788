/*
 * Declares one enum where several names alias others by reference, so paired names share a value.
 */
namespace pellavel.Module
{
    /// <summary>EnumExcelBarMode: the values the code names.</summary>
    public enum EnumExcelBarMode
    {
        /// <summary>
        /// Equals 定稿表Sheet, 7; ExcelBar8 is 8, ExcelBar5 9.
        /// </summary>
        ExcelBar4 = 定稿表Sheet,
        ExcelBar8 = 审计工作底稿Sheet,
        ExcelBar5 = 预览,
        ExcelBar9 = 3,
        ExcelBar15 = 4,
        ExcelBar16 = 5,
        ExcelBar17 = 6,
        定稿表Sheet = 7,
        审计工作底稿Sheet = 8,
        预览 = 9,
        抽取其母底稿 = 10,
        科目组装 = 11,
        工作底稿创建 = 12,
        WeditUpdFields = 13,
        ExcelMakeClass = 14,
        NewWorkBook = 15,
        ToExcel = 16,
        _all = ToExcel
    }
}
