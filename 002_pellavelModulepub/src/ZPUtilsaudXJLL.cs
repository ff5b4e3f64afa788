/*
 * Builds cash-flow analyses per year and flow direction from voucher data. ZPPUBAUDXJLL_Make
 * creates a missing report for each year and direction, commits it, and passes it to
 * BuildCashFlowDetails and then ZPPUBAUDXJLL_Recal. BuildCashFlowDetails selects vouchers that
 * touch the analysis accounts on the report's side. It turns their counterpart items into voucher
 * lines and spreads the analysis-account amount over them as CFJE. ZPPUBAUDXJLL_Recal groups those
 * lines by account name into items, with amounts, counts and percentages, and assigns each item a
 * cash-flow category. GetXJLLValue reads the QRJE totals of items for a category code and year.
 * YIJIED_Recal sums one side of a voucher for the listed account prefixes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Xpo;
using DevExpress.ExpressApp;
using DevExpress.ExpressApp.Xpo;
using DevExpress.Data.Filtering;
using DevExpress.Persistent.Base;
using DevExpress.ExpressApp.ConditionalAppearance;
using pellavel.Module.Public;


namespace pellavel.Module.pub
{
    public class ZPUtilsaudXJLL
    {
        /// <summary>
        /// qsNian is the first year to process and is raised to the account begin year when it is
        /// earlier.
        /// </summary>
        public static void ZPPUBAUDXJLL_Make(ushort qsNian)
        {
            string CriteriaString = ZPUtilsAudALL.Get_Current_CWCX_Account_TJ();
            IObjectSpace impOS = ZpmainRemoteClient.ZPApplication.CreateObjectSpace();
            XPCollection<CashFlowReport> matched = new XPCollection<CashFlowReport>(((XPObjectSpace)impOS).Session, CriteriaOperator.Parse(CriteriaString), null);

            if (qsNian < GVar.SVar.ZPAUDAccountBeginYear) qsNian = GVar.SVar.ZPAUDAccountBeginYear;

            // For every year through the account end year and every CashFlowDirection value, a
            // report is created only when none of the loaded reports has that end year and
            // direction. Existing ones are left unchanged.
            for (ushort endYear = GVar.SVar.ZPAUDAccountEndYear, year = qsNian; year <= endYear; year++)
            {
                foreach (int num in Enum.GetValues(typeof(CashFlowDirection)))
                {
                    bool found = false;
                    foreach (CashFlowReport AudXjll in matched)
                    {
                        if (AudXjll.End_Year == year && (int)AudXjll.JDFX == num)
                        {
                            found = true;
                            break;
                        }
                    }

                    if (!found)
                    {
                        ZPUtilsCore.DisplayMsg("正在计算现金流量：" + year.ToString());
                        //执行现金流量表的分析报表
                        CashFlowReport i201 = impOS.CreateObject<CashFlowReport>();
                        i201.End_Year = year;
                        i201.JDFX = (CashFlowDirection)num;
                        // The commit comes before BuildCashFlowDetails because that method reloads
                        // the report by Oid in its own unit of work.
                        impOS.CommitChanges();
                        // On a failed build the method returns at once. The remaining years and
                        // directions are not processed, and StopDisplayMsg is not called for this
                        // year.
                        if(!BuildCashFlowDetails(i201)) return;
                        ZPPUBAUDXJLL_Recal(false, i201);
                        ZPUtilsCore.StopDisplayMsg();
                    }
                }
            }
            impOS.CommitChanges();
        }

        /// <summary>
        /// Needs a non-empty KMCode on the report and returns false without changes otherwise. It
        /// works in a private unit of work on the shared data layer: it deletes the report's old
        /// voucher lines and writes new ones. The result is true only when the build and the commit
        /// both succeed.
        /// </summary>
        public static bool BuildCashFlowDetails(CashFlowReport impZPPUBAUDXJLL)
        {
            if (string.IsNullOrEmpty(impZPPUBAUDXJLL.KMCode))
            {
                ZPUtilsCore.ZPShowErrMessage("请先选择分析科目");
                return false;
            }

            UnitOfWork PersistUOW = null;
            bool vOK = false;
            try
            {
                PersistUOW = new UnitOfWork(((XPObjectSpace)ZpmainRemoteClient.ZPApplication.CreateObjectSpace()).Session.DataLayer);

                CashFlowReport AudXjll = PersistUOW.GetObjectByKey<CashFlowReport>(impZPPUBAUDXJLL.Oid);
                //先删除掉原先的数据
                PersistUOW.Delete(AudXjll.ZPPUBAUDXJLLDJDDs);
                //逐条遍历VS

                CashFlowVoucherLine newjlld = null;

                string Where = string.Empty;


                // SeqId starts at 1 and is raised by 1000 below, so the first line created gets
                // 1001 and each further line adds 1.
                UInt32 SeqId = 1;
                bool first = true;
                bool zjkmin = false;
                decimal zjkYE = 0;
                decimal zjkIN = default(decimal);
                decimal zjkOut = default(decimal);
                decimal curJecl = 0;
                decimal hasadd = 0;
                decimal recalJE = 0;
                ZPAUDAccountBook curZPAUDAccountBook = AuditUtils.Get_ZPAUDAccountBook(null);
                string kmdm;
                List<string> kmdmlist = new List<string>();
                // kmdmlist holds the account code prefixes for the report's analysis account in
                // its year. An item counts as an analysis-account item when its code starts with
                // any non-empty entry.
                kmdmlist = ZPUtilsAudCX.ZPAudKMMCTOKMDMList(curZPAUDAccountBook.Oid.ToString(), AudXjll.End_Year.ToString(), AudXjll.KMCode.Trim());

                string subWhere = string.Empty;
                SeqId += 1000;
                // Voucher items are limited to the current account book and the report year. In
                // the account end year, when the end month is not 12, only months up to that end
                // month are included.
                Where = " ZPAUDAccountBook.Oid='" + GVar.SVar.CurrentZPAUDAccountBookOid.ToString() + "' &&  Year=" + AudXjll.End_Year.ToString();

                if ((AudXjll.End_Year == GVar.SVar.ZPAUDAccountEndYear) && (GVar.SVar.ZPAUDAccountEndMonth != 12))
                {
                    Where = Where + " && Month<=" + GVar.SVar.ZPAUDAccountEndMonth.ToString();
                }


                subWhere = ZPUtilsAudCX.ZPStringToKMDMCriteria(curZPAUDAccountBook, AudXjll.End_Year.ToString(), AudXjll.KMCode, "KMDM.OldCode", EnumLikeType.StartStarList);
                if (!string.IsNullOrEmpty(subWhere))
                {
                    Where = Where + " &&  " + subWhere;
                }
                // For the In direction, only debit items (JDFX true) of the analysis accounts are
                // selected; for Out, only credit items. Items with ZPPUBSYSFlag 31 or above are
                // excluded.
                if (AudXjll.JDFX == CashFlowDirection.In)
                    Where = Where + " && (JDFX  )";
                else
                    Where = Where + " && (!JDFX )";
                Where = Where + " && ZPPUBSYSFlag<31";
                XPCollection<ZPAUDVoucherItem> VSs = new XPCollection<ZPAUDVoucherItem>(PersistUOW, CriteriaOperator.Parse(Where));
                SortingCollection sortCollection = new SortingCollection();
                // Vouchers are visited in month and day order.
                sortCollection.Add(new SortProperty("Month", DevExpress.Xpo.DB.SortingDirection.Ascending));
                sortCollection.Add(new SortProperty("Day", DevExpress.Xpo.DB.SortingDirection.Ascending));
                VSs.Sorting = sortCollection;
                // Records each voucher master's Oid, so a voucher is processed once even when
                // several of its items match.
                List<string> searchPZlist = new List<string>();

                foreach (ZPAUDVoucherItem Vs in VSs)
                {
                    string strkey = ((ZPLiteBase)Vs.ZPAUDVoucherMaster).Oid.ToString();
                    if (searchPZlist.IndexOf(strkey) < 0)
                    {
                        searchPZlist.Add(strkey);
                        zjkmin = false;

                        zjkYE = default(decimal);
                        zjkIN = default(decimal);
                        zjkOut = default(decimal);
                        hasadd = default(decimal);
                        curJecl = default(decimal);
                        recalJE = default(decimal);
                        kmdm = string.Empty;

                        // First pass over every item of the voucher. Matching items add JEJF to
                        // zjkIN if they are debits and JEDF to zjkOut if they are credits. They
                        // also add to zjkYE the amount for the report's side: JEJF for In, JEDF
                        // for Out. Non-matching items add the opposite side's amount to recalJE.
                        foreach (ZPAUDVoucherItem VSkmdl in Vs.ZPAUDVoucherMaster.ZPAUDVoucherItems)
                        {
                            kmdm = VSkmdl.KMDMCode;
                            zjkmin = false;
                            foreach (string kmdm3 in kmdmlist)
                            {
                                if ((!string.IsNullOrEmpty(kmdm3) && kmdm.StartsWith(kmdm3)))
                                {
                                    zjkmin = true;
                                    break; //只要有一个存在就可
                                }
                            }
                            if (zjkmin)
                            {
                                //仅计算 与计算科目匹配
                                if (VSkmdl.JDFX)
                                {
                                    zjkIN = zjkIN + VSkmdl.JEJF;
                                }
                                else
                                {
                                    zjkOut = zjkOut + VSkmdl.JEDF;
                                }
                                if (AudXjll.JDFX == CashFlowDirection.In)
                                {
                                    zjkYE = zjkYE + VSkmdl.JEJF;
                                }
                                else
                                {
                                    zjkYE = zjkYE + VSkmdl.JEDF;
                                }
                            }
                            else
                            {
                                if (AudXjll.JDFX == CashFlowDirection.In)
                                {
                                    recalJE = recalJE + VSkmdl.JEDF;
                                }
                                else
                                {
                                    recalJE = recalJE + VSkmdl.JEJF;
                                }
                            }
                        }

                        // Vouchers whose analysis-account amount is zero produce no lines.
                        if (zjkYE != 0)  //并且非零
                        {
                            // When a voucher has both debits and credits on the analysis accounts,
                            // it is netted. For example, zjkIN 100 and zjkOut 30 give a net of 70
                            // for In, and the voucher is skipped for Out. Equal amounts take the
                            // Out branch with a net of 0.
                            if (zjkOut != default(decimal) && zjkIN != default(decimal))
                            {

                                //判断是净流入的还是净流出的
                                if (zjkOut < zjkIN)
                                {
                                    if (AudXjll.JDFX != CashFlowDirection.In)
                                    {
                                        continue;
                                    }
                                    zjkYE = zjkIN - zjkOut;
                                }
                                else
                                {
                                    if (AudXjll.JDFX != CashFlowDirection.Out)
                                    {
                                        continue;
                                    }
                                    zjkYE = zjkOut - zjkIN;
                                }
                            }
                            // Split mode is on for CollectionExtract vouchers. It is also on when
                            // the analysis amount goes past the counterpart total in its own sign,
                            // for example zjkYE 70 against recalJE 50. In split mode, counterpart
                            // items on the analysis side are counted as negative amounts.
                            bool ChaifenbuZhengfu = Vs.ZPAUDVoucherMaster.AudVoucherType == EnumAudVoucherType.CollectionExtract;
                            if (!ChaifenbuZhengfu)
                            {
                                ChaifenbuZhengfu = zjkYE > 0 ? zjkYE > recalJE : zjkYE < recalJE;
                            }
                            // Counterpart items are re-sorted. For In, credit items come first;
                            // for Out, debit items come first. Within each side they follow FLXH
                            // order, so the allocation below uses the opposite-side items first.
                            sortCollection.Clear();
                            if (AudXjll.JDFX == CashFlowDirection.In)
                            {
                                sortCollection.Add(new SortProperty("JDFX", DevExpress.Xpo.DB.SortingDirection.Ascending));
                            }
                            else
                            {
                                sortCollection.Add(new SortProperty("JDFX", DevExpress.Xpo.DB.SortingDirection.Descending));
                            }
                            sortCollection.Add(new SortProperty("FLXH", DevExpress.Xpo.DB.SortingDirection.Ascending));
                            Vs.ZPAUDVoucherMaster.ZPAUDVoucherItems.Sorting = sortCollection;
                            first = true;
                            CashFlowVoucherLine firstjlld = null;
                            foreach (ZPAUDVoucherItem vsdl in Vs.ZPAUDVoucherMaster.ZPAUDVoucherItems)
                            {
                                // Items without an account, and items on the analysis accounts,
                                // create no lines; only counterpart items do.
                                if (vsdl.KMDM!=null)
                                {
                                    zjkmin = false;
                                    kmdm = vsdl.KMDMCode;
                                    foreach (string kmdm3 in kmdmlist)
                                    {
                                        if (!string.IsNullOrEmpty(kmdm3) && kmdm.StartsWith(kmdm3))
                                        {
                                            zjkmin = true;
                                            break; //只要有一个存在就可
                                        }
                                    }
                                    if (!zjkmin)
                                    {
                                        // For In, a credit counterpart gives JEDF. In split mode a
                                        // debit counterpart gives -JEJF. Out mirrors this with
                                        // JEJF and -JEDF. Amounts of zero create no line.
                                        curJecl = 0;
                                        if (AudXjll.JDFX == CashFlowDirection.In)
                                        {
                                            if (ChaifenbuZhengfu)
                                            {
                                                if (vsdl.JDFX == false) curJecl = vsdl.JEDF;
                                                else curJecl = -vsdl.JEJF;
                                            }
                                            else
                                            {
                                                curJecl = vsdl.JEDF;
                                            }
                                        }
                                        else
                                        {
                                            if (ChaifenbuZhengfu)
                                            {
                                                if (vsdl.JDFX == true) curJecl = vsdl.JEJF;
                                                else curJecl = -vsdl.JEDF;
                                            }
                                            else
                                            {
                                                curJecl = vsdl.JEJF;
                                            }
                                        }
                                        if (curJecl != 0)
                                        {
                                            newjlld = new CashFlowVoucherLine(PersistUOW);
                                            newjlld.ZPPUBAUDXJLL = AudXjll;
                                            newjlld.SeqId = SeqId; //为了用来查询
                                            // PayoutExtract, Deposit and DepositTran vouchers mark
                                            // their lines with SGCF Yes.
                                            if (vsdl.ZPAUDVoucherMaster.AudVoucherType == EnumAudVoucherType.PayoutExtract || vsdl.ZPAUDVoucherMaster.AudVoucherType == EnumAudVoucherType.Deposit || vsdl.ZPAUDVoucherMaster.AudVoucherType == EnumAudVoucherType.DepositTran)
                                            {
                                                newjlld.SGCF = EnumXAFYesNo.Yes;
                                            }
                                            newjlld.AudVoucherType = vsdl.ZPAUDVoucherMaster.AudVoucherType;
                                            // Only the voucher's first line carries BFJE, the
                                            // analysis amount. When the voucher had both cash
                                            // debits and credits, it also gets a remark with both
                                            // amounts.
                                            if (first)
                                            {
                                                first = false;
                                                firstjlld = newjlld;
                                                newjlld.BFJE = zjkYE;

                                                if (zjkIN != 0 && zjkOut != 0)
                                                {
                                                    newjlld.ReMark += "现金借:" + zjkIN.ToString() + " 现金贷:" + zjkOut.ToString();
                                                }
                                            }
                                            newjlld.OldPZH = vsdl.ZPAUDVoucherMaster.OldPZH;
                                            newjlld.PZJZDate = vsdl.ZPAUDVoucherMaster.JZDate;
                                            newjlld.Year = vsdl.Year;
                                            newjlld.Month = vsdl.Month;
                                            newjlld.PZH = vsdl.PZH;
                                            newjlld.FLXH = vsdl.FLXH;
                                            newjlld.PZZY = vsdl.PZZY;
                                            newjlld.KMDMCode = vsdl.KMDMCode;
                                            newjlld.KMDMName = vsdl.KMDM.ToString();
                                            newjlld.RootHYKMMC = vsdl.KMDM.RootHYKMMC;
                                            newjlld.JE = curJecl; //账目金额
                                            // CFJE allocates the positive analysis amount across
                                            // the lines until it is used up. For example, with
                                            // zjkYE 70 and lines of 50 and 40, the lines get 50
                                            // and 20. A third line gets no CFJE and is marked 补.
                                            if (zjkYE > 0)
                                            {
                                                //尚需添加数
                                                if (hasadd < zjkYE)
                                                {
                                                    decimal addSX;
                                                    addSX = 0;
                                                    if (hasadd + curJecl < zjkYE)
                                                        addSX = curJecl;
                                                    else
                                                        addSX = zjkYE - hasadd;
                                                    newjlld.CFJE = addSX;
                                                    hasadd = hasadd + addSX; //记录一共使用 的金额
                                                }
                                                else
                                                {
                                                    newjlld.ReMark = "补";
                                                }
                                            }
                                            //对于借负数时，格式处理
                                            else if (hasadd > zjkYE)
                                            {
                                                decimal addSX;
                                                addSX = 0;
                                                if (hasadd + curJecl > zjkYE)
                                                    addSX = curJecl;
                                                else
                                                    addSX = zjkYE - hasadd;
                                                newjlld.CFJE = addSX;
                                                hasadd = hasadd + addSX; //记录一共使用 的金额
                                            }
                                            else
                                            {
                                                newjlld.ReMark += "补";
                                            }

                                            SeqId += 1;
                                        }
                                    }
                                }
                            }
                            // When the allocated total differs from the analysis amount, the first
                            // line records the allocated total in its remark.
                            if (hasadd != zjkYE && firstjlld!=null)
                            {
                                firstjlld.ReMark = firstjlld.ReMark + " 【已拆分】:" + hasadd;
                            }
                        }
                    }
                }



                // Marks the report's direction as built, using LROK for In and LCOK for Out, on
                // the copy in this unit of work.
                if (AudXjll.JDFX == CashFlowDirection.In)
                    AudXjll.LROK = true;
                else
                    AudXjll.LCOK = true;
                vOK = true;
            }
            finally
            {
                // The deletions and new lines are committed only when the build completed; after
                // an error they are discarded. A commit error is shown and the method returns false.
                try
                {
                    if (vOK) PersistUOW.CommitChanges();
                }
                catch (Exception ex)
                {
                    ZPUtilsCore.ZPShowErrMessage(ex.Message);
                    vOK = false;
                }
                // The unit of work is disposed whether or not the commit ran.
                if (PersistUOW != null)
                {
                    PersistUOW.Dispose();
                    PersistUOW=null;
                }
            }

            return vOK;

        }

        /// <summary>
        /// Sums the items of a voucher on the given side (JDFX) whose KMDM.OldCode starts with any
        /// listed prefix, using JEJF for debits and JEDF for credits. An empty string in kmdmlist
        /// matches every item on that side, and an empty list gives 0.
        /// </summary>
        public static decimal YIJIED_Recal(ZPAUDVoucherMaster curZPAUDVoucherMaster, Boolean JDFX, List<string> kmdmlist)
        {
            decimal RetJE = 0;
            foreach (ZPAUDVoucherItem Vi in curZPAUDVoucherMaster.ZPAUDVoucherItems)
            {
                if (Vi.JDFX == JDFX)
                {
                    string kmdm =Vi.KMDM.OldCode;
                    bool zjkmin = false;
                    foreach (string kmdm2 in kmdmlist)
                    {
                        if (kmdm.StartsWith(kmdm2))
                        {
                            zjkmin = true;
                            break; //只要有一个存在就可
                        }
                    }
                    if (zjkmin)
                    {
                        if (Vi.JDFX)
                        {
                            RetJE += Vi.JEJF;
                        }
                        else
                        {
                            RetJE += Vi.JEDF;
                        }
                    }
                }
            }
            return RetJE;
        }

        /// <summary>
        /// Rebuilds the per-account summary items of a report from its voucher lines, in a private
        /// unit of work. When delbz is set, the old items are deleted and committed first.
        /// Otherwise existing items are reused by account name, with their amount, count and
        /// percentage reset to zero before totals are added.
        /// </summary>
        public static void ZPPUBAUDXJLL_Recal(bool delbz,CashFlowReport impZPPUBAUDXJLL)
        {

            UnitOfWork PersistUOW = null;
            try
            {
                PersistUOW = new UnitOfWork(((XPObjectSpace)ZpmainRemoteClient.ZPApplication.CreateObjectSpace()).Session.DataLayer);


                if (delbz)
                {
                    XPCollection portokList = new XPCollection(PersistUOW, typeof(ZPPUBAUDXJLLItem), CriteriaOperator.Parse("[ZPPUBAUDXJLL]='" + impZPPUBAUDXJLL.Oid.ToString() + "'"));
                    PersistUOW.Delete(portokList);
                    PersistUOW.CommitChanges();
                }
                Dictionary<string, ZPPUBAUDXJLLItem> dirZPPUBAUDXJLLItem = new Dictionary<string, ZPPUBAUDXJLLItem>(StringComparer.Ordinal);

                CashFlowReport curzpksadcjl = PersistUOW.GetObjectByKey<CashFlowReport>(impZPPUBAUDXJLL.Oid);

                decimal curTotal = 0;
                decimal curTotalJE = 0;
                string impKey = string.Empty;
                foreach (ZPPUBAUDXJLLItem iOI in curzpksadcjl.ZPPUBAUDXJLLItems)
                {
                    impKey = iOI.KMMC;
                    if (!dirZPPUBAUDXJLLItem.ContainsKey(impKey))
                    {
                        dirZPPUBAUDXJLLItem.Add(impKey, iOI);
                    }
                    iOI.JE = 0;
                    iOI.FLTJ = 0;
                    iOI.JEBFB = 0;
                }
                ZPAUDAccountBook curZPAUDAccountBook = AuditUtils.Get_ZPAUDAccountBook(null);

                List<string> kmdmlist = new List<string>();
                kmdmlist = ZPUtilsAudCX.ZPAudKMMCTOKMDMList(impZPPUBAUDXJLL.ZPAUDAccountBookOid, curzpksadcjl.End_Year.ToString(), curzpksadcjl.KMCode.Trim());


                // Each voucher line adds its CFJE to the item keyed by its account name (KMDMName)
                // and adds 1 to that item's count. Items are created for names not yet seen.
                // curTotalJE collects the grand total.
                foreach (CashFlowVoucherLine zdl in curzpksadcjl.ZPPUBAUDXJLLDJDDs)
                {
                    curTotal = zdl.CFJE;

                    curTotalJE += curTotal;

                    impKey = zdl.KMDMName;

                    ZPPUBAUDXJLLItem newOI;
                    if (!dirZPPUBAUDXJLLItem.ContainsKey(impKey))
                    {
                        newOI = new ZPPUBAUDXJLLItem(PersistUOW);
                        newOI.KMDM = zdl.KMDMCode;
                        newOI.KMMC = impKey;
                        newOI.RootHYKMMC = zdl.RootHYKMMC;
                        newOI.ZPPUBAUDXJLL = curzpksadcjl;
                        dirZPPUBAUDXJLLItem.Add(impKey, newOI);
                    }
                    else
                    {
                        newOI = dirZPPUBAUDXJLLItem[impKey];
                    }

                    newOI.JE += curTotal;
                    newOI.FLTJ += 1;
                }


                // Candidate categories are those whose XJLLDC equals the report's direction as an
                // int. They are also limited to the template group's cash-flow master when the
                // account book and that master exist.
                string strSQL = "XJLLDC=" + (int)impZPPUBAUDXJLL.JDFX;
                if (curZPAUDAccountBook != null && AuditUtils.Get_ZPPUBMBGroup(curZPAUDAccountBook).ZPPUBXJLLMaster != null)
                    strSQL += "  && ZPPUBXJLLMaster.Oid='" + ((ZPLiteBase)AuditUtils.Get_ZPPUBMBGroup(curZPAUDAccountBook).ZPPUBXJLLMaster).Oid.ToString() + "'";
                XPCollection<CashFlowCategory> ZPPUBXJLLs = new XPCollection<CashFlowCategory>(PersistUOW, CriteriaOperator.Parse(strSQL));


                foreach (ZPPUBAUDXJLLItem p in dirZPPUBAUDXJLLItem.Values)
                {
                    // JEBFB is the item's share of the total in percent, set only when
                    // ZPTestNOJE00 accepts the total. For example, 30 of 120 gives 25.
                    if (ZPUtils.ZPTestNOJE00(curTotalJE))
                    {
                        p.JEBFB = p.JE * 100 / curTotalJE;
                    }
                    // An item is assigned every category whose DYKMMC contains the item's root
                    // account name, one after another, so the last match in the collection order
                    // is kept.
                    foreach (CashFlowCategory i in ZPPUBXJLLs)
                    {
                        if (!string.IsNullOrEmpty(i.DYKMMC) && i.DYKMMC.Contains(p.RootHYKMMC))
                        {
                            p.ZPPUBXJLL = i;
                        }

                    }
                }
            }
            finally
            {
                // The commit runs even when the try block threw, so any partial changes are saved.
                // A commit error is shown and not rethrown.
                try
                {
                    PersistUOW.CommitChanges();
                }
                catch (Exception ex)
                {
                    ZPUtilsCore.ZPShowErrMessage(ex.Message);
                }
                if (PersistUOW != null)
                {
                    PersistUOW.Dispose();
                    PersistUOW = null;
                }
            }
        }


        /// <summary>
        /// 获取现金流量表的指标值
        /// </summary>
        /// <param name="impFormula"></param>
        /// <param name="BDSDTCal"></param>
        /// <param name="param1"></param>
        /// <param name="param2"></param>
        /// <param name="param3"></param>
        /// <returns></returns>
        public static decimal GetXJLLValue(string impFormula,EnumBDSDTCal BDSDTCal,string param1, string param2, string param3)
        {
            // impFormula is comma-separated. The first part is the cash-flow category code; a
            // later part starting with N sets the year. An empty formula gives 0.
            if (string.IsNullOrEmpty(impFormula)) return 0;
            List<string> xs = ZPUtilsCore.ZPStringToListsplit(impFormula, ",").ToList();
            if (xs.Count < 1)
            {
                DevExpress.Persistent.Base.Tracing.Tracer.LogSeparator("无效的取数公式类型:现金流量至少1个参数：现金流量代码”，公式为:" + impFormula);
                return 0;
            }

            string xjlladd = xs[0];
            // The default year is the calculation end year, or the account end year when that is
            // 0.
            ushort CalEndYear = GVar.SVar.CaclEndYear;
            if (CalEndYear == 0) CalEndYear = GVar.SVar.ZPAUDAccountEndYear;
            Int16 YearGZ = 0;
            //如果有年度的公式
            string SNsx = string.Empty;
            // 增加后面的公式指示 年度+!
            for (int j = 1; j <= xs.Count - 1; j++)
            {
                // When several parts start with N, the last one is used.
                string tempStrs = xs[j];
                if (!string.IsNullOrEmpty(tempStrs))
                {
                    if (tempStrs[0] == 'N')
                        SNsx = ZPUtilsCore.ZPGetSubString(tempStrs, 1);
                }
            }

            //自动计算时，取年度
            if (BDSDTCal == EnumBDSDTCal.年月 || BDSDTCal == EnumBDSDTCal.年)
            {
                // In the 年月 and 年 modes the year comes from param1 and any N part is
                // ignored.
                CalEndYear = (ushort)System.Convert.ToInt16(param1);
            }
            else if (!string.IsNullOrEmpty(SNsx))
            {
                // A value below 20 is an offset from the default year, so -1 gives the year before
                // and 2 gives two years later. A value of 20 or more is used as the year itself.
                YearGZ = System.Convert.ToInt16(SNsx);
                if ((YearGZ) < 20)
                    CalEndYear = (ushort)(CalEndYear + (YearGZ));
                else
                    CalEndYear = (ushort)YearGZ;
            }
              IObjectSpace  impOS = ZpmainRemoteClient.ZPApplication.CreateObjectSpace();


            // Matches items of reports for the current database, account book and year whose
            // category code equals the first part. The code is passed as the ? parameter.
            string CriteriaW = string.Format("[ZPPUBAUDXJLL.ZPPUBDBCWCX]='{0}' && [ZPPUBAUDXJLL.ZPAUDAccountBookOid]='{1}' && [ZPPUBAUDXJLL.End_Year]={2} && [ZPPUBXJLL.Code]=?", GVar.SVar.CurrentZPPUBDBCWCXOid, GVar.SVar.CurrentZPAUDAccountBookOid, CalEndYear);

            XPCollection<ZPPUBAUDXJLLItem> s;
            s = new XPCollection<ZPPUBAUDXJLLItem>(((XPObjectSpace)impOS).Session, CriteriaOperator.Parse(CriteriaW, xjlladd), null);

            decimal returnv;
            returnv = 0;
            decimal v;
            v = 0;
            // Returns the sum of QRJE over the matching items, or 0 when there are none.
            foreach (ZPPUBAUDXJLLItem s1 in s)
            {
                v = s1.QRJE;
                returnv = returnv + v;
            }
            return returnv;
        }


    }
}
