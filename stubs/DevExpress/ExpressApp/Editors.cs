// Stand-in for DevExpress.ExpressApp.Editors (application framework): the edit mode of a detail
// view and the view item that a nested list belongs to; and the nested frame that shows such a
// list, which knows its view item and so the detail view around it.
namespace DevExpress.ExpressApp.Editors
{
    public enum ViewEditMode { View, Edit }

    /// <summary>An item of a detail view.</summary>
    public abstract class ViewItem
    {
        protected ViewItem(CompositeView view) { View = view; }
        /// <summary>The detail view the item belongs to.</summary>
        public CompositeView View { get; }
    }

    /// <summary>An item of a detail view that edits a member; its caption can be changed.</summary>
    public abstract class PropertyEditor : ViewItem
    {
        protected PropertyEditor(CompositeView view) : base(view) { }
        public virtual string Caption { get; set; }
    }
}

namespace DevExpress.ExpressApp
{
    /// <summary>The frame of a nested list view: it belongs to a view item of a detail view.</summary>
    public class NestedFrame : Frame
    {
        public NestedFrame(XafApplication application, Editors.ViewItem viewItem) : base(application) { ViewItem = viewItem; }
        public Editors.ViewItem ViewItem { get; }
    }
}
