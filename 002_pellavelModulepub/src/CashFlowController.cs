/*
 * Adds three actions to the cash-flow report detail view: recalculating the report, rebuilding its
 * split vouchers, and a statistics menu with four choices. Each handler first commits pending
 * edits in the view's object space and then reads the current CashFlowReport. Recalculation and
 * splitting pass the report to ZPUtilsaudXJLL and then refresh the view. The statistics choices
 * build summary objects in a separate object space without committing them, and show them in a
 * list view or a message box. The Data string of the picked item decides which statistics path
 * runs.
 */
#region Using directives

using DevExpress.ExpressApp;
using DevExpress.ExpressApp.Actions;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using DevExpress.ExpressApp.ConditionalAppearance;
using DevExpress.ExpressApp.Model;
using DevExpress.Xpo;
using DevExpress.Data.Filtering;
using DevExpress.Persistent.Base;
using DevExpress.Persistent.Validation;
using DevExpress.ExpressApp.Xpo;
using SpreadsheetGear;
using System;
using System.Collections.Generic;
using pellavel.Module.Public;

#endregion

namespace pellavel.Module.pub

{
    public partial class CashFlowController : DevExpress.ExpressApp.ViewController
    {
        /// <summary>
        /// InitializeComponent must run before RegisterActions so that the three action fields
        /// already exist in components. TargetViewId then limits activation to that one detail
        /// view.
        /// </summary>
        public CashFlowController()
            : base() {
            InitializeComponent();
            RegisterActions(components);
            TargetViewId = "ZPPUBAUDXJLL_DetailView";
        }
        protected override void OnActivated() {
            base.OnActivated();
            // The same "ZPEnaled" key is set on all three actions, so a true result from
            // Test_QueryView deactivates every action together. Any other false item in an
            // action's Active list still keeps that action hidden.
            bool bEnabled = ZPUtilsCore.Test_QueryView(View);
            this.ZPPUBAUDXJLL_DVVC_singleChoiceAction.Active.SetItemValue("ZPEnaled", !bEnabled);
            this.ZPPUBAUDXJLL_DVVC_DJDD_SimpleAction.Active.SetItemValue("ZPEnaled", !bEnabled);
            this.ZPPUBAUDXJLL_DVVC_TJBD_singleChoiceAction.Active.SetItemValue("ZPEnaled", !bEnabled);
        }
        
        /// <summary>
        /// Recalculates the current report. The designer gives the two items Data "0" and "1". Only
        /// "1", the second item, passes true to ZPPUBAUDXJLL_Recal. An item with null Data does
        /// nothing.
        /// </summary>
        private void ZPPUBAUDXJLL_DVVC_singleChoiceAction_Execute(object sender, SingleChoiceActionExecuteEventArgs e) {
            Object tempData = e.SelectedChoiceActionItem.Data;
            if (tempData == null) return;
            string strType = tempData.ToString();
            // Committing first stores unsaved edits before the recalculation reads the report. If
            // there is no current object, the handler returns after this commit.
            View.ObjectSpace.CommitChanges();

            CashFlowReport obizhon =
                (CashFlowReport)ZPUtilsCore.CurrentObj(View);
            if (ZPUtilsCore.ZPTestObjNull(obizhon))
                return;
            ZPUtilsaudXJLL.ZPPUBAUDXJLL_Recal(strType == "1", obizhon);

            // Refresh reloads the view's objects so that results written by the recalculation
            // appear.
            View.ObjectSpace.Refresh();
        }



        /// <summary>
        /// Rebuilds the split voucher lines of the current report after committing edits, then
        /// refreshes the view. The action's confirmation text warns that existing splits are
        /// removed.
        /// </summary>
        private void ZPPUBAUDXJLL_DVVC_DJDD_SimpleAction_Execute(object sender, SimpleActionExecuteEventArgs e) {
            View.ObjectSpace.CommitChanges();
            
            CashFlowReport obizhon =
                 (CashFlowReport)ZPUtilsCore.CurrentObj(View);
            if (ZPUtilsCore.ZPTestObjNull(obizhon))
                return;
            ZPUtilsaudXJLL.BuildCashFlowDetails(obizhon);
            

            View.ObjectSpace.Refresh();
        }

        
        

        

