/*
 * Writes records to JSON files by hand, one file per class. For each class it reads the objects
 * that fit that class's criteria text through the session of a new object space. Each stored
 * member is written as a name/value pair. Value turns a member's value into JSON text, and Text
 * quotes and escapes strings for both names and values. The message reports the total across every
 * class.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using DevExpress.Data.Filtering;
using DevExpress.ExpressApp.Xpo;
using DevExpress.Xpo;
using DevExpress.Xpo.Metadata;

namespace pellavel.Module
{
    /// <summary>Exports of records to JSON files.</summary>
    public static class ZPSQliteJSONDC
    {
        /// <summary>
        /// Writes the records of each class that fit its criteria into the folder, one file a class
        /// (&lt;class&gt;.json, an array of objects of the stored members; a reference as its key).
        /// The user is told where, when asked.
        /// </summary>
        public static void DC_JSON_Pro(string dir, Dictionary<Type, string> classCriteria, bool showMsg)
        {
            // Backslashes become the platform separator, so a Windows-style folder path also works
            // on other systems.
            dir = dir.Replace('\\', Path.DirectorySeparatorChar);
            Directory.CreateDirectory(dir);
            Session session = ((XPObjectSpace)ZpmainRemoteClient.ZPApplication.CreateObjectSpace()).Session;
            int count = 0;
            foreach (KeyValuePair<Type, string> kv in classCriteria)
            {
                XPClassInfo info = session.GetClassInfo(kv.Key);
                StringBuilder json = new StringBuilder("[");
                bool first = true;
                // The null sorting and the top count of 0 read every matching object, not just the
                // first few.
                foreach (object obj in session.GetObjects(kv.Key, CriteriaOperator.Parse(kv.Value), null, 0, false, false))
                {
                    // Only objects after the first get a leading comma, so two objects give
                    // "[\n{…},\n{…}\n]\n".
                    json.Append(first ? "\n{" : ",\n{");
                    first = false;
                    bool firstMember = true;
                    foreach (XPMemberInfo m in info.PersistentProperties)
                    {
                        json.Append(firstMember ? "" : ",").Append(Text(m.Name)).Append(':').Append(Value(session, m.GetValue(obj)));
                        firstMember = false;
                    }
                    json.Append('}');
                    // The count runs across all classes, not per file.
                    count++;
                }
                json.Append("\n]\n");
                File.WriteAllText(Path.Combine(dir, kv.Key.Name + ".json"), json.ToString(), Encoding.UTF8);
            }
            if (showMsg)
            {
                ZPUtilsCore.ShowSuccMsg("导出完成：" + count + "条记录，目录：" + dir);
            }
        }

        static string Value(Session session, object value)
        {
            if (value == null)
            {
                return "null";
            }
            if (value is PersistentBase)
            {
                return Text(Convert.ToString(session.GetKeyValue(value), CultureInfo.InvariantCulture));
            }
            if (value is bool)
            {
                return (bool)value ? "true" : "false";
            }
            // Enum, bool and DateTime are all IConvertible, so these checks must come before the
            // general number case below. An enum whose value is 3 writes as 3.
            if (value is Enum)
            {
                return Convert.ToInt64(value).ToString(CultureInfo.InvariantCulture);
            }
            if (value is DateTime)
            {
                // The "o" round-trip format keeps the full date, time and kind information as
                // quoted text.
                return Text(((DateTime)value).ToString("o", CultureInfo.InvariantCulture));
            }
            if (value is byte[])
            {
                return Text(Convert.ToBase64String((byte[])value));
            }
            // Numbers go unquoted in invariant culture, so 1234.5m writes 1234.5 on any machine.
            // Strings and chars fall through to be quoted.
            if (value is IConvertible && !(value is string) && !(value is char))
            {
                return Convert.ToString(value, CultureInfo.InvariantCulture);
            }
            return Text(Convert.ToString(value, CultureInfo.InvariantCulture));
        }

        static string Text(string s)
        {
            StringBuilder b = new StringBuilder("\"");
            foreach (char c in s)
            {
                switch (c)
                {
                    case '"': b.Append("\\\""); break;
                    case '\\': b.Append("\\\\"); break;
                    case '\n': b.Append("\\n"); break;
                    case '\r': b.Append("\\r"); break;
                    case '\t': b.Append("\\t"); break;
                    default:
                        if (c < ' ') b.Append("\\u").Append(((int)c).ToString("x4")); else b.Append(c);
                        break;
                }
            }
            return b.Append('"').ToString();
        }
    }
}
