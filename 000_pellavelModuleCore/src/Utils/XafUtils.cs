using System;
using DevExpress.Data.Filtering;
using DevExpress.ExpressApp;

namespace pellavel.Module
{
    /// <summary>
    /// Opens views in new windows of the application.
    /// </summary>
    public static class XafUtils
    {
        /// <summary>
        /// Shows a list of objects of the type that fit the criteria, in the list view with the given
        /// id (the type's default list when empty); a popup window is modal.
        /// </summary>
        public static void ShowListObject(IObjectSpace os, Type type, string listViewId, string criteria, bool popupWin, bool newWin)
        {
            XafApplication app = ZpmainRemoteClient.ZPApplication;
            if (os == null)
            {
                os = app.CreateObjectSpace();
            }
            if (string.IsNullOrEmpty(listViewId))
            {
                listViewId = app.FindListViewId(type);
            }
            CollectionSourceBase cs = app.CreateCollectionSource(os, type, listViewId);
            if (!string.IsNullOrEmpty(criteria))
            {
                cs.Criteria["ZPCriteria"] = CriteriaOperator.Parse(criteria);
            }
            ShowViewParameters svp = new ShowViewParameters(app.CreateListView(listViewId, cs, true));
            svp.TargetWindow = popupWin ? TargetWindow.NewModalWindow : TargetWindow.NewWindow;
            app.ShowViewStrategy.ShowView(svp, new ShowViewSource(null, null));
        }
    }
}
