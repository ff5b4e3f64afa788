using System;
using System.IO;
using DevExpress.ExpressApp;
using DevExpress.Xpo;
using DevExpress.Xpo.DB;

namespace pellavel.Module
{
    /// <summary>
    /// The client of the application server. There is no server here: its members answer from
    /// this machine and the running application. The installation is not registered: the edition
    /// answers name no registered edition.
    /// </summary>
    public static class ZpmainRemoteClient
    {
        public static XafApplication ZPApplication;

        /// <summary>The last year a trial installation may read: none, as it is not registered.</summary>
        public static ushort XZYear
        {
            get { return 0; }
        }

        /// <summary>The last month of XZYear a trial installation may read.</summary>
        public static ushort XZMonth
        {
            get { return 0; }
        }

        /// <summary>The platform this client runs on: always the desktop (WinForms) application.</summary>
        public static EnumXAF XAFVer
        {
            get { return EnumXAF.XAF; }
        }

        /// <summary>The registered edition: none, as the installation is not registered.</summary>
        public static EnumVersion XTVersion
        {
            get { return EnumVersion.Unregistered; }
        }

        /// <summary>The registered product line: none, as the installation is not registered.</summary>
        public static EnumVersionJC SysVersionJC
        {
            get { return EnumVersionJC.Unregistered; }
        }

        /// <summary>The registration: the main data is the program's own data file, the main database.</summary>
        public static ZPPUBSignClass sys_ZPPUBSignClass = new ZPPUBSignClass();

        /// <summary>One application serves one organisation; there is no group of applications.</summary>
        public static bool IsGroupAppMode
        {
            get { return false; }
        }

        /// <summary>The text a shared start hands over (a project name first); none on this machine.</summary>
        public static string UserShareStr = "";

        /// <summary>The project databases are opened directly on this machine.</summary>
        public static EnumConnectChanel ConnectChanel = EnumConnectChanel.无;

        /// <summary>True when the current project's data is opened as a file on this machine.</summary>
        public static bool DBCWCXBDBZ;

        /// <summary>Link caches of the subjects (names and codes); reset when the book changes.</summary>
        public static int FCWLJBZ;
        public static int XGCXLJBZ;
        public static int XGCX1;
        public static int XGCX2;
        public static int XGCX3;
        public static int XGCX4;
        public static int XGCX5;

        /// <summary>The program's folder, ending with a separator.</summary>
        public static string BasePath
        {
            get
            {
                string path = AppDomain.CurrentDomain.BaseDirectory;
                return path.EndsWith(Path.DirectorySeparatorChar.ToString()) ? path : path + Path.DirectorySeparatorChar;
            }
        }

        /// <summary>The backup folder under the program's folder, ending with a separator.</summary>
        public static string BakeUpPath
        {
            get { return Path.Combine(BasePath, "BakeUp") + Path.DirectorySeparatorChar; }
        }

        /// <summary>The connection string of the main database: the application's.</summary>
        public static string PUBConnectionString
        {
            get { return ZPApplication == null ? XpoDefault.ConnectionString : ZPApplication.ConnectionString; }
        }

        /// <summary>The provider of the main database, which runs SQL commands and clears caches.</summary>
        public static ZPDbProvider CurrentProvider = new ZPDbProvider();

        /// <summary>The name of the main database: its file name without the extension.</summary>
        public static string Get_ZPMAIN_DB_Name()
        {
            return Path.GetFileNameWithoutExtension(ConnectionPart(PUBConnectionString, "Data Source") ?? ConnectionPart(PUBConnectionString, "Database") ?? "");
        }

        /// <summary>The kind of the main database, read from its connection string's provider.</summary>
        public static EnumSrvDbType Get_ServerType()
        {
            string provider = (ConnectionPart(PUBConnectionString, "XpoProvider") ?? "").ToLowerInvariant();
            if (provider.Contains("mysql"))
            {
                return EnumSrvDbType.MySql;
            }
            if (provider.Contains("mssql") || provider.Contains("sqlserver"))
            {
                return EnumSrvDbType.Sqlserver;
            }
            if (provider.Contains("postgres"))
            {
                return EnumSrvDbType.PgSqlYun;
            }
            return EnumSrvDbType.SqliteDin;
        }

