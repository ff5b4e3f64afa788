using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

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

        /// <summary>True for an amount that is not zero in cents.</summary>
        public static bool ZPTestNOJE00(decimal amount)
        {
            return !ZPTestJE00(amount);
        }

        /// <summary>True for an amount that is zero in cents.</summary>
        public static bool ZPTestJE00(decimal amount)
        {
            return Math.Round(amount, 2) == 0;
        }

        /// <summary>The number a text holds (thousands separators allowed); 0 when it holds none.</summary>
        public static decimal ZPStrToDecimal(string text)
        {
            decimal d;
            return decimal.TryParse(text, NumberStyles.Any, CultureInfo.InvariantCulture, out d) ? d : 0;
        }

        /// <summary>The length of the text up to its first operator or parenthesis (+ - * / ( )); all of it when there is none.</summary>
        public static int Findnextysf(string text)
        {
            int i = (text ?? "").IndexOfAny("+-*/()".ToCharArray());
            return i < 0 ? (text ?? "").Length : i;
        }

        /// <summary>
        /// The member of an adjusting-entry line that holds its i-th report template line: 1 the
        /// balance-sheet line, 2 the income-statement line; an empty name for the others, which
        /// the line does not have.
        /// </summary>
        public static string GetZPPUBAUDTZFLItem_ZPPUBReportTPL_Filed(short i)
        {
            switch (i)
            {
                case 1: return "ZPPUBReportTPLZC1";
                case 2: return "ZPPUBReportTPLLR1";
                default: return "";
            }
        }

        /// <summary>Criteria that a member equals one of the values of a "a|b|" list; empty for an empty list.</summary>
        public static string ZPStringToCriteria(string values, string field)
        {
            return ZPStringToCriteria(values, field, EnumLikeType.None);
        }

        /// <summary>
        /// Criteria that a member equals (or, with StartStar and StartStarList, starts with) one of
        /// the values of a "a|b|" list; empty for an empty list. The member may be given bare
        /// ("Code") or in brackets ("[ZPPUBSubjectTPLItem.Name]").
        /// </summary>
        public static string ZPStringToCriteria(string values, string field, EnumLikeType likeType)
        {
            field = (field ?? "").Trim().TrimStart('[').TrimEnd(']');
            List<string> parts = new List<string>();
            foreach (string v in (values ?? "").Split('|').Select(s => s.Trim()).Where(s => s.Length > 0).Distinct())
            {
                string text = "'" + v.Replace("'", "''") + "'";
                if (likeType == EnumLikeType.None)
                {
                    parts.Add("[" + field + "] = " + text);
                }
                else if (likeType == EnumLikeType.Contains)
                {
                    parts.Add("Contains([" + field + "], " + text + ")");
                }
                else
                {
                    parts.Add("StartsWith([" + field + "], " + text + ")");
                }
            }
            return parts.Count == 0 ? "" : "(" + string.Join(" Or ", parts) + ")";
        }

        /// <summary>The text after the first separator; all of it when there is none.</summary>
        public static string ZPGetMSStrStart(string str, string separator)
        {
            return ZPUtilsCore.ZPGetAppearStr(str, separator, 1, false);
        }

        /// <summary>True for an amount that rounds to zero in cents (nothing to carry over).</summary>
        public static bool ZPTestJE01(decimal amount)
        {
            return ZPTestJE00(amount);
        }

        /// <summary>True when two amounts differ in cents.</summary>
        public static bool ZPTestJE12(decimal amount1, decimal amount2)
        {
            return Math.Round(amount1, 2) != Math.Round(amount2, 2);
        }

        /// <summary>"field ('a','b')" for the keys of a list (the field text ends with In or not in); 1=1 for an empty list.</summary>
        public static string ZPListStringToInCriteria(List<string> keys, string field)
        {
            if (keys == null || keys.Count == 0)
            {
                return "1=1";
            }
            return field + " (" + string.Join(",", keys.Select(k => "'" + k.Replace("'", "''") + "'")) + ")";
        }

        /// <summary>The codes of a "code~name;code~name;" list.</summary>
        public static List<string> ZPSYKMDMStringToList(string codes)
        {
            List<string> list = new List<string>();
            foreach (string part in (codes ?? "").Split(';'))
            {
                string code = part.Split('~')[0].Trim();
                if (code.Length > 0 && !list.Contains(code))
                {
                    list.Add(code);
                }
            }
            return list;
        }

        /// <summary>The text before the first occurrence of the character; all of it when there is none.</summary>
        public static string ZPGetFromToChar(string str, char to)
        {
            return ZPUtilsCore.ZPGetMSBegToStr(str, to.ToString());
        }

        /// <summary>The first characters of a text, at most the given number.</summary>
        public static string ZPGetMSStartLen(string str, int len)
        {
            if (string.IsNullOrEmpty(str))
            {
                return "";
            }
            return str.Length <= len ? str : str.Substring(0, len);
        }

        /// <summary>A name written in traditional characters, in simplified ones.</summary>
        public static string Big5ConvertToCHS(string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                return str;
            }
            try
            {
                return Microsoft.VisualBasic.Strings.StrConv(str, Microsoft.VisualBasic.VbStrConv.SimplifiedChinese, 0x0804);
            }
            catch (Exception)
            {
                // A runtime without the conversion tables leaves the name as written.
                return str;
            }
        }

        /// <summary>The editor bar mode of the document being worked on (template, working paper, preview ...).</summary>
        public static EnumExcelBarMode ExcelBarMode;

        /// <summary>
        /// The text with its first part from "from" to the next "to" (both marks included) taken
        /// out; the part between the marks goes to rest. Unchanged, and rest empty, without both.
        /// </summary>
        public static string ZPGetMSStrFromTOClear(string str, string from, string to, ref string rest)
        {
            string cleared = ZPUtilsCore.ZPGetMSStrFromTOReplace(str, from, to, "");
            rest = cleared == (str ?? "") ? "" : ZPUtilsCore.ZPGetMSStrFromTO(str, from, to);
            return cleared;
        }

        /// <summary>The fixed key (as text) of a built-in record, the same on every machine.</summary>
        public static string Get_XAFFixGuid(EnumXAFFixGuid id)
        {
            using (System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create())
            {
                return new Guid(md5.ComputeHash(System.Text.Encoding.UTF8.GetBytes("XAFFixGuid." + id))).ToString();
            }
        }

        /// <summary>
        /// Puts a formula as typed into the form the parsers read: full-width brackets, commas,
        /// quotes and the at sign become their plain forms, line breaks and field marks go.
        /// </summary>
        public static void CellBds_Pro(ref string bds)
        {
            if (string.IsNullOrEmpty(bds))
            {
                bds = "";
                return;
            }
            bds = bds.Replace("\uFF08", "(").Replace("\uFF09", ")").Replace("\uFF0C", ",").Replace("\uFF1B", ";")
                .Replace("\uFF20", "@").Replace("\u201C", "\"").Replace("\u201D", "\"")
                .Replace("\r", "").Replace("\n", "").Replace("\a", "").Trim();
        }

        /// <summary>Chinese numerals in a text become digits ("二〇二三" becomes "2023", "十二" becomes "12").</summary>
        public static string DAToSUZI(string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                return "";
            }
            const string digits = "\u3007\u4E00\u4E8C\u4E09\u56DB\u4E94\u516D\u4E03\u516B\u4E5D";
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            for (int i = 0; i < str.Length; i++)
            {
                char c = str[i];
                int d = c == '\u96F6' ? 0 : digits.IndexOf(c);
                if (c == '\u5341')
                {
                    bool before = i > 0 && (digits.IndexOf(str[i - 1]) > 0);
                    bool after = i + 1 < str.Length && (digits.IndexOf(str[i + 1]) > 0);
                    if (!before) sb.Append('1');
                    if (!after) sb.Append('0');
                }
                else if (d >= 0)
                {
                    sb.Append((char)('0' + d));
                }
                else
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }

        /// <summary>An index number as the code compares it: trimmed, full-width characters made plain.</summary>
        public static string XYH_ZH(string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                return "";
            }
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            foreach (char c in str.Trim())
            {
                sb.Append(c >= '\uFF01' && c <= '\uFF5E' ? (char)(c - 0xFEE0) : c == '\u3000' ? ' ' : c);
            }
            return sb.ToString().Trim();
        }

        /// <summary>The text after the last mark; all of it when there is none.</summary>
        public static string ZPGetMSToEndStr(string str, string mark)
        {
            if (string.IsNullOrEmpty(str))
            {
                return "";
            }
            int i = str.LastIndexOf(mark, StringComparison.Ordinal);
            return i < 0 ? str : str.Substring(i + mark.Length);
        }

        /// <summary>
        /// A formula with its argument at a position (from 1) replaced: the arguments are the
        /// separator-split parts between the first "(" and the last ")". Unchanged when there is
        /// no such argument.
        /// </summary>
        public static string ZPString_WZ_Replace(string str, string separator, int position, string newValue)
        {
            if (string.IsNullOrEmpty(str))
            {
                return "";
            }
            int open = str.IndexOf('(');
            int close = str.LastIndexOf(')');
            if (open < 0 || close < open)
            {
                return str;
            }
            string[] parts = str.Substring(open + 1, close - open - 1).Split(new[] { separator }, StringSplitOptions.None);
            if (position < 1 || position > parts.Length)
            {
                return str;
            }
            parts[position - 1] = newValue;
            return str.Substring(0, open + 1) + string.Join(separator, parts) + str.Substring(close);
        }

        /// <summary>The editor bar mode for a stored document, from the kind of object it belongs to.</summary>
        public static void ExcelBarMode_Set(ZPPUBDocFileData file)
        {
            bool template;
            ExcelBarMode = ZPUtilsDGFile.Get_ExcelBarMode(file == null ? "" : file.SrcTypeName, out template);
        }
    }
}
