/*
 * Static helpers that rebuild per-book, per-year audit data held in XPO objects: grouping rules on
 * ZPAUDAccountYear, subject mappings to a template, unified subject codes, merged check codes and
 * a set of year checks. ZPAUDAccountYear_SetPro writes the leading-digit group strings ZC, FZ, QY,
 * CB and SY onto a year record, and CalcBalanceSummary, ZPAUDAccountYearVC_JYPro and
 * ZPAUDAccountYearVC_SYJY_Pro read them to sort subjects into five totals. MatchSubjectMappings
 * fills KMDZ on subjects, and RebuildSubjectAdjustments uses those mappings as anchors when it
 * builds the unified-code table and, on request, writes the codes into OldCode. Every public entry
 * opens its own object space from ZpmainRemoteClient.ZPApplication, and the heavier ones work in a
 * separate UnitOfWork on the same data layer that commits once at the end. Check rows are deleted
 * and rebuilt on each run, and ZPAUDAccountYearVC_SGTJ_JYPro recomputes the carry-over amounts
 * from the rows already attached to a year.
 */
#region

using System;
using System.Collections.Generic;
using DevExpress.Data.Filtering;
using DevExpress.ExpressApp;
using DevExpress.ExpressApp.Editors;
using DevExpress.ExpressApp.Xpo;
using DevExpress.Xpo;
using DevExpress.Xpo.DB;
using pellavel.Module;
using pellavel.Module.Public;

#endregion

namespace pellavel.Module.pub
{
    //辅助工具
    public class LedgerUtils
    {
        #region CalcBalanceSummary 根据科目余额表 重新生成 资产 负债 权益 成本 损益

        /// <summary>
        /// Sums the month balance (member "YE" + impMonth) of every level-1 subject of one book and
        /// year into five totals, choosing the total by the first character of OldCode. The digit
        /// strings come from that year's ZPAUDAccountYear, or from the defaults "1" to "5" when the
        /// year has no record. ZPAUDAccountYearVC_JYPro calls it with month 12 of the prior year
        /// and month 0 of the checked year; a year with no subjects simply returns five zeros.
        /// </summary>
        public static void CalcBalanceSummary(IObjectSpace tmpObjectSpace, string ZPAUDAccountBookOid, int impYear,
            int impMonth,
            out decimal ZC, out decimal FZ, out decimal QY, out decimal CB, out decimal SY)
        {
            //准备数据
            string ZPAUD_ZC = "1";
            // Fallback group strings, used only when no year record matches; each string holds the
            // leading digits that belong to its group.
            string ZPAUD_FZ = "2";
            string ZPAUD_QY = "3";
            string ZPAUD_CB = "4";
            string ZPAUD_SY = "5";
            // The book Oid goes in as the ? parameter while the year is concatenated; the same
            // string is extended below, so both queries take ZPAUDAccountBookOid as their single
            // parameter.
            string TmpFilter = "ZPAUDAccountBook.Oid=? && Year=" + impYear;
            var impZPAUDAccountYear =
                tmpObjectSpace.FindObject<ZPAUDAccountYear>(CriteriaOperator.Parse(TmpFilter, ZPAUDAccountBookOid));
            // A year record replaces all five defaults at once, so a layout such as QY = "3;4"
            // applies only once ZPAUDAccountYear_SetPro has run for that year.
            if (impZPAUDAccountYear != null)
            {
                ZPAUD_ZC = impZPAUDAccountYear.ZC;
                ZPAUD_FZ = impZPAUDAccountYear.FZ;
                ZPAUD_QY = impZPAUDAccountYear.QY;
                ZPAUD_CB = impZPAUDAccountYear.CB;
                ZPAUD_SY = impZPAUDAccountYear.SY;
            }
            //计算
            ZC = 0;
            FZ = 0;
            QY = 0;
            CB = 0;
            SY = 0;
            // Only level-1 subjects are summed; lower levels never enter any total.
            TmpFilter += " && Level=1";
            // The cast needs an XPO-backed object space; any other IObjectSpace raises
            // InvalidCastException here.
            foreach (ZPAUDVoucherSubject object1 in
                new XPCollection<ZPAUDVoucherSubject>(
                    ((XPObjectSpace) tmpObjectSpace).Session, CriteriaOperator.Parse(TmpFilter, ZPAUDAccountBookOid)))
            {
                // Grouping reads OldCode rather than Code, so after RebuildSubjectAdjustments
                // writes unified codes into OldCode the totals follow the unified numbering, and
                // ResetSubjectCodes brings back grouping by the original codes.
                string tmpOldCode = object1.OldCode;
                // A subject with a null or empty OldCode adds nothing to any total.
                if (!string.IsNullOrEmpty(tmpOldCode))
                {
                    tmpOldCode = tmpOldCode.Substring(0, 1);
                    // The chain is tested in the order ZC, FZ, QY, CB, SY and the first string
                    // containing the digit wins; a digit found in none of them, such as "6" under
                    // the defaults, is ignored. Example: OldCode "2241" matches FZ = "2" and never
                    // reaches QY.
                    if (ZPAUD_ZC.IndexOf(tmpOldCode) >= 0)
                    {
                        // The unboxing cast needs the YE member to hold a decimal; a null value
                        // throws and ends the whole calculation.
                        ZC = ZC + (decimal) object1.GetMemberValue("YE" + impMonth);
                    }
                    else if (ZPAUD_FZ.IndexOf(tmpOldCode) >= 0)
                    {
                        FZ = FZ + (decimal) object1.GetMemberValue("YE" + impMonth);
                    }
                    else if (ZPAUD_QY.IndexOf(tmpOldCode) >= 0)
                    {
                        QY = QY + (decimal) object1.GetMemberValue("YE" + impMonth);
                    }
                    else if (ZPAUD_CB.IndexOf(tmpOldCode) >= 0)
                    {
                        CB = CB + (decimal) object1.GetMemberValue("YE" + impMonth);
                    }
                    else if (ZPAUD_SY.IndexOf(tmpOldCode) >= 0)
                    {
                        SY = SY + (decimal) object1.GetMemberValue("YE" + impMonth);
                    }
                }
            }
            // FZ, QY and SY are negated, so a stored balance of -500 on a "2" subject comes back
            // as FZ = 500; the year check compares ZC + CB against FZ + SY + QY with both sides in
            // this form.
            FZ = -1*FZ;
            QY = -1*QY;
            SY = -1*SY;
        }

        #endregion


        #region ZPAUDAccountYear_SetPro 根据会计年度+备份 生成客户端可执行明细

        /// <summary>
        /// Derives the grouping settings of a year record from its subjects and from GetKJZD:
        /// MaxKMDM, the BNLYKMDM subject, KJZD, the five group strings and the SRKMDM and NOJYKMDM
        /// lists. It only sets properties and never commits, so the caller must commit; the callers
        /// in this class run it right after creating the record and assigning its book.
        /// </summary>
        public static void ZPAUDAccountYear_SetPro(ZPAUDAccountYear curZPAUDAccountYear)
        {
            // Without a book no subject can be queried, so the record is left untouched; the book
            // has to be assigned before this call.
            if (curZPAUDAccountYear.ZPAUDAccountBook == null)
            {
                return;
            }
            ZPAUDVoucherSubject zpaudVSUB;
            string TmpFilter = "";
            TmpFilter = "ZPAUDAccountBook.Oid='" + curZPAUDAccountYear.ZPAUDAccountBook.Oid + "' && Year=" +
                        curZPAUDAccountYear.Year;
            string tmpSubFilter;
            string CurMaxKMDM = string.Empty;
            // Max over OldCode compares strings, so "6601" ranks above "1001"; the result is null
            // when the year has no subjects, leaving MaxKMDM empty.
            object tmpValue = curZPAUDAccountYear.Session.Evaluate<ZPAUDVoucherSubject>(
                CriteriaOperator.Parse("Max(OldCode)"), CriteriaOperator.Parse(TmpFilter));
            if (tmpValue != null)
            {
                CurMaxKMDM = tmpValue.ToString();
            }
            // Only the leading character is kept, e.g. a maximum of "6601" stores MaxKMDM = "6".
            if (!string.IsNullOrEmpty(CurMaxKMDM))
            {
                CurMaxKMDM = CurMaxKMDM.Substring(0, 1);
            }
            // These starting values survive only for KJZZ_OLD, which overrides just tmpSY; tmpZC
            // is the value later written to QY, not to ZC.
            string tmpZC = "3";
            string tmpCB = "4";
            string tmpSY = "5";
            // Exact match on the subject named 本年利润 in this year; when none exists BNLYKMDM is not
            // set here, and the carry-over checks that test BNLYKMDM for emptiness skip their
            // voucher section.
            tmpSubFilter = TmpFilter + " && Name=='本年利润'";
            zpaudVSUB = curZPAUDAccountYear.Session.FindObject<ZPAUDVoucherSubject>(
                CriteriaOperator.Parse(tmpSubFilter));
            if (zpaudVSUB != null)
            {
                // BNLYKMDM is later used as a Like prefix to find the voucher lines posted to this
                // subject and, through them, the vouchers to examine.
                curZPAUDAccountYear.BNLYKMDM = zpaudVSUB.OldCode;
                curZPAUDAccountYear.BNLYKMMC = zpaudVSUB.Name;
                curZPAUDAccountYear.QY = zpaudVSUB.OldCode.Substring(0, 1);
            }
            // The year is narrowed to short for GetKJZD; the result chooses which leading digits
            // count as QY, CB and SY.
            EnumKJZD tmpKJZD = ZPUtilsAud.GetKJZD(curZPAUDAccountYear.ZPAUDAccountBook, (short) curZPAUDAccountYear.Year,
                false);
            // Layout chosen below, with ZC = "1" and FZ = "2" in every case: KJZD2007X gives QY
            // "3", CB "5", SY "4"; KJZC00_OLD gives QY "3;4", CB "5", SY "6"; KJZZ_OLD gives QY
            // "3", CB "4", SY "5".
            if (tmpKJZD == EnumKJZD.KJZD2007X)
            {
                tmpSY = "4";
                tmpCB = "5";
            }
            else if (tmpKJZD == EnumKJZD.KJZC00_OLD)
            {
                tmpSY = "6";
                tmpZC = "3;4";
                tmpCB = "5";
            }
            else if (tmpKJZD == EnumKJZD.KJZZ_OLD)
            {
                tmpSY = "5";
            }
            else
            {
                // Any other KJZD is stored as AUD_NULL and given the KJZC00_OLD layout;
                // MatchSubjectMappings treats AUD_NULL like KJZZ_OLD when it applies its class-1/2
                // restriction.
                tmpKJZD = EnumKJZD.AUD_NULL;
                tmpSY = "6";
                tmpZC = "3;4";
                tmpCB = "5";
            }
            curZPAUDAccountYear.KJZD = tmpKJZD;
            // A group string may list several digits separated by ';', which the IndexOf tests in
            // the balance sums accept digit by digit.
            curZPAUDAccountYear.ZC = "1";
            curZPAUDAccountYear.FZ = "2";
            curZPAUDAccountYear.QY = tmpZC;
            curZPAUDAccountYear.CB = tmpCB;
            curZPAUDAccountYear.SY = tmpSY;
            curZPAUDAccountYear.MaxKMDM = CurMaxKMDM;
            // SRKMDM
            string tmpSRKMDM = "";
            // SRKMDM lists the level-1 subjects whose OldCode starts with the SY digit and whose
            // name contains 收入 or 收益, each appended as code~name; so two matches give
            // "c1~n1;c2~n2;", and no match leaves an empty string.
            tmpSubFilter = TmpFilter + " &&  OldCode Like '" + tmpSY +
                        "%' &&  (Name Like '%收入%' || Name Like '%收益%') && Level=1";
            foreach (ZPAUDVoucherSubject object1 in
                new XPCollection<ZPAUDVoucherSubject>(
                    curZPAUDAccountYear.Session, CriteriaOperator.Parse(tmpSubFilter)))
            {
                tmpSRKMDM = tmpSRKMDM + object1.OldCode + "~" + object1.Name + ";";
            }
            curZPAUDAccountYear.SRKMDM = tmpSRKMDM;
            // NOJYKMDM
            string tmpNOJYKMDM = "";
            // NOJYKMDM holds the level-1 SY subjects whose name contains both 损 and 调整, in the
            // same code~name; form; the carry-over checks parse it with ZPSYKMDMStringToList and
            // leave out subjects whose code begins a listed entry.
            tmpSubFilter = TmpFilter + " &&  OldCode Like '" + tmpSY +
                        "%' && ( (Name Like '%损%' && Name Like '%调整%') ) && Level=1";
            foreach (ZPAUDVoucherSubject object1 in
                new XPCollection<ZPAUDVoucherSubject>(
                    curZPAUDAccountYear.Session, CriteriaOperator.Parse(tmpSubFilter)))
            {
                tmpNOJYKMDM = tmpNOJYKMDM + object1.OldCode + "~" + object1.Name + ";";
            }

            curZPAUDAccountYear.NOJYKMDM = tmpNOJYKMDM;
        }

        #endregion

        #region 年头尾维护当年的------Start

        /// <summary>
        /// Deletes every year record of the book with Year from beignYear through endYear
        /// inclusive, in a fresh object space, and commits at once; a reversed range matches
        /// nothing and deletes nothing.
        /// </summary>
        public static void ZPAUDAccountYear_Del_Pro(ZPAUDAccountBook impZPAUDAccountBook, ushort beignYear,
            ushort endYear)
        {
            IObjectSpace os = ZpmainRemoteClient.ZPApplication.CreateObjectSpace();
            string TmpFilter = "ZPAUDAccountBook.Oid='" + impZPAUDAccountBook.Oid + "' &&  Year>=" + beignYear +
                               " && Year<=" + endYear;
            var xpcZPAUDAccountYear =
                new XPCollection<ZPAUDAccountYear>(((XPObjectSpace) os).Session, CriteriaOperator.Parse(TmpFilter));
            ((XPObjectSpace) os).Session.Delete(xpcZPAUDAccountYear);
            os.CommitChanges();
        }

        /// <summary>
        /// Makes sure the year record exists, runs the level-1 mapping when it is not yet marked
        /// done or the template changed, runs the detail mapping once when MXDZ is Disabled, and
        /// then can open the level-1 mapping list. Each MatchSubjectMappings call works in its own
        /// object space and unit of work, not in os.
        /// </summary>
        public static void ZPAUDAccountYearVC_KMDZPro(ZPAUDAccountBook impZPAUDAccountBook, ushort impYear,
            EnumXAFShowForm showFormBZ)
        {
            IObjectSpace os = ZpmainRemoteClient.ZPApplication.CreateObjectSpace();
            string TmpFilter = "ZPAUDAccountBook.Oid='" + impZPAUDAccountBook.Oid + "' && Year=" + impYear;
            var curZPAUDAccountYear = os.FindObject<ZPAUDAccountYear>(CriteriaOperator.Parse(TmpFilter));
            // A missing year record is created, set up by ZPAUDAccountYear_SetPro and committed
            // before any mapping runs, because MatchSubjectMappings looks the record up in the
            // store and returns early when it is absent.
            if (curZPAUDAccountYear == null)
            {
                curZPAUDAccountYear = os.CreateObject<ZPAUDAccountYear>();
                curZPAUDAccountYear.Year = impYear;
                // The book is fetched by key into os because an object from another object space
                // cannot be assigned to an object of this one; it must be set before SetPro, which
                // returns early without a book.
                curZPAUDAccountYear.ZPAUDAccountBook = os.GetObjectByKey<ZPAUDAccountBook>(impZPAUDAccountBook.Oid);
                ZPAUDAccountYear_SetPro(curZPAUDAccountYear);
                os.CommitChanges();
            }
            // The comparison is against the template Oid stored on the year. Switching the book to
            // another template forces a fresh level-1 mapping; a book without one goes there too,
            // for the missing-template message.
            if (!curZPAUDAccountYear.KMDZOK ||
                null == AuditUtils.Get_ZPPUBMBGroup(impZPAUDAccountBook).ZPPUBSubjectTPLMaster ||
                curZPAUDAccountYear.ZPPUBSubjectTPLMaster != AuditUtils.Get_ZPPUBMBGroup(impZPAUDAccountBook).ZPPUBSubjectTPLMaster.Oid)
            {
                MatchSubjectMappings(impZPAUDAccountBook, curZPAUDAccountYear.Year, true, true, "");
            }
            // The flag is set only after the mapping call returns, so an exception inside it
            // leaves KMDZOK false and the next call maps again.
            curZPAUDAccountYear.KMDZOK = true;
            os.CommitChanges();
            // Disabled triggers one detail pass with ReDo and an empty code list, so
            // MatchSubjectMappings gathers the level-1 codes itself; MXDZ then becomes Yes and
            // later calls skip this step.
            if (curZPAUDAccountYear.MXDZ == AuditToggle.Disabled)
            {
                MatchSubjectMappings(impZPAUDAccountBook, curZPAUDAccountYear.Year, false, true, "");
                curZPAUDAccountYear.MXDZ = AuditToggle.Yes;
                os.CommitChanges();
            }
            // When requested, the level-1 mapping list opens in the current window; the year is
            // first stored in the shared GVar.SVar.CaclEndYear, and the list filter takes the book
            // from GVar.SVar.CurrentZPAUDAccountBookOid rather than from impZPAUDAccountBook,
            // while the year comes from impYear.
            if (showFormBZ == EnumXAFShowForm.yes)
            {
                // 显示科目对照表
                GVar.SVar.CaclEndYear = curZPAUDAccountYear.Year;
                CollectionSourceBase cs = new CollectionSource(os, typeof (ZPAUDVoucherSubject));
                ListView lvz =
                    ZpmainRemoteClient.ZPApplication.CreateListView(
                        "ZPAUDVoucherSubject_ListView_KMDZ_ZZPP", cs, true);
                TmpFilter = string.Concat("ZPAUDAccountBook.Oid='", GVar.SVar.CurrentZPAUDAccountBookOid, "' && Year=",
                    impYear, " && (Level=1)");
                XafUtils.ListView_Set_NoCriteria(lvz, TmpFilter);
                var svcd = new ShowViewParameters();
                svcd.CreatedView = lvz;
                svcd.Context = TemplateContext.View;
                svcd.TargetWindow = TargetWindow.Current;
                ZpmainRemoteClient.ZPApplication.ShowViewStrategy.ShowView(svcd, new ShowViewSource(null, null));
            }
        }

