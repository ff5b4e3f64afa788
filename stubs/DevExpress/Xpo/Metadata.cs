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
        public XPClassInfo QueryClassInfo(Type type) { return GetClassInfo(type); }
    }

    public class XPClassInfo
    {
        internal XPClassInfo(Type type) { ClassType = type; }
        public Type ClassType { get; }
        public string FullName { get { return ClassType.FullName; } }
        public string TableName { get { return ClassType.Name; } }
        public XPMemberInfo KeyProperty { get { var k = ClassInfoCache.Get(ClassType).Key; return k == null ? null : new XPMemberInfo(this, k); } }
        public IEnumerable<XPMemberInfo> Members { get { return ClassInfoCache.Get(ClassType).Properties.Values.Select(p => new XPMemberInfo(this, p)).ToList(); } }
        public IEnumerable<XPMemberInfo> PersistentProperties { get { return ClassInfoCache.Get(ClassType).Stored.Select(p => new XPMemberInfo(this, p)).ToList(); } }
        public XPMemberInfo FindMember(string name) { var p = ClassInfoCache.Get(ClassType).Find(name); return p == null ? null : new XPMemberInfo(this, p); }
        public XPMemberInfo GetMember(string name) { return FindMember(name); }
        public object GetId(object obj) { return Session.KeyOf(obj); }
    }

    public class XPMemberInfo
    {
        readonly PropertyInfo property;
        internal XPMemberInfo(XPClassInfo owner, PropertyInfo p) { Owner = owner; property = p; }
        public XPClassInfo Owner { get; }
        public string Name { get { return property.Name; } }
        public Type MemberType { get { return property.PropertyType; } }
        public bool IsPersistent { get { return ClassInfoCache.Get(Owner.ClassType).Stored.Contains(property); } }
        public bool IsKey { get { return ClassInfoCache.Get(Owner.ClassType).Key == property; } }
        public object GetValue(object obj) { return property.GetValue(obj, null); }
        public void SetValue(object obj, object value) { property.SetValue(obj, Session.ConvertTo(value, property.PropertyType), null); }
    }
}
