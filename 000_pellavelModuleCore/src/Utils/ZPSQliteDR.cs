namespace pellavel.Module
{
    /// <summary>Imports of backup database files.</summary>
    public static class ZPSQliteDR
    {
        /// <summary>
        /// Imports the records of a backup file into the main database. There are no file dialogs
        /// here: the file must be given; with none, nothing is imported and false is answered.
        /// </summary>
        public static bool BJ_DR_pro(ref string fileName, bool showMsg, bool importAll, EnumXAFDRMode mode)
        {
            if (string.IsNullOrEmpty(fileName) || !System.IO.File.Exists(fileName))
            {
                fileName = "";
                return false;
            }
            SQLite_DCPro.CopySQLiteRowsToSQLiteDB(fileName, null, null);
            return true;
        }
    }
}