        /// <summary>
        /// 科目统一化
        /// </summary>
        /// <param name="impZPAUDAccountBook"></param>
        /// <param name="jzYear">借资年 开始年分</param>
        /// <param name="impYear">当前年度</param>
        /// <param name="Redo">需要重做吗?</param>
        /// <param name="GXKMKT"></param>
        /// <param name="showFormBZ"></param>
        public static void RebuildSubjectAdjustments(ZPAUDAccountBook impZPAUDAccountBook, ushort jzYear, ushort impYear, bool Redo,
            bool GXKMKT, EnumXAFShowForm showFormBZ)
        {
            // Builds the unified-code table (ZPAUDAccountKMKNTZ and its items) for one year by
            // matching each subject to year jzYear: first by identical FullName, then by a name
            // rebuilt from a KMDZ-mapped subject's RootHYKMMC, then through a shared mapping or
            // the parent's unified code; unmatched subjects keep their own Code or a free variant
            // of it. Years outside CreateYear..CurYear are refused with a message before anything
            // is written.
            if (impYear < impZPAUDAccountBook.CreateYear)
            {
                ZPUtilsCore.ZPShowErrMessage("校验年度:(" + impYear + ")小于账套“建账起始年度:(" + impZPAUDAccountBook.CreateYear +
                                             ")”");
                return;
            }
            if (impYear > impZPAUDAccountBook.CurYear)
            {
                ZPUtilsCore.ZPShowErrMessage("校验年度:(" + impYear + ")大于账套“凭证最大年度:(" + impZPAUDAccountBook.CurYear +
                                             ")”");
                return;
            }
            string TmpFilter;

            IObjectSpace ospace = ZpmainRemoteClient.ZPApplication.CreateObjectSpace();
            TmpFilter = "ZPAUDAccountBook.Oid='" + impZPAUDAccountBook.Oid + "' && Year=" + impYear;
            var impZPAUDAccountKMKNTZ = ospace.FindObject<ZPAUDAccountKMKNTZ>(CriteriaOperator.Parse(TmpFilter));
            // A new header, or one without items, forces Redo, so a call with Redo false never
            // leaves the year without a table.
            if (impZPAUDAccountKMKNTZ == null)
            {
                impZPAUDAccountKMKNTZ = ospace.CreateObject<ZPAUDAccountKMKNTZ>();
                impZPAUDAccountKMKNTZ.Year = impYear;
                impZPAUDAccountKMKNTZ.ZPAUDAccountBook =
                    ospace.GetObjectByKey<ZPAUDAccountBook>(impZPAUDAccountBook.Oid);
                // The new header is committed at once so that the unit of work below can load it
                // by key from the store.
                ospace.CommitChanges();
                Redo = true;
            }
            else
            {
                if (impZPAUDAccountKMKNTZ.ZPAUDAccountKMKNTZItems.Count == 0)
                {
                    Redo = true;
                }
            }
            // JZYear is set on the object in ospace and committed at once, since the unit of work
            // below loads its own copy from the store.
            impZPAUDAccountKMKNTZ.JZYear = jzYear;
            ospace.CommitChanges();
            // With Redo false only JZYear is updated and the existing items are kept as they are.
            if (Redo)
            {
                UnitOfWork uow = null;
                try
                {
                    // The rebuild runs in its own UnitOfWork on the same data layer, so the header
                    // is reloaded by key there; the old items are deleted and that deletion is
                    // committed at once, so it stands even if building the new items fails later.
                    uow = new UnitOfWork(((XPObjectSpace) ospace).Session.DataLayer);
                    impZPAUDAccountKMKNTZ = uow.GetObjectByKey<ZPAUDAccountKMKNTZ>(impZPAUDAccountKMKNTZ.Oid);
                    uow.Delete(impZPAUDAccountKMKNTZ.ZPAUDAccountKMKNTZItems);
                    uow.CommitChanges();
                    //准备数据 当前会计年度所有凭证科目表
                    TmpFilter = string.Concat("ZPAUDAccountBook.Oid='", impZPAUDAccountBook.Oid,
                        "'  && Year=", impYear);
                    // Current-year subjects in ascending Code order; the order matters because a
                    // parent whose Code prefixes its child's sorts first, and the child's parent
                    // lookup reads codes recorded earlier in the loop.
                    var xpc = new XPCollection<ZPAUDVoucherSubject>(uow, CriteriaOperator.Parse(TmpFilter),
                        new SortProperty("Code", SortingDirection.Ascending));

                    string tmpCode, tmpName;
                    string tmpatchPPCode = string.Empty;
                    string tmpatchPPHYKM = string.Empty;
                    string tmpFullName = string.Empty;

                    #region var

                    // KMQCDictionary maps a jzYear FullName to that subject's OldCode;
                    // KMBaseDictionary maps a jzYear Code to its subject; HYKMDictionary maps a
                    // rebuilt name (anchor RootHYKMMC plus the rest of FullName) to OldCode. The
                    // first entry for a key wins in the two name maps.
                    Dictionary<string, string> KMQCDictionary = new Dictionary<string, string>(StringComparer.Ordinal);

                    Dictionary<string, ZPAUDVoucherSubject> KMBaseDictionary =
                        new Dictionary<string, ZPAUDVoucherSubject>(StringComparer.Ordinal);
                    Dictionary<string, string> HYKMDictionary =
                        new Dictionary<string, string>(StringComparer.Ordinal);

                    //准备数据 上年度所有科目表
                    if (jzYear != impYear)
                    {
                        // When jzYear equals impYear this block is skipped and the three lookups
                        // stay empty, so no subject matches by name or rebuilt name and every code
                        // comes from the later rules or the subject's own Code.
                        TmpFilter = string.Concat("ZPAUDAccountBook.Oid='", impZPAUDAccountBook.Oid,
                            "'  && Year=",
                            jzYear);
                        foreach (
                            var i1 in
                                new XPCollection<ZPAUDVoucherSubject>(uow, CriteriaOperator.Parse(TmpFilter),
                                    new SortProperty("Code", SortingDirection.Ascending))
                            )
                        {
                            // tmpName holds OldCode in this loop, so the lookups return the jzYear
                            // subject's OldCode, which may already be a unified code written by an
                            // earlier run with GXKMKT.
                            tmpCode = i1.FullName;
                            tmpName = i1.OldCode;
                            //加入字典
                            //1.全称 + 去年开始年分科目编码
                            if (!KMQCDictionary.ContainsKey(tmpCode))
                            {
                                KMQCDictionary.Add(tmpCode, tmpName);
                            }
                            //2.当且发现 对应 科目 本年有了
                            if (null != i1.KMDZ)
                            {
                                // A mapped subject becomes the anchor for itself and for every
                                // later subject in Code order whose FullName starts with its
                                // FullName, until the next mapped subject replaces it.
                                tmpatchPPCode = tmpCode;
                                tmpatchPPHYKM = i1.RootHYKMMC;
                            }
                            if (!string.IsNullOrEmpty(tmpatchPPCode))
                            {
                                // Example: anchor FullName "P" with RootHYKMMC "R" and a later
                                // FullName "P\x" give the key "R\x"; the anchor itself gives just
                                // "R".
                                if (tmpCode.StartsWith(tmpatchPPCode))
                                {
                                    tmpFullName = tmpatchPPHYKM;
                                    if (tmpCode.Length > tmpatchPPCode.Length)
                                    {
                                        tmpFullName = tmpFullName + tmpCode.Substring(tmpatchPPCode.Length);
                                    }
                                    if (!HYKMDictionary.ContainsKey(tmpFullName))
                                    {
                                        HYKMDictionary.Add(tmpFullName, tmpName);
                                    }
                                }
                            }

                            // Add throws ArgumentException if jzYear holds two subjects with the
                            // same Code, which ends the rebuild before anything new is committed.
                            KMBaseDictionary.Add(i1.Code, i1);
                        }
                    }
                    //三 获取 财政年度当年的凭证科目表 并维护
                    tmpatchPPCode = string.Empty;
                    // The anchor fields are cleared before the current-year passes so the jzYear
                    // anchor is not reused.
                    tmpatchPPHYKM = string.Empty;
                    // G_KMGDictionary records each processed Code's unified code for the parent
                    // rule; G_KMBaseDictionary holds every Code and every unified code already
                    // taken, mapped to its owner; G_RecordDictionary keeps the result per subject;
                    // G_REFLAGDictionary maps a template name to the first class 1-6 subject
                    // mapped to it.
                    Dictionary<string, string> G_KMGDictionary = new Dictionary<string, string>();
                    Dictionary<string, ZPAUDVoucherSubject> G_KMBaseDictionary =
                        new Dictionary<string, ZPAUDVoucherSubject>(StringComparer.Ordinal);
                    Dictionary<ZPAUDVoucherSubject, string> G_RecordDictionary =
                        new Dictionary<ZPAUDVoucherSubject, string>();
                    Dictionary<string, ZPAUDVoucherSubject> G_REFLAGDictionary =
                        new Dictionary<string, ZPAUDVoucherSubject>(StringComparer.Ordinal);
                    #endregion

                    //枚举 当前年度的 科目 用存储上年的科目表构造的两个字典来查找上年存在不存在 全称相同的，  在查找 上年存不存在 全称 由统一科目 构造出来的 独一无二的
                    foreach (ZPAUDVoucherSubject x in xpc)
                    {
                        // First pass: reserve every current Code so a generated code cannot
                        // collide with an existing one, and note the first class 1-6 subject for
                        // each KMDZ name (FullName, or Name when FullName is empty). Subjects with
                        // an empty Code are ignored here and in the second pass, so they get no
                        // item.
                        tmpName = x.Code;
                        if (!string.IsNullOrEmpty(tmpName))
                        {
                            if (!G_KMBaseDictionary.ContainsKey(tmpName))
                            {
                                G_KMBaseDictionary.Add(tmpName, x);
                            }
                            if (null != x.KMDZ)
                            {
                                // Only first characters '1' to '6' register here; the entries are
                                // read for codes outside that range.
                                if (tmpName[0] < '7' && tmpName[0] >= '1') //前六大类科目都在这里
                                {
                                    tmpatchPPHYKM = x.KMDZ.FullName;
                                    if (string.IsNullOrEmpty(tmpatchPPHYKM))
                                    {
                                        tmpatchPPHYKM = x.KMDZ.Name;
                                    }
                                    if (!G_REFLAGDictionary.ContainsKey(tmpatchPPHYKM))
                                    {
                                        G_REFLAGDictionary.Add(tmpatchPPHYKM, x);
                                    }
                                }
                            }
                        }
                    }
                    //统一后的科目编码
                    foreach (ZPAUDVoucherSubject x in xpc)
                    {
                        // Second pass in Code order chooses each subject's unified code: same
                        // FullName in jzYear (ALLQCOK), then the rebuilt name (ALLHYMCOK), then
                        // the code already chosen for the subject registered under its RootHYKMMC,
                        // then the parent's unified code plus suffix, and last the subject's own
                        // Code.
                        tmpCode = x.FullName;
                        //科目编码
                        tmpName = x.Code;
                        if (!string.IsNullOrEmpty(tmpName))
                        {
                            string tmpZPAUDVoucherSubjectCode = string.Empty;
                            //任何科目都有全称 这个要作为关键引用去查找上年是否存在
                            tmpatchPPCode = string.Empty;
                            tmpatchPPHYKM = string.Empty;
                            AccountInvestmentType tmpKMKNTZTYPE = AccountInvestmentType.None;
                            // Only a subject with its own KMDZ acts as anchor here, unlike the
                            // jzYear pass where an anchor carries over to later subjects.
                            if (null != x.KMDZ)
                            {
                                tmpatchPPCode = tmpCode;
                                tmpatchPPHYKM = x.RootHYKMMC;
                            }
                            // An exact FullName match wins; e.g. FullName F with jzYear OldCode
                            // "100201" gives TZCode "100201" and type ALLQCOK.
                            if (KMQCDictionary.ContainsKey(tmpCode))
                            {
                                tmpKMKNTZTYPE = AccountInvestmentType.ALLQCOK;
                                tmpZPAUDVoucherSubjectCode = KMQCDictionary[tmpCode];
                            }
                            else
                            {
                                if (!string.IsNullOrEmpty(tmpatchPPCode))
                                {
                                    if (tmpCode.StartsWith(tmpatchPPCode))
                                    {
                                        tmpFullName = tmpatchPPHYKM;
                                        if (tmpCode.Length > tmpatchPPCode.Length)
                                        {
                                            tmpFullName = tmpFullName + tmpCode.Substring(tmpatchPPCode.Length);
                                        }
                                    }
                                }
                                if (HYKMDictionary.ContainsKey(tmpFullName))
                                {
                                    tmpKMKNTZTYPE = AccountInvestmentType.ALLHYMCOK;
                                    tmpZPAUDVoucherSubjectCode = HYKMDictionary[tmpFullName];
                                }
                            }
                            //非 资产 负债 权益 成本 损益
                            if (string.IsNullOrEmpty(tmpZPAUDVoucherSubjectCode) && !string.IsNullOrEmpty(tmpatchPPHYKM))
                            {
                                // This route is taken only for codes whose first character is
                                // outside '1' to '6', and only if the referenced subject was
                                // handled earlier in this pass, since G_RecordDictionary fills as
                                // the loop runs.
                                if (tmpName[0] <= '0' || tmpName[0] > '6')
                                {
                                    if (G_REFLAGDictionary.ContainsKey(tmpatchPPHYKM))
                                    {
                                        ZPAUDVoucherSubject tmpRefSubject = G_REFLAGDictionary[tmpatchPPHYKM];
                                        if (G_RecordDictionary.ContainsKey(tmpRefSubject))
                                        {
                                            tmpZPAUDVoucherSubjectCode = G_RecordDictionary[tmpRefSubject];
                                        }
                                    }
                                }
                            }

                            if (string.IsNullOrEmpty(tmpZPAUDVoucherSubjectCode))
                            {
                                // The parent rule needs the direct parent's unified code to be
                                // recorded already, which the Code ordering gives for a parent
                                // whose Code prefixes the child's.
                                for (int j = 1; j < 20; j++) // find parent
                                {
                                    ZPAUDVoucherSubject tmpParent = x.Parent;
                                    if (null == tmpParent)
                                    {
                                        break;
                                    }

                                    if (G_KMGDictionary.ContainsKey(tmpParent.Code))
                                    {
                                        //父科目已经找到
                                        var tmpPrevParentKMMC = G_KMGDictionary[tmpParent.Code];
                                        // Example: parent 1122 unified to 1131 and child 1122.01
                                        // give the candidate 1131.01; the child's Code must be at
                                        // least as long as its parent's, or Substring throws.
                                        var tmpChildSuffix = tmpName.Substring(tmpParent.Code.Length); // 获取原科目 子科目后缀  1122.01    后缀是 .01
                                        //父科目编码 + 子科目后缀 不存在于当前年度科目表 且 父科目编码 + 字母1 B  方式组合 也不存在于当前年度科目表
                                        tmpZPAUDVoucherSubjectCode = tmpPrevParentKMMC + tmpChildSuffix;
                                        //excel实现的编码没规律26进制
                                        for (int j2 = 26; j2 <= 104; j2++)
                                        {
                                            // Candidate search: j2 = 26 tries the plain candidate,
                                            // and 27 to 104 use the parent's unified code followed
                                            // by the name of EnumExcelCol value j2. The stop test
                                            // only runs when the subject's Code has no twin in
                                            // KMBaseDictionary; it ends the search at the first
                                            // candidate not owned by another subject.
                                            if (j2 != 26)
                                            {
                                                tmpZPAUDVoucherSubjectCode = tmpPrevParentKMMC +
                                                                             ((EnumExcelCol) j2).ToString();
                                            }
                                            if (!KMBaseDictionary.ContainsKey(tmpName))
                                            {
                                                //未被使用则退出循环
                                                if (!G_KMBaseDictionary.ContainsKey(tmpZPAUDVoucherSubjectCode) ||
                                                    x == G_KMBaseDictionary[tmpZPAUDVoucherSubjectCode])
                                                {
                                                    break;
                                                }
                                            }
                                        }
                                        break;
                                    }
                                }
                            }
                            ZPAUDAccountKMKNTZItem subject;
                            // When a code was found and the same Code exists in jzYear, the item
                            // also records that jzYear subject's Code, FullName and Level;
                            // otherwise those fields stay unset.
                            if (!string.IsNullOrEmpty(tmpZPAUDVoucherSubjectCode))
                            {
                                if (KMBaseDictionary.ContainsKey(tmpName))
                                {
                                    var y = KMBaseDictionary[tmpName];
                                    subject = new ZPAUDAccountKMKNTZItem(uow)
                                    {
                                        ZPAUDAccountKMKNTZ = impZPAUDAccountKMKNTZ,
                                        JZYear = jzYear,
                                        JZCode = y.Code,
                                        JZFullName = y.FullName,
                                        JZLevel = y.Level
                                    };
                                }
                                else
                                {
                                    subject = new ZPAUDAccountKMKNTZItem(uow)
                                    {
                                        ZPAUDAccountKMKNTZ = impZPAUDAccountKMKNTZ,
                                    };
                                }
                            }
                            else
                            {
                                subject = new ZPAUDAccountKMKNTZItem(uow)
                                {
                                    ZPAUDAccountKMKNTZ = impZPAUDAccountKMKNTZ,
                                };
                            }
                            subject.Code = x.Code;
                            subject.FullName = x.FullName;
                            subject.Level = x.Level;
                            subject.Happen = x.Happen;

                            // An unmatched subject with Happen NO is typed TypeTwo; an unmatched
                            // subject with activity stays None.
                            if (tmpKMKNTZTYPE == AccountInvestmentType.None && subject.Happen == EnumAudDataHappen.NO)
                            {
                                tmpKMKNTZTYPE = AccountInvestmentType.TypeTwo;
                            }
                            // Fallback: the subject's own Code, or, when another subject holds it,
                            // the Code followed by an EnumExcelCol name, under the same stop rule
                            // as the parent search.
                            if (string.IsNullOrEmpty(tmpZPAUDVoucherSubjectCode))
                            {
                                tmpZPAUDVoucherSubjectCode = x.Code;
                                for (int j2 = 26; j2 <= 104; j2++)
                                {
                                    if (j2 != 26)
                                    {
                                        tmpZPAUDVoucherSubjectCode = x.Code + ((EnumExcelCol) j2).ToString();
                                    }
                                    if (!KMBaseDictionary.ContainsKey(tmpName))
                                    {
                                        if (!G_KMBaseDictionary.ContainsKey(tmpZPAUDVoucherSubjectCode) ||
                                            x == G_KMBaseDictionary[tmpZPAUDVoucherSubjectCode])
                                        {
                                            break;
                                        }
                                    }
                                }
                            }
                            subject.TZCode = tmpZPAUDVoucherSubjectCode;
                            subject.KMKNTZTYPE = tmpKMKNTZTYPE;
                            if (!string.IsNullOrEmpty(tmpZPAUDVoucherSubjectCode))
                            {
                                // Add throws if two subjects of the year share a Code; the unified
                                // code is also reserved so later subjects cannot take it.
                                G_KMGDictionary.Add(tmpName, tmpZPAUDVoucherSubjectCode);
                                if (!G_KMBaseDictionary.ContainsKey(tmpZPAUDVoucherSubjectCode))
                                {
                                    G_KMBaseDictionary.Add(tmpZPAUDVoucherSubjectCode, x);
                                }
                            }

                            // Every subject with a Code is recorded here, so the GXKMKT write-back
                            // below visits all of them.
                            G_RecordDictionary.Add(x, tmpZPAUDVoucherSubjectCode);
                        }
                    }

                    // KMKNTZ is Invested when only the table was built and InvestedRelated when
                    // GXKMKT also rewrote OldCode on the subjects.
                    impZPAUDAccountKMKNTZ.KMKNTZ = AccountInvestmentCategory.Invested;
                    if (GXKMKT)
                    {
                        foreach (
                            KeyValuePair<ZPAUDVoucherSubject, string> item in G_RecordDictionary)
                        {
                            // Writing OldCode changes how CalcBalanceSummary groups these subjects
                            // and what later rebuilds read from this year as jzYear;
                            // ResetSubjectCodes copies Code back.
                            item.Key.OldCode = item.Value;
                        }
                        impZPAUDAccountKMKNTZ.KMKNTZ = AccountInvestmentCategory.InvestedRelated;
                    }
                    // Committed only once the whole table is built. An error here or earlier goes
                    // to the caller, and no partly built table is saved.
                    uow.CommitChanges();
                }
                finally
                {
                    if (uow != null)
                    {
                        uow.Dispose();
                        uow = null;
                    }
                }
            }

            // The header is reloaded into ospace because the variable held the unit-of-work copy,
            // which is disposed by now; the detail view opens read-only.
            if (showFormBZ == EnumXAFShowForm.yes)
            {
                impZPAUDAccountKMKNTZ = ospace.GetObjectByKey<ZPAUDAccountKMKNTZ>(impZPAUDAccountKMKNTZ.Oid);
                var svcd = new ShowViewParameters();
                svcd.CreatedView = ZpmainRemoteClient.ZPApplication.CreateDetailView(ospace, impZPAUDAccountKMKNTZ);
                XafUtils.ZPPopupDVView(svcd);
                ((DetailView) svcd.CreatedView).ViewEditMode = ViewEditMode.View;
                ZpmainRemoteClient.ZPApplication.ShowViewStrategy.ShowView(svcd, new ShowViewSource(null, null));
            }
        }

