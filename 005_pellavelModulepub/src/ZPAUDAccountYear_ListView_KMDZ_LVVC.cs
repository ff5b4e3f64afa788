/*
 * Handles the action menus of the account-year list view, which become active only when the view
 * is not a query view. Most choices open another form or hand off to an external routine. The menu
 * handler also rebuilds subject full names and builds the year-end profit-and-loss closing
 * voucher. Every handler reads the current account book Oid and the audit begin year, end year and
 * end month from GVar.SVar. The year-end close, re-posting and roll-forward handlers also read the
 * selected ZPAUDAccountYear row.
 */
using System;
using System.Data;
using System.Data;

using DevExpress.Xpo;
using DevExpress.Data.Filtering;

using DevExpress.ExpressApp;
using DevExpress.ExpressApp.Actions;
using DevExpress.ExpressApp.Editors;
using SpreadsheetGear;
using System.Windows.Forms;
using DevExpress.ExpressApp.Xpo;
using pellavel;
using pellavel.Module.Public;




namespace pellavel.Module.pub
{ 
    public partial class ZPAUDAccountYear_ListView_KMDZ_LVVC : DevExpress.ExpressApp.ViewController
    {
       

        /// <summary>
        /// Dispatches on the Data string of the chosen menu item, comparing exact strings. The "WB"
        /// and "HS" prefix branches serve the year sub-items under 3.4 and 3.5. An item whose Data
        /// is null does nothing.
        /// </summary>
        private void ZPAUDAccountYear_ListView_KMDZ_LVVC_singleChoiceAction_Execute(object sender, DevExpress.ExpressApp.Actions.SingleChoiceActionExecuteEventArgs e)
        {
            object data = e.SelectedChoiceActionItem.Data;
            if (data == null)
                return;
            string dataStr = data.ToString();

            if (dataStr == "1.1")
            {
                LYYClass.LYY_AddCheckItem();

                ZPUtilsFunOpen.Open_KMKNTZKK((EnumXAFShowForm)(4));
            }
            else if (dataStr == "3.3")
            {
                ZPUtilsFun.ZP_GetObject((EnumDll)(89), "HS", "SJBHS");               
            }
            else if (dataStr == "1.2")
            {
                ZPUtilsFunOpen.Open_KMHS((EnumXAFShowForm)(4));
            }
            else if (dataStr == "2.1")
            {
                ZPUtilsFunOpen.Open_AddKM((EnumXAFShowForm)(7));
            }
            else if (dataStr == "2.2")
            {
                ZPUtilsFunOpen.Open_AddPZ((EnumXAFShowForm)(7));
            }
            else if (dataStr == "3.1")
            {
                ZPUtilsCore.ZPOpenListOneObject("ZPAUDVoucherCategory_KJSZ_LV_ListView", (EnumXAFShowForm)(4));
            }
            else if (dataStr == "3.2")
            {
                ZPUtilsCore.ZPOpenListOneObject("ZPAUDCurrency_ListView", (EnumXAFShowForm)(4));
            }
            else if (dataStr.StartsWith("WB"))
            {
                // The year starts at the audit end year and steps back by the sub-item. With end
                // year N, WBBN opens year N, WBSN N-1, WBQN N-2, WB4 N-3 and WB5 N-4.
                int iCount;
                iCount = GVar.SVar.ZPAUDAccountEndYear;
                if (dataStr=="WBSN")
                    iCount = iCount - 1;
                else if (dataStr=="WBQN")
                {
                    iCount = iCount - 2;
                }
                else if (dataStr=="WB4")
                {
                    iCount = iCount - 3;
                }
                else if (dataStr=="WB5")
                {
                    iCount = iCount - 4;
                }
                // The filter text limits the opened view to the current book and the computed
                // year. The Oid is quoted as a string and the year is written as a bare number.
                string billnumber = "ZPAUDAccountBook.Oid='" + GVar.SVar.CurrentZPAUDAccountBookOid.ToString() + "' && Year=" + iCount.ToString();
                ZPUtilsFunOpen.Open_WBSLYE_DetailView_BGC((EnumXAFShowForm)(4), billnumber);
            }
            else if (dataStr.StartsWith("HS"))
            {
                // Uses the same year offsets as the WB branch, but for auxiliary-accounting
                // opening balances.
                int iCount;
                iCount = GVar.SVar.ZPAUDAccountEndYear;
                if (dataStr == "HSSN")
                    iCount = iCount - 1;
                else if (dataStr == "HSQN")
                {
                    iCount = iCount - 2;
                }
                else if (dataStr == "HS4")
                {
                    iCount = iCount - 3;
                }
                else if (dataStr == "HS5")
                {
                    iCount = iCount - 4;
                }
                string billnumber = "ZPAUDAccountBook.Oid='" + GVar.SVar.CurrentZPAUDAccountBookOid.ToString() + "' && Year=" + iCount.ToString();
                ZPUtilsFunOpen.Open_HSYE_DetailView_BGC((EnumXAFShowForm)(4), billnumber);
            }
            else if (dataStr == "3.6")
            {
                // Name and FullName member infos are looked up once and then used for every
                // subject across all years.
                DevExpress.ExpressApp.DC.ITypeInfo tRes = DevExpress.ExpressApp.XafTypesInfo.Instance.FindTypeInfo(typeof(ZPAUDVoucherSubject));
                DevExpress.ExpressApp.DC.IMemberInfo KMMCInfo = tRes.FindMember("Name");
                DevExpress.ExpressApp.DC.IMemberInfo KMQCInfo = tRes.FindMember("FullName");
                IObjectSpace os = Application.CreateObjectSpace();
                // The year range is inclusive, so begin year N and end year N+2 process three
                // years. If the begin year is after the end year, nothing is processed.
                for (ushort num = GVar.SVar.ZPAUDAccountBeginYear; num <= GVar.SVar.ZPAUDAccountEndYear; num++)
                {
                    string criteria = "ZPAUDAccountBook.Oid='" + GVar.SVar.CurrentZPAUDAccountBookOid.ToString() + "' && Year=" + num.ToString();
                    foreach (ZPAUDVoucherSubject zpObj in new XPCollection<ZPAUDVoucherSubject>(((XPObjectSpace)os).Session, CriteriaOperator.Parse(criteria)))
                    {
                        // A progress message is shown for each subject and closed once, after all
                        // years are done.
                        ZPUtilsCore.DisplayMsg("正在处理：" + zpObj.ToString() + " " + num.ToString() );

                         object KMMC = KMMCInfo.GetValue(zpObj);
                        string value_sh = KMMC.ToString() + "X";
                        // Name is first set to a changed value and then set back to the value
                        // originally read. Each subject therefore goes through two property
                        // changes but ends with the same name.
                        KMMCInfo.SetValue(zpObj, value_sh);
                        object KMQC = KMQCInfo.GetValue(zpObj);                        
                        value_sh = KMMC.ToString();
                        KMMCInfo.SetValue(zpObj, value_sh);
                    }
                    // Changes are committed once per year, not once per subject.
                    os.CommitChanges();
                }
                ZPUtilsCore.StopDisplayMsg();
            }
            else if (dataStr == "3.7")
            {
                // Builds a closing voucher for the selected year. It transfers each
                // profit-and-loss subject's month-end balance to the current-year profit subject.
                ZPAUDAccountYear ZPCurrentObj = (ZPAUDAccountYear)ZPUtilsCore.CurrentObj(View);

                if (ZPUtilsCore.ZPTestObjNull(ZPCurrentObj))
                    return;

                IObjectSpace os = Application.CreateObjectSpace();

                object obj_SSJZC_kmdm=null, obj_BNLR_kmdm = null, obj_BNLR_AuxiliaryCodekm=null, obj_MonthFlag=null, _objType=null;
                ushort year = ZPCurrentObj.Year;
                ushort month = GVar.SVar.ZPAUDAccountEndMonth;
                // Only the audit end year uses the configured end month; any earlier year closes
                // at month 12. With end year N and end month 6, selecting N uses month 6 and
                // selecting N-1 uses month 12.
                if (GVar.SVar.ZPAUDAccountEndYear != year)
                    month = 12;

                // The external routine returns, through the ref arguments, the first
                // profit-and-loss subject code, the current-year profit subject code and that
                // subject's auxiliary code for the book and year.
                ZPUtilsFun.ZP_GetObject((EnumDll)(89), "Get_JYYear_BNLY", GVar.SVar.CurrentZPAUDAccountBookOid.ToString(), year,
                    ref obj_SSJZC_kmdm, ref obj_BNLR_kmdm, ref obj_BNLR_AuxiliaryCodekm, ref obj_MonthFlag, ref _objType);

                string SSJZC_kmdm = ZPUtilsCore.ZPObjToString(obj_SSJZC_kmdm);
                string BNLR_kmdm = ZPUtilsCore.ZPObjToString(obj_BNLR_kmdm);
                string BNLR_AuxiliaryCodekm = ZPUtilsCore.ZPObjToString(obj_BNLR_AuxiliaryCodekm);

                // Both checks return before any object is created, so a missing setting leaves no
                // partial voucher.
                if (string.IsNullOrEmpty(SSJZC_kmdm))
                {
                    ZPUtilsCore.ZPShowErrMessage("请先设置数据准备及测试的损益类科目，年度为:" + year);
                    return;
                }
                if (string.IsNullOrEmpty(BNLR_kmdm) || string.IsNullOrEmpty(BNLR_AuxiliaryCodekm))
                {
                    ZPUtilsCore.ZPShowErrMessage("请先设置数据准备及测试的本年利润科目，年度为:" + year);
                    return;
                }

                ZPAUDVoucherMaster ZPMasterInfo = null;
                ZPAUDVoucherItem ZPItemInfo = null;        

                string criteria;
                decimal SumYEJE;

                SumYEJE = (decimal)(0);
                
                // Code is compared as a string, so with a start code of "5", "6001" is included
                // and "1001" is not. Only level-1 subjects are read.
                string criteria_cx = string.Format("  [ZPAUDAccountBook]='{0}' && [Year]={1} && Code>='{2}'", GVar.SVar.CurrentZPAUDAccountBookOid, year, SSJZC_kmdm);
                criteria = "Level=1 && " + criteria_cx;
                XPCollection<ZPAUDVoucherSubject> ZPAUDVoucherSubjectObjs = new XPCollection<ZPAUDVoucherSubject>(((XPObjectSpace)os).Session, CriteriaOperator.Parse(criteria));
            
                foreach (ZPAUDVoucherSubject ZPAUDVoucherSubjectObj in ZPAUDVoucherSubjectObjs)
                {
                    if (!string.IsNullOrEmpty(ZPAUDVoucherSubjectObj.Code))
                    {
                        // The balance member name is built from the month, so month 12 reads
                        // "YE12". Only nonzero balances are added to the total.
                        decimal _amount = (decimal)((XPBaseObject)ZPAUDVoucherSubjectObj).GetMemberValue("YE" + month);
                        if (_amount != 0)
                        {
                            SumYEJE = SumYEJE + _amount;        //计算损益结转总金额
                        }
                    }
                }

                // The voucher is built only when ZPTestJE01 returns false for the total. Otherwise
                // the user is told the year needs no closing.
                if (!ZPUtils.ZPTestJE01(SumYEJE))
                {
                    ZPMasterInfo = os.CreateObject<ZPAUDVoucherMaster>();
                    ZPMasterInfo.ReMark = "本年利润及利润分配结转";
                    ZPMasterInfo.Year = year;
                    ZPMasterInfo.Month = month;
                    // The voucher is dated on the last day of the closing month, for example the
                    // 29th for month 2 of a leap year.
                    ZPMasterInfo.Day = (ushort)(DateTime.DaysInMonth(year, month));

                    // The first line posts the negated total on the credit side of the profit
                    // subject. A total of 300 gives a credit of -300.
                    ZPItemInfo = os.CreateObject<ZPAUDVoucherItem>();
                    ZPItemInfo.ZPAUDVoucherMaster = ZPMasterInfo;
                    ZPItemInfo.PZZY = "结转数";
                    ZPItemInfo.KMDM = ZPUtilsAudCX.ZPAudKMDMTOZPAUDVoucherSubject(os, GVar.SVar.CurrentZPAUDAccountBookOid.ToString(), year.ToString (),   year.ToString (), BNLR_kmdm);
                    ZPItemInfo.JEJF = (decimal)(0);
                    ZPItemInfo.JEDF = (decimal)(-1) * SumYEJE;

                    ZPItemInfo.JDFX = false;

                    //以下开始生成损益结转凭证明细   
                    foreach (ZPAUDVoucherSubject ZPAUDVoucherSubjectObj in ZPAUDVoucherSubjectObjs)
                    {
                        if (!string.IsNullOrEmpty(ZPAUDVoucherSubjectObj.Code))
                        {
                            // The second pass uses the same collection and month, so the detail
                            // lines match exactly the balances that made up the total.
                            decimal _amount = (decimal)((XPBaseObject)ZPAUDVoucherSubjectObj).GetMemberValue("YE" + month);
                            if (_amount != 0)
                            {
                                ZPItemInfo = os.CreateObject<ZPAUDVoucherItem>();
                                ZPItemInfo.ZPAUDVoucherMaster = ZPMasterInfo;
                                ZPItemInfo.PZZY = "结转:" + ZPAUDVoucherSubjectObj.Name;
                                // Debit-normal subjects (asset or cost) put their balance on
                                // the credit side unchanged. All other subjects put the negated
                                // balance on the debit side, so each line reverses that subject's
                                // month-end balance.
                                if (ZPAUDVoucherSubjectObj.YEFX == EnumAudKMFX.CostC || ZPAUDVoucherSubjectObj.YEFX == EnumAudKMFX.AssetZ)
                                {
                                    ZPItemInfo.JEDF = _amount;
                                    ZPItemInfo.JEJF = (decimal)(0);
                                    ZPItemInfo.JDFX = false;
                                }
                                else
                                {
                                    ZPItemInfo.JEJF = (decimal)(-1) * _amount;
                                    ZPItemInfo.JEDF = (decimal)(0);
                                    ZPItemInfo.JDFX = true;
                                }
                                ZPItemInfo.KMDM = ZPAUDVoucherSubjectObj;
                            }
                        }
                    }
                    // Totals are calculated before the detail view is created, so the user sees
                    // them filled in.
                    ZPMasterInfo.MastercalculatePro();
                    DevExpress.ExpressApp.ShowViewParameters svp = new DevExpress.ExpressApp.ShowViewParameters();
                    svp.CreatedView = Application.CreateDetailView(os, "ZPAUDVoucherMaster_DetailView", true, ZPMasterInfo);

                    XafUtils.ZPPopupDVView(svp, (EnumXAFWin)6);

                    // Editing is enabled on the popup view so the generated voucher can be
                    // adjusted.
                    svp.CreatedView.AllowEdit.SetItemValue("ZPEnaled", true);
                    Application.ShowViewStrategy.ShowView(svp, new ShowViewSource(null, null));
                    // The voucher and its lines are committed after the view is shown. The list's
                    // own object space is then refreshed.
                    os.CommitChanges();
                    View.ObjectSpace.Refresh();
                }
                else
                {
                    ZPUtilsCore.ShowSuccMsg(year  + "年度无需结转");
                }
            }
        }


