using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using DevExpress.Data.Filtering;
using DevExpress.ExpressApp;
using DevExpress.ExpressApp.DC;
using DevExpress.ExpressApp.Xpo;
using DevExpress.Xpo;
using DevExpress.Xpo.DB;
using DevExpress.XtraEditors;
using DevExpress.ExpressApp.SystemModule;

namespace pellavel.Module
{
    /// <summary>
    /// The product's everyday helpers: the current object of a view, safe string handling and the
    /// messages shown to the user.
    /// </summary>
    public static class ZPUtilsCore
    {
        /// <summary>The sub-folder (after a separator) that project data files are backed up into.</summary>
        public static readonly string AudBFDirConst = Path.DirectorySeparatorChar + "财务数据备份";

        /// <summary>True for a view that only shows data (its edit switch is off).</summary>
        public static bool Test_QueryView(View view)
        {
            return view != null && !view.AllowEdit;
        }

        public static object CurrentObj(View view)
        {
            return view == null ? null : view.CurrentObject;
        }

        /// <summary>The object a list row stands for; the rows here are the objects themselves.</summary>
        public static object eCurrentObj(object obj)
        {
            return obj;
        }

        /// <summary>The selected objects of a view (none without a view).</summary>
        public static IList SelectedObj(View view)
        {
            return view == null ? new ArrayList() : view.SelectedObjects;
        }

        /// <summary>The objects selected list rows stand for; the rows here are the objects themselves.</summary>
        public static IList eSelectedObj(IList objs)
        {
            return objs ?? new ArrayList();
        }

        /// <summary>True, after telling the user, when no object is chosen.</summary>
        public static bool ZPTestObjNull(object obj)
        {
            if (obj == null)
            {
                ZPShowErrMessage("请先选择记录");
                return true;
            }
            return false;
        }

        /// <summary>
        /// A substring by position and length in single-byte units (a character outside ASCII
        /// counts two, as ZPGetLength counts), cut to the string's end, and empty past it. A
        /// character that the start or end would split is left out.
        /// </summary>
        public static string ZPGetSubString(string str, int start, int len)
        {
            if (string.IsNullOrEmpty(str) || start < 0 || len <= 0)
            {
                return "";
            }
            StringBuilder sb = new StringBuilder();
            int pos = 0;
            foreach (char c in str)
            {
                int w = c > 0x7F ? 2 : 1;
                if (pos >= start && pos + w <= start + len)
                {
                    sb.Append(c);
                }
                pos += w;
                if (pos >= start + len)
                {
                    break;
                }
            }
            return sb.ToString();
        }

        /// <summary>The text from the start position to the end; empty past it.</summary>
        public static string ZPGetSubString(string str, int start)
        {
            if (string.IsNullOrEmpty(str) || start >= str.Length || start < 0)
            {
                return "";
            }
            return str.Substring(start);
        }

        /// <summary>The text with its first part from "from" to the next "to" (both included) replaced; unchanged without both.</summary>
        public static string ZPGetMSStrFromTOReplace(string str, string from, string to, string replacement)
        {
            if (string.IsNullOrEmpty(str))
            {
                return "";
            }
            int i = str.IndexOf(from, StringComparison.Ordinal);
            int j = i < 0 ? -1 : str.IndexOf(to, i + from.Length, StringComparison.Ordinal);
            return j < 0 ? str : str.Substring(0, i) + replacement + str.Substring(j + to.Length);
        }

        /// <summary>The string without its last character (a trailing separator); empty stays empty.</summary>
        public static string ZPGetSubString(string str)
        {
            return string.IsNullOrEmpty(str) ? "" : str.Substring(0, str.Length - 1);
        }

        /// <summary>The text before the first separator; all of it when there is none.</summary>
        public static string ZPGetMSBegToStr(string str, string separator)
        {
            if (string.IsNullOrEmpty(str))
            {
                return "";
            }
            int i = str.IndexOf(separator, StringComparison.Ordinal);
            return i < 0 ? str : str.Substring(0, i);
        }