        #endregion

        #region 数据科目统一化维护当年的 ResetSubjectCodes（）还原

        /// <summary>
        /// Undoes the GXKMKT write-back for every year of the book by copying Code into OldCode on
        /// all its subjects, in a single commit.
        /// </summary>
        public static void ResetSubjectCodes(ZPAUDAccountBook impZPAUDAccountBook)
        {
            IObjectSpace os = ZpmainRemoteClient.ZPApplication.CreateObjectSpace();
            string tmpFilter;
            tmpFilter = string.Concat("ZPAUDAccountBook.Oid='", impZPAUDAccountBook.Oid, "'");
            var xpc1 = new XPCollection<ZPAUDVoucherSubject>(((XPObjectSpace) os).Session, CriteriaOperator.Parse(tmpFilter));
            foreach (ZPAUDVoucherSubject x in xpc1)
            {
                x.OldCode = x.Code;
            }
            os.CommitChanges();
        }

        /// <summary>
        /// Undoes BuildCheckCodeGroups for the book: OldCode gets Code again and every code marked
        /// 已合并 goes back to NO, so a later grouping run considers all of them.
        /// </summary>
        public static void ResetCheckCodes(ZPAUDAccountBook impZPAUDAccountBook)
        {
            IObjectSpace os = ZpmainRemoteClient.ZPApplication.CreateObjectSpace();
            string tmpFilter;
            tmpFilter = string.Concat("ZPAUDAccountBook.Oid='", impZPAUDAccountBook.Oid, "'");
            var xpc1 = new XPCollection<ZPAUDCheckCode>(((XPObjectSpace) os).Session, CriteriaOperator.Parse(tmpFilter));
            foreach (ZPAUDCheckCode x1 in xpc1)
            {
                x1.OldCode = x1.Code;
                // Only the merged flag is reset; HBDWJC keeps whatever the grouping wrote.
                if (x1.HBDWBZ == EnumAudHBDWBZ.已合并)
                {
                    x1.HBDWBZ = EnumAudHBDWBZ.NO;
                }
            }
            os.CommitChanges();
        }

        #endregion

        #region 往来核算统一化

        /// <summary>
        /// Merges check codes of one book whose names normalise to the same text: common words from
        /// ZPPUBGYGSZK and region suffixes are blanked, spaces removed, and every code sharing its
        /// result with another gets HBDWBZ 已合并 and a shared OldCode. Codes already marked 已合并 are
        /// skipped, so a rerun only adds to earlier merges until ResetCheckCodes clears them; a
        /// null book does nothing.
        /// </summary>
        public static void BuildCheckCodeGroups(ZPAUDAccountBook impZPAUDAccountBook, EnumAudCheckModel CheckModel,
            EnumXAFShowForm showFormBZ)
        {
            if (null == impZPAUDAccountBook)
            {
                return;
            }
            IObjectSpace os = ZpmainRemoteClient.ZPApplication.CreateObjectSpace();
            string tmpFullName = string.Empty;
            UnitOfWork uow = null;
            try
            {
                // All changes go through a UnitOfWork on the object space's data layer and are
                // committed once at the end.
                uow = new UnitOfWork(((XPObjectSpace) os).Session.DataLayer);
                string TmpFilter;
                TmpFilter = "ZPAUDAccountBook.Oid='" + impZPAUDAccountBook.Oid + "'";
                var xpc1 = new XPCollection<ZPAUDCheckCode>(uow, CriteriaOperator.Parse(TmpFilter),
                    new SortProperty("Name", SortingDirection.Ascending));
                Dictionary<ZPAUDCheckCode, string> dictionary1 = new Dictionary<ZPAUDCheckCode, string>();
                Dictionary<string, int> dictionary2 = new Dictionary<string, int>(StringComparer.Ordinal);
                Dictionary<string, string> dictionary3 = new Dictionary<string, string>(StringComparer.Ordinal);
                List<ZPPUBGYSJQ> list = new List<ZPPUBGYSJQ>();
                // Both pattern lists are read longest first, so a long phrase is blanked whole
                // before any shorter pattern inside it is tried; duplicate names are skipped.
                List<string> list2 = new List<string>();
                //系统默认匹配字符
                foreach (ZPPUBGYGSZK x in
                    new XPCollection<ZPPUBGYGSZK>(uow, CriteriaOperator.Parse("1=1"),
                        new SortProperty("NameLength", SortingDirection.Descending)))
                {
                    tmpFullName = x.Name;
                    if (list2.IndexOf(tmpFullName) < 0)
                    {
                        list2.Add(tmpFullName);
                    }
                }
                //地区编码表
                foreach (ZPPUBGYSJQ x2 in
                    new XPCollection<ZPPUBGYSJQ>(uow, CriteriaOperator.Parse("1=1"),
                        new SortProperty("NameLength", SortingDirection.Descending)))
                {
                    // Region names are only tested for containment; the region name itself is not
                    // removed, only the generic suffixes below.
                    list.Add(x2);
                }
                string tmpKey = string.Empty;
                // Codes are read in Name order, which decides which Code ends up in dictionary3
                // for a shared name.
                foreach (ZPAUDCheckCode x3  in xpc1)
                {
                    //计算往来
                    if (x3.HBDWBZ != EnumAudHBDWBZ.已合并)
                    {
                        tmpFullName = x3.Name;
                        //计算往来
                        foreach (string text3 in list2)
                        {
                            // Stripping stops as soon as the name is shorter than 10 characters,
                            // checked before each pattern, so a name under 10 characters keeps all
                            // its words and only loses spaces.
                            if (tmpFullName.Length < 10)
                            {
                                break;
                            }
                            if (tmpFullName.Contains(text3))
                            {
                                tmpFullName = tmpFullName.Replace(text3, " ");
                            }
                        }
                        // When a region name occurs, the generic suffixes for its Level are
                        // blanked wherever they appear in the name: Level 1 removes 自治区 and 省,
                        // Level 2 removes 市 and 地区, other levels remove 县 and 区.
                        foreach (ZPPUBGYSJQ x5 in list)
                        {
                            if (tmpFullName.Length < 10)
                            {
                                break;
                            }
                            if (tmpFullName.Contains(x5.Name))
                            {
                                if (x5.Level == 1) //省替换
                                {
                                    tmpFullName = tmpFullName.Replace("自治区", " ");
                                    tmpFullName = tmpFullName.Replace("省", " ");
                                }
                                else if (x5.Level == 2) //市
                                {
                                    tmpFullName = tmpFullName.Replace("市", " ");
                                    tmpFullName = tmpFullName.Replace("地区", " ");
                                }
                                else //区
                                {
                                    tmpFullName = tmpFullName.Replace("县", " ");
                                    tmpFullName = tmpFullName.Replace("区", " ");
                                }
                            }

                        }
                        // Spaces from the replacements and original spaces are both removed, so "A
                        // B" and "AB" normalise alike.
                        tmpFullName = tmpFullName.Replace(" ", "");
                        dictionary1.Add(x3, tmpFullName);
                        // dictionary2 counts each normalised name; dictionary3 keeps the Code of
                        // the second code in Name order that produced it, which becomes the shared
                        // OldCode prefix.
                        if (dictionary2.ContainsKey(tmpFullName))
                        {
                            tmpKey = tmpFullName;
                            dictionary2[tmpKey] = dictionary2[tmpKey] + 1;
                            if (!dictionary3.ContainsKey(tmpFullName))
                            {
                                dictionary3.Add(tmpFullName, x3.Code);
                            }
                        }
                        else
                        {
                            dictionary2.Add(tmpFullName, 1);
                        }

                    }
                }
                foreach (KeyValuePair<ZPAUDCheckCode, string> pair in dictionary1)
                {
                    ZPAUDCheckCode x6 = pair.Key;
                    //取核算的名称
                    tmpFullName = pair.Value;
                    if (dictionary2.ContainsKey(tmpFullName))
                    {
                        // Example: two codes normalise to the same name and the second has Code
                        // "K2"; both get HBDWJC set to that name and OldCode "K2_" plus their own
                        // CheckModel number plus "ZHB". Counting ignores CheckModel, so codes of
                        // different models can merge.
                        if (dictionary2[tmpFullName] > 1) //重复放被合并
                        {
                            x6.HBDWBZ = EnumAudHBDWBZ.已合并;
                            x6.HBDWJC = tmpFullName;
                            x6.OldCode = dictionary3[tmpFullName] + "_" + (int) x6.CheckModel + "ZHB";
                        }
                        else //不合并的 则截取
                        {
                            //最大截取3位
                            x6.HBDWJC = ZPUtils.ZPGetMSStartLen(tmpFullName, 3);
                        }
                    }
                }
                // As in the unification step, the commit runs only when all codes are done, and
                // an error goes to the caller.
                uow.CommitChanges();
            }
            finally
            {
                if (uow != null)
                {
                    uow.Dispose();
                    uow = null;
                }
            }
            ZPUtilsCore.SetRefreshTable(typeof (ZPAUDCheckCode));
            if (showFormBZ == EnumXAFShowForm.yes)
            {
                // 显示往来科目对照表
                CollectionSourceBase cs = new CollectionSource(ZpmainRemoteClient.ZPApplication.CreateObjectSpace(),
                    typeof (ZPAUDCheckCode));
                // The list is built on a fresh object space, so it loads the codes as just
                // committed.
                ListView lvz = ZpmainRemoteClient.ZPApplication.CreateListView("ZPAUDCheckCode_ListView", cs,
                    true);
                string TmpFilter = "ZPAUDAccountBook.Oid='" + impZPAUDAccountBook.Oid + "'";
                XafUtils.ListView_Set_NoCriteria(lvz, TmpFilter);
                ShowViewParameters svcd = new ShowViewParameters();
                svcd.CreatedView = lvz;
                XafUtils.ZPPopupDVView(svcd);
                ZpmainRemoteClient.ZPApplication.ShowViewStrategy.ShowView(svcd, new ShowViewSource(null, null));
            }
        }

        #endregion

        #region 核算对照统一化

