namespace pellavel.Module
{
    /// <summary>SQL on SQLite database files. No SQL server stands behind the data here.</summary>
    public static class ZPSQlite
    {
        /// <summary>The first value an SQL query on a database file answers: none here, as SQL cannot run (empty).</summary>
        public static string GetFirstStr(string fileName, string sql)
        {
            return "";
        }

        /// <summary>Compacts a database file with SQL (VACUUM): false here, as SQL cannot run.</summary>
        public static bool Sqlite_Vacuumr(string fileName)
        {
            return false;
        }
    }
}
