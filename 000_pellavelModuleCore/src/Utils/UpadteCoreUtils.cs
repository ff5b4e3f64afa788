namespace pellavel.Module
{
    /// <summary>Upgrades of the main database's structure.</summary>
    public class UpadteCoreUtils
    {
        /// <summary>Upgrades the main database's tables with SQL: false here, as no SQL server stands behind the data.</summary>
        public bool DB_SJ_OK()
        {
            string result;
            return ZPUtilsDBRun.RunCmdSql((short)EnumCmdSqlType.空格分隔执行, "", out result);
        }
    }
}