        /// <summary>
        /// Maps the book's subjects of one year to items of the book's template, setting KMDZ and
        /// KMDZTYPE: yiji true handles level-1 subjects against level-1 items, false handles deeper
        /// subjects under the level-1 codes in impCode. Matching tries the same subject in other
        /// years, then the exact name, then an alternative name Kmmc1..Kmmc16, and last containment
        /// of an item name in the subject's name.
        /// </summary>
        public static void MatchSubjectMappings(ZPAUDAccountBook impZPAUDAccountBook, ushort impYear, bool yiji, bool ReDo,
            string impCode)
        {
            #region 校验对应科目对照
            // Without a template, or with an empty template Oid, only the message is shown and no
            // subject changes.
            if (null == AuditUtils.Get_ZPPUBMBGroup(impZPAUDAccountBook).ZPPUBSubjectTPLMaster || AuditUtils.Get_ZPPUBMBGroup(impZPAUDAccountBook).ZPPUBSubjectTPLMaster.Oid == Guid.Empty)
            {
                ZPUtilsCore.ZPShowErrMessage(impZPAUDAccountBook.Name + "没有设置“对应科目对照模版”");
                return;
            }
            #endregion
            
            IObjectSpace os = ZpmainRemoteClient.ZPApplication.CreateObjectSpace();
            // Reading and writing happen in uow; the object space supplies the data layer and
            // makes its own separate commit below.
            UnitOfWork uow = new UnitOfWork(((XPObjectSpace)os).Session.DataLayer);
            ZPAUDAccountBook tmpZPAUDAccountBook = uow.GetObjectByKey<ZPAUDAccountBook>(impZPAUDAccountBook.Oid);
            string TmpFilter;
            TmpFilter = "ZPAUDAccountBook.Oid='" + tmpZPAUDAccountBook.Oid + "' && Year=" + impYear;
            ZPAUDAccountYear tmpZPAUDAccountYear =
                uow.FindObject<ZPAUDAccountYear>(CriteriaOperator.Parse(TmpFilter));
            // A year with no record is left unmapped.
            if (null == tmpZPAUDAccountYear)
            {
                return;
            }
            // For a detail pass, a year already marked MXDZ Yes is skipped unless ReDo; otherwise
            // it is marked Yes in uow and saved with the mappings at the final commit.
            if (!yiji)
            {
                if (tmpZPAUDAccountYear.MXDZ == AuditToggle.Yes && !ReDo)
                {
                    return;
                }
                tmpZPAUDAccountYear.MXDZ = AuditToggle.Yes;
            }
            // yizhijuan turns on the class-1/2 restriction below for KJZZ_OLD and AUD_NULL years.
            bool yizhijuan = (tmpZPAUDAccountYear.KJZD == EnumKJZD.KJZZ_OLD ||
                              tmpZPAUDAccountYear.KJZD == EnumKJZD.AUD_NULL);
            // The template Oid recorded here is what ZPAUDAccountYearVC_KMDZPro compares to detect
            // a template change.
            tmpZPAUDAccountYear.ZPPUBSubjectTPLMaster =
                AuditUtils.Get_ZPPUBMBGroup(impZPAUDAccountBook).ZPPUBSubjectTPLMaster.Oid;
            tmpZPAUDAccountYear.ZPPUBSubjectTPLMasterName =
                AuditUtils.Get_ZPPUBMBGroup(impZPAUDAccountBook).ZPPUBSubjectTPLMaster.Name;
            tmpZPAUDAccountYear.KMDZ_CreateDate = DateTime.Now;
            os.CommitChanges();
            ZPUtilsCore.DisplayMsg("正在科目对照..." + impZPAUDAccountBook.Name + " " + impYear);
            string TmpFilterTPL = "[ZPPUBSubjectTPLMaster]='" +
                        AuditUtils.Get_ZPPUBMBGroup(tmpZPAUDAccountBook).ZPPUBSubjectTPLMaster.Oid + "'";
            // Template items and subjects are held to the same side of the level split: Level=1
            // for yiji, Level>1 otherwise.
            if (yiji)
            {
                TmpFilterTPL += " && (Level=1)";
            }
            else
            {
                TmpFilterTPL += " && (Level>1)";
            }
            TmpFilter = "ZPAUDAccountBook.Oid='" + impZPAUDAccountBook.Oid + "' && Year=" +
                        impYear;
            if (yiji)
            {
                TmpFilter += " && (Level=1)";
            }
            else
            {
                // With no codes given, the detail pass covers the children of every level-1
                // subject whose template item has KMMXDZ set; the codes are joined with "|" and
                // turned into a Code criteria by ZPUtils.ZPStringToCriteria.
                if (string.IsNullOrEmpty(impCode))
                {
                    foreach (
                        ZPAUDVoucherSubject x in
                            new XPCollection(uow, typeof (ZPAUDVoucherSubject),
                                CriteriaOperator.Parse(TmpFilter + " && (Level=1)")))
                    {
                        if (null != x.KMDZ)
                        {
                            if (x.KMDZ.KMMXDZ)
                            {
                                impCode = impCode + x.Code + "|";
                            }
                        }
                    }
                }
                TmpFilter += " && Level>1";
                TmpFilter = ZPUtilsFilter.ZPAndStrCriteria(TmpFilter,
                    ZPUtils.ZPStringToCriteria(impCode, "Code", EnumLikeType.ZPRight));
            }
            Dictionary<string, ZPPUBSubjectTPLItem> dictionary1 =
                new Dictionary<string, ZPPUBSubjectTPLItem>(StringComparer.Ordinal);
            Dictionary<string, ZPPUBSubjectTPLItem> dictionary2 =
                new Dictionary<string, ZPPUBSubjectTPLItem>(StringComparer.Ordinal);
            //其他年度已对照的科目
            string TmpFilterOther = "ZPAUDAccountBook.Oid='" + impZPAUDAccountBook.Oid + "' && Year!=" + impYear +
                                    " && [KMDZ] Is Not Null  && Year>=" + GVar.SVar.ZPAUDAccountBeginYear +
                                    " && Year<=" + GVar.SVar.ZPAUDAccountEndYear;
            // Mappings already made in other years within
            // GVar.SVar.ZPAUDAccountBeginYear..ZPAUDAccountEndYear, at the same level split and,
            // for detail passes, under the same codes.
            if (yiji)
            {
                TmpFilterOther += " && (Level=1)";
            }
            else
            {
                TmpFilterOther += " && Level>1 ";
                TmpFilterOther = ZPUtilsFilter.ZPAndStrCriteria(TmpFilterOther,
                    ZPUtils.ZPStringToCriteria(impCode, "Code", EnumLikeType.ZPRight));
            }
            Dictionary<string, ZPAUDVoucherSubject> dictionary3 =
                new Dictionary<string, ZPAUDVoucherSubject>(StringComparer.Ordinal);
            string tmpKey, tmpFullName, tmpCodeKey;
            // Other years are read only when impYear is not the range's end year; dictionary3 is
            // keyed by Code plus FullName for level 1 and Code plus Name otherwise, the first
            // found wins, and only the level-1 pass reads it.
            if (impYear != GVar.SVar.ZPAUDAccountEndYear)
            {
                foreach (ZPAUDVoucherSubject x in new XPCollection(uow, typeof (ZPAUDVoucherSubject), CriteriaOperator.Parse(TmpFilterOther)))
                {
                    tmpCodeKey = x.Code;
                    if (yiji)
                    {
                        tmpKey = x.FullName;
                    }
                    else
                    {
                        tmpKey = x.Name;
                    }
                    tmpCodeKey = tmpCodeKey + tmpKey;
                    if (!dictionary3.ContainsKey(tmpCodeKey))
                    {
                        dictionary3.Add(tmpCodeKey, x);
                    }
                }
            }
            ZPPUBSubjectTPLItem tmpCheck = null;
            try
            {
                XPCollection xpcSubjects = new XPCollection(uow, typeof (ZPAUDVoucherSubject), CriteriaOperator.Parse(TmpFilter));
                XPCollection xpcTPLItems = new XPCollection(uow, typeof (ZPPUBSubjectTPLItem), CriteriaOperator.Parse(TmpFilterTPL));
                // Level-1 items are keyed by FullName; deeper items by
                // ZPUtils.ZPGetFromToChar(FullName, '\\') + "_" + Name. dictionary2 holds the
                // alternative names Kmmc1..Kmmc16 with the same prefix, and a key already taken by
                // an earlier item is not replaced.
                foreach (ZPPUBSubjectTPLItem x in xpcTPLItems)
                {
                    if (yiji)
                    {
                        tmpKey = x.FullName;
                        if (!dictionary1.ContainsKey(tmpKey))
                        {
                            dictionary1.Add(tmpKey, x);
                        }
                        for (int i = 1; i <= 16; i++)
                        {
                            object KMMC = x.GetMemberValue("Kmmc" + i);
                            if (KMMC != null)
                            {
                                tmpKey = KMMC.ToString();
                                if (!dictionary2.ContainsKey(tmpKey))
                                {
                                    dictionary2.Add(tmpKey, x);
                                }
                            }
                        }
                    }
                    else
                    {
                        tmpKey = x.Name;
                        tmpFullName = x.FullName;
                        tmpFullName = ZPUtils.ZPGetFromToChar(tmpFullName, '\\');
                        tmpKey = tmpFullName + "_" + tmpKey;
                        if (!dictionary1.ContainsKey(tmpKey))
                        {
                            dictionary1.Add(tmpKey, x);
                        }
                        for (int i = 1; i <= 16; i++)
                        {
                            object KMMC = x.GetMemberValue("Kmmc" + i);
                            if (KMMC != null)
                            {
                                tmpKey = KMMC.ToString();
                                tmpKey = tmpFullName + "_" + tmpKey;
                                if (!dictionary2.ContainsKey(tmpKey))
                                {
                                    dictionary2.Add(tmpKey, x);
                                }
                            }
                        }
                    }
                }
                // Exact pass. ReDo clears every existing mapping first; without it only subjects
                // that are still unmapped are considered.
                foreach (ZPAUDVoucherSubject x1 in xpcSubjects)
                {
                    KmdzType tmpEnumKMDZTYPE = KmdzType.NO;
                    bool blkz = false;
                    if (ReDo)
                    {
                        x1.KMDZ = null;
                        x1.KMDZTYPE = tmpEnumKMDZTYPE;
                    }
                    if (null == x1.KMDZ)
                    {
                        if (yiji)
                        {
                            tmpCodeKey = x1.Code;
                            tmpKey = x1.FullName;
                            tmpCodeKey = tmpCodeKey + tmpKey;
                            // The same Code and FullName mapped in another year is reused; a weak
                            // type there (NO, NEWMCZCYZJ, NEWNO) becomes TRUE1 here, and continue
                            // skips the name matching for this subject.
                            if (dictionary3.ContainsKey(tmpCodeKey))
                            {
                                ZPAUDVoucherSubject x2 = dictionary3[tmpCodeKey];
                                if (x2.KMDZTYPE == KmdzType.NO || x2.KMDZTYPE == KmdzType.NEWMCZCYZJ ||
                                    x2.KMDZTYPE == KmdzType.NEWNO)
                                {
                                    x1.KMDZTYPE = KmdzType.TRUE1;
                                }
                                else
                                {
                                    x1.KMDZTYPE = x2.KMDZTYPE;
                                }
                                x1.KMDZ = x2.KMDZ;
                                continue;
                            }
                        }
                        else
                        {
                            // A detail subject's key is its Name, prefixed by its root's KMDZ as
                            // text and "_" when the root is mapped; the level-1 key stays the
                            // FullName set above.
                            tmpKey = x1.Name;
                            if (null != x1.Root)
                            {
                                if (null != x1.Root.KMDZ)
                                {
                                    tmpKey = x1.Root.KMDZ + "_" + tmpKey;
                                }
                            }
                        }
                        // Big5ConvertToCHS is applied to the subject's key only; template keys are
                        // compared as stored.
                        tmpKey = ZPUtils.Big5ConvertToCHS(tmpKey); //看情况是否转化
                        // An exact name beats an alternative name; either gives a candidate item
                        // that must still pass the class and level rules.
                        if (dictionary1.ContainsKey(tmpKey))
                        {
                            blkz = true;
                            tmpEnumKMDZTYPE = KmdzType.NAME;
                            tmpCheck = dictionary1[tmpKey];
                        }
                        else if (dictionary2.ContainsKey(tmpKey))
                        {
                            blkz = true;
                            tmpEnumKMDZTYPE = KmdzType.NAMEKMMC;
                            tmpCheck = dictionary2[tmpKey];
                        }
                        if (blkz)
                        {
                            // 判断是否跨大科目体系
                            // 1 2等级
                            if (yizhijuan)
                            {
                                // Example under yizhijuan: subject 1122 may only take an item
                                // whose code starts with 1; subject 5001 may take any item except
                                // one starting with 1 or 2.
                                var tmpSubjectClass = x1.Code.Substring(0, 1);
                                var tmptmpCheckCode = tmpCheck.Code.Substring(0, 1);
                                if (tmpSubjectClass == "1" || tmpSubjectClass == "2")
                                {
                                    if (tmpSubjectClass != tmptmpCheckCode)
                                    {
                                        blkz = false;
                                    }
                                }
                                else if (tmptmpCheckCode == "1" || tmptmpCheckCode == "2")
                                {
                                    blkz = false;
                                }
                            }

                            //1级与1级
                            //2级与2级
                            //3级与3级
                            if (yiji)
                            {
                                // Levels must agree with the pass: both level 1 for yiji, both
                                // deeper otherwise.
                                if (x1.Level != 1 || tmpCheck.Level != 1)
                                {
                                    blkz = false;
                                }
                            }
                            else
                            {
                                if (x1.Level == 1 || tmpCheck.Level == 1)
                                {
                                    blkz = false;
                                }
                            }
                            if (blkz)
                            {
                                x1.KMDZ = tmpCheck;
                            }
                        }
                        // A rejected or unmatched subject gets NEWMCZCYZJ when Happen is above NO
                        // and NO otherwise, and keeps a null KMDZ for the containment pass.
                        if (!blkz)
                        {
                            if (x1.Happen > EnumAudDataHappen.NO)
                            {
                                tmpEnumKMDZTYPE = KmdzType.NEWMCZCYZJ;
                            }
                            else
                            {
                                tmpEnumKMDZTYPE = KmdzType.NO;
                            }
                        }
                        x1.KMDZTYPE = tmpEnumKMDZTYPE;
                    }
                }
                //名称包含匹配
                foreach (ZPAUDVoucherSubject x1 in xpcSubjects)
                {
                    // Containment pass for subjects still unmapped: the first item in collection
                    // order with a name or Kmmc name contained in the subject's key, and passing
                    // the same rules, is taken as NEWMCZCGL. Here the level-1 key is Name, not
                    // FullName.
                    if (null == x1.KMDZ)
                    {
                        bool blbh = false;
                        tmpKey = x1.Name;
                        if (!yiji && null != x1.Root && null != x1.Root.KMDZ)
                        {
                            tmpKey = x1.Root.KMDZ + "_" + tmpKey;
                        }
                        if (!string.IsNullOrEmpty(tmpKey))
                        {
                            tmpKey = ZPUtils.Big5ConvertToCHS(tmpKey);
                            foreach (ZPPUBSubjectTPLItem x2 in xpcTPLItems)
                            {
                                // Index 0 is the item's Name and 1 to 16 its Kmmc names; for
                                // detail passes each gets the same FullName prefix as the item
                                // keys.
                                for (int i = 0; i <= 16; i++)
                                {
                                    string tmpItemName = string.Empty;
                                    if (i == 0)
                                    {
                                        tmpItemName = x2.Name;
                                    }
                                    else
                                    {
                                        object KMMC = x2.GetMemberValue("Kmmc" + i);
                                        if (KMMC != null)
                                        {
                                            tmpItemName = KMMC.ToString();
                                        }
                                    }
                                    if (!string.IsNullOrEmpty(tmpItemName))
                                    {
                                        if (!yiji)
                                        {
                                            tmpFullName = x2.FullName;
                                            tmpFullName = ZPUtils.ZPGetFromToChar(tmpFullName, '\\');
                                            tmpItemName = tmpFullName + "_" + tmpItemName;
                                        }
                                        if (tmpKey.Contains(tmpItemName))
                                        {
                                            blbh = true;
                                            // 判断是否跨大科目体系
                                            if (yizhijuan)
                                            {
                                                // Unlike the exact pass, the class restriction
                                                // applies only when the subject's Code starts with 1
                                                // to 6.
                                                var tmpSubjectClass = x1.Code.Substring(0, 1);
                                                var tmptmpCheckCode = x2.Code.Substring(0, 1);
                                                if (tmpSubjectClass == "1" || tmpSubjectClass == "2" || tmpSubjectClass == "3" ||
                                                    tmpSubjectClass == "4" || tmpSubjectClass == "5" || tmpSubjectClass == "6")
                                                {
                                                    if (tmpSubjectClass == "1" || tmpSubjectClass == "2")
                                                    {
                                                        if (tmpSubjectClass != tmptmpCheckCode)
                                                        {
                                                            blbh = false;
                                                        }
                                                    }
                                                    else if (tmptmpCheckCode == "1" || tmptmpCheckCode == "2")
                                                    {
                                                        blbh = false;
                                                    }
                                                }
                                            }
                                            if (yiji)
                                            {
                                                if (x1.Level != 1 || x2.Level != 1)
                                                {
                                                    blbh = false;
                                                }
                                            }
                                            else
                                            {
                                                if (x1.Level == 1 || x2.Level == 1)
                                                {
                                                    blbh = false;
                                                }
                                            }
                                        }
                                    }
                                    // A passing name ends the scan of this item's names and the
                                    // item is taken; a rejected name lets the scan go on to the
                                    // next name and item.
                                    if (blbh)
                                    {
                                        break;
                                    }
                                }
                                if (blbh)
                                {
                                    x1.KMDZTYPE = KmdzType.NEWMCZCGL;
                                    x1.KMDZ = x2;
                                    break;
                                }
                            }
                        }
                    }
                }
                // As in the other steps, the commit runs only when the matching is done, and an
                // error goes to the caller, which then does not mark the mapping done.
                uow.CommitChanges();
            }
            finally
            {
                // The progress message is closed and the unit of work disposed on every path
                // through the try, errors included.
                ZPUtilsCore.StopDisplayMsg();
                if (uow != null)
                {
                    uow.Dispose();
                    uow = null;
                }
            }
        }

        #endregion

        #region ZPAUDAccountYearVC_JYPro 会计年度主表新增验证

        /// <summary>
        /// Runs the year check with the year's default detail view.
        /// </summary>
        public static void ZPAUDAccountYearVC_JYPro(ZPAUDAccountBook impZPAUDAccountBook, ushort impYear, bool Redo,
            bool showFormBZ)
        {
            ZPAUDAccountYearVC_JYPro(impZPAUDAccountBook, impYear, Redo, showFormBZ, "");
        }

