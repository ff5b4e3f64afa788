using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace pellavel.Module
{
    /// <summary>
    /// Files and folders: the paths of project data files, exports and imports, and safe file
    /// names. There are no file dialogs here: exports go to fixed folders under the program's
    /// folder, and imports read from them.
    /// </summary>
    public static class ZPUtilsFile
    {
        /// <summary>
        /// The local full path of a project data file: a path relative to the server's root (the
        /// program's folder) is put under it; separators become this system's.
        /// </summary>
        public static string CWCX_FilePathZH(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                return "";
            }
            string path = fileName.Replace('\\', Path.DirectorySeparatorChar).Replace('/', Path.DirectorySeparatorChar);
            return Path.IsPathRooted(path) ? path : Path.Combine(ZpmainRemoteClient.BasePath, path);
        }

        /// <summary>A file name without the characters that file names may not hold.</summary>
        public static string delFileNovstr(string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                return "";
            }
            char[] bad = Path.GetInvalidFileNameChars().Concat(new[] { '\\', '/', ':', '*', '?', '"', '<', '>', '|' }).ToArray();
            return new string(str.Where(c => Array.IndexOf(bad, c) < 0).ToArray()).Trim();
        }

        /// <summary>Deletes a folder with everything in it, when it exists.</summary>
        public static void DeleteDir(string dir)
        {
            if (!string.IsNullOrEmpty(dir) && Directory.Exists(dir))
            {
                Directory.Delete(dir, true);
            }
        }

        /// <summary>
        /// The file an export of the kind writes for a name: under the export folder of the
        /// program, one folder a kind; its folder is made.
        /// </summary>
        public static string GetDCPath(EnumXAFDCTYPE dcType, string name)
        {
            string dir = Path.Combine(ZpmainRemoteClient.BasePath, "导出", dcType.ToString());
            Directory.CreateDirectory(dir);
            return Path.Combine(dir, delFileNovstr(name) + (dcType == EnumXAFDCTYPE.JSON ? ".json" : ".db"));
        }

        /// <summary>The file to import for a kind and a name: the one its export wrote, or empty when there is none.</summary>
        public static string GetDRFileName(EnumXAFDCTYPE dcType, string name)
        {
            string file = GetDCPath(dcType, name);
            return File.Exists(file) ? file : "";
        }

        /// <summary>
        /// The file to open for a filter ("name|pattern|name|pattern"): the newest backup file that
        /// fits the first pattern, or empty when there is none.
        /// </summary>
        public static string Get_Open_FileName(string filter)
        {
            string[] parts = (filter ?? "").Split('|');
            string pattern = parts.Length > 1 ? parts[1] : "*.*";
            if (!Directory.Exists(ZpmainRemoteClient.BakeUpPath))
            {
                return "";
            }
            FileInfo newest = new DirectoryInfo(ZpmainRemoteClient.BakeUpPath).GetFiles(pattern).OrderByDescending(f => f.LastWriteTime).FirstOrDefault();
            return newest == null ? "" : newest.FullName;
        }

        /// <summary>Writes the lines to a file, making its folder.</summary>
        public static void SaveListToFile(string fileName, List<string> lines)
        {
            fileName = fileName.Replace('\\', Path.DirectorySeparatorChar);
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(fileName)));
            File.WriteAllLines(fileName, lines);
        }

        /// <summary>Whether a database file exists; when not, the user is told if asked.</summary>
        public static bool TestFileExists(string fileName, EnumDBLX dblx, bool showMsg)
        {
            bool exists = !string.IsNullOrEmpty(fileName) && File.Exists(fileName);
            if (!exists && showMsg)
            {
                ZPUtilsCore.ZPShowErrMessage("数据库文件不存在:" + fileName);
            }
            return exists;
        }

        /// <summary>Whether a folder exists or can be made (it is made).</summary>
        public static bool TestValidPath(string dir)
        {
            try
            {
                Directory.CreateDirectory(dir);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>The size of a file, 0 when it does not exist.</summary>
        public static long ZPGetFileSize(string fileName)
        {
            return !string.IsNullOrEmpty(fileName) && File.Exists(fileName) ? new FileInfo(fileName).Length : 0;
        }

        /// <summary>
        /// The file a document of a class is saved to under a name: in the program's backup
        /// folder, one folder a class; its folder is made. With clear set an older file of that
        /// name is deleted first.
        /// </summary>
        public static string GetbackFileName(string className, string fileName, bool clear)
        {
            string dir = Path.Combine(ZpmainRemoteClient.BakeUpPath, delFileNovstr(className ?? ""));
            Directory.CreateDirectory(dir);
            string file = Path.Combine(dir, delFileNovstr(fileName ?? ""));
            if (clear && File.Exists(file))
            {
                File.Delete(file);
            }
            return file;
        }

        /// <summary>Opens a file with the program the system gives its kind; tells the user when there is none.</summary>
        public static void OpenFile_Pro(string fileName)
        {
            try
            {
                System.Diagnostics.Process.Start(fileName);
            }
            catch (Exception err)
            {
                ZPUtilsCore.ShowErrMsg("无法打开文件：" + fileName + " " + err.Message);
            }
        }
    }
}