        /// <summary>The text between the first "from" and the next "to" after it (to the end when there is no "to"); empty without "from".</summary>
        public static string ZPGetMSStrFromTO(string str, string from, string to)
        {
            if (string.IsNullOrEmpty(str))
            {
                return "";
            }
            int i = str.IndexOf(from, StringComparison.Ordinal);
            if (i < 0)
            {
                return "";
            }
            i += from.Length;
            int j = str.IndexOf(to, i, StringComparison.Ordinal);
            return j < 0 ? str.Substring(i) : str.Substring(i, j - i);
        }

        /// <summary>
        /// The text after the n-th appearance of the separator, with the separator when withSeparator
        /// is set; all of it when the separator appears fewer times. "C:\a\b\c.db" with "\" and 2
        /// gives "b\c.db".
        /// </summary>
        public static string ZPGetAppearStr(string str, string separator, int n, bool withSeparator)
        {
            if (string.IsNullOrEmpty(str))
            {
                return "";
            }
            int i = -1;
            for (int k = 0; k < n; k++)
            {
                i = str.IndexOf(separator, i + 1, StringComparison.Ordinal);
                if (i < 0)
                {
                    return str;
                }
            }
            return withSeparator ? str.Substring(i) : str.Substring(i + separator.Length);
        }

        /// <summary>The parts of a list split at the separator, trimmed, without empty parts.</summary>
        public static string[] ZPStringToListsplit(string str, string separator)
        {
            if (string.IsNullOrEmpty(str))
            {
                return new string[0];
            }
            return str.Split(new[] { separator }, StringSplitOptions.None).Select(s => s.Trim()).Where(s => s.Length > 0).ToArray();
        }

        public static string ZPObjToString(object obj)
        {
            return obj == null ? "" : obj.ToString();
        }

        /// <summary>A positive number made of a key's first eight bytes, for file and folder names.</summary>
        public static long GuidTOLong(Guid guid)
        {
            return BitConverter.ToInt64(guid.ToByteArray(), 0) & long.MaxValue;
        }

        // ---- messages ----

