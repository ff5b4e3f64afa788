/*
 * Compares two account books for one year up to a chosen month, both per account subject and per
 * voucher. The user picks the books, year, month, subject level and whether to hide all-zero rows.
 * DoSearch checks these choices, opens a fresh unit of work and reads subjects and voucher headers
 * from each book in turn. It merges them by key into MultiBookCompareResult and VoucherComparison
 * rows held in two result collections. Those rows belong to the unit of work returned by GetUow,
 * which DoSearch replaces once its checks pass, so results must be read through the properties
 * again after each search.
 */
namespace pellavel.Module.pub {
    using DevExpress.Data.Filtering;
    using DevExpress.ExpressApp;
    using DevExpress.ExpressApp.Model;
    using DevExpress.Persistent.Base;
    using DevExpress.Xpo;
    using System;
    using System.Collections.Generic;
    using pellavel.Module.Public;

    [System.ComponentModel.DisplayName("多账套对比"), ImageName("检查8"), NonPersistent, ZPEnumMK(EnumMK.AUD_KJSJ), ZPEnumTableType(EnumTableType.AUDTABLE)]
    public class ZPAUD_DZTDB_SearchClass : ZPAudLiteBase, ISupportMemQuery {
        private ZPAUDAccountBook _CXZPAUDAccountBook1;
        private ZPAUDAccountBook _CXZPAUDAccountBook2;
        private ushort _End_Month;
        private ushort _End_Year;
        private bool _Only_Happen = true;
        private EnumAudSubJectLevel _SubJectLevel;
        /// <summary>
        /// Voucher-level rows; each pairs a book 1 voucher with the book 2 voucher that has the
        /// same posting date and number.
        /// </summary>
        private XPCollection<VoucherComparison> pzsearchClassResult;
        private XPCollection<MultiBookCompareResult> searchClassResult;
        /// <summary>
        /// Owns every result row created by the last search; DoSearch disposes and recreates it,
        /// and GetUow exposes it.
        /// </summary>
        private UnitOfWork uow1;

        public ZPAUD_DZTDB_SearchClass(Session session) : base(session) {
        }

