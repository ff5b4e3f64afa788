using DevExpress.Data.Filtering;
using DevExpress.Xpo;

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
    }
}
