namespace pellavel.Module
{
    /// <summary>Criteria texts put together.</summary>
    public static class ZPUtilsFilter
    {
        /// <summary>Both criteria joined by And; either one alone when the other is empty.</summary>
        public static string ZPAndStrCriteria(string criteria1, string criteria2)
        {
            if (string.IsNullOrEmpty(criteria1))
            {
                return criteria2 ?? "";
            }
            if (string.IsNullOrEmpty(criteria2))
            {
                return criteria1;
            }
            return "(" + criteria1 + ") && (" + criteria2 + ")";
        }
    }
}