        public static void ZPShowErrMessage(string msg)
        {
            XtraMessageBox.Show(msg, "错误", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
        }

        public static void ShowErrMsg(string msg)
        {
            ZPShowErrMessage(msg);
        }

        public static void ShowSuccMsg(string msg)
        {
            XtraMessageBox.Show(msg, "提示", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
        }

        /// <summary>Tells the user that the operation is done.</summary>
        public static void ShowSuccMsg()
        {
            ShowSuccMsg("操作完成！");
        }

        /// <summary>Shows a longer message under a title, as information or as plain text.</summary>
        public static void ZPShowMessage(EnumPromptMessage kind, string title, string text)
        {
            XtraMessageBox.Show(text, title, System.Windows.Forms.MessageBoxButtons.OK,
                kind == EnumPromptMessage.Info ? System.Windows.Forms.MessageBoxIcon.Information : System.Windows.Forms.MessageBoxIcon.None);
        }

        /// <summary>Shows a progress text on the application's status line.</summary>
        public static void DisplayMsg(string msg)
        {
            ILogOut log = ZpmainRemoteClient.ZPApplication as ILogOut;
            if (log != null)
            {
                log.SetStatus(msg);
            }
        }

        /// <summary>Clears the progress text of the status line.</summary>
        public static void StopDisplayMsg()
        {
            ILogOut log = ZpmainRemoteClient.ZPApplication as ILogOut;
            if (log != null)
            {
                log.StopDisplayMsg();
            }
        }

        /// <summary>The status line: the current project and account book, and the user when asked.</summary>
        public static string ZPGetStatusBarText(bool withUser)
        {
            string text = "项目:" + GVar.SVar.CWXMName + "  账套:" + GVar.SVar.CWbookName;
            if (withUser)
            {
                text += "  用户:" + SecuritySystem.CurrentUserName;
            }
            return text;
        }

        /// <summary>The text of a message.</summary>
        public static string ZPGetEnumXXX(EnumXXX msg)
        {
            return ZPUtilsEnum.ZPGetEnumDes(typeof(EnumXXX), msg);
        }

        /// <summary>Captions of a dialog's buttons.</summary>
        public static void SetDialogController(DialogController dc)
        {
            dc.AcceptAction.Caption = "确定";
            dc.CancelAction.Caption = "取消";
        }

        // ---- user, rights and licence ----

        /// <summary>The current user, read in the session (a new one when null); null when nobody is logged on.</summary>
        public static ZPPUBMyUser Get_CurrentUser(Session session)
        {
            if (SecuritySystem.CurrentUserId == null)
            {
                return null;
            }
            if (session == null)
            {
                session = ((XPObjectSpace)ZpmainRemoteClient.ZPApplication.CreateObjectSpace()).Session;
            }
            return session.GetObjectByKey<ZPPUBMyUser>(SecuritySystem.CurrentUserId);
        }

        /// <summary>True when the current user is an administrator (超级用户).</summary>
        public static bool IsAdmin()
        {
            ZPPUBMyUser user = Get_CurrentUser(null);
            return user != null && user.IsAdmin;
        }

        /// <summary>Whether the current user holds the role. Users hold no roles in this program.</summary>
        public static bool Test_Role(Guid roleOid)
        {
            return false;
        }

        /// <summary>True when the installation's licence (注册授权) is missing or expired: it is not registered.</summary>
        public static bool ZPTestZCSQ()
        {
            return true;
        }

        /// <summary>True on a local install: the project databases are opened on this machine.</summary>
        public static bool Test_ISLcoal()
        {
            return ZpmainRemoteClient.ConnectChanel <= EnumConnectChanel.无;
        }

        /// <summary>True in the tax (税务) edition.</summary>
        public static bool Test_SW()
        {
            return ZpmainRemoteClient.XTVersion == EnumVersion.Tax;
        }

        /// <summary>The current user's parameters, read in a new object space.</summary>
        public static ZPPUBParaUser Get_ZPPUBParaUser()
        {
            return Get_ZPPUBParaUser(null);
        }

        /// <summary>
        /// The current user's parameters, read in the session (a new one when null). A user without
        /// parameters gets them, saved at once.
        /// </summary>
        public static ZPPUBParaUser Get_ZPPUBParaUser(Session session)
        {
            if (session == null)
            {
                session = ((XPObjectSpace)ZpmainRemoteClient.ZPApplication.CreateObjectSpace()).Session;
            }
            ZPPUBParaUser para = session.GetObjectByKey<ZPPUBParaUser>(GVar.SVar.CurrentZPPUBParaUserOid);
            if (para != null)
            {
                return para;
            }
            UnitOfWork uow = ((XPObjectSpace)ZpmainRemoteClient.ZPApplication.CreateObjectSpace()).Session;
            ZPPUBMyUser user = Get_CurrentUser(uow);
            para = user == null ? null : uow.FindObject<ZPPUBParaUser>(new BinaryOperator("User", user.Oid));
            if (para == null)
            {
                para = new ZPPUBParaUser(uow);
                para.User = user;
                uow.CommitChanges();
            }
            GVar.SVar.CurrentZPPUBParaUserOid = para.Oid;
            return session.GetObjectByKey<ZPPUBParaUser>(para.Oid);
        }

        // ---- data ----

        /// <summary>The first object of the type that fits the criteria (all when empty), in the given order; null when none.</summary>
        public static object ZPGetDefaultObj(Type type, Session session, string criteria, SortingCollection sorting)
        {
            if (session == null)
            {
                session = ((XPObjectSpace)ZpmainRemoteClient.ZPApplication.CreateObjectSpace()).Session;
            }
            CriteriaOperator cri = string.IsNullOrEmpty(criteria) ? null : CriteriaOperator.Parse(criteria);
            foreach (object obj in session.GetObjects(type, cri, sorting, 1, false, false))
            {
                return obj;
            }
            return null;
        }

        /// <summary>The fixed key of a core record, the same on every installation (made from its name).</summary>
        public static string Get_XAFCoreFixGuid(EnumXAFCoreFixGuid id)
        {
            using (MD5 md5 = MD5.Create())
            {
                return new Guid(md5.ComputeHash(Encoding.UTF8.GetBytes("XAFCoreFixGuid." + id))).ToString();
            }
        }

        /// <summary>The account-book data classes (kept in the current project's data store) that the application knows.</summary>
        public static Type[] Get_AUD_Type(EnumAudTableLX tableLX)
        {
            List<Type> types = new List<Type>();
            foreach (Type t in ZpmainRemoteClient.ZPApplication.ExportedTypes)
            {
                if (ZPUtilsDBRun.IsAudZTDBType(t))
                {
                    types.Add(t);
                }
            }
            return types.ToArray();
        }

        /// <summary>The id of a class's default view.</summary>
        public static string Get_View_Name(Type type, EnumDefaultView view)
        {
            return ZpmainRemoteClient.ZPApplication.FindDetailViewId(type);
        }

        /// <summary>Ascending by SeqId.</summary>
        public static SortingCollection SeqIdSorting()
        {
            return new SortingCollection(SeqIdSort());
        }

        /// <summary>Ascending by SeqId.</summary>
        public static SortProperty SeqIdSort()
        {
            return new SortProperty("SeqId", SortingDirection.Ascending);
        }

        /// <summary>The members of a class that hold values (no lists), by name, in their display order.</summary>
        public static Dictionary<string, IMemberInfo> Get_AllField_MemberInfo(ITypeInfo typeInfo)
        {
            Dictionary<string, IMemberInfo> members = new Dictionary<string, IMemberInfo>();
            foreach (IMemberInfo m in typeInfo.Members)
            {
                if (m.IsVisible && !m.IsList)
                {
                    members[m.Name] = m;
                }
            }
            return members;
        }

        /// <summary>Whether the current user may approve (审核) records of the class on the current project: any approval level does.</summary>
        public static bool Get_XM_SHQ_QX(Type type)
        {
            return GVar.SVar.CWCX_XAFSHQX > AccessLevel.NoLaunch;
        }

        /// <summary>The registration's settings; the same for every session.</summary>
        public static ZPPUBSignClass Get_ZPPUBSignClass(Session session)
        {
            return ZpmainRemoteClient.sys_ZPPUBSignClass;
        }

        /// <summary>The value of an arithmetic expression (numbers, + - * / and parentheses).</summary>
        public static object GetExcelEval(string expression)
        {
            return new System.Data.DataTable().Compute(expression, "");
        }

        /// <summary>
        /// Tells the open views of a class that its table changed: lists read it again, and detail
        /// views without pending edits reload their object.
        /// </summary>
        public static void SetRefreshTable(Type type)
        {
            foreach (Window w in ZpmainRemoteClient.ZPApplication.ShowViewStrategy.Windows)
            {
                ObjectView v = w.View as ObjectView;
                if (v == null || !type.IsAssignableFrom(v.ObjectTypeInfo.Type))
                {
                    continue;
                }
                if (v is ListView)
                {
                    ((ListView)v).CollectionSource.Reload();
                }
                else if (v.CurrentObject != null && !v.ObjectSpace.IsModified)
                {
                    v.ObjectSpace.ReloadObject(v.CurrentObject);
                }
            }
        }

        /// <summary>
        /// The next sequence number of a class's records: the prefix, the year and month for a
        /// monthly sequence, and the record count plus one in the given number of digits.
        /// </summary>
        public static string ZPGetSeqString(EnumXAFSeqMode mode, int digits, string className, string prefix, Session session)
        {
            int count = 0;
            foreach (Type t in ZpmainRemoteClient.ZPApplication.ExportedTypes)
            {
                if (t.Name == className)
                {
                    foreach (object obj in session.GetObjects(t, null, null, 0, false, false))
                    {
                        if (!session.IsNewObject(obj))
                        {
                            count++;
                        }
                    }
                    break;
                }
            }
            string head = prefix ?? "";
            if (mode == EnumXAFSeqMode.Month)
            {
                head += DateTime.Now.ToString("yyyyMM");
            }
            return head + (count + 1).ToString().PadLeft(digits, '0');
        }

        /// <summary>A SQLite connection string opened the given way: a locked file is not pooled.</summary>
        public static string ZPDBConnectionStringPro(string connectionString, EnumSqliteMode mode)
        {
            if (mode == EnumSqliteMode.文件锁定 && connectionString.IndexOf("Pooling", StringComparison.OrdinalIgnoreCase) < 0)
            {
                return connectionString + ";Pooling=False";
            }
            return connectionString;
        }

        /// <summary>Copies a file, making the target's folder.</summary>
        public static void ZPFileCopy(string srcFileName, string dstFileName, bool overwrite)
        {
            string dir = Path.GetDirectoryName(Path.GetFullPath(dstFileName));
            Directory.CreateDirectory(dir);
            File.Copy(srcFileName, dstFileName, overwrite);
        }

        /// <summary>Opens the list view with the given id (its type named by the id) in a new window.</summary>
        public static void ZPOpenListOneObject(string listViewId, EnumXAFShowForm showForm)
        {
            XafUtils.ShowListObject(null, Shell.TypeOfViewId(ZpmainRemoteClient.ZPApplication, listViewId), listViewId, "", false, true);
        }

        /// <summary>True when the text holds a Chinese character.</summary>
        public static bool HZcheck(string str)
        {
            return !string.IsNullOrEmpty(str) && str.Any(c => c >= 0x4E00 && c <= 0x9FFF);
        }

        /// <summary>The length of a text in single-byte units: a character outside ASCII counts two.</summary>
        public static int ZPGetLength(string str)
        {
            int n = 0;
            foreach (char c in str ?? "")
            {
                n += c > 0x7F ? 2 : 1;
            }
            return n;
        }

        /// <summary>Whether the text is a number (an optional sign, digits and one decimal point).</summary>
        public static bool IsNumber(string str)
        {
            decimal d;
            return !string.IsNullOrEmpty(str) && decimal.TryParse(str.Trim(), System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out d);
        }

        /// <summary>A cell's text as a plain number text: the end-of-cell marks, spaces and thousands separators go.</summary>
        public static string ZPZFReturn_ZH(string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                return "";
            }
            return str.Replace("\r", "").Replace("\a", "").Replace("\n", "").Replace(",", "").Replace(" ", "").Trim();
        }

        /// <summary>The first object of a type that fits the criteria, or null.</summary>
        public static object ZPGetDefaultObj(Type type, Session session, string criteria)
        {
            return ZPGetDefaultObj(type, session, criteria, null);
        }

        /// <summary>A number text without thousands separators, currency marks and spaces.</summary>
        public static string Del_Decimal_Str(string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                return "";
            }
            return str.Replace(",", "").Replace("\uFFE5", "").Replace("\u00A5", "").Replace(" ", "").Trim();
        }

