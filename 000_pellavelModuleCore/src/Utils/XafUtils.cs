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
        /// id (the type's default list when empty); a popup window is modal. A type that is not part
        /// of this program (null) opens nothing, and the user is told.
        /// </summary>
        public static void ShowListObject(IObjectSpace os, Type type, string listViewId, string criteria, bool popupWin, bool newWin)
        {
            ShowListObject(os, type, listViewId, criteria, popupWin, newWin, null);
        }

        /// <summary>The same, with the list's caption (the view's own when null).</summary>
        public static void ShowListObject(IObjectSpace os, Type type, string listViewId, string criteria, bool popupWin, bool newWin, string caption)
        {
            if (type == null)
            {
                ZPUtilsCore.ZPShowErrMessage("此功能的数据不在本程序中");
                return;
            }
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
            if (caption != null)
            {
                svp.CreatedView.Caption = caption;
            }
            svp.TargetWindow = popupWin ? TargetWindow.NewModalWindow : TargetWindow.NewWindow;
            app.ShowViewStrategy.ShowView(svp, new ShowViewSource(null, null));
        }

        /// <summary>Shows all objects of the type in its default list, in a new window.</summary>
        public static void ShowListObject(Type type)
        {
            ShowListObject(null, type, "", "", false, true);
        }

        /// <summary>Shows all objects of the type in the given list view, in a new window.</summary>
        public static void ShowListObject(IObjectSpace os, Type type, string listViewId)
        {
            ShowListObject(os, type, listViewId, "", false, true);
        }

        /// <summary>Shows the objects of the type that fit the criteria in the given list view, in a new window.</summary>
        public static void ShowListObject(IObjectSpace os, Type type, string listViewId, string criteria)
        {
            ShowListObject(os, type, listViewId, criteria, false, true);
        }

        /// <summary>Shows an object (read again in a new object space) in its detail view, in a new window.</summary>
        public static void ShowObject(object obj, EnumXAFWin win)
        {
            if (obj == null)
            {
                return;
            }
            IObjectSpace os = ZpmainRemoteClient.ZPApplication.CreateObjectSpace();
            ShowObject(os, os.GetObject(obj), win);
        }

        /// <summary>Shows an object of the object space in its detail view, in a new window.</summary>
        public static void ShowObject(IObjectSpace os, object obj, EnumXAFWin win)
        {
            ShowObject(os, obj, "");
        }

        /// <summary>
        /// Shows an object of the object space in a new window, in the detail view named after the
        /// table its class is kept under, with the suffix ("_WS" ...); or in the view a whole detail
        /// view id names.
        /// </summary>
        public static void ShowObject(IObjectSpace os, object obj, string detailViewSuffix)
        {
            if (obj == null)
            {
                return;
            }
            string viewId = Shell.ViewIdName(obj.GetType()) + "_DetailView";
            ShowObject(os, obj, detailViewSuffix.StartsWith(viewId) ? detailViewSuffix : viewId + detailViewSuffix, EnumXAFWin.Open);
        }

        /// <summary>Makes the view of the parameters a popup: a modal window, which the host gives OK
        /// and Cancel (saving on OK) unless the caller adds its own dialog controller.</summary>
        public static void ZPPopupDVView(ShowViewParameters svp)
        {
            svp.TargetWindow = TargetWindow.NewModalWindow;
            svp.Context = TemplateContext.PopupWindow;
        }

        /// <summary>Makes the view of the parameters a popup of the given kind; all kinds are modal windows with OK and Cancel here.</summary>
        public static void ZPPopupDVView(ShowViewParameters svp, EnumXAFWin win)
        {
            ZPPopupDVView(svp);
        }

        /// <summary>True on a standalone install: the server's files are on this machine.</summary>
        public static bool Test_OnlyAlone()
        {
            return ZPUtilsCore.Test_ISLcoal();
        }

        /// <summary>
        /// True, after telling the user, when the installation's licence does not grant the function
        /// of the given number: it grants none, as it is not registered.
        /// </summary>
        public static bool ZPTestXAFZCSQ(int funNo)
        {
            if (ZPUtilsCore.ZPGetSubString(ZPUtilsSelfW.SysSQM, funNo, 1) == "1" && !ZPUtilsCore.ZPTestZCSQ())
            {
                return false;
            }
            ZPUtilsCore.ShowErrMsg(ZPUtilsCore.ZPGetEnumXXX(EnumXXX.ZK004));
            return true;
        }

        /// <summary>Replaces every criteria of a list view with the given criteria text.</summary>
        public static void ListView_Set_NoCriteria(ListView listView, string criteria)
        {
            listView.CollectionSource.Criteria.Clear();
            listView.CollectionSource.Criteria["ZPCriteria"] = CriteriaOperator.Parse(criteria);
        }

        /// <summary>Shows an object of the object space in a new window, in the detail view of the given id.</summary>
        public static void ShowObject(IObjectSpace os, object obj, string detailViewId, EnumXAFWin win)
        {
            if (obj == null)
            {
                return;
            }
            XafApplication app = ZpmainRemoteClient.ZPApplication;
            ShowViewParameters svp = new ShowViewParameters(app.CreateDetailView(os, detailViewId, true, obj));
            svp.TargetWindow = TargetWindow.NewWindow;
            app.ShowViewStrategy.ShowView(svp, new ShowViewSource(null, null));
        }

        /// <summary>
        /// Whether a working-paper formula gives one value (true) rather than rows to fill in
        /// (false): the row sources are the data-source, note-body, note-group, business-table,
        /// this-system and continuation formulas.
        /// </summary>
        public static bool Test_BdsSJY(string bds)
        {
            if (string.IsNullOrEmpty(bds))
            {
                return false;
            }
            foreach (string rows in new[] { "@数据源", "@附注体", "@附注组", "@业务数", "@本系统", "@续上" })
            {
                if (bds.Contains(rows))
                {
                    return false;
                }
            }
            return true;
        }
    }
}
