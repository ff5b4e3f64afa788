/*
 * Serves as an XAF module for audit report sets, their analyses and the cash-flow statement, and
 * exposes their operations through string-keyed dispatch methods. GetDeclaredExportedTypes and
 * GetDeclaredControllerTypes register the business classes and view controllers with the
 * application. ZP_GetObjectM fills Excel-fetch requests: it locates a report set or runs a search
 * class, then hands back the row collection, the type info and column data through its ref
 * results. ZP_GetObject covers template synchronisation, chart settings, double-click handlers,
 * value lookups and recalculation, and ZPRun_NAV opens views by view ID. All three return true for
 * an id they handle and false for any other, and several read the current project, account book
 * and end year from GVar.SVar.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DevExpress.ExpressApp;
using DevExpress.ExpressApp.Actions;
using DevExpress.ExpressApp.ConditionalAppearance;
using DevExpress.ExpressApp.DC;
using DevExpress.ExpressApp.Xpo;
using DevExpress.Xpo;
using DevExpress.Persistent.Base;
using DevExpress.Data.Filtering;
using DevExpress.Xpo.Metadata;
using DevExpress.Xpo.Helpers;
using pellavel.Module.Public;
using pellavel.Module.audDB;

namespace pellavel.Module.pub
{
    /// <summary>
    /// Sealed module class. The constructor and InitializeComponent register the two modules it
    /// depends on, and the overrides below plug its types, controllers and dispatch handlers into
    /// the host application.
    /// </summary>
    public sealed class zperpaudBBModule : ModuleBase
    {
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// InitializeComponent runs first, so the required module types are registered before the
        /// inherited isXml and CurVersionNum settings are assigned.
        /// </summary>
        public zperpaudBBModule()
        {
            InitializeComponent();
            isXml = true;
            CurVersionNum = 201611219;
        }

        protected override IEnumerable<Type> GetRegularTypes()
        {
            return null;
        }
        /// <summary>
        /// XAF adds these types to its types info and application model for this module. Most
        /// search classes sit next to the result type they produce, for example
        /// ZPPUBAUDZJBBDNFX_SearchClass beside ZPPUBAUDZJBBDNFX, and the dispatch branches below
        /// create or query these types.
        /// </summary>
        protected override IEnumerable<Type> GetDeclaredExportedTypes()
        {
            return new[] { typeof(ZPPUBAUDZJBBQJFX_SearchClass), typeof(ZPPUBAUDZJBBQJFX), 
                typeof(ZPPUBAUDZJBBDNFX_SearchClass), typeof(ZPPUBAUDZJBBDNFX), 
                typeof(TrialBalanceLine), typeof(PriorYearCompareLine), 
                typeof(ZPPUBAUDGLFJYSB), typeof(ZPPUBAUDGLFWLSB), 
                typeof(ZPPUBAUDGLFXJLLSB), typeof(CashFlowCheckMonthly), 
                typeof(ZPPUBAUDZBFX_DB), typeof(ZPPUBAUDZBFX_SearchClass), 
                typeof(ZPPUBAUDZBFX), typeof(ZPPUBAUDBBZBFX_SearchClass), 
                typeof(ZPPUBAUDBBZBFX), typeof(AuditDocumentLink), 
                typeof(CashFlowReport), typeof(CashFlowVoucherLine), 
                typeof(ZPPUBAUDXJLLItem), typeof(CashFlowMonthly), 
                typeof(ZPPUBAUDZJBB_SearchClass), typeof(AuditReport), 
                typeof(AuditReportRatio), 
                typeof(ZPPUBAUDXDFK_HX), typeof(ZPPUBAUDXDFK_DNFX_SearchClass), typeof(ZPPUBAUDZJBBHSItem)
            };
        }

        /// <summary>
        /// XAF creates these controllers for the views they target. Every controller that reacts to
        /// the report-set views has to be listed here to be active.
        /// </summary>
        protected override IEnumerable<Type> GetDeclaredControllerTypes()
        {
            return new Type[] {typeof(ZPPUBAUDZJBB_SearchClass_HBSB_DV),typeof(ZPPUBAUDHYBBPLSCVC), 
                typeof(ZPPUBAUDHYBBPLSCVC), typeof(CashFlowController),
                typeof(AudReportViewController), typeof(ZPPUBAUDZJBB_SearchClass_YS_DVVC), 
                typeof(ZPPUBAUDZJBB_SearchClass_LVVC), typeof(ZPPUBAUDZJBB_SearchClass_WS_DVVC), 
                typeof(ReportRecalcController), typeof(ZPPUBAUDZJBBDNFX_SearchClassVC), 
                typeof(ZPPUBAUDZBFX_SearchClassVC), typeof(ZPPUBAUDZBFX_DB_LVVC), 
                typeof(ZPPUBAUDZJBBFX_NestLVVC), typeof(ZPPUBZBFX_SearchClass_LVVC),
                typeof(ZPPUBAUDBBZBFX_SearchClass_DVVC), typeof(ZPPUBAUDZJBBQJFX_SearchClassVC), 
                typeof(ZPPUBAUDXDFK_DNFX_SearchClassVC), typeof(ZPPUBAUDZJBB_GX_JXPJ_LVVC)
            };
        }

        /// <summary>
        /// Dispatcher for the Excel data-fetch ids. The meaning of each para and result slot
        /// depends on funID, so callers must box exactly the types each branch casts to, or the
        /// casts throw InvalidCastException. An id not handled here falls through to the final
        /// return false.
        /// </summary>
        public override bool ZP_GetObjectM(string funID, object para1, object para2, object para3, object para4,
                    object para5, object para6, object para7, object para8,
                    ref object result1, ref object result2, ref object result3, ref object result4,
                    ref object result5, ref object result6, ref object result7, ref object result8)
        {
            #region ZPAPP_pub_AllZPExcel_MS
            // Report-set fetch for one period. It uses para1 object space, para2/para3 year and
            // month, para4 run mode, para5 template, para6 expression item and para7 cutoff mode.
            // result3 is read as input, the caller's current column count, so it must already hold
            // a boxed int.
            if (funID == "FJQS_AUDHYBB")
            {
                IObjectSpace setFJ_os = (IObjectSpace)para1;
                ushort begYear = (ushort)para2;
                ushort begMonth = (ushort)para3;
                EnumExcelMakeModel EnumCurXLS_KZ = (EnumExcelMakeModel)para4;
                ZPPUBQSGSMb QSMBitem = (ZPPUBQSGSMb)para5;
                ZPPUBQSGSBDS_JX QSBDSitem = (ZPPUBQSGSBDS_JX)para6;
                AuditCutoffMode yeary = (AuditCutoffMode)para7;
                // maxSeqid stays 0 unless the Auditreport branch below finds a sequence limit. On
                // a normal return, result3 is overwritten with it.
                int maxSeqid = 0;
                int MaxCol = (int)result3;
                // Matches the one report set for the current project and account book, the given
                // period and cutoff mode. The mode is compared by its integer value, and each
                // value is placed straight into the criteria text.
                string str1 = string.Format("ZPPUBDBCWCX='{0}' && ZPAUDAccountBookOid='{1}' && End_Year={2} && End_Month={3} && KJQJMode='{4}' ",
                    GVar.SVar.CurrentZPPUBDBCWCXOid, GVar.SVar.CurrentZPAUDAccountBookOid, begYear, begMonth, (int)yeary);

                ZPPUBAUDZJBB_SearchClass TempSearchClass = setFJ_os.FindObject<ZPPUBAUDZJBB_SearchClass>(CriteriaOperator.Parse(str1));
                if (TempSearchClass == null)
                {
                    // Modes below ShowMessage are silent runs, so a missing report produces no message.
                    // The method still returns true, so the caller must treat unset results as "no
                    // data".
                    if (EnumCurXLS_KZ < EnumExcelMakeModel.ShowMessage)
                    {
                        return true;
                    }
                    ZPUtilsCore.ZPShowErrMessage("还没有生成会计报表数据：" + begYear + "年_" + begMonth + "月");
                    return true;
                }

                // Narrows the fetch to the rows of that set whose template line has the template's
                // report type.
                str1 = string.Format("[ZPPUBAUDZJBB_SearchClass]='{0}' && [ZPPUBReportTPL.ReportType]='{1}' ", TempSearchClass.Oid, QSMBitem.ReportType);

                // For balance templates, the expression item bounds SeqId. A MaxSeqId of 40 and a
                // MaxJLS of 10 give 10 <= SeqId <= 40, and a value of 0 or less leaves that side
                // open.
                if (QSMBitem.AudQSMBLX == EnumAudQSMBLX.Auditreportbalance)
                {
                    if (QSBDSitem.MaxSeqId > 0)
                    {
                        str1 += " && SeqId<=" + QSBDSitem.MaxSeqId;
                    }
                    if (QSBDSitem.MaxJLS > 0)
                    {
                        str1 += " && SeqId>=" + QSBDSitem.MaxJLS;
                    }
                }
                // ShowObject only opens the matching rows in a list view and returns before any results
                // are set.
                if (EnumCurXLS_KZ == EnumExcelMakeModel.ShowObject)
                {
                    // The caption combines the year, the month and the enum description of the
                    // report type, and it titles the list view opened below.
                    string caption = begYear.ToString() + "年_" + begMonth + "月[" + ZPUtilsEnum.ZPGetEnumDes(typeof(EnumReportType), QSMBitem.ReportType) + "]";
                    XafUtils.ShowListObject(setFJ_os, typeof(AuditReport), "ZPPUBAUDZJBB_ListView_CTCX", str1, true, false, caption);
                    return true;
                }

                #region 公用取数取值

                // The collection uses the XPO session behind the object space, so para1 must be an
                // XPObjectSpace. Sorting by SeqIdSort and then by Code ascending gives the row
                // order the caller receives.
                XPBaseCollection TempXPCollection1 = new XPCollection<AuditReport>(((XPObjectSpace)setFJ_os).Session, CriteriaOperator.Parse(str1));
                SortingCollection sortings1 = new SortingCollection();
                sortings1.Add(ZPUtilsCore.SeqIdSort());
                sortings1.Add(new SortProperty("Code", DevExpress.Xpo.DB.SortingDirection.Ascending));
                TempXPCollection1.Sorting = sortings1;
                // Reading Count loads the collection. With no rows, the branch leaves the result
                // slots untouched and handles the message the same way as a missing set.
                if (TempXPCollection1.Count == 0)
                {
                    if (EnumCurXLS_KZ < EnumExcelMakeModel.ShowMessage)
                    {
                        return true;
                    }
                    ZPUtilsCore.ZPShowErrMessage("还没有生成会计报表数据：" + begYear + "年_" + begMonth + "月");
                    return true;
                }
                // Without a current account book, or without a report template master in its
                // template group, the branch returns true and leaves every result unset.
                ZPAUDAccountBook pAcc = AuditUtils.Get_ZPAUDAccountBook(null);
                if (GVar.SVar.CurrentZPAUDAccountBookOid == Guid.Empty
                    || AuditUtils.Get_ZPPUBMBGroup(pAcc).ZPPUBReportTPLMaster == null
                    || AuditUtils.Get_ZPPUBMBGroup(pAcc).ZPPUBReportTPLMaster.Oid == Guid.Empty)
                {
                    return true;
                }
                // For Auditreport templates the sequence limit comes from the master field that
                // matches the report type: Z uses QSSeqIDZC, S uses QSSeqIDLR, X uses QSSeqIDXJLL,
                // ZBFX uses QSSeqIDZBFX and Q uses QSSeqIDQYBD. Any other type keeps 0.
                if (QSMBitem.AudQSMBLX == EnumAudQSMBLX.Auditreport)
                {
                    if (QSMBitem.ReportType == EnumReportType.Z)
                    {
                        maxSeqid = AuditUtils.Get_ZPPUBMBGroup(pAcc).ZPPUBReportTPLMaster.QSSeqIDZC;
                    }
                    else if (QSMBitem.ReportType == EnumReportType.S)
                    {
                        maxSeqid = AuditUtils.Get_ZPPUBMBGroup(pAcc).ZPPUBReportTPLMaster.QSSeqIDLR;
                    }
                    else if (QSMBitem.ReportType == EnumReportType.X)
                    {
                        maxSeqid = AuditUtils.Get_ZPPUBMBGroup(pAcc).ZPPUBReportTPLMaster.QSSeqIDXJLL;
                    }
                    else if (QSMBitem.ReportType == EnumReportType.ZBFX)
                    {
                        maxSeqid = AuditUtils.Get_ZPPUBMBGroup(pAcc).ZPPUBReportTPLMaster.QSSeqIDZBFX;
                    }
                    else if (QSMBitem.ReportType == EnumReportType.Q)
                    {
                        maxSeqid = AuditUtils.Get_ZPPUBMBGroup(pAcc).ZPPUBReportTPLMaster.QSSeqIDQYBD;
                    }
                    // A positive limit forces the column count to 2. With ReportType S and
                    // QSSeqIDLR = 30, the results are result3 = 30 and result4 = 2. Otherwise the
                    // incoming column count is passed back unchanged.
                    if (maxSeqid > 0)
                    {
                        MaxCol = 2;
                    }
                }
                // The type info lets the caller read AuditReport members by name when it writes
                // the cells.
                ITypeInfo TempPropertyType1 = XafTypesInfo.Instance.FindTypeInfo(typeof(AuditReport));
                #endregion

                // The results go back as collection, type info, sequence limit and column count,
                // in the order the caller unpacks them.
                result1 = TempXPCollection1;
                result2 = TempPropertyType1;
                result3 = maxSeqid;
                result4 = MaxCol;
                return true;
            }
            else if (funID == "FJQS_AUDZBFX")
            {
                // Indicator-analysis fetch over a period range. para7 holds the indicator template
                // master key as text, and para8 is the sheet column that caption column 0 maps to.
                IObjectSpace setFJ_os = (IObjectSpace)para1;
                ushort begYear = (ushort)para2;
                ushort begMonth = (ushort)para3;
                ushort endYear = (ushort)para4;
                ushort endMonth = (ushort)para5;
                EnumExcelMakeModel EnumCurXLS_KZ = (EnumExcelMakeModel)para6;
                string ZPPUBCWZBMBMasterOid = (string)para7;
                int curstartcol = (int)para8;

                Dictionary<int, string> TempCaptionlist = new Dictionary<int, string>();
                Dictionary<int, string> TempCaptionNamelist = new Dictionary<int, string>();

                // The search class is a new object in the caller's object space. Nothing here
                // commits it, so it lives only as long as that object space keeps it.
                ZPPUBAUDBBZBFX_SearchClass TempSearchClass = (ZPPUBAUDBBZBFX_SearchClass)setFJ_os.CreateObject(typeof(ZPPUBAUDBBZBFX_SearchClass));
                TempSearchClass.ZPPUBSYSFlag = (short)EnumXPOResultModel.AccountSQLResult;
                TempSearchClass.HTYX = true;
                TempSearchClass.Begin_Year = begYear;
                TempSearchClass.Begin_Month = begMonth;
                TempSearchClass.End_Year = endYear;
                TempSearchClass.End_Month = endMonth;

                // This check runs before any lookup, because DoSearch needs a template master.
                if (string.IsNullOrEmpty(ZPPUBCWZBMBMasterOid))
                {
                    if (EnumCurXLS_KZ < EnumExcelMakeModel.ShowMessage)
                    {
                        return true;
                    }
                    ZPUtilsCore.ZPShowErrMessage("必须先选择“科目”参数!");
                    return true;
                }

                ZPPUBCWZBMBMasterOid = ZPUtilsCore.ZPGetMSBegToStr(ZPPUBCWZBMBMasterOid, " ");
                ZPPUBCWZBMBMaster TempZPPUBCWZBMBMaster = setFJ_os.FindObject<ZPPUBCWZBMBMaster>(CriteriaOperator.Parse("Oid=?", ZPPUBCWZBMBMasterOid));
                // A missing template shows its message in every run mode, unlike the empty-key
                // case above, which stays silent below ShowMessage.
                if (TempZPPUBCWZBMBMaster == null)
                {
                    ZPUtilsCore.ZPShowErrMessage("不存在模版：" + ZPPUBCWZBMBMasterOid);
                    return true;
                }
                TempSearchClass.ZPPUBCWZBMBMaster = TempZPPUBCWZBMBMaster;

                // DoSearch has to run after the master and the period are set. It fills
                // SearchClassResult and XPZPPUBDTCaptionThrees, and both are read below.
                TempSearchClass.DoSearch();

                // ShowObject opens the search class itself in a list window and skips the result
                // slots.
                if (EnumCurXLS_KZ == EnumExcelMakeModel.ShowObject)
                {
                    XafUtils.ShowObject(setFJ_os, TempSearchClass, EnumXAFWin.Listwin);
                    return true;
                }

                XPBaseCollection TempXPCollection1 = TempSearchClass.SearchClassResult;
                ITypeInfo TempPropertyType1 = XafTypesInfo.Instance.FindTypeInfo(typeof(ZPPUBAUDBBZBFX));

                // Each caption lands at its ExcelCol plus the start column, so ExcelCol 3 with
                // curstartcol 2 gives key 5. Two captions with the same ExcelCol make
                // Dictionary.Add throw, and names are recorded only when non-empty, so the name
                // map can have fewer keys.
                foreach (ZPPUBDTCaptionThree TempSearchCol in TempSearchClass.XPZPPUBDTCaptionThrees)
                {
                    string CodeStr = TempSearchCol.FieldName;
                    string NameStr = TempSearchCol.Name;
                    int curCaptionNum = (int)TempSearchCol.ExcelCol + curstartcol;
                    TempCaptionlist.Add(curCaptionNum, CodeStr);
                    if (!string.IsNullOrEmpty(NameStr))
                    {
                        TempCaptionNamelist.Add(curCaptionNum, NameStr);
                    }
                }

                result1 = TempXPCollection1;
                result2 = TempPropertyType1;
                result3 = TempCaptionlist;
                result4 = TempCaptionNamelist;
                return true;
            }
            //FJQS_AUDBBDNFX
            else if (funID == "FJQS_AUDBBDNFX")
            {
                // Multi-year analysis fetch. Only the end year and the template's report type go
                // into the search class, and para7 is the starting sheet column.
                IObjectSpace setFJ_os = (IObjectSpace)para1;
                ushort endYear = (ushort)para2;
                EnumExcelMakeModel EnumCurXLS_KZ = (EnumExcelMakeModel)para4;
                ZPPUBQSGSMb QSMBitem = (ZPPUBQSGSMb)para5;
                ZPPUBQSGSBDS_JX QSBDSitem = (ZPPUBQSGSBDS_JX)para6;
                int curstartcol = (int)para7;

                Dictionary<int, string> TempCaptionlist = new Dictionary<int, string>();
                Dictionary<int, string> TempCaptionNamelist = new Dictionary<int, string>();

                // As in the indicator branch, this is an uncommitted search object in the caller's
                // object space. DoSearch must follow the property assignments.
                ZPPUBAUDZJBBDNFX_SearchClass TempSearchClass = (ZPPUBAUDZJBBDNFX_SearchClass)setFJ_os.CreateObject(typeof(ZPPUBAUDZJBBDNFX_SearchClass));
                TempSearchClass.ZPPUBSYSFlag = (short)EnumXPOResultModel.AccountSQLResult;
                TempSearchClass.HTYX = true;
                TempSearchClass.End_Year = endYear;
                TempSearchClass.ReportType = QSMBitem.ReportType;

                TempSearchClass.DoSearch();

                if (EnumCurXLS_KZ == EnumExcelMakeModel.ShowObject)
                {
                    XafUtils.ShowObject(setFJ_os, TempSearchClass, EnumXAFWin.Listwin);
                    return true;
                }

                XPBaseCollection TempXPCollection1 = TempSearchClass.SearchClassResult;
                ITypeInfo TempPropertyType1 = XafTypesInfo.Instance.FindTypeInfo(typeof(ZPPUBAUDZJBBDNFX));

                #region 公用取数取值

                // Columns follow the member order of the result type, not the caption order. Each
                // member that has a caption with the same FieldName takes the next consecutive
                // column, and members without one take none. With members A, B and C, captions for
                // A and C, and curstartcol 4, A goes to 4 and C to 5.
                Dictionary<string, IMemberInfo> tempListReportItem1 = ZPUtilsCore.Get_AllField_MemberInfo(TempPropertyType1);
                int curCaptionNum = 0;
                foreach (string TempListReportItemKey in tempListReportItem1.Keys)
                {
                    foreach (ZPPUBDTCaptionThree TempSearchCol in TempSearchClass.XPZPPUBDTCaptionThrees)
                    {
                        string CodeStr = TempSearchCol.FieldName;
                        if (TempListReportItemKey == CodeStr)
                        {
                            string NameStr = TempSearchCol.Name;
                            int curCaptionNumL = curCaptionNum + curstartcol;
                            curCaptionNum++;
                            TempCaptionlist.Add(curCaptionNumL, CodeStr);
                            // Both paths break, so only the first matching caption counts for each
                            // member, and an empty name just leaves that column out of the name
                            // map.
                            if (string.IsNullOrEmpty(NameStr))
                            {
                                break;
                            }
                            else
                            {
                                TempCaptionNamelist.Add(curCaptionNumL, NameStr);
                            }
                            break;
                        }
                    }

                }
                #endregion

                // The results use the same slots as the indicator branch, so one caller routine
                // can read either.
                result1 = TempXPCollection1;
                result2 = TempPropertyType1;
                result3 = TempCaptionlist;
                result4 = TempCaptionNamelist;
                return true;
            }
            #endregion
            // Reached only for ids this dispatcher does not handle.
            return false;
        }

        #region ZPMethod
        /// <summary>
        /// Dispatcher for report maintenance, chart settings, view handlers and recalculation.
        /// Unused result slots keep whatever the caller passed in.
        /// </summary>
        public override bool ZP_GetObject(string funID, object para1, object para2, object para3, object para4, object para5,
                ref object result1, ref object result2, ref object result3, ref object result4, ref object result5)
        {
            // 因为存在多个ObjectSpace实例，不能再使用 ObjectSpace ！！！！！！！！！
            #region ZPAPP_pub_CWBB

            string Str = "";
            // Brings each year's year-end report set (cutoff mode 年度最后一个会计期, month 12) into line with
            // the template. Missing search classes and report rows are created, and every row's
            // Kmmc is refreshed from its template line.
            if (funID == "BB_MB_SX")//BB_MB_SX
            {
                // para1 is the project, para2 the account book key as text, and para3/para4 the
                // inclusive range of years to synchronise.
                AuditProject curZPPUBDBCWCX = (AuditProject)para1;
                string curAccOid = (string)para2;
                ushort curbegYear = (ushort)para3;
                ushort curendYear = (ushort)para4;

                // This branch works in a new object space of its own, not the caller's, so the
                // caller's object space does not see the objects it creates until it reloads them.
                IObjectSpace curos = ZpmainRemoteClient.ZPApplication.CreateObjectSpace();

                #region 代码段
                // The account book loaded from GVar.SVar supplies the template master for newly
                // created sets, while the search criteria use the key passed in para2.
                ZPAUDAccountBook tempZPAUDAccountBook = curos.GetObjectByKey<ZPAUDAccountBook>(GVar.SVar.CurrentZPAUDAccountBookOid);

                for (ushort i = curbegYear; i <= curendYear; i++)
                {
                    Str = string.Format("ZPPUBDBCWCX='{0}' && ZPAUDAccountBookOid='{1}' && End_Year={2} && KJQJMode=0 ", curZPPUBDBCWCX.Oid, curAccOid, i);
                    ZPPUBAUDZJBB_SearchClass tempZPPUBAUDZJBB_SearchClass = curos.FindObject<ZPPUBAUDZJBB_SearchClass>(CriteriaOperator.Parse(Str));
                    if (tempZPPUBAUDZJBB_SearchClass == null)
                    {
                        tempZPPUBAUDZJBB_SearchClass = curos.CreateObject<ZPPUBAUDZJBB_SearchClass>();
                        tempZPPUBAUDZJBB_SearchClass.End_Year = i;
                        tempZPPUBAUDZJBB_SearchClass.End_Month = 12;
                        tempZPPUBAUDZJBB_SearchClass.KJQJMode = AuditCutoffMode.年度最后一个会计期;
                        tempZPPUBAUDZJBB_SearchClass.ZPPUBReportTPLMaster = curos.GetObjectByKey<ZPPUBReportTPLMaster>(AuditUtils.Get_ZPPUBMBGroup(tempZPAUDAccountBook).ZPPUBReportTPLMaster.Oid);
                    }
                    // This covers sets that have no template master, including a new set whose
                    // lookup above found none. The project's template group master is used when
                    // present, and otherwise the fixed key in this line.
                    if (tempZPPUBAUDZJBB_SearchClass.ZPPUBReportTPLMaster == null)
                    {
                        Guid ZPPUBReportTPLMasterOid = Guid.Parse("23CD7FCD-A9B1-492A-8C6F-BD38A3C6DD96");
                        ZPPUBMBGroup tempZPPUBMBGroup = curos.GetObjectByKey<ZPPUBMBGroup>(curZPPUBDBCWCX.ZPPUBMBGroup);
                        if (tempZPPUBMBGroup != null && tempZPPUBMBGroup.ZPPUBReportTPLMaster != null)
                        {
                            ZPPUBReportTPLMasterOid = tempZPPUBMBGroup.ZPPUBReportTPLMaster.Oid;
                        }
                        tempZPPUBAUDZJBB_SearchClass.ZPPUBReportTPLMaster = curos.GetObjectByKey<ZPPUBReportTPLMaster>(ZPPUBReportTPLMasterOid);
                    }
                    // Rows are keyed by report type and code with ordinal comparison, for example
                    // "Z^1001". If two rows share a key, the first one is kept.
                    Dictionary<string, AuditReport> listAUDZJBB = new Dictionary<string, AuditReport>(StringComparer.Ordinal);
                    foreach (AuditReport curZPPUBAUDZJBB in tempZPPUBAUDZJBB_SearchClass.ZPPUBAUDZJBBs)
                    {
                        string tempStr = curZPPUBAUDZJBB.Code;
                        EnumReportType enumCurItemctyep = curZPPUBAUDZJBB.ReportType;
                        tempStr = enumCurItemctyep.ToString() + "^" + tempStr;
                        if (!listAUDZJBB.ContainsKey(tempStr))
                        {
                            listAUDZJBB.Add(tempStr, curZPPUBAUDZJBB);
                        }
                    }
                    AuditReport tempZPPUBAUDZJBB1 = null;
                    // Template lines are read from the set's own master, which can differ from the
                    // account book's master when the set already existed.
                    Str = "ZPPUBReportTPLMaster.Oid='" + tempZPPUBAUDZJBB_SearchClass.ZPPUBReportTPLMaster.Oid + "'";
                    XPCollection<ZPPUBReportTPL> tempXPView1 = new XPCollection<ZPPUBReportTPL>(((XPObjectSpace)curos).Session, CriteriaOperator.Parse(Str));
                    foreach (ZPPUBReportTPL curZPPUBReportTPL in tempXPView1)
                    {
                        string tempStr = curZPPUBReportTPL.Code;
                        EnumReportType enumCurItemctyep = curZPPUBReportTPL.ReportType;
                        tempStr = enumCurItemctyep.ToString() + "^" + tempStr;
                        // A template line with no matching row gets a new row linked to the set.
                        // It is added to the dictionary, so a duplicate template key creates only
                        // one row, and every matched or new row takes its Kmmc from the template.
                        if (!listAUDZJBB.ContainsKey(tempStr))
                        {
                            tempZPPUBAUDZJBB1 = curos.CreateObject<AuditReport>();
                            tempZPPUBAUDZJBB1.ZPPUBReportTPL = curZPPUBReportTPL;
                            tempZPPUBAUDZJBB1.HYPJZ = curZPPUBReportTPL.HYPJZ;
                            tempZPPUBAUDZJBB1.ZPPUBAUDZJBB_SearchClass = tempZPPUBAUDZJBB_SearchClass;
                            listAUDZJBB.Add(tempStr, tempZPPUBAUDZJBB1);
                        }
                        else
                        {
                            tempZPPUBAUDZJBB1 = listAUDZJBB[tempStr];
                        }
                        tempZPPUBAUDZJBB1.Kmmc = curZPPUBReportTPL.Kmmc;
                    }

                    // Each year commits on its own, so the years already processed stay saved if a
                    // later year throws.
                    curos.CommitChanges();
                }



                #endregion
                return true;
            }

            else if (funID == "BBZBFX_ChartXX")//BBZBFX_ChartXX
            {
                // Chart settings for the report indicator analysis. A master chart type of None
                // falls back to Bar. The argument member is the fixed "YueStr", and the value
                // member and caption come from the search class. The set must have a template
                // master, or the property read throws.
                ZPPUBAUDBBZBFX_SearchClass curZPPUBAUDZBFX_SearchClass = (ZPPUBAUDBBZBFX_SearchClass)para1;
                DevExpress.ExpressApp.ChartType ChartType = curZPPUBAUDZBFX_SearchClass.ZPPUBCWZBMBMaster.ChartType;
                if (ChartType == DevExpress.ExpressApp.ChartType.None)
                {
                    ChartType = DevExpress.ExpressApp.ChartType.Bar;
                }
                result1 = ChartType;
                result2 = curZPPUBAUDZBFX_SearchClass.ZPPUBCWZBMBMaster.Name;
                result3 = "YueStr";
                result4 = curZPPUBAUDZBFX_SearchClass.ValueMember;
                result5 = curZPPUBAUDZBFX_SearchClass.MemberCaption;
                return true;
            }
            else if (funID == "ZBFX_ChartXX")//ZBFX_ChartXX
            {
                // Same chart contract as the branch above, read from the indicator master of the
                // other analysis search class.
                ZPPUBAUDZBFX_SearchClass curZPPUBAUDZBFX_SearchClass = (ZPPUBAUDZBFX_SearchClass)para1;
                DevExpress.ExpressApp.ChartType ChartType = curZPPUBAUDZBFX_SearchClass.ZPPUBZBFXMaster.ChartType;
                if (ChartType == DevExpress.ExpressApp.ChartType.None)
                {
                    ChartType = DevExpress.ExpressApp.ChartType.Bar;
                }
                result1 = ChartType;
                result2 = curZPPUBAUDZBFX_SearchClass.ZPPUBZBFXMaster.Name;
                result3 = "YueStr";
                result4 = curZPPUBAUDZBFX_SearchClass.ValueMember;
                result5 = curZPPUBAUDZBFX_SearchClass.MemberCaption;
                return true;
            }
            else if (funID == "Del_ZZJBB")//Del_ZZJBB
            {
                // para1 is a list of selected report sets. The ratio rows of all of them are
                // deleted in one call, filtered by set Oid, while the sets and their report rows
                // are left as they are.
                System.Collections.IList ColZPPUBAUDZJBB_SearchClass = (System.Collections.IList)para1;
                ArrayList ArrayOid = new ArrayList();
                foreach (ZPPUBAUDZJBB_SearchClass curZPPUBAUDZJBB_SearchClass in ColZPPUBAUDZJBB_SearchClass)
                {
                    ArrayOid.Add(curZPPUBAUDZJBB_SearchClass.Oid);
                }

                CriteriaOperator criteria = new InOperator("ZPPUBAUDZJBB_SearchClass.Oid", ArrayOid);
                ZPUtilsSession.ZPFastDelDb(typeof(AuditReportRatio), criteria);

                return true;
            }
            else if (funID == "ZJBBFX_KM")//ZJBBFX_KM
            {
                // If the ratio row has no template line, the branch returns true with the results
                // unset. Otherwise result1 gets the template's Kmmc, and result2 and result3 both
                // get End_Year.
                AuditReportRatio curZPPUBAUDZJBBFX = (AuditReportRatio)para1;

                #region 代码段
                if (curZPPUBAUDZJBBFX.ZPPUBReportTPL == null)
                {
                    return true;
                }
                result1 = curZPPUBAUDZJBBFX.ZPPUBReportTPL.Kmmc;
                result2 = curZPPUBAUDZJBBFX.End_Year;
                result3 = curZPPUBAUDZJBBFX.End_Year;
                #endregion
                return true;
            }

            else if (funID == "ZBFX_DB_KM")//ZBFX_DB_KM
            {
                // Collects expression text from the indicator master's items into one string where
                // each entry ends in "|". Items without a master or with empty BDS contribute
                // nothing.
                ZPPUBAUDZBFX_DB curZPPUBAUDZBFX_DB = (ZPPUBAUDZBFX_DB)para1;

                #region 代码段
                string tempZPPUBAUDZBFXBigMemo = string.Empty;
                if (curZPPUBAUDZBFX_DB.ZPPUBZBFXMaster == null)
                {
                    return true;
                }
                if (curZPPUBAUDZBFX_DB.ZPPUBZBFXMaster != null)
                {
                    foreach (ZPPUBZBFXitem curZPPUBZBFXitem in curZPPUBAUDZBFX_DB.ZPPUBZBFXMaster.ZPPUBZBFXitems)
                    {
                        if (!string.IsNullOrEmpty(curZPPUBZBFXitem.BDS))
                        {
                            // Items below Multiple add their whole BDS. Two such items with BDS
                            // "x" and "y" give "x|y|".
                            if (curZPPUBZBFXitem.ZBFXLX < EnumAudZBFXLX.Multiple)
                            {
                                tempZPPUBAUDZBFXBigMemo += curZPPUBZBFXitem.BDS + "|";
                            }
                            else if (curZPPUBZBFXitem.ZBFXLX == EnumAudZBFXLX.Multiple)
                            {
                                string[] arrcurStr1;

                                // Multiple items are split at each ")", and every non-empty piece
                                // is reduced with ZPGetMSStrStart and ZPGetMSBegToStr on ",". Only
                                // pieces that are still non-empty afterwards are appended.
                                arrcurStr1 = curZPPUBZBFXitem.BDS.Trim().Split(')');
                                foreach (string TempSearchCol in arrcurStr1)
                                {
                                    string arrcurStr2 = TempSearchCol;
                                    if (!string.IsNullOrEmpty(arrcurStr2))
                                    {
                                        arrcurStr2 = ZPUtils.ZPGetMSStrStart(arrcurStr2, ",");
                                        arrcurStr2 = ZPUtilsCore.ZPGetMSBegToStr(arrcurStr2, ",");
                                        arrcurStr2 = arrcurStr2.Replace(")", "");
                                        if (!string.IsNullOrEmpty(arrcurStr2))
                                        {
                                            tempZPPUBAUDZBFXBigMemo += arrcurStr2 + "|";
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // result2 and result3 both carry the row's Year, the same pattern as the ratio
                // branch above.
                result1 = tempZPPUBAUDZBFXBigMemo;
                result2 = curZPPUBAUDZBFX_DB.Year;
                result3 = curZPPUBAUDZBFX_DB.Year;
                #endregion
                return true;
            }
            else if (funID == "ZJBB_DNFX")//ZJBB_DNFX
            {
                // Delegates to the book analysis run, and para1 must be a boxed bool.
                ZPUtilsaudBBFX.RunBookAnalysis((bool)para1);
                return true;
            }
            else if (funID == "ZBFX_DB_DNFX")//ZBFX_DB_DNFX
            {
                // para1 and para2 are boxed bools passed straight to the multi-year indicator
                // analysis.
                bool isQS = (bool)para1;
                bool isLogin = (bool)para2;
                ZPUtilsaudBBFX.RunMultiYearIndicatorAnalysis(isQS, isLogin);
                return true;
            }
            else if (funID == "Get_ZBFX")//Get_ZBFX
            {
                // Returns the caption rows of an indicator search class. They are populated only
                // if DoSearch has run on that instance.
                ZPPUBAUDZBFX_SearchClass curZPPUBAUDZBFX_SearchClass = (ZPPUBAUDZBFX_SearchClass)para1;
                result1 = curZPPUBAUDZBFX_SearchClass.XPZPPUBDTCaptionThrees;
                return true;
            }
            else if (funID == "Show_HYBB_SJFH")//Show_HYBB_SJFH
            {
                // Get_XM_SHQ_QX runs first, and its return value is not used. The link is reloaded
                // into a new object space by Oid, so the popup detail view edits its own copy,
                // separate from the calling view's object space.
                ZPUtilsCore.Get_XM_SHQ_QX(typeof(ZPPUBAUDGZDG));
                IObjectSpace os = Application.CreateObjectSpace();
                AuditDocumentLink curObj = (AuditDocumentLink)para1;
                curObj = os.GetObjectByKey<AuditDocumentLink>(curObj.Oid);
                ShowViewParameters svp = new ShowViewParameters();
                svp.CreatedView = Application.CreateDetailView(os, "ZPPUBBZDJSHBase_DetailView", true, curObj);
                svp.CreatedView.Tag = typeof(AuditDocumentLink);
                XafUtils.ZPPopupDVView(svp);
                Application.ShowViewStrategy.ShowView(svp, new ShowViewSource(null, null));
                return true;
            }
            else if (funID == "Dbl_ZJBB_LV")
            {
                // Double-click handler for the report-set list. Setting CreatedView to null when
                // nothing is selected leaves the action with no view to open.
                ListView curLV = (ListView)para1;
                ActionBaseEventArgs curZPSV = (ActionBaseEventArgs)para2;
                ZPPUBAUDZJBB_SearchClass curObj = (ZPPUBAUDZJBB_SearchClass)ZPUtilsCore.CurrentObj(curLV);
                if (ZPUtilsCore.ZPTestObjNull(curObj))
                {
                    curZPSV.ShowViewParameters.CreatedView = null;
                    return true;
                }
                IObjectSpace os = ZpmainRemoteClient.ZPApplication.CreateObjectSpace();
                // The set is reloaded by Oid into a new object space, so the detail view below
                // does not share the list view's object space.
                curObj = os.GetObjectByKey<ZPPUBAUDZJBB_SearchClass>(curObj.Oid);
                // Fewer than 5 balance-sheet rows is treated as "not built". The rows are rebuilt,
                // and the object is fetched again in a new object space so the view sees the new
                // rows.
                if (curObj.SearchClassResultZC.Count < 5)
                {
                    ZPUtilsaudBB.RebuildReportLines(true, curObj);
                    os = ZpmainRemoteClient.ZPApplication.CreateObjectSpace();
                    curObj = os.GetObjectByKey<ZPPUBAUDZJBB_SearchClass>(curObj.Oid);
                }

                curZPSV.ShowViewParameters.CreatedView = Application.CreateDetailView(os, "ZPPUBAUDZJBB_SearchClass_DetailView_WS", true, curObj);
                XafUtils.ZPPopupDVView(curZPSV.ShowViewParameters);
                ((DetailView)curZPSV.ShowViewParameters.CreatedView).ViewEditMode = DevExpress.ExpressApp.Editors.ViewEditMode.View;
                return true;
            }
            else if (funID == "Dbl_GX_ZJBB_LV")
            {
                // Variant of the double-click above that lists the Q-type rows of the chosen set
                // instead of opening a detail view.
                ListView curLV = (ListView)para1;
                ActionBaseEventArgs curZPSV = (ActionBaseEventArgs)para2;
                ZPPUBAUDZJBB_SearchClass curObj = (ZPPUBAUDZJBB_SearchClass)ZPUtilsCore.CurrentObj(curLV);
                if (ZPUtilsCore.ZPTestObjNull(curObj))
                {
                    curZPSV.ShowViewParameters.CreatedView = null;
                    return true;
                }
                IObjectSpace os = ZpmainRemoteClient.ZPApplication.CreateObjectSpace();
                curObj = os.GetObjectByKey<ZPPUBAUDZJBB_SearchClass>(curObj.Oid);
                // After a rebuild, this variant re-reads the set in the same object space instead
                // of creating a new one.
                if (curObj.SearchClassResultZC.Count < 5)
                {
                    ZPUtilsaudBB.RebuildReportLines(true, curObj);
                    curObj = os.GetObjectByKey<ZPPUBAUDZJBB_SearchClass>(curObj.Oid);
                }
                // Clearing CreatedView stops the action from showing its own view, because
                // ShowListObject opens the list itself.
                curZPSV.ShowViewParameters.CreatedView = null;
                Str = string.Format("[ZPPUBAUDZJBB_SearchClass]='{0}' && [ZPPUBReportTPL.ReportType]='Q'", curObj.Oid);
                XafUtils.ShowListObject(null, typeof(AuditReport), "ZPPUBAUDZJBB_GX_JXPJ_ListView", Str, false, true);
                return true;
            }

            else if (funID == "HYBB_Make")//HYBB_Make
            {
                // para1 is the project Oid as a boxed Guid, and para2/para3 the year and month,
                // all passed unchanged to the style builder.
                Guid ZPPUBDBCWCXOid = (Guid)para1;
                ushort cur_year = (ushort)para2;
                ushort cur_month = (ushort)para3;

                #region 处理报表样式

                ZPUtilsaudBB.MakeHYBBZPPUBGZDGTPLItem(ZPPUBDBCWCXOid, cur_year, cur_month);
                #endregion

                return true;
            }

            else if (funID == "Get_BBZBFX")//Get_BBZBFX
            {
                // This branch and the next three each return XPZPPUBDTCaptionThrees from a
                // different search or analysis class, and each depends on that object having been
                // searched already.
                ZPPUBAUDBBZBFX_SearchClass curZPPUBAUDBBZBFX_SearchClass = (ZPPUBAUDBBZBFX_SearchClass)para1;
                result1 = curZPPUBAUDBBZBFX_SearchClass.XPZPPUBDTCaptionThrees;
                return true;
            }

            else if (funID == "Get_XDFK_DNFX")//Get_XDFK_DNFX
            {
                ZPPUBAUDXDFK_DNFX_SearchClass curZPPUBAUDXDFK_DNFX_SearchClass = (ZPPUBAUDXDFK_DNFX_SearchClass)para1;
                result1 = curZPPUBAUDXDFK_DNFX_SearchClass.XPZPPUBDTCaptionThrees;
                return true;
            }
            else if (funID == "Get_XDFK_HX")//Get_XDFK_HX
            {
                ZPPUBAUDXDFK_HX curZPPUBAUDXDFK_HX = (ZPPUBAUDXDFK_HX)para1;
                result1 = curZPPUBAUDXDFK_HX.XPZPPUBDTCaptionThrees;
                return true;
            }

            else if (funID == "Get_DNBBFX")//Get_DNBBFX
            {
                ZPPUBAUDZJBBDNFX_SearchClass curZPPUBAUDZJBBDNFX_SearchClass = (ZPPUBAUDZJBBDNFX_SearchClass)para1;
                result1 = curZPPUBAUDZJBBDNFX_SearchClass.XPZPPUBDTCaptionThrees;
                return true;
            }
            else if (funID == "Dbl_ZJBB")//Dbl_ZJBB
            {
                ListView curLV = (ListView)para1;
                ActionBaseEventArgs curZPSV = (ActionBaseEventArgs)para2;
                // Double-click on a report row opens the subject summary only for rows whose
                // ReportXMSX is 空 and that have a Kmmc. Every other row yields no view.
                AuditReport curObj = (AuditReport)ZPUtilsCore.CurrentObj(curLV);
                if (ZPUtilsCore.ZPTestObjNull(curObj))
                {
                    curZPSV.ShowViewParameters.CreatedView = null;
                    return true;
                }
                if (curObj.ReportXMSX != EnumReportXMSX.空)
                {
                    curZPSV.ShowViewParameters.CreatedView = null;
                    return true;
                }
                if (string.IsNullOrEmpty(curObj.Kmmc))
                {
                    curZPSV.ShowViewParameters.CreatedView = null;
                    return true;
                }
                ZPAUDAccountBook pAcc = AuditUtils.Get_ZPAUDAccountBook(null);
                // The summary covers the account book's audit end year as both start and end year,
                // with month 12 and an empty extra filter.
                curZPSV.ShowViewParameters.CreatedView = ZPUtilsFunOpen.ZPAUD_DisKMHZCX(pAcc, curObj.Kmmc, pAcc.AuditEndYear, pAcc.AuditEndYear,
                    (ushort)12, "", true);
                // The helper can return no view. The branch returns before the popup and read-only
                // setup, which need a view.
                if (curZPSV.ShowViewParameters.CreatedView == null)
                {
                    return true;
                }
                XafUtils.ZPPopupDVView(curZPSV.ShowViewParameters, EnumXAFWin.Listwin);
                ((DetailView)curZPSV.ShowViewParameters.CreatedView).ViewEditMode = DevExpress.ExpressApp.Editors.ViewEditMode.View;
                return true;
            }
            else if (funID == "PZ_LCTJ")//PZ_LCTJ
            {
                // Builds criteria text matching the voucher of the selected cash-flow line by
                // account book, year, month and OldPZH. It is returned as a string in result1 and
                // is not run here.
                CashFlowVoucherLine curZPPUBAUDXJLLDJDD = (CashFlowVoucherLine)ZPUtilsCore.CurrentObj((ListView)para1);

                Str = string.Format("ZPAUDAccountBook.Oid='{0}' && Year={1} && Month={2} && OldPZH='{3}' ",
                    curZPPUBAUDXJLLDJDD.ZPPUBAUDXJLL.ZPAUDAccountBookOid, curZPPUBAUDXJLLDJDD.Year, curZPPUBAUDXJLLDJDD.Month, curZPPUBAUDXJLLDJDD.OldPZH);
                result1 = Str;
                return true;
            }
            else if (funID == "GetXJLLValue")//GetXJLLValue
            {
                // All five parameters go straight to the value calculator, and the decimal comes
                // back as text formatted in the current culture.
                decimal tempdeCurYue = ZPUtilsaudXJLL.GetXJLLValue((string)para1, (EnumBDSDTCal)para2, (string)para3, (string)para4, (string)para5);


                result1 = tempdeCurYue.ToString();
                return true;
            }

            else if (funID == "XJLL_Make")//XJLL_Make
            {
                // Builds the cash-flow statement for the year given as a boxed ushort in para1.
                ushort curYear = (ushort)para1;
                ZPUtilsaudXJLL.ZPPUBAUDXJLL_Make(curYear);
                return true;
            }
            else if (funID == "GetHYBBValue")//GetHYBBValue
            {
                // Same string-result contract as GetXJLLValue, computed by the report-set
                // calculator.
                decimal tempdeCurYue = ZPUtilsaudBB.GetHYBBValue((string)para1, (EnumBDSDTCal)para2, (string)para3, (string)para4, (string)para5);
                result1 = tempdeCurYue.ToString();
                return true;
            }

            else if (funID == "GetZJBBOid")//GetZJBBOid
            {
                // Looks up the report set for the global audit end year in the caller's object
                // space and returns its Oid. GetZJBBOidYear does the same for the year given in
                // para2.
                ZPPUBAUDZJBB_SearchClass tempZPPUBAUDZJBB_SearchClass = ZPUtilsaudBB.Get_ZPPUBAUDZJBB_SearchClass((IObjectSpace)para1, GVar.SVar.ZPAUDAccountEndYear);
                result1 = tempZPPUBAUDZJBB_SearchClass.Oid;
                return true;
            }
            else if (funID == "GetZJBBOidYear")//GetZJBBOidYear
            {
                IObjectSpace curos = (IObjectSpace)para1;
                ushort EndYear = (ushort)para2;
                ZPPUBAUDZJBB_SearchClass tempZPPUBAUDZJBB_SearchClass = ZPUtilsaudBB.Get_ZPPUBAUDZJBB_SearchClass(curos, EndYear);
                result1 = tempZPPUBAUDZJBB_SearchClass.Oid;
                return true;
            }
            else if (funID == "OpenSC_HYBBSC_Pro")//OpenSC_HYBBSC_Pro
            {
                // para1 carries the view parameters, para2 a bool and para3 the detail view ID,
                // all passed through to the same opener that ZPRun_NAV uses.
                ShowViewParameters curZPSV = (ShowViewParameters)para1;
                bool isHB = (bool)para2;
                string curFullDVname = (string)para3;
                ZPUtilsaudBB.OpenSC_HYBBSC_Pro(curZPSV, isHB, curFullDVname);
                return true;
            }
            else if (funID == "ZPPUBAUDXJLL_GL")//ZPPUBAUDXJLL_GL
            {
                // Filters the parent cash-flow statement by subject code, then switches the UI to
                // tab 1 through the ModulepubBB module.
                string curid = (string)para1;
                ZPPUBAUDXJLLItem curZPPUBAUDXJLLItem = (ZPPUBAUDXJLLItem)para2;
                string kmdmStr = string.Empty;
                // With id "1", the codes of every sibling item that has a cash-flow item are
                // gathered once each, for example "1001|1002|". With any other id, only this
                // item's KMDM is used.
                if (curid == "1")
                {
                    #region 现金流量项目

                    // With id "1", a current item without a cash-flow item shows a message and
                    // applies no filter.
                    if (curZPPUBAUDXJLLItem.ZPPUBXJLL == null)
                    {
                        ZPUtilsCore.ZPShowErrMessage("当前记录没有设置现金流量项目！");
                        return true;
                    }

                    foreach (ZPPUBAUDXJLLItem curbz in curZPPUBAUDXJLLItem.ZPPUBAUDXJLL.ZPPUBAUDXJLLItems)
                    {
                        if (curbz.ZPPUBXJLL != null && !kmdmStr.Contains(curbz.KMDM + "|"))
                        {
                            kmdmStr += curbz.KMDM + "|";
                        }
                    }

                    #endregion
                }
                else
                {
                    kmdmStr = curZPPUBAUDXJLLItem.KMDM;
                }

                // The code list is turned into criteria on KMDMCode and applied through Do_Filter
                // on the parent statement.
                string curCriteriastr = ZPUtils.ZPStringToCriteria(kmdmStr, "KMDMCode");
                curZPPUBAUDXJLLItem.ZPPUBAUDXJLL.Do_Filter(curCriteriastr);
                ZPUtilsFun.ZP_GetObject(EnumDll.ModulepubBB, "SelectTabIndex", 1);
                return true;
            }
            else if (funID == "CWJK_SCBB")//CWJK_SCBB
            {
                // Monthly report set with cutoff mode eight for pyear/pmonth. When isShow is true,
                // its existing rows are deleted and committed first, and the set gets its rows
                // from the template again, as a new set does, before the recalculation below.
                ushort pyear = (ushort)para1;
                // para1/para2 are the period as boxed ushorts, and para3 is the rebuild flag. This
                // branch uses its own object space.
                ushort pmonth = (ushort)para2;
                bool isShow = (bool)para3;
                IObjectSpace curos = ZpmainRemoteClient.ZPApplication.CreateObjectSpace();
                ZPAUDAccountBook tempZPAUDAccountBook = curos.GetObjectByKey<ZPAUDAccountBook>(GVar.SVar.CurrentZPAUDAccountBookOid);

                // Combines the current project and account-book condition with cutoff mode 8 and
                // the exact period.
                Str = ZPUtilsAudALL.Get_Current_CWCX_Account_TJ() + " && KJQJMode=8"
                        + " && End_Year=" + pyear + " && End_Month=" + pmonth + "";
                ZPPUBAUDZJBB_SearchClass tempZPPUBAUDZJBB_SearchClass = curos.FindObject<ZPPUBAUDZJBB_SearchClass>(CriteriaOperator.Parse(Str));

                #region 代码段
                // The flag is taken before a new set is created, so it records whether rows must
                // be generated, whether for a missing set or a rebuild.
                bool makeLines = tempZPPUBAUDZJBB_SearchClass == null || isShow;
                if (tempZPPUBAUDZJBB_SearchClass != null)
                {

                    if (isShow)
                    {
                        Str = "ZPPUBAUDZJBB_SearchClass='" + tempZPPUBAUDZJBB_SearchClass.Oid + "'";
                        // Deleting through the session and committing at once means the old rows
                        // are gone even if the later steps fail.
                        XPCollection deleteObjs = new XPCollection(((XPObjectSpace)curos).Session, typeof(AuditReport), CriteriaOperator.Parse(Str));
                        ((XPObjectSpace)curos).Session.Delete(deleteObjs);
                        curos.CommitChanges();
                    }
                }
                if (tempZPPUBAUDZJBB_SearchClass == null)
                {
                    tempZPPUBAUDZJBB_SearchClass = curos.CreateObject<ZPPUBAUDZJBB_SearchClass>();
                    tempZPPUBAUDZJBB_SearchClass.End_Year = pyear;
                    tempZPPUBAUDZJBB_SearchClass.End_Month = pmonth;
                    tempZPPUBAUDZJBB_SearchClass.KJQJMode = AuditCutoffMode.eight;
                    tempZPPUBAUDZJBB_SearchClass.ZPPUBReportTPLMaster = curos.GetObjectByKey<ZPPUBReportTPLMaster>(AuditUtils.Get_ZPPUBMBGroup(tempZPAUDAccountBook).ZPPUBReportTPLMaster.Oid);
                }
                // A new set, or one whose rows were just deleted, gets one report row per template
                // line of the account book's template master.
                if (makeLines)
                {
                    Str = "ZPPUBReportTPLMaster.Oid='" + AuditUtils.Get_ZPPUBMBGroup(tempZPAUDAccountBook).ZPPUBReportTPLMaster.Oid + "'";
                    XPCollection<ZPPUBReportTPL> tempXPView1 = new XPCollection<ZPPUBReportTPL>(((XPObjectSpace)curos).Session, CriteriaOperator.Parse(Str));
                    foreach (ZPPUBReportTPL curZPPUBReportTPL in tempXPView1)
                    {
                        AuditReport tempZPPUBAUDZJBB1 = curos.CreateObject<AuditReport>();
                        tempZPPUBAUDZJBB1.ZPPUBReportTPL = curZPPUBReportTPL;
                        tempZPPUBAUDZJBB1.Kmmc = curZPPUBReportTPL.Kmmc;
                        tempZPPUBAUDZJBB1.HYPJZ = curZPPUBReportTPL.HYPJZ;
                        tempZPPUBAUDZJBB1.ZPPUBAUDZJBB_SearchClass = tempZPPUBAUDZJBB_SearchClass;

                    }
                    curos.CommitChanges();
                }
                #region 代码段

                // The same system flag goes to every recalculation pass.
                bool ISSBNCQM = ZpmainRemoteClient.sys_ZPPUBSignClass.ISSBNCQM;

                // 重新运算 runs before the 仅确认期初修改 passes, and these
                // passes run in this order.
                ZPUtilsaudBBCal.ZJBB_DoRecal(EnumYSMode.重新运算, tempZPPUBAUDZJBB_SearchClass, ISSBNCQM, true);

                ZPUtilsaudBBCal.ZJBB_DoRecal(EnumYSMode.仅确认期初修改, tempZPPUBAUDZJBB_SearchClass, ISSBNCQM, true);
                ZPUtilsaudBBCal.ZJBB_DoRecal(EnumYSMode.仅确认期初修改, tempZPPUBAUDZJBB_SearchClass, ISSBNCQM, true);
                // This commit saves the changes still pending in this branch's object space after
                // the passes.
                curos.CommitChanges();

                #endregion
                #endregion
                return true;
            }
            else if (funID == "CWJK_SCBNBB")//CWJK_SCBNBB
            {
                // Year-end counterpart of CWJK_SCBB. It runs the same three passes on the set for
                // para1's year in the caller's object space, and it does not commit here.
                ushort curyear = (ushort)para1;
                IObjectSpace curos = (IObjectSpace)para2;
                bool ISSBNCQM = ZpmainRemoteClient.sys_ZPPUBSignClass.ISSBNCQM;
                ZPPUBAUDZJBB_SearchClass tempZPPUBAUDZJBB_SearchClass = ZPUtilsaudBB.Get_ZPPUBAUDZJBB_SearchClass(curos, curyear);

                ZPUtilsaudBBCal.ZJBB_DoRecal(EnumYSMode.重新运算, tempZPPUBAUDZJBB_SearchClass, ISSBNCQM, true);

                ZPUtilsaudBBCal.ZJBB_DoRecal(EnumYSMode.仅确认期初修改, tempZPPUBAUDZJBB_SearchClass, ISSBNCQM, true);
                ZPUtilsaudBBCal.ZJBB_DoRecal(EnumYSMode.仅确认期初修改, tempZPPUBAUDZJBB_SearchClass, ISSBNCQM, true);
                return true;
            }
            #endregion
            return false;
        }
        #endregion

        
        #region ZPRun_NAV

        /// <summary>
        /// Opens views by view ID. para1 is the module enum, and a true result from
        /// ModelView_Test_Acc_New ends the call as handled before any view-specific branch runs.
        /// </summary>
        public override bool ZPRun_NAV(object curZPPUBFunAll, string funID, string detailViewID, object para1, object para2, object para3, object para4, object para5)
        {
            AppEnumViewSSMK pMK1 = (AppEnumViewSSMK)para1;
            if (AuditUtils.ModelView_Test_Acc_New(detailViewID, pMK1))
            {
                return true;
            }

            if (detailViewID == "ZPPUBAUDZJBB_SearchClass_DetailView")
            {
                // This ID and the three other report-set detail views below all go to
                // OpenSC_HYBBSC_Pro with no view parameters, passing their own view ID.
                ZPUtilsaudBB.OpenSC_HYBBSC_Pro(null, false, detailViewID);
                return true;
            }
            else if (detailViewID == "ZPPUBAUDZJBB_SearchClass_DetailView_WS")
            {
                ZPUtilsaudBB.OpenSC_HYBBSC_Pro(null, false, detailViewID);
                return true;
            }
            else if (detailViewID == "ZPPUBAUDZJBB_HYZB_JXPJ_ListView")
            {
                // The ratio list requires the account book's template group to have a subject
                // template master. It then shows the Q-type rows with ReportZBType 4 from the
                // end-year report set.
                IObjectSpace os = this.Application.CreateObjectSpace();
                ZPAUDAccountBook pAcc = AuditUtils.Get_ZPAUDAccountBook(null);
                if (AuditUtils.Get_ZPPUBMBGroup(pAcc).ZPPUBSubjectTPLMaster == null
                    || AuditUtils.Get_ZPPUBMBGroup(pAcc).ZPPUBSubjectTPLMaster.Oid == Guid.Empty)
                {
                    ZPUtilsCore.ZPShowErrMessage("请先执行【工作模版组合】，选择“对应科目对照模版”");
                    return true;
                }
                ZPPUBAUDZJBB_SearchClass curZPPUBAUDZJBB_SearchClass = ZPUtilsaudBB.Get_ZPPUBAUDZJBB_SearchClass(os, GVar.SVar.ZPAUDAccountEndYear);
                string Str = string.Format("[ZPPUBAUDZJBB_SearchClass]='{0}' && [ZPPUBReportTPL.ReportType]='Q' && [ZPPUBReportTPL.ReportZBType]=4 ", curZPPUBAUDZJBB_SearchClass.Oid);
                XafUtils.ShowListObject(os, typeof(AuditReport), detailViewID, Str, false, true);
                return true;
            }
            else if (detailViewID == "ZPPUBAUDZJBB_GX_JXPJ_ListView")
            {
                // Same precondition as the previous branch, but the list shows every Q-type row of
                // the end-year set, without the ReportZBType filter.
                IObjectSpace os = this.Application.CreateObjectSpace();
                ZPAUDAccountBook pAcc = AuditUtils.Get_ZPAUDAccountBook(null);
                if (AuditUtils.Get_ZPPUBMBGroup(pAcc).ZPPUBSubjectTPLMaster == null
                    || AuditUtils.Get_ZPPUBMBGroup(pAcc).ZPPUBSubjectTPLMaster.Oid == Guid.Empty)
                {
                    ZPUtilsCore.ZPShowErrMessage("请先执行【工作模版组合】，选择“对应科目对照模版”");
                    return true;
                }
                ZPPUBAUDZJBB_SearchClass curZPPUBAUDZJBB_SearchClass = ZPUtilsaudBB.Get_ZPPUBAUDZJBB_SearchClass(os, GVar.SVar.ZPAUDAccountEndYear);
                string Str = string.Format("[ZPPUBAUDZJBB_SearchClass]='{0}' && [ZPPUBReportTPL.ReportType]='Q' ", curZPPUBAUDZJBB_SearchClass.Oid);
                XafUtils.ShowListObject(os, typeof(AuditReport), detailViewID, Str, false, true);
                return true;
            }
            else if (detailViewID == "ZPPUBAUDZJBB_SearchClass_DetailView_YS")
            {
                ZPUtilsaudBB.OpenSC_HYBBSC_Pro(null, false, detailViewID);
                return true;
            }
            else if (detailViewID == "ZPPUBAUDZJBB_SearchClass_DetailView_JC")
            {
                ZPUtilsaudBB.OpenSC_HYBBSC_Pro(null, false, detailViewID);
                return true;
            }
            else if (detailViewID == "ZPPUBAUDZJBB_SearchClass_DetailView_HBSB")
            {
                // The same precondition applies here. The end-year set is searched before its
                // detail view is created, so the view opens on current results and read-only.
                IObjectSpace os = this.Application.CreateObjectSpace();
                ZPAUDAccountBook pAcc = AuditUtils.Get_ZPAUDAccountBook(null);
                if (AuditUtils.Get_ZPPUBMBGroup(pAcc).ZPPUBSubjectTPLMaster == null
                    || AuditUtils.Get_ZPPUBMBGroup(pAcc).ZPPUBSubjectTPLMaster.Oid == Guid.Empty)
                {
                    ZPUtilsCore.ZPShowErrMessage("请先执行【工作模版组合】，选择“对应科目对照模版”");
                    return true;
                }
                ZPPUBAUDZJBB_SearchClass curZPPUBAUDZJBB_SearchClass = ZPUtilsaudBB.Get_ZPPUBAUDZJBB_SearchClass(os, GVar.SVar.ZPAUDAccountEndYear);
                curZPPUBAUDZJBB_SearchClass.DoSearch();
                ShowViewParameters svp = new ShowViewParameters();
                svp.CreatedView = Application.CreateDetailView(os, detailViewID, true, curZPPUBAUDZJBB_SearchClass);
                ((DetailView)svp.CreatedView).ViewEditMode = DevExpress.ExpressApp.Editors.ViewEditMode.View;
                XafUtils.ZPPopupDVView(svp);
                Application.ShowViewStrategy.ShowView(svp, new ShowViewSource(null, null));
                return true;
            }

            else if (detailViewID.StartsWith("ZPPUBAUDZBFX_SearchClass_DetailView"))
            {
                IObjectSpace os = ZpmainRemoteClient.ZPApplication.CreateObjectSpace();
                ZPPUBAUDZBFX_SearchClass curZPPUBAUDZBFX_SearchClass = os.CreateObject<ZPPUBAUDZBFX_SearchClass>();
                // If the function names an indicator master, it is loaded and searched, and any
                // exception there is swallowed, so the window still opens with whatever state was
                // reached. Otherwise the function's Criteria text is passed on for choosing a
                // master.
                if (((ZPPUBFunAll)curZPPUBFunAll).ZPPUBZBFXMaster != Guid.Empty)
                {
                    try
                    {
                        curZPPUBAUDZBFX_SearchClass.ZPPUBZBFXMaster = os.GetObjectByKey<ZPPUBZBFXMaster>(((ZPPUBFunAll)curZPPUBFunAll).ZPPUBZBFXMaster);
                        curZPPUBAUDZBFX_SearchClass.DoSearch();
                    }
                    catch
                    {
                    }
                }
                else
                {
                    curZPPUBAUDZBFX_SearchClass.ZBFXMastercriteriastr = ((ZPPUBFunAll)curZPPUBFunAll).Criteria;
                }

                XafUtils.ShowObject(os, curZPPUBAUDZBFX_SearchClass, EnumXAFWin.Editwin);
                return true;
            }
            return false;
        }
        #endregion

        /// <summary>
        /// Standard component disposal: the container is disposed only when disposing is true and
        /// it exists, then the base module cleans up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Registers the core and shared modules as dependencies, so XAF loads them together with
        /// this module.
        /// </summary>
        private void InitializeComponent()
        {
            this.RequiredModuleTypes.Add(typeof(pellavelCoreModule));
            this.RequiredModuleTypes.Add(typeof(pellavel.Module.zperpshareModule));
        }
    }
}