        /// <summary>How often a character occurs in a text; with ignoreCase letters of either case count.</summary>
        public static int ZPContainCount(string str, char ch, bool ignoreCase)
        {
            if (string.IsNullOrEmpty(str))
            {
                return 0;
            }
            return ignoreCase ? str.Count(c => char.ToUpperInvariant(c) == char.ToUpperInvariant(ch)) : str.Count(c => c == ch);
        }

        public static int ZPContainCount(string str, char ch)
        {
            return ZPContainCount(str, ch, false);
        }

        /// <summary>A text as a sheet name: the characters a sheet name may not hold become "_", at most 31 characters.</summary>
        public static string ExcelSheetName_Valid(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return "Sheet";
            }
            foreach (char c in new[] { '[', ']', ':', '*', '?', '/', '\\' })
            {
                name = name.Replace(c, '_');
            }
            return name.Length > 31 ? name.Substring(0, 31) : name;
        }

        /// <summary>The class's own name member ("Name"); null when it has none (ZPUtilsXPO.GetDefaultNameMemberInfo then finds another).</summary>
        public static IMemberInfo GetNameIMemberInfo(ITypeInfo typeInfo)
        {
            return typeInfo == null ? null : typeInfo.FindMember("Name");
        }

        /// <summary>The value of an arithmetic expression; with showErr false a bad expression gives null instead of an error.</summary>
        public static object GetExcelEval(string expression, bool showErr)
        {
            try
            {
                return GetExcelEval(expression);
            }
            catch (Exception e)
            {
                if (showErr)
                {
                    ZPShowErrMessage("无效的表达式：" + expression + " " + e.Message);
                }
                return null;
            }
        }
    }
}
