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

        /// <summary>The value of an aggregate (Sum([YE0]) ...) over the objects of the class that fit the criteria text; 0 when there are none.</summary>
        public static decimal Eval_decimal(Session session, Type type, string expression, string criteria)
        {
            object value = session.Evaluate(type, CriteriaOperator.Parse(expression), CriteriaOperator.Parse(criteria));
            return value == null || value is DBNull ? 0m : Convert.ToDecimal(value);
        }

        /// <summary>
        /// Criteria for the objects selected in a view ("Oid In (...)"); false, and the user is told
        /// when asked, when none is selected.
        /// </summary>
        public static bool GetViewOidCriteria(View view, ref CriteriaOperator criteria, bool showMsg)
        {
            System.Collections.IList selected = view.SelectedObjects;
            if (selected == null || selected.Count == 0)
            {
                if (showMsg)
                {
                    ZPUtilsCore.ZPShowErrMessage("请选择记录!");
                }
                return false;
            }
            System.Collections.Generic.List<object> keys = new System.Collections.Generic.List<object>();
            foreach (object o in selected)
            {
                keys.Add(view.ObjectSpace.GetKeyValue(o));
            }
            criteria = new InOperator("Oid", keys);
            return true;
        }

        /// <summary>
        /// The largest value of a member over the objects of the class that fit the criteria text, as
        /// the member's own type; that type's zero when there are none.
        /// </summary>
        public static object GetMaxValue(Session session, Type type, string member, string criteria)
        {
            object value = session.Evaluate(type, CriteriaOperator.Parse("Max([" + member + "])"), CriteriaOperator.Parse(criteria));
            Type memberType = session.GetClassInfo(type).GetMember(member).MemberType;
            if (value == null || value is DBNull)
            {
                return Activator.CreateInstance(memberType);
            }
            return Convert.ChangeType(value, memberType);
        }

        /// <summary>
        /// Whether a record's creator belongs to the current user's company. Users carry no company in
        /// this program: every user of it belongs to the same one.
        /// </summary>
        public static bool SimpleBelongCompany(object user)
        {
            return user != null;
        }
    }
}
