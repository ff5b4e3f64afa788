using System;
using SpreadsheetGear;

namespace pellavel.Module
{
    /// <summary>Growing the blocks of a sheet.</summary>
    public static class ZPExcelPand
    {
        /// <summary>
        /// Inserts whole rows (count of them) above the row of a cell, moving the rows below down;
        /// true when done. The editor view and the other arguments are not needed for that here.
        /// </summary>
        public static bool ExcelInsertRowCol(object workbookView, IRange cell, IRange usedRange, int count, EnumRowColCZ mode, int formulaRow, bool columns)
        {
            if (cell == null || count < 1)
            {
                return false;
            }
            for (int i = 0; i < count; i++)
            {
                cell.EntireRow.Insert();
            }
            return true;
        }
    }
}