        /// <summary>
        /// Rebuilds all checks of one year: monthly balance rows, prior-year end against opening,
        /// subject differences between years, ledger against check balances and the carry-over
        /// rows, then shows the year read-only when showFormBZ. Years outside CreateYear..CurYear
        /// only raise a message. With Redo false and existing balance rows nothing is recomputed,
        /// and only CreateDate changes.
        /// </summary>
        public static void ZPAUDAccountYearVC_JYPro(ZPAUDAccountBook impZPAUDAccountBook, ushort impYear, bool Redo,
            bool showFormBZ, string detailViewID)
        {
            if (impYear < impZPAUDAccountBook.CreateYear)
            {
                ZPUtilsCore.ZPShowErrMessage("校验年度:(" + impYear + ")小于账套“建账起始年度:(" + impZPAUDAccountBook.CreateYear +
                                             ")”");
                return;
            }
            if (impYear > impZPAUDAccountBook.CurYear)
            {
                ZPUtilsCore.ZPShowErrMessage("校验年度:(" + impYear + ")大于账套“凭证最大年度:(" + impZPAUDAccountBook.CurYear +
                                             ")”");
                return;
            }
            ZPUtilsCore.DisplayMsg("正在校验年度:" + impYear);
            IObjectSpace os = ZpmainRemoteClient.ZPApplication.CreateObjectSpace();
            string TmpFilter = "";
            string tmpKey = "";
            uint tmpseqID = 1;
            TmpFilter = "ZPAUDAccountBook.Oid='" + impZPAUDAccountBook.Oid + "' && Year=" + impYear;
            var impZPAUDAccountYear = os.FindObject<ZPAUDAccountYear>(CriteriaOperator.Parse(TmpFilter));
            // A new record, or one with no balance rows, forces a full rebuild.
            if (impZPAUDAccountYear == null)
            {
                impZPAUDAccountYear = os.CreateObject<ZPAUDAccountYear>();
                impZPAUDAccountYear.Year = impYear;
                impZPAUDAccountYear.ZPAUDAccountBook = os.GetObjectByKey<ZPAUDAccountBook>(impZPAUDAccountBook.Oid);
                ZPAUDAccountYear_SetPro(impZPAUDAccountYear);
                os.CommitChanges();
                Redo = true;
            }
            else
            {
                if (impZPAUDAccountYear.ZPAUDAccountPHJYs.Count == 0)
                {
                    Redo = true;
                }
            }
            // CreateDate is stamped on every call, even when nothing is rebuilt.
            impZPAUDAccountYear.CreateDate = DateTime.Now;
            os.CommitChanges();
            int tmpEndmonth = 12;

            // Old rows of each section are deleted and committed before that section is rebuilt,
            // and its new rows are saved by the following commit.
            if (Redo)
            {
                // 0年初 或已指定年份的尾月
                TmpFilter = "ZPAUDAccountYear.Oid='" + impZPAUDAccountYear.Oid + "'";
                var xpc2 = new XPCollection<ZPAUDAccountPHJY>(((XPObjectSpace) os).Session,
                    CriteriaOperator.Parse(TmpFilter));
                ((XPObjectSpace) os).Session.Delete(xpc2);
                os.CommitChanges();
                // For the range's end year only months up to GVar.SVar.ZPAUDAccountEndMonth are
                // checked; otherwise months 0 to 12 give 13 rows, month 0 being the opening.
                if (impZPAUDAccountYear.Year == GVar.SVar.ZPAUDAccountEndYear)
                {
                    tmpEndmonth = GVar.SVar.ZPAUDAccountEndMonth;
                }
                string TmpBaseFilter = "ZPAUDAccountBook.Oid='" + impZPAUDAccountBook.Oid + "'  && Year=" +
                            impZPAUDAccountYear.Year;
                TmpFilter = TmpBaseFilter + "  && Level=1 ";
                var xpcZPAUDVoucherSubjects = new XPCollection<ZPAUDVoucherSubject>(((XPObjectSpace) os).Session, CriteriaOperator.Parse(TmpFilter));
                short tmpPHJYZYES1 = 0;
                decimal tmpZC, tmpFZ, tmpQY, tmpCB, tmpSY;
                tmpZC = tmpFZ = tmpQY = tmpCB = tmpSY = 0;
                for (ushort i = 0; i <= tmpEndmonth; i++)
                {
                    tmpZC = 0;
                    tmpFZ = 0;
                    tmpQY = 0;
                    tmpCB = 0;
                    tmpSY = 0;
                    // A row is created for every month in range, even one whose totals are all
                    // zero.
                    var xpcZPAUDAccountPHJY = os.CreateObject<ZPAUDAccountPHJY>();
                    xpcZPAUDAccountPHJY.ZPAUDAccountYear = impZPAUDAccountYear;
                    xpcZPAUDAccountPHJY.Month = i;
                    xpcZPAUDAccountPHJY.Year = impZPAUDAccountYear.Year;
                    foreach (ZPAUDVoucherSubject x in xpcZPAUDVoucherSubjects)
                    {
                        // Here the group comes from the first character of Code, not OldCode as in
                        // CalcBalanceSummary, and the year's own group strings are read directly.
                        tmpKey = x.Code;
                        if (!string.IsNullOrEmpty(tmpKey))
                        {
                            tmpKey = tmpKey.Substring(0, 1);
                            if (impZPAUDAccountYear.ZC.IndexOf(tmpKey) >= 0)
                            {
                                tmpZC = tmpZC + (decimal) x.GetMemberValue("YE" + i);
                            }
                            else if (impZPAUDAccountYear.FZ.IndexOf(tmpKey) >= 0)
                            {
                                tmpFZ = tmpFZ + (decimal) x.GetMemberValue("YE" + i);
                            }
                            else if (impZPAUDAccountYear.QY.IndexOf(tmpKey) >= 0)
                            {
                                tmpQY = tmpQY + (decimal) x.GetMemberValue("YE" + i);
                            }
                            else if (impZPAUDAccountYear.CB.IndexOf(tmpKey) >= 0)
                            {
                                tmpCB = tmpCB + (decimal) x.GetMemberValue("YE" + i);
                            }
                            else if (impZPAUDAccountYear.SY.IndexOf(tmpKey) >= 0)
                            {
                                tmpSY = tmpSY + (decimal) x.GetMemberValue("YE" + i);
                            }
                        }
                    }
                    xpcZPAUDAccountPHJY.ZC = tmpZC;
                    xpcZPAUDAccountPHJY.FZ = -1*tmpFZ;
                    xpcZPAUDAccountPHJY.QY = -1*tmpQY;
                    xpcZPAUDAccountPHJY.CB = tmpCB;
                    xpcZPAUDAccountPHJY.SY = -1*tmpSY;
                    // CE is read from the row once the five totals are set; a month whose
                    // difference exceeds 0.0099 in absolute value is flagged and counted.
                    if (Math.Abs(xpcZPAUDAccountPHJY.CE) > (decimal) 0.0099)
                    {
                        xpcZPAUDAccountPHJY.CY = true;
                        tmpPHJYZYES1++;//不平衡的月数
                    }
                }
                
                if (tmpPHJYZYES1 == 0)
                {
                    impZPAUDAccountYear.JGPHJY = "全部月份平衡";
                }
                else
                {
                    impZPAUDAccountYear.JGPHJY = "有" + tmpPHJYZYES1 + "个月不平衡";
                }


                // Voucher balance is summarised from the year's ZPAUDVoucherMastersNPHs
                // collection, e.g. three entries give "有3张不平衡".
                if (impZPAUDAccountYear.ZPAUDVoucherMastersNPHs.Count == 0)
                {
                    impZPAUDAccountYear.PZPHJY = "全部平衡";
                }
                else
                {
                    impZPAUDAccountYear.PZPHJY = string.Format("有{0}张不平衡", impZPAUDAccountYear.ZPAUDVoucherMastersNPHs.Count);
                }

                //上年末
                CalcBalanceSummary(os, impZPAUDAccountBook.Oid.ToString(), impZPAUDAccountYear.Year - 1, 12,
                    out tmpZC, out tmpFZ, out tmpQY, out tmpCB, out tmpSY);
                //账户平衡
                decimal tmpYear0, tmpYear_1, tmpYear_2, tmpYear_3, tmpYear_4;
                tmpYear0 = 0;
                tmpYear_1 = 0;
                tmpYear_2 = 0;
                tmpYear_3 = 0;
                tmpYear_4 = 0;
                // The prior-year figures above come from month 12 with that year's group strings;
                // these come from this year's month 0. The out order is ZC, FZ, QY, CB, SY, so
                // tmpYear0 is ZC, tmpYear_1 FZ, tmpYear_2 QY, tmpYear_3 CB and tmpYear_4 SY.
                CalcBalanceSummary(os, impZPAUDAccountBook.Oid.ToString(), impZPAUDAccountYear.Year, 0, out tmpYear0,
                    out tmpYear_1, out tmpYear_2, out tmpYear_3, out tmpYear_4);
                TmpFilter = "ZPAUDAccountYear.Oid='" + impZPAUDAccountYear.Oid + "'";
                var xpc3 = new XPCollection<ZPAUDAccountNDJJY>(((XPObjectSpace) os).Session,
                    CriteriaOperator.Parse(TmpFilter));
                ((XPObjectSpace) os).Session.Delete(xpc3);
                os.CommitChanges();
                // Eight rows follow with SeqId 1 to 8: ZC, CB, their sum, FZ, SY, QY, the sum of
                // those three, and the difference of the two sums; any of the first seven whose CE
                // passes ZPUtils.ZPTestNOJE00 sets flowZJY.
                bool flowZJY = false;
                var curZPAUDAccountNDJJY = os.CreateObject<ZPAUDAccountNDJJY>();
                curZPAUDAccountNDJJY.ZPAUDAccountYear = impZPAUDAccountYear;
                curZPAUDAccountNDJJY.SeqId = tmpseqID;
                curZPAUDAccountNDJJY.JYXM = "资产";
                curZPAUDAccountNDJJY.SNNM = tmpZC;
                curZPAUDAccountNDJJY.BNNC = tmpYear0;
                if(ZPUtils.ZPTestNOJE00(curZPAUDAccountNDJJY.CE))
                {
                    flowZJY = true;
                }
                tmpseqID++;
                curZPAUDAccountNDJJY = os.CreateObject<ZPAUDAccountNDJJY>();
                curZPAUDAccountNDJJY.ZPAUDAccountYear = impZPAUDAccountYear;
                curZPAUDAccountNDJJY.SeqId = tmpseqID;
                curZPAUDAccountNDJJY.JYXM = "成本";
                curZPAUDAccountNDJJY.SNNM = tmpCB;
                curZPAUDAccountNDJJY.BNNC = tmpYear_3;
                if (ZPUtils.ZPTestNOJE00(curZPAUDAccountNDJJY.CE))
                {
                    flowZJY = true;
                }
                tmpseqID++;
                curZPAUDAccountNDJJY = os.CreateObject<ZPAUDAccountNDJJY>();
                curZPAUDAccountNDJJY.ZPAUDAccountYear = impZPAUDAccountYear;
                curZPAUDAccountNDJJY.SeqId = tmpseqID;
                curZPAUDAccountNDJJY.JYXM = "  资产+成本";
                curZPAUDAccountNDJJY.SNNM = tmpZC + tmpCB;
                curZPAUDAccountNDJJY.BNNC = tmpYear0 + tmpYear_3;
                if (ZPUtils.ZPTestNOJE00(curZPAUDAccountNDJJY.CE))
                {
                    flowZJY = true;
                }
                tmpseqID++;
                curZPAUDAccountNDJJY = os.CreateObject<ZPAUDAccountNDJJY>();
                curZPAUDAccountNDJJY.ZPAUDAccountYear = impZPAUDAccountYear;
                curZPAUDAccountNDJJY.SeqId = tmpseqID;
                curZPAUDAccountNDJJY.JYXM = "负债";
                curZPAUDAccountNDJJY.SNNM = tmpFZ;
                curZPAUDAccountNDJJY.BNNC = tmpYear_1;
                if (ZPUtils.ZPTestNOJE00(curZPAUDAccountNDJJY.CE))
                {
                    flowZJY = true;
                }
                tmpseqID++;
                curZPAUDAccountNDJJY = os.CreateObject<ZPAUDAccountNDJJY>();
                curZPAUDAccountNDJJY.ZPAUDAccountYear = impZPAUDAccountYear;
                curZPAUDAccountNDJJY.SeqId = tmpseqID;
                curZPAUDAccountNDJJY.JYXM = "损益";
                curZPAUDAccountNDJJY.SNNM = tmpSY;
                curZPAUDAccountNDJJY.BNNC = tmpYear_4;
                if (ZPUtils.ZPTestNOJE00(curZPAUDAccountNDJJY.CE))
                {
                    flowZJY = true;
                }
                tmpseqID++;
                curZPAUDAccountNDJJY = os.CreateObject<ZPAUDAccountNDJJY>();
                curZPAUDAccountNDJJY.ZPAUDAccountYear = impZPAUDAccountYear;
                curZPAUDAccountNDJJY.SeqId = tmpseqID;
                curZPAUDAccountNDJJY.JYXM = "所有者权益";
                curZPAUDAccountNDJJY.SNNM = tmpQY;
                curZPAUDAccountNDJJY.BNNC = tmpYear_2;
                if (ZPUtils.ZPTestNOJE00(curZPAUDAccountNDJJY.CE))
                {
                    flowZJY = true;
                }
                tmpseqID++;
                curZPAUDAccountNDJJY = os.CreateObject<ZPAUDAccountNDJJY>();
                curZPAUDAccountNDJJY.ZPAUDAccountYear = impZPAUDAccountYear;
                curZPAUDAccountNDJJY.SeqId = tmpseqID;
                curZPAUDAccountNDJJY.JYXM = "  负债+所有者权益+损益";
                curZPAUDAccountNDJJY.SNNM = tmpFZ + tmpSY + tmpQY;
                curZPAUDAccountNDJJY.BNNC = tmpYear_1 + tmpYear_4 + tmpYear_2;
                if (ZPUtils.ZPTestNOJE00(curZPAUDAccountNDJJY.CE))
                {
                    flowZJY = true;
                }
                tmpseqID++;
                curZPAUDAccountNDJJY = os.CreateObject<ZPAUDAccountNDJJY>();
                curZPAUDAccountNDJJY.ZPAUDAccountYear = impZPAUDAccountYear;
                curZPAUDAccountNDJJY.SeqId = tmpseqID;
                curZPAUDAccountNDJJY.JYXM = "各年度账户平衡校验差异";
                curZPAUDAccountNDJJY.SNNM = tmpZC + tmpCB - (tmpFZ + tmpSY + tmpQY);
                curZPAUDAccountNDJJY.BNNC = tmpYear0 + tmpYear_3 - (tmpYear_1 + tmpYear_4 + tmpYear_2);
                // A difference above 0.0099 on the last row sets the year message and flags the
                // row only if the prior year's ZC total is also above 0.0099, so a first year with
                // no prior data is reported but not flagged. Otherwise flowZJY selects the
                // item-level message, and else 无差异.
                if (Math.Abs(curZPAUDAccountNDJJY.CE) > (decimal) 0.0099)
                {
                    impZPAUDAccountYear.JGNDJJY = "年初与上年末存在差异";
                    if (Math.Abs(tmpZC) > (decimal) 0.0099)
                    {
                        curZPAUDAccountNDJJY.CY = true;
                    }
                }
                else if(flowZJY)
                {
                    impZPAUDAccountYear.JGNDJJY = "总资产/总负债无差异，但资产/负债某些项目存在差异!";
                }
                else
                {
                    impZPAUDAccountYear.JGNDJJY = "无差异";
                }

                TmpFilter = "ZPAUDAccountYear.Oid='" + impZPAUDAccountYear.Oid + "'";
                var xpcClean = new XPCollection<ZPAUDAccountNDJKMCY>(((XPObjectSpace) os).Session,
                    CriteriaOperator.Parse(TmpFilter));
                ((XPObjectSpace) os).Session.Delete(xpcClean);
                os.CommitChanges();
                // 年度间科目差异
                TmpFilter = "ZPAUDAccountBook.Oid='" + impZPAUDAccountBook.Oid + "'  && Year=" +
                            (impZPAUDAccountYear.Year - 1);
                // All levels of the prior year are compared by Code; when the prior year has no
                // subjects the whole comparison is skipped.
                var xpcPreSubjects = new XPCollection<ZPAUDVoucherSubject>(((XPObjectSpace) os).Session,
                    CriteriaOperator.Parse(TmpFilter));
                if (xpcPreSubjects.Count > 0)
                {
                    var tmpSubjectDictionary = new Dictionary<string, ZPAUDVoucherSubject>(StringComparer.Ordinal);
                    foreach (ZPAUDVoucherSubject x in xpcPreSubjects)
                    {
                        if (!string.IsNullOrEmpty(x.Code) && !tmpSubjectDictionary.ContainsKey(x.Code))
                        {
                            tmpSubjectDictionary.Add(x.Code, x);
                        }
                    }
                    // The subject collection is replaced by all levels of this year; the
                    // ledger-against-check section below reuses it.
                    xpcZPAUDVoucherSubjects = new XPCollection<ZPAUDVoucherSubject>(((XPObjectSpace) os).Session,
                        CriteriaOperator.Parse(TmpBaseFilter));
                    foreach (ZPAUDVoucherSubject x in xpcZPAUDVoucherSubjects)
                    {
                        ZPAUDVoucherSubject tmpPreSubject = null;
                        EnumAudNDJKMCE tmpNDJKMCE = EnumAudNDJKMCE.None;
                        if (!string.IsNullOrEmpty(x.Code))
                        {
                            // Same Code in both years: a different FullName gives NameAndAmount or
                            // Name depending on ZPUtils.ZPTestJE12(prior YE12, this YE0); the same
                            // FullName gives Amount when that test holds. A Code new this year
                            // gives NewName when ZPTestJE12(YE0, 0) holds.
                            if (tmpSubjectDictionary.ContainsKey(x.Code))
                            {
                                tmpPreSubject = tmpSubjectDictionary[x.Code];
                                if (tmpPreSubject.FullName != x.FullName)
                                {
                                    if (ZPUtils.ZPTestJE12(tmpPreSubject.YE12, x.YE0))
                                    {
                                        tmpNDJKMCE = EnumAudNDJKMCE.NameAndAmount;
                                    }
                                    else
                                    {
                                        tmpNDJKMCE = EnumAudNDJKMCE.Name;
                                    }
                                }
                                else if (ZPUtils.ZPTestJE12(tmpPreSubject.YE12, x.YE0))
                                {
                                    tmpNDJKMCE = EnumAudNDJKMCE.Amount;
                                }
                            }
                            else if (ZPUtils.ZPTestJE12(x.YE0, 0))
                            {
                                tmpNDJKMCE = EnumAudNDJKMCE.NewName;
                            }
                            if (tmpNDJKMCE != EnumAudNDJKMCE.None)
                            {
                                var tmpZPAUDAccountNDJKMCY = os.CreateObject<ZPAUDAccountNDJKMCY>();
                                tmpZPAUDAccountNDJKMCY.ZPAUDAccountYear = impZPAUDAccountYear;
                                if (tmpPreSubject != null)
                                {
                                    tmpZPAUDAccountNDJKMCY.SNKMDM = tmpPreSubject.Code;
                                    tmpZPAUDAccountNDJKMCY.SNKMMC = tmpPreSubject.FullName;
                                    tmpZPAUDAccountNDJKMCY.SNNM = tmpPreSubject.YE12;
                                }
                                tmpZPAUDAccountNDJKMCY.BNKMDM = x.Code;
                                tmpZPAUDAccountNDJKMCY.BNKMMC = x.FullName;
                                tmpZPAUDAccountNDJKMCY.Level = x.Level;
                                tmpZPAUDAccountNDJKMCY.BNNC = x.YE0;
                                tmpZPAUDAccountNDJKMCY.CEYY = tmpNDJKMCE;
                                // Only a pure name change is left unflagged.
                                tmpZPAUDAccountNDJKMCY.CY = tmpNDJKMCE != EnumAudNDJKMCE.Name;
                            }
                        }
                    }
                    tmpSubjectDictionary.Clear();
                    foreach (ZPAUDVoucherSubject x in xpcZPAUDVoucherSubjects)
                    {
                        if (!string.IsNullOrEmpty(x.Code) && !tmpSubjectDictionary.ContainsKey(x.Code))
                        {
                            tmpSubjectDictionary.Add(x.Code, x);
                        }
                    }
                    //上年存在余额 本年不存在的科目
                    foreach (ZPAUDVoucherSubject x in xpcPreSubjects)
                    {
                        // Prior-year subjects whose Code is gone this year are listed as
                        // ClosingBalance when ZPTestJE12(YE12, 0) holds, and are always flagged.
                        if (!string.IsNullOrEmpty(x.Code) && ZPUtils.ZPTestJE12(x.YE12, 0) &&
                            !tmpSubjectDictionary.ContainsKey(x.Code))
                        {
                            var tmpZPAUDAccountNDJKMCY = os.CreateObject<ZPAUDAccountNDJKMCY>();
                            tmpZPAUDAccountNDJKMCY.ZPAUDAccountYear = impZPAUDAccountYear;
                            tmpZPAUDAccountNDJKMCY.SNKMDM = x.Code;
                            tmpZPAUDAccountNDJKMCY.SNKMMC = x.FullName;
                            tmpZPAUDAccountNDJKMCY.Level = x.Level;
                            tmpZPAUDAccountNDJKMCY.SNNM = x.YE12;
                            tmpZPAUDAccountNDJKMCY.CEYY = EnumAudNDJKMCE.ClosingBalance;
                            tmpZPAUDAccountNDJKMCY.CY = true;
                        }
                    }
                }
                // The subject-difference rows are saved here, before the ledger-against-check rows
                // are cleared.
                os.CommitChanges();
                TmpFilter = "ZPAUDAccountYear.Oid='" + impZPAUDAccountYear.Oid + "'";
                var xpcMess = new XPCollection<ZPAUDAccountZZHSCY>(((XPObjectSpace) os).Session,
                    CriteriaOperator.Parse(TmpFilter));
                ((XPObjectSpace) os).Session.Delete(xpcMess);
                os.CommitChanges();
                // Without prior-year subjects the collection still holds level-1 subjects only, so
                // it is reloaded with all levels for the next section.
                if (xpcPreSubjects.Count == 0)
                {
                    xpcZPAUDVoucherSubjects = new XPCollection<ZPAUDVoucherSubject>(((XPObjectSpace) os).Session,
                        CriteriaOperator.Parse(TmpBaseFilter));
                }
                #region 按科目查询 客户 供应商 项目 等往来情况
                foreach (ZPAUDVoucherSubject x in xpcZPAUDVoucherSubjects)
                {
                    // Only subjects whose Code starts with a character up to '2', with check
                    // accounting, some activity and DCBZ set, are compared with their check
                    // balances.
                    if ((!string.IsNullOrEmpty(x.Code))
                        &&
                        (x.Code[0] <= '2')
                        &&
                        x.CheckCount > 0
                        &&
                        (x.Happen != EnumAudDataHappen.NO)
                        &&
                        x.DCBZ)
                    {
                        decimal tmpZZYE0, tmpZZYE12;
                        tmpZZYE0 = x.YE0;
                        tmpZZYE12 = x.YE12;
                        // Each enabled check model from 1 to 40 gets its own row; the balances
                        // summed are those of this book and year with CheckCount=1, LB=0, the
                        // model and this subject.
                        for (int i = 1; i <= 40; i++)
                        {
                            if (!IsCheckEnabled(x, i))
                            {
                                continue;
                            }
                            decimal tmpHSYE0 = 0, tmpHSYE12 = 0;
                            TmpFilter = TmpBaseFilter + string.Format(
                                " && CheckCount=1 && LB=0 && CheckModel={0} && KMDM.Oid='{1}'",
                                i,
                                x.Oid.ToString());
                            var tmpvalue =
                                ((XPObjectSpace) os).Session.Evaluate<ZPAUDCheckBalance>(CriteriaOperator.Parse("Sum(YE0)"),
                                    CriteriaOperator.Parse(TmpFilter));
                            // A Sum over no rows comes back null and counts as 0.
                            if (tmpvalue != null)
                            {
                                tmpHSYE0 = Convert.ToDecimal(tmpvalue);
                            }
                            tmpvalue =
                                ((XPObjectSpace) os).Session.Evaluate<ZPAUDCheckBalance>(CriteriaOperator.Parse("Sum(YE12)"),
                                    CriteriaOperator.Parse(TmpFilter));
                            if (tmpvalue != null)
                            {
                                tmpHSYE12 = Convert.ToDecimal(tmpvalue);
                            }
                            ZPAUDAccountZZHSCY tmpZPAUDAccountZZHSCY = os.CreateObject<ZPAUDAccountZZHSCY>();
                            tmpZPAUDAccountZZHSCY.ZPAUDAccountYear = impZPAUDAccountYear;
                            tmpZPAUDAccountZZHSCY.CheckModel = (EnumAudCheckModel) i;
                            tmpZPAUDAccountZZHSCY.KMDM = x.Code;
                            tmpZPAUDAccountZZHSCY.KMMC = x.FullName;
                            tmpZPAUDAccountZZHSCY.ZZYE0 = tmpZZYE0;
                            tmpZPAUDAccountZZHSCY.ZZYE12 = tmpZZYE12;
                            tmpZPAUDAccountZZHSCY.HSYE0 = tmpHSYE0;
                            tmpZPAUDAccountZZHSCY.HSYE12 = tmpHSYE12;
                            // Example: ledger YE0 1000.00 against a check total of 999.50 differs
                            // by 0.50 and flags the row; a difference of 0.009 does not.
                            if (Math.Abs(tmpZZYE0 - tmpHSYE0) > (decimal) 0.0099
                                ||
                                (Math.Abs(tmpZZYE12 - tmpHSYE12) > (decimal) 0.0099))
                            {
                                tmpZPAUDAccountZZHSCY.CY = true;
                            }
                        }
                    }
                }
                #endregion
                // The ledger-against-check rows are saved before the carry-over rows are cleared.
                os.CommitChanges();
                // 损益结转
                TmpFilter = "ZPAUDAccountYear.Oid='" + impZPAUDAccountYear.Oid + "'";
                var xpcZPAUDAccountSYJYPZ = new XPCollection<ZPAUDAccountSYJYPZ>(
                    ((XPObjectSpace) os).Session, CriteriaOperator.Parse(TmpFilter));
                ((XPObjectSpace) os).Session.Delete(xpcZPAUDAccountSYJYPZ);
                os.CommitChanges();
                TmpFilter = "ZPAUDAccountYear.Oid='" + impZPAUDAccountYear.Oid + "'";
                var xpcZPAUDAccountSYJYCY = new XPCollection<ZPAUDAccountSYJYCY>(
                    ((XPObjectSpace) os).Session, CriteriaOperator.Parse(TmpFilter));
                ((XPObjectSpace) os).Session.Delete(xpcZPAUDAccountSYJYCY);
                os.CommitChanges();

                // Carry-over section: voucher lines posted to BNLYKMDM identify vouchers, every SY
                // line of those vouchers becomes a SYJYPZ row, and the SY lines of all other
                // vouchers are summed per month and subject into SYJYCY rows.
                tmpseqID = 0;
                string tmpCheck = "";
                string tmpAlert = "";
                string tmpprePZH;
                string tmpKMDMCode;
                // Entries listed in NOJYKMDM exclude any subject whose code begins an entry, both
                // in the voucher rows and in the summed rows.
                var tmpGYFHSYCODES = ZPUtils.ZPSYKMDMStringToList(impZPAUDAccountYear.NOJYKMDM);
                //计算转本年利润
                if (!string.IsNullOrEmpty(impZPAUDAccountYear.BNLYKMDM))
                {
                    var tmpMaster = new List<string>();
                    TmpFilter = string.Concat(new object[]
                    {
                        "ZPAUDAccountBook.Oid='", impZPAUDAccountBook.Oid, "' && Year=", impZPAUDAccountYear.Year,
                        " && KMDM.Code like ?"
                    });
                    // With GVar.SVar.PostBZCX set, only vouchers whose master PostBZ is 0 or null
                    // are read; the same ZPPUBSYSFlag limit is applied to both voucher queries.
                    if (GVar.SVar.PostBZCX)
                    {
                        TmpFilter += " && (ZPAUDVoucherMaster.PostBZ=0 || ZPAUDVoucherMaster.PostBZ is Null) ";
                    }
                    TmpFilter += " && ZPPUBSYSFlag<" + 31;
                    var xpcBNLY =
                        new XPCollection<ZPAUDVoucherItem>(((XPObjectSpace) os).Session,
                            CriteriaOperator.Parse(TmpFilter, impZPAUDAccountYear.BNLYKMDM + "%"));
                    //本年利润 都是先查出本年利润的库存
                    if (xpcBNLY.Count > 0)
                    {
                        tmpprePZH = string.Empty;
                        //监测  本年利润正常涉及的主表
                        foreach (ZPAUDVoucherItem x11 in xpcBNLY)
                        {
                            // Each voucher master touching the BNLYKMDM subject is listed once;
                            // the in and not-in criteria are built from this list.
                            tmpprePZH = x11.ZPAUDVoucherMaster.Oid.ToString();
                            if (tmpMaster.IndexOf(tmpprePZH) < 0)
                            {
                                tmpMaster.Add(tmpprePZH);
                            }
                        }
                        tmpCheck = ZPUtils.ZPListStringToInCriteria(tmpMaster, "ZPAUDVoucherMaster.Oid in");
                        tmpAlert = ZPUtils.ZPListStringToInCriteria(tmpMaster, "ZPAUDVoucherMaster.Oid not in");
                        TmpFilter = string.Concat(new object[]
                        {
                            "ZPAUDAccountBook.Oid='", impZPAUDAccountBook.Oid, "' && Year=", impZPAUDAccountYear.Year,
                            " && ", tmpCheck
                        });
                        if (GVar.SVar.PostBZCX)
                        {
                            TmpFilter += " && (ZPAUDVoucherMaster.PostBZ=0 || ZPAUDVoucherMaster.PostBZ is Null) ";
                        }
                        TmpFilter += " && ZPPUBSYSFlag<" + 31;
                        xpcBNLY =
                            new XPCollection<ZPAUDVoucherItem>(((XPObjectSpace) os).Session,
                                CriteriaOperator.Parse(TmpFilter));
                        //需要按照月，日排序 否则 本年所有的损益凭证会读入    其实进向GVar.SVar.PostBZCX可以排除
                        SortingCollection someSorting = new SortingCollection();
                        someSorting.Add(new SortProperty("Month", SortingDirection.Ascending));
                        someSorting.Add(new SortProperty("Day", SortingDirection.Ascending));
                        someSorting.Add(new SortProperty("ZPAUDVoucherMaster.Oid", SortingDirection.Ascending));
                        someSorting.Add(new SortProperty("FLXH", SortingDirection.Ascending));
                        xpcBNLY.Sorting = someSorting;
                        tmpprePZH = "";
                        foreach (ZPAUDVoucherItem x11 in xpcBNLY)
                        {
                            if (tmpprePZH != x11.ZPAUDVoucherMaster.Oid.ToString())
                            {
                                tmpseqID++;
                                tmpprePZH = x11.ZPAUDVoucherMaster.Oid.ToString();
                            }
                            tmpKMDMCode = x11.KMDMCode;
                            // Only lines whose subject's first character is in the year's SY
                            // string are kept, e.g. with SY "6" a line on 6602 is kept and one on
                            // 4103 is not.
                            if (!string.IsNullOrEmpty(tmpKMDMCode) &&
                                impZPAUDAccountYear.SY.IndexOf(tmpKMDMCode.Substring(0, 1)) >= 0)
                                //损益
                            {
                                bool tmpzccbyesno = false;
                                foreach (string item2 in tmpGYFHSYCODES)
                                {
                                    // The test asks whether a listed entry starts with the line's
                                    // code, so a code that prefixes a longer listed code is
                                    // excluded too, e.g. 6901 against an entry beginning 690101.
                                    if (item2.StartsWith(tmpKMDMCode))
                                    {
                                        tmpzccbyesno = true;
                                        break;
                                    }
                                }
                                if (!tmpzccbyesno)
                                {
                                    bool tmpBYLRFLXZFSBZ = false;
                                    // A line on the subject's own side (a debit on a cost subject,
                                    // a credit on an income subject) is marked Transfer, an amount
                                    // of the period; the other side is the amount carried over.
                                    if (x11.KMDM.YEFX == EnumAudKMFX.CostC || x11.KMDM.YEFX == EnumAudKMFX.AssetZ)
                                    {
                                        if (x11.JDFX)
                                        {
                                            tmpBYLRFLXZFSBZ = true;
                                        }
                                    }
                                    else if (!x11.JDFX)
                                    {
                                        tmpBYLRFLXZFSBZ = true;
                                    }
                                    var xpcZPAUDAccountSYJYPZ2 =
                                        os.CreateObject<ZPAUDAccountSYJYPZ>();
                                    xpcZPAUDAccountSYJYPZ2.ZPAUDAccountYear = impZPAUDAccountYear;
                                    xpcZPAUDAccountSYJYPZ2.SeqId = tmpseqID;
                                    xpcZPAUDAccountSYJYPZ2.Year = x11.Year;
                                    xpcZPAUDAccountSYJYPZ2.Month = x11.Month;
                                    xpcZPAUDAccountSYJYPZ2.Day = x11.Day;
                                    xpcZPAUDAccountSYJYPZ2.PZH = x11.PZH;
                                    xpcZPAUDAccountSYJYPZ2.OldPZH = x11.ZPAUDVoucherMaster.OldPZH;
                                    xpcZPAUDAccountSYJYPZ2.PZZY = x11.PZZY;
                                    xpcZPAUDAccountSYJYPZ2.KMDMCode = x11.KMDMCode;
                                    xpcZPAUDAccountSYJYPZ2.KMMC = x11.KMDM.FullName;
                                    //损益科目类型
                                    if (x11.KMDM.YEFX == EnumAudKMFX.CostC || x11.KMDM.YEFX == EnumAudKMFX.AssetZ)
                                    {
                                        xpcZPAUDAccountSYJYPZ2.SYKMLX = ProfitAccountKind.Cost;
                                    }
                                    else
                                    {
                                        xpcZPAUDAccountSYJYPZ2.SYKMLX = ProfitAccountKind.Income;
                                    }
                                    xpcZPAUDAccountSYJYPZ2.JEJF = x11.JEJF;
                                    xpcZPAUDAccountSYJYPZ2.JEDF = x11.JEDF;
                                    xpcZPAUDAccountSYJYPZ2.DFKM = x11.DFKM;
                                    xpcZPAUDAccountSYJYPZ2.DFKMMC = x11.DFKMMC;
                                    if (tmpBYLRFLXZFSBZ)
                                    {
                                        xpcZPAUDAccountSYJYPZ2.AudBYLRFLXZ = AuditBalanceKind.Transfer;
                                    }
                                    // The kind as set here is copied into AudBYLRFLXZSave; lines
                                    // not marked Transfer keep the property's default kind in both
                                    // fields.
                                    xpcZPAUDAccountSYJYPZ2.AudBYLRFLXZSave = xpcZPAUDAccountSYJYPZ2.AudBYLRFLXZ;
                                }
                            }
                        }
                    }
                }
                // The summed rows take this year's SY lines from vouchers outside the BNLYKMDM
                // list; when there were no such vouchers every SY line counts.
                TmpFilter = "[ZPAUDAccountBook]='" + impZPAUDAccountBook.Oid + "'" +
                            "   && [Year]=" + impYear +
                            " && KMDM.Code like '" +
                            impZPAUDAccountYear.SY + "%'";
                if (!string.IsNullOrEmpty(tmpAlert))
                {
                    TmpFilter = TmpFilter + " &&  not (" + tmpCheck + ")";
                }
                // 损益转本年利润的部分  AudBYLRFLXZ
                ZPAUDVoucherSubject tmpZPAUDVoucherSubject;
                // The XPView groups by Month and KMDM and sums JEJF and JEDF, giving one record
                // per subject and month.
                var xpcBNLY1 = new XPView(((XPObjectSpace) os).Session,
                    typeof (ZPAUDVoucherItem));
                xpcBNLY1.Properties.Add(new ViewProperty("Month", SortDirection.Ascending, "Month", true, true));
                xpcBNLY1.Properties.Add(new ViewProperty("KMDM", SortDirection.None, "KMDM", true, true));
                xpcBNLY1.Properties.Add(new ViewProperty("JEJF", SortDirection.None, "Sum([JEJF])", false, true));
                xpcBNLY1.Properties.Add(new ViewProperty("JEDF", SortDirection.None, "Sum([JEDF])", false, true));
                xpcBNLY1.Criteria = CriteriaOperator.Parse(TmpFilter);
                foreach (ViewRecord x1 in xpcBNLY1)
                {
                    // KMDM in the view record is the subject key, which is loaded by key into os.
                    tmpZPAUDVoucherSubject = os.GetObjectByKey<ZPAUDVoucherSubject>(x1["KMDM"]);
                    bool tmpzccbyesno = false;
                    tmpKey = tmpZPAUDVoucherSubject.Code;
                    if (!string.IsNullOrEmpty(tmpKey))
                    {
                        foreach (string item2 in tmpGYFHSYCODES)
                        {
                            if (item2.StartsWith(tmpKey))
                            {
                                tmpzccbyesno = true;
                                break;
                            }
                        }
                        if (!tmpzccbyesno)
                        {
                            var xpcZPAUDAccountSYJYCY2 = os.CreateObject<ZPAUDAccountSYJYCY>();
                            xpcZPAUDAccountSYJYCY2.ZPAUDAccountYear = impZPAUDAccountYear;
                            //损益科目
                            var tmpZPAUDVoucherSubject2 = tmpZPAUDVoucherSubject;
                            xpcZPAUDAccountSYJYCY2.SYKMDM = tmpZPAUDVoucherSubject2.Code;
                            xpcZPAUDAccountSYJYCY2.SYKMMC = tmpZPAUDVoucherSubject2.FullName;
                            //损益科目类型
                            if (tmpZPAUDVoucherSubject2.YEFX == EnumAudKMFX.CostC ||
                                tmpZPAUDVoucherSubject2.YEFX == EnumAudKMFX.AssetZ)
                            {
                                xpcZPAUDAccountSYJYCY2.SYKMLX = ProfitAccountKind.Cost;
                            }
                            else
                            {
                                xpcZPAUDAccountSYJYCY2.SYKMLX = ProfitAccountKind.Income;
                            }
                            // The unboxing needs Month to be stored as ushort; the same number
                            // picks the J and D members.
                            var tmpMonth = (ushort) x1["Month"];
                            xpcZPAUDAccountSYJYCY2.Month = tmpMonth;
                            // PreCheckDebit and PreCheckCredit are the subject's stored month
                            // amounts J and D as they stand before any carry-over adjustment.
                            xpcZPAUDAccountSYJYCY2.PreCheckDebit =
                                (decimal) tmpZPAUDVoucherSubject2.GetMemberValue("J" + tmpMonth);
                            xpcZPAUDAccountSYJYCY2.PreCheckCredit =
                                (decimal) tmpZPAUDVoucherSubject2.GetMemberValue("D" + tmpMonth);
                            xpcZPAUDAccountSYJYCY2.NonProfitDebit = (decimal) x1["JEJF"];
                            xpcZPAUDAccountSYJYCY2.NonProfitCredit = (decimal) x1["JEDF"];
                        }
                    }
                }
                // Fills ProfitClosingActual, ClosingAmount and the year's SYJYYE text from the
                // rows just created, before this section's single commit.
                ZPAUDAccountYearVC_SGTJ_JYPro(impZPAUDAccountYear);
                os.CommitChanges();
            }
            ZPUtilsCore.StopDisplayMsg();
            // The detail view opens read-only; a non-empty detailViewID picks a specific detail
            // view for the year.
            if (showFormBZ)
            {
                var svcd = new ShowViewParameters();
                if(string.IsNullOrEmpty(detailViewID))
                {
                    svcd.CreatedView = ZpmainRemoteClient.ZPApplication.CreateDetailView(os, impZPAUDAccountYear);
                }
                else
                {
                    svcd.CreatedView = ZpmainRemoteClient.ZPApplication.CreateDetailView(os, detailViewID, true, impZPAUDAccountYear);
                }
                XafUtils.ZPPopupDVView(svcd);
                ((DetailView) svcd.CreatedView).ViewEditMode = ViewEditMode.View;
                ZpmainRemoteClient.ZPApplication.ShowViewStrategy.ShowView(svcd, new ShowViewSource(null, null));
            }
        }

