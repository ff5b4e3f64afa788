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

        /// <summary>Clears a folder, when it exists: everything in it is deleted, the folder stays.</summary>
        public static void DeleteDir(string dir)
        {
            if (!string.IsNullOrEmpty(dir) && Directory.Exists(dir))
            {
                foreach (string sub in Directory.GetDirectories(dir)) Directory.Delete(sub, true);
                foreach (string file in Directory.GetFiles(dir)) File.Delete(file);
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

        /// <summary>A file name without the characters a file name may not hold.</summary>
        public static string ZPValidAllFileName(string fileName)
        {
            return delFileNovstr(fileName);
        }

        /// <summary>The kind of a document by its file name: Excel files, PDF files, pictures, and documents a word processor opens (the others).</summary>
        public static EnumDocType ZPDocTypeCheck(string fileName)
        {
            switch ((Path.GetExtension(fileName ?? "") ?? "").ToLowerInvariant())
            {
                case ".xls":
                case ".xlsx":
                    return EnumDocType.Excel;
                case ".pdf":
                    return EnumDocType.PDF;
                case ".jpg":
                case ".jpeg":
                case ".png":
                case ".bmp":
                case ".gif":
                    return EnumDocType.Picture;
                default:
                    return EnumDocType.CompoundDoc;
            }
        }

        /// <summary>The file a stored document is edited in: under the temporary folder, one folder a class and record.</summary>
        public static string GetMKEditFileName(string className, string fileName, string oid)
        {
            string dir = Path.Combine(Path.GetTempPath(), "Audit", delFileNovstr(className ?? ""), oid ?? "");
            Directory.CreateDirectory(dir);
            return Path.Combine(dir, Path.GetFileName(fileName ?? "") ?? "");
        }

        /// <summary>Writes a document's content to a file of its name under the temporary folder and returns the file.</summary>
        public static string ZPWriteDocFile(EnumDocType docType, byte[] content, string fileName)
        {
            string dir = Path.Combine(Path.GetTempPath(), "Audit");
            Directory.CreateDirectory(dir);
            string file = Path.Combine(dir, string.IsNullOrEmpty(fileName) ? Guid.NewGuid().ToString() : delFileNovstr(fileName));
            File.WriteAllBytes(file, content ?? new byte[0]);
            return file;
        }

        /// <summary>The name of the member of a class that holds its file (a ZPPUBDocFileData or ZPPUBFileData); "" when none.</summary>
        public static string ZPGetFileMember(DevExpress.ExpressApp.DC.ITypeInfo typeInfo)
        {
            if (typeInfo == null)
            {
                return "";
            }
            foreach (DevExpress.ExpressApp.DC.IMemberInfo m in typeInfo.Members)
            {
                if (m.MemberType == typeof(ZPPUBDocFileData) || m.MemberType == typeof(ZPPUBFileData))
                {
                    return m.Name;
                }
            }
            return "";
        }

        /// <summary>The program's backup folder for a class and a name, made anew (emptied), ending in a separator so that file names can follow.</summary>
        public static string GetbackPath(string className, string name)
        {
            string dir = Path.Combine(ZpmainRemoteClient.BakeUpPath, delFileNovstr(className ?? ""), name ?? "");
            if (Directory.Exists(dir))
            {
                Directory.Delete(dir, true);
            }
            Directory.CreateDirectory(dir);
            return dir + Path.DirectorySeparatorChar;
        }

        /// <summary>Shows a file made for the user in its detail view.</summary>
        public static void Show_ZPPUBFileMake(DevExpress.ExpressApp.IObjectSpace os, ZPPUBFileMake fileMake, EnumXAFWin win)
        {
            XafUtils.ShowObject(os, fileMake, win);
        }
    }
}