        /// <summary>
        /// Returns false without searching when either book is missing, both are the same book, or
        /// one of the global checks below holds; returns true once both result collections have
        /// been refilled.
        /// </summary>
        public bool DoSearch() {
            if (ZPUtilsAudALL.ZPAUDAccountBookNullTest(this.CXZPAUDAccountBook1)) {
                return false;
            }
            if (ZPUtilsAudALL.ZPAUDAccountBookNullTest(this.CXZPAUDAccountBook2)) {
                return false;
            }
            if (this.CXZPAUDAccountBook1 == this.CXZPAUDAccountBook2) {
                ZPUtilsCore.ZPShowErrMessage("两个账套不能一样!");
                return false;
            }
            // Empties the visible results before the remaining checks, so a search that stops
            // early leaves blank lists rather than the previous comparison.
            this.SearchClassResult.Criteria = CriteriaOperator.Parse("1=0", new object[0]);
            this.PZSearchClassResult.Criteria = CriteriaOperator.Parse("1=0", new object[0]);
            base.OnChanged("SearchClassResult");
            base.OnChanged("PZSearchClassResult");
            if (ZPUtilsCore.ZPTestZCSQ() || (ZPUtilsCore.ZPGetSubString(ZPUtilsSelfW.SysSQM, 0x13, 1) == "0")) {
                return false;
            }
            if (ZPUtilsOther.Test_SYB_Aud(this.End_Year, this.End_Month)) {
                return false;
            }
            // The previous unit of work, which owns the last search's rows, is disposed before a
            // new one is created.
            if (this.uow1 != null) {
                this.uow1.Dispose();
                this.uow1 = null;
            }
            this.uow1 = new UnitOfWork(base.Session.DataLayer, new IDisposable[0]);
            // The new collections start empty through the always-false 1=0 criteria and are filled
            // only by the explicit Add calls below.
            this.searchClassResult = new XPCollection<MultiBookCompareResult>(this.uow1, CriteriaOperator.Parse("1=0", new object[0]), new SortProperty[0]);
            this.pzsearchClassResult = new XPCollection<VoucherComparison>(this.uow1, CriteriaOperator.Parse("1=0", new object[0]), new SortProperty[0]);
            // Ordinal keys: subjects merge on "OldCode_Name" and vouchers on "JZDate_PZH", so rows
            // from the two books meet only when those texts match exactly.
            Dictionary<string, MultiBookCompareResult> subjectResults = new Dictionary<string, MultiBookCompareResult>(StringComparer.Ordinal);
            Dictionary<string, VoucherComparison> voucherResults = new Dictionary<string, VoucherComparison>(StringComparer.Ordinal);
            decimal debitAmount = 0M;
            decimal creditAmount = 0M;
            decimal openingBalance = 0M;
            decimal closingBalance = 0M;
            // Pass 1 reads book 1 into the ...1 properties and pass 2 reads book 2 into the ...2
            // properties; both passes share the dictionaries, so the second pass finds rows made
            // by the first.
            for (int i = 1; i <= 2; i++) {
                string subjectCriteria = " Year=" + this.End_Year.ToString();
                if (i == 1) {
                    subjectCriteria = subjectCriteria + " &&  ZPAUDAccountBook.Oid='" + this.CXZPAUDAccountBook1.Oid + "'";
                }
                else {
                    subjectCriteria = subjectCriteria + " &&  ZPAUDAccountBook.Oid='" + this.CXZPAUDAccountBook2.Oid + "'";
                }
                // Copied before the level filter is appended, so vouchers are never restricted by
                // SubJectLevel.
                string voucherCriteria = subjectCriteria;
                // LowLevel keeps subjects flagged DCBZ, All adds no filter, and any other level
                // filters on Level equal to the enum's integer value.
                if (this.SubJectLevel == EnumAudSubJectLevel.LowLevel) {
                    subjectCriteria = subjectCriteria + " && DCBZ=True";
                }
                else if (this.SubJectLevel != EnumAudSubJectLevel.All) {
                    subjectCriteria = subjectCriteria + " && Level=" + ((int) this.SubJectLevel).ToString();
                }
                foreach (ZPAUDVoucherSubject subject in new XPCollection<ZPAUDVoucherSubject>(this.uow1, CriteriaOperator.Parse(subjectCriteria, new object[0]), new SortProperty[0])) {
                    // For month 12 the yearly totals NJ and ND are used directly; otherwise the
                    // sum starts from NZJ and NZD and adds the monthly members. Example: End_Month
                    // 3 gives NZJ + J1 + J2 + J3.
                    if (this.End_Month == 12) {
                        debitAmount = subject.NJ;
                        creditAmount = subject.ND;
                    }
                    else {
                        debitAmount = subject.NZJ;
                        creditAmount = subject.NZD;
                        for (int month = 1; month <= this.End_Month; month++) {
                            debitAmount += (decimal) subject.GetMemberValue("J" + month.ToString());
                            creditAmount += (decimal) subject.GetMemberValue("D" + month.ToString());
                        }
                    }
                    openingBalance = subject.YE0;
                    // Read from the member named YE plus the month, e.g. YE3 for End_Month 3; the
                    // cast requires that member to hold a decimal.
                    closingBalance = (decimal) subject.GetMemberValue("YE" + this.End_Month.ToString());
                    string key = string.Format("{0}_{1}", subject.OldCode, subject.Name);
                    string bookName = this.CXZPAUDAccountBook1.GroupName;
                    if (i == 1) {
                        bookName = this.CXZPAUDAccountBook1.GroupName;
                    }
                    else {
                        bookName = this.CXZPAUDAccountBook2.GroupName;
                    }
                    MultiBookCompareResult item = null;
                    // A new key gets a new row with code, full name and the current book's group
                    // name; a key seen before reuses its row and appends the book name only if the
                    // text does not contain it yet.
                    if (!subjectResults.ContainsKey(key)) {
                        item = new MultiBookCompareResult(this.uow1);
                        item.KMDM = subject.OldCode;
                        item.KMDMName = subject.FullName;
                        item.BHZT = bookName;
                        subjectResults.Add(key, item);
                    }
                    else {
                        item = subjectResults[key];
                        if (!item.BHZT.Contains(bookName)) {
                            item.BHZT = item.BHZT + ";" + bookName;
                        }
                    }
                    // Amounts are added, not assigned, so two subjects in one book with equal code
                    // and name sum into a single row.
                    if (i == 1) {
                        item.DebitAmount1 += debitAmount;
                        item.JEDF1 += creditAmount;
                        item.NCYE1 += openingBalance;
                        item.ClosingBalance1 += closingBalance;
                    }
                    else {
                        item.DebitAmount2 += debitAmount;
                        item.JEDF2 += creditAmount;
                        item.NCYE2 += openingBalance;
                        item.ClosingBalance2 += closingBalance;
                    }
                }
                // Voucher headers are limited to the chosen year and months up to End_Month.
                voucherCriteria = voucherCriteria + " && Month<=" + this.End_Month.ToString();
                foreach (ZPAUDVoucherMaster master in new XPCollection<ZPAUDVoucherMaster>(this.uow1, CriteriaOperator.Parse(voucherCriteria, new object[0]), new SortProperty[0])) {
                    string voucherKey = string.Format("{0}_{1}", master.JZDate, master.PZH);
                    VoucherComparison item = null;
                    // Unlike subject rows, voucher rows join the result collection as soon as they
                    // are created, and no all-zero filter applies to them.
                    if (!voucherResults.ContainsKey(voucherKey)) {
                        item = new VoucherComparison(this.uow1);
                        this.PZSearchClassResult.Add(item);
                        voucherResults.Add(voucherKey, item);
                    }
                    else {
                        item = voucherResults[voucherKey];
                    }
                    // Values are assigned rather than added: if one book holds two vouchers with
                    // the same date and number, the later one read overwrites the earlier on that
                    // side. For a voucher found in only one book, the other side's properties are
                    // never assigned.
                    if (i == 1) {
                        item.ZPAUDAccountBookOid1 = this.CXZPAUDAccountBook1.Oid.ToString();
                        item.ZPAUDVoucherMasterOid1 = master.Oid.ToString();
                        item.VoucherDate1 = master.JZDate.ToString();
                        item.VoucherNumber1 = master.PZH;
                        item.Summary1 = master.PZZY;
                        item.TotalAmount1 = master.JHJ;
                    }
                    else {
                        item.ZPAUDAccountBookOid2 = this.CXZPAUDAccountBook2.Oid.ToString();
                        item.ZPAUDVoucherMasterOid2 = master.Oid.ToString();
                        item.VoucherDate2 = master.JZDate.ToString();
                        item.VoucherNumber2 = master.PZH;
                        item.Summary2 = master.PZZY;
                        item.TotalAmount2 = master.JHJ;
                    }
                }
            }
            // With Only_Happen on, a subject row is listed only when at least one of its eight
            // stored amounts is non-zero; with it off, every row is listed.
            foreach (MultiBookCompareResult result in subjectResults.Values) {
                if (this.Only_Happen) {
                    if (((((((result.NCYE1 != 0M) || (result.NCYE2 != 0M)) || ((result.DebitAmount1 != 0M) || (result.DebitAmount2 != 0M))) || (result.JEDF1 != 0M)) || (result.JEDF2 != 0M)) || (result.ClosingBalance1 != 0M)) || (result.ClosingBalance2 != 0M)) {
                        this.SearchClassResult.Add(result);
                    }
                    continue;
                }
                this.SearchClassResult.Add(result);
            }
            // Tells bound views that both collection properties now return the new collections.
            base.OnChanged("SearchClassResult");
            base.OnChanged("PZSearchClassResult");
            return true;
        }

