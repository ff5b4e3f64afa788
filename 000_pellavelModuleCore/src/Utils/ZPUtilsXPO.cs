using DevExpress.Xpo;
using DevExpress.Xpo.DB;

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
    }
}
