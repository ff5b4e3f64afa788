using System;
using System.Collections.Generic;
using System.IO;
using DevExpress.ExpressApp.Xpo;
using DevExpress.Xpo;
using DevExpress.Xpo.DB;

namespace pellavel.Module
{
    /// <summary>
    /// The switch of the account-book data between databases. The main database keeps everything
    /// else; the account-book data classes (ZPEnumTableType AudZTDB) are read from and written to
    /// the database last switched to while GVar.SVar.IsMainDb is false, and to the main database
    /// while it is true.
    /// </summary>
    public static class ZPUtilsDBRun
    {
        static readonly Dictionary<Type, bool> AudZTDBTypes = new Dictionary<Type, bool>();

        /// <summary>True for an account-book data class, kept in the current project's database.</summary>
        public static bool IsAudZTDBType(Type type)
        {
            lock (AudZTDBTypes)
            {
                bool result;
                if (!AudZTDBTypes.TryGetValue(type, out result))
                {
                    ZPEnumTableTypeAttribute a = (ZPEnumTableTypeAttribute)Attribute.GetCustomAttribute(type, typeof(ZPEnumTableTypeAttribute), true);
                    result = a != null && a.TableType == EnumTableType.AudZTDB;
                    AudZTDBTypes[type] = result;
                }
                return result;
            }
        }

        /// <summary>
        /// Switches the account-book data to the database of a connection string: the first, or
        /// the second when the first is an address rather than a connection string (a database
        /// published by the server). False when the string names no database file that can be made.
        /// </summary>
        public static bool ChangeTo(EnumDBLX dblx, string connectionString, string dataConnectionString)
        {
            string cs = !string.IsNullOrEmpty(connectionString) && connectionString.Contains("=") ? connectionString : dataConnectionString;
            string file = ZpmainRemoteClient.ConnectionPart(cs, "Data Source") ?? ZpmainRemoteClient.ConnectionPart(cs, "Database");
            if (string.IsNullOrEmpty(file) || !ZPUtilsFile.TestValidPath(Path.GetDirectoryName(Path.GetFullPath(file.Replace('\\', Path.DirectorySeparatorChar)))))
            {
                return false;
            }
            IDataLayer layer = XpoDefault.GetDataLayer(cs, AutoCreateOption.DatabaseAndSchema);
            SimpleDataLayer main = (SimpleDataLayer)((XPObjectSpace)ZpmainRemoteClient.ZPApplication.CreateObjectSpace()).Session.DataLayer;
            main.ClassDataLayer = delegate (Type t)
            {
                return GVar.SVar.IsMainDb || !IsAudZTDBType(t) ? null : layer;
            };
            return true;
        }

        /// <summary>
        /// Runs SQL commands on the current database. No SQL server stands behind the data, so
        /// nothing runs: the answer is false, with the reason in the result text.
        /// </summary>
        public static bool RunCmdSql(short cmdSqlType, string sql, out string result)
        {
            result = ZPDbProvider.NoSqlServerMsg;
            return false;
        }
    }
}