        /// <summary>
        /// Returns the unit of work that owns the current result rows; it is null until a search
        /// first gets past its checks.
        /// </summary>
        public UnitOfWork GetUow() {
            return this.uow1;
        }

        /// <summary>
        /// Book 1 is preloaded from the global current book Oid, and setting it through the
        /// property also copies that book's audit end year and month. These first empty collections
        /// use this object's own session until DoSearch replaces them.
        /// </summary>
        public override void AfterConstruction() {
            base.AfterConstruction();
            if (GVar.SVar.CurrentZPAUDAccountBookOid != Guid.Empty) {
                this.CXZPAUDAccountBook1 = base.Session.GetObjectByKey<ZPAUDAccountBook>(GVar.SVar.CurrentZPAUDAccountBookOid);
            }
            this.searchClassResult = new XPCollection<MultiBookCompareResult>(base.Session, CriteriaOperator.Parse("1=0", new object[0]), new SortProperty[0]);
            this.pzsearchClassResult = new XPCollection<VoucherComparison>(base.Session, CriteriaOperator.Parse("1=0", new object[0]), new SortProperty[0]);
        }

        [Index(1), NoForeignKey, DisplayName("对比账套1")]
        public ZPAUDAccountBook CXZPAUDAccountBook1 {
            get => 
                this._CXZPAUDAccountBook1;
            // Picking book 1 outside of loading resets End_Year and End_Month to that book's
            // AuditEndYear and AuditEndMonth, replacing any earlier choice; book 2 has no such
            // effect.
            set {
                base.SetPropertyValue<ZPAUDAccountBook>("CXZPAUDAccountBook1", ref this._CXZPAUDAccountBook1, value);
                if ((value != null) && !base.IsLoading) {
                    this.End_Year = value.AuditEndYear;
                    this.End_Month = value.AuditEndMonth;
                }
            }
        }

