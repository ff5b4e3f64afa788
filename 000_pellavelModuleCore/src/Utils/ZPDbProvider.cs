namespace pellavel.Module
{
    /// <summary>
    /// The provider of the main database (ZpmainRemoteClient.CurrentProvider). The data here is
    /// kept by the data layer itself; no SQL server stands behind it.
    /// </summary>
    public class ZPDbProvider
    {
        /// <summary>The answer of every SQL command here.</summary>
        public const string NoSqlServerMsg = "没有SQL数据库服务器，不能执行SQL命令";

        /// <summary>
        /// Runs SQL commands on the database. No SQL server stands behind the data, so nothing
        /// runs: the answer is false, with the reason in the result text.
        /// </summary>
        public bool RunCmdSql(int cmdSqlType, string sql, ref string result)
        {
            result = NoSqlServerMsg;
            return false;
        }

        /// <summary>Drops the data cached for views, so that they read the data again.</summary>
        public void ClearAllCache()
        {
            ZPUtilsRunPara.Clear_DictViewXXCT();
        }
    }
}
