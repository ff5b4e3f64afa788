/*
 * Fills gaps in ZPAUDAccountYear records when the "ZPAUDAccountYear_ListView_KMDZ" list view
 * opens. OnActivated narrows the list to the current book and the GVar.SVar year range, then
 * ZPAUDAccountYear_Pro creates a record for each year in that range that the view's collection
 * lacks. Each new record goes through LedgerUtils.ZPAUDAccountYear_SetPro, and the method commits
 * and refreshes only if it created any.
 */
using System;
using System.Collections.Generic;

using DevExpress.Xpo;
using DevExpress.ExpressApp;
using DevExpress.ExpressApp.Actions;
using pellavel.Module.Public;

namespace pellavel.Module.pub
{
    public partial class ZPAUDAccountYear_ListView_KMDZVC : ViewController
    {
        /// <summary>
        /// Holds the record most recently created in ZPAUDAccountYear_Pro; no other member of this
        /// class reads it.
        /// </summary>
        ZPAUDAccountYear curZPAUDAccountYear;

        public ZPAUDAccountYear_ListView_KMDZVC()
        {
            InitializeComponent();
            RegisterActions(components);
            // Activates only for this exact view id, not for other ZPAUDAccountYear views.
            TargetViewId = "ZPAUDAccountYear_ListView_KMDZ";
        }

        protected override void OnActivated()
        {
            base.OnActivated();

            if (View is ListView)
            {
                // Uses the same filter as the other controller's list views; begin 2018 and end
                // 2020 keep the current book's years 2018 to 2020.
                string filter = "ZPAUDAccountBook.Oid='" + GVar.SVar.CurrentZPAUDAccountBookOid.ToString()
                                    + "' && Year>=" + GVar.SVar.ZPAUDAccountBeginYear + " && Year<=" + GVar.SVar.ZPAUDAccountEndYear + "";
                ((ListView)View).CollectionSource.Criteria.Clear();
                ((ListView)View).CollectionSource.Criteria["PUBListViewCriteria"] = DevExpress.ExpressApp.Editors.CriteriaEditorHelper.GetCriteriaOperator(filter, View.ObjectTypeInfo.Type, View.ObjectSpace);
                ZPAUDAccountYear_Pro(false);
            }
        }


        /// <summary>
        /// Unlike the other controller's method of the same name, existing years are never
        /// processed again, whatever boolReDo holds.
        /// </summary>
        public void ZPAUDAccountYear_Pro(bool boolReDo)
        {
            Dictionary<int, ZPAUDAccountYear> dict = null;
            dict = new Dictionary<int, ZPAUDAccountYear>();

            if (View is ListView)
            {
                foreach (ZPAUDAccountYear curData in ZPUtilsSession.GetViewXPCollection(View))
                {
                    if (!dict.ContainsKey((int)curData.Year))
                    {
                        dict.Add((int)curData.Year, curData);
                    }
                }
            }
           
            bool boolChanged = false;
            IObjectSpace curObjectSpace = null;
            curObjectSpace = View.ObjectSpace;
            
            for (ushort rYear = GVar.SVar.ZPAUDAccountBeginYear; rYear <= GVar.SVar.ZPAUDAccountEndYear; rYear++)
            {
                if (!dict.ContainsKey((int)rYear))
                {                    
                    curZPAUDAccountYear = curObjectSpace.CreateObject<ZPAUDAccountYear>();
                    curZPAUDAccountYear.Year = rYear;
                    LedgerUtils.ZPAUDAccountYear_SetPro(curZPAUDAccountYear);
                    boolChanged = true;
                }                
            }
            
            // When no year was missing, nothing is committed and the view is not refreshed.
            if (boolChanged)
            {
                curObjectSpace.CommitChanges();
                View.ObjectSpace.Refresh();
            }
            return;
        }

        private void ZPAUDAccountYear_ListView_KMDZVC_MXDZ_simpleAction_Execute(object sender, SimpleActionExecuteEventArgs e)
        {
            
        }
    }
}
