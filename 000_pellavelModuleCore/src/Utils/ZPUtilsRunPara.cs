using System.Collections.Generic;

namespace pellavel.Module
{
    /// <summary>
    /// Data kept while the program runs: view data cached per kind (EnumViewXXCT) and key, built
    /// from the current account book.
    /// </summary>
    public static class ZPUtilsRunPara
    {
        static readonly Dictionary<EnumViewXXCT, Dictionary<string, object>> DictViewXXCT = new Dictionary<EnumViewXXCT, Dictionary<string, object>>();

        /// <summary>Drops the cached data of a kind under a key, so that it is built again.</summary>
        public static void Remove_DictViewXXCT(string key, EnumViewXXCT kind)
        {
            Dictionary<string, object> cache;
            if (DictViewXXCT.TryGetValue(kind, out cache))
            {
                cache.Remove(key);
            }
        }

        /// <summary>Drops all cached view data.</summary>
        public static void Clear_DictViewXXCT()
        {
            DictViewXXCT.Clear();
        }

        /// <summary>Keeps a value of a kind under a key for later steps (a record's Oid as text).</summary>
        public static void Set_DictViewXXCT(string key, EnumViewXXCT kind, object value)
        {
            Dictionary<string, object> cache;
            if (!DictViewXXCT.TryGetValue(kind, out cache))
            {
                cache = new Dictionary<string, object>();
                DictViewXXCT[kind] = cache;
            }
            cache[key] = value;
        }

        /// <summary>The Guid kept under a key of a kind; Guid.Empty when none is kept.</summary>
        public static System.Guid Get_DictViewXXCT_Guid(string key, EnumViewXXCT kind)
        {
            Dictionary<string, object> cache;
            object value;
            System.Guid oid;
            if (DictViewXXCT.TryGetValue(kind, out cache) && cache.TryGetValue(key, out value) && value != null
                && System.Guid.TryParse(value.ToString(), out oid))
            {
                return oid;
            }
            return System.Guid.Empty;
        }
    }
}
