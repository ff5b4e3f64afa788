// Stand-in for DevExpress.Xpo (persistence library): Session and UnitOfWork. Each session holds its
// own copies of the objects it loads; CommitChanges writes its new and deleted objects, and the
// members of its objects that it changed since it loaded them, to the store, where other sessions
// see them when they load.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using DevExpress.Data.Filtering;
using DevExpress.Data.Filtering.Helpers;
using DevExpress.Xpo.Metadata;

namespace DevExpress.Xpo
{
    public class Session : IDisposable
    {
        readonly Dictionary<string, PersistentBase> identity = new Dictionary<string, PersistentBase>();
        readonly List<PersistentBase> created = new List<PersistentBase>();
        readonly HashSet<PersistentBase> changed = new HashSet<PersistentBase>();
        readonly List<PersistentBase> deleted = new List<PersistentBase>();
        readonly Dictionary<PersistentBase, Dictionary<string, object>> loaded = new Dictionary<PersistentBase, Dictionary<string, object>>();
        XPDictionary dictionary;

        public Session() : this(XpoDefault.DataLayer) { }
        public Session(IDataLayer layer) { DataLayer = layer ?? XpoDefault.DataLayer; }

        public IDataLayer DataLayer { get; }
        internal ObjectStore Store { get { return ((SimpleDataLayer)DataLayer).Store; } }
        internal ObjectStore StoreOf(Type type) { return ((SimpleDataLayer)DataLayer).StoreOf(type); }
        public bool IsObjectsLoading { get; private set; }
        public XPDictionary Dictionary { get { return dictionary ?? (dictionary = new XPDictionary()); } }
        protected virtual bool TracksChanges { get { return false; } }

        public XPClassInfo GetClassInfo(Type type) { return Dictionary.GetClassInfo(type); }

        internal void RegisterNew(PersistentBase obj) { created.Add(obj); changed.Add(obj); }
        internal void MarkChanged(PersistentBase obj) { changed.Add(obj); }

        public bool IsNewObject(object obj) { return created.Contains(obj as PersistentBase); }
        public ICollection GetObjectsToSave() { return changed.Where(o => !deleted.Contains(o)).ToList(); }
        public ICollection GetObjectsToDelete() { return deleted.ToList(); }

        // ---- keys ----
        internal static object KeyOf(object obj)
        {
            var key = obj == null ? null : ClassInfoCache.Get(obj.GetType()).Key;
            return key == null ? null : key.GetValue(obj, null);
        }

        public object GetKeyValue(object obj) { return KeyOf(obj); }

        void EnsureKey(PersistentBase obj)
        {
            PropertyInfo key = ClassInfoCache.Get(obj.GetType()).Key;
            if (key == null) throw new InvalidOperationException("No key member on " + obj.GetType().FullName);
            object v = key.GetValue(obj, null);
            if (v is Guid && (Guid)v == Guid.Empty) key.SetValue(obj, Guid.NewGuid(), null);
            else if (v is int && (int)v == 0) key.SetValue(obj, ++StoreOf(obj.GetType()).LastIntKey, null);
            else if (v is int && (int)v > StoreOf(obj.GetType()).LastIntKey) StoreOf(obj.GetType()).LastIntKey = (int)v;
        }

        static string Id(Type t, object key) { return t.FullName + "|" + ObjectStore.KeyText(key); }

        // ---- loading ----
        PersistentBase Materialize(Type t, string keyText, Dictionary<string, object> row)
        {
            PersistentBase obj;
            string id = t.FullName + "|" + keyText;
            if (identity.TryGetValue(id, out obj)) return obj;
            IsObjectsLoading = true;
            try { obj = (PersistentBase)Activator.CreateInstance(t, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, new object[] { this }, null); }
            finally { IsObjectsLoading = false; }
            identity[id] = obj;
            Apply(obj, row);
            return obj;
        }

