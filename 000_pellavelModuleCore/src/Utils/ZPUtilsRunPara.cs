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
    }
}
