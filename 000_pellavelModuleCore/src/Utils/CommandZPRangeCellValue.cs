using System;
using SpreadsheetGear;

namespace pellavel.Module.Win.Excel
{
    /// <summary>
    /// An editor command that writes a value into a cell, run through the editor's command
    /// manager so that it can be undone there.
    /// </summary>
    public class CommandZPRangeCellValue
    {
        private readonly IRange _Cell;
        private readonly object _Value;
        private object _OldValue;

        public CommandZPRangeCellValue(IRange cell, object value)
        {
            _Cell = cell;
            _Value = value;
        }

        public void Execute()
        {
            _OldValue = _Cell.Value;
            _Cell.Value = _Value;
        }

        public void Undo()
        {
            _Cell.Value = _OldValue;
        }
    }
}
