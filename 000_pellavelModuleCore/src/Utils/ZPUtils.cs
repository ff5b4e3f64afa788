using System.Collections.Generic;

namespace pellavel.Module
{
    /// <summary>General helpers.</summary>
    public static class ZPUtils
    {
        /// <summary>Tells the user which file was written.</summary>
        public static void ShowFileName(string fileName)
        {
            ZPUtilsCore.ShowSuccMsg("文件：" + fileName);
        }

        /// <summary>The keys of the records as a quoted, comma-separated list: "'a','b'".</summary>
        public static string ZPGetListZPLiteBaseStr(List<ZPLiteBase> objs)
        {
            List<string> keys = new List<string>();
            foreach (ZPLiteBase obj in objs)
            {
                keys.Add("'" + obj.Oid + "'");
            }
            return string.Join(",", keys);
        }
    }
}
