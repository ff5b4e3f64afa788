namespace pellavel.Module
{
    /// <summary>The EY dump (安永转储格式) of a project's data, made with SQL on its database file.</summary>
    public static class ZPUtilsEYDRNew
    {
        /// <summary>
        /// Writes the EY dump of the project database file with the given SQL parts. No SQL server
        /// stands behind the data here, so no SQL runs: nothing is written and false is answered.
        /// </summary>
        public static bool EYSJ_Make(string dbFileName, string name, string sql1, string sql2, string sql3, string sql4, string sql5, string sql6,
            string sql7, string sql8, string csql1, string csql2, string csql3, string csql4, string csql5, string csql6)
        {
            return false;
        }
    }
}
