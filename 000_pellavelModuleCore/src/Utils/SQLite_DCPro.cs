using System;
using System.Collections.Generic;
using DevExpress.ExpressApp.Xpo;
using DevExpress.Xpo;
using DevExpress.Xpo.DB;
using DevExpress.Xpo.Metadata;

namespace pellavel.Module
{
    /// <summary>Copies of records between database files.</summary>
    public static class SQLite_DCPro
    {
        /// <summary>
        /// Copies the records of the given classes (all the application's classes when null) from a
        /// database file into another (the main database when null): a record with the same key is
        /// overwritten, others are added; references are kept by key.
        /// </summary>
        public static void CopySQLiteRowsToSQLiteDB(string srcFileName, string dstFileName, IList<Type> types)
        {
            UnitOfWork src = new UnitOfWork(XpoDefault.GetDataLayer("XpoProvider=SQLite;Data Source=" + srcFileName, AutoCreateOption.SchemaAlreadyExists));
            UnitOfWork dst = string.IsNullOrEmpty(dstFileName)
                ? ((XPObjectSpace)ZpmainRemoteClient.ZPApplication.CreateObjectSpace()).Session
                : new UnitOfWork(XpoDefault.GetDataLayer("XpoProvider=SQLite;Data Source=" + dstFileName, AutoCreateOption.DatabaseAndSchema));
            IEnumerable<Type> classes = types ?? ZpmainRemoteClient.ZPApplication.ExportedTypes;
            foreach (Type t in classes)
            {
                if (!typeof(PersistentBase).IsAssignableFrom(t) || t.IsAbstract)
                {
                    continue;
                }
                XPClassInfo info = src.GetClassInfo(t);
                foreach (object obj in src.GetObjects(t, null, null, 0, false, false))
                {
                    object key = src.GetKeyValue(obj);
                    object copy = dst.GetObjectByKey(t, key) ?? Activator.CreateInstance(t, dst);
                    foreach (XPMemberInfo m in info.PersistentProperties)
                    {
                        object value = m.GetValue(obj);
                        if (value is PersistentBase)
                        {
                            value = dst.GetObjectByKey(value.GetType(), src.GetKeyValue(value));
                        }
                        m.SetValue(copy, value);
                    }
                }
            }
            dst.CommitChanges();
        }
    }
}
