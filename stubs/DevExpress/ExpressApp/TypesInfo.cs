// Stand-in for DevExpress.ExpressApp.DC (application framework): type and member descriptions
// read from the classes by reflection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace DevExpress.ExpressApp.DC
{
    public interface ITypeInfo
    {
        Type Type { get; }
        string FullName { get; }
        IEnumerable<IMemberInfo> Members { get; }
        IMemberInfo FindMember(string name);
        IMemberInfo KeyMember { get; }
        T FindAttribute<T>() where T : Attribute;
    }

    public interface IMemberInfo
    {
        string Name { get; }
        string DisplayName { get; }
        Type MemberType { get; }
        bool IsList { get; }
        bool IsVisible { get; }
        Type ListElementType { get; }
        ITypeInfo ListElementTypeInfo { get; }
        bool IsAggregated { get; }
        object GetValue(object obj);
        void SetValue(object obj, object value);
        T FindAttribute<T>() where T : Attribute;
    }

    public class TypesInfo
    {
        readonly Dictionary<Type, ITypeInfo> infos = new Dictionary<Type, ITypeInfo>();
        public ITypeInfo FindTypeInfo(Type type)
        {
            if (type == null) return null;
            lock (infos)
            {
                ITypeInfo i;
                if (!infos.TryGetValue(type, out i)) infos[type] = i = new ReflectionTypeInfo(type);
                return i;
            }
        }
        public ITypeInfo FindTypeInfo(string fullName) { return FindTypeInfo(DevExpress.Xpo.ClassInfoCache.FindType(fullName)); }
    }

    internal sealed class ReflectionTypeInfo : ITypeInfo
    {
        List<IMemberInfo> members;
        public ReflectionTypeInfo(Type type) { Type = type; }
        public Type Type { get; }
        public string FullName { get { return Type.FullName; } }
        public IEnumerable<IMemberInfo> Members
        {
            get
            {
                if (members == null)
                    members = DevExpress.Xpo.ClassInfoCache.Get(Type).Properties.Values
                        .OrderBy(p => { var a = p.GetCustomAttribute<Persistent.Base.IndexAttribute>(true); return a == null ? int.MaxValue : a.Index; })
                        .Select(p => (IMemberInfo)new ReflectionMemberInfo(p)).ToList();
                return members;
            }
        }
        public T FindAttribute<T>() where T : Attribute { return (T)Attribute.GetCustomAttribute(Type, typeof(T), true); }
        /// <summary>
        /// Only a direct member name is matched here, unlike XAF, where FindMember also takes a
        /// dotted path such as "Owner.Name".
        /// </summary>
        public IMemberInfo FindMember(string name) { return Members.FirstOrDefault(m => m.Name == name); }
        public IMemberInfo KeyMember { get { var k = DevExpress.Xpo.ClassInfoCache.Get(Type).Key; return k == null ? null : FindMember(k.Name); } }
    }

    internal sealed class ReflectionMemberInfo : IMemberInfo
    {
        readonly PropertyInfo p;
        public ReflectionMemberInfo(PropertyInfo p) { this.p = p; }
        public string Name { get { return p.Name; } }
        public string DisplayName
        {
            get
            {
                var x = p.GetCustomAttribute<DevExpress.Xpo.DisplayNameAttribute>(true);
                if (x != null) return x.DisplayName;
                var c = p.GetCustomAttribute<System.ComponentModel.DisplayNameAttribute>(true);
                return c != null ? c.DisplayName : p.Name;
            }
        }
        public Type MemberType { get { return p.PropertyType; } }
        public bool IsList { get { return typeof(IList).IsAssignableFrom(p.PropertyType) && p.PropertyType != typeof(byte[]); } }
        public Type ListElementType { get { return IsList && p.PropertyType.IsGenericType ? p.PropertyType.GetGenericArguments()[0] : null; } }
        public ITypeInfo ListElementTypeInfo { get { return XafTypesInfo.Instance.FindTypeInfo(ListElementType); } }
        public bool IsAggregated { get { return p.GetCustomAttributes(typeof(DevExpress.Xpo.AggregatedAttribute), true).Length > 0; } }
        public bool IsVisible
        {
            get
            {
                var b = p.GetCustomAttribute<BrowsableAttribute>(true);
                return (b == null || b.Browsable) && p.DeclaringType.Assembly != typeof(ReflectionMemberInfo).Assembly;
            }
        }
        public object GetValue(object obj) { return p.GetValue(obj, null); }
        public void SetValue(object obj, object value) { p.SetValue(obj, DevExpress.Xpo.Session.ConvertTo(value, p.PropertyType), null); }
        public T FindAttribute<T>() where T : Attribute { return p.GetCustomAttribute<T>(true); }
    }
}

namespace DevExpress.ExpressApp
{
    public static class XafTypesInfo
    {
        public static DC.TypesInfo Instance { get; } = new DC.TypesInfo();
    }
}