        void Apply(PersistentBase obj, Dictionary<string, object> row)
        {
            loaded[obj] = row;
            obj.IsLoading = true;
            try
            {
                ClassInfoCache info = ClassInfoCache.Get(obj.GetType());
                foreach (PropertyInfo p in info.Stored)
                {
                    MethodInfo setter = p.GetSetMethod(true);
                    if (setter == null) continue;
                    object v;
                    row.TryGetValue(p.Name, out v);
                    var r = v as StoredRef;
                    if (r != null) v = GetObjectByKey(ClassInfoCache.FindType(r.TypeName) ?? p.PropertyType, r.Key);
                    try { setter.Invoke(obj, new[] { ConvertTo(v, p.PropertyType) }); } catch (TargetInvocationException) { }
                }
            }
            finally { obj.IsLoading = false; }
        }

        internal static object ConvertTo(object v, Type t)
        {
            Type u = Nullable.GetUnderlyingType(t) ?? t;
            if (v == null || v is DBNull) return t.IsValueType && Nullable.GetUnderlyingType(t) == null ? Activator.CreateInstance(t) : null;
            if (u.IsInstanceOfType(v)) return v;
            if (u.IsEnum) return v is string ? Enum.Parse(u, (string)v) : Enum.ToObject(u, Convert.ToInt64(v, CultureInfo.InvariantCulture));
            if (u == typeof(Guid)) return v is string ? Guid.Parse((string)v) : v;
            if (u == typeof(string)) return Convert.ToString(v, CultureInfo.InvariantCulture);
            if (v is IConvertible && typeof(IConvertible).IsAssignableFrom(u)) return Convert.ChangeType(v, u, CultureInfo.InvariantCulture);
            return v;
        }

        IEnumerable<Type> StoredTypes(Type t)
        {
            return ClassInfoCache.ConcreteTypes(t, Store.TypeNames.Union(StoreOf(t).TypeNames)).Where(c => StoreOf(c).TypeNames.Contains(c.FullName));
        }

        public object GetObjectByKey(Type type, object key)
        {
            if (key is PersistentBase) key = KeyOf(key);
            if (key == null) return null;
            foreach (PersistentBase o in created)
                if (type.IsInstanceOfType(o) && KeyEquals(KeyOf(o), key)) return o;
            foreach (Type t in StoredTypes(type))
            {
                PropertyInfo kp = ClassInfoCache.Get(t).Key;
                object k;
                try { k = ConvertTo(key, kp.PropertyType); } catch (FormatException) { continue; }
                string text = ObjectStore.KeyText(k);
                PersistentBase obj;
                if (identity.TryGetValue(t.FullName + "|" + text, out obj)) return obj;
                var row = StoreOf(t).Row(t.FullName, text);
                if (row != null) return Materialize(t, text, row);
            }
            return null;
        }

        static bool KeyEquals(object a, object b)
        {
            if (a == null || b == null) return false;
            try { return Equals(a, ConvertTo(b, a.GetType())); } catch (FormatException) { return false; }
        }

        public T GetObjectByKey<T>(object key) { return (T)GetObjectByKey(typeof(T), key); }

        /// <summary>Every object of the type (committed, or new in this session) that fits the criteria.</summary>
        internal List<object> Query(Type type, CriteriaOperator criteria, SortingCollection sorting, int top)
        {
            var all = new List<object>();
            foreach (Type t in StoredTypes(type))
                foreach (var r in StoreOf(t).Rows(t.FullName))
                    all.Add(Materialize(t, r.Key, r.Value));
            foreach (PersistentBase o in created) if (type.IsInstanceOfType(o) && !all.Contains(o)) all.Add(o);
            var eval = new ExpressionEvaluator(criteria);
            List<object> result = all.Where(o => !deleted.Contains((PersistentBase)o) && eval.Fit(o)).ToList();
            result = Sort(result, sorting);
            return top > 0 ? result.Take(top).ToList() : result;
        }

        internal static List<object> Sort(List<object> list, SortingCollection sorting)
        {
            if (sorting == null || sorting.Count == 0) return list;
            IOrderedEnumerable<object> q = null;
            foreach (SortProperty s in sorting)
            {
                var ev = new ExpressionEvaluator(s.Property);
                Func<object, object> k = o => ev.Evaluate(o);
                var cmp = Comparer<object>.Create(ExpressionEvaluator.CompareValues);
                bool desc = s.Direction == DB.SortingDirection.Descending;
                q = q == null ? (desc ? list.OrderByDescending(k, cmp) : list.OrderBy(k, cmp)) : (desc ? q.ThenByDescending(k, cmp) : q.ThenBy(k, cmp));
            }
            return q.ToList();
        }

