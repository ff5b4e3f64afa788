// Stand-in for DevExpress.ExpressApp.Actions.TargetObjectsCriteriaMode and
// DevExpress.ExpressApp.Editors.CriteriaEditorHelper (application framework).
using System;
using DevExpress.Data.Filtering;

namespace DevExpress.ExpressApp.Actions
{
    /// <summary>Whether an action's TargetObjectsCriteria must hold for all selected objects or for any.</summary>
    public enum TargetObjectsCriteriaMode { TrueAtLeastForOne = 0, TrueForAll = 1 }
}

namespace DevExpress.ExpressApp.Editors
{
    public static class CriteriaEditorHelper
    {
        /// <summary>The criteria text parsed for the object type.</summary>
        public static CriteriaOperator GetCriteriaOperator(string criteria, Type objectType, IObjectSpace objectSpace)
        {
            return CriteriaOperator.Parse(criteria);
        }
    }
}
