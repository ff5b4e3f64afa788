/*
 * Draws an audit sample of voucher lines for one account book and account-code range, and records
 * the result as a sampling run with one stored sampled line per chosen voucher line. The sampling
 * method builds a criteria string step by step from the sampling settings: period, posting state,
 * excluded codes, summary text, amount bounds and sign, voucher category, check items and a system
 * flag. It then loads the matching lines and reads the sample size and two stored values from two
 * parameter tables keyed by the population count. Lines whose year, month and original voucher
 * number already appear among earlier sampled lines for the same statistical account name are left
 * out of the pick, and the rest are chosen either at random or at a fixed step. All objects are
 * created or changed in one unit of work that is committed once in a finally block. The two
 * existence checks count earlier sampled lines for a voucher or a single line in the same scope.
 */
using System;
using System.Data.OleDb;
using DevExpress.Xpo;
using System.Windows.Forms;
using DevExpress.Data.Filtering;
using DevExpress.ExpressApp;
using DevExpress.ExpressApp.Model;
using System.Collections.Generic;
using DevExpress.ExpressApp.Xpo;
using DevExpress.ExpressApp.Security;
using DevExpress.Xpo.DB;
using DevExpress.XtraPrinting;
using DevExpress.XtraCharts;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.BandedGrid;
using ZPZT;
using pellavel;
using DevExpress.XtraEditors;
using DevExpress.XtraPrinting.Export.Pdf;
using DevExpress.XtraPrinting.Export;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.Controls;
using Audit.Module.Public;
using System.IO.Ports;
using System.Reflection;
using genFunc;
using DevExpress.ExpressApp.Utils;
using System.Security.Cryptography;
using DevExpress.ExpressApp.Editors;
using pellavel.Module;
using pellavel.Module.Public;

namespace Audit.Module.Public
{
    /// <summary>
    /// Has no fields, so its static methods keep no state between calls; the stored sampled-line
    /// table and the global current scope value are what they share.
    /// </summary>
    public class AuditVoucherSampling
    {
        /// <summary>
        /// Sets the run's source kind from the start of a view id. The prefixes are tested in order
        /// and the first match wins, so an id matching none of them leaves the existing value as it
        /// was. A null id throws on StartsWith.
        /// </summary>
        public static void SetSourceFromViewId(AuditSampleRun curZPPUBAUDCJGJ, string ViewID)
        {
            if (ViewID.StartsWith("ZPAUDVoucherMaster_DetailView"))
            {
                curZPPUBAUDCJGJ.AudPZCCLY = EnumAudPZCCLY.ZPAUDVoucherMaster;
            }
            else if (ViewID.StartsWith("ZPAUDVoucherMaster"))
            {
                curZPPUBAUDCJGJ.AudPZCCLY = EnumAudPZCCLY.ZPAUDVoucherMaster;
            }
            else if (ViewID.StartsWith("ZPAUD_MXZ"))
            {
                curZPPUBAUDCJGJ.AudPZCCLY = EnumAudPZCCLY.ZPAUD_MXZListView;
            }
            else if (ViewID.StartsWith("ZPAUD_VouItemCX"))
            {
                curZPPUBAUDCJGJ.AudPZCCLY = EnumAudPZCCLY.ZPAUD_VouItemCX;
            }
        }

        //检查指定凭证记录是否已经抽过
        public static bool ZPPUBAUDPZCC_Master_Exists(Session impSession, ZPAUDAccountBook cxZPAUDAccountBook, ZPAUDVoucherMaster objZPAUDVoucherMaster, string TJKMMC)
        {
            // Counts stored sampled lines in the global current scope and this account book whose
            // year and month equal the voucher's and whose original voucher number and statistical
            // account name equal the two ? parameters, passed in that order. The result is true
            // when at least one such line exists.
            String cxTJCriteria;
            cxTJCriteria = "ZPPUBDBCWCX='" + GVar.SVar.CurrentZPPUBDBCWCXOid + "' && "
                                        + "ZPAUDAccountBookOid='" + cxZPAUDAccountBook.Oid + "' && "
                                        + "Year=" + objZPAUDVoucherMaster.Year + " && "
                                        + "Month=" + objZPAUDVoucherMaster.Month + " && "
                                        + "OldPZH=? && "
                                        + "TJKMMC=?";
            object exAudVouPZCCCount = impSession.Evaluate(typeof(SampledVoucher)  ,CriteriaOperator.Parse("Count()"), CriteriaOperator.Parse(cxTJCriteria, objZPAUDVoucherMaster.OldPZH, TJKMMC));
            // A null result from Evaluate is handled like a zero count, so the method returns
            // false.
            if (exAudVouPZCCCount != null)
            {
                // Count() must come back boxed as an int here, because unboxing to int throws
                // InvalidCastException for any other numeric type.
                if (((int)exAudVouPZCCCount) == 0)
                {
                    return false;
                }
                return true;
            }
            return false;
        }

        //检查指定凭证记录是否已经抽过
        public static bool ZPPUBAUDPZCC_Item_Exists(IObjectSpace tmpObjectSpace, ZPAUDAccountBook cxZPAUDAccountBook, ZPAUDVoucherItem objZPAUDVoucherItem, string TJKMMC, AuditItemKind audPZCCGJLX)
        {
            // Uses the same scope as the voucher check, narrowed to one line number FLXH. The
            // voucher number is read through the line's master, so the line must have a master.
            String cxTJCriteria;
            cxTJCriteria = "ZPPUBDBCWCX='" + GVar.SVar.CurrentZPPUBDBCWCXOid + "' && "
                                        + "ZPAUDAccountBookOid='" + cxZPAUDAccountBook.Oid + "' && "
                                        + "Year=" + objZPAUDVoucherItem.Year + " && "
                                        + "Month=" + objZPAUDVoucherItem.Month + " && "
                                        + "OldPZH=? && "
                                        + "TJKMMC=?  && "
                                        + "FLXH=" + objZPAUDVoucherItem.FLXH;
            // Separates the two kinds of stored line. The ignore kind matches only rows with
            // AudPZCCGJLX 0, and any other kind matches only rows with a positive value, so a line
            // stored under one kind does not count as existing for the other.
            if (audPZCCGJLX == AuditItemKind.AudPZCYIgnore)
            {
                cxTJCriteria += " &&  AudPZCCGJLX=0";
            }
            else
            {
                cxTJCriteria += " &&  AudPZCCGJLX>0";
            }
            // The object space must be an XPObjectSpace, or the cast throws. The null and zero
            // handling is the same as in the voucher check.
            object exAudVouPZCCCount = ((XPObjectSpace)tmpObjectSpace).Session.Evaluate(typeof(SampledVoucher), CriteriaOperator.Parse("Count()"), CriteriaOperator.Parse(cxTJCriteria, objZPAUDVoucherItem.ZPAUDVoucherMaster.OldPZH, TJKMMC));
            if (exAudVouPZCCCount != null)
            {
                if (((int)exAudVouPZCCCount) == 0)
                {
                    return false;
                }
                return true;
            }
            return false;
        }


