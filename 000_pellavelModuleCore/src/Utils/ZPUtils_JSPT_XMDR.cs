using System.IO;

namespace pellavel.Module
{
    /// <summary>Projects handed over by the supervision platform (监审平台).</summary>
    public static class ZPUtils_JSPT_XMDR
    {
        /// <summary>
        /// The project the platform handed over for a user's selection: the key on the first line of
        /// the exchange file JSPT\&lt;user key&gt;.xml under the program's folder; null when the
        /// platform handed nothing over.
        /// </summary>
        public static object ZPPUBDBCWCX_DR_XML(ZPPUB_JSPTJH_Sel sel, bool showMsg, bool importAll)
        {
            string file = Path.Combine(ZpmainRemoteClient.BasePath, "JSPT", ZPUtilsFile.delFileNovstr(sel.UserOid) + ".xml");
            if (!File.Exists(file))
            {
                return null;
            }
            foreach (string line in File.ReadAllLines(file))
            {
                if (line.Trim().Length > 0)
                {
                    return line.Trim();
                }
            }
            return null;
        }
    }
}
