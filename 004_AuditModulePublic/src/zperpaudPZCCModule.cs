/*
 * Registers an XAF module that declares its exported business types, view controllers and required
 * modules, and answers two string-keyed dispatch hooks. ZP_GetObject handles three IDs:
 * "FJQS_TCCCGJ" runs a search and either shows it or hands results back through ref parameters;
 * "PZPLCY" opens a batch search view; "PZ_CC" turns chosen voucher entries into SampledVoucher
 * records tied to one AuditSampleRun. ZPRun_NAV opens the batch search view with a SizeLevel
 * picked from the requested view ID. Both hooks return true once an ID is handled, even when they
 * stop early, and false for IDs they do not recognize.
 */
#pragma warning disable 1591

namespace Audit.Module.Public
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;


    using DevExpress.Xpo;
    using DevExpress.Data.Filtering;
    using DevExpress.Data;

    using DevExpress.ExpressApp;
    using DevExpress.ExpressApp.ConditionalAppearance;
    using DevExpress.ExpressApp.DC;
    using DevExpress.ExpressApp.Actions;
    using DevExpress.ExpressApp.Editors;
    using DevExpress.ExpressApp.Model;
    using DevExpress.ExpressApp.NodeWrappers;
    using DevExpress.ExpressApp.Security;
    using DevExpress.ExpressApp.SystemModule;
    using DevExpress.ExpressApp.Utils;
    using DevExpress.ExpressApp.Xpo;
    using DevExpress.Persistent.Base;
    using DevExpress.Persistent.BaseImpl;
    using DevExpress.Persistent.Validation;
    using pellavel.Module;
    using pellavel.Module.Public;

    /// <summary>
    /// The constructor fills RequiredModuleTypes through InitializeComponent first, then sets the
    /// base members isXml and CurVersionNum; components stays null unless something assigns it, so
    /// Dispose skips it in that case.
    /// </summary>
    public sealed class zperpaudPZCCModule : DevExpress.ExpressApp.ModuleBase
    {
        //临时对象
        IContainer components;

        /// <summary>
        /// 构造
        /// </summary>
        public zperpaudPZCCModule()
            : base()
        {
            InitializeComponent();

            this.isXml = true;
            this.CurVersionNum = 201411280;
        }

        /// <summary>
        /// 重载
        /// </summary>
        /// <returns></returns>
        protected override IEnumerable<Type> GetRegularTypes()
        {
            // Overrides the base list with null rather than an empty sequence.
            return null;
        }

        /// <summary>
        /// 重载类型
        /// </summary>
        /// <returns></returns>
        protected override IEnumerable<Type> GetDeclaredExportedTypes()
        {
            // Each assignment inside the initializer evaluates to the type just assigned, so the
            // array holds nine distinct types in the written order, starting with the one set
            // here; the variable itself ends up holding the last.
            Type baseType;
            baseType = typeof(ZPAUD_QS4_TCCCGJ_SearchClass);
            return new Type[] { baseType
                    ,baseType = typeof(AccountVoucherSearchItem)
                    ,baseType = typeof(ZPPUBAUDCCTJ_SearchClass)
                    ,baseType = typeof(VoucherStat)
                    ,baseType = typeof(VoucherStatSubjectGroup)
                    ,baseType = typeof(AmountBandTable)
                    ,baseType = typeof(SampleSizeTable)
                    ,baseType = typeof(SamplingCoefficientTable)
                    ,baseType = typeof(ZPPUBAUDPLCY_SearchClass)
            };
        }

        /// <summary>
        /// 重载
        /// </summary>
        /// <returns></returns>
        protected override IEnumerable<Type> GetDeclaredControllerTypes()
        {
            // Same assignment pattern as the exported types: the array gets six controller types
            // in order, beginning with this one.
            System.Type curType;
            curType = typeof(ZPAUD_QS4_TCCCGJ_SearchClassVC);
            return new Type[] { curType
                ,curType = typeof(ZPPUBAUDCCTJ_SearchClassVC)
                ,curType = typeof(ZPPUBAUDPLCY_SearchClassVC)
                ,curType = typeof(SamplingCollectionDetailController)
                ,curType = typeof(SamplingCollectionListController)
                ,curType = typeof(AuditSamplingListController)
            };
        }

        /// <summary>
        /// 采用自定义对象
        /// </summary>
        /// <param name="funID">标识</param>
        /// <param name="para1"></param>
        /// <param name="para2"></param>
        /// <param name="para3"></param>
        /// <param name="para4"></param>
        /// <param name="para5"></param>
        /// <param name="result1"></param>
        /// <param name="result2"></param>
        /// <param name="result3"></param>
        /// <param name="result4"></param>
        /// <param name="result5"></param>
        /// <returns></returns>
        public override bool ZP_GetObject(string funID
            , object para1
            , object para2
            , object para3
            , object para4
            , object para5
            , ref object result1
            , ref object result2
            , ref object result3
            , ref object result4
            , ref object result5
            )
        {
            // Expects para1 to be an IObjectSpace, para2 a boxed ushort year, para3 an
            // EnumExcelMakeModel and para4 the subject name; unboxing para2 throws
            // InvalidCastException if it was boxed as any other numeric type, such as int.
            if (funID == "FJQS_TCCCGJ")
            {
                IObjectSpace objSpace = (IObjectSpace)para1;
                ushort yearNO = (ushort)para2;
                EnumExcelMakeModel curExcelMakeModel = (EnumExcelMakeModel)para3;
                string TJKMMC = (string)para4;
                // The search object is created in the caller's object space, so the popup shown
                // below works on that same space instead of a new one.
                ZPAUD_QS4_TCCCGJ_SearchClass curObjN = (ZPAUD_QS4_TCCCGJ_SearchClass)objSpace.CreateObject(typeof(ZPAUD_QS4_TCCCGJ_SearchClass));
                curObjN.ZPPUBSYSFlag = (short)EnumZPPUBSYSFlag.ExistInOldVoucher;

                curObjN.HTYX = true;
                curObjN.End_Year = yearNO;

                // Without a subject name nothing is searched and result1 and result2 keep whatever
                // the caller passed; modes below WithoutBackUp return quietly, the rest show an
                // error, and both paths still report the ID as handled.
                if (String.IsNullOrEmpty(TJKMMC))
                {
                    if (curExcelMakeModel < EnumExcelMakeModel.WithoutBackUp)
                    {
                        return true;
                    }
                    ZPUtilsCore.ZPShowErrMessage("必须先选择“科目”参数!");
                    return true;
                }

                curObjN.TJKMMC = TJKMMC;

                // The search runs before the mode is checked, so the popup and the returned
                // results both see filled data.
                curObjN.DoSearch();

                // OverView shows the object in a popup window; any other mode returns
                // SearchClassResult in result1 and the XAF type info of AccountVoucherSearchItem
                // in result2 instead of showing anything.
                if (curExcelMakeModel == EnumExcelMakeModel.OverView)
                {
                    XafUtils.ShowObject(objSpace, curObjN, EnumXAFWin.PopupWin);
                    return true;
                }
                else
                {
                    result1 = curObjN.SearchClassResult;
                    result2 = DevExpress.ExpressApp.XafTypesInfo.Instance.FindTypeInfo(typeof(AccountVoucherSearchItem));
                    return true;
                }
            }
            else if (funID == "PZPLCY")
            {
                #region 批量抽查
                // When this check on funID and 临管选择 returns true, the branch stops before creating
                // anything but still returns true.
                if (AuditUtils.ModelView_Test_Acc_New(funID, AppEnumViewSSMK.临管选择))
                {
                    return true;
                }

                // para1 carries the subject code; a non-string value throws InvalidCastException
                // here, while null passes through to KMCode.
                string curKMDMCode = (string)para1;

                // A fresh object space is created and handed to the shown detail view together
                // with the new search object.
                IObjectSpace objSpace = this.Application.CreateObjectSpace();

                ZPPUBAUDPLCY_SearchClass objN = (ZPPUBAUDPLCY_SearchClass)objSpace.CreateObject(typeof(ZPPUBAUDPLCY_SearchClass));
                objN.ZPPUBSYSFlag = (short)EnumZPPUBSYSFlag.ExistInOldVoucher;
                objN.KMCode = curKMDMCode;
                XafUtils.ShowObject(objSpace, objN, "ZPPUBAUDPLCY_SearchClass_DetailView");

                #endregion
                return true;
            }
            else if (funID == "PZ_CC")
            {
                #region 生成分录项的抽查记录
                // Parameters: para1 is the mode string ("1" groups by whole voucher, "2" chooses
                // the kind per record, anything else samples single entries), para2 the clicked
                // row, para3 the list view, para4 the detail view, para5 an int where 0 means the
                // rows are ZPAUDVoucherItem and any other value means LedgerDetail.
                string isSelAll = (string)para1;
                ZPAUDVoucherItem curZPAUDVoucherItem;
                DevExpress.ExpressApp.ListView curListView = (DevExpress.ExpressApp.ListView)para3;
                DevExpress.ExpressApp.DetailView curDetailView = (DevExpress.ExpressApp.DetailView)para4;
                // New object space for lookups by Oid and for the closing commit; the sampling
                // records themselves are written through a separate UnitOfWork further down.
                IObjectSpace curObjectSpace = this.Application.CreateObjectSpace();
                int excelMakeModel = (int)para5;

                if (excelMakeModel == 0)
                {
                    curZPAUDVoucherItem = (ZPAUDVoucherItem)para2;
                }
                else
                {
                    LedgerDetail wd = (LedgerDetail)para2;
                    // The ledger row is resolved to its voucher entry by Oid; the entry's account
                    // book is read straight afterwards, so the Oid must match an existing entry.
                    curZPAUDVoucherItem = curObjectSpace.FindObject<ZPAUDVoucherItem>(CriteriaOperator.Parse(string.Format("Oid='{0}'", wd.ZPAUDVoucherItemOid1)));
                }

                // This account book, taken from the clicked entry, is used for every existence
                // check, the SeqId numbering scope, the subject lookups and each record's SSYear.
                ZPAUDAccountBook curZPPUBAccount = curZPAUDVoucherItem.ZPAUDAccountBook;

                string str_TJKMMC = String.Empty;
                //当前主记录
                ZPAUDVoucherMaster curZPAUDVoucherMaster = null;
                List<ZPAUDVoucherMaster> curZPAUDVoucherMasterList = new List<ZPAUDVoucherMaster>();
                List<ZPAUDVoucherItem> curZPAUDVoucherItemList = new List<ZPAUDVoucherItem>();

                // The detail view's type name decides where the subject name comes from, so para4
                // must be non-null on this path; the comparison uses the current culture.
                if (curDetailView.ObjectTypeInfo.Type.Name.StartsWith("ZPAUD_MXZ", StringComparison.CurrentCulture)
                    || curDetailView.ObjectTypeInfo.Type.Name.StartsWith("ZPAUD_VouItemCX", StringComparison.CurrentCulture)
                    )
                {
                    //明细账
                    if (curDetailView.ObjectTypeInfo.Type.Name.StartsWith("ZPAUD_MXZ", StringComparison.CurrentCulture))
                    {
                        //这里得到的是MxzTJKMMC
                        ZPLiteBase credMxz = (ZPLiteBase)curDetailView.CurrentObject;

                        if (credMxz != null)
                        {
                            // TJKMMC is read by member name, since the current object is only
                            // known as ZPLiteBase.
                            str_TJKMMC = ZPUtilsCore.ZPObjToString(credMxz.GetMemberValue("TJKMMC"));
                        }
                    }
                    else if (curDetailView.ObjectTypeInfo.Type.Name.StartsWith("ZPAUD_VouItemCX", StringComparison.CurrentCulture))
                    {
                        ZPLiteBase crctCX = (ZPLiteBase)curDetailView.CurrentObject;

                        if (crctCX != null)
                        {
                            str_TJKMMC = ZPUtilsCore.ZPObjToString(crctCX.GetMemberValue("TJKMMC"));
                        }

                        // If the query object carries no TJKMMC, it is derived from the account
                        // book plus the object's End_Year and KMCode values converted to strings.
                        if (String.IsNullOrEmpty(str_TJKMMC) && crctCX != null)
                        {
                            str_TJKMMC = ZPUtilsAudCX.ZPAudKMDMTOTJKMMC(curZPPUBAccount, ZPUtilsCore.ZPObjToString(crctCX.GetMemberValue("End_Year")), ZPUtilsCore.ZPObjToString(crctCX.GetMemberValue("KMCode")));
                        }
                    }

                    // In mode "1" the distinct vouchers of all selected entries are collected;
                    // IndexOf relies on equality, so a voucher reached through several entries is
                    // added once, and entries without a voucher are skipped.
                    if (isSelAll == "1")
                    {
                        foreach (ZPAUDVoucherItem tmpZPAUDVoucherItem in ZPUtilsCore.SelectedObj(curListView))
                        {
                            if (tmpZPAUDVoucherItem.ZPAUDVoucherMaster != null)
                            {
                                if (curZPAUDVoucherMasterList.IndexOf(tmpZPAUDVoucherItem.ZPAUDVoucherMaster) < 0)
                                {
                                    curZPAUDVoucherMasterList.Add(tmpZPAUDVoucherItem.ZPAUDVoucherMaster);
                                }
                            }
                        }
                    }
                }
                else
                {
                    // For other detail views the clicked entry's voucher becomes current, and in
                    // mode "1" only that voucher is collected, not those of other selected rows.
                    curZPAUDVoucherMaster = curZPAUDVoucherItem.ZPAUDVoucherMaster;

                    if (isSelAll == "1")
                    {
                        curZPAUDVoucherMasterList.Add(curZPAUDVoucherMaster);
                    }

                    // For a list whose Id contains ZPAUDVoucherItemKCs, outside the two excluded
                    // detail views, the detail view's current object must be a ZPAUDVoucherItem,
                    // or the cast throws.
                    if (curListView.Id.Contains("ZPAUDVoucherItemKCs") &&
                        (curDetailView.Id != "ZPPUBAUDXJLLDJDD_DetailView"
                        && curDetailView.Id != "ZPPUBAUD_KMDFFXDJDD_DetailView"))
                    {
                        str_TJKMMC = ((ZPAUDVoucherItem)curDetailView.CurrentObject).TJKMMC;
                    }
                    else if (curDetailView.Id.StartsWith("ZPAUDVoucherMaster_DetailView", StringComparison.CurrentCulture))
                    {
                        str_TJKMMC = curZPAUDVoucherMaster.TJKMMC;
                    }
                }

                // Sources are tried in a fixed order and a later step only fills a still-empty
                // value: the clicked entry's own TJKMMC overrides anything taken from the views,
                // then the global mxzTJKMMC is used, then a value derived from account book, year
                // and KMDMCode. An entry with TJKMMC "A" viewed under a ledger showing "B" files
                // under "A".
                if (!String.IsNullOrEmpty(curZPAUDVoucherItem.TJKMMC))
                {
                    str_TJKMMC = curZPAUDVoucherItem.TJKMMC;
                }

                if (String.IsNullOrEmpty(str_TJKMMC))
                {
                    str_TJKMMC = GVar.SVar.mxzTJKMMC;
                }

                if (String.IsNullOrEmpty(str_TJKMMC))
                {
                    str_TJKMMC = ZPUtilsAudCX.ZPAudKMDMTOTJKMMC(curZPPUBAccount, curZPAUDVoucherItem.Year.ToString(), curZPAUDVoucherItem.KMDMCode);
                }

                // Cancelling the confirmation leaves everything unchanged and still reports the ID
                // as handled.
                if (!ZPUtilsDialogC.ConfirmOK("抽查记录将归集到对照科目：" + str_TJKMMC))
                {
                    return true;
                }

                // In mode "1" a voucher counts as one unit: if no sampling record exists for it
                // under this subject, every entry it holds is queued, including entries that were
                // not selected. The existence check reaches the XPO Session by casting the object
                // space, so that cast fails for any other kind of object space.
                if (isSelAll == "1")
                {
                    #region 按凭证方式进行整理
                    //遍历所有的凭证
                    foreach (ZPAUDVoucherMaster aZPAUDVoucherMaster in curZPAUDVoucherMasterList)
                    {
                        if (!AuditVoucherSampling.ZPPUBAUDPZCC_Master_Exists(((XPObjectSpace)curObjectSpace).Session, curZPPUBAccount, aZPAUDVoucherMaster, str_TJKMMC))
                        {
                            foreach (ZPAUDVoucherItem tmpZPAUDVoucherItem in aZPAUDVoucherMaster.ZPAUDVoucherItems)
                            {
                                curZPAUDVoucherItemList.Add(tmpZPAUDVoucherItem);
                            }
                        }
                    }
                    #endregion
                }
                else
                {
                    #region 遍历所有的记录
                    // This kind only feeds the existence checks in this loop; the kind saved on
                    // each record is decided again while the records are built.
                    AuditItemKind curZPPUBAudPZCCGJLX = AuditItemKind.PZFLXYZY;

                    if (isSelAll == "2")
                    {
                        curZPPUBAudPZCCGJLX = AuditItemKind.OSPZFLXYZY;
                    }

                    if (excelMakeModel == 0)
                    {
                        foreach (ZPAUDVoucherItem aZPAUDVouItem in ZPUtilsCore.SelectedObj(curListView))
                        {
                            if (aZPAUDVouItem.ZPAUDVoucherMaster != null)
                            {
                                // The flag is set on every selected entry that has a voucher,
                                // before the check, so entries already sampled are flagged too,
                                // but only unsampled ones are queued and their vouchers collected
                                // once each.
                                aZPAUDVouItem.BZCC = true;
                                if (!AuditVoucherSampling.ZPPUBAUDPZCC_Item_Exists(curObjectSpace, curZPPUBAccount, aZPAUDVouItem, str_TJKMMC, curZPPUBAudPZCCGJLX))
                                {
                                    curZPAUDVoucherItemList.Add(aZPAUDVouItem);
                                    if (curZPAUDVoucherMasterList.IndexOf(aZPAUDVouItem.ZPAUDVoucherMaster) < 0)
                                    {
                                        curZPAUDVoucherMasterList.Add(aZPAUDVouItem.ZPAUDVoucherMaster);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        foreach (LedgerDetail aZPAUDVouVw in ZPUtilsCore.SelectedObj(curListView))
                        {
                            // Ledger rows with an empty entry Oid, or whose Oid finds no entry,
                            // are skipped without any message.
                            if (aZPAUDVouVw.ZPAUDVoucherItemOid1 != Guid.Empty)
                            {
                                ZPAUDVoucherItem aZPAUDVouItem = curObjectSpace.FindObject<ZPAUDVoucherItem>(CriteriaOperator.Parse(string.Format("Oid='{0}'", aZPAUDVouVw.ZPAUDVoucherItemOid1)));

                                if (aZPAUDVouItem != null)
                                {
                                    // Here the flag goes on the ledger row; the matching entry,
                                    // loaded in curObjectSpace, is flagged later only if it is
                                    // queued.
                                    aZPAUDVouVw.BZCC = true;
                                    if (!AuditVoucherSampling.ZPPUBAUDPZCC_Item_Exists(curObjectSpace, curZPPUBAccount, aZPAUDVouItem, str_TJKMMC, curZPPUBAudPZCCGJLX))
                                    {
                                        curZPAUDVoucherItemList.Add(aZPAUDVouItem);
                                        if (curZPAUDVoucherMasterList.IndexOf(aZPAUDVouItem.ZPAUDVoucherMaster) < 0)
                                        {
                                            curZPAUDVoucherMasterList.Add(aZPAUDVouItem.ZPAUDVoucherMaster);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    #endregion
                }

                // When every chosen entry already has a sampling record the method stops here,
                // before the UnitOfWork is opened, and nothing is written by it.
                if (curZPAUDVoucherItemList.Count == 0)
                {
                    ZPUtilsCore.ZPShowErrMessage("当前分录已经抽查过了");
                    return true;
                }

                //设置当前
                curZPAUDVoucherMaster = curZPAUDVoucherItemList[0].ZPAUDVoucherMaster;

                //记录抽查号
                ArrayList vidArr = new ArrayList();

                // The UnitOfWork shares the object space's data layer but keeps its own change
                // set, so the sampling records are committed apart from curObjectSpace.
                UnitOfWork pentration = new UnitOfWork(((XPObjectSpace)curObjectSpace).Session.DataLayer);

                // SeqId numbering is scoped to the current account book's criteria. Numbering
                // goes on after the current maximum, so if the maximum is 40 and three entries are
                // sampled they get 41, 42 and 43.
                UInt32 maxCCID = (UInt32)ZPUtilsSession.GetMaxValue(pentration, typeof(SampledVoucher), "SeqId", ZPUtilsAudCX.ZPGetCwcxAcccriteria(curZPPUBAccount)) + 1;
                // Both tables written below are passed to SetRefreshTable before any record is
                // created.
                ZPUtilsCore.SetRefreshTable(typeof(SampledVoucher));
                ZPUtilsCore.SetRefreshTable(typeof(AuditSampleRun));
                //开始变更处理
                ZPAUDAccountBook curZPAUDAccountBook = curZPAUDVoucherMaster.ZPAUDAccountBook;
                // The account book stored on every record comes from the first queued entry's
                // voucher, read just above, not from each entry's own voucher.
                try
                {
                    // One run object is made per call and each SampledVoucher created in the loop
                    // points to it through ZPPUBAUDCJGJ.
                    AuditSampleRun tmpZPPUBAUDCJGJ = new AuditSampleRun(pentration);
                    tmpZPPUBAUDCJGJ.AudPZCYType = EnumAudPZCYType.OtherSpotCheck;
                    // The count is of distinct vouchers, not entries: three queued entries from
                    // two vouchers give a CYPZCount of 2, while the closing message reports 3.
                    Int32 curCYPZCount = curZPAUDVoucherMasterList.Count;
                    // Starts as PZFLXYZY and changes only in mode "2", where it is set anew for
                    // every record.
                    AuditItemKind PZCCGJLX = AuditItemKind.PZFLXYZY;
                    foreach (ZPAUDVoucherItem aZPAUDVouFLX in curZPAUDVoucherItemList)
                    {
                        aZPAUDVouFLX.BZCC = true;

                        vidArr.Add(curListView.ObjectSpace.GetKeyValue(aZPAUDVouFLX));

                        SampledVoucher tmpZPPUbAUDPZCC = new SampledVoucher(pentration);
                        tmpZPPUbAUDPZCC.ZPAUDAccountBookOid = curZPAUDAccountBook.Oid.ToString();
                        tmpZPPUbAUDPZCC.ZPAUDAccountBookName = curZPAUDAccountBook.Name;

                        tmpZPPUbAUDPZCC.TJKMMC = str_TJKMMC;
                        tmpZPPUbAUDPZCC.OldPZH = aZPAUDVouFLX.ZPAUDVoucherMaster.OldPZH;
                        tmpZPPUbAUDPZCC.PZJZDate = aZPAUDVouFLX.ZPAUDVoucherMaster.JZDate;
                        tmpZPPUbAUDPZCC.Year = aZPAUDVouFLX.Year;

                        // SSYear comes from the clicked entry's account book, while Year, Month
                        // and Day come from each entry.
                        tmpZPPUbAUDPZCC.SSYear = curZPPUBAccount.AuditEndYear;
                        tmpZPPUbAUDPZCC.Month = aZPAUDVouFLX.Month;
                        tmpZPPUbAUDPZCC.Day = aZPAUDVouFLX.Day;

                        tmpZPPUbAUDPZCC.PZLXH2 = aZPAUDVouFLX.ZPAUDVoucherMaster.PZLXH2;
                        tmpZPPUbAUDPZCC.PZH = aZPAUDVouFLX.PZH;
                        tmpZPPUbAUDPZCC.FLXH = aZPAUDVouFLX.FLXH;
                        tmpZPPUbAUDPZCC.PZZY = aZPAUDVouFLX.PZZY;
                        tmpZPPUbAUDPZCC.JEJF = aZPAUDVouFLX.JEJF;
                        tmpZPPUbAUDPZCC.JEDF = aZPAUDVouFLX.JEDF;
                        tmpZPPUbAUDPZCC.WBJF = aZPAUDVouFLX.WBJF;
                        tmpZPPUbAUDPZCC.SLJF = aZPAUDVouFLX.SLJF;
                        tmpZPPUbAUDPZCC.KMDMCode = aZPAUDVouFLX.KMDMCode;
                        tmpZPPUbAUDPZCC.KMDMName = aZPAUDVouFLX.KMDM.ToString();
                        // GetLevelMC is called on the subject's text with level 2 and then level 3
                        // to fill TJKMMC2 and TJKMMC3.
                        tmpZPPUbAUDPZCC.TJKMMC2 = ZPUtilsAudALL.GetLevelMC(aZPAUDVouFLX.KMDM.ToString(), 2);

                        tmpZPPUbAUDPZCC.TJKMMC3 = ZPUtilsAudALL.GetLevelMC(aZPAUDVouFLX.KMDM.ToString(), 3);
                        tmpZPPUbAUDPZCC.DFKMMC = aZPAUDVouFLX.DFKMMC;

                        tmpZPPUbAUDPZCC.HSXX = aZPAUDVouFLX.HSXX;
                        // The eight check values are stored as text through ZPObjToString.
                        tmpZPPUbAUDPZCC.Check1XX = ZPUtilsCore.ZPObjToString(aZPAUDVouFLX.Check1);
                        tmpZPPUbAUDPZCC.Check2XX = ZPUtilsCore.ZPObjToString(aZPAUDVouFLX.Check2);
                        tmpZPPUbAUDPZCC.Check3XX = ZPUtilsCore.ZPObjToString(aZPAUDVouFLX.Check3);
                        tmpZPPUbAUDPZCC.Check4XX = ZPUtilsCore.ZPObjToString(aZPAUDVouFLX.Check4);
                        tmpZPPUbAUDPZCC.Check5XX = ZPUtilsCore.ZPObjToString(aZPAUDVouFLX.Check5);
                        tmpZPPUbAUDPZCC.Check6XX = ZPUtilsCore.ZPObjToString(aZPAUDVouFLX.Check6);
                        tmpZPPUbAUDPZCC.Check7XX = ZPUtilsCore.ZPObjToString(aZPAUDVouFLX.Check7);
                        tmpZPPUbAUDPZCC.Check8XX = ZPUtilsCore.ZPObjToString(aZPAUDVouFLX.Check8);

                        // The record takes the current number and the counter advances after the
                        // kind is set, so numbers follow the order of the queued list with no
                        // gaps.
                        tmpZPPUbAUDPZCC.SeqId = maxCCID;
                        // Mode "2" picks the kind per record: entries dated after the account's
                        // end year and month get OSPZFLXYZYT, the rest OSPZFLXYZY. Other modes
                        // keep PZFLXYZY.
                        if (isSelAll == "2")
                        {
                            // With an account end year Y and end month 6, an entry from Y month 7
                            // or any month of Y+1 gets OSPZFLXYZYT, while one from Y month 6 or
                            // earlier gets OSPZFLXYZY.
                            if (aZPAUDVouFLX.Year > GVar.SVar.ZPAUDAccountEndYear
                                || (aZPAUDVouFLX.Year == GVar.SVar.ZPAUDAccountEndYear && aZPAUDVouFLX.Month > GVar.SVar.ZPAUDAccountEndMonth))
                            {
                                PZCCGJLX = AuditItemKind.OSPZFLXYZYT;
                            }
                            else
                            {
                                PZCCGJLX = AuditItemKind.OSPZFLXYZY;
                            }
                        }
                        tmpZPPUbAUDPZCC.AudPZCCGJLX = PZCCGJLX;
                        maxCCID++;
                        //把记录连接
                        tmpZPPUbAUDPZCC.ZPPUBAUDCJGJ = tmpZPPUBAUDCJGJ;

                        curZPAUDVoucherMaster = aZPAUDVouFLX.ZPAUDVoucherMaster;
                    }

                    //赋值
                    tmpZPPUBAUDCJGJ.TJKMMC = str_TJKMMC;
                    tmpZPPUBAUDCJGJ.CYPZCount = curCYPZCount;

                    //进行赋值
                    if (curDetailView != null)
                    {
                        // The run's source is set from the detail view's Id through
                        // SetSourceFromViewId.
                        AuditVoucherSampling.SetSourceFromViewId(tmpZPPUBAUDCJGJ, curDetailView.Id);
                    }
                }
                finally
                {
                    // The finally block also runs when building a record throws, so records
                    // created before the exception are still committed, and the UnitOfWork is
                    // always disposed.
                    try
                    {
                        // A failed commit is swallowed here, so the success message below still
                        // shows and the entries' BZCC flags are still committed.
                        pentration.CommitChanges();
                    }
                    catch { }
                    pentration.Dispose();
                    pentration = null;
                }

                // Saves the BZCC flags of the entries loaded from ledger rows.
                curObjectSpace.CommitChanges();
                // Changes pending in the detail view's own object space are committed as well.
                if (curDetailView != null)
                {
                    curDetailView.ObjectSpace.CommitChanges();
                }
                // The reported number counts the queued entries, the same list that produced the
                // records.
                ZPUtilsCore.ShowSuccMsg("新增【" + curZPAUDVoucherItemList.Count + "条】抽查记录操作完成");
                return true;
                #endregion
            }

            // IDs not matched above return false without touching any ref result.
            return false;
        }

        /// <summary>
        /// 接入导航
        /// </summary>
        /// <param name="curZPPUBFunAll"></param>
        /// <param name="funID"></param>
        /// <param name="detailViewID"></param>
        /// <param name="para1"></param>
        /// <param name="para2"></param>
        /// <param name="para3"></param>
        /// <param name="para4"></param>
        /// <param name="para5"></param>
        /// <returns></returns>
        public override bool ZPRun_NAV(object curZPPUBFunAll
            , string funID, string detailViewID
            , object para1
            , object para2
            , object para3
            , object para4
            , object para5)
        {
            // para1 must hold a boxed AppEnumViewSSMK; it and the view ID go to the same check
            // used for batch sampling.
            AppEnumViewSSMK curAppEnumViewSSMK = (AppEnumViewSSMK)para1;
            // A true result stops navigation here and reports the request as handled.
            if (AuditUtils.ModelView_Test_Acc_New(detailViewID, curAppEnumViewSSMK))
            {
                return true;
            }
            // Only view IDs with this prefix are served; others fall through to return false.
            if (detailViewID.StartsWith("ZPPUBAUDPLCY_SearchClass_DetailView_", StringComparison.CurrentCulture))
            {
                //新对象空间
                IObjectSpace curObjectSpace = this.Application.CreateObjectSpace();

                ZPPUBAUDPLCY_SearchClass theObject = (ZPPUBAUDPLCY_SearchClass)curObjectSpace.CreateObject(typeof(ZPPUBAUDPLCY_SearchClass));
                theObject.ZPPUBSYSFlag = (short)EnumZPPUBSYSFlag.ExistInOldVoucher;

                // Suffixes are tested in a fixed order and the first match wins: GDZS at the end
                // gives Large, then TZCY, RJCY, FC and DJ anywhere after the start give Small,
                // Medium, Empty and Maximum. For example an ID ending in _RJCY gets Medium, and an
                // ID containing both FC and DJ gets Empty. An ID matching none keeps the object's
                // default AudPLPZCCFS.
                if (detailViewID.EndsWith("GDZS", StringComparison.CurrentCulture))
                {
                    theObject.AudPLPZCCFS = SizeLevel.Large;
                }
                else if (detailViewID.IndexOf("TZCY", StringComparison.CurrentCulture) > 0)
                {
                    theObject.AudPLPZCCFS = SizeLevel.Small;
                }
                else if (detailViewID.IndexOf("RJCY", StringComparison.CurrentCulture) > 0)
                {
                    theObject.AudPLPZCCFS = SizeLevel.Medium;
                }
                else if (detailViewID.IndexOf("FC", StringComparison.CurrentCulture) > 0)
                {
                    theObject.AudPLPZCCFS = SizeLevel.Empty;
                }
                else if (detailViewID.IndexOf("DJ", StringComparison.CurrentCulture) > 0)
                {
                    theObject.AudPLPZCCFS = SizeLevel.Maximum;
                }

                // The requested ID itself is used as the view for showing the object, so each
                // variant opens its own model view.
                XafUtils.ShowObject(curObjectSpace, theObject, detailViewID);

                return true;
            }
            return false;
        }

        /// <summary>
        /// 释放资源
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // components is disposed only when disposing is true and it was assigned; the base
            // class is disposed in every case.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 初始化组件
        /// </summary>
        private void InitializeComponent()
        {
            //表示需要的模块
            this.RequiredModuleTypes.Add(typeof(pellavel.Module.pellavelCoreModule));
            this.RequiredModuleTypes.Add(typeof(pellavel.Module.zperpshareModule));

            this.RequiredModuleTypes.Add(typeof(pellavel.Module.zperpaudMBModule));
            this.RequiredModuleTypes.Add(typeof(pellavel.Module.Public.zperpaudZTModule));

            this.RequiredModuleTypes.Add(typeof(pellavel.Module.zperpaudDBModule));
        }
    }
}

#pragma warning restore 1591
