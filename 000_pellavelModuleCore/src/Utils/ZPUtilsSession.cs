using System;
using DevExpress.Data.Filtering;
using DevExpress.ExpressApp;
using DevExpress.ExpressApp.Xpo;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// Helpers over XPO sessions.
    /// </summary>
    public static class ZPUtilsSession
    {
        /// <summary>
        /// The objects that a list view shows, read again in the given session so that they can be
        /// changed and committed apart from the view; extra criteria narrow them.
        /// </summary>
        public static XPCollection XPCollectionNewSession(Session session, View view, CriteriaOperator criteria)
        {
            ListView lv = (ListView)view;
            CriteriaOperator all = CriteriaOperator.And(new CriteriaOperator[] { CriteriaOperator.And(lv.CollectionSource.Criteria.Values), criteria });
            return new XPCollection(session, lv.ObjectTypeInfo.Type, all);
        }

        /// <summary>All the objects that a list view shows, in the view's own session.</summary>
        public static XPCollection GetViewXPCollection(View view)
        {
            return XPCollectionNewSession(((XPObjectSpace)view.ObjectSpace).Session, view, null);
        }

        /// <summary>Deletes at once, and commits, every object of the class that fits the criteria.</summary>
        public static void ZPFastDelDb(Type type, CriteriaOperator criteria)
        {
            IObjectSpace os = ZpmainRemoteClient.ZPApplication.CreateObjectSpace();
            os.Delete(os.GetObjects(type, criteria));
            os.CommitChanges();
        }

        /// <summary>True when an object of the class fits the criteria.</summary>
        public static bool Count_Exist(Session session, Type type, string criteria)
        {
            return session.FindObject(type, CriteriaOperator.Parse(criteria)) != null;
        }
    }
}