        public ICollection GetObjects(Type type, CriteriaOperator criteria, SortingCollection sorting, int topSelectedRecords, bool selectDeleted, bool force)
        {
            // The selectDeleted and force arguments are ignored here: objects deleted in this
            // session are never returned, and held objects are not read again. In the library,
            // selectDeleted can include objects marked as deleted, and force reloads them from the
            // store.
            return Query(type, criteria, sorting, topSelectedRecords);
        }

        public ICollection<T> GetObjects<T>(CriteriaOperator criteria) { return Query(typeof(T), criteria, null, 0).Cast<T>().ToList(); }

        public object FindObject(Type type, CriteriaOperator criteria) { return Query(type, criteria, null, 0).FirstOrDefault(); }
        public T FindObject<T>(CriteriaOperator criteria) { return (T)FindObject(typeof(T), criteria); }

        /// <summary>An aggregate (Count(), Sum([X]), Max([X]) ...) over the objects that fit the criteria.</summary>
        public object Evaluate(Type type, CriteriaOperator expression, CriteriaOperator criteria)
        {
            List<object> objects = Query(type, criteria, null, 0);
            var agg = expression as AggregateOperand;
            if (agg != null && ReferenceEquals(agg.CollectionProperty, null))
                return ExpressionEvaluator.Aggregate(objects, agg.AggregateType, agg.AggregatedExpression, agg.Condition);
            return objects.Count == 0 ? null : new ExpressionEvaluator(expression).Evaluate(objects[0]);
        }

        public object Evaluate<T>(CriteriaOperator expression, CriteriaOperator criteria) { return Evaluate(typeof(T), expression, criteria); }

        // ---- changes ----
        public void Save(object obj)
        {
            var p = (PersistentBase)obj;
            changed.Add(p);
            if (!TracksChanges) Flush(new[] { p }, new PersistentBase[0]);
        }

        public void Delete(object obj)
        {
            var p = (PersistentBase)obj;
            if (p == null || deleted.Contains(p)) return;
            deleted.Add(p);
            p.IsDeleted = true;
            foreach (PropertyInfo m in ClassInfoCache.Get(p.GetType()).Properties.Values)
            {
                if (!m.IsDefined(typeof(AggregatedAttribute), true)) continue;
                object v = m.GetValue(p, null);
                if (v is XPBaseCollection) foreach (object child in ((XPBaseCollection)v).Cast<object>().ToList()) Delete(child);
                else if (v is PersistentBase) Delete(v);
            }
            if (!TracksChanges) Flush(new PersistentBase[0], new[] { p });
        }

        public void Delete(ICollection objects) { foreach (object o in objects.Cast<object>().ToList()) Delete(o); }

        public void CommitTransaction() { Flush(changed.ToList(), deleted.ToList()); }

        void Flush(IList<PersistentBase> toSave, IList<PersistentBase> toDelete)
        {
            var saving = new HashSet<PersistentBase>();
            var pending = toSave.Where(o => !deleted.Contains(o)).ToList();
            while (pending.Count > 0)
            {
                foreach (PersistentBase o in pending) saving.Add(o);
                pending = changed.Where(o => !saving.Contains(o) && !deleted.Contains(o) && (TracksChanges || created.Contains(o))).ToList();
            }
            foreach (PersistentBase o in saving) EnsureKey(o);
            foreach (PersistentBase o in saving)
            {
                // A class marked [NonPersistent] itself has no table: its objects are not written.
                if (o.GetType().IsDefined(typeof(NonPersistentAttribute), false)) { created.Remove(o); changed.Remove(o); continue; }
                string text = ObjectStore.KeyText(KeyOf(o));
                StoreOf(o.GetType()).Write(o.GetType().FullName, text, loaded[o] = ChangedRow(o, text));
                identity[o.GetType().FullName + "|" + text] = o;
                created.Remove(o);
                changed.Remove(o);
            }
            foreach (PersistentBase o in toDelete)
            {
                object key = KeyOf(o);
                if (!created.Remove(o) && key != null)
                {
                    StoreOf(o.GetType()).Remove(o.GetType().FullName, ObjectStore.KeyText(key));
                    identity.Remove(Id(o.GetType(), key));
                    loaded.Remove(o);
                }
                deleted.Remove(o);
                changed.Remove(o);
            }
            foreach (ObjectStore st in saving.Concat(toDelete).Select(o => StoreOf(o.GetType())).Concat(new[] { Store }).Distinct()) st.Save();
        }

