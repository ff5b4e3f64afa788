// Stand-in for DevExpress.Xpo (persistence library): one in-memory store a connection string,
// kept in an XML file that the connection string names (written back on each commit).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using DevExpress.Xpo.DB;

namespace DevExpress.Xpo.DB
{
    public enum AutoCreateOption { None, DatabaseAndSchema, SchemaAlreadyExists }
    public enum SortingDirection { Ascending, Descending }
}

namespace DevExpress.Xpo
{
    public interface IDataLayer : IDisposable { }

    public class SimpleDataLayer : IDataLayer
    {
        internal readonly ObjectStore Store;
        /// <summary>
        /// Takes a connection string and looks up the shared in-memory store for it, while the
        /// library's SimpleDataLayer is built from a data store object (IDataStore), not from a
        /// string.
        /// </summary>
        public SimpleDataLayer(string connectionString) { Store = ObjectStore.For(connectionString); }
        public void Dispose() { }

        /// <summary>Sends the objects of some classes to another data layer, as a data store proxy
        /// does with their tables: the answer for a class is that layer, or null for this one. It is
        /// asked each time a class's objects are read or written.</summary>
        public Func<Type, IDataLayer> ClassDataLayer { get; set; }

        internal ObjectStore StoreOf(Type type)
        {
            var other = ClassDataLayer == null ? null : ClassDataLayer(type) as SimpleDataLayer;
            return other != null && other != this ? other.Store : Store;
        }
    }

    public static class XpoDefault
    {
        static IDataLayer dataLayer;
        public static string ConnectionString { get; set; }
        public static IDataLayer DataLayer
        {
            get { return dataLayer ?? (dataLayer = new SimpleDataLayer(ConnectionString ?? "")); }
            set { dataLayer = value; }
        }
        public static IDataLayer GetDataLayer(string connectionString, AutoCreateOption autoCreateOption)
        {
            // The auto-create option is ignored in this stub, so a layer is made for any
            // connection string. The library uses that option to decide whether a missing database
            // or schema is created or an error is raised.
            return new SimpleDataLayer(connectionString);
        }
    }

    /// <summary>A reference to a persistent object inside a stored row.</summary>
    internal sealed class StoredRef
    {
        public string TypeName;
        public object Key;
    }

    /// <summary>Rows by concrete type and key; a row maps member names to plain values.</summary>
    internal sealed class ObjectStore
    {
        static readonly Dictionary<string, ObjectStore> stores = new Dictionary<string, ObjectStore>(StringComparer.OrdinalIgnoreCase);
        readonly Dictionary<string, Dictionary<string, Dictionary<string, object>>> rows = new Dictionary<string, Dictionary<string, Dictionary<string, object>>>();
        public readonly string ConnectionString;
        public readonly string FilePath;
        public int LastIntKey;

        ObjectStore(string connectionString)
        {
            ConnectionString = connectionString;
            FilePath = FileOf(connectionString);
            if (FilePath != null && File.Exists(FilePath)) Load();
        }

        public static ObjectStore For(string connectionString)
        {
            lock (stores)
            {
                // Connection strings that name the same file share its store.
                string file = FileOf(connectionString ?? "");
                string id = file != null ? "file:" + Path.GetFullPath(file) : connectionString ?? "";
                ObjectStore s;
                if (!stores.TryGetValue(id, out s)) stores[id] = s = new ObjectStore(connectionString ?? "");
                return s;
            }
        }

        /// <summary>The file a connection string names: its Data Source / Database / file part, as XML.</summary>
        static string FileOf(string cs)
        {
            if (string.IsNullOrWhiteSpace(cs)) return null;
            string file = null;
            foreach (string part in cs.Split(';'))
            {
                int eq = part.IndexOf('=');
                if (eq < 0) continue;
                string k = part.Substring(0, eq).Trim().ToLowerInvariant().Replace(" ", "");
                string v = part.Substring(eq + 1).Trim();
                if (k == "datasource" || k == "data source" || k == "database" || k == "initialcatalog" || k == "file")
                    file = file == null || k == "database" || k == "initialcatalog" ? v : file;
            }
            if (file == null) file = cs.IndexOf('=') < 0 ? cs : null;
            if (string.IsNullOrEmpty(file) || file == ":memory:") return null;
            file = file.Replace('\\', Path.DirectorySeparatorChar);
            // A file with an extension is the store file itself; a bare name gets ".xml".
            return Path.HasExtension(file) ? file : file + ".xml";
        }

