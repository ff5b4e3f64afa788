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
            List<string> keys = new List<string>();
            if (withSelf)
            {
                keys.Add("'" + top.Oid + "'");
            }
            Queue<ZPLiteBase> todo = new Queue<ZPLiteBase>();
            todo.Enqueue(top);
            while (todo.Count > 0)
            {
                ZPLiteBase node = todo.Dequeue();
                foreach (ZPLiteBase child in new XPCollection(node.Session, node.GetType(), new BinaryOperator("Parent.Oid", node.Oid)))
                {
                    if (!keys.Contains("'" + child.Oid + "'"))
                    {
                        keys.Add("'" + child.Oid + "'");
                        todo.Enqueue(child);
                    }
                }
            }
            if (keys.Count == 0)
            {
                return "1=0";
            }
            return "[" + memberName + ".Oid] In (" + string.Join(",", keys) + ")";
        }

        /// <summary>Adds every record below the given one in its tree (through Children) to the list, once each.</summary>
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
                }
                ZPGetAllChildrenZPLiteBase(child, list);
            }
        }
    }
}
