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
    }
}
