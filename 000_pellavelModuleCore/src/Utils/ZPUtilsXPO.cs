using DevExpress.Xpo;
using DevExpress.Xpo.DB;
using System;

namespace pellavel.Module
{
    /// <summary>Sort orders of the product's classes.</summary>
    public static class ZPUtilsXPO
    {
        /// <summary>Ascending by Code.</summary>
        public static SortProperty CodeSort()
        {
            return new SortProperty("Code", SortingDirection.Ascending);
        }

        /// <summary>The name of the member of a class that a query column names, by its name or its caption; empty when none does.</summary>
        public static string Get_ZPPUBWNCXTableItem_MemberName(DevExpress.ExpressApp.DC.ITypeInfo classInfo, string itemName)
        {
            if (classInfo == null || string.IsNullOrEmpty(itemName))
            {
                return "";
            }
            foreach (DevExpress.ExpressApp.DC.IMemberInfo m in classInfo.Members)
            {
                if (m.Name == itemName || m.DisplayName == itemName)
                {
                    return m.Name;
                }
            }
            return "";
        }

        /// <summary>The member that names an object of a class: its default property, else "Name", else "Code"; null when none.</summary>
        public static DevExpress.ExpressApp.DC.IMemberInfo GetDefaultNameMemberInfo(DevExpress.ExpressApp.DC.ITypeInfo typeInfo)
        {
            if (typeInfo == null)
            {
                return null;
            }
            System.ComponentModel.DefaultPropertyAttribute dp = (System.ComponentModel.DefaultPropertyAttribute)Attribute.GetCustomAttribute(typeInfo.Type, typeof(System.ComponentModel.DefaultPropertyAttribute));
            return (dp == null ? null : typeInfo.FindMember(dp.Name)) ?? typeInfo.FindMember("Name") ?? typeInfo.FindMember("Code");
        }

        /// <summary>The name of the member a query column reads.</summary>
        public static string Get_ZPPUBWNCXTableItem_MemberName(ZPPUBWNCXTableItem item)
        {
            return item == null ? "" : item.FieldName ?? "";
        }
    }
}