        /// <summary>
        /// Maps a check-model number to the subject's Check1..Check40 flag; any other number
        /// returns true, though the caller only passes 1 to 40.
        /// </summary>
        private static bool IsCheckEnabled(ZPAUDVoucherSubject subject, int checkModel)
        {
            switch (checkModel)
            {
                case 1: return subject.Check1;
                case 2: return subject.Check2;
                case 3: return subject.Check3;
                case 4: return subject.Check4;
                case 5: return subject.Check5;
                case 6: return subject.Check6;
                case 7: return subject.Check7;
                case 8: return subject.Check8;
                case 9: return subject.Check9;
                case 10: return subject.Check10;
                case 11: return subject.Check11;
                case 12: return subject.Check12;
                case 13: return subject.Check13;
                case 14: return subject.Check14;
                case 15: return subject.Check15;
                case 16: return subject.Check16;
                case 17: return subject.Check17;
                case 18: return subject.Check18;
                case 19: return subject.Check19;
                case 20: return subject.Check20;
                case 21: return subject.Check21;
                case 22: return subject.Check22;
                case 23: return subject.Check23;
                case 24: return subject.Check24;
                case 25: return subject.Check25;
                case 26: return subject.Check26;
                case 27: return subject.Check27;
                case 28: return subject.Check28;
                case 29: return subject.Check29;
                case 30: return subject.Check30;
                case 31: return subject.Check31;
                case 32: return subject.Check32;
                case 33: return subject.Check33;
                case 34: return subject.Check34;
                case 35: return subject.Check35;
                case 36: return subject.Check36;
                case 37: return subject.Check37;
                case 38: return subject.Check38;
                case 39: return subject.Check39;
                case 40: return subject.Check40;
                default: return true;
            }
        }