        public IEnumerable<string> TypeNames { get { return rows.Keys.ToList(); } }

        public IEnumerable<KeyValuePair<string, Dictionary<string, object>>> Rows(string typeName)
        {
            Dictionary<string, Dictionary<string, object>> t;
            return rows.TryGetValue(typeName, out t) ? t.ToList() : Enumerable.Empty<KeyValuePair<string, Dictionary<string, object>>>();
        }

        public Dictionary<string, object> Row(string typeName, string key)
        {
            Dictionary<string, Dictionary<string, object>> t;
            Dictionary<string, object> r;
            return rows.TryGetValue(typeName, out t) && t.TryGetValue(key, out r) ? r : null;
        }

        public void Write(string typeName, string key, Dictionary<string, object> row)
        {
            Dictionary<string, Dictionary<string, object>> t;
            if (!rows.TryGetValue(typeName, out t)) rows[typeName] = t = new Dictionary<string, Dictionary<string, object>>();
            t[key] = row;
        }

        public void Remove(string typeName, string key)
        {
            Dictionary<string, Dictionary<string, object>> t;
            if (rows.TryGetValue(typeName, out t)) t.Remove(key);
        }

        public static string KeyText(object key)
        {
            return Convert.ToString(key, CultureInfo.InvariantCulture);
        }

        public void Save()
        {
            if (FilePath == null) return;
            var root = new XElement("store", new XAttribute("lastKey", LastIntKey));
            foreach (var t in rows)
                foreach (var r in t.Value)
                {
                    var o = new XElement("o", new XAttribute("t", t.Key), new XAttribute("k", r.Key));
                    foreach (var m in r.Value)
                    {
                        if (m.Value == null) continue;
                        var ref_ = m.Value as StoredRef;
                        var e = new XElement("m", new XAttribute("n", m.Key));
                        if (ref_ != null) { e.Add(new XAttribute("ref", ref_.TypeName), new XAttribute("kt", ref_.Key.GetType().FullName)); e.Value = KeyText(ref_.Key); }
                        else { e.Add(new XAttribute("vt", m.Value.GetType().FullName)); e.Value = Format(m.Value); }
                        o.Add(e);
                    }
                    root.Add(o);
                }
            string dir = Path.GetDirectoryName(Path.GetFullPath(FilePath));
            Directory.CreateDirectory(dir);
            root.Save(FilePath);
        }

        void Load()
        {
            XElement root = XElement.Load(FilePath);
            LastIntKey = (int?)root.Attribute("lastKey") ?? 0;
            foreach (var o in root.Elements("o"))
            {
                var row = new Dictionary<string, object>();
                foreach (var m in o.Elements("m"))
                {
                    string refType = (string)m.Attribute("ref");
                    if (refType != null) row[(string)m.Attribute("n")] = new StoredRef { TypeName = refType, Key = ParseValue((string)m.Attribute("kt"), m.Value) };
                    else row[(string)m.Attribute("n")] = ParseValue((string)m.Attribute("vt"), m.Value);
                }
                Write((string)o.Attribute("t"), (string)o.Attribute("k"), row);
            }
        }

        static string Format(object v)
        {
            if (v is DateTime) return ((DateTime)v).ToString("o", CultureInfo.InvariantCulture);
            if (v is byte[]) return Convert.ToBase64String((byte[])v);
            if (v is Enum) return Convert.ToInt64(v).ToString(CultureInfo.InvariantCulture);
            return Convert.ToString(v, CultureInfo.InvariantCulture);
        }

        static object ParseValue(string typeName, string text)
        {
            switch (typeName)
            {
                case "System.String": return text;
                case "System.Guid": return Guid.Parse(text);
                case "System.DateTime": return DateTime.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
                case "System.Byte[]": return Convert.FromBase64String(text);
                case "System.TimeSpan": return TimeSpan.Parse(text, CultureInfo.InvariantCulture);
            }
            Type t = Type.GetType(typeName) ?? ClassInfoCache.FindType(typeName);
            if (t != null && t.IsEnum) return Enum.ToObject(t, long.Parse(text, CultureInfo.InvariantCulture));
            if (t != null) return Convert.ChangeType(text, t, CultureInfo.InvariantCulture);
            return text;
        }
    }
}
