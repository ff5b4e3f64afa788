/*
 * Filters the ZPAUDAccountKMKNTZ list view to the current account book and the GVar.SVar year
 * range, then makes sure a record exists for every year in that range. Activation sets the filter
 * before calling ZPAUDAccountKMKNTZ_Pro, so the existence check reads only the filtered
 * collection. Any year it does not find gets a new record in the view's object space, and all new
 * records are committed and refreshed in one step.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using DevExpress.ExpressApp;
using DevExpress.ExpressApp.Actions;
using DevExpress.Persistent.Base;
using DevExpress.Xpo;
using DevExpress.ExpressApp.Editors;
using pellavel.Module.Public;

namespace pellavel.Module.pub
{
    public class AccountSubjectAdjustListController : DevExpress.ExpressApp.ViewController
    {
        public AccountSubjectAdjustListController()
        {
            InitializeComponent();
            RegisterActions(components);
            TargetViewId = "ZPAUDAccountKMKNTZ_ListView";
        }
        protected override void OnActivated()
        {
            base.OnActivated();
            if (View is DevExpress.ExpressApp.ListView)
            {
                // Clearing all criteria before setting the "PUBListViewCriteria" key also drops
                // filters added elsewhere. The filter is rebuilt from the current GVar.SVar values
                // on each activation.
                string strWhere = "ZPAUDAccountBook.Oid='" + GVar.SVar.CurrentZPAUDAccountBookOid.ToString()
                                  + "' && Year>=" + GVar.SVar.ZPAUDAccountBeginYear
                                  + " && Year<=" + GVar.SVar.ZPAUDAccountEndYear;
                ((DevExpress.ExpressApp.ListView)View).CollectionSource.Criteria.Clear();
                ((DevExpress.ExpressApp.ListView)View).CollectionSource.Criteria["PUBListViewCriteria"] = DevExpress.ExpressApp.Editors.CriteriaEditorHelper.GetCriteriaOperator(strWhere, View.ObjectTypeInfo.Type, View.ObjectSpace);
                ZPAUDAccountKMKNTZ_Pro(false);
            }
        }        

        /// <summary>
        /// boolReDo is not read. Existing records are never replaced and only missing years are
        /// added. For example, with years 2019 to 2021 and records for 2019 and 2021, one record is
        /// created for 2020.
        /// </summary>
        public void ZPAUDAccountKMKNTZ_Pro(bool boolReDo)
        {
            Dictionary<int, ZPAUDAccountKMKNTZ> dict = null;
            dict = new Dictionary<int, ZPAUDAccountKMKNTZ>();
            if (View is DevExpress.ExpressApp.ListView)
            {
                XPCollection dtXPC = ZPUtilsSession.GetViewXPCollection(View);
                foreach (ZPAUDAccountKMKNTZ Item in dtXPC)
                {
                    // Only the first record found for each year is kept. Further records for the
                    // same year are skipped, not removed.
                    if (!dict.ContainsKey(Item.Year))
                    {
                        dict.Add(Item.Year, Item);
                    }
                }
            }
            bool boolInr = false;
            DevExpress.ExpressApp.IObjectSpace os = View.ObjectSpace;
            // The ushort loop year converts implicitly to the int dictionary key in ContainsKey.
            for (ushort Year = GVar.SVar.ZPAUDAccountBeginYear; Year <= GVar.SVar.ZPAUDAccountEndYear; Year++)
            {
                if (!dict.ContainsKey(Year))
                {
                    // Only Year is assigned here before the commit.
                    ZPAUDAccountKMKNTZ obj = os.CreateObject<ZPAUDAccountKMKNTZ>();
                    obj.Year = Year;
                    boolInr = true;
                }
            }
            // Commit and refresh run only when a record was created, so an activation that finds
            // every year present writes nothing.
            if (boolInr)
            {
                os.CommitChanges();
                View.ObjectSpace.Refresh();
            }
        }

        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
        }
        #endregion
    }
}
