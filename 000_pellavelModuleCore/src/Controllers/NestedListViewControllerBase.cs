using DevExpress.ExpressApp;

namespace pellavel.Module
{
    /// <summary>
    /// A controller of a list nested in a detail view (a collection of the detail view's object),
    /// which knows that detail view.
    /// </summary>
    public class NestedListViewControllerBase : ViewController
    {
        public NestedListViewControllerBase()
        {
            TargetViewNesting = Nesting.Nested;
        }

        /// <summary>The detail view the list is nested in; null when the list is not nested.</summary>
        public DetailView CurParentDetailView
        {
            get
            {
                NestedFrame frame = Frame as NestedFrame;
                return frame == null || frame.ViewItem == null ? null : frame.ViewItem.View as DetailView;
            }
        }
    }
}