        /// <summary>The connection string of a MySQL project database, named after the data mode; its data is kept under the MySQL folder.</summary>
        public static string Get_ZPCWDB_ConnectionString(string dbName)
        {
            return "XpoProvider=MySql;Server=localhost;Database=" + Path.Combine(Get_MysqlDBPath(), dbName + ".db");
        }

        /// <summary>The folder of the MySQL data and its book lists, ending with a separator.</summary>
        public static string Get_MysqlDBPath()
        {
            return Path.Combine(BasePath, "MysqlDB") + Path.DirectorySeparatorChar;
        }

        /// <summary>The address of the server: this machine.</summary>
        public static string Get_strConnectionIPPort()
        {
            return "tcp://" + Environment.MachineName;
        }

        /// <summary>
        /// Publishes a database of the server for remote reading and answers its published name.
        /// On this machine the file is read directly, so the name is the file's when it exists, and
        /// empty when it does not.
        /// </summary>
        public static string AddPublication(string connectionString, int mode)
        {
            string file = ConnectionPart(connectionString, "Data Source");
            return !string.IsNullOrEmpty(file) && File.Exists(file) ? Path.GetFileNameWithoutExtension(file) : "";
        }

        /// <summary>Whether a file of the server (under the program's folder when relative) exists.</summary>
        public static bool SvrFileExists(string fileName)
        {
            return File.Exists(ZPUtilsFile.CWCX_FilePathZH(fileName));
        }

        /// <summary>The size of a file of the server, 0 when it does not exist.</summary>
        public static long SvrFileSize(string fileName)
        {
            return ZPUtilsFile.ZPGetFileSize(ZPUtilsFile.CWCX_FilePathZH(fileName));
        }

        /// <summary>
        /// Makes a new, empty account-book database at the given file, as the server hands out a
        /// copy of its empty database. False when the file cannot be written.
        /// </summary>
        public static bool CopyServerDb(string dstFileName)
        {
            try
            {
                string dir = Path.GetDirectoryName(Path.GetFullPath(dstFileName));
                Directory.CreateDirectory(dir);
                if (File.Exists(dstFileName))
                {
                    File.Delete(dstFileName);
                }
                IDataLayer layer = XpoDefault.GetDataLayer("XpoProvider=SQLite;Data Source=" + dstFileName, AutoCreateOption.DatabaseAndSchema);
                new UnitOfWork(layer).CommitChanges();
                return File.Exists(dstFileName);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>Copies a file on the server, over an existing one; false when it fails.</summary>
        public static bool CopyFile(string srcFileName, string dstFileName)
        {
            try
            {
                ZPUtilsCore.ZPFileCopy(ZPUtilsFile.CWCX_FilePathZH(srcFileName), ZPUtilsFile.CWCX_FilePathZH(dstFileName), true);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>The root folder of the server's files: the program's folder.</summary>
        public static string GetSvrRootPath()
        {
            return BasePath;
        }

        /// <summary>The server's clock: this machine's local time.</summary>
        public static DateTime GetSvrDateTime()
        {
            return DateTime.Now;
        }

        /// <summary>The value of a part ("Data Source", "Database" ...) of a connection string, or null.</summary>
        internal static string ConnectionPart(string connectionString, string name)
        {
            foreach (string part in (connectionString ?? "").Split(';'))
            {
                int eq = part.IndexOf('=');
                if (eq > 0 && string.Equals(part.Substring(0, eq).Trim(), name, StringComparison.OrdinalIgnoreCase))
                {
                    return part.Substring(eq + 1).Trim();
                }
            }
            return null;
        }

        /// <summary>The program's folder.</summary>
        public static string AppPath
        {
            get { return AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar); }
        }

        /// <summary>A filter text for the list view about to be shown ("" for none).</summary>
        public static string GridFilterStr = "";

        /// <summary>The system year and month: this machine's date.</summary>
        public static ushort SysYear { get { return (ushort)DateTime.Now.Year; } }
        public static ushort SysMonth { get { return (ushort)DateTime.Now.Month; } }
    }
}