        /// <summary>
        /// Opens the manual-matching form; the selected row is not used.
        /// </summary>
        public void ZPAUDAccountYear_ListView_KMDZ_LVVC_XSGDZ_SimpleAction_Execute(object sender, DevExpress.ExpressApp.Actions.SimpleActionExecuteEventArgs e)
        {
            ZPUtilsFunOpen.Open_XSGDZ_Pro((EnumXAFShowForm)(4));
        }

        /// <summary>
        /// Passes the view and the event arguments straight to the external routine that does the
        /// opening-balance adjustment.
        /// </summary>
        public void ZPAUDAccountYear_ListView_KMDZ_LVVC_NCTZ_SimpleAction_Execute(object sender, DevExpress.ExpressApp.Actions.SimpleActionExecuteEventArgs e)
        {
            ZPUtilsFun.ZP_GetObject((EnumDll)(89), "Year_KMSZ", View, e);
        }

        private void ZPAUDAccountYear_ListView_KMDZ_LVVC_REJZ_SimpleAction_Execute(object sender, DevExpress.ExpressApp.Actions.SimpleActionExecuteEventArgs e)
        {

            // The action requires a single selected object; without one, the handler returns
            // before anything runs.
            ZPAUDAccountYear ZPCurrentObj = (ZPAUDAccountYear)ZPUtilsCore.CurrentObj(View);

            if (ZPCurrentObj == null )
                return;

            // Audit info is refreshed before the re-post call.
            AuditUtils.Refresh_AudInfo();

            // Re-posts months 1 through 12 of the selected year. It passes the account book's
            // three flags along unchanged.
            ZPUtilsFun.ZP_GetObjectM((EnumDll)(90), "REJZ_Pro", null, GVar.SVar.CurrentZPAUDAccountBookOid.ToString(),
                ZPCurrentObj.Year, (ushort)1, (ushort)(12), ZPCurrentObj.ZPAUDAccountBook.KMDCHZBZ, ZPCurrentObj.ZPAUDAccountBook.KMEJYJBZ, ZPCurrentObj.ZPAUDAccountBook.BHWB  );
        }


