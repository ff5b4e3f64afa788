// Stand-in for DevExpress.Xpo (persistence library): collections of persistent objects, either a
// query (type, criteria, sorting) or an association (the children whose reference is the owner).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DevExpress.Data.Filtering;
using DevExpress.Data.Filtering.Helpers;
using DevExpress.Xpo.DB;

namespace DevExpress.Xpo
{
    public class SortProperty
    {
        public SortProperty(string propertyName, SortingDirection direction) : this(new OperandProperty(propertyName), direction) { }
        public SortProperty(CriteriaOperator property, SortingDirection direction) { Property = property; Direction = direction; }
        public CriteriaOperator Property { get; set; }
        public SortingDirection Direction { get; set; }
    }

    public class SortingCollection : List<SortProperty>
    {
        public SortingCollection(params SortProperty[] sortProperties) : base(sortProperties) { }
    }

    public abstract class XPBaseCollection : IList
    {
        List<object> loaded;
        readonly PersistentBase owner;
        readonly PropertyInfo partner;
        CriteriaOperator criteria, filter;
        SortingCollection sorting = new SortingCollection();

        protected XPBaseCollection(Session session, Type objectType, CriteriaOperator criteria, SortProperty[] sorting)
        {
            Session = session ?? new Session();
            ObjectType = objectType;
            this.criteria = criteria;
            if (sorting != null) this.sorting.AddRange(sorting);
        }

        protected XPBaseCollection(Session session, Type objectType, PersistentBase owner, string propertyName)
            : this(session, objectType, (CriteriaOperator)null, null)
        {
            this.owner = owner;
            partner = ClassInfoCache.AssociationPartner(owner.GetType(), propertyName, objectType);
        }

        protected XPBaseCollection(Session session, Type objectType, IEnumerable objects) : this(session, objectType, (CriteriaOperator)null, null)
        {
            loaded = objects.Cast<object>().ToList();
            LoadingEnabled = false;
        }

        public Session Session { get; }
        public Type ObjectType { get; }
        public DevExpress.Xpo.Metadata.XPClassInfo GetObjectClassInfo() { return Session.GetClassInfo(ObjectType); }
        public bool LoadingEnabled { get; set; } = true;
        public CriteriaOperator Criteria { get { return criteria; } set { criteria = value; Reload(); } }
        public CriteriaOperator Filter { get { return filter; } set { filter = value; } }
        public SortingCollection Sorting { get { return sorting; } set { sorting = value ?? new SortingCollection(); } }

        /// <summary>The current members: an association is read anew each time, a query once until Reload.</summary>
        protected List<object> Items
        {
            get
            {
                List<object> items;
                if (partner != null)
                    items = Session.Query(ObjectType, criteria, null, 0).Where(o => partner.GetValue(o, null) == owner).ToList();
                else if (owner != null) items = new List<object>();
                else items = loaded ?? (loaded = LoadingEnabled ? Session.Query(ObjectType, criteria, null, 0) : new List<object>());
                items = items.Where(o => !((PersistentBase)o).IsDeleted).ToList();
                if (!ReferenceEquals(filter, null)) { var ev = new ExpressionEvaluator(filter); items = items.Where(ev.Fit).ToList(); }
                return Session.Sort(items, sorting);
            }
        }

        public void Reload() { if (LoadingEnabled) loaded = null; }

        public int Count { get { return Items.Count; } }
        public object this[int index] { get { return Items[index]; } set { throw new NotSupportedException(); } }
        public IEnumerator GetEnumerator() { return Items.GetEnumerator(); }

        public int BaseAdd(object obj)
        {
            if (partner != null) partner.SetValue(obj, owner, null);
            else
            {
                var x = Items;
                if (!loaded.Contains(obj)) loaded.Add(obj);
            }
            return Items.IndexOf(obj);
        }

        public bool BaseRemove(object obj)
        {
            if (partner != null)
            {
                if (partner.GetValue(obj, null) != owner) return false;
                partner.SetValue(obj, null, null);
                return true;
            }
            var x = Items;
            return loaded.Remove(obj);
        }

        public int Add(object value) { return BaseAdd(value); }
        public void Remove(object value) { BaseRemove(value); }
        public bool Contains(object value) { return Items.Contains(value); }
        public int IndexOf(object value) { return Items.IndexOf(value); }
        public void Clear() { foreach (object o in Items) BaseRemove(o); }
        public void RemoveAt(int index) { BaseRemove(Items[index]); }
        public void Insert(int index, object value) { BaseAdd(value); }
        public bool IsReadOnly { get { return false; } }
        public bool IsFixedSize { get { return false; } }
        public bool IsSynchronized { get { return false; } }
        public object SyncRoot { get { return this; } }
        public void CopyTo(Array array, int index) { ((ICollection)Items).CopyTo(array, index); }
    }

    public class XPCollection : XPBaseCollection
    {
        public XPCollection(Session session, Type objectType) : base(session, objectType, (CriteriaOperator)null, null) { }
        public XPCollection(Session session, Type objectType, CriteriaOperator criteria, params SortProperty[] sortProperties)
            : base(session, objectType, criteria, sortProperties) { }
        public XPCollection(Session session, Type objectType, bool loadingEnabled) : base(session, objectType, (CriteriaOperator)null, null) { LoadingEnabled = loadingEnabled; }
        public XPCollection(Session session, Type objectType, IEnumerable originalCollection) : base(session, objectType, originalCollection) { }
        internal XPCollection(Session session, Type objectType, PersistentBase owner, string propertyName) : base(session, objectType, owner, propertyName) { }
    }

    public class XPCollection<T> : XPCollection, IList<T> where T : class
    {
        public XPCollection(Session session) : base(session, typeof(T)) { }
        public XPCollection(Session session, CriteriaOperator criteria, params SortProperty[] sortProperties) : base(session, typeof(T), criteria, sortProperties) { }
        public XPCollection(Session session, bool loadingEnabled) : base(session, typeof(T), loadingEnabled) { }
        public XPCollection(Session session, IEnumerable<T> originalCollection) : base(session, typeof(T), (IEnumerable)originalCollection) { }
        internal XPCollection(Session session, PersistentBase owner, string propertyName) : base(session, typeof(T), owner, propertyName) { }

        public new T this[int index] { get { return (T)base[index]; } set { throw new NotSupportedException(); } }
        public new IEnumerator<T> GetEnumerator() { return Items.Cast<T>().GetEnumerator(); }
        public void Add(T item) { BaseAdd(item); }
        public bool Remove(T item) { return BaseRemove(item); }
        public bool Contains(T item) { return base.Contains(item); }
        public int IndexOf(T item) { return base.IndexOf(item); }
        public void Insert(int index, T item) { BaseAdd(item); }
        public void CopyTo(T[] array, int arrayIndex) { Items.Cast<T>().ToList().CopyTo(array, arrayIndex); }
        T IList<T>.this[int index] { get { return this[index]; } set { throw new NotSupportedException(); } }
    }
}
