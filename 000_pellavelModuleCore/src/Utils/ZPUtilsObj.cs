using DevExpress.Data.Filtering;
using DevExpress.Xpo;
using System;

namespace pellavel.Module
{
    /// <summary>Records of the current user.</summary>
    public static class ZPUtilsObj
    {
        /// <summary>The current user's other parameters in the session; a user without them gets new ones (saved with the session).</summary>
        public static ZPPUBParaOther Get_ZPPUBParaOther(Session session)
        {
            ZPPUBMyUser user = ZPUtilsCore.Get_CurrentUser(session);
            ZPPUBParaOther para = user == null ? null : session.FindObject<ZPPUBParaOther>(new BinaryOperator("User", user.Oid));
            if (para == null)
            {
                para = new ZPPUBParaOther(session);
                para.User = user;
            }
            return para;
        }

        /// <summary>A number text that is zero becomes empty, so totals rows do not show 0.00; other text is kept.</summary>
        public static string GetZeroToNull(string value)
        {
            decimal d;
            if (decimal.TryParse((value ?? "").Replace(",", "").Replace("%", ""), out d) && d == 0)
            {
                return "";
            }
            return value;
        }

        /// <summary>
        /// The value of a member of an object as a working paper shows it: amounts, with round set,
        /// to two decimals; dates in the date form; enum values by their description; references
        /// as their text; "" for null. The amount unit is not applied here.
        /// </summary>
        public static object GetMemberDisValue(EnumDateGS dateForm, EnumJEDW unit, bool round, object obj, DevExpress.ExpressApp.DC.ITypeInfo classInfo, string memberName)
        {
            object value = obj == null || string.IsNullOrEmpty(memberName) ? null
                : DevExpress.Data.Filtering.Helpers.ExpressionEvaluator.GetMemberValue(obj, memberName);
            if (value == null)
            {
                return "";
            }
            if (value is decimal || value is double || value is float)
            {
                decimal d = Convert.ToDecimal(value);
                return round ? Math.Round(d, 2) : d;
            }
            if (value is DateTime)
            {
                return ZPUtilsDate.ZPOFFDateToStr((DateTime)value, dateForm);
            }
            if (value is Enum)
            {
                return ZPUtilsEnum.ZPGetEnumDes(value.GetType(), value);
            }
            return value is string || value.GetType().IsPrimitive ? value : value.ToString();
        }

        /// <summary>The text of a record's naming member, "" when it has none.</summary>
        public static string GetMemberJDDisValue(ZPLiteBase obj, DevExpress.ExpressApp.DC.IMemberInfo member)
        {
            if (obj == null || member == null)
            {
                return "";
            }
            return ZPUtilsCore.ZPObjToString(member.GetValue(obj));
        }
    }
}
