// Stand-in for DevExpress.Xpo (persistence library): the persistent base classes. Values live in
// the properties' own fields; the session reads and writes them through the properties.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;

namespace DevExpress.Xpo
{
    [NonPersistent]
    public abstract class PersistentBase : INotifyPropertyChanged
    {
        readonly Session session;
        readonly Dictionary<string, object> values = new Dictionary<string, object>();
        readonly Dictionary<string, XPBaseCollection> collections = new Dictionary<string, XPBaseCollection>();

        protected PersistentBase(Session session)
        {
            this.session = session ?? new Session();
            IsLoading = this.session.IsObjectsLoading;
            if (!IsLoading)
            {
                this.session.RegisterNew(this);
                AfterConstruction();
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        [Browsable(false)] public Session Session { get { return session; } }
        [Browsable(false)] public bool IsLoading { get; internal set; }
        [Browsable(false)] public bool IsDeleted { get; internal set; }

        public virtual void AfterConstruction() { }

        protected virtual void OnChanged(string propertyName, object oldValue, object newValue)
        {
            if (!IsLoading) session.MarkChanged(this);
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void OnChanged(string propertyName) { OnChanged(propertyName, null, null); }

        protected bool SetPropertyValue<T>(string propertyName, ref T propertyValueHolder, T newValue)
        {
            if (EqualityComparer<T>.Default.Equals(propertyValueHolder, newValue)) return false;
            T old = propertyValueHolder;
            propertyValueHolder = newValue;
            OnChanged(propertyName, old, newValue);
            return true;
        }

        protected bool SetPropertyValue(string propertyName, object newValue)
        {
            object old;
            values.TryGetValue(propertyName, out old);
            if (Equals(old, newValue)) return false;
            values[propertyName] = newValue;
            OnChanged(propertyName, old, newValue);
            return true;
        }

        protected bool SetPropertyValue<T>(string propertyName, T newValue) { return SetPropertyValue(propertyName, (object)newValue); }

        protected object GetPropertyValue(string propertyName)
        {
            object v;
            return values.TryGetValue(propertyName, out v) ? v : null;
        }

        protected T GetPropertyValue<T>(string propertyName)
        {
            object v = GetPropertyValue(propertyName);
            return v == null ? default(T) : (T)v;
        }

        protected XPCollection<T> GetCollection<T>(string propertyName) where T : class
        {
            XPBaseCollection c;
            if (!collections.TryGetValue(propertyName, out c))
                collections[propertyName] = c = new XPCollection<T>(session, this, propertyName);
            return (XPCollection<T>)c;
        }

        public object GetMemberValue(string propertyName)
        {
            PropertyInfo p = ClassInfoCache.Get(GetType()).Find(propertyName);
            return p != null ? p.GetValue(this, null) : GetPropertyValue(propertyName);
        }

        public void SetMemberValue(string propertyName, object newValue)
        {
            PropertyInfo p = ClassInfoCache.Get(GetType()).Find(propertyName);
            if (p != null && p.CanWrite) p.SetValue(this, Session.ConvertTo(newValue, p.PropertyType), null);
            else SetPropertyValue(propertyName, newValue);
        }

        public virtual void Save() { session.Save(this); }
        public virtual void Delete() { session.Delete(this); }
    }

    [NonPersistent]
    public class XPBaseObject : PersistentBase
    {
        public XPBaseObject(Session session) : base(session) { }
        /// <summary>
        /// Built without a session, each object gets a new Session of its own in this stub, whereas
        /// the library's parameterless constructors use the shared Session.DefaultSession.
        /// </summary>
        public XPBaseObject() : base(null) { }
    }

    [NonPersistent]
    public class XPLiteObject : XPBaseObject
    {
        public XPLiteObject(Session session) : base(session) { }
        public XPLiteObject() : base(null) { }
    }
}
