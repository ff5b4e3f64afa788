// Stand-in for DevExpress.XtraGrid (grid control): it holds the columns, captions, visibility
// and summaries given to it and draws nothing.
using System.Collections.Generic;
using DevExpress.Data;

namespace DevExpress.XtraGrid
{
    public class GridControl
    {
        public GridControl() { FocusedView = new Views.Grid.GridView(); }
        public Views.Base.BaseView FocusedView { get; }
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    public class BaseView
    {
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public class GridView : Base.BaseView
    {
        public Columns.GridColumnCollection Columns { get; } = new Columns.GridColumnCollection();
        /// <summary>
        /// BeginUpdate and EndUpdate have empty bodies in this stub, while in XtraGrid a view stops
        /// redrawing from BeginUpdate until the matching EndUpdate.
        /// </summary>
        public void BeginUpdate() { }
        public void EndUpdate() { }
    }
}

namespace DevExpress.XtraGrid.Columns
{
    public class GridSummaryItem
    {
        public SummaryItemType SummaryType { get; set; } = SummaryItemType.None;
    }

    public class GridColumn
    {
        bool visible = true;
        int visibleIndex = -1;
        public string FieldName { get; set; }
        public string Caption { get; set; }
        public bool Visible { get { return visible; } set { visible = value; if (!value) visibleIndex = -1; } }
        public int VisibleIndex { get { return visibleIndex; } set { visibleIndex = value; visible = value >= 0; } }
        public GridSummaryItem SummaryItem { get; } = new GridSummaryItem();
    }

    public class GridColumnCollection : List<GridColumn> { }
}
