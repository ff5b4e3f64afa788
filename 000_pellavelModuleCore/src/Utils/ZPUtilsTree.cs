using System.Collections.Generic;
using DevExpress.Data.Filtering;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>Trees of records linked through Parent.</summary>
    public static class ZPUtilsTree
    {
        /// <summary>
        /// Criteria for a reference member that holds the given record or any record below it in
        /// its tree: "[member.Oid] In ('...')"; the record itself is left out unless withSelf.
        /// </summary>
        public static string ZPGetHCategoryAllChildParent(string memberName, ZPLiteBase top, bool withSelf)
        {
            List<ZPLiteBase> nodes = new List<ZPLiteBase>();
            if (withSelf)
            {
                nodes.Add(top);
            }
            ZPGetAllChildrenZPLiteBase(top, nodes);
            if (nodes.Count == 0)
            {
                return "1=0";
            }
            return "[" + memberName + ".Oid] In (" + ZPUtils.ZPGetListZPLiteBaseStr(nodes) + ")";
        }

        /// <summary>Adds every record below the given one in its tree (the records whose Parent leads to it) to the list, once each.</summary>
        public static void ZPGetAllChildrenZPLiteBase(ZPLiteBase top, List<ZPLiteBase> list)
        {
            if (top == null)
            {
                return;
            }
            foreach (ZPLiteBase child in new XPCollection(top.Session, top.GetType(), new BinaryOperator("Parent.Oid", top.Oid)))
            {
                if (!list.Contains(child))
                {
                    list.Add(child);
                    ZPGetAllChildrenZPLiteBase(child, list);
                }
            }
        }
    }
}
