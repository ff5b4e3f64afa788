using System;
using SpreadsheetGear;

namespace pellavel.Module.Win.Excel
{
    /// <summary>
    /// An editor command that writes a value into a cell, run through the editor's command
    /// manager.
    /// </summary>
    public class CommandZPRangeCellValue
    {
        private readonly IRange _Cell;
        private readonly object _Value;

        public CommandZPRangeCellValue(IRange cell, object value)
        {
            _Cell = cell;
            _Value = value;
        }

        public void Execute()
        {
            _Cell.Value = _Value;
        }
    }
}
