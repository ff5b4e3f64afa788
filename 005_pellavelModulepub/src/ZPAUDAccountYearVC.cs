/*
 * Keeps ZPAUDAccountYear records in step with the year ranges of their books when XAF views of
 * that type open, and runs per-year processing from four designer-defined actions. OnActivated
 * filters list views, then calls ZPAUDAccountYear_ALL_Pro for the
 * "ZPAUDAccountYear_ListView_KMDZ_All" view or ZPAUDAccountYear_Pro for other list views. Each of
 * these creates the year records missing from the view's collection, passes them to
 * LedgerUtils.ZPAUDAccountYear_SetPro and commits. Detail views instead run
 * LedgerUtils.ZPAUDAccountYearVC_JYPro for the current year when its two child collections are
 * empty. Year ranges and the current book come from the shared GVar.SVar state, and one action
 * writes the current book back to it.
 */
using System;
using System.Collections.Generic;
using System.Collections;

using DevExpress.Xpo;
using DevExpress.ExpressApp;
using DevExpress.ExpressApp.Actions;
using DevExpress.ExpressApp.Xpo;
using pellavel.Module.Public;

namespace pellavel.Module.pub
{
    public partial class ZPAUDAccountYearVC : ViewController
    {
        /// <summary>
        /// Working record used by both _Pro methods when they create or pick a year; OnActivated
        /// and the action handlers declare locals of the same name that hide it.
        /// </summary>
        ZPAUDAccountYear curZPAUDAccountYear;

        public ZPAUDAccountYearVC()
        {            
            InitializeComponent();
            // InitializeComponent must run first because it creates components and the four
            // actions registered here.
            RegisterActions(components);
            // The controller and its actions activate only for views of ZPAUDAccountYear.
            this.TargetObjectType = typeof(ZPAUDAccountYear);
        }

        protected override void OnActivated()
        {
            base.OnActivated();

            bool boolEnabled = false;

            // Both detail-view actions are active only when ZPUtilsCore.Test_QueryView returns
            // false for this view; "ZPEnaled" is the key under which this controller sets that
            // state.
            boolEnabled = !ZPUtilsCore.Test_QueryView(View);

            ZPAUDAccountYearVC_simpleAction.Active.SetItemValue("ZPEnaled", boolEnabled);
            ZPAUDAccountYearVC_JY_simpleAction.Active.SetItemValue("ZPEnaled", boolEnabled);
            // This view lists every book, so its criteria are cleared rather than narrowed to one
            // book, and the all-books routine fills the gaps.
            if (View.Id == "ZPAUDAccountYear_ListView_KMDZ_All")
            {
                ((ListView)View).CollectionSource.Criteria.Clear();
                // Refreshes only when the routine reports work, so the list reloads the records it
                // created and committed.
                if (ZPAUDAccountYear_ALL_Pro(false))
                    View.ObjectSpace.Refresh();
            }
            else if (View is ListView)
            {
                // Restricts other list views to the current book and the global year range. With
                // begin 2018 and end 2020 the text ends "Year>=2018 && Year<=2020". The criterion
                // is stored under "PUBListViewCriteria" after any others are cleared.
                string filter = "ZPAUDAccountBook.Oid='" + GVar.SVar.CurrentZPAUDAccountBookOid.ToString()
                                   + "' && Year>=" + GVar.SVar.ZPAUDAccountBeginYear + " && Year<=" + GVar.SVar.ZPAUDAccountEndYear + "";
                ((ListView)View).CollectionSource.Criteria.Clear();
                ((ListView)View).CollectionSource.Criteria["PUBListViewCriteria"] = DevExpress.ExpressApp.Editors.CriteriaEditorHelper.GetCriteriaOperator(filter, View.ObjectTypeInfo.Type, View.ObjectSpace);
                if (ZPAUDAccountYear_Pro(false))
                    View.ObjectSpace.Refresh();
            }

            if (View is DetailView)
            {
                // CurrentObj may yield null, and the check below skips that case.
                ZPAUDAccountYear curZPAUDAccountYear = (ZPAUDAccountYear)ZPUtilsCore.CurrentObj(View);
                //当明细和会计分录均为空时，执行初始化

                if (curZPAUDAccountYear != null && curZPAUDAccountYear.ZPAUDAccountPHJYs.Count == 0 && curZPAUDAccountYear.ZPAUDAccountSYJYPZs.Count == 0)
                {
                    // Takes the book from AuditUtils.Get_ZPAUDAccountBook rather than from the
                    // record, with both flags false; the refresh afterwards reloads the view's
                    // objects.
                    LedgerUtils.ZPAUDAccountYearVC_JYPro(AuditUtils.Get_ZPAUDAccountBook(), curZPAUDAccountYear.Year, false, false);
                
                    View.ObjectSpace.Refresh();
                }

                
            }
        }

