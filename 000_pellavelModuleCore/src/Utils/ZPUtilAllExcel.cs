using System;

namespace pellavel.Module.pub
{
    /// <summary>Spreadsheet helpers: the values of print-fill fields.</summary>
    public partial class ZPUtilAllExcel
    {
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
