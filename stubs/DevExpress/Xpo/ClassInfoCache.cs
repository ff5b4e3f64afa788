// Stand-in for DevExpress.Xpo (persistence library): which members of a class are stored, its key,
// and its associations, read once a type by reflection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace DevExpress.Xpo
{
    internal sealed class ClassInfoCache
    {
        static readonly Dictionary<Type, ClassInfoCache> cache = new Dictionary<Type, ClassInfoCache>();
        static readonly Dictionary<string, Type> typesByName = new Dictionary<string, Type>();

        public readonly Type Type;
        public readonly PropertyInfo Key;
        public readonly List<PropertyInfo> Stored = new List<PropertyInfo>();
        public readonly Dictionary<string, PropertyInfo> Properties = new Dictionary<string, PropertyInfo>();

        ClassInfoCache(Type type)
        {
            Type = type;
            foreach (PropertyInfo p in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (p.GetIndexParameters().Length > 0) continue;
                PropertyInfo seen;
                if (Properties.TryGetValue(p.Name, out seen) && seen.DeclaringType.IsSubclassOf(p.DeclaringType)) continue;
                Properties[p.Name] = p;
            }
            Key = Properties.Values.FirstOrDefault(p => p.IsDefined(typeof(KeyAttribute), true))
                ?? (Properties.ContainsKey("Oid") ? Properties["Oid"] : null);
            Assembly own = typeof(ClassInfoCache).Assembly;
            foreach (PropertyInfo p in Properties.Values)
            {
                if (!p.CanRead || p.IsDefined(typeof(NonPersistentAttribute), true)) continue;
                bool marked = p.IsDefined(typeof(PersistentAttribute), true) || p == Key;
                if (p.DeclaringType.Assembly == own && !marked) continue;
                if (!(p.CanWrite && p.GetSetMethod() != null) && !marked) continue;
                if (!IsStorable(p.PropertyType)) continue;
                Stored.Add(p);
            }
        }

        public static ClassInfoCache Get(Type type)
        {
            lock (cache)
            {
                ClassInfoCache c;
                if (!cache.TryGetValue(type, out c)) cache[type] = c = new ClassInfoCache(type);
                return c;
            }
        }

        public static bool IsPersistentType(Type t) { return typeof(PersistentBase).IsAssignableFrom(t); }

        public static bool IsStorable(Type t)
        {
            t = Nullable.GetUnderlyingType(t) ?? t;
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal) || t == typeof(DateTime)
                || t == typeof(Guid) || t == typeof(TimeSpan) || t == typeof(byte[]) || IsPersistentType(t);
        }

        public PropertyInfo Find(string name)
        {
            PropertyInfo p;
            return Properties.TryGetValue(name, out p) ? p : null;
        }

        /// <summary>The reference member on the element type that pairs with a collection member.</summary>
        public static PropertyInfo AssociationPartner(Type ownerType, string collectionName, Type elementType)
        {
            PropertyInfo coll = Get(ownerType).Find(collectionName);
            var a = coll == null ? null : (AssociationAttribute)coll.GetCustomAttributes(typeof(AssociationAttribute), true).FirstOrDefault();
            foreach (PropertyInfo p in Get(elementType).Properties.Values)
            {
                if (!p.PropertyType.IsAssignableFrom(ownerType)) continue;
                var pa = (AssociationAttribute)p.GetCustomAttributes(typeof(AssociationAttribute), true).FirstOrDefault();
                if (a == null || pa != null && pa.Name == a.Name) return p;
            }
            return null;
        }

        public static Type FindType(string fullName)
        {
            lock (typesByName)
            {
                Type t;
                if (typesByName.TryGetValue(fullName, out t)) return t;
                foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
                {
                    try { t = a.GetType(fullName); } catch { t = null; }
                    if (t != null) break;
                }
                typesByName[fullName] = t;
                return t;
            }
        }

        /// <summary>Every loaded persistent class that is the given type or derives from it.</summary>
        public static IEnumerable<Type> ConcreteTypes(Type type, IEnumerable<string> storedTypeNames)
        {
            foreach (string n in storedTypeNames)
            {
                Type t = FindType(n);
                if (t != null && type.IsAssignableFrom(t)) yield return t;
            }
        }
    }
}