        //抽样
        public static Boolean PerformVoucherSampling(EnumAudPZCYType AudPLPZCCFS, EnumAudPZCCLY AudPZCCLY, ZPAUDAccountBook tmpZPAUDAccountBook, ZPPUBAUDCYBase curZPPUBAUDCY, String KMCode, AuditSampleRun impZPPUBAUDCJGJ, UInt16 SSYear, int sgdzs)
        {
            // Returns true only when every step below completes and the commit succeeds. It
            // returns false when the account names cannot be resolved, when the population is
            // zero, when the remaining quota is used up, or when the commit fails. An exception
            // inside the try still runs the commit and then propagates.
            String cxTJCriteria;
            String kmmc = null;
            String tjkmmc = null;
            Boolean ret = false;

            // The object space is created here to reach a data layer and a session for the
            // exclusion query. Everything this call creates or changes lives in the unit of work
            // built on that data layer, and nothing is saved until the commit in finally.
            IObjectSpace tmpDetailObjectSpace = ZpmainRemoteClient.ZPApplication.CreateObjectSpace();
            UnitOfWork uow = new UnitOfWork(((XPObjectSpace)tmpDetailObjectSpace).Session.DataLayer);

            if (tmpZPAUDAccountBook == null)
            {
                // With no book passed in, a default book is fetched. Every later step dereferences
                // the book, so this lookup has to return one.
                tmpZPAUDAccountBook = AuditUtils.Get_ZPAUDAccountBook(null);
            }

            try
            {
                //设置查询条件  
                // 按日期取数据
                if (curZPPUBAUDCY.Begin_Year == curZPPUBAUDCY.End_Year)
                {
                    // When the range starts on day 1 and ends on the last day of its end month, a
                    // whole-month filter is enough. With begin month 3, end month 5 and end day
                    // 31, the filter is Month 3 to 5 in End_Year. The last day is taken from
                    // End_Year and End_Month, so February follows leap years.
                    if (curZPPUBAUDCY.Begin_Day == 1 && curZPPUBAUDCY.End_Day == DateTime.DaysInMonth((int)curZPPUBAUDCY.End_Year, (int)curZPPUBAUDCY.End_Month))
                    {
                        cxTJCriteria = " ( Year=" + curZPPUBAUDCY.End_Year.ToString() + " &&  Month<=" + curZPPUBAUDCY.End_Month.ToString() + "  && Month>=" + curZPPUBAUDCY.Begin_Month.ToString() + ")";
                    }
                    else
                    {
                        // Within one year the middle months are strict, and the two edge months
                        // are bounded by day. If begin and end month are the same, both day
                        // bounds apply to that month.
                        cxTJCriteria = string.Format(" (Year={0} &&  ( (Month<{1} && Month>{2}) || (Month={3} && Day>={4} && (Month<{5} || Day<={6})) || (Month={5} && Day<={6} && (Month>{3} || Day>={4})) ))", curZPPUBAUDCY.End_Year, curZPPUBAUDCY.End_Month, curZPPUBAUDCY.Begin_Month, curZPPUBAUDCY.Begin_Month, curZPPUBAUDCY.Begin_Day, curZPPUBAUDCY.End_Month, curZPPUBAUDCY.End_Day);
                    }
                }
                else
                {
                    // Across years, the whole-month filter takes End_Year up to End_Month,
                    // Begin_Year from Begin_Month on, and every year strictly between.
                    if (curZPPUBAUDCY.Begin_Day == 1 && curZPPUBAUDCY.End_Day == DateTime.DaysInMonth((int)curZPPUBAUDCY.End_Year, (int)curZPPUBAUDCY.End_Month))
                    {
                        cxTJCriteria = string.Format(" ((Year={0} && Month<={1}) || (Year={2} && Month>={3}) || (Year>{2} && Year<{0}))", curZPPUBAUDCY.End_Year, curZPPUBAUDCY.End_Month, curZPPUBAUDCY.Begin_Year, curZPPUBAUDCY.Begin_Month);
                    }
                    else
                    {
                        // With partial days across years, every month strictly after the begin
                        // month or strictly before the end month is taken whole, and the two edge
                        // months are bounded by day. Begin month 11 day 20 to end month 2 day 10
                        // of the next year takes December, January, November from day 20 and
                        // February up to day 10.
                        cxTJCriteria = string.Format(" ( (Year>{0} && Year<{2}) || (Year={0} && Month>{1}) || (Year={2} && Month<{3})  || (Year={0} && Month={1} && Day>={4}) || (Year={2} && Month={3} && Day<={5}) )",
                                                        curZPPUBAUDCY.Begin_Year, curZPPUBAUDCY.Begin_Month, curZPPUBAUDCY.End_Year, curZPPUBAUDCY.End_Month, curZPPUBAUDCY.Begin_Day, curZPPUBAUDCY.End_Day);
                    }
                }
                // 账套
                cxTJCriteria = cxTJCriteria + " && " + string.Format("ZPAUDAccountBook.Oid='{0}'  ", tmpZPAUDAccountBook.Oid);
                // 是否只当前
                if (GVar.SVar.PostBZCX)
                {
                    // When the global flag is on, only lines whose voucher has PostBZ 0 or null
                    // are kept.
                    cxTJCriteria = cxTJCriteria + " && (ZPAUDVoucherMaster.PostBZ=0 || ZPAUDVoucherMaster.PostBZ is Null) ";
                }
                //取不包含的一级科目的凭证
                List<string> cxVouMasterOids;
                cxVouMasterOids = new List<string>();
                string tmpZPStrToKMDMC;
                // NODFKMCode becomes a left-anchored match on KMDM.OldCode for the End_Year chart,
                // and an empty result means nothing is excluded. The query below collects master
                // Oids, so a voucher with even one line matching those codes in the period and
                // book is later skipped whole, not only its matching line.
                tmpZPStrToKMDMC = ZPUtilsAudCX.ZPStringToKMDMCriteria(tmpZPAUDAccountBook, curZPPUBAUDCY.End_Year.ToString(), curZPPUBAUDCY.NODFKMCode, "KMDM.OldCode", EnumLikeType.Left);
                if (!String.IsNullOrEmpty(tmpZPStrToKMDMC))
                {
                    string tmpCriteria;
                    tmpCriteria = cxTJCriteria + " &&  " + tmpZPStrToKMDMC;
                    // The view fetches only the master reference, grouped by it. It runs before
                    // the account-code, amount, category and check filters are appended, so those
                    // filters do not narrow which vouchers get excluded.
                    XPView xpView1 = new XPView(((XPObjectSpace)tmpDetailObjectSpace).Session, typeof(ZPAUDVoucherItem));
                    xpView1.Properties.Add(new ViewProperty("ZPAUDVoucherMaster", SortDirection.Ascending, "ZPAUDVoucherMaster", true, true));
                    xpView1.Criteria = CriteriaOperator.Parse(tmpCriteria);
                    foreach (ViewRecord rec in xpView1)
                    {
                        // Oids are kept as strings, and each line's master Oid is later compared
                        // through ToString against this list.
                        string cxZPAUDVouMasterOid = rec["ZPAUDVoucherMaster"].ToString();
                        if (cxVouMasterOids.IndexOf(cxZPAUDVouMasterOid) < 0)
                        {
                            cxVouMasterOids.Add(cxZPAUDVouMasterOid);
                        }
                    }
                }
                // 科目范围
                tmpZPStrToKMDMC = ZPUtilsAudCX.ZPStringToKMDMCriteria(tmpZPAUDAccountBook, curZPPUBAUDCY.End_Year.ToString(), KMCode, "KMDM.OldCode", EnumLikeType.Left);
                // The KMCode range is matched the same left-anchored way. When the helper returns
                // an empty string, every account code stays in.
                if (!String.IsNullOrEmpty(tmpZPStrToKMDMC))
                {
                    cxTJCriteria = cxTJCriteria + " && " + tmpZPStrToKMDMC;
                }
                // 摘要不含
                string tmpZPStrToString;
                // The summary helper's criteria is wrapped in a leading ! so that lines matching
                // it are dropped; an empty result adds nothing.
                tmpZPStrToString = ZPUtils.ZPStringToCriteria(curZPPUBAUDCY.NOPZZY, "PZZY", EnumLikeType.Contains);
                if (!String.IsNullOrEmpty(tmpZPStrToString))
                {
                    cxTJCriteria = cxTJCriteria + " && !" + tmpZPStrToString;
                }
                String cxCCTJSM;
                // cxCCTJSM is only a readable summary of the amount bounds saved on the run and
                // does not filter anything. A zero JE1 or JE2 means that bound is unset, so
                // JE1=100 with JE2=0 writes only the greater-than part.
                cxCCTJSM = "";
                //金额
                
                if (curZPPUBAUDCY.JE1 != 0 && curZPPUBAUDCY.JE2 != 0)
                {
                    cxCCTJSM = "金额大于：" + (curZPPUBAUDCY.JE1) + " 小于：" + (curZPPUBAUDCY.JE2);
                }
                else
                {
                    if (curZPPUBAUDCY.JE1 != 0)
                    {
                        cxCCTJSM = cxCCTJSM + "金额大于：" + (curZPPUBAUDCY.JE1);
                    }
                    if (curZPPUBAUDCY.JE2 != 0)
                    {
                        cxCCTJSM = cxCCTJSM + "金额小于：" + (curZPPUBAUDCY.JE2);
                    }
                }
                //红蓝方向
                if (curZPPUBAUDCY.AudRedPZ == EnumAudRedPZ.SelAudPZAll)
                {
                    // Under the all-sign setting no sign test is added. JDFX true selects debit
                    // lines compared on JEJF, and false selects credit lines compared on JEDF.
                    // Each bound is inclusive and skipped when zero, so JE1=100 and JE2=500 on the
                    // debit setting add JDFX && JEJF>=100 && JEJF<=500.
                    if (curZPPUBAUDCY.JDFX == EnumAudJDFXCX.AudJDFXJF)
                    {
                        cxTJCriteria = cxTJCriteria + " && " + " JDFX";
                        if (curZPPUBAUDCY.JE1 != 0)
                        {
                            cxTJCriteria = cxTJCriteria + " && " + " JEJF>=" + curZPPUBAUDCY.JE1;
                        }
                        if (curZPPUBAUDCY.JE2 != 0)
                        {
                            cxTJCriteria = cxTJCriteria + " && " + " JEJF<=" + curZPPUBAUDCY.JE2;
                        }
                    }
                    else if (curZPPUBAUDCY.JDFX == EnumAudJDFXCX.AudJDFXDF)
                    {
                        cxTJCriteria = cxTJCriteria + " && " + " !JDFX";
                        if (curZPPUBAUDCY.JE1 != 0)
                        {
                            cxTJCriteria = cxTJCriteria + " && " + " JEDF>=" + curZPPUBAUDCY.JE1;
                        }
                        if (curZPPUBAUDCY.JE2 != 0)
                        {
                            cxTJCriteria = cxTJCriteria + " && " + " JEDF<=" + curZPPUBAUDCY.JE2;
                        }
                    }
                    else
                    {
                        // With no direction chosen, each bound is tested on the side that the
                        // line's own JDFX selects. A debit line of 300 and a credit line of 300
                        // therefore both pass JE1=100.
                        if (curZPPUBAUDCY.JE1 != 0)
                        {
                            cxTJCriteria = cxTJCriteria
                                          + " && "
                                          + " ( "
                                            + "(JEJF>=" + curZPPUBAUDCY.JE1 + " && JDFX) "
                                            + " || (JEDF>=" + curZPPUBAUDCY.JE1 + " && !JDFX) "
                                          + " )";
                        }
                        if (curZPPUBAUDCY.JE2 != 0)
                        {
                            cxTJCriteria = cxTJCriteria
                                          + " && "
                                          + " ( "
                                            + "(JEJF<=" + curZPPUBAUDCY.JE2 + " && JDFX) "
                                            + " || (JEDF<=" + curZPPUBAUDCY.JE2 + " && !JDFX) "
                                          + " )";
                        }
                    }
                }
                else if (curZPPUBAUDCY.AudRedPZ == EnumAudRedPZ.SelAudPZBule)
                {
                    // Keeps the same direction logic but adds a strictly positive test on the
                    // compared amount for each bound that is set. With both bounds zero, only the
                    // direction term is added and no sign test is applied.
                    if (curZPPUBAUDCY.JDFX == EnumAudJDFXCX.AudJDFXJF)
                    {
                        cxTJCriteria = cxTJCriteria + " && " + " JDFX";
                        if (curZPPUBAUDCY.JE1 != 0)
                        {
                            cxTJCriteria = cxTJCriteria + " && JEJF>0 && " + " JEJF>=" + curZPPUBAUDCY.JE1;
                        }
                        if (curZPPUBAUDCY.JE2 != 0)
                        {
                            cxTJCriteria = cxTJCriteria + " && JEJF>0 && " + " JEJF<=" + curZPPUBAUDCY.JE2;
                        }
                    }
                    else if (curZPPUBAUDCY.JDFX == EnumAudJDFXCX.AudJDFXDF)
                    {
                        cxTJCriteria = cxTJCriteria + " && " + " !JDFX";
                        if (curZPPUBAUDCY.JE1 != 0)
                        {
                            cxTJCriteria = cxTJCriteria + " && JEDF>0 && " + " JEDF>=" + curZPPUBAUDCY.JE1;
                        }
                        if (curZPPUBAUDCY.JE2 != 0)
                        {
                            cxTJCriteria = cxTJCriteria + " && JEDF>0 && " + " JEDF<=" + curZPPUBAUDCY.JE2;
                        }
                    }
                    else
                    {
                        if (curZPPUBAUDCY.JE1 != 0)
                        {
                            cxTJCriteria = cxTJCriteria
                                          + " && "
                                          + " ( "
                                            + "(JEJF>0 && JEJF>=" + curZPPUBAUDCY.JE1 + " && JDFX) "
                                            + " || (JEDF>0 && JEDF>=" + curZPPUBAUDCY.JE1 + " && !JDFX) "
                                          + " )";
                        }
                        if (curZPPUBAUDCY.JE2 != 0)
                        {
                            cxTJCriteria = cxTJCriteria
                                          + " && "
                                          + " ( "
                                            + "(JEJF>0 && JEJF<=" + curZPPUBAUDCY.JE2 + " && JDFX) "
                                            + " || (JEDF>0 && JEDF<=" + curZPPUBAUDCY.JE2 + " && !JDFX) "
                                          + " )";
                        }
                    }
                }
                else
                {
                    // Any other AudRedPZ value lands here and requires a negative amount, again
                    // only when a bound is set. Bounds are compared as signed values, so JE1=-500
                    // and JE2=-100 keep debit amounts from -500 to -100.
                    if (curZPPUBAUDCY.JDFX == EnumAudJDFXCX.AudJDFXJF)
                    {
                        cxTJCriteria = cxTJCriteria + " && " + " JDFX";
                        if (curZPPUBAUDCY.JE1 != 0)
                        {
                            cxTJCriteria = cxTJCriteria + " && JEJF<0 && " + " JEJF>=" + curZPPUBAUDCY.JE1;
                        }
                        if (curZPPUBAUDCY.JE2 != 0)
                        {
                            cxTJCriteria = cxTJCriteria + " && JEJF<0 && " + " JEJF<=" + curZPPUBAUDCY.JE2;
                        }
                    }
                    else if (curZPPUBAUDCY.JDFX == EnumAudJDFXCX.AudJDFXDF)
                    {
                        cxTJCriteria = cxTJCriteria + " && " + " !JDFX";
                        if (curZPPUBAUDCY.JE1 != 0)
                        {
                            cxTJCriteria = cxTJCriteria + " && JEDF<0 && " + " JEDF>=" + curZPPUBAUDCY.JE1;
                        }
                        if (curZPPUBAUDCY.JE2 != 0)
                        {
                            cxTJCriteria = cxTJCriteria + " && JEDF<0 && " + " JEDF<=" + curZPPUBAUDCY.JE2;
                        }

                    }
                    else
                    {
                        if (curZPPUBAUDCY.JE1 != 0)
                        {
                            cxTJCriteria = cxTJCriteria
                                          + " && "
                                          + " ( "
                                            + "(JEJF<0 && JEJF>=" + curZPPUBAUDCY.JE1 + " && JDFX) "
                                            + " || (JEDF<0 && JEDF>=" + curZPPUBAUDCY.JE1 + " && !JDFX) "
                                          + " )";
                        }
                        if (curZPPUBAUDCY.JE2 != 0)
                        {
                            cxTJCriteria = cxTJCriteria
                                          + " && "
                                          + " ( "
                                            + "(JEJF<0 && JEJF<=" + curZPPUBAUDCY.JE2 + " && JDFX) "
                                            + " || (JEDF<0 && JEDF<=" + curZPPUBAUDCY.JE2 + " && !JDFX) "
                                          + " )";
                        }
                    }
                }

                // 凭证类别
                if (curZPPUBAUDCY.SelPZLB != null)
                {
                    // A chosen voucher category adds a negated comparison on the master's PZLB
                    // Oid; with no category, nothing is added.
                    cxTJCriteria = cxTJCriteria + " &&  !ZPAUDVoucherMaster.PZLB.Oid='" + curZPPUBAUDCY.SelPZLB.Oid + "'";
                }
                // 检查项
                String cxChackName;
                cxChackName = curZPPUBAUDCY.CheckName;
                ZPAUDCheckCode curZPAUDCheckCode;
                curZPAUDCheckCode = curZPPUBAUDCY.SelCheck;
                // A non-empty check name takes priority over the selected check code. When the
                // code is used, a line matches if it carries the code in any of its eight check
                // slots.
                if (!String.IsNullOrEmpty(cxChackName))
                {
                    cxTJCriteria = cxTJCriteria + " && " + ZPUtilsAudCX.CheckNameLikeCriteria(cxChackName);
                }
                else
                {
                    if (curZPAUDCheckCode != null)
                    {
                        cxTJCriteria = cxTJCriteria + " && " + "(Check1.Oid='" + curZPAUDCheckCode.Oid + "' "
                                                            + "|| Check2.Oid='" + curZPAUDCheckCode.Oid + "'"
                                                            + "|| Check3.Oid='" + curZPAUDCheckCode.Oid + "'"
                                                            + "|| Check4.Oid='" + curZPAUDCheckCode.Oid + "'"
                                                            + "|| Check5.Oid='" + curZPAUDCheckCode.Oid + "'"
                                                            + "|| Check6.Oid='" + curZPAUDCheckCode.Oid + "'"
                                                            + "|| Check7.Oid='" + curZPAUDCheckCode.Oid + "'"
                                                            + "|| Check8.Oid='" + curZPAUDCheckCode.Oid + "'"
                                                            + ")";
                    }
                }
                // This condition is appended unconditionally, so rows with ZPPUBSYSFlag 31 or
                // above are always left out.
                cxTJCriteria = cxTJCriteria + " && ZPPUBSYSFlag<31";
                //查询数据
                XPCollection<ZPAUDVoucherItem> xpZPAUDVoucherItems = new XPCollection<ZPAUDVoucherItem>(uow
                                                                            , DevExpress.Data.Filtering.CriteriaOperator.Parse(cxTJCriteria)
                                                                            , (new SortProperty("ZPAUDVoucherMaster.Oid", DevExpress.Xpo.DB.SortingDirection.Ascending))
                                                                            );

                int tjbzl;
                decimal kscc1, kscc2;
                int tjbyl, tjbyl_Max;
                // The population is the full count of matching lines, including lines of excluded
                // vouchers and of vouchers sampled before. The collection is sorted by master Oid,
                // and that order fixes the index each line gets below.
                tjbzl = xpZPAUDVoucherItems.Count;
                kscc1 = (decimal)0.0;
                kscc2 = (decimal)0.0;
                // 抽样比
                tjbyl = 0;
                tjbyl_Max = 0;
                // Resolves the account name and the statistical account name for KMCode over
                // Begin_Year to End_Year. On failure the method returns false before any run
                // object exists, but the commit in finally still runs.
                if (!ZPUtilsAudCX.ZPAudKMDMTOMC(tmpZPAUDAccountBook, curZPPUBAUDCY.Begin_Year.ToString(), curZPPUBAUDCY.End_Year.ToString(), KMCode, ref kmmc, ref tjkmmc))
                {
                    return ret;
                }
                AuditSampleRun cxZPPUBAUDCJGJ;
                // From the list source, a new run is created in this unit of work. From any other
                // source, the run passed in is reloaded by key into this unit of work so its
                // changes commit together with the new lines, and in that case impZPPUBAUDCJGJ
                // must not be null.
                if (AudPZCCLY == EnumAudPZCCLY.ZPPUBAUDCJGJList)
                {

                    cxZPPUBAUDCJGJ = new AuditSampleRun(uow);
                    cxZPPUBAUDCJGJ.ZPAUDAccountBookOid = tmpZPAUDAccountBook.Oid.ToString();
                    cxZPPUBAUDCJGJ.ZPAUDAccountBookName = tmpZPAUDAccountBook.Name;
                }
                else
                {
                    cxZPPUBAUDCJGJ = uow.GetObjectByKey<AuditSampleRun>(impZPPUBAUDCJGJ.Oid);
                }
                //cxZPPUBAUDCJGJ为凭证抽查结果集

                EnumAudPZCYType cxAudPZCCFS;
                cxAudPZCCFS = AudPLPZCCFS;
                if (tjbyl > tjbzl)
                {
                    tjbyl = tjbzl;
                }
                // These values are written before the zero-population check so that an empty run
                // still keeps its filters, names and amount summary. YBL, CYPZCount and both KJSCC
                // values are 0 at this point and are overwritten later.
                cxZPPUBAUDCJGJ.YBZL = tjbzl;
                cxZPPUBAUDCJGJ.KJSCC1 = kscc1;
                cxZPPUBAUDCJGJ.KJSCC2 = kscc2;
                cxZPPUBAUDCJGJ.YBL = tjbyl;
                cxZPPUBAUDCJGJ.TJKMMC = tjkmmc;

                cxZPPUBAUDCJGJ.CYPZCount = tjbyl_Max;
                cxZPPUBAUDCJGJ.AudPZCCLY = AudPZCCLY;
                cxZPPUBAUDCJGJ.AudPZCYType = cxAudPZCCFS;
                cxZPPUBAUDCJGJ.KMDMCode = KMCode;
                cxZPPUBAUDCJGJ.KMDMName = kmmc;
                cxZPPUBAUDCJGJ.CCTJSM = cxCCTJSM;

                // With no matching lines, the run gets a remark and the method returns false, and
                // the finally block still commits the run.
                if (tjbzl == 0)
                {
                    cxZPPUBAUDCJGJ.ReMark = "样本总量为0";
                    return ret;
                }
                
                //查询样本量
                if (curZPPUBAUDCY.AudPZCYYQCZL < SamplingLevel.CZLOne)
                {
                    curZPPUBAUDCY.AudPZCYYQCZL = SamplingLevel.CZLOne;
                }

                //抽样比值
                XPCollection<SampleSizeTable> cxZPPUBAUDCYCSYBLs;
                XPCollection<AmountBandTable> cxZPPUBAUDCYCSPJBs;
                // Both parameter tables are loaded whole with no filter and sorted by YBL
                // ascending, and the loops below depend on that order.
                cxZPPUBAUDCYCSYBLs = new XPCollection<SampleSizeTable>(uow
                                    , null
                                    , (new SortProperty("YBL", DevExpress.Xpo.DB.SortingDirection.Ascending))
                                    );
                cxZPPUBAUDCYCSPJBs = new XPCollection<AmountBandTable>(uow
                                    , null
                                    , (new SortProperty("YBL", DevExpress.Xpo.DB.SortingDirection.Ascending))
                                    );
                // The first row whose YBL is at least the population gives the sample size, from
                // column L plus the level under KKCDZK and from M plus the level otherwise. For a
                // population of 350, rows with YBL 100, 500 and 1000, and level value 2, row 500
                // is used and its L2 or M2 value is read. If every row's YBL is below the
                // population, the size stays 0 and the run ends with the already-sampled remark.
                foreach (SampleSizeTable curZPPUBAUDCYCSYBL in cxZPPUBAUDCYCSYBLs)
                {
                    if (tjbzl <= curZPPUBAUDCYCSYBL.YBL)
                    {
                        if (curZPPUBAUDCY.AudPZCYKKCD == SamplingBasis.KKCDZK)
                        {
                            tjbyl_Max = Convert.ToInt16(curZPPUBAUDCYCSYBL.GetMemberValue("L" + (int)curZPPUBAUDCY.AudPZCYYQCZL));
                            break;
                        }
                        else
                        {
                            tjbyl_Max = Convert.ToInt16(curZPPUBAUDCYCSYBL.GetMemberValue("M" + (int)curZPPUBAUDCY.AudPZCYYQCZL));
                            break;
                        }
                    }
                }
                //科目差
                foreach (AmountBandTable curZPPUBAUDCYCSPJB in cxZPPUBAUDCYCSPJBs)
                {
                    // The population picks a band index: up to 1000 gives 1, up to 2000 gives 2,
                    // up to 10000 gives 3, up to 50000 gives 4, and anything larger gives 5.
                    // KKCDZK reads columns A and B, otherwise C and D, so 1500 lines under KKCDZK
                    // read A2 and B2. There is no break, so each row overwrites the previous
                    // values and the last row in YBL order supplies them; an empty table leaves
                    // both at 0.
                    if (curZPPUBAUDCY.AudPZCYKKCD == SamplingBasis.KKCDZK)
                    {
                        if (tjbzl <= 1000)
                        {
                            kscc1 = Convert.ToDecimal(curZPPUBAUDCYCSPJB.GetMemberValue("A1"));
                            kscc2 = Convert.ToDecimal(curZPPUBAUDCYCSPJB.GetMemberValue("B1"));
                        }
                        else if (tjbzl <= 2000)
                        {
                            kscc1 = Convert.ToDecimal(curZPPUBAUDCYCSPJB.GetMemberValue("A2"));
                            kscc2 = Convert.ToDecimal(curZPPUBAUDCYCSPJB.GetMemberValue("B2"));
                        }
                        else if (tjbzl <= 10000)
                        {
                            kscc1 = Convert.ToDecimal(curZPPUBAUDCYCSPJB.GetMemberValue("A3"));
                            kscc2 = Convert.ToDecimal(curZPPUBAUDCYCSPJB.GetMemberValue("B3"));

                        }
                        else if (tjbzl <= 50000)
                        {
                            kscc1 = Convert.ToDecimal(curZPPUBAUDCYCSPJB.GetMemberValue("A4"));
                            kscc2 = Convert.ToDecimal(curZPPUBAUDCYCSPJB.GetMemberValue("B4"));
                        }
                        else
                        {
                            kscc1 = Convert.ToDecimal(curZPPUBAUDCYCSPJB.GetMemberValue("A5"));
                            kscc2 = Convert.ToDecimal(curZPPUBAUDCYCSPJB.GetMemberValue("B5"));
                        }
                    }
                    else
                    {
                        if (tjbzl <= 1000)
                        {
                            kscc1 = Convert.ToDecimal(curZPPUBAUDCYCSPJB.GetMemberValue("C1"));
                            kscc2 = Convert.ToDecimal(curZPPUBAUDCYCSPJB.GetMemberValue("D1"));
                        }
                        else if (tjbzl <= 2000)
                        {
                            kscc1 = Convert.ToDecimal(curZPPUBAUDCYCSPJB.GetMemberValue("C2"));
                            kscc2 = Convert.ToDecimal(curZPPUBAUDCYCSPJB.GetMemberValue("D2"));
                        }
                        else if (tjbzl <= 10000)
                        {
                            kscc1 = Convert.ToDecimal(curZPPUBAUDCYCSPJB.GetMemberValue("C3"));
                            kscc2 = Convert.ToDecimal(curZPPUBAUDCYCSPJB.GetMemberValue("D3"));

                        }
                        else if (tjbzl <= 50000)
                        {
                            kscc1 = Convert.ToDecimal(curZPPUBAUDCYCSPJB.GetMemberValue("C4"));
                            kscc2 = Convert.ToDecimal(curZPPUBAUDCYCSPJB.GetMemberValue("D4"));
                        }
                        else
                        {
                            kscc1 = Convert.ToDecimal(curZPPUBAUDCYCSPJB.GetMemberValue("C5"));
                            kscc2 = Convert.ToDecimal(curZPPUBAUDCYCSPJB.GetMemberValue("D5"));
                        }
                    }
                }
                cxZPPUBAUDCJGJ.KJSCC1 = kscc1;
                cxZPPUBAUDCJGJ.KJSCC2 = kscc2;
                //抽样比：
                if (tjbyl_Max > tjbzl)
                {
                    tjbyl_Max = tjbzl;
                }
                // The size is capped at the population, and from here on tjbyl is the remaining
                // quota.
                cxZPPUBAUDCJGJ.YBL = tjbyl_Max;
                tjbyl = tjbyl_Max;

                // Loads all earlier sampled lines for the current scope, book and statistical
                // account name, with no period filter. They are reduced to distinct
                // Year_Month_OldPZH keys, and any current line whose voucher yields one of these
                // keys counts as already sampled.
                cxTJCriteria = string.Format("ZPPUBDBCWCX='{0}' && ZPAUDAccountBookOid='{1}'  && TJKMMC=?", GVar.SVar.CurrentZPPUBDBCWCXOid, tmpZPAUDAccountBook.Oid);
                XPCollection<SampledVoucher> cxZPPUBAUDPZCCs = new XPCollection<SampledVoucher>(uow
                                                                        , DevExpress.Data.Filtering.CriteriaOperator.Parse(cxTJCriteria, tjkmmc)
                                                        );
                List<string> cxPZCCKeys;
                cxPZCCKeys = new List<string>();
                foreach (SampledVoucher cxZPPUBAUDPZCC in cxZPPUBAUDPZCCs)
                {
                    string tmpOid = cxZPPUBAUDPZCC.Year + "_" + cxZPPUBAUDPZCC.Month + "_" + cxZPPUBAUDPZCC.OldPZH;
                    if (cxPZCCKeys.IndexOf(tmpOid) < 0)
                    {
                        cxPZCCKeys.Add(tmpOid);
                    }
                }
                int rc;
                rc = 0;
                Dictionary<int, ZPAUDVoucherItem> cxZPAUDVouItems;
                cxZPAUDVouItems = new Dictionary<int, ZPAUDVoucherItem>();
                // Each remaining line gets a dense index from 0 to rc-1 in collection order. Lines
                // of excluded vouchers are skipped without changing the quota.
                foreach (ZPAUDVoucherItem curZPAUDVoucherItem in xpZPAUDVoucherItems)
                {
                    if (cxVouMasterOids.IndexOf(curZPAUDVoucherItem.ZPAUDVoucherMaster.Oid.ToString()) < 0)
                    {
                        // The key is built from the line's own year and month and its master's
                        // original number, in the same format as the stored keys above.
                        string tmpOid = curZPAUDVoucherItem.Year + "_" + curZPAUDVoucherItem.Month + "_" + curZPAUDVoucherItem.ZPAUDVoucherMaster.OldPZH;
                        if (cxPZCCKeys.IndexOf(tmpOid) < 0)
                        {
                            cxZPAUDVouItems.Add(rc, curZPAUDVoucherItem);
                            rc = rc + 1;
                        }
                        else
                        {
                            // A line from an already sampled voucher gets no index. When DecYJCC
                            // is set and its code starts with KMCode, it uses up one unit of
                            // quota, so a quota of 20 with 5 such lines leaves 15. The count is
                            // per line, so a voucher with three such lines takes three units.
                            if (curZPPUBAUDCY.DecYJCC && curZPAUDVoucherItem.KMDMCode.StartsWith(KMCode))
                            {
                                tjbyl--;
                            }
                        }
                    }
                }
                // A quota at zero or below ends the run with a remark and false. This check runs
                // before sgdzs, so a manual count cannot bring the run back.
                if (tjbyl <= 0)
                {
                    cxZPPUBAUDCJGJ.ReMark = "已经抽查过了";
                    return ret;
                }
                // A positive sgdzs replaces the computed quota outright, even when it is larger
                // than the number of indexed lines.
                if (sgdzs >= 1)
                {
                    tjbyl = sgdzs;
                }
                //实际抽样比例
                List<int> cxTJSeq;
                int tjqsh, tjqbz;
                cxTJSeq = new List<int>();
                tjqsh = 0;
                // The fixed step is the integer quotient of indexed lines by quota, with a minimum
                // of 1. 100 lines and a quota of 8 give step 12 and indices 0, 12 up to 84. 5
                // lines and a quota of 8 give step 1 and indices 0 to 7, of which 5 to 7 are
                // skipped when lines are selected.
                tjqbz = rc / tjbyl;
                if (tjqbz <= 0)
                {
                    tjqbz = 1;
                }
                // Random picking applies only to the two STYHas types, and only when the quota is
                // below the line count. Repeated draws are rejected, and the loop ends because
                // more distinct indices exist than the draws it needs. Every other case, including
                // a quota at or above the line count, uses the fixed step.
                if (tjbyl < rc && (cxAudPZCCFS == EnumAudPZCYType.STYHasAfter || cxAudPZCCFS == EnumAudPZCYType.STYHasBefore))
                {
                    Random rd = new Random();
                    while (tjqsh < tjbyl)
                    {
                        {
                            int seqV = rd.Next(rc);
                            if (cxTJSeq.IndexOf(seqV) < 0)
                            {
                                cxTJSeq.Add(seqV);
                                tjqsh++;
                            }
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < tjbyl; i++)
                    {
                        cxTJSeq.Add(tjqsh);
                        tjqsh = tjqsh + tjqbz;
                    }
                }
                if (cxTJSeq.Count == 0)
                {
                    cxZPPUBAUDCJGJ.ReMark = "已经抽查过了";
                    return ret;
                }
                uint curSeqId;
                // Sequence numbers continue after the highest SeqId already stored in this scope
                // and increase by one per written line.
                curSeqId = (uint)ZPUtilsSession.GetMaxValue(uow, typeof(SampledVoucher), "SeqId", ZPUtilsAudCX.ZPGetCwcxAcccriteria(tmpZPAUDAccountBook)) + 1;
                string ZPAUDAccountBookOid;
                string ZPAUDAccountBookName;
                ZPAUDAccountBookOid = tmpZPAUDAccountBook.Oid.ToString();
                ZPAUDAccountBookName = tmpZPAUDAccountBook.Name;
                ZPUtilsCore.SetRefreshTable(typeof(SampledVoucher));
                ZPUtilsCore.SetRefreshTable(typeof(AuditSampleRun));

                List<ZPAUDVoucherMaster> tmpZPAUDVoucherMasters;
                List<ZPAUDVoucherItem> tmpZPAUDVoucherItems;
                tmpZPAUDVoucherMasters = new List<ZPAUDVoucherMaster>();
                tmpZPAUDVoucherItems = new List<ZPAUDVoucherItem>();
                ZPUtilsCore.Get_ZPPUBParaUser(null);
                // Each chosen index maps to one line, and its voucher is recorded once in
                // tmpZPAUDVoucherMasters. Indices at or past rc are dropped, so when no line was
                // indexed nothing is written and the run still finishes with true and a voucher
                // count of 0.
                foreach (int rc1 in cxTJSeq)
                {
                    if (rc1 >= rc)
                    {
                        continue;
                    }
                    // Indices below rc always exist in the dictionary, because it was filled
                    // densely from 0.
                    ZPAUDVoucherItem rwZPAUDVoucherItem = cxZPAUDVouItems[rc1];
                    if (tmpZPAUDVoucherMasters.IndexOf(rwZPAUDVoucherItem.ZPAUDVoucherMaster) < 0)
                    {
                        tmpZPAUDVoucherMasters.Add(rwZPAUDVoucherItem.ZPAUDVoucherMaster);
                    }
                    // In PZ mode the whole voucher is taken: every line of the chosen line's
                    // master is added once, including lines that did not match the filters.
                    // Otherwise only the chosen line is added, and since the chosen indices are
                    // distinct, so are these lines.
                    if (curZPPUBAUDCY.AudPZCQMode == EnumAudPZCQMode.PZ)
                    {
                        foreach (ZPAUDVoucherItem rwDetailZPAUDVoucherItem in rwZPAUDVoucherItem.ZPAUDVoucherMaster.ZPAUDVoucherItems)
                        {
                            if (tmpZPAUDVoucherItems.IndexOf(rwDetailZPAUDVoucherItem) < 0)
                            {
                                tmpZPAUDVoucherItems.Add(rwDetailZPAUDVoucherItem);
                            }
                        }
                    }
                    else
                    {
                        tmpZPAUDVoucherItems.Add(rwZPAUDVoucherItem);
                    }
                }
                foreach (ZPAUDVoucherItem rwDetailZPAUDVoucherItem in tmpZPAUDVoucherItems)
                {
                    // Each selected line becomes one stored sampled line in the same unit of work,
                    // linked to the run and tagged with the statistical account name and SSYear.
                    // These rows are what the existence checks and later runs read when deciding
                    // what was already sampled.
                    SampledVoucher curZPPUBAUDPZCC = new SampledVoucher(uow);
                    curZPPUBAUDPZCC.ZPAUDAccountBookOid = ZPAUDAccountBookOid;
                    curZPPUBAUDPZCC.ZPAUDAccountBookName = ZPAUDAccountBookName;
                    curZPPUBAUDPZCC.TJKMMC = tjkmmc;
                    // TJKMMC2 and TJKMMC3 hold the level-2 and level-3 names derived from the
                    // account's text form.
                    curZPPUBAUDPZCC.TJKMMC2 = ZPUtilsAudALL.GetLevelMC(rwDetailZPAUDVoucherItem.KMDM.ToString(), 2);
                    curZPPUBAUDPZCC.TJKMMC3 = ZPUtilsAudALL.GetLevelMC(rwDetailZPAUDVoucherItem.KMDM.ToString(), 3);
                    curZPPUBAUDPZCC.OldPZH = rwDetailZPAUDVoucherItem.ZPAUDVoucherMaster.OldPZH;
                    curZPPUBAUDPZCC.PZJZDate = rwDetailZPAUDVoucherItem.ZPAUDVoucherMaster.JZDate;
                    curZPPUBAUDPZCC.Year = rwDetailZPAUDVoucherItem.Year;
                    curZPPUBAUDPZCC.SSYear = SSYear;
                    curZPPUBAUDPZCC.Month = rwDetailZPAUDVoucherItem.Month;
                    curZPPUBAUDPZCC.Day = rwDetailZPAUDVoucherItem.Day;
                    curZPPUBAUDPZCC.PZH = rwDetailZPAUDVoucherItem.PZH;
                    curZPPUBAUDPZCC.PZLXH2 = rwDetailZPAUDVoucherItem.ZPAUDVoucherMaster.PZLXH2;
                    curZPPUBAUDPZCC.FLXH = rwDetailZPAUDVoucherItem.FLXH;
                    curZPPUBAUDPZCC.PZZY = rwDetailZPAUDVoucherItem.PZZY;
                    curZPPUBAUDPZCC.JEJF = rwDetailZPAUDVoucherItem.JEJF;
                    curZPPUBAUDPZCC.JEDF = rwDetailZPAUDVoucherItem.JEDF;
                    curZPPUBAUDPZCC.WBJF = rwDetailZPAUDVoucherItem.WBJF;
                    curZPPUBAUDPZCC.SLJF = rwDetailZPAUDVoucherItem.SLJF;
                    curZPPUBAUDPZCC.KMDMCode = rwDetailZPAUDVoucherItem.KMDMCode;
                    curZPPUBAUDPZCC.KMDMName = rwDetailZPAUDVoucherItem.KMDM.ToString();
                    curZPPUBAUDPZCC.DFKMMC = rwDetailZPAUDVoucherItem.DFKMMC;
                    curZPPUBAUDPZCC.HSXX = rwDetailZPAUDVoucherItem.HSXX;
                    curZPPUBAUDPZCC.Check1XX = ZPUtilsCore.ZPObjToString(rwDetailZPAUDVoucherItem.Check1);
                    curZPPUBAUDPZCC.Check2XX = ZPUtilsCore.ZPObjToString(rwDetailZPAUDVoucherItem.Check2);
                    curZPPUBAUDPZCC.Check3XX = ZPUtilsCore.ZPObjToString(rwDetailZPAUDVoucherItem.Check3);
                    curZPPUBAUDPZCC.Check4XX = ZPUtilsCore.ZPObjToString(rwDetailZPAUDVoucherItem.Check4);
                    curZPPUBAUDPZCC.Check5XX = ZPUtilsCore.ZPObjToString(rwDetailZPAUDVoucherItem.Check5);
                    curZPPUBAUDPZCC.Check6XX = ZPUtilsCore.ZPObjToString(rwDetailZPAUDVoucherItem.Check6);
                    curZPPUBAUDPZCC.Check7XX = ZPUtilsCore.ZPObjToString(rwDetailZPAUDVoucherItem.Check7);
                    curZPPUBAUDPZCC.Check8XX = ZPUtilsCore.ZPObjToString(rwDetailZPAUDVoucherItem.Check8);
                    // Numbers follow the order in which lines were added to the selection list,
                    // which is the order of the chosen indices.
                    curZPPUBAUDPZCC.SeqId = curSeqId;
                    curSeqId = curSeqId + 1;
                    curZPPUBAUDPZCC.ZPPUBAUDCJGJ = cxZPPUBAUDCJGJ;
                }
                // CYPZCount counts distinct vouchers, not stored lines, and the run's Year is the
                // caller's SSYear. Only this step sets ret to true before the commit.
                cxZPPUBAUDCJGJ.CYPZCount = tmpZPAUDVoucherMasters.Count;
                cxZPPUBAUDCJGJ.Year = SSYear;
                ret = true;
            }
            finally
            {
                // The commit runs on every exit path, including early returns and exceptions, so a
                // run with its remark is kept; a failed commit makes the call return false.
                try
                {
                    uow.CommitChanges();
                }
                catch
                {
                    ret = false;
                }
                // The unit of work is disposed after the commit attempt whatever its outcome, so
                // none of the objects created here can be saved through it after the call.
                if (uow != null)
                {
                    uow.Dispose();
                    uow = null;
                }
            }
            return ret;
        }
    }
}
