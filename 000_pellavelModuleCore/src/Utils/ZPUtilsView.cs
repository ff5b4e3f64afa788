using DevExpress.ExpressApp;

namespace pellavel.Module
{
    /// <summary>Tests on views.</summary>
    public static class ZPUtilsView
    {
        /// <summary>True for a business view of its own window (业务视图), not a list nested in a detail view.</summary>
        public static bool Test_ViewYW_CS(View view)
        {
            return view != null && view.IsRoot;
        }
    }
}