        /// <summary>
        /// Creates a record for every book and year, from the book's CreateYear to its CurYear,
        /// that the view's collection lacks, and runs ZPAUDAccountYear_SetPro on each new one. With
        /// boolReDo true, existing pairs are processed again too. Returns true if SetPro ran at
        /// least once.
        /// </summary>
        public bool ZPAUDAccountYear_ALL_Pro( bool boolReDo)
        {            
            bool boolRe = false;

            Dictionary<string, ZPAUDAccountYear> dict = null;
            dict = new Dictionary<string, ZPAUDAccountYear>();

            IList bindingList = ZPUtilsSession.GetViewXPCollection(View);
            
            string strKeyID = string.Empty;
            foreach (ZPAUDAccountYear curZPAUDAccountYear in bindingList)
            {
                if (curZPAUDAccountYear.ZPAUDAccountBook != null)
                {
                    // The key is the book Oid text followed by the year, so a book's 2020 record
                    // is keyed "<oid>2020". Only the first record per key is kept, and records
                    // without a book are ignored.
                    strKeyID = curZPAUDAccountYear.ZPAUDAccountBook.Oid.ToString() + curZPAUDAccountYear.Year;
                    if (!dict.ContainsKey(strKeyID))
                    {
                        dict.Add(strKeyID, curZPAUDAccountYear);
                    }
                }
            }

            // Reads every ZPAUDAccountBook through the view's session, not just those shown. For
            // CreateYear 2019 and CurYear 2021 the years 2019, 2020 and 2021 are checked; if
            // CreateYear is after CurYear, none are.
            XPCollection<ZPAUDAccountBook> allList = new XPCollection<ZPAUDAccountBook>(((XPObjectSpace)View.ObjectSpace).Session);
            foreach (ZPAUDAccountBook curRAccountBook in allList)
            {
                for (ushort rYear = curRAccountBook.CreateYear; rYear <= curRAccountBook.CurYear; rYear++)
                {
                    strKeyID = curRAccountBook.Oid.ToString() + rYear;
                    if (!dict.ContainsKey(strKeyID))
                    {
                        curZPAUDAccountYear = View.ObjectSpace.CreateObject<ZPAUDAccountYear>();
                        curZPAUDAccountYear.ZPAUDAccountBook = curRAccountBook;
                        curZPAUDAccountYear.Year = rYear;
                        dict.Add(strKeyID, curZPAUDAccountYear);
                    }
                    else
                    {
                        curZPAUDAccountYear = dict[strKeyID];
                        if (!boolReDo)
                        {
                            continue;
                        }
                    }
                    LedgerUtils.ZPAUDAccountYear_SetPro(curZPAUDAccountYear);
                    boolRe = true ;
                }
            }
            // Commits even when nothing was created, saving all of SetPro's changes in one call.
            View.ObjectSpace.CommitChanges();

            return boolRe;
        }

        /// <summary>
        /// Does the same gap-filling for the single range GVar.SVar.ZPAUDAccountBeginYear to
        /// ZPAUDAccountEndYear, keyed by year alone, and sets only Year on new records. Outside a
        /// list view the dictionary stays empty, and the current object is passed to SetPro once
        /// for each year of the range.
        /// </summary>
        public bool ZPAUDAccountYear_Pro(bool boolReDo)
        {
            bool boolRe = false;
            

            Dictionary<int, ZPAUDAccountYear> dict = null;
            dict = new Dictionary<int, ZPAUDAccountYear>();

            if (View is ListView)
            {
                foreach (ZPAUDAccountYear icurZPAUDAccountYear in ZPUtilsSession.GetViewXPCollection(View))
                {
                    if (!dict.ContainsKey((int) icurZPAUDAccountYear.Year))
                    {
                        dict.Add((int)icurZPAUDAccountYear.Year, icurZPAUDAccountYear);
                    }
                }
            }
            
            for (ushort rYear = GVar.SVar.ZPAUDAccountBeginYear; rYear <= GVar.SVar.ZPAUDAccountEndYear; rYear++)
            {
                if (View is ListView)
                {
                    if (!dict.ContainsKey((int)rYear))
                    {
                        curZPAUDAccountYear = View.ObjectSpace.CreateObject<ZPAUDAccountYear>();
                        curZPAUDAccountYear.Year = rYear;
                    }
                    else
                    {
                        curZPAUDAccountYear = dict[(int) rYear];
                        if (!boolReDo)
                        {
                            continue;
                        }
                    }
                }
                else
                {
                    curZPAUDAccountYear = (ZPAUDAccountYear)ZPUtilsCore.CurrentObj(View);                    
                }
                
                LedgerUtils.ZPAUDAccountYear_SetPro(curZPAUDAccountYear);
                boolRe = true ;
            }
            View.ObjectSpace.CommitChanges();

            return boolRe;
        }

