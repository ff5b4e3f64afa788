using System;
using System.Globalization;
using SpreadsheetGear;

namespace pellavel.Module
{
    /// <summary>Reading the cells of a worksheet.</summary>
    public static class ZPUtilsExcel
    {
        /// <summary>The block of the sheet's cells that hold values.</summary>
        public static IRange Get_UsedRange(IWorksheet sheet)
        {
            return sheet.UsedRange;
        }

        /// <summary>Narrows the row and column counts to the last row and column of the block that hold a value.</summary>
        public static void Get_ValidRowCol(IRange range, ref int rows, ref int cols)
        {
            int lastRow = 0;
            int lastCol = 0;
            for (int r = 0; r < rows; r++)
            {
                for (int c = 0; c < cols; c++)
                {
                    if (!string.IsNullOrEmpty(Get_Range_String(range, r, c)))
                    {
                        lastRow = Math.Max(lastRow, r + 1);
                        lastCol = Math.Max(lastCol, c + 1);
                    }
                }
            }
            rows = lastRow;
            cols = lastCol;
        }

        /// <summary>The shown text of a cell, trimmed; empty for an empty cell.</summary>
        public static string Get_Range_Text0(IRange range, int row, int col)
        {
            return (range[row, col].Text ?? "").Trim();
        }

        /// <summary>The value of a cell as text; empty for an empty cell.</summary>
        public static string Get_Range_String(IRange range, int row, int col)
        {
            return Convert.ToString(range[row, col].Value, CultureInfo.InvariantCulture) ?? "";
        }

        /// <summary>The number in a cell (a text with thousands separators too); 0 when it holds none.</summary>
        public static decimal Get_Range_decimal(IRange range, int row, int col)
        {
            object v = range[row, col].Value;
            if (v is double)
            {
                return (decimal)(double)v;
            }
            return ZPUtils.ZPStrToDecimal(Convert.ToString(v, CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// The text a print-fill field shows for an object: the field's expression ("[Member]" or
        /// any criteria expression over the object's members) worked out on the object.
        /// </summary>
        public static string Get_TaoDa_Value(EnumExcelMakeModel makeModel, DevExpress.ExpressApp.DC.ITypeInfo classInfo, object obj, string expression)
        {
            if (obj == null || string.IsNullOrEmpty(expression))
            {
                return "";
            }
            object value = new DevExpress.Data.Filtering.Helpers.ExpressionEvaluator(DevExpress.Data.Filtering.CriteriaOperator.Parse(expression)).Evaluate(obj);
            if (value is DateTime)
            {
                return ((DateTime)value).ToString("yyyy-MM-dd");
            }
            return value == null ? "" : value.ToString();
        }
    }
}