        [NoForeignKey, DisplayName("对比账套2"), Index(2)]
        public ZPAUDAccountBook CXZPAUDAccountBook2 {
            get => 
                this._CXZPAUDAccountBook2;
            set {
                base.SetPropertyValue<ZPAUDAccountBook>("CXZPAUDAccountBook2", ref this._CXZPAUDAccountBook2, value);
            }
        }

        [Index(0x22), ModelDefault("DVEd", "ZMonth"), DisplayName("对比截止月份")]
        public ushort End_Month {
            get => 
                this._End_Month;
            set {
                base.SetPropertyValue<ushort>("End_Month", ref this._End_Month, value);
            }
        }

        [DisplayName("对比年度"), Index(0x21), ModelDefault("DVEd", "ZYear")]
        public ushort End_Year {
            get => 
                this._End_Year;
            set {
                base.SetPropertyValue<ushort>("End_Year", ref this._End_Year, value);
            }
        }

        /// <summary>
        /// Starts true through the field initializer, so all-zero subject rows stay hidden unless
        /// the user turns this off.
        /// </summary>
        [DisplayName("只显示有数"), Index(40)]
        public bool Only_Happen {
            get => 
                this._Only_Happen;
            set {
                base.SetPropertyValue<bool>("Only_Happen", ref this._Only_Happen, value);
            }
        }

        [DisplayName("凭证对比结果"), ModelDefault("AllowEdit", "False")]
        public XPCollection<VoucherComparison> PZSearchClassResult =>
            this.pzsearchClassResult;

        [DisplayName("多账套对比结果"), ModelDefault("AllowEdit", "False")]
        public XPCollection<MultiBookCompareResult> SearchClassResult =>
            this.searchClassResult;

        [DisplayName("科目级别"), Index(0x24)]
        public EnumAudSubJectLevel SubJectLevel {
            get => 
                this._SubJectLevel;
            set {
                base.SetPropertyValue<EnumAudSubJectLevel>("SubJectLevel", ref this._SubJectLevel, value);
            }
        }
    }
}