        private void ZPAUDAccountYearVC_simpleAction_Execute(object sender, SimpleActionExecuteEventArgs e)
        {
            // This action targets detail views, where boolReDo has no effect and the current
            // record is processed once per year of the range.
            ZPAUDAccountYear_Pro(true);
        }

        private void ZPAUDAccountYearVC_JY_simpleAction_Execute(object sender, SimpleActionExecuteEventArgs e)
        {
            // Saves pending edits before the current record is read; the refresh after JYPro, run
            // here with its first flag true, reloads the view.
            View.ObjectSpace.CommitChanges();

            ZPAUDAccountYear curZPAUDAccountYear = (ZPAUDAccountYear)ZPUtilsCore.CurrentObj(View);
            // Returns early when ZPUtilsCore.ZPTestObjNull reports the object as null.
            if (ZPUtilsCore.ZPTestObjNull(curZPAUDAccountYear))
            {
                return;
            }

            LedgerUtils.ZPAUDAccountYearVC_JYPro(AuditUtils.Get_ZPAUDAccountBook(), curZPAUDAccountYear.Year, true, false);
            View.ObjectSpace.Refresh();
        }

        /// <summary>
        /// For each record in the view's collection, makes its book the global current book, loads
        /// that book, stores its Name in GVar.SVar.CWbookName and calls MatchSubjectMappings for
        /// the record's year.
        /// </summary>
        private void ZPAUDAccountYearVC_KMDZ_simpleAction_Execute(object sender, SimpleActionExecuteEventArgs e)
        {
            IList bindingList = ZPUtilsSession.GetViewXPCollection(View);
            // One separate object space from ZpmainRemoteClient.ZPApplication serves all
            // iterations, so each book is looked up there by Oid rather than taken from the view's
            // space.
            IObjectSpace objSpace = ZpmainRemoteClient.ZPApplication.CreateObjectSpace();

            foreach (ZPAUDAccountYear curZPAUDAccountYear in bindingList)
            {
                if (GVar.SVar.CurrentZPAUDAccountBookOid == Guid.Empty ||
                    GVar.SVar.CurrentZPAUDAccountBookOid != curZPAUDAccountYear.ZPAUDAccountBook.Oid)
                {
                    GVar.SVar.CurrentZPAUDAccountBookOid = curZPAUDAccountYear.ZPAUDAccountBook.Oid;
                }

                ZPAUDAccountBook curZPAUDAccountBook = objSpace.FindObject<ZPAUDAccountBook>(
                 DevExpress.Data.Filtering.CriteriaOperator.Parse("Oid='" + curZPAUDAccountYear.ZPAUDAccountBook.Oid + "'")
                 );
                GVar.SVar.CWbookName = curZPAUDAccountBook.Name;

                LedgerUtils.MatchSubjectMappings(curZPAUDAccountBook, curZPAUDAccountYear.Year, true, true, "");
            }

            // Runs once after all rows, and makes the same call as the handler below.
            ZPUtilsFunOpen.Open_XSGDZ_All_Pro(EnumXAFShowForm.Doc); 
        }

        private void ZPAUDAccountYearVC_KMDZ_SGDZ_simpleAction_Execute(object sender, SimpleActionExecuteEventArgs e)
        {
            ZPUtilsFunOpen.Open_XSGDZ_All_Pro(EnumXAFShowForm.Doc); 
        }

    }
}