        /// <summary>
        /// Rebuilds only the ledger-against-check rows of one year, for check models 1 to 8, with
        /// the same subject filter, sums and tolerance as the full year check.
        /// </summary>
        public static void ZPAUDAccountYearVC_ZZMXZ_JYPro(ZPAUDAccountYear curZPAUDAccountYear)
        {
            //检测当前会计年度是否已经存在验证记录，如存在则删除
            string TmpFilter = "ZPAUDAccountYear.Oid='" +
                               curZPAUDAccountYear.Oid + "'";
            string TmpFilter1 = "ZPAUDAccountBook.Oid='" +
                                curZPAUDAccountYear.ZPAUDAccountBook.Oid + "'  && Year=" +
                                curZPAUDAccountYear.Year;
            IObjectSpace os = ZpmainRemoteClient.ZPApplication.CreateObjectSpace();
            // The year is reloaded into os so the new rows reference an object of the same object
            // space.
            curZPAUDAccountYear = os.GetObjectByKey<ZPAUDAccountYear>(curZPAUDAccountYear.Oid);
            // All levels of the year's subjects are examined.
            XPCollection<ZPAUDVoucherSubject> tmpZPAUDVoucherSubjectXPCollection =
                new XPCollection<ZPAUDVoucherSubject>(((XPObjectSpace) os).Session, CriteriaOperator.Parse(TmpFilter1));
            //检测记录结束
            var xpcClean = new XPCollection<ZPAUDAccountZZHSCY>(((XPObjectSpace) os).Session,
                CriteriaOperator.Parse(TmpFilter));
            ((XPObjectSpace) os).Session.Delete(xpcClean);
            os.CommitChanges();
            foreach (ZPAUDVoucherSubject ZPAUDVoucherSubjectObject in tmpZPAUDVoucherSubjectXPCollection)
            {
                if ((!string.IsNullOrEmpty(ZPAUDVoucherSubjectObject.Code))
                    &&
                    (ZPAUDVoucherSubjectObject.Code[0] <= '2')
                    &&
                    ZPAUDVoucherSubjectObject.CheckCount > 0
                    &&
                    (ZPAUDVoucherSubjectObject.Happen != EnumAudDataHappen.NO)
                    &&
                    ZPAUDVoucherSubjectObject.DCBZ)
                {
                    decimal tmpZZYE0, tmpZZYE12;
                    tmpZZYE0 = ZPAUDVoucherSubjectObject.YE0;
                    tmpZZYE12 = ZPAUDVoucherSubjectObject.YE12;
                    #region 按科目查询 客户 供应商 项目 等往来情况
                    for (int i = 1; i <= 8; i++)
                    {
                        // Each empty branch lets model i through when its flag is set; every other
                        // case reaches continue.
                        if (i == 1 && ZPAUDVoucherSubjectObject.Check1)
                        {
                        }
                        else if (i == 2 && ZPAUDVoucherSubjectObject.Check2)
                        {
                        }
                        else if (i == 3 && ZPAUDVoucherSubjectObject.Check3)
                        {
                        }
                        else if (i == 4 && ZPAUDVoucherSubjectObject.Check4)
                        {
                        }
                        else if (i == 5 && ZPAUDVoucherSubjectObject.Check5)
                        {
                        }
                        else if (i == 6 && ZPAUDVoucherSubjectObject.Check6)
                        {
                        }
                        else if (i == 7 && ZPAUDVoucherSubjectObject.Check7)
                        {
                        }
                        else if (i == 8 && ZPAUDVoucherSubjectObject.Check8)
                        {
                        }
                        else
                        {
                            continue;
                        }
                        decimal tmpHSYE0 = 0, tmpHSYE12 = 0;
                        TmpFilter = TmpFilter1 + string.Format(
                            " && CheckCount=1 && LB=0 && CheckModel={0} && KMDM.Oid='{1}'",
                            i,
                            ZPAUDVoucherSubjectObject.Oid.ToString());
                        var tmpvalue =
                            ((XPObjectSpace) os).Session.Evaluate<ZPAUDCheckBalance>(CriteriaOperator.Parse("Sum(YE0)"),
                                CriteriaOperator.Parse(TmpFilter));
                        if (tmpvalue != null)
                        {
                            tmpHSYE0 = Convert.ToDecimal(tmpvalue);
                        }
                        tmpvalue =
                            ((XPObjectSpace) os).Session.Evaluate<ZPAUDCheckBalance>(CriteriaOperator.Parse("Sum(YE12)"),
                                CriteriaOperator.Parse(TmpFilter));
                        if (tmpvalue != null)
                        {
                            tmpHSYE12 = Convert.ToDecimal(tmpvalue);
                        }
                        ZPAUDAccountZZHSCY tmpZPAUDAccountZZHSCY = os.CreateObject<ZPAUDAccountZZHSCY>();
                        tmpZPAUDAccountZZHSCY.ZPAUDAccountYear = curZPAUDAccountYear;
                        tmpZPAUDAccountZZHSCY.CheckModel = (EnumAudCheckModel) i;
                        tmpZPAUDAccountZZHSCY.KMDM = ZPAUDVoucherSubjectObject.Code;
                        tmpZPAUDAccountZZHSCY.KMMC = ZPAUDVoucherSubjectObject.FullName;
                        tmpZPAUDAccountZZHSCY.ZZYE0 = tmpZZYE0;
                        tmpZPAUDAccountZZHSCY.ZZYE12 = tmpZZYE12;
                        tmpZPAUDAccountZZHSCY.HSYE0 = tmpHSYE0;
                        tmpZPAUDAccountZZHSCY.HSYE12 = tmpHSYE12;
                        if (Math.Abs(tmpZZYE0 - tmpHSYE0) > (decimal) 0.0099
                            ||
                            (Math.Abs(tmpZZYE12 - tmpHSYE12) > (decimal) 0.0099))
                        {
                            tmpZPAUDAccountZZHSCY.CY = true;
                        }
                    }
                    #endregion
                }
            }
            os.CommitChanges();
        }