        /// <summary>
        /// Builds one CashFlowMonthly row per month and cash-flow category from the report's
        /// voucher lines and shows them in a list view.
        /// </summary>
        private void ZPPUBAUDXJLL_DVVC_TJYUE_Pro(SingleChoiceActionExecuteEventArgs e)
        {
            CashFlowReport obizhon =
             (CashFlowReport)ZPUtilsCore.CurrentObj(View);
            if (ZPUtilsCore.ZPTestObjNull(obizhon))
                return;
            
            // Maps the subject name KMMC to the first result item that has a cash-flow category.
            // Later items with the same name are ignored, so their category has no effect here.
            Dictionary<String, ZPPUBAUDXJLLItem> dictMapping = new Dictionary<String, ZPPUBAUDXJLLItem>(StringComparer.Ordinal);
            IObjectSpace obSpace = ZpmainRemoteClient.ZPApplication.CreateObjectSpace();
            // Reloading the report into the new object space keeps its collections and the
            // CashFlowMonthly objects created below in one space.
            obizhon = obSpace.GetObjectByKey<CashFlowReport>(obizhon.Oid);
            string strKMMC;
            //--检查科对映
            foreach(ZPPUBAUDXJLLItem tempSubJ in obizhon.ZPPUBAUDXJLLItems)
            {
                if (tempSubJ.ZPPUBXJLL == null|| tempSubJ.ZPPUBXJLL.Oid == Guid.Empty)
                    continue;

                strKMMC = tempSubJ.KMMC;
                if (!dictMapping.ContainsKey(strKMMC))
                {
                    dictMapping.Add(strKMMC, tempSubJ);
                }
                
            }
            // Without at least one item mapped to a category, no voucher line could be grouped, so
            // the user is asked to map items first.
            if (dictMapping.Count == 0)
            {
                ZPUtilsCore.ShowErrMsg("请先在结果中对应现金流量项目");
                return;
            }
            
            Dictionary<string, CashFlowMonthly> dictResult = new Dictionary<string, CashFlowMonthly>(StringComparer.Ordinal);

            CollectionSource luoColl = new CollectionSource(obSpace, typeof(CashFlowMonthly));
            // With loading disabled, the collection holds only the objects added below and does
            // not read stored CashFlowMonthly rows.
            if (luoColl.Collection is XPBaseCollection)
                ((XPBaseCollection)luoColl.Collection).LoadingEnabled = false;
            

            Decimal sumValue = 0;
            CashFlowMonthly oSubJ;

            // Each voucher line whose subject name is mapped adds its CFJE to the row for its
            // month and category, and increments FLTJ by one, so FLTJ counts lines. Example: lines
            // of 100 and 50 in month 3 for one category give a single row with JE 150 and FLTJ 2.
            foreach (CashFlowVoucherLine tempSub in obizhon.ZPPUBAUDXJLLDJDDs)
            {
                sumValue = tempSub.CFJE;
                strKMMC = tempSub.KMDMName;
                if (dictMapping.ContainsKey(strKMMC))
                {
                    CashFlowCategory xjjb = dictMapping[strKMMC].ZPPUBXJLL;
                    if (xjjb == null || xjjb.Oid == Guid.Empty)
                        continue;
                    // The key joins the month with the category's ToString text, so rows are
                    // grouped by that text.
                    string strKey = tempSub.Month.ToString() + "_" + xjjb.ToString();
                    if (!dictResult.ContainsKey(strKey))
                    {
                        oSubJ = obSpace.CreateObject<CashFlowMonthly>();
                        oSubJ.Month = tempSub.Month;
                        oSubJ.ZPPUBXJLL = xjjb;
                        dictResult.Add(strKey, oSubJ);
                        luoColl.Add(oSubJ);
                    }
                    else
                        oSubJ = dictResult[strKey];
                    oSubJ.JE = oSubJ.JE + sumValue;
                    oSubJ.FLTJ = oSubJ.FLTJ + 1;
                }
            }
            //显示
            ((ActionBaseEventArgs)e).ShowViewParameters.CreatedView = ZpmainRemoteClient.ZPApplication.CreateListView(
                "ZPPUBAUDXJLLYUE_ListView", luoColl, true);
            
        }
        /// <summary>
        /// Builds one yearly row (Month 0) per cash-flow category, fills it from stored result
        /// items, and rolls amounts up to parent categories before showing the list.
        /// </summary>
        private void ZPPUBAUDXJLL_DVVC_TJNIAN_Pro(SingleChoiceActionExecuteEventArgs e)
        {
            CashFlowReport obizhon =
               (CashFlowReport)ZPUtilsCore.CurrentObj(View);
            if (ZPUtilsCore.ZPTestObjNull(obizhon))
                return;
            IObjectSpace obSpace = ZpmainRemoteClient.ZPApplication.CreateObjectSpace();

            // Without an account book, or without a master on its group, "1=1" selects every
            // CashFlowCategory. Otherwise only the categories of that master are listed.
            String condition = "1=1";
            ZPAUDAccountBook grjgbo = AuditUtils.Get_ZPAUDAccountBook(null);
            if (grjgbo != null && AuditUtils.Get_ZPPUBMBGroup(grjgbo).ZPPUBXJLLMaster != null)
            {
                condition = "  ZPPUBXJLLMaster.Oid='" + AuditUtils.Get_ZPPUBMBGroup(grjgbo).ZPPUBXJLLMaster.Oid.ToString() + "'";
            }
            
            XPCollection<CashFlowCategory> keMuH =
                new XPCollection<CashFlowCategory>(((XPObjectSpace)obSpace).Session,
                    CriteriaOperator.Parse(condition),
                    new SortProperty[] { ZPUtilsXPO.CodeSort() });


            CollectionSource luoColl = new CollectionSource(obSpace, typeof(CashFlowMonthly));
            if (luoColl.Collection is XPBaseCollection)
                ((XPBaseCollection)luoColl.Collection).LoadingEnabled = false;

            

            CashFlowMonthly oSubJ;
            Dictionary<CashFlowCategory, CashFlowMonthly> dictKMJL =
                new Dictionary<CashFlowCategory, CashFlowMonthly>();
            // Every listed category gets a row, even when it has no amounts, so the list shows the
            // whole category set in code order.
            foreach (CashFlowCategory bgSubJ in keMuH)
            {
                if (!dictKMJL.ContainsKey(bgSubJ))
                {
                    oSubJ = obSpace.CreateObject<CashFlowMonthly>();
                    oSubJ.Month = 0;
                    oSubJ.ZPPUBXJLL = bgSubJ;
                    dictKMJL.Add(bgSubJ, oSubJ);
                    luoColl.Add(oSubJ);
                }
            }
            
            // Sums the result items of every report that shares this report's ZPPUBDBCWCX, account
            // book and end year, not only the current report's items. Items whose category is not
            // in the listed set are skipped.
            condition =
                string.Format(" [ZPPUBAUDXJLL.ZPPUBDBCWCX]='{0}' && [ZPPUBAUDXJLL.ZPAUDAccountBookOid]='{1}'  && [ZPPUBAUDXJLL.End_Year]={2} && ZPPUBXJLL Is not Null  ",
                    obizhon.ZPPUBDBCWCX, 
                    obizhon.ZPAUDAccountBookOid, 
                    obizhon.End_Year);

            foreach (ZPPUBAUDXJLLItem bgSubJ in new XPCollection<ZPPUBAUDXJLLItem>(
                        ((XPObjectSpace)obSpace).Session,
                        CriteriaOperator.Parse(condition),
                        new SortProperty[0] 
                        )) 
            {
                CashFlowCategory xjjb = bgSubJ.ZPPUBXJLL;
                if (xjjb == null || xjjb.Oid == Guid.Empty)
                    continue;
                if (dictKMJL.ContainsKey(xjjb))
                {
                    oSubJ = dictKMJL[xjjb];
                    oSubJ.JE = oSubJ.JE + bgSubJ.QRJE;
                    oSubJ.FLTJ = oSubJ.FLTJ + bgSubJ.FLTJ;
                }
            }

            // Rolls each row's amount up its ancestors. Only rows whose category has a Parent, has
            // DCBZ true and has a nonzero JE are climbed. Pass 0 only starts the loop, and each
            // later pass moves one level up, so at most 19 ancestors receive the sum. Example: a
            // leaf with JE 100 under P, which is under G, adds 100 to both P and G, and the climb
            // stops when G has no parent.
            foreach (CashFlowMonthly obAUDXJLLYUE in dictKMJL.Values)
            {
                //合计
                CashFlowCategory zpNow = obAUDXJLLYUE.ZPPUBXJLL;
                if (zpNow.Parent != null && zpNow.DCBZ == true)
                {
                    CashFlowCategory zpNowJL = null;
                    // The amount and count are captured before the climb, so every ancestor
                    // receives the same values even as ancestor rows change.
                    decimal sumLeiji = obAUDXJLLYUE.JE;
                    int sumFLX = obAUDXJLLYUE.FLTJ;
                    if (sumLeiji != 0)
                    {
                        for (int jdk = 0; jdk < 20; jdk++)
                        {
                            if (jdk > 0)
                            {
                                zpNowJL = zpNow.Parent;
                                if (zpNowJL == null || zpNowJL.Oid == Guid.Empty)
                                    break;
                                else
                                {
                                    zpNow = zpNowJL;
                                }

                            }
                            if (zpNowJL != null)
                            {
                                // The indexer needs every ancestor to be among the categories
                                // loaded above; otherwise it throws KeyNotFoundException.
                                oSubJ = dictKMJL[zpNowJL];
                                oSubJ.JE = oSubJ.JE + sumLeiji;
                                oSubJ.FLTJ = oSubJ.FLTJ + sumFLX;
                                
                            }
                            
                        }
                    }
                    
                }
            }


            //显示
            ((ActionBaseEventArgs)e).ShowViewParameters.CreatedView = ZpmainRemoteClient.ZPApplication.CreateListView(
                "ZPPUBAUDXJLLYUE_ListView_Nian", luoColl, true);
        }
        /// <summary>
        /// Dispatches on the item's Data: "0" monthly statistics, "1" yearly statistics, "2" yearly
        /// net-inflow check, "3" monthly check. Committing first makes every path read saved data,
        /// which matches the tooltip's request to save.
        /// </summary>
        private void ZPPUBAUDXJLL_DVVC_TJBD_singleChoiceAction_Execute(object sender, SingleChoiceActionExecuteEventArgs e)
        {
            Object tempData = e.SelectedChoiceActionItem.Data;
            if (tempData == null)
                return;
            View.ObjectSpace.CommitChanges();
            //按月统计
            string strType = tempData.ToString();
            if (strType == "0")
            {
                ZPPUBAUDXJLL_DVVC_TJYUE_Pro(e);
                return;
            }
            //按年统计
            else if (strType == "1")
            {
                ZPPUBAUDXJLL_DVVC_TJNIAN_Pro(e);
                return;
            }
            //净流入核对
            else if (strType == "2")
            {
                CashFlowReport obizhon =
                  (CashFlowReport)ZPUtilsCore.CurrentObj(View);
                if (ZPUtilsCore.ZPTestObjNull(obizhon))
                    return;
                
                ushort iYear = obizhon.End_Year;
                string msgStr = "现金净流入核对:"+obizhon.End_Year+" 科目："+obizhon.KMCode+"\r\n";


                //取统计结果
                string conditionStr = ZPUtilsAudALL.Get_Current_CWCX_Account_TJ();

                // Looks up the inflow report (JDFX=1) and the outflow report (JDFX=-1) of the same
                // year within the current account condition, and sums each report's TZHJE. A
                // missing report adds 0 and writes no line to the message.
                IObjectSpace obSpace = Application.CreateObjectSpace();
                //流入
                CashFlowReport obALL = obSpace.FindObject<CashFlowReport>(
                                    CriteriaOperator.Parse(conditionStr + " && JDFX=1  && End_Year=" + iYear.ToString() ));

                decimal sumJR = 0;
                
                if (obALL != null)
                {
                    foreach (ZPPUBAUDXJLLItem item in obALL.ZPPUBAUDXJLLItems)
                    {
                        sumJR = sumJR + item.TZHJE;
                    }

                    msgStr = msgStr + "  流入:" + sumJR.ToString() + "\r\n";
                }
                //流出
                CashFlowReport obALLCC = obSpace.FindObject<CashFlowReport>(
                                    CriteriaOperator.Parse(conditionStr + " && JDFX=-1  && End_Year=" + iYear.ToString()));

                decimal sumCC = 0;
                if (obALLCC != null)
                {
                    foreach (ZPPUBAUDXJLLItem item in obALLCC.ZPPUBAUDXJLLItems)
                    {
                        sumCC = sumCC + item.TZHJE;
                    }

                    msgStr = msgStr + "  流出:" + sumCC.ToString() + "\r\n";
                }
                //核对
                decimal dif = sumJR - sumCC;
                msgStr = msgStr + "  现金净流入(流入-流出):" + dif.ToString() + "\r\n";
                msgStr = msgStr + "\r\n";
                ZPAUDAccountBook grjgbo =
                    AuditUtils.Get_ZPAUDAccountBook(null);
                //现金借方合计
                SubjectTotals objhz = ZPUtilsAud.ZPAUD_DKMTZHJ_Pro(true, grjgbo, iYear, obizhon.KMCode, JtczMode.无);
                // Compares the cash subject's current-year debit minus credit with the net inflow.
                // Example: inflow 500 and outflow 300 give 200; debit 800 and credit 600 give 200;
                // a result of 0 means the two agree. Without subject totals, the message ends at
                // the net inflow.
                if (objhz != null)
                {
                    msgStr = msgStr + "  现金科目借方合计:" + objhz.BNZJ + "\r\n";
                    msgStr = msgStr + "  现金科目贷方合计:" + objhz.BNJS + "\r\n";
                    decimal dFLX = objhz.BNZJ - objhz.BNJS;
                    msgStr = msgStr + "  现金科目借贷差(借-贷):" + dFLX.ToString() + "\r\n";
                    decimal dHD = dif - dFLX;
                    msgStr = msgStr + "  核对结果(净流入-科目借贷差):" + dHD.ToString() + "\r\n";
                }
                
                ZPUtilsCore.ZPShowMessage(EnumPromptMessage.FromText, "现金净流入核对", msgStr);
                return;
            }
            //现金净流入核对(按月)
            else if (strType == "3")
            {
                IObjectSpace obSpace = ZpmainRemoteClient.ZPApplication.CreateObjectSpace();
                CashFlowReport newObj =
                   (CashFlowReport)ZPUtilsCore.CurrentObj(View);
                if (ZPUtilsCore.ZPTestObjNull(newObj))
                    return;

                ushort iYear = newObj.End_Year;
                // Flipping the current report's direction finds the report of the opposite
                // direction for the same year. If that report is missing, the user is told to run
                // both analyses first.
                CashFlowDirection eDCFX = newObj.JDFX;
                if (eDCFX == CashFlowDirection.In)
                    eDCFX = CashFlowDirection.Out;
                else
                    eDCFX = CashFlowDirection.In;
                //取统计结果
                string conditionStr = ZPUtilsAudALL.Get_Current_CWCX_Account_TJ() 
                    + string.Format("  && End_Year={0} && JDFX='{1}'  ",iYear,eDCFX);

                CashFlowReport obALL = obSpace.FindObject<CashFlowReport>(
                                    CriteriaOperator.Parse(conditionStr));
                if (obALL == null)
                {
                    ZPUtilsCore.ZPShowErrMessage("需要先执行：本年度的现金流量流入及流出分析！");
                    return;
                }
                
                Dictionary<int, CashFlowCheckMonthly> dictPZLX = new Dictionary<int, CashFlowCheckMonthly>();
                
                CollectionSource luoColl = new CollectionSource(obSpace, typeof(CashFlowCheckMonthly));
                CashFlowCheckMonthly subJ = null;
                // Twelve rows, one for each month from 1 to 12, are always created, so months
                // without data still appear with zeros.
                for (int ijk = 1; ijk <= 12; ijk++)
                {
                    subJ = obSpace.CreateObject<CashFlowCheckMonthly>();
                    subJ.End_Month = ijk;
                    dictPZLX.Add(ijk, subJ);
                    luoColl.Add(subJ);
                }
                
                //科目发生合计
                conditionStr = "ZPPUBAUDXJLL.Oid='"+obALL.Oid+"' || ZPPUBAUDXJLL.Oid='"+newObj.Oid+"'";
                // Groups the voucher lines of both reports by month and by report direction and
                // sums CFJE per group. In sums go to CashInflow and any other direction goes to
                // CashOutflow. Groups with a null month, or a month outside 1 to 12, are skipped.
                XPView obRpV = new XPView(((XPObjectSpace)obSpace).Session, typeof(CashFlowVoucherLine));
                obRpV.Properties.Add(new ViewProperty("Month", SortDirection.Ascending, "Month", true, true));
                obRpV.Properties.Add(new ViewProperty("JDFX", SortDirection.Ascending, "ZPPUBAUDXJLL.JDFX", true, true));
                obRpV.Properties.Add(new ViewProperty("CFJE", SortDirection.None, "sum(CFJE)", false, true));
                obRpV.Criteria = CriteriaOperator.Parse(conditionStr);

                int tempMonth = 1;
                foreach (ViewRecord obVR in obRpV)
                {
                    Object monthData = obVR["Month"];
                    if (monthData == null)
                        continue;
                    CashFlowDirection tempFX = (CashFlowDirection)obVR["JDFX"];
                    tempMonth = Convert.ToInt16(monthData);
                    Decimal sumJE = Convert.ToDecimal(obVR["CFJE"]);
                    if (dictPZLX.ContainsKey(tempMonth))
                    {
                        subJ = dictPZLX[tempMonth];
                        if (tempFX == CashFlowDirection.In)
                        {
                            subJ.CashInflow = subJ.CashInflow + sumJE;
                        }
                        else
                        {
                            subJ.CashOutflow = subJ.CashOutflow + sumJE;
                        }
                    }
                }
                //科目余额
                ZPAUDAccountBook zPAccountBook = AuditUtils.Get_ZPAUDAccountBook(null);

                // Adds each matching subject's J1..J12 and D1..D12 to the month rows as
                // cash-account debit and credit totals. The unboxing casts require those members
                // to hold decimal values.
                conditionStr = " ZPAUDAccountBook.Oid='" + GVar.SVar.CurrentZPAUDAccountBookOid
                    + "' && Year=" + newObj.End_Year.ToString()
                    + " && " + ZPUtilsAudCX.ZPStringToKMDMCriteria(zPAccountBook, newObj.End_Year.ToString(), newObj.KMCode, "OldCode", EnumLikeType.None);
                XPCollection<ZPAUDVoucherSubject> collKMMC = new 
                    XPCollection<ZPAUDVoucherSubject>(((XPObjectSpace)obSpace).Session,
                    CriteriaOperator.Parse(conditionStr));
                foreach (ZPAUDVoucherSubject bgSubJ in collKMMC)
                {
                    for (int ijk = 1; ijk <= 12; ijk++)
                    {
                        subJ = dictPZLX[ijk];
                        subJ.CashAccountDebitTotal = subJ.CashAccountDebitTotal + (decimal)bgSubJ.GetMemberValue("J" + ijk);
                        subJ.CashAccountCreditTotal = subJ.CashAccountCreditTotal + (decimal)bgSubJ.GetMemberValue("D" + ijk);
                    }
                }

                // Unlike the other statistics, this view is created as non-root, made read-only,
                // and shown through ShowViewStrategy in the default window, not through the
                // action's ShowViewParameters.
                DevExpress.ExpressApp.View createdView = ZpmainRemoteClient.ZPApplication.CreateListView(
                       "ZPPUBAUDXJLLYFX_ListView", luoColl, false);

                ((ListView)createdView).Editor.AllowEdit = false;

                ShowViewParameters svp = new DevExpress.ExpressApp.ShowViewParameters();
                svp.CreatedView = createdView;
                svp.TargetWindow = TargetWindow.Default;
                svp.CreatedView.ViewWZ = EnumViewWZ.Master;
                ZpmainRemoteClient.ZPApplication.ShowViewStrategy.ShowView(svp, new ShowViewSource(null, null));

            } 
        }
    }
}
