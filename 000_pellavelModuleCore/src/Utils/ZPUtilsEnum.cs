using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>Enum texts and the classes that EnumClass values name.</summary>
    public static class ZPUtilsEnum
    {
        /// <summary>The text of an enum value: its description, else its name.</summary>
        public static string ZPGetEnumDes(Type enumType, object value)
        {
            string name = Enum.GetName(enumType, value);
            if (name == null)
            {
                return Convert.ToString(value);
            }
            DescriptionAttribute d = (DescriptionAttribute)Attribute.GetCustomAttribute(enumType.GetField(name), typeof(DescriptionAttribute));
            return d == null ? name : d.Description;
        }

        /// <summary>The enum value whose description (else name) is the text; the value 0 when none is.</summary>
        public static object ZPGetEnumDesToValue(Type enumType, string description)
        {
            foreach (object value in Enum.GetValues(enumType))
            {
                if (ZPGetEnumDes(enumType, value) == description)
                {
                    return value;
                }
            }
            return Enum.ToObject(enumType, 0);
        }

        /// <summary>The class an EnumClass value names, among the application's classes; null when it is not part of this program.</summary>
        public static Type ZPGetClassType(EnumClass classId)
        {
            string name = classId.ToString();
            Type type = ZpmainRemoteClient.ZPApplication.ExportedTypes.FirstOrDefault(t => t.Name == name);
            if (type != null)
            {
                return type;
            }
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try
                {
                    types = a.GetTypes();
                }
                catch (ReflectionTypeLoadException)
                {
                    continue;
                }
                type = types.FirstOrDefault(t => t.Name == name && typeof(PersistentBase).IsAssignableFrom(t));
                if (type != null)
                {
                    return type;
                }
            }
            return null;
        }

        /// <summary>The class an EnumClass value names in an added module; found the same way, null when it is not part of this program.</summary>
        public static Type ZPGetClassType_Add(EnumClass classId)
        {
            return ZPGetClassType(classId);
        }

        /// <summary>The class a full type name names, among the program's classes; null when none.</summary>
        public static Type ZPGetStrType_Pro(string typeName)
        {
            if (string.IsNullOrEmpty(typeName))
            {
                return null;
            }
            DevExpress.ExpressApp.DC.ITypeInfo info = DevExpress.ExpressApp.XafTypesInfo.Instance.FindTypeInfo(typeName);
            return info == null ? null : info.Type;
        }

        /// <summary>The criteria of the enum items of a kind.</summary>
        public static string ZPGet_EnumItemCriteria(EnumItemType itemType)
        {
            return "ItemType=" + (int)itemType;
        }
    }
}
