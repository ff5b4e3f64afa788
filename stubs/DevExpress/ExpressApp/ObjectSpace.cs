// Stand-in for the object space of DevExpress.ExpressApp (application framework) over the XPO
// stand-in: a unit of work that views and controllers edit and commit.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Data.Filtering;
using DevExpress.Xpo;

namespace DevExpress.ExpressApp
{
    public interface IObjectSpace : IDisposable
    {
        T CreateObject<T>();
        object CreateObject(Type type);
        T GetObjectByKey<T>(object key);
        object GetObjectByKey(Type type, object key);
        T FindObject<T>(CriteriaOperator criteria);
        object FindObject(Type type, CriteriaOperator criteria);
        T GetObject<T>(T obj);
        object GetObject(object obj);
        IList<T> GetObjects<T>(CriteriaOperator criteria);
        IList GetObjects(Type type, CriteriaOperator criteria);
        object GetKeyValue(object obj);
        bool IsModified { get; }
        void Delete(object obj);
        void CommitChanges();
        void Rollback();
        void Refresh();
        void ReloadObject(object obj);
    }
}

namespace DevExpress.ExpressApp.Xpo
{
    public class XPObjectSpace : IObjectSpace
    {
        public XPObjectSpace(UnitOfWork session) { Session = session; }
        public UnitOfWork Session { get; }

        public T CreateObject<T>() { return (T)CreateObject(typeof(T)); }
        public object CreateObject(Type type) { return Activator.CreateInstance(type, Session); }
        public T GetObjectByKey<T>(object key) { return Session.GetObjectByKey<T>(key); }
        public object GetObjectByKey(Type type, object key) { return Session.GetObjectByKey(type, key); }
        public T FindObject<T>(CriteriaOperator criteria) { return Session.FindObject<T>(criteria); }
        public object FindObject(Type type, CriteriaOperator criteria) { return Session.FindObject(type, criteria); }
        public T GetObject<T>(T obj) { return (T)GetObject((object)obj); }
        public object GetObject(object obj)
        {
            if (obj == null) return null;
            var p = obj as PersistentBase;
            if (p != null && p.Session == Session) return obj;
            return Session.GetObjectByKey(obj.GetType(), Session.GetKeyValue(obj));
        }
        public IList<T> GetObjects<T>(CriteriaOperator criteria) { return Session.Query(typeof(T), criteria, null, 0).Cast<T>().ToList(); }
        public IList GetObjects(Type type, CriteriaOperator criteria) { return Session.Query(type, criteria, null, 0); }
        public object GetKeyValue(object obj) { return Session.GetKeyValue(obj); }
        public bool IsModified { get { return Session.GetObjectsToSave().Count > 0 || Session.GetObjectsToDelete().Count > 0; } }
        public void Delete(object obj)
        {
            if (obj is IList) Session.Delete((IList)obj); else Session.Delete(obj);
        }
        public void CommitChanges() { Session.CommitChanges(); }
        public void Rollback() { Session.RollbackChanges(); }
        public void Refresh() { Session.DropChanges(); }
        public void ReloadObject(object obj) { Session.Reload(obj); }
        /// <summary>
        /// Does nothing here, whereas XAF's XPObjectSpace disposes its session.
        /// </summary>
        public void Dispose() { }
    }
}