        /// <summary>
        /// Recomputes the carry-over amounts of a year's SYJYCY rows from its SYJYPZ rows, sets
        /// SYJYYE and returns the rows that HasDifference reports. It only changes objects and
        /// never commits; the caller does.
        /// </summary>
        public static List<ZPAUDAccountSYJYCY> ZPAUDAccountYearVC_SGTJ_JYPro(ZPAUDAccountYear curZPAUDAccountYear)
        {
            List<ZPAUDAccountSYJYCY> tmpZPAUDAccountSYJYCYList = new List<ZPAUDAccountSYJYCY>();
            //清理掉发生额
            foreach (ZPAUDAccountSYJYCY x11 in curZPAUDAccountYear.ZPAUDAccountSYJYCYs)
            {
                // Both amounts are zeroed first so a repeated run does not add on top of the
                // previous one.
                x11.ProfitClosingActual = 0;
                x11.ClosingAmount = 0;
                tmpZPAUDAccountSYJYCYList.Add(x11);
            }
            //损益结转介质重新统计
            foreach (ZPAUDAccountSYJYPZ x11 in curZPAUDAccountYear.ZPAUDAccountSYJYPZs)
            {
                // A voucher line feeds every row of its month whose SYKMDM prefixes the line's
                // code, so a line on 640101 adds to a row for 6401 and to one for 640101 alike.
                string tmpgeneralLedger = x11.KMDMCode;
                foreach (ZPAUDAccountSYJYCY x12 in tmpZPAUDAccountSYJYCYList)
                {
                    // Cost rows take Transfer lines as debit minus credit and other lines as
                    // credit minus debit; income rows the reverse. Example: a cost line with debit
                    // 800 marked Transfer adds 800 to ProfitClosingActual; a cost line with credit
                    // 800 not marked adds 800 to ClosingAmount.
                    if ((x12.Month == x11.Month)
                        &&
                        tmpgeneralLedger.StartsWith(x12.SYKMDM))
                    {
                        //成本
                        if (x12.SYKMLX == ProfitAccountKind.Cost)
                        {
                            //先发生额
                            if (x11.AudBYLRFLXZ == AuditBalanceKind.Transfer)
                            {
                                x12.ProfitClosingActual = x12.ProfitClosingActual + x11.JEJF - x11.JEDF;
                            }
                            else
                            {
                                x12.ClosingAmount = x12.ClosingAmount + x11.JEDF - x11.JEJF;
                            }
                        }
                            //收益
                        else
                        {
                            //先发生额
                            if (x11.AudBYLRFLXZ == AuditBalanceKind.Transfer)
                            {
                                x12.ProfitClosingActual = x12.ProfitClosingActual + x11.JEDF - x11.JEJF;
                            }
                            else
                            {
                                x12.ClosingAmount = x12.ClosingAmount + x11.JEJF - x11.JEDF;
                            }
                        }
                    }
                }
            }
            int tmpCurCYCount = 0;
            //处理结论
            List<ZPAUDAccountSYJYCY> tmpxpcE2Datas = new List<ZPAUDAccountSYJYCY>();
            foreach (ZPAUDAccountSYJYCY x12 in tmpZPAUDAccountSYJYCYList)
            {
                if (x12.HasDifference)
                {
                    tmpCurCYCount++;
                    tmpxpcE2Datas.Add(x12);
                }
            }
            // e.g. two rows with differences give "校验了2个科目(月)".
            if (tmpCurCYCount == 0)
            {
                curZPAUDAccountYear.SYJYYE = "校验准确";
            }
            else
            {
                curZPAUDAccountYear.SYJYYE = "校验了" + tmpCurCYCount + "个科目(月)";
            }
            return tmpxpcE2Datas;
        }
        /// <summary>
        /// Runs the carry-over check for months beginMonth..endMonth, then writes the corrected
        /// month amounts back into each subject with a difference and rolls them up through
        /// AuditUtils.RollUpParentSubjectTotals. Unlike the full year check it has no year-range
        /// test and always rebuilds the SYJYPZ and SYJYCY rows.
        /// </summary>
        public static void ZPAUDAccountYearVC_SYJY_Pro(ZPAUDAccountBook impZPAUDAccountBook, ushort impYear,
            ushort beginMonth, ushort endMonth)
        {
            #region  损益结转

            IObjectSpace os = ZpmainRemoteClient.ZPApplication.CreateObjectSpace();
            string TmpFilter = "ZPAUDAccountBook.Oid='" + impZPAUDAccountBook.Oid + "' && Year=" + impYear;
            var impZPAUDAccountYear = os.FindObject<ZPAUDAccountYear>(CriteriaOperator.Parse(TmpFilter));
            // A missing year record is created and set up by ZPAUDAccountYear_SetPro, since the
            // SY, BNLYKMDM and NOJYKMDM values used below come from it.
            if (impZPAUDAccountYear == null)
            {
                impZPAUDAccountYear = os.CreateObject<ZPAUDAccountYear>();
                impZPAUDAccountYear.Year = impYear;
                impZPAUDAccountYear.ZPAUDAccountBook = os.GetObjectByKey<ZPAUDAccountBook>(impZPAUDAccountBook.Oid);
                ZPAUDAccountYear_SetPro(impZPAUDAccountYear);
                os.CommitChanges();
            }
            // CreateDate is set here and saved by the next commit.
            impZPAUDAccountYear.CreateDate = DateTime.Now;
            //检测当前会计年度是否已经存在验证记录，如存在则删除
            string tmpgeneralLedger = "";
            uint tmpseqID = 0;
            TmpFilter = "ZPAUDAccountYear.Oid='" + impZPAUDAccountYear.Oid + "'";
            var xpcClean = new XPCollection<ZPAUDAccountSYJYPZ>(((XPObjectSpace) os).Session,
                CriteriaOperator.Parse(TmpFilter));
            ((XPObjectSpace) os).Session.Delete(xpcClean);
            os.CommitChanges();
            TmpFilter = "ZPAUDAccountYear.Oid='" + impZPAUDAccountYear.Oid + "'";
            var xpcClean1 = new XPCollection<ZPAUDAccountSYJYCY>(((XPObjectSpace) os).Session,
                CriteriaOperator.Parse(TmpFilter));
            ((XPObjectSpace) os).Session.Delete(xpcClean1);
            os.CommitChanges();

            string tmpCheck = "";
            string tmpAlert = "";
            string tmpprePZH;

            var tmpGYFHSYCODES = ZPUtils.ZPSYKMDMStringToList(impZPAUDAccountYear.NOJYKMDM);
            //计算转本年利润
            if (!string.IsNullOrEmpty(impZPAUDAccountYear.BNLYKMDM))
            {
                var tmpMaster = new List<string>();
                // The month range limits which BNLYKMDM lines select vouchers; the second query
                // then reads every line of those vouchers without a month limit.
                TmpFilter = string.Concat("ZPAUDAccountBook.Oid='", impZPAUDAccountBook.Oid, "' && Year=",
                    impZPAUDAccountYear.Year, " && Month>=", beginMonth.ToString(), " && Month<= ",
                    endMonth.ToString(), " && KMDM.Code like ?");
                if (GVar.SVar.PostBZCX)
                {
                    TmpFilter += " && (ZPAUDVoucherMaster.PostBZ=0 || ZPAUDVoucherMaster.PostBZ is Null) ";
                }
                TmpFilter += " && ZPPUBSYSFlag<" + 31;
                var xpcBNLY =
                    new XPCollection<ZPAUDVoucherItem>(((XPObjectSpace) os).Session,
                        CriteriaOperator.Parse(TmpFilter, impZPAUDAccountYear.BNLYKMDM + "%"));
                //本年利润 都是先查出本年利润的库存
                if (xpcBNLY.Count > 0)
                {
                    tmpprePZH = string.Empty;
                    foreach (ZPAUDVoucherItem x11 in xpcBNLY)
                    {
                        tmpprePZH = x11.ZPAUDVoucherMaster.Oid.ToString();
                        if (tmpMaster.IndexOf(tmpprePZH) < 0)
                        {
                            tmpMaster.Add(tmpprePZH);
                        }
                    }
                    tmpCheck = ZPUtils.ZPListStringToInCriteria(tmpMaster, "ZPAUDVoucherMaster.Oid in");
                    tmpAlert = ZPUtils.ZPListStringToInCriteria(tmpMaster, "ZPAUDVoucherMaster.Oid not in");
                    TmpFilter =
                        string.Concat(new object[]
                        {
                            "ZPAUDAccountBook.Oid='", impZPAUDAccountBook.Oid, "' && Year=", impZPAUDAccountYear.Year,
                            " && ", tmpCheck
                        });
                    if (GVar.SVar.PostBZCX)
                    {
                        TmpFilter += " && (ZPAUDVoucherMaster.PostBZ=0 || ZPAUDVoucherMaster.PostBZ is Null) ";
                    }
                    TmpFilter += " && ZPPUBSYSFlag<" + 31;
                    xpcBNLY =
                        new XPCollection<ZPAUDVoucherItem>(((XPObjectSpace) os).Session,
                            CriteriaOperator.Parse(TmpFilter));
                    //需要按照月，日排序 否则 本年所有的损益凭证会读入    其实进向GVar.SVar.PostBZCX可以排除
                    SortingCollection someSorting = new SortingCollection();
                    someSorting.Add(new SortProperty("Month", SortingDirection.Ascending));
                    someSorting.Add(new SortProperty("Day", SortingDirection.Ascending));
                    someSorting.Add(new SortProperty("ZPAUDVoucherMaster.Oid", SortingDirection.Ascending));
                    someSorting.Add(new SortProperty("FLXH", SortingDirection.Ascending));
                    xpcBNLY.Sorting = someSorting;
                    tmpprePZH = "";
                    foreach (ZPAUDVoucherItem x11 in xpcBNLY)
                    {
                        if (tmpprePZH != x11.ZPAUDVoucherMaster.Oid.ToString())
                        {
                            tmpseqID++;
                            tmpprePZH = x11.ZPAUDVoucherMaster.Oid.ToString();
                        }
                        tmpgeneralLedger = x11.KMDMCode;
                        if (!string.IsNullOrEmpty(tmpgeneralLedger) &&
                            impZPAUDAccountYear.SY.IndexOf(tmpgeneralLedger.Substring(0, 1)) >= 0) // 损益
                        {
                            bool tmpzccbyesno = false;
                            foreach (string item2 in tmpGYFHSYCODES)
                            {
                                if (item2.StartsWith(tmpgeneralLedger))
                                {
                                    tmpzccbyesno = true;
                                    break;
                                }
                            }
                            if (!tmpzccbyesno)
                            {
                                bool tmpBYLRFLXZFSBZ = false;
                                if (x11.KMDM.YEFX == EnumAudKMFX.CostC || x11.KMDM.YEFX == EnumAudKMFX.AssetZ)
                                {
                                    if (x11.JDFX)
                                    {
                                        tmpBYLRFLXZFSBZ = true;
                                    }
                                }
                                else if (!x11.JDFX)
                                {
                                    tmpBYLRFLXZFSBZ = true;
                                }
                                var xpcZPAUDAccountSYJYPZ =
                                    os.CreateObject<ZPAUDAccountSYJYPZ>();
                                xpcZPAUDAccountSYJYPZ.ZPAUDAccountYear = impZPAUDAccountYear;
                                xpcZPAUDAccountSYJYPZ.SeqId = tmpseqID;
                                xpcZPAUDAccountSYJYPZ.Year = x11.Year;
                                xpcZPAUDAccountSYJYPZ.Month = x11.Month;
                                xpcZPAUDAccountSYJYPZ.Day = x11.Day;
                                xpcZPAUDAccountSYJYPZ.PZH = x11.PZH;
                                xpcZPAUDAccountSYJYPZ.OldPZH = x11.ZPAUDVoucherMaster.OldPZH;
                                xpcZPAUDAccountSYJYPZ.PZZY = x11.PZZY;
                                xpcZPAUDAccountSYJYPZ.KMDMCode = x11.KMDMCode;
                                xpcZPAUDAccountSYJYPZ.KMMC = x11.KMDM.FullName;
                                //损益科目类型
                                if (x11.KMDM.YEFX == EnumAudKMFX.CostC || x11.KMDM.YEFX == EnumAudKMFX.AssetZ)
                                {
                                    xpcZPAUDAccountSYJYPZ.SYKMLX = ProfitAccountKind.Cost;
                                }
                                else
                                {
                                    xpcZPAUDAccountSYJYPZ.SYKMLX = ProfitAccountKind.Income;
                                }

                                xpcZPAUDAccountSYJYPZ.JEJF = x11.JEJF;
                                xpcZPAUDAccountSYJYPZ.JEDF = x11.JEDF;
                                xpcZPAUDAccountSYJYPZ.DFKM = x11.DFKM;
                                xpcZPAUDAccountSYJYPZ.DFKMMC = x11.DFKMMC;
                                if (tmpBYLRFLXZFSBZ)
                                {
                                    xpcZPAUDAccountSYJYPZ.AudBYLRFLXZ = AuditBalanceKind.Transfer;
                                }
                                xpcZPAUDAccountSYJYPZ.AudBYLRFLXZSave = xpcZPAUDAccountSYJYPZ.AudBYLRFLXZ;
                            }
                        }
                    }
                }
            }
            // The summed rows are limited to the same month range as the voucher search.
            TmpFilter = "[ZPAUDAccountBook]='" + impZPAUDAccountBook.Oid + "'" +
                        "   && [Year]=" + impZPAUDAccountYear.Year +
                        " && Month>=" + beginMonth.ToString() + " && Month<= " + endMonth.ToString() +
                        " && KMDM.Code like '" +
                        impZPAUDAccountYear.SY + "%'";
            if (!string.IsNullOrEmpty(tmpAlert))
            {
                TmpFilter = TmpFilter + " &&  not (" + tmpCheck + ")";
            }
            // 损益转本年利润的部分  AudBYLRFLXZ
            ZPAUDVoucherSubject tmpZPAUDVoucherSubject;
            var xpcBNLY1 = new XPView(((XPObjectSpace) os).Session,
                typeof (ZPAUDVoucherItem));
            xpcBNLY1.Properties.Add(new ViewProperty("Month", SortDirection.Ascending, "Month", true, true));
            xpcBNLY1.Properties.Add(new ViewProperty("KMDM", SortDirection.None, "KMDM", true, true));
            xpcBNLY1.Properties.Add(new ViewProperty("JEJF", SortDirection.None, "Sum([JEJF])", false, true));
            xpcBNLY1.Properties.Add(new ViewProperty("JEDF", SortDirection.None, "Sum([JEDF])", false, true));
            xpcBNLY1.Criteria = CriteriaOperator.Parse(TmpFilter);
            foreach (ViewRecord x1 in xpcBNLY1)
            {
                tmpZPAUDVoucherSubject = os.GetObjectByKey<ZPAUDVoucherSubject>(x1["KMDM"]);
                bool tmpzccbyesno = false;
                tmpgeneralLedger = tmpZPAUDVoucherSubject.Code;
                if (!string.IsNullOrEmpty(tmpgeneralLedger))
                {
                    foreach (string item2 in tmpGYFHSYCODES)
                    {
                        if (item2.StartsWith(tmpgeneralLedger))
                        {
                            tmpzccbyesno = true;
                            break;
                        }
                    }
                    if (!tmpzccbyesno)
                    {
                        var xpcZPAUDAccountSYJYCY = os.CreateObject<ZPAUDAccountSYJYCY>();
                        xpcZPAUDAccountSYJYCY.ZPAUDAccountYear = impZPAUDAccountYear;
                        //损益科目
                        var tmpZPAUDVoucherSubject2 = tmpZPAUDVoucherSubject;
                        xpcZPAUDAccountSYJYCY.SYKMDM = tmpZPAUDVoucherSubject2.Code;
                        xpcZPAUDAccountSYJYCY.SYKMMC = tmpZPAUDVoucherSubject2.FullName;
                        //损益科目类型
                        if (tmpZPAUDVoucherSubject2.YEFX == EnumAudKMFX.CostC ||
                            tmpZPAUDVoucherSubject2.YEFX == EnumAudKMFX.AssetZ)
                        {
                            xpcZPAUDAccountSYJYCY.SYKMLX = ProfitAccountKind.Cost;
                        }
                        else
                        {
                            xpcZPAUDAccountSYJYCY.SYKMLX = ProfitAccountKind.Income;
                        }
                        var tmpMonth = (ushort) x1["Month"];
                        // tmpCheck and tmpAlert are reused as member names from here on; their
                        // criteria text is no longer needed.
                        tmpCheck = "J" + tmpMonth;
                        tmpAlert = "D" + tmpMonth;
                        xpcZPAUDAccountSYJYCY.Month = tmpMonth;
                        xpcZPAUDAccountSYJYCY.PreCheckDebit =
                            (decimal) tmpZPAUDVoucherSubject2.GetMemberValue(tmpCheck);
                        xpcZPAUDAccountSYJYCY.PreCheckCredit =
                            (decimal) tmpZPAUDVoucherSubject2.GetMemberValue(tmpAlert);
                        xpcZPAUDAccountSYJYCY.NonProfitDebit = (decimal) x1["JEJF"];
                        xpcZPAUDAccountSYJYCY.NonProfitCredit = (decimal) x1["JEDF"];
                    }
                }
            }
            List<ZPAUDAccountSYJYCY> xpcEDatas;
            // The rows with a difference come back; the commit that follows saves them with their
            // new amounts.
            xpcEDatas = ZPAUDAccountYearVC_SGTJ_JYPro(impZPAUDAccountYear);
            List<ZPAUDVoucherSubject> tmpZPAUDVoucherSubjects = new List<ZPAUDVoucherSubject>();
            os.CommitChanges();
            foreach (ZPAUDAccountSYJYCY x11 in xpcEDatas)
            {
                TmpFilter = "ZPAUDAccountBook.Oid='" +
                            x11.ZPAUDAccountYear.ZPAUDAccountBook.Oid + "' && Year=" +
                            x11.ZPAUDAccountYear.Year + " && (Code=?)";
                // The subject is found by Code equal to the row's SYKMDM in the row's own book and
                // year; no match leaves nothing to write.
                tmpZPAUDVoucherSubject = os.FindObject<ZPAUDVoucherSubject>(CriteriaOperator.Parse(TmpFilter, x11.SYKMDM));
                if (tmpZPAUDVoucherSubject != null)
                {
                    //需要加锁计算主表
                    if (tmpZPAUDVoucherSubjects.IndexOf(tmpZPAUDVoucherSubject) < 0)
                    {
                        // Each changed subject is listed once so the roll-up after the loop
                        // handles it a single time.
                        tmpZPAUDVoucherSubjects.Add(tmpZPAUDVoucherSubject);
                    }
                    // Here tmpAlert names the J member and tmpCheck the D member. A cost row sets
                    // J to ActualAmountAfterCheck and D to ClosingAmount; an income row sets them
                    // the other way round.
                    tmpAlert = "J" + x11.Month;
                    tmpCheck = "D" + x11.Month;
                    if (x11.SYKMLX == ProfitAccountKind.Cost)
                    {
                        tmpZPAUDVoucherSubject.SetMemberValue(tmpAlert, x11.ActualAmountAfterCheck);
                        tmpZPAUDVoucherSubject.SetMemberValue(tmpCheck, x11.ClosingAmount);
                    }
                    else
                    {
                        tmpZPAUDVoucherSubject.SetMemberValue(tmpAlert, x11.ClosingAmount);
                        tmpZPAUDVoucherSubject.SetMemberValue(tmpCheck, x11.ActualAmountAfterCheck);
                    }
                }
            }
            //科目池累加
            AuditUtils.RollUpParentSubjectTotals(tmpZPAUDVoucherSubjects);
            // One commit saves the changed subjects together with the rolled-up totals.
            os.CommitChanges();

            #endregion
        }
        #endregion
    }
}
