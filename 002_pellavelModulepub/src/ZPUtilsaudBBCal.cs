/*
 * Recalculates the stored lines of an audit report for one search record, and defines a
 * non-persistent row for a monthly cash-flow check. ZJBB_DoRecal opens its own unit of work,
 * reloads the search record and rebuilds the GVar.SVar.HSHZ filter text through HSHZ_Recal. It
 * then loads the record's AuditReport lines, keyed by report type and code. It fills non-check
 * lines from ledger or cash-flow formulas, adds booked adjustment items onto the lines their
 * templates name, and evaluates the check lines' arithmetic formulas over the other lines in two
 * passes. Finally it evaluates template formulas for one special report type. CashFlowCheckMonthly
 * derives net flow and differences from four stored totals.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel;
using DevExpress.Xpo;
using DevExpress.ExpressApp.Xpo;
using DevExpress.Data.Filtering;
using DevExpress.Xpo.DB;
using pellavel.Module.Public;

namespace pellavel.Module.pub
{
    /// <summary>
    /// Holds only static methods. Any state they share lives in GVar.SVar and in the database, not
    /// in fields of the class.
    /// </summary>
    public class ZPUtilsaudBBCal
    {
        /// <summary>
        /// Rebuilds GVar.SVar.HSHZ as the text of an XPO InOperator on Check.Oid. The list holds
        /// the Oid of the check code of each HS item of the given search record. Items with no
        /// check code add nothing, and duplicate Oids are kept as they come. With two items whose
        /// check codes have Oids A and B, HSHZ becomes criteria text matching Check.Oid against A
        /// and B; with none, it stays empty.
        /// </summary>
        public static void HSHZ_Recal(ZPPUBAUDZJBB_SearchClass impZPPUBAUDZJBB_SearchClass)
        {
            // Cleared first, so a record with no linked check codes leaves an empty filter rather
            // than the previous record's list.
            GVar.SVar.HSHZ = "";
            List<string> HSJLOids = new List<string>();
            // Walks the HS items in their collection order, and that order carries into the
            // criteria list.
            foreach (var item in impZPPUBAUDZJBB_SearchClass.ZPPUBAUDZJBBHSItems)
            {
                if (item.ZPAUDCheckCode != null)
                {
                    HSJLOids.Add(item.ZPAUDCheckCode.Oid.ToString());
                }
            }
            if (HSJLOids.Count > 0)
            {
                // The Oids are passed as strings, so the criteria compares Check.Oid against
                // string values.
                GVar.SVar.HSHZ = new InOperator("Check.Oid", HSJLOids).ToString();
            }
        }

        /// <summary>
        /// Recalculates every line of the report for the search record. ReQS picks the mode: 重新运算
        /// pulls fresh figures and adjustments, while 仅确认期初修改 only redoes adjustments and
        /// the check lines of every statement but the balance table (余额表). ISCWJK forces the
        /// reported columns SBNC/SBQM to follow the working columns.
        /// </summary>
        public static void ZJBB_DoRecal(EnumYSMode ReQS,ZPPUBAUDZJBB_SearchClass impZPPUBAUDZJBB_SearchClass,bool ISSBNCQM,bool ISCWJK)
        {
            // Scratch values reused across the phases below: s holds dictionary keys and tokens,
            // s1 criteria text, d the latest evaluated amount, and zzz1 a ledger column name or
            // template formula.
            string s = string.Empty;
            string s1 = string.Empty;
            decimal d;
            d = 0;
            string zzz1 = string.Empty;
            // All reads and writes of report lines go through this private unit of work, built on
            // the data layer of a fresh object space. It is committed between phases and disposed
            // in the finally block.
            UnitOfWork currentZPUOW = new UnitOfWork(((XPObjectSpace)ZpmainRemoteClient.ZPApplication.CreateObjectSpace()).Session.DataLayer);
            // Looked up by the Oid held in GVar.SVar. It is used only when S lines read period
            // totals through Get_KJQJ_FSE.
            ZPAUDAccountBook impZPAUDAccountBook = currentZPUOW.GetObjectByKey<ZPAUDAccountBook>(GVar.SVar.CurrentZPAUDAccountBookOid);
            // Maps "ReportType^Code" to the report line with ordinal comparison, so template codes
            // and formula tokens can find lines by key.
            Dictionary<string, AuditReport> dicItems = new Dictionary<string, AuditReport>(StringComparer.Ordinal);
            // Same keys, but only the check-logic lines that the third phase re-evaluates.
            Dictionary<string, AuditReport> dicItemsHSJY = new Dictionary<string, AuditReport>(StringComparer.Ordinal);
            // Names of the amount fields each check line is evaluated for; it is filled just
            // before the evaluation passes.
            List<string> CCFields = new List<string>();
            var mPIS = impZPPUBAUDZJBB_SearchClass.KJQJMode;
            // Balance-table formulas are evaluated by year and month only in 年度最后一个会计期 mode. In
            // every other cutoff mode they are evaluated by year alone.
            EnumBDSDTCal tmpcal = EnumBDSDTCal.年月;
            if (mPIS != AuditCutoffMode.年度最后一个会计期)
            {
                tmpcal = EnumBDSDTCal.年;
            }
            // Status text shown while the method runs, reused as the prefix of the progress
            // messages. StopDisplayMsg in the finally block ends the display.
            string msg1 = "正在计算行业报表：" + impZPPUBAUDZJBB_SearchClass.ZPAUDAccountBookName + "_" + ZPUtilsDate.ZPYearMonthStr(impZPPUBAUDZJBB_SearchClass.End_Year, impZPPUBAUDZJBB_SearchClass.End_Month) + " 会计期间模式:" + ZPUtilsEnum.ZPGetEnumDes(typeof(AuditCutoffMode), mPIS);
            ZPUtilsCore.DisplayMsg(msg1);
            try
            {
                // 取得报表记录
                ZPPUBAUDZJBB_SearchClass impZPPUBAUDZJBB_SearchClass1 = currentZPUOW.GetObjectByKey<ZPPUBAUDZJBB_SearchClass>(impZPPUBAUDZJBB_SearchClass.Oid);
                // HSHZ is rebuilt, CreateDate stamped and the change committed before any line is
                // touched, so these survive even if a later phase stops early.
                HSHZ_Recal(impZPPUBAUDZJBB_SearchClass1);
                impZPPUBAUDZJBB_SearchClass1.CreateDate = System.DateTime.Now;
                impZPPUBAUDZJBB_SearchClass1.Save_TSStamp();
                currentZPUOW.CommitChanges();
                s1 = "ZPPUBAUDZJBB_SearchClass='" + impZPPUBAUDZJBB_SearchClass.Oid + "'";
                // Loads every line of this search record, ordered by template ReportType and then
                // SeqId. That order decides which line is reported on a duplicate key and the
                // order in which lines are added to the dictionaries.
                XPCollection<AuditReport> impZPPUBAUDZJBBs = new XPCollection<AuditReport>(currentZPUOW, CriteriaOperator.Parse(s1),
                    new SortProperty("ZPPUBReportTPL.ReportType", DevExpress.Xpo.DB.SortingDirection.Ascending),
                    new SortProperty("ZPPUBReportTPL.SeqId", DevExpress.Xpo.DB.SortingDirection.Ascending));
                foreach (AuditReport item in impZPPUBAUDZJBBs)
                {
                    // Lines are keyed by ReportType name and Code: type Z with code 1.2 gives
                    // Z^1.2, the same form that formulas and adjustment templates build.
                    s = item.Code;
                    // Lines with no code get no key, so formulas and adjustments can never reach
                    // them. They are still visited by the special-report pass at the end.
                    if (!string.IsNullOrEmpty(s))
                    {
                        s = item.ReportType.ToString() + "^" + s;
                        // A repeated type-and-code pair stops the whole run after an error
                        // message. The return still passes through finally, which sets CalBZ,
                        // commits and disposes.
                        if (dicItems.ContainsKey(s))
                        {
                            ZPUtilsCore.ZPShowErrMessage("报表行次重复：" + s);
                            return;
                        }
                        dicItems.Add(s, item);
                        // Check-logic lines are evaluated from their formulas in the third phase
                        // rather than read from the ledger in this one.
                        if (item.ReportXMSX != EnumReportXMSX.空 && item.ReportXMSX == EnumReportXMSX.核对逻辑)
                        {
                            // When only opening changes are being confirmed, the balance table's
                            // check lines are left as they are; every other check line is queued
                            // for re-evaluation.
                            if (ReQS == EnumYSMode.仅确认期初修改 && item.ReportType == EnumReportType.B)
                            {
                            }
                            else
                            {
                                dicItemsHSJY.Add(s, item);
                            }
                        }
                    }
                }

                // First phase: fills the working columns of each non-check line. Check lines pass
                // through untouched here.
                foreach (KeyValuePair<string, AuditReport> sc in dicItems)
                {
                    AuditReport ss = sc.Value;
                    s = sc.Key;
                    if (ss.ReportXMSX == EnumReportXMSX.空)
                    {
                        // Resetting the six adjustment columns here is what lets the second phase
                        // accumulate into them with += and -=. Only lines whose ReportXMSX is 空
                        // are reset.
                        if (ReQS == EnumYSMode.重新运算 || ReQS == EnumYSMode.仅确认期初修改)
                        {
                            ss.NCZXTZ = decimal.Zero;//年初折旧摊折_当前记录
                            ss.NCCFLTZ = decimal.Zero;//年初长费摊折_当前记录
                            ss.QMZXTZ = decimal.Zero;//期末折旧摊折_当前记录
                            ss.QMCFLTZ = decimal.Zero;//期末长费摊折_当前记录
                            ss.NCZBCY = decimal.Zero;//年初资本储移_当前记录
                            ss.QMZBCY = decimal.Zero;//期末资本储移_当前记录
                        }
                        string zz1 = ss.Kmmc;
                        string zz2 = string.Empty;
                        // Lines with an empty Kmmc keep their stored amounts and are not synced to
                        // SBNC/SBQM.
                        if (!string.IsNullOrEmpty(zz1))                            
                            {
                                // zd receives the formula text passed to GetBDSValue. The reading
                                // below runs only in 重新运算 mode; other modes keep the stored NCWS
                                // and QMWS and go straight to the SBNC/SBQM sync.
                                string zd = string.Empty;
                                // 取报表值
                                if (ReQS == EnumYSMode.重新运算)
                                {
                                    // Z lines get three amounts from the ledger, all evaluated by
                                    // year and month: NCWS at the start of the year, QMWS at the
                                    // end of the period, and QC for the opening of the period. FDC
                                    // picks the debit or credit column.
                                    if (ss.ReportType == EnumReportType.Z)
                                    {                                        
                                        if (ss.FDC == EnumReportFDC1.借)
                                        {
                                            zzz1 = "期初借方";
                                        }
                                        else
                                        {
                                            zzz1 = "期初贷方";
                                        }
                                        // A Kmmc without @ is a plain account code wrapped into an
                                        // @账户 call. For a debit line with Kmmc 1001 outside 业务管理月份
                                        // mode, zd is @账户(期初借方,1001,N<End_Year>,Y1), the opening
                                        // debit of month 1.
                                        if (zz1.IndexOf("@") < 0)
                                        {
                                            zz2 = ",N" + impZPPUBAUDZJBB_SearchClass.End_Year.ToString() + ",Y1";
                                            if (mPIS == AuditCutoffMode.业务管理月份)
                                            {
                                                // In 业务管理月份 mode the opening comes from the account
                                                // book's start year and month held in GVar.SVar,
                                                // instead of month 1 of End_Year.
                                                zz2 = ",N" + GVar.SVar.ZPAUDAccountBeginYear + ",Y" + GVar.SVar.ZPAUDAccountBeginMonth;
                                            }
                                            zd = "@账户(" + zzz1 + "," + zz1 + zz2 + ")";                                            
                                        }
                                        else
                                        {
                                            // A Kmmc with @ is already a formula. Here 期末 is
                                            // rewritten to 年初 and the |) placeholder gets the
                                            // year, so @账户(期末借方,1001|) becomes
                                            // @账户(年初借方,1001,N<End_Year>).
                                            zd = zz1.Replace(@"期末", "年初");
                                            zd = zd.Replace(@"|)", @",N" + impZPPUBAUDZJBB_SearchClass.End_Year + ")");
                                        }
                                        d = ZPWordExcelFun.GetBDSValue(zd, EnumBDSDTCal.年月);
                                        ss.NCWS = d;

                                        // Second formula, for QMWS: the closing column at
                                        // End_Month, or at the book's end year and month in 业务管理月份
                                        // mode.
                                        if (ss.FDC == EnumReportFDC1.借)
                                        {
                                            zzz1 = "期末借方";
                                        }
                                        else
                                        {
                                            zzz1 = "期末贷方";
                                        }
                                        if (zz1 == "@账户(年初借方,固定资产|)")
                                        {
                                            zzz1 = "期末借方";
                                        }
                                        if (zz1.IndexOf("@") < 0)
                                        {
                                            zz2 = ",N" + impZPPUBAUDZJBB_SearchClass.End_Year.ToString() + ",Y" + impZPPUBAUDZJBB_SearchClass.End_Month.ToString();
                                            if (mPIS == AuditCutoffMode.业务管理月份)
                                            {
                                                zz2 = ",N" + GVar.SVar.ZPAUDAccountEndYear + ",Y" + GVar.SVar.ZPAUDAccountEndMonth;
                                            }
                                            zd = "@账户(" + zzz1 + "," + zz1 + zz2 + ")";
                                        }
                                        else
                                        {
                                            // Both 年初 and 期初 become 期末, and the placeholder gets
                                            // both year and month.
                                            zd = zz1.Replace(@"年初", "期末");
                                            zd = zd.Replace(@"期初", "期末");
                                            zd = zd.Replace(@"|)", @",N" + impZPPUBAUDZJBB_SearchClass.End_Year + ",Y" + impZPPUBAUDZJBB_SearchClass.End_Month + ")");
                                        }
                                        d = ZPWordExcelFun.GetBDSValue(zd, EnumBDSDTCal.年月);
                                        ss.QMWS = d;
                                        // Third formula, for QC: the opening column at End_Month.
                                        // For plain codes it differs from the NCWS read by using
                                        // the period month instead of month 1.
                                        if (ss.FDC == EnumReportFDC1.借)
                                        {
                                            zzz1 = "期初借方";
                                        }
                                        else
                                        {
                                            zzz1 = "期初贷方";
                                        }
                                        if (zz1.IndexOf("@") < 0)
                                        {
                                            zz2 = ",N" + impZPPUBAUDZJBB_SearchClass.End_Year.ToString() + ",Y" + impZPPUBAUDZJBB_SearchClass.End_Month.ToString();
                                            if (mPIS == AuditCutoffMode.业务管理月份)
                                            {
                                                zz2 = ",N" + GVar.SVar.ZPAUDAccountEndYear + ",Y" + GVar.SVar.ZPAUDAccountEndMonth;
                                            }
                                            zd = "@账户(" + zzz1 + "," + zz1 + zz2 + ")";
                                        }
                                        else
                                        {
                                            zd = zz1.Replace(@"年初", "期初");
                                            zd = zd.Replace(@"期末", "期初");
                                            zd = zd.Replace(@"|)", @",N" + impZPPUBAUDZJBB_SearchClass.End_Year + ",Y" + impZPPUBAUDZJBB_SearchClass.End_Month + ")");
                                        }
                                        d = ZPWordExcelFun.GetBDSValue(zd, EnumBDSDTCal.年月);
                                        ss.QC = d;
                                    }
                                    else if (ss.ReportType == EnumReportType.S)
                                    {                                        
                                        // S lines read yearly totals (年借/年贷), each evaluated by
                                        // year: NCWS for the prior year at month 12, QMWS for
                                        // End_Year up to End_Month, and BY for End_Month alone.
                                        if (ss.FDC == EnumReportFDC1.借)
                                        {
                                            zzz1 = "年借";
                                        }
                                        else
                                        {
                                            zzz1 = "年贷";
                                        }
                                        if (zz1.IndexOf("@") < 0)
                                        {
                                            if (mPIS == AuditCutoffMode.业务管理月份)
                                            {
                                                // In 业务管理月份 mode the prior year is counted back from
                                                // the book's start year instead of End_Year.
                                                zd = "@账户(" + zzz1 + "," + zz1 + ",N" + (GVar.SVar.ZPAUDAccountBeginYear - 1) + ",Y12)";
                                            }
                                            else
                                            {
                                                zd = "@账户(" + zzz1 + "," + zz1 + ",N" + (impZPPUBAUDZJBB_SearchClass.End_Year - 1) + ",Y12)";
                                            }
                                        }
                                        else
                                        {
                                            zd = zz1;
                                        }
                                        // The year argument is End_Year - 1 even for @ formulas,
                                        // which are passed unchanged.
                                        d = ZPWordExcelFun.GetBDSValue(zd, EnumBDSDTCal.年, (impZPPUBAUDZJBB_SearchClass.End_Year - 1).ToString());
                                        ss.NCWS = d;
                                        if (zz1.IndexOf("@") < 0)
                                        {
                                            if (mPIS == AuditCutoffMode.业务管理月份)
                                            {
                                                decimal d_jfje = 0;
                                                decimal d_jdje = 0;
                                                // For plain codes in 业务管理月份 mode, the period total
                                                // comes from Get_KJQJ_FSE. It fills the debit and
                                                // credit totals through ref, and the FDC side is
                                                // taken.
                                                string zdmc1 = ZPUtilsAudCX.ZPStringToKMDMCriteria(null, GVar.SVar.ZPAUDAccountEndYear.ToString(), zz1, "OldCode");
                                                ZPUtilsAudCX.Get_KJQJ_FSE(currentZPUOW, impZPAUDAccountBook, zdmc1, ref d_jfje, ref d_jdje);
                                                if (ss.FDC == EnumReportFDC1.借)
                                                {
                                                    d = d_jfje;
                                                }
                                                else
                                                {
                                                    d = d_jdje;
                                                }
                                                ss.QMWS = d;
                                                // continue moves to the next line, so in this case
                                                // BY is not read and SBNC/SBQM are not synced for
                                                // the line.
                                                continue;
                                            }
                                            else
                                            {
                                                zd = "@账户(" + zzz1 + "," + zz1 + ",N" + impZPPUBAUDZJBB_SearchClass.End_Year + ",Y" + impZPPUBAUDZJBB_SearchClass.End_Month + ")";
                                            }
                                        }
                                        else
                                        {
                                            // Dropping ,N-1 turns a prior-year formula into one
                                            // for the year passed in, End_Year.
                                            zd = zz1.Replace(@",N-1", "");
                                        }
                                        d = ZPWordExcelFun.GetBDSValue(zd, EnumBDSDTCal.年, impZPPUBAUDZJBB_SearchClass.End_Year.ToString());
                                        ss.QMWS = d;

                                        if (ss.FDC == EnumReportFDC1.借)
                                        {
                                            zzz1 = "月借";
                                        }
                                        else
                                        {
                                            zzz1 = "月贷";
                                        }
                                        // BY uses the month columns (月借/月贷). For @ formulas every
                                        // 年 character is replaced by 月, not only the one in the
                                        // column name.
                                        if (zz1.IndexOf("@") < 0)
                                        {
                                            zd = "@账户(" + zzz1 + "," + zz1 + ",N" + impZPPUBAUDZJBB_SearchClass.End_Year + ",Y" + impZPPUBAUDZJBB_SearchClass.End_Month + ")";
                                        }
                                        else
                                        {
                                            zd = zz1.Replace(@",N-1", "");
                                            zd = zd.Replace(@"年", "月");
                                        }
                                        d = ZPWordExcelFun.GetBDSValue(zd, EnumBDSDTCal.年, impZPPUBAUDZJBB_SearchClass.End_Year.ToString());
                                        ss.BY = d;
                                    }
                                    else if (ss.ReportType == EnumReportType.X)
                                    {                                        
                                        // X lines read cash-flow items. Plain codes are first
                                        // turned into @现金流量 calls or stripped of a leading L.
                                        if (zz1.IndexOf("@") < 0)
                                        {
                                            // A sum like L1+L2 becomes @现金流量(1)+@现金流量(2): each L
                                            // opens a call, each operator closes the previous one,
                                            // and a final ) closes the last. The result contains
                                            // @, so it gets no year argument below.
                                            if (zz1.Contains("+") || zz1.Contains("-"))
                                            {
                                                zz1 = zz1.Replace("L", "@现金流量(");
                                                zz1 = zz1.Replace("-", ")-");
                                                zz1 = zz1.Replace("+", ")+");
                                                zz1 = zz1 + ")";
                                            }
                                            else if (zz1.StartsWith(@"L"))
                                            {
                                                // A single L5 becomes 5, which is wrapped with the
                                                // year below.
                                                zz1 = ZPUtilsCore.ZPGetSubString(zz1, 1);
                                            }
                                        }
                                        if (zz1.IndexOf("@") < 0)
                                        {
                                            zd = "@现金流量(" + zz1 + ",N" + (impZPPUBAUDZJBB_SearchClass.End_Year - 1) + ")";
                                        }
                                        else
                                        {
                                            zd = zz1;
                                        }
                                        // NCWS uses End_Year - 1 and QMWS uses End_Year, both with
                                        // End_Month. An @ formula keeps the same text for both,
                                        // and only the year argument changes.
                                        d = ZPWordExcelFun.GetBDSValue(zd, EnumBDSDTCal.年, (impZPPUBAUDZJBB_SearchClass.End_Year - 1).ToString(), impZPPUBAUDZJBB_SearchClass.End_Month.ToString());
                                        ss.NCWS = d;
                                        if (zz1.IndexOf("@") < 0)
                                        {
                                            zd = "@现金流量(" + zz1 + ",N" + impZPPUBAUDZJBB_SearchClass.End_Year + ")";
                                        }
                                        d = ZPWordExcelFun.GetBDSValue(zd, EnumBDSDTCal.年, impZPPUBAUDZJBB_SearchClass.End_Year.ToString(), impZPPUBAUDZJBB_SearchClass.End_Month.ToString());
                                        ss.QMWS = d;
                                    }
                                    else if (ss.ReportType == EnumReportType.B)
                                    {
                                        // B lines use their formula as written.
                                        zd = zz1;
                                        string ptmonth = impZPPUBAUDZJBB_SearchClass.End_Month.ToString();
                                        if (mPIS != AuditCutoffMode.年度最后一个会计期)
                                        {
                                            ptmonth = string.Empty;
                                        }
                                        // The month is passed only in 年度最后一个会计期 mode. Under any
                                        // other cutoff the month is empty and tmpcal is 年.
                                        d = ZPWordExcelFun.GetBDSValue(zd, tmpcal, impZPPUBAUDZJBB_SearchClass.End_Year.ToString(), ptmonth);
                                        ss.QMWS = d;
                                    }
                                }
                                // The reported columns follow the working columns when ISCWJK is
                                // set. They also follow when the line is not of type 模型到报表过滤 and
                                // the figures are not reported figures read under the 年度最后一个会计期
                                // cutoff. Otherwise SBNC/SBQM keep the values already stored.
                                if (ISCWJK || ((impZPPUBAUDZJBB_SearchClass.ReadSBOK != EnumXAFYesNo.Yes || impZPPUBAUDZJBB_SearchClass.KJQJMode != AuditCutoffMode.年度最后一个会计期) && ss.ReportType != EnumReportType.模型到报表过滤))
                                {
                                    ss.SBNC = ss.NCWS;
                                    ss.SBQM = ss.QMWS;
                                }
                            }
                    }
                }

                //折旧、剩余价值摊销、长摊费用摊销、资本储备金变动、核对逻辑
                if (ReQS == EnumYSMode.重新运算 || ReQS == EnumYSMode.仅确认期初修改)
                {

                    //按当前账期取折摊，贷方项目增减反向处理 
                    s1 = string.Format(" [ZPPUBAUDTZFLMaster.ZPPUBDBCWCX]='{0}' && [ZPPUBAUDTZFLMaster.ZPAUDAccountBookOid]='{1}'  && [ZPPUBAUDTZFLMaster.AUDTZFLOK]=0  && [ZPPUBAUDTZFLMaster.Year]={2}  && [ZPPUBAUDTZFLMaster.Month]<={3}"
                        , GVar.SVar.CurrentZPPUBDBCWCXOid, GVar.SVar.CurrentZPAUDAccountBookOid
                        , impZPPUBAUDZJBB_SearchClass.End_Year, impZPPUBAUDZJBB_SearchClass.End_Month);
                    // Second phase: adjustment items of unconfirmed masters (AUDTZFLOK 0) for the
                    // current database and book, in End_Year up to End_Month.
                    XPCollection<ZPPUBAUDTZFLItem> xpc_ZPPUBAUDTZFLItem = new XPCollection<ZPPUBAUDTZFLItem>(currentZPUOW, CriteriaOperator.Parse(s1));
                    foreach (ZPPUBAUDTZFLItem ZPPUBAUDTZFLItem1 in xpc_ZPPUBAUDTZFLItem)
                    {
                        // The master's type decides which single adjustment column the item's
                        // amount feeds. The other five stay zero for this item, and a type not
                        // listed feeds none.
                        EnumAUDTZFLType mZTZLX = ZPPUBAUDTZFLItem1.ZPPUBAUDTZFLMaster.AUDTZFLType;
                        decimal d_zx = 0;
                        decimal d_cf = 0;
                        decimal d_qmzx = 0;
                        decimal d_qmcf = 0;
                        decimal d_NCZBCYJE = 0;
                        decimal d_QMZBCYJE = 0;
                        // The net amount is debit minus credit, so JEJF 100 and JEDF 30 give 70.
                        decimal d_is = ZPPUBAUDTZFLItem1.JEJF - ZPPUBAUDTZFLItem1.JEDF;
                        if (mZTZLX == EnumAUDTZFLType.本年计提折旧Z)
                        {
                            d_qmzx = d_is;
                        }
                        else if (mZTZLX == EnumAUDTZFLType.固定资产折旧摊销)
                        {
                            d_zx = d_is;
                        }
                        else if (mZTZLX == EnumAUDTZFLType.本年计提长期待摊费用摊销L)
                        {
                            d_qmcf = d_is;
                        }
                        else if (mZTZLX == EnumAUDTZFLType.长期待摊费用S)
                        {
                            d_cf = d_is;
                        }
                        else if (mZTZLX == EnumAUDTZFLType.QCZBCY)
                        {
                            d_NCZBCYJE = d_is;
                        }
                        else if (mZTZLX == EnumAUDTZFLType.QMZBCY)
                        {
                            d_QMZBCYJE = d_is;
                        }
                        // An item can name up to seven report templates, and
                        // GetZPPUBAUDTZFLItem_ZPPUBReportTPL_Filed(i) gives the member name of
                        // slot i. Empty slots, templates without a code, and codes with no
                        // matching line are skipped.
                        for (short i = 1; i <= 7; i++)
                        {
                            string sTZXJC1 = ZPUtils.GetZPPUBAUDTZFLItem_ZPPUBReportTPL_Filed(i);
                            ZPPUBReportTPL ZPPUBReportTPL1 = (ZPPUBReportTPL)ZPPUBAUDTZFLItem1.GetMemberValue(sTZXJC1);
                            if (ZPPUBReportTPL1 != null)
                            {
                                s = ZPPUBReportTPL1.Code;
                                if (!string.IsNullOrEmpty(s))
                                {
                                    s = ZPPUBReportTPL1.ReportType.ToString() + "^" + s;
                                    if (dicItems.ContainsKey(s))
                                    {
                                        AuditReport impZPPUBAUDZJBB1 = dicItems[s];
                                        // Credit-side templates take the amount with its sign
                                        // reversed: the 70 above subtracts 70 from a credit line
                                        // and adds 70 to a debit line. Several items on one line
                                        // accumulate.
                                        if (ZPPUBReportTPL1.FDC == EnumReportFDC1.贷)
                                        {
                                            impZPPUBAUDZJBB1.NCZXTZ -= d_zx;
                                            impZPPUBAUDZJBB1.NCCFLTZ -= d_cf;
                                            impZPPUBAUDZJBB1.QMZXTZ -= d_qmzx;
                                            impZPPUBAUDZJBB1.QMCFLTZ -= d_qmcf;
                                            impZPPUBAUDZJBB1.NCZBCY -= d_NCZBCYJE;
                                            impZPPUBAUDZJBB1.QMZBCY -= d_QMZBCYJE;
                                        }
                                        else
                                        {
                                            impZPPUBAUDZJBB1.NCZXTZ += d_zx;
                                            impZPPUBAUDZJBB1.NCCFLTZ += d_cf;
                                            impZPPUBAUDZJBB1.QMZXTZ += d_qmzx;
                                            impZPPUBAUDZJBB1.QMCFLTZ += d_qmcf;
                                            impZPPUBAUDZJBB1.NCZBCY += d_NCZBCYJE;
                                            impZPPUBAUDZJBB1.QMZBCY += d_QMZBCYJE;                                            
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // Saves the first two phases before the check-line passes.
                currentZPUOW.CommitChanges();

                // Twelve amount fields. Each check line's Kmmc is evaluated once per field, so one
                // formula yields its value in every column.
                CCFields.Add("NCWS"); CCFields.Add("NCZBCY"); CCFields.Add("SBNC"); CCFields.Add("NCZXTZ"); CCFields.Add("NCCFLTZ");
                CCFields.Add("QMWS"); CCFields.Add("QMZBCY"); CCFields.Add("SBQM"); CCFields.Add("QMZXTZ"); CCFields.Add("QMCFLTZ"); CCFields.Add("BY"); CCFields.Add("QC");
                // Two full passes: a check line whose formula refers to another check line visited
                // later gets that line's updated value in the second pass. Each pass ends with a
                // commit.
                for (int RecalTime = 0; RecalTime < 2; RecalTime++)
                {
                    int progress = 0;
                    foreach (AuditReport ss in dicItemsHSJY.Values)//报表每个条目计算
                    {
                        progress++;
                        // Progress is shown every 30 lines, with the pass number, the total and
                        // the count so far.
                        if (progress % 30 == 0)
                        {
                            ZPUtilsCore.DisplayMsg(msg1 + "_内部运算,进度：" + RecalTime + "_" + dicItemsHSJY.Count + "-->" + progress);
                        }
                        // Each field is evaluated from the same Kmmc text; only the columns the
                        // formula references change with the field.
                        foreach (string sTZXJC1 in CCFields)//年初，期末，上报年初，上报期末，年初折旧，等
                        {
                            string zz1 = ss.Kmmc; string zz2 = string.Empty;
                            if (!string.IsNullOrEmpty(zz1))
                            {
                                // Spaces are dropped. The loop then consumes zz1 from the left and
                                // builds zz2, the same expression with each line reference
                                // replaced by a number.
                                zz1 = zz1.Replace(" ", "");
                                d = 0;
                                while (zz1.Length > 0)//做中缀表达式转换
                                {
                                    s = ZPUtilsCore.ZPGetSubString(zz1, 0, 1);
                                    // A leading digit or operator starts a literal run. Anything
                                    // else, including a leading dot, is read as a token.
                                    if (".0123456789+-*/()".IndexOf(s) > 0)
                                    {
                                        string yysz = "";
                                        for (int zfi = 0; zfi < zz1.Length; zfi++)//直接读取数字+-*/ ()
                                        {
                                            // The run stops at the first of + - * / ( ). If the
                                            // first character is itself one of these, the run is
                                            // empty and that single character is copied.
                                            if (".0123456789+-*/()".IndexOf(zz1[zfi]) > 10)
                                            {
                                                break;
                                            }
                                            else
                                            {
                                                yysz = yysz + zz1[zfi];
                                            }
                                        }
                                        if (!string.IsNullOrEmpty(yysz))
                                        {
                                            s = yysz;
                                        }
                                        // The copied run is removed from zz1 and appended
                                        // unchanged to zz2.
                                        zz1 = ZPUtilsCore.ZPGetSubString(zz1, s.Length);
                                        zz2 = zz2 + s;
                                    }
                                    else
                                    {
                                        decimal dresult = 0;
                                        // Findnextysf gives the length of the token. The token is
                                        // cut off zz1, and its first character is taken as the
                                        // report type.
                                        int ff2 = ZPUtils.Findnextysf(zz1);
                                        string yspglx0 = ZPUtilsCore.ZPGetSubString(zz1, 0, ff2); zz1 = ZPUtilsCore.ZPGetSubString(zz1, ff2);
                                        string yspglx1 = ZPUtilsCore.ZPGetSubString(yspglx0, 0, 1);
                                        string yspglx2 = ZPUtilsCore.ZPGetSubString(yspglx0, 1, 1);
                                        // A token starting with Z, S, X, B or Q refers to another
                                        // line. Its second character, C or M, picks the year-start
                                        // or period-end column; otherwise the column being
                                        // evaluated is read.
                                        if (yspglx1 == "Z" || yspglx1 == "S" || yspglx1 == "X" || yspglx1 == "B" || yspglx1 == "Q")
                                        {
                                            string sz1 = sTZXJC1;
                                            // Without C or M, the reference text starts right
                                            // after the letter and the column is the one being
                                            // evaluated. So Z1.2 read while BY is evaluated gives
                                            // BY of line Z^1.2.
                                            string sz2 = ZPUtilsCore.ZPGetSubString(yspglx0, 1);
                                            bool ISNY = false;
                                            // For a C token the source column is NCWS, or SBNC
                                            // when SBQM is evaluated. With the current field QMWS,
                                            // ZC1.2 reads the NCWS of line Z^1.2.
                                            if (yspglx2 == "C")//取的年初值
                                            {
                                                sz2 = ZPUtilsCore.ZPGetSubString(yspglx0, 2);
                                                sz1 = "NCWS";
                                                if (sTZXJC1 == "SBQM")
                                                {
                                                    sz1 = "SBNC";
                                                }
                                                // On B lines the source is remapped: NCOK for SBQM
                                                // and SBNC, and NCWS for NCWS.
                                                if (ss.ReportType == EnumReportType.B)
                                                {
                                                    if (sTZXJC1 == "SBQM")
                                                    {
                                                        sz1 = "NCOK";
                                                    }
                                                    if (sTZXJC1 == "NCWS")
                                                    {
                                                        sz1 = "NCWS";
                                                    }
                                                    if (sTZXJC1 == "SBNC")
                                                    {
                                                        sz1 = "NCOK";
                                                    }
                                                } ISNY = true;
                                            }
                                            else if (yspglx2 == "M")//取的期末值
                                            {
                                                // For an M token the source is QMWS, or SBQM when
                                                // SBQM is evaluated. B lines use QMOK for SBQM, NCWS
                                                // for NCWS and NCOK for SBNC.
                                                sz2 = ZPUtilsCore.ZPGetSubString(yspglx0, 2);
                                                if (sz2 == "6001_1")
                                                {
                                                    sz2 = ZPUtilsCore.ZPGetSubString(yspglx0, 2);
                                                }
                                                sz1 = "QMWS";
                                                if (sTZXJC1 == "SBQM")
                                                {
                                                    sz1 = "SBQM";
                                                }
                                                if (ss.ReportType == EnumReportType.B)
                                                {
                                                    if (sTZXJC1 == "SBQM")
                                                    {
                                                        sz1 = "QMOK";
                                                    }
                                                    if (sTZXJC1 == "NCWS")
                                                    {
                                                        sz1 = "NCWS";
                                                    }
                                                    if (sTZXJC1 == "SBNC")
                                                    {
                                                        sz1 = "NCOK";
                                                    }
                                                } ISNY = true;
                                            }
                                            // The key is the token's letter, ^ and the rest of the
                                            // token, so it matches only lines whose ReportType
                                            // name is that letter. An unknown key leaves dresult
                                            // at 0.
                                            string ff1 = string.Format("{0}^{1}", yspglx1, sz2);
                                            if (dicItems.ContainsKey(ff1))
                                            {
                                                dresult = 0;
                                                if (!string.IsNullOrEmpty(sz1))
                                                {
                                                    // The named member is read from the referenced line
                                                    // and cast to decimal.
                                                    dresult = (decimal)dicItems[ff1].GetMemberValue(sz1);
                                                }
                                                // On X lines, a C or M reference yields its value
                                                // only while QMWS, SBQM or NCWS is evaluated; every
                                                // other column gets 0 for it.
                                                if (ss.ReportType == EnumReportType.X && ISNY == true)
                                                {
                                                    if (sTZXJC1 != "QMWS" && sTZXJC1 != "SBQM" && sTZXJC1 != "NCWS")
                                                    {
                                                        dresult = 0;
                                                    }
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // Tokens that do not start with a type letter are
                                            // taken as numbers through ZPStrToDecimal.
                                            dresult = ZPUtils.ZPStrToDecimal(yspglx0);
                                        }
                                        // After the number, the next character of zz1, the one
                                        // ending the token, is copied to zz2 and dropped from zz1.
                                        zz2 = zz2 + dresult.ToString();
                                        zz2 = zz2 + ZPUtilsCore.ZPGetSubString(zz1, 0, 1); zz1 = ZPUtilsCore.ZPGetSubString(zz1, 1);
                                    }
                                }
                                try
                                {
                                    // GetExcelEval evaluates the built text. A null result or any
                                    // exception leaves the field as it was, since the catch below
                                    // is empty.
                                    object result = ZPUtilsCore.GetExcelEval(zz2);
                                    if (result != null)
                                    {
                                        d = Convert.ToDecimal(result);
                                        // For X lines whose code contains .5.2.1, BZGT1 records
                                        // the QMWS of the line keyed 6^15.1.5.1.1, followed by ≠
                                        // and the new value when they differ. It is rewritten for
                                        // each evaluated field.
                                        if (ss.ReportType == EnumReportType.X && ss.Code.IndexOf(".5.2.1") >= 0 && dicItems.ContainsKey("6^15.1.5.1.1"))
                                        {
                                            ss.BZGT1 = dicItems["6^15.1.5.1.1"].QMWS.ToString();
                                            if (d != dicItems["6^15.1.5.1.1"].QMWS)
                                            {
                                                ss.BZGT1 = ss.BZGT1 + "≠" + d.ToString();
                                            }
                                        }
                                        // Same sync rule as in the first phase. It runs before the
                                        // new value is stored, so SBNC/SBQM receive NCWS/QMWS as
                                        // they stand at that moment.
                                        if (ISCWJK || ((impZPPUBAUDZJBB_SearchClass.ReadSBOK != EnumXAFYesNo.Yes || impZPPUBAUDZJBB_SearchClass.KJQJMode != AuditCutoffMode.年度最后一个会计期) &&
                                            ss.ReportType != EnumReportType.模型到报表过滤))
                                        {
                                            ss.SBNC = ss.NCWS;
                                            ss.SBQM = ss.QMWS;
                                        }
                                        ((XPBaseObject)ss).SetMemberValue(sTZXJC1, d);
                                    }
                                }
                                catch
                                {
                                }
                            }
                        }
                    }
                    // Commits each pass.
                    currentZPUOW.CommitChanges();
                }
                //特殊报表计算
                if (ReQS == EnumYSMode.重新运算)
                {
                    // Last phase, only in 重新运算 mode. Lines of the 保险金额情况表_保险合同基本情况表 type take
                    // NCWS, SBNC, QMWS, SBQM and QYQMYS from the formulas on their template, each
                    // evaluated by year and month.
                    foreach (AuditReport ss in impZPPUBAUDZJBBs)
                    {
                        if (ss.ReportType == EnumReportType.保险金额情况表_保险合同基本情况表)
                        {
                            // Each template formula column is evaluated only if it holds text; an
                            // empty formula keeps the stored value.
                            zzz1 = ss.ZPPUBReportTPL.NCWSBDS;
                            if (!string.IsNullOrEmpty(zzz1))
                            {
                                d = ZPWordExcelFun.GetBDSValue(zzz1, EnumBDSDTCal.年月);
                                ss.NCWS = d;
                            }
                            zzz1 = ss.ZPPUBReportTPL.SBNCBDS;
                            if (!string.IsNullOrEmpty(zzz1))
                            {
                                d = ZPWordExcelFun.GetBDSValue(zzz1, EnumBDSDTCal.年月);
                                ss.SBNC = d;
                            }
                            zzz1 = ss.ZPPUBReportTPL.QMWSBDS;
                            if (!string.IsNullOrEmpty(zzz1))
                            {
                                d = ZPWordExcelFun.GetBDSValue(zzz1, EnumBDSDTCal.年月);
                                ss.QMWS = d;
                            }
                            zzz1 = ss.ZPPUBReportTPL.SBQMBDS;
                            if (!string.IsNullOrEmpty(zzz1))
                            {
                                d = ZPWordExcelFun.GetBDSValue(zzz1, EnumBDSDTCal.年月);
                                ss.SBQM = d;
                            }
                            zzz1 = ss.ZPPUBReportTPL.QYQMYSBDS;
                            if (!string.IsNullOrEmpty(zzz1))
                            {
                                d = ZPWordExcelFun.GetBDSValue(zzz1, EnumBDSDTCal.年月);
                                ss.QYQMYS = d;
                            }
                            // Committed after each such line.
                            currentZPUOW.CommitChanges();
                        }
                    }
                }
            }
            finally
            {
                // Cleanup runs even after the duplicate-key return or an error. The status display
                // is stopped and CalBZ is set on the caller's search record, and any failure here
                // is swallowed.
                try
                {
                    ZPUtilsCore.StopDisplayMsg();
                    impZPPUBAUDZJBB_SearchClass.CalBZ = true;
                    currentZPUOW.CommitChanges();
                }
                catch
                {
                }
                // The unit of work is disposed here.
                if (currentZPUOW != null)
                {
                    currentZPUOW.Dispose();
                    currentZPUOW = null;
                }
            }
        }
    }

    /// <summary>
    /// Non-persistent row for a monthly check of cash-flow totals against the debit and credit
    /// totals of cash accounts. Only the five stored values are set; the four differences are
    /// computed on each read.
    /// </summary>
    [NonPersistent]
    [System.ComponentModel.DisplayName(@"现金净流入核对(按月)")]
    [DefaultProperty("End_Month")]
    [ZPEnumMK(EnumMK.报表模型1之计算)]
    [ZPEnumTableType(EnumTableType.Class_备份临时表)]
    public class CashFlowCheckMonthly : ZPAudLiteBase, ISupportNoShowDetailView
    {
        /// <summary>
        /// XPO creates objects through this session constructor.
        /// </summary>
        public CashFlowCheckMonthly(Session session)
            : base(session)
        {
        }
        /// <summary>
        /// Nothing is set beyond the base class, so all amounts start at 0.
        /// </summary>
        public override void AfterConstruction()
        {
            base.AfterConstruction();
        }


        /// <summary>
        /// Backing fields; the setters go through SetPropertyValue so XPO raises change
        /// notifications.
        /// </summary>
        int _End_Month;
        decimal _CashInflow;
        decimal _CashOutflow;
        decimal _CashAccountDebitTotal;
        decimal _CashAccountCreditTotal;


        /// <summary>
        /// The month of the report period this row checks.
        /// </summary>
        [DevExpress.Xpo.DisplayName(@"报表期间月份")]
        public int End_Month
        {
            get { return _End_Month; }
            set { SetPropertyValue<int>("End_Month", ref _End_Month, value); }
        }

        [DevExpress.Xpo.DisplayName(@"现金流入")]
        public decimal CashInflow
        {
            get { return _CashInflow; }
            set { SetPropertyValue<decimal>("CashInflow", ref _CashInflow, value); }
        }

        [DevExpress.Xpo.DisplayName(@"现金流出")]
        public decimal CashOutflow
        {
            get { return _CashOutflow; }
            set { SetPropertyValue<decimal>("CashOutflow", ref _CashOutflow, value); }
        }

        [DevExpress.Xpo.DisplayName(@"现金净流入")]
        public decimal NetCashInflow
        {
            // Inflow minus outflow: 500 in and 200 out give 300.
            get { return CashInflow - CashOutflow; }
        }

        [DevExpress.Xpo.DisplayName(@"现金科目借方合计")]
        public decimal CashAccountDebitTotal
        {
            get { return _CashAccountDebitTotal; }
            set { SetPropertyValue<decimal>("CashAccountDebitTotal", ref _CashAccountDebitTotal, value); }
        }

        [DevExpress.Xpo.DisplayName(@"现金科目贷方合计")]
        public decimal CashAccountCreditTotal
        {
            get { return _CashAccountCreditTotal; }
            set { SetPropertyValue<decimal>("CashAccountCreditTotal", ref _CashAccountCreditTotal, value); }
        }

        [DevExpress.Xpo.DisplayName(@"现金科目借-贷(差)")]
        [DevExpress.Persistent.Base.Index(22)]
        public decimal CashAccountDifference
        {
            // Debit minus credit of the cash accounts: 520 and 210 give 310.
            get { return CashAccountDebitTotal - CashAccountCreditTotal; }
        }
        [DevExpress.Xpo.DisplayName(@"核对结果(净流入-科目借贷差)")]
        [DevExpress.Persistent.Base.Index(22)]
        public decimal CheckResult
        {
            // Net flow minus account difference, 300 - 310 = -10 with the figures above; 0 means
            // the two agree. It also equals DFLCCE - JFLRCE.
            get { return NetCashInflow - CashAccountDifference; }
        }

        [DevExpress.Xpo.DisplayName(@"科目借方-流入(差)")]
        [DevExpress.Persistent.Base.Index(31)]
        public decimal JFLRCE
        {
            // Debit total minus inflow: 520 - 500 = 20.
            get { return CashAccountDebitTotal - CashInflow; }
        }

        [DevExpress.Xpo.DisplayName(@"科目贷方-流出(差)")]
        [DevExpress.Persistent.Base.Index(32)]
        public decimal DFLCCE
        {
            // Credit total minus outflow: 210 - 200 = 10.
            get { return CashAccountCreditTotal - CashOutflow; }
        }

    }
}
