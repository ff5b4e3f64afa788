// Stand-in for DevExpress.Xpo.Metadata (persistence library): class and member descriptions read
// from the classes by reflection.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace DevExpress.Xpo.Metadata
{
    public class XPDictionary
    {
        readonly Dictionary<Type, XPClassInfo> infos = new Dictionary<Type, XPClassInfo>();
        public XPClassInfo GetClassInfo(Type type)
        {
            XPClassInfo i;
            if (!infos.TryGetValue(type, out i)) infos[type] = i = new XPClassInfo(type);
            return i;
        }
    }

    public class XPClassInfo
    {
        internal XPClassInfo(Type type) { ClassType = type; }
        public Type ClassType { get; }
        public string FullName { get { return ClassType.FullName; } }
        /// <summary>
        /// New member objects are built on each call in this stub, whereas XPO creates a class's
        /// member infos once and reuses them.
        /// </summary>
        public IEnumerable<XPMemberInfo> PersistentProperties { get { return ClassInfoCache.Get(ClassType).Stored.Select(p => new XPMemberInfo(p)).ToList(); } }
        public XPMemberInfo GetMember(string name) { var p = ClassInfoCache.Get(ClassType).Find(name); return p == null ? null : new XPMemberInfo(p); }
    }

    public class XPMemberInfo
    {
        readonly PropertyInfo property;
        internal XPMemberInfo(PropertyInfo p) { property = p; }
        public string Name { get { return property.Name; } }
        public Type MemberType { get { return property.PropertyType; } }
        public object GetValue(object obj) { return property.GetValue(obj, null); }
        public void SetValue(object obj, object value) { property.SetValue(obj, Session.ConvertTo(value, property.PropertyType), null); }
    }
}
