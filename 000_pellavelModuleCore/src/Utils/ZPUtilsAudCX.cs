namespace pellavel.Module
{
    /// <summary>
    /// Criteria for the audit queries.
    /// </summary>
    public static class ZPUtilsAudCX
    {
        /// <summary>The objects of the current project and account book.</summary>
        public static string ZPGetCurCwcxAcccriteria()
        {
            return string.Format("ZPPUBDBCWCX='{0}' && ZPAUDAccountBookOid='{1}'", GVar.SVar.CurrentZPPUBDBCWCXOid, GVar.SVar.CurrentZPAUDAccountBookOid);
        }
    }
}