        Dictionary<string, object> RowOf(PersistentBase obj)
        {
            var row = new Dictionary<string, object>();
            foreach (PropertyInfo p in ClassInfoCache.Get(obj.GetType()).Stored)
            {
                object v;
                try { v = p.GetValue(obj, null); } catch (TargetInvocationException) { continue; }
                var r = v as PersistentBase;
                if (r != null)
                {
                    if (r.IsDeleted) v = null;
                    else
                    {
                        if (KeyOf(r) == null || created.Contains(r)) EnsureKey(r);
                        v = new StoredRef { TypeName = r.GetType().FullName, Key = KeyOf(r) };
                    }
                }
                row[p.Name] = v;
            }
            return row;
        }

        /// <summary>The row to write: the whole object when it is new or its row is gone, else the
        /// stored row with the members that differ from what this session loaded.</summary>
        Dictionary<string, object> ChangedRow(PersistentBase obj, string keyText)
        {
            Dictionary<string, object> now = RowOf(obj), was, stored = StoreOf(obj.GetType()).Row(obj.GetType().FullName, keyText);
            if (created.Contains(obj) || stored == null || !loaded.TryGetValue(obj, out was)) return now;
            var row = new Dictionary<string, object>(stored);
            foreach (var m in now)
            {
                object old;
                was.TryGetValue(m.Key, out old);
                if (!SameValue(old, m.Value)) row[m.Key] = m.Value;
            }
            return row;
        }

        static bool SameValue(object a, object b)
        {
            if (a == null || b == null) return a == b;
            StoredRef ra = a as StoredRef, rb = b as StoredRef;
            if (ra != null || rb != null) return ra != null && rb != null && ra.TypeName == rb.TypeName && ObjectStore.KeyText(ra.Key) == ObjectStore.KeyText(rb.Key);
            if (a is byte[] && b is byte[]) return ((byte[])a).SequenceEqual((byte[])b);
            try { return Equals(ConvertTo(a, b.GetType()), b); } catch (Exception) { return false; }
        }

        protected void CommitAll() { Flush(changed.ToList(), deleted.ToList()); }

        protected void Rollback()
        {
            foreach (PersistentBase o in created) o.IsDeleted = true;
            created.Clear();
            foreach (PersistentBase o in changed.Concat(deleted).ToList()) { o.IsDeleted = false; Reload(o); }
            changed.Clear();
            deleted.Clear();
        }

        public void Reload(object obj)
        {
            var p = (PersistentBase)obj;
            object key = KeyOf(p);
            var row = key == null ? null : StoreOf(p.GetType()).Row(p.GetType().FullName, ObjectStore.KeyText(key));
            if (row != null) Apply(p, row);
            changed.Remove(p);
        }

        /// <summary>Reads every held object again from the store; held objects that are gone are dropped.</summary>
        public void DropChanges()
        {
            Rollback();
            foreach (var kv in identity.ToList())
            {
                object key = KeyOf(kv.Value);
                var row = StoreOf(kv.Value.GetType()).Row(kv.Value.GetType().FullName, ObjectStore.KeyText(key));
                if (row == null) { identity.Remove(kv.Key); kv.Value.IsDeleted = true; }
                else Apply(kv.Value, row);
            }
        }

        public virtual void Dispose() { }
    }

    public class UnitOfWork : Session
    {
        public UnitOfWork(IDataLayer layer) : base(layer) { }
        /// <summary>
        /// The disposeOnDisconnect objects are ignored in this stub, unlike the library, which
        /// disposes them when the session disconnects.
        /// </summary>
        public UnitOfWork(IDataLayer layer, params IDisposable[] disposeOnDisconnect) : base(layer) { }
        protected override bool TracksChanges { get { return true; } }
        public void CommitChanges() { CommitAll(); }
        public void RollbackChanges() { Rollback(); }
    }
}