        /// <summary>
        /// Rolls data of the selected year forward. Item Data "1", "2" and "3" pick one kind of
        /// data, and "0" picks the item whose caption covers all three kinds.
        /// </summary>
        private void ZPAUDAccountYear_ListView_KMSZ_MoveNextNian__singleChoiceAction_Execute(object sender, SingleChoiceActionExecuteEventArgs e)
        {
            object data = e.SelectedChoiceActionItem.Data;
            if (data == null)
                return;
            string dataStr = data.ToString();

            ZPAUDAccountYear ZPCurrentObj = (ZPAUDAccountYear)ZPUtilsCore.CurrentObj(View);

            // "All" loops over every audit year of the selected row's book, inclusive, passing
            // kind 0 for each. The other items use only the selected year and the global current
            // book Oid.
            if (dataStr == "All")
            {
                for (ushort num = ZPCurrentObj.ZPAUDAccountBook.AuditBeginYear; num <= ZPCurrentObj.ZPAUDAccountBook.AuditEndYear; num++)
                {
                    ZPUtilsAudALL.MoveToNextNian(null, ((ZPLiteBase)(ZPCurrentObj.ZPAUDAccountBook)).Oid.ToString(), num, 0, true);
                }
            }
            else
            {
                // The Data text is converted to a number and cast to ushort, so "2" becomes kind
                // 2.
                ZPUtilsAudALL.MoveToNextNian(null, GVar.SVar.CurrentZPAUDAccountBookOid.ToString(), ZPCurrentObj.Year, (ushort)Convert.ToInt16(dataStr), true);
            }
        }

    }
}
