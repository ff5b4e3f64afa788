/*
 * Defines a DevExpress XAF module for the yearly account data checks. It registers the module's
 * persistent and search classes and its view controllers, and it answers two string-keyed hooks it
 * overrides from ModuleBase. ZP_GetObject casts up to five loosely typed parameters by function
 * ID, then builds and shows a list view, returns looked-up values through the ref results, or
 * hands the work to LedgerUtils. ZPRun_NAV handles navigation items the same way by opening forms
 * or running yearly processing. Both read session state on GVar.SVar, such as the current account
 * book Oid and the begin and end years, so that state must be set before either hook is called.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Resources;
using System.Reflection;
using DevExpress.ExpressApp;
using DevExpress.Xpo;
using DevExpress.ExpressApp.DC;
using DevExpress.Data.Filtering;
using DevExpress.Persistent.Base;
using DevExpress.ExpressApp.ConditionalAppearance;
using DevExpress.ExpressApp.ConditionalAppearance.Controllers;
using DevExpress.ExpressApp.Actions;
using DevExpress.ExpressApp.Editors;
using DevExpress.ExpressApp.Layout;
using DevExpress.ExpressApp.Model;
using pellavel.Module.Public;

namespace pellavel.Module.pub {
  public sealed class zperpaudSJJYModule : DevExpress.ExpressApp.ModuleBase {
        /// <summary>
        /// Container for designer components; Dispose releases it only when it is non-null.
        /// </summary>
        private IContainer components;
        /// <summary>
        /// InitializeComponent runs first so the required module types are added before the
        /// module's own flags are set.
        /// </summary>
        public zperpaudSJJYModule() {
            InitializeComponent();
            isXml = true;
            CurVersionNum = 201509182;
        }
        protected override IEnumerable<Type> GetRegularTypes() {
            return null;
        }
        protected override IEnumerable<Type> GetDeclaredExportedTypes() {
            // Hands XAF the persistent and non-persistent classes this module adds to the type
            // system; a class left out of this list is not registered by this module.
            List<Type> types = new List<Type>();
            types.Add(typeof(ZPAUDAccountJYAllYear));
            types.Add(typeof(ZPAUDAccountJYAllPHJY));
            types.Add(typeof(ZPAUDAccountJYAllFLTJ));
            types.Add(typeof(ZPAUDAccountKMKNTZ));
            types.Add(typeof(ZPAUDAccountKMKNTZItem));

            types.Add(typeof(ZPAUDAccountYear));
            types.Add(typeof(ZPAUDAccountPHJY));
            types.Add(typeof(ZPAUDAccountNDJJY));
            types.Add(typeof(ZPAUDAccountNDJKMCY));
            types.Add(typeof(ZPAUDAccountZZHSCY));
            types.Add(typeof(ZPAUDAccountSYJYPZ));
            types.Add(typeof(ZPAUDAccountSYJYCY));

            types.Add(typeof(ZPAUD_DZTDB_SearchClass));
            types.Add(typeof(MultiBookCompareResult));
            types.Add(typeof(VoucherComparison));
            types.Add(typeof(ZPAUD_JTGLCZ_SearchClass));
            return types;
        }
        protected override IEnumerable<Type> GetDeclaredControllerTypes() {
            // Lists the controllers XAF should create for this module's views; a controller
            // missing here is not declared by this module and its actions do not appear.
            List<Type> types = new List<Type>();
            types.Add(typeof(ZPAUD_DZTDB_SearchClassVC));
            types.Add(typeof(ZPAUD_JTGLCZ_SearchClassVC));
            types.Add(typeof(ZPAUDAccountJYAllYear_SearchClassVC));
            types.Add(typeof(ZPAUDAccountYear_ListView_KMDZ_LVVC));
            types.Add(typeof(AccountSubjectAdjustDetailController));
            types.Add(typeof(AccountSubjectAdjustListController));
            types.Add(typeof(NestedSubjectBalanceController));
            types.Add(typeof(ZPAUDAccountYear_ListView_KMDZVC));
            types.Add(typeof(ZPAUDAccountYear_ListView_KMSZ_REJZVC));
            types.Add(typeof(ZPAUDAccountYearVC));
            types.Add(typeof(ZPAUDVoucherSubject_DKM_LVVC));
            types.Add(typeof(ZPAUDVoucherSubject_KMDZZZPP_LVVC));
            types.Add(typeof(ZPAUDVoucherSubject_ListView_KMDZ_ZZPPVC));
            types.Add(typeof(ZPAUDAccountZZHSCY_LVVC));
            return types;
        }
        #region ZPGetObject
        /// <summary>
        /// Checks funID against each branch in turn with exact, case-sensitive equality. It returns
        /// true once a branch matches, including branches that stop early after showing an error,
        /// and false when no ID matches so the caller can try elsewhere. Each paraN must hold
        /// exactly the boxed type its branch casts to; for example, unboxing a boxed int as ushort
        /// throws InvalidCastException.
        /// </summary>
        public override bool ZP_GetObject(String funID, Object para1, Object para2, Object para3, Object para4, Object para5, ref Object result1, ref Object result2, ref Object result3, ref Object result4, ref Object result5) {
            // Builds the subject list for the selected year and lets the user adjust opening
            // balances and directions. The steps match Year_KMDZ except for the view ID, the Level
            // filter and the caption.
            if (funID == "Year_KMSZ") {
                ListView curLV = (ListView)para1;
                ActionBaseEventArgs e = (ActionBaseEventArgs)para2;
                ZPAUDAccountBook curZPAUDAccountBook = AuditUtils.Get_ZPAUDAccountBook();
                ZPPUBMBGroup curZPPUBMBGroup = AuditUtils.Get_ZPPUBMBGroup(curZPAUDAccountBook);
                // Without a subject template on the template group there is nothing to map
                // against, so the action is cancelled by clearing CreatedView.
                if (curZPPUBMBGroup.ZPPUBSubjectTPLMaster == null || curZPPUBMBGroup.ZPPUBSubjectTPLMaster.Oid == Guid.Empty) {
                    ZPUtilsCore.ZPShowErrMessage("请先执行【工作模版组合】，选择“对应科目对照模版”");
                    e.ShowViewParameters.CreatedView = null;
                    return true;
                }
                ZPAUDAccountYear curObj = (ZPAUDAccountYear)ZPUtilsCore.CurrentObj(curLV);
                // With no row selected, clearing CreatedView stops XAF from opening any view.
                if (ZPUtilsCore.ZPTestObjNull(curObj)) {
                    e.ShowViewParameters.CreatedView = null;
                    return true;
                }
                // Subject mapping runs only the first time for a year. Setting KMDZOK and
                // committing right afterwards makes later clicks skip the mapping step.
                if (!curObj.KMDZOK) {
                    LedgerUtils.MatchSubjectMappings(curZPAUDAccountBook, curObj.Year, true, true, "");
                }
                curObj.KMDZOK = true;
                curLV.ObjectSpace.CommitChanges();
                // Stores the chosen year in shared state, where other code can read it as the
                // calculation end year.
                GVar.SVar.CaclEndYear = curObj.Year;
                // The new list gets its own object space, separate from the calling list view's.
                CollectionSourceBase cs_KMSZ = new CollectionSource(this.Application.CreateObjectSpace(), typeof(ZPAUDVoucherSubject));
                ListView lv_KMSZ = this.Application.CreateListView("ZPAUDVoucherSubject_ListView_KMSZ_ZZPP", cs_KMSZ, true);
                // The filter uses the book Oid from session state, not from curZPAUDAccountBook.
                // For year 2015 it reads ZPAUDAccountBook.Oid='<oid>' && Year=2015.
                String criteriaStr = "ZPAUDAccountBook.Oid='" + GVar.SVar.CurrentZPAUDAccountBookOid.ToString() + "' && Year=" + curObj.Year;
                XafUtils.ListView_Set_NoCriteria(lv_KMSZ, criteriaStr);
                lv_KMSZ.Caption = curObj.Year + "年-科目年初、方向调整";
                e.ShowViewParameters.CreatedView = lv_KMSZ;
                e.ShowViewParameters.Context = TemplateContext.View;
                // Under XAF9 the list replaces the current window; any other version opens it in a
                // new window.
                if (ZpmainRemoteClient.XAFVer == EnumXAF.XAF9) {
                    e.ShowViewParameters.TargetWindow = TargetWindow.Current;
                } else {
                    e.ShowViewParameters.TargetWindow = TargetWindow.NewWindow;
                }
                return true;
            }
            // Same flow as Year_KMSZ, but shows the subject mapping view and limits it to
            // first-level subjects.
            if (funID == "Year_KMDZ") {
                ListView curLV = (ListView)para1;
                ActionBaseEventArgs e = (ActionBaseEventArgs)para2;
                ZPAUDAccountBook curZPAUDAccountBook = AuditUtils.Get_ZPAUDAccountBook();
                ZPPUBMBGroup curZPPUBMBGroup = AuditUtils.Get_ZPPUBMBGroup(curZPAUDAccountBook);
                if (curZPPUBMBGroup.ZPPUBSubjectTPLMaster == null || curZPPUBMBGroup.ZPPUBSubjectTPLMaster.Oid == Guid.Empty) {
                    ZPUtilsCore.ZPShowErrMessage("请先执行【工作模版组合】，选择“对应科目对照模版”");
                    e.ShowViewParameters.CreatedView = null;
                    return true;
                }
                ZPAUDAccountYear curObj = (ZPAUDAccountYear)ZPUtilsCore.CurrentObj(curLV);
                if (ZPUtilsCore.ZPTestObjNull(curObj)) {
                    e.ShowViewParameters.CreatedView = null;
                    return true;
                }
                if (!curObj.KMDZOK) {
                    LedgerUtils.MatchSubjectMappings(curZPAUDAccountBook, curObj.Year, true, true, "");
                }
                curObj.KMDZOK = true;
                curLV.ObjectSpace.CommitChanges();
                GVar.SVar.CaclEndYear = curObj.Year;
                CollectionSourceBase cs_KMDZ = new CollectionSource(this.Application.CreateObjectSpace(), typeof(ZPAUDVoucherSubject));
                ListView lv_KMDZ = this.Application.CreateListView("ZPAUDVoucherSubject_ListView_KMDZ_ZZPP", cs_KMDZ, true);
                // The extra Level=1 term keeps only top-level subjects. For 2015 the filter ends
                // with Year=2015 && (Level=1).
                String criteriaStr = "ZPAUDAccountBook.Oid='" + GVar.SVar.CurrentZPAUDAccountBookOid.ToString() + "' && Year=" + curObj.Year + " && (Level=1)";
                XafUtils.ListView_Set_NoCriteria(lv_KMDZ, criteriaStr);
                lv_KMDZ.Caption = curObj.Year + "年-科目对照";
                e.ShowViewParameters.CreatedView = lv_KMDZ;
                e.ShowViewParameters.Context = TemplateContext.View;
                if (ZpmainRemoteClient.XAFVer == EnumXAF.XAF9) {
                    e.ShowViewParameters.TargetWindow = TargetWindow.Current;
                } else {
                    e.ShowViewParameters.TargetWindow = TargetWindow.NewWindow;
                }
                return true;
            }
            // Returns through result1 a criteria string, not an object, built from the selected
            // voucher row. It matches rows with the same book, year, month and OldPZH, for example
            // ZPAUDAccountBook.Oid='<oid>' && Year=2015 && Month=3 && OldPZH='12'.
            if (funID == "PZ_LCTJ") {
                ZPAUDAccountSYJYPZ curObj = (ZPAUDAccountSYJYPZ)ZPUtilsCore.CurrentObj((ListView)para1);
                result1 = String.Format("ZPAUDAccountBook.Oid='{0}' && Year={1} && Month={2} && OldPZH='{3}' ", curObj.ZPAUDAccountYear.ZPAUDAccountBook.Oid, curObj.Year, curObj.Month, curObj.OldPZH);
                return true;
            }
            // Looks up the year record by book Oid string and ushort year using positional
            // parameters. It returns its ZC, CB, FZ, QY and SY values through result1 to result5
            // in that order.
            if (funID == "Get_JYYear_KMXX") {
                String AccBookOid = (String)para1;
                ushort Year = (ushort)para2;
                String con = "ZPAUDAccountBook=? && Year=?";
                IObjectSpace aObjectSpace = ZpmainRemoteClient.ZPApplication.CreateObjectSpace();
                ZPAUDAccountYear curZPAUDAccountYear = aObjectSpace.FindObject<ZPAUDAccountYear>(CriteriaOperator.Parse(con, AccBookOid, Year));
                // When no year record exists, the user is told to run the yearly check first. The
                // ref results are left as the caller passed them, yet the method still returns
                // true.
                if (curZPAUDAccountYear == null) {
                    ZPUtilsCore.ZPShowErrMessage("先执行年度数据校验");
                    return true;
                }
                result1 = curZPAUDAccountYear.ZC;
                result2 = curZPAUDAccountYear.CB;
                result3 = curZPAUDAccountYear.FZ;
                result4 = curZPAUDAccountYear.QY;
                result5 = curZPAUDAccountYear.SY;
                return true;
            }
            // Works like Get_JYYear_KMXX but returns SY, BNLYKMDM and BNLYKMMC through result1 to
            // result3.
            if (funID == "Get_JYYear_BNLY") {
                String AccBookOid = (String)para1;
                ushort Year = (ushort)para2;
                String con = "ZPAUDAccountBook=? && Year=?";
                IObjectSpace aObjectSpace = ZpmainRemoteClient.ZPApplication.CreateObjectSpace();
                ZPAUDAccountYear curZPAUDAccountYear = aObjectSpace.FindObject<ZPAUDAccountYear>(CriteriaOperator.Parse(con, AccBookOid, Year));
                if (curZPAUDAccountYear == null) {
                    ZPUtilsCore.ZPShowErrMessage("先执行年度数据校验");
                    return true;
                }
                result1 = curZPAUDAccountYear.SY;
                result2 = curZPAUDAccountYear.BNLYKMDM;
                result3 = curZPAUDAccountYear.BNLYKMMC;
                return true;
            }
            // Uses the stored KJZD of the current book's end-year record. Without that record, it
            // works the value out through ZPUtilsAud.GetKJZD with the end year cast to short. The
            // result comes back boxed in result1.
            if (funID == "Get_KJZD") {
                EnumKJZD rKJZD = EnumKJZD.KMKJ;
                String con = "ZPAUDAccountBook='" + GVar.SVar.CurrentZPAUDAccountBookOid + "' && Year=" + GVar.SVar.ZPAUDAccountEndYear;
                IObjectSpace aObjectSpace = ZpmainRemoteClient.ZPApplication.CreateObjectSpace();
                ZPAUDAccountYear curZPAUDAccountYear = aObjectSpace.FindObject<ZPAUDAccountYear>(CriteriaOperator.Parse(con));
                if (curZPAUDAccountYear == null) {
                    rKJZD = ZPUtilsAud.GetKJZD(AuditUtils.Get_ZPAUDAccountBook(), (short)GVar.SVar.ZPAUDAccountEndYear, true);
                } else {
                    rKJZD = curZPAUDAccountYear.KJZD;
                }
                result1 = rKJZD;
                return true;
            }

            // Runs the yearly check through LedgerUtils. para3 controls whether a message is shown
            // when the check was already done, and para4 is passed on as ReCaclFLTJ.
            if (funID == "Year_JYPro") {
                ZPAUDAccountBook curZPAUDAccountBook = (ZPAUDAccountBook)para1;
                ushort curYear = (ushort)para2;
                bool bShowMsg = (bool)para3;//是否显示已经执行过信息
                bool ReCaclFLTJ = (bool)para4;
                LedgerUtils.ZPAUDAccountYearVC_JYPro(curZPAUDAccountBook, curYear, bShowMsg, ReCaclFLTJ);
                return true;
            }
            // Runs subject mapping for one year; para3 says which kind of form should show the
            // result.
            if (funID == "KMDZPro") {
                ZPAUDAccountBook curZPAUDAccountBook = (ZPAUDAccountBook)para1;
                ushort curYear = (ushort)para2;
                EnumXAFShowForm rResultFrom = (EnumXAFShowForm)para3;
                LedgerUtils.ZPAUDAccountYearVC_KMDZPro(curZPAUDAccountBook, curYear, rResultFrom);
                return true;
            }
            
            // Deletes the year records from beginYear to endYear, both passed as boxed ushort.
            if (funID == "Year_Del") {
                ZPAUDAccountBook curZPAUDAccountBook = (ZPAUDAccountBook)para1;
                ushort beginYear = (ushort)para2;
                ushort endYear = (ushort)para3;
                LedgerUtils.ZPAUDAccountYear_Del_Pro(curZPAUDAccountBook, beginYear, endYear);
                return true;
            }
            // KMTZ_QX and HSTZ_QX reset the subject codes and the check codes of the book passed
            // in para1.
            if (funID == "KMTZ_QX") {
                LedgerUtils.ResetSubjectCodes((ZPAUDAccountBook)para1);
                return true;
            }
            if (funID == "HSTZ_QX") {
                LedgerUtils.ResetCheckCodes((ZPAUDAccountBook)para1);
                return true;
            }

            // Takes the book from AuditUtils rather than from a parameter, and the year from
            // GVar.SVar.ZPAUDAccountEndYear. para1 is passed on as the begin month.
            if (funID == "KMTZ_Pro") {
                ZPAUDAccountBook curZPAUDAccountBook = AuditUtils.Get_ZPAUDAccountBook();
                ushort pBeginMonth = (ushort)para1;
                EnumXAFShowForm pObjectFrom = (EnumXAFShowForm)para2;
                LedgerUtils.RebuildSubjectAdjustments(curZPAUDAccountBook, GVar.SVar.ZPAUDAccountEndYear, pBeginMonth, false, true, pObjectFrom);
                return true;
            }
            // Builds check-code groups for the current book using the AudCheckModelSJJY model.
            if (funID == "HSDXTZ_Pro") {
                EnumXAFShowForm pObjectFrom = (EnumXAFShowForm)para1;
                LedgerUtils.BuildCheckCodeGroups(AuditUtils.Get_ZPAUDAccountBook(),  EnumAudCheckModel.AudCheckModelSJJY, pObjectFrom);
                return true;
            }
            // Processes every year from begYear to endYear inclusive. Each year runs from month 1
            // to month 12, except the last, which stops at endMonth. For 2013 to 2015 with
            // endMonth 6, that gives 2013 months 1–12, 2014 months 1–12 and 2015 months 1–6. If
            // begYear is greater than endYear, nothing runs.
            if (funID == "SYJY_Pro") {
                ZPAUDAccountBook curZPAUDAccountBook = (ZPAUDAccountBook)para1;
                ushort begYear = (ushort)para2;
                ushort endYear = (ushort)para3;
                ushort endMonth = (ushort)para4;
                for (int year = begYear; year <= endYear; year++)
                {
                    LedgerUtils.ZPAUDAccountYearVC_SYJY_Pro(curZPAUDAccountBook, (ushort)year, 1, year == endYear ? endMonth : (ushort)12);
                }
                return true;
            }
                return false;
        }
        #endregion
        #region ZPRun_NAV
        /// <summary>
        /// Handles a navigation request. It returns true once it has taken any branch, even when a
        /// book check fails and nothing opens, and false so the caller can handle requests it does
        /// not recognise. para1 must be a boxed AppEnumViewSSMK.
        /// </summary>
        public override bool ZPRun_NAV(Object curZPPUBFunAll, String funID, String detailViewID, Object para1, Object para2, Object para3, Object para4, Object para5) {
            AppEnumViewSSMK curSSMK = (AppEnumViewSSMK)para1;
            // When AuditUtils.ModelView_Test_Acc_New returns true for the view and its SSMK value,
            // the request counts as handled and none of the branches below run.
            if (AuditUtils.ModelView_Test_Acc_New(detailViewID, curSSMK)) {
                return true;
            }
            if (funID == "audSJJY_KNKMTZ") {
                // Each of the three named functions first checks the account book for the view.
                // When ZPAUDAccountBookTest fails, the request is treated as handled without
                // opening anything.
                if (!ZPUtilsSelZT.ZPAUDAccountBookTest(detailViewID)) {
                    return true;
                }
                ZPUtilsFunOpen.Open_KN_KMTZ_Pro(EnumXAFShowForm.XAFShowWindows);
                return true;
            }
            if (funID == "audSJJY_HSTZ") {
                if (!ZPUtilsSelZT.ZPAUDAccountBookTest(detailViewID)) {
                    return true;
                }
                ZPUtilsFunOpen.Open_HSTZ_Pro(EnumXAFShowForm.XAFShowWindows);
                return true;
            }
            if (funID == "audSJJY_PLKMDZ") {
                if (!ZPUtilsSelZT.ZPAUDAccountBookTest(detailViewID)) {
                    return true;
                }
                ZPUtilsFunOpen.Open_KN_KMDZ_Pro(EnumXAFShowForm.XAFShowDetailView, EnumXAFShowForm.XAFShowDetailView);
                return true;
            }
            // Any detail view whose ID starts with this prefix runs the yearly check for the end
            // year. It passes the view ID on, so the check can open that view.
            if (detailViewID.StartsWith("ZPAUDAccountYear_DetailView_")) {
                LedgerUtils.ZPAUDAccountYearVC_JYPro(AuditUtils.Get_ZPAUDAccountBook(), GVar.SVar.ZPAUDAccountEndYear, false, true, detailViewID);
                return true;
            }

            // The remaining cases need a function item of class-view type. What runs is chosen by
            // its XAFOtherViewFun, and the year range comes from session state.
            if (curZPPUBFunAll != null) {
                ushort pBeginYear = GVar.SVar.ZPAUDAccountBeginYear;
                ushort pBeginMonth = GVar.SVar.ZPAUDAccountBeginMonth;
                ushort pEndYear = GVar.SVar.ZPAUDAccountEndYear;
                ushort pEndMonth = GVar.SVar.ZPAUDAccountEndMonth;
                if (pEndMonth < 1 || pEndMonth > 12) {
                    pEndMonth = 12;//默认是12月
                }
                ZPPUBFunAll zpItem = (ZPPUBFunAll)curZPPUBFunAll;
                if (zpItem.XAFFunType == EnumXAFFunType.XAF_Fun_ClassView) {
                    if (zpItem.XAFOtherViewFun == EnumXAFOtherViewFun.XAF_Fun_audSJJY_AccYear) {
                        if (!ZPUtilsSelZT.ZPAUDAccountBookTest(zpItem.ViewID)) {
                            return true;
                        }
                        LedgerUtils.ZPAUDAccountYearVC_JYPro(AuditUtils.Get_ZPAUDAccountBook(), pEndYear, false, true);
                        return true;
                    }
                    // Runs subject mapping for each year from the begin year to the end year, or
                    // once when they are equal, and then opens the form.
                    if (zpItem.XAFOtherViewFun == EnumXAFOtherViewFun.XAF_Fun_audSJJY_BalAnaly_SaleCost_Chart) {
                        if (!ZPUtilsSelZT.ZPAUDAccountBookTest(zpItem.ViewID)) {
                            return true;
                        }
                        ZPAUDAccountBook curAccB = AuditUtils.Get_ZPAUDAccountBook();
                        if (pBeginYear == pEndYear) {
                            LedgerUtils.ZPAUDAccountYearVC_KMDZPro(curAccB, pEndYear, EnumXAFShowForm.XAFShowWindows);
                        } else {
                            for (ushort i = pBeginYear; i <= pEndYear; i++) {
                                LedgerUtils.ZPAUDAccountYearVC_KMDZPro(curAccB, i, EnumXAFShowForm.XAFShowWindows);
                            }
                        }
                        ZPUtilsFunOpen.Open_XSGDZ_Pro(EnumXAFShowForm.XAFShowWindows);
                        return true;
                    }
                    // When the begin and end years differ, RebuildSubjectAdjustments runs for each
                    // year in the range except the end year, with the end year as the target year.
                    // For 2013 to 2015 that means 2013 and 2014, followed by a success message
                    // naming the range. When the two years are equal, it runs once in detail-view
                    // form.
                    if (zpItem.XAFOtherViewFun == EnumXAFOtherViewFun.XAF_Fun_audSJJY_AccKM_DZ) {//科目进键调整
                        if (!ZPUtilsSelZT.ZPAUDAccountBookTest(zpItem.ViewID)) {
                            return true;
                        }
                        ZPAUDAccountBook curAccB = AuditUtils.Get_ZPAUDAccountBook();
                        if (pBeginYear != pEndYear) {
                            for (int i = pBeginYear; i <= pEndYear; i++) {
                                if (i != GVar.SVar.ZPAUDAccountEndYear) {
                                    LedgerUtils.RebuildSubjectAdjustments(curAccB, GVar.SVar.ZPAUDAccountEndYear, (ushort)i, false, true, EnumXAFShowForm.XAFShowWindows);
                                }
                            }
                            ZPUtilsCore.ShowSuccMsg(pBeginYear + "年->" + pEndYear + "年,跨年查账科目代码处理完成，并已经更新各年度科目框图");
                        } else {
                            LedgerUtils.RebuildSubjectAdjustments(curAccB, GVar.SVar.ZPAUDAccountEndYear, pEndYear, false, true, EnumXAFShowForm.XAFShowDetailView);
                        }
                        return true;
                    }
                    // Builds check-code groups for the current book and then confirms with a
                    // success message.
                    if (zpItem.XAFOtherViewFun == EnumXAFOtherViewFun.XAF_Fun_audSJJY_AccHS_DZ) {//核算科目进键调整
                        if (!ZPUtilsSelZT.ZPAUDAccountBookTest(zpItem.ViewID)) {
                            return true;
                        }
                        LedgerUtils.BuildCheckCodeGroups(AuditUtils.Get_ZPAUDAccountBook(), EnumAudCheckModel.AudCheckModelSJJY, EnumXAFShowForm.XAFShowDetailView);
                        ZPUtilsCore.ShowSuccMsg("跨年查账核算代码调整处理完成");
                        return true;
                    }
                }
            }
            return false;
        }
        #endregion
        /// <summary>
        /// Standard dispose pattern: managed components are released only on an explicit Dispose,
        /// never from a finalizer, and then the base module is disposed.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Declares the modules that must be loaded together with this one. XAF loads each required
        /// module type before this module.
        /// </summary>
        private void InitializeComponent() {
            this.RequiredModuleTypes.Add(typeof(pellavelCoreModule));
            this.RequiredModuleTypes.Add(typeof(pellavel.Module.zperpshareModule));
            this.RequiredModuleTypes.Add(typeof(zperpaudMBModule));
            this.RequiredModuleTypes.Add(typeof(zperpaudZTModule));
            this.RequiredModuleTypes.Add(typeof(zperpaudDBModule));
        }
    }
}
