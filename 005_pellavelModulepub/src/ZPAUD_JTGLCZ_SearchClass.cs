/*
 * Provides an in-memory query form for cross-checking related-party vouchers between two account
 * books. Side 1 and side 2 each pick a book plus subject, counterpart-subject, voucher-category,
 * debit/credit, summary and accounting-object filters, while a single year/month period applies to
 * both. AfterConstruction creates two voucher-item collections with the never-true criterion 1=0
 * and may preselect the current book for side 1. DoSearch validates the books and period, builds a
 * criteria string for each side in turn and assigns it to the matching collection, so both lists
 * stay empty until a search passes every check. Choosing a book clears the filters whose pick
 * lists depend on that book.
 */
using System;
using System.Drawing;
using System.Linq;
using DevExpress.Xpo;
using DevExpress.ExpressApp;
using System.ComponentModel;
using DevExpress.ExpressApp.Editors;
using DevExpress.ExpressApp.Model;
using DevExpress.Persistent.Base;
using DevExpress.Data.Filtering;
using DevExpress.Persistent.Validation;
using DevExpress.ExpressApp.Actions;
using System.Reflection;
using DevExpress.ExpressApp.Xpo;
using PELLAVEL.Properties;
using DevExpress.ExpressApp.Security.ClientServer;
using DevExpress.ExpressApp.Utils;
using DisplayNameAttribute = DevExpress.Xpo.DisplayNameAttribute;
using pellavel.Module.Public;
namespace pellavel.Module.pub {
    /// <summary>
    /// 关联交易凭证对查
    /// </summary>
    [ImageName("凭证2")]
    [NonPersistent]
    [ZPEnumMK(EnumMK.et_审计)]
    [ZPEnumTableType(EnumTableType.eMemQuery)]
    [System.ComponentModel.DisplayName("关联交易凭证对查")]
    public class ZPAUD_JTGLCZ_SearchClass : ZPAudLiteBase, ISupportMemQuery {
        /// <summary>
        /// A unit of work exposed through GetUow. DoSearch disposes any instance held here and
        /// clears the field before each search.
        /// </summary>
        UnitOfWork uow1;
        /// <summary>
        /// CXZPAUDAccountBook
        /// 账套
        /// </summary>
        ZPAUDAccountBook _CXZPAUDAccountBook1;

        /// <summary>
        /// Begin_Year
        /// 开始年度
        /// </summary>
        ushort _Begin_Year;

        /// <summary>
        /// Begin_Month
        /// 开始月份
        /// </summary>
        ushort _Begin_Month = 1;

        /// <summary>
        /// End_Year
        /// 结束年度
        /// </summary>
        ushort _End_Year;

        /// <summary>
        /// End_Month
        /// 结束月份
        /// </summary>
        ushort _End_Month;



        /// <summary>
        /// KMCode
        /// 科目包含
        /// </summary>
        string _KMCode;

        /// <summary>
        /// DFKMCode
        /// 对方科目包含
        /// </summary>
        string _DFKMCode;

        /// <summary>
        /// SelectedVoucherCategory
        /// 凭证种类
        /// </summary>
        ZPAUDVoucherCategory _SelPZLB;

        /// <summary>
        /// DebitCreditDirection
        /// 借贷方向
        /// </summary>
        EnumAudJDFXCX _JDFX;

        /// <summary>
        /// SummaryFilter
        /// 凭证摘要包含
        /// </summary>
        string _PZZY;

        /// <summary>
        /// CheckName
        /// 核算对象名称包含
        /// </summary>
        string _CheckName;

        /// <summary>
        /// SelCheck
        /// 核算对象
        /// </summary>
        ZPAUDCheckCode _SelCheck;







        /// <summary>
        /// CXZPAUDAccountBook
        /// 账套
        /// </summary>
        ZPAUDAccountBook _CXZPAUDAccountBook2;




        /// <summary>
        /// KMCode2
        /// 科目包含
        /// </summary>
        string _KMCode2;

        /// <summary>
        /// DFKMCode2
        /// 对方科目包含
        /// </summary>
        string _DFKMCode2;

        /// <summary>
        /// SelectedVoucherCategory2
        /// 凭证种类
        /// </summary>
        ZPAUDVoucherCategory _SelPZLB2;

        /// <summary>
        /// DebitCreditDirection2
        /// 借贷方向
        /// </summary>
        EnumAudJDFXCX _JDFX2;

        /// <summary>
        /// SummaryFilter2
        /// 凭证摘要包含
        /// </summary>
        string _PZZY2;

        /// <summary>
        /// CheckName2
        /// 核算对象名称包含
        /// </summary>
        string _CheckName2;

        /// <summary>
        /// SelCheck2
        /// 核算对象
        /// </summary>
        ZPAUDCheckCode _SelCheck2;

        /// <summary>
        /// HTYX
        /// 后台取数
        /// </summary>
        bool _HTYX;









        /// <summary>
        /// The side 1 and side 2 result lists exist from AfterConstruction onward. DoSearch only
        /// changes their Criteria and never replaces them, so bound views keep the same collection
        /// objects.
        /// </summary>
        XPCollection<ZPAUDVoucherItem> searchClassResult1;
        XPCollection<ZPAUDVoucherItem> searchClassResult2;



        /// <summary>
        /// XPO's session constructor; it adds nothing beyond the base.
        /// </summary>
        public ZPAUD_JTGLCZ_SearchClass(Session session) : base(session) { }
        public UnitOfWork GetUow() { return uow1; }
        /// <summary>
        /// Returns true only after both collections have received their filters. It returns false
        /// when a book fails its null test, when the gate check below holds, or when a subject
        /// filter yields no criterion while HTYX is true. It throws for an inverted period or a
        /// failed module or period-limit check.
        /// </summary>
        public bool DoSearch() {
            // Both books are required before anything is touched, so returning here leaves the
            // previous results as they were.
            if (ZPUtilsAudALL.ZPAUDAccountBookNullTest(CXZPAUDAccountBook1))
                return false;
            if (ZPUtilsAudALL.ZPAUDAccountBookNullTest(CXZPAUDAccountBook2))
                return false;

            // Both lists are emptied first, so a return or throw before side 1's criteria is
            // assigned leaves empty results rather than stale ones.
            searchClassResult1.Criteria = CriteriaOperator.Parse("1=0");
            searchClassResult2.Criteria = CriteriaOperator.Parse("1=0");

            // Tells bound views that the results changed so they show the cleared lists.
            OnChanged("SearchClassResult1");
            OnChanged("SearchClassResult2");

            // Any previous unit of work exposed by GetUow is disposed and set to null before the
            // new search.
            if (uow1 != null) {
                uow1.Dispose(); uow1 = null;
            }

            // Year order is checked before the months are repaired. Month order is checked only
            // when both years are equal, because across different years any pair of months forms a
            // valid range.
            if (Begin_Year > End_Year) {
                throw new Exception("“开始年份”不能大于“结束年份”");
            }

            // Out-of-range months are repaired rather than rejected: an End_Month of 0 or 13
            // becomes 12, an invalid Begin_Month becomes 1, and OnChanged pushes the corrected
            // value back to the form. Being ushort, the months cannot be negative.
            if (End_Month < 1 || End_Month > 12) {
                End_Month = 12;
                OnChanged("End_Month");
            }
            if (Begin_Month < 1 || Begin_Month > 12) {
                Begin_Month = 1;
                OnChanged("Begin_Month");
            }

            //筛选日期范围
            string crit;
            // For a single year, e.g. 2023 with months 3 to 6, the criteria reads Year=2023 &&
            // Month<=6 && Month>=3.
            if (Begin_Year == End_Year) {
                if (Begin_Month > End_Month) {
                    throw new Exception("同一年度：“开始月份”不能大于“结束月份”");
                }
                crit =
                    "ZPAUDAccountBook.Oid='" + this.CXZPAUDAccountBook1.Oid.ToString() + "' && ( Year=" +
                    End_Year.ToString() + " &&  Month<=" + End_Month.ToString() + "  && Month>=" + Begin_Month.ToString() + ")";
            } else {
                // Across years, e.g. begin 2021/3 and end 2023/6, the criteria reads (Year=2023 &&
                // Month<=6) || (Year=2021 && Month>=3) || (Year>2021 && Year<2023). That covers
                // the tail of the first year, the head of the last year, and the whole years in
                // between (here 2022).
                crit =
                    string.Format("ZPAUDAccountBook.Oid='{0}' && ((Year={1} && Month<={2}) || (Year={3} && Month>={4}) || (Year>{3} && Year<{1}))",
                    this.CXZPAUDAccountBook1.Oid,
                    End_Year, End_Month,
                    Begin_Year, Begin_Month
                    );
            }


            // When ZPTestZCSQ holds, or the one-character substring ZPGetSubString takes from
            // SysSQM at position 19 equals "0", the search stops with false and both lists stay
            // empty.
            if (ZPUtilsCore.ZPTestZCSQ() || ZPUtilsCore.ZPGetSubString(ZPUtilsSelfW.SysSQM, 19, 1) == "0")
                return false;

            //科目筛选
            string temp = ZPUtilsAudCX.ZPStringToKMDMCriteria(CXZPAUDAccountBook1, End_Year.ToString(), KMCode, "KMDM.OldCode", EnumLikeType.Contains);
            // The subject text is resolved against book 1, passing End_Year as the year, as a
            // Contains match on KMDM.OldCode. If that yields no criterion while KMCode is filled
            // and HTYX is true, DoSearch returns false; otherwise an empty result simply adds no
            // subject condition.
            if (!string.IsNullOrEmpty(temp))
                crit += " && " + temp;
            else if (!string.IsNullOrEmpty(KMCode) && HTYX)
                return false;

            //对方科目筛选
            temp = ZPUtilsAudCX.ZPStringToDFKMCriteria(CXZPAUDAccountBook1, End_Year.ToString(), DFKMCode, "DFKM", EnumLikeType.StartsWith, "|");
            // Counterpart subjects are resolved as a StartsWith test on DFKM, passing "|". An
            // empty result adds nothing, and there is no HTYX abort here.
            if (!string.IsNullOrEmpty(temp))
                crit += " && " + temp;

            //摘要筛选
            temp = ZPUtils.ZPStringToCriteria(SummaryFilter, "PZZY", EnumLikeType.StartsWith);
            // Summary text becomes a StartsWith condition on PZZY; empty text adds nothing.
            if (!string.IsNullOrEmpty(temp))
                crit += " && " + temp;

            // The voucher category is matched through the voucher master's PZLB reference; null
            // means no category condition.
            if (SelectedVoucherCategory != null) {
                crit += " &&  ZPAUDVoucherMaster.PZLB.Oid='" + this.SelectedVoucherCategory.Oid.ToString() + "'";

            }

            //借贷方向筛选
            if (DebitCreditDirection == EnumAudJDFXCX.F_借方)
                crit += " &&  JDFX";
            else if (DebitCreditDirection == EnumAudJDFXCX.F_贷方)
                crit += " &&  !JDFX";

            //核算对象名称
            if (!string.IsNullOrEmpty(CheckName)) {
                // A non-empty CheckName takes precedence, and SelCheck is used only when the name
                // is empty. When both are set, only the name filters.
                crit += " && " + ZPUtilsAudCX.CheckNameLikeCriteria(CheckName);
            } else if (SelCheck != null) {
                // The chosen accounting object may sit in any of the eight slots Check1 to Check8,
                // so the condition ORs all eight.
                crit += " && (Check1.Oid='" + this.SelCheck.Oid.ToString() + "' || Check2.Oid='" + this.SelCheck.Oid.ToString()
                    + "'|| Check3.Oid='" + this.SelCheck.Oid.ToString() + "' || Check4.Oid='" + this.SelCheck.Oid.ToString()
                    + "' || Check5.Oid='" + this.SelCheck.Oid.ToString()
                    + "'|| Check6.Oid='" + this.SelCheck.Oid.ToString() + "'|| Check7.Oid='" + this.SelCheck.Oid.ToString()
                    + "'|| Check8.Oid='" + this.SelCheck.Oid.ToString() + "')";
            }

            //模块判断
            if (!ZPUtilsOther.GetSvrCore1_FunRand(5))
                throw new Exception(ZPUtilsCore.ZPGetEnumXXX(EnumXXX.eFunMK));

            // When Test_SYB holds, the end period may not go past XZYear/XZMonth. With a limit of
            // 2023/6, an end of 2023/7 or any end in 2024 throws with the limit text followed by
            // "2023_6". Only the end of the range is checked.
            if (ZPUtilsSelfA.Test_SYB()) {
                if (ZpmainRemoteClient.XZYear < End_Year || (ZpmainRemoteClient.XZYear == End_Year && ZpmainRemoteClient.XZMonth < End_Month)) {
                    throw new Exception(ZPUtilsCore.ZPGetEnumXXX(EnumXXX.eLimit) + ":" + ZpmainRemoteClient.XZYear.ToString() + "_" + ZpmainRemoteClient.XZMonth.ToString() + "");
                }
            }

            // Side 1 is filtered from here on. A false return while building side 2 leaves side 1
            // filtered and side 2 still on 1=0.
            searchClassResult1.Criteria = CriteriaOperator.Parse(crit);

            //筛选日期范围
            if (Begin_Year == End_Year) {
                // Side 2 uses the same shared period, with only the book Oid changed. The gate,
                // module and period-limit checks are not run again for this side.
                crit =
                    "ZPAUDAccountBook.Oid='" + this.CXZPAUDAccountBook2.Oid.ToString() + "' && ( Year=" +
                    End_Year.ToString() + " &&  Month<=" + End_Month.ToString() + "  && Month>=" + Begin_Month.ToString() + ")";
            } else {
                crit =
                    string.Format("ZPAUDAccountBook.Oid='{0}' && ((Year={1} && Month<={2}) || (Year={3} && Month>={4}) || (Year>{3} && Year<{1}))",
                    this.CXZPAUDAccountBook2.Oid,
                    End_Year, End_Month,
                    Begin_Year, Begin_Month
                    );
            }


            //科目筛选
            temp = ZPUtilsAudCX.ZPStringToKMDMCriteria(CXZPAUDAccountBook2, End_Year.ToString(), KMCode2, "KMDM.OldCode", EnumLikeType.Contains);
            // Side 2's subject text is resolved against book 2, again with End_Year, and follows
            // the same HTYX rule as side 1.
            if (!string.IsNullOrEmpty(temp))
                crit += " && " + temp;
            else if (!string.IsNullOrEmpty(KMCode2) && HTYX)
                return false;

            //对方科目筛选
            temp = ZPUtilsAudCX.ZPStringToDFKMCriteria(CXZPAUDAccountBook2, End_Year.ToString(), DFKMCode2, "DFKM", EnumLikeType.StartsWith, "|");
            // Side 2's counterpart-subject condition is built like side 1's, against book 2.
            if (!string.IsNullOrEmpty(temp))
                crit += " && " + temp;

            //摘要筛选
            temp = ZPUtils.ZPStringToCriteria(SummaryFilter2, "PZZY", EnumLikeType.StartsWith);
            if (!string.IsNullOrEmpty(temp))
                crit += " && " + temp;

            // SelectedVoucherCategory2 is listed from book 2's categories, so the condition
            // matches book 2's voucher masters.
            if (SelectedVoucherCategory2 != null) {
                crit += " &&  ZPAUDVoucherMaster.PZLB.Oid='" + this.SelectedVoucherCategory2.Oid.ToString() + "'";

            }

            //借贷方向筛选
            if (DebitCreditDirection2 == EnumAudJDFXCX.F_借方)
                crit += " &&  JDFX";
            else if (DebitCreditDirection2 == EnumAudJDFXCX.F_贷方)
                crit += " &&  !JDFX";

            //核算对象名称
            if (!string.IsNullOrEmpty(CheckName2)) {
                // For side 2, CheckName2 likewise takes precedence over SelCheck2.
                crit += " && " + ZPUtilsAudCX.CheckNameLikeCriteria(CheckName2);
            } else if (SelCheck2 != null) {
                // The same eight-slot match is applied for SelCheck2.
                crit += " && (Check1.Oid='" + this.SelCheck2.Oid.ToString() + "' || Check2.Oid='" + this.SelCheck2.Oid.ToString()
                    + "'|| Check3.Oid='" + this.SelCheck2.Oid.ToString() + "' || Check4.Oid='" + this.SelCheck2.Oid.ToString()
                    + "' || Check5.Oid='" + this.SelCheck2.Oid.ToString()
                    + "'|| Check6.Oid='" + this.SelCheck2.Oid.ToString() + "'|| Check7.Oid='" + this.SelCheck2.Oid.ToString()
                    + "'|| Check8.Oid='" + this.SelCheck2.Oid.ToString() + "')";
            }


            searchClassResult2.Criteria = CriteriaOperator.Parse(crit);

            // Raised again after both criteria are set, so both grids reload with the new filters.
            OnChanged("SearchClassResult1");
            OnChanged("SearchClassResult2");


            return true;
        }

        /// <summary>
        /// CXZPAUDAccountBook
        /// 账套
        /// </summary>
        [DisplayName("查询账套")]
        [Index(1)]
        [ImmediatePostData]
        [NoForeignKey]
        public ZPAUDAccountBook CXZPAUDAccountBook1 {
            get { return _CXZPAUDAccountBook1; }
            set {
                SetPropertyValue("CXZPAUDAccountBook1", ref _CXZPAUDAccountBook1, value);
                // This runs only when a book is chosen outside loading. The period then resets to
                // the book's audit year, from January through its audit end month: AuditEndYear
                // 2023 with AuditEndMonth 9 gives 2023/1 to 2023/9.
                if (value != null && !IsLoading) {

                    Begin_Year = value.AuditEndYear;
                    End_Year = value.AuditEndYear;
                    Begin_Month = 1;
                    End_Month = value.AuditEndMonth;

                    // Called with the newly chosen book after the period defaults are set.
                    AuditUtils.Set_AudVar(value);

                    // The category and accounting object are cleared because their pick lists are
                    // filtered to CXZPAUDAccountBook1, so an earlier pick could belong to a
                    // different book.
                    SelectedVoucherCategory = null;
                    SelCheck = null;
                    OnChanged("SelectedVoucherCategory");
                    OnChanged("SelCheck");
                }
            }
        }

        /// <summary>
        /// Begin_Year
        /// 开始年度
        /// </summary>
        [ModelDefault("DVEd", "ZYear")]
        [DisplayName("开始年份")]
        [Index(31)]
        public ushort Begin_Year {
            get { return _Begin_Year; }
            set { SetPropertyValue("Begin_Year", ref _Begin_Year, value); }
        }

        /// <summary>
        /// Begin_Month
        /// 开始月份
        /// </summary>
        [ModelDefault("DVEd", "ZMonth")]
        [DisplayName("开始月份")]
        [Index(32)]
        public ushort Begin_Month {
            // Starts at 1 from its field initializer; DoSearch resets it to 1 when it is outside 1
            // to 12.
            get { return _Begin_Month; }
            set { SetPropertyValue("Begin_Month", ref _Begin_Month, value); }
        }

        /// <summary>
        /// End_Year
        /// 结束年度
        /// </summary>
        [ModelDefault("DVEd", "ZYear")]
        [DisplayName("结束年份")]
        [Index(33)]
        public ushort End_Year {
            // Besides bounding the period, End_Year is the year passed when resolving subject
            // filters for both sides, and it is what the period-limit check compares.
            get { return _End_Year; }
            set { SetPropertyValue("End_Year", ref _End_Year, value); }
        }

        /// <summary>
        /// End_Month
        /// 结束月份
        /// </summary>
        [ModelDefault("DVEd", "ZMonth")]
        [DisplayName("结束月份")]
        [Index(34)]
        public ushort End_Month {
            // Starts at 0 until a book is chosen; DoSearch turns 0 into 12.
            get { return _End_Month; }
            set { SetPropertyValue("End_Month", ref _End_Month, value); }
        }









        /// <summary>
        /// KMCode
        /// 科目包含
        /// </summary>
        [DualList(EnumDualList.eAudKM, true)]
        [ModelDefault("DVEd", "ZDualL")]
        [ModelDefault("RowCount", "0")]
        [DisplayName("科目包含")]
        [Index(41)]
        [Size(1000 * 2)]
        public string KMCode {
            // Text of up to 2000 characters picked through the eAudKM dual list. DoSearch hands it
            // to ZPStringToKMDMCriteria rather than using it directly.
            get { return _KMCode; }
            set { SetPropertyValue("KMCode", ref _KMCode, value); }
        }

        /// <summary>
        /// DFKMCode
        /// 对方科目包含
        /// </summary>
        [DualList(EnumDualList.eAudKM, true)]
        [ModelDefault("DVEd", "ZDualL")]
        [ModelDefault("RowCount", "0")]
        [DisplayName("对方科目包含")]
        [Index(42)]
        [Size(300 * 2)]
        public string DFKMCode {
            // Text of up to 600 characters, resolved through ZPStringToDFKMCriteria for side 1.
            get { return _DFKMCode; }
            set { SetPropertyValue("DFKMCode", ref _DFKMCode, value); }
        }

        /// <summary>
        /// SelectedVoucherCategory
        /// 凭证种类
        /// </summary>
        [DataSourceCriteria("ZPAUDAccountBook='@This.CXZPAUDAccountBook1'")]
        [DisplayName("凭证字")]
        [Index(43)]
        public ZPAUDVoucherCategory SelectedVoucherCategory {
            // The pick list is limited to CXZPAUDAccountBook1; null means no category condition.
            get { return _SelPZLB; }
            set { SetPropertyValue("SelectedVoucherCategory", ref _SelPZLB, value); }
        }

        /// <summary>
        /// DebitCreditDirection
        /// 借贷方向
        /// </summary>
        [DisplayName("借贷方向")]
        [Index(44)]
        public EnumAudJDFXCX DebitCreditDirection {
            // F_借方 adds JDFX and F_贷方 adds !JDFX; any other value adds no condition.
            get { return _JDFX; }
            set { SetPropertyValue("DebitCreditDirection", ref _JDFX, value); }
        }

        /// <summary>
        /// SummaryFilter
        /// 凭证摘要包含
        /// </summary>
        [ModelDefault("RowCount", "0")]
        [DisplayName("包含摘要")]
        [Index(47)]
        [Size(300 * 2)]
        public string SummaryFilter {
            get { return _PZZY; }
            set { SetPropertyValue("SummaryFilter", ref _PZZY, value); }
        }

        /// <summary>
        /// CheckName
        /// 核算对象名称包含
        /// </summary>
        [ModelDefault("RowCount", "0")]
        [DisplayName("核算对象名称包含")]
        [Index(48)]
        [Size(300 * 2)]
        public string CheckName {
            // Passed to CheckNameLikeCriteria when not empty, in which case SelCheck is ignored.
            get { return _CheckName; }
            set { SetPropertyValue("CheckName", ref _CheckName, value); }
        }

        /// <summary>
        /// SelCheck
        /// 核算对象
        /// </summary>
        [DataSourceCriteria("ZPAUDAccountBook='@This.CXZPAUDAccountBook1'")]
        [DisplayName("或只查核算对象")]
        [Index(49)]
        public ZPAUDCheckCode SelCheck {
            // Limited to book 1's accounting objects and used only when CheckName is empty.
            get { return _SelCheck; }
            set { SetPropertyValue("SelCheck", ref _SelCheck, value); }
        }








        /// <summary>
        /// CXZPAUDAccountBook
        /// 账套
        /// </summary>
        [DisplayName("对查单位_查询账套")]
        [Index(61)]
        [ImmediatePostData]
        [NoForeignKey]
        public ZPAUDAccountBook CXZPAUDAccountBook2 {
            get { return _CXZPAUDAccountBook2; }
            set {
                SetPropertyValue("CXZPAUDAccountBook2", ref _CXZPAUDAccountBook2, value);
                // Unlike book 1, this runs even when the value is null and leaves the period
                // untouched, because the period is shared with side 1.
                if (!IsLoading) {

                    AuditUtils.Set_AudVar(value);

                    // The side 2 category and accounting object are cleared because their pick
                    // lists are filtered to CXZPAUDAccountBook2.
                    SelectedVoucherCategory2 = null;
                    SelCheck2 = null;
                    OnChanged("SelectedVoucherCategory2");
                    OnChanged("SelCheck2");
                }
            }
        }




        /// <summary>
        /// KMCode2
        /// 科目包含
        /// </summary>
        [DualList(EnumDualList.eAudKM2, true)]
        [ModelDefault("DVEd", "ZDualL")]
        [ModelDefault("RowCount", "0")]
        [DisplayName("对查单位_科目包含")]
        [Index(62)]
        [Size(1000 * 2)]
        public string KMCode2 {
            // Uses the eAudKM2 dual list, separate from side 1's eAudKM, and is resolved against
            // book 2.
            get { return _KMCode2; }
            set { SetPropertyValue("KMCode2", ref _KMCode2, value); }
        }

        /// <summary>
        /// DFKMCode2
        /// 对方科目包含
        /// </summary>
        [DualList(EnumDualList.eAudKM2, true)]
        [ModelDefault("DVEd", "ZDualL")]
        [ModelDefault("RowCount", "0")]
        [DisplayName("对查单位_对方科目包含")]
        [Index(63)]
        [Size(300 * 2)]
        public string DFKMCode2 {
            get { return _DFKMCode2; }
            set { SetPropertyValue("DFKMCode2", ref _DFKMCode2, value); }
        }

        /// <summary>
        /// SelectedVoucherCategory2
        /// 凭证种类
        /// </summary>
        [DataSourceCriteria("ZPAUDAccountBook='@This.CXZPAUDAccountBook2'")]
        [DisplayName("对查单位_凭证字")]
        [Index(66)]
        public ZPAUDVoucherCategory SelectedVoucherCategory2 {
            get { return _SelPZLB2; }
            set { SetPropertyValue("SelectedVoucherCategory2", ref _SelPZLB2, value); }
        }

        /// <summary>
        /// DebitCreditDirection2
        /// 借贷方向
        /// </summary>
        [DisplayName("对查单位_借贷方向")]
        [Index(67)]
        public EnumAudJDFXCX DebitCreditDirection2 {
            get { return _JDFX2; }
            set { SetPropertyValue("DebitCreditDirection2", ref _JDFX2, value); }
        }

        /// <summary>
        /// SummaryFilter2
        /// 凭证摘要包含
        /// </summary>
        [ModelDefault("RowCount", "0")]
        [DisplayName("对查单位_包含摘要")]
        [Index(77)]
        [Size(300 * 2)]
        public string SummaryFilter2 {
            get { return _PZZY2; }
            set { SetPropertyValue("SummaryFilter2", ref _PZZY2, value); }
        }

        /// <summary>
        /// CheckName2
        /// 核算对象名称包含
        /// </summary>
        [ModelDefault("RowCount", "0")]
        [DisplayName("对查单位_核算对象名称包含")]
        [Index(78)]
        [Size(300 * 2)]
        public string CheckName2 {
            get { return _CheckName2; }
            set { SetPropertyValue("CheckName2", ref _CheckName2, value); }
        }

        /// <summary>
        /// SelCheck2
        /// 核算对象
        /// </summary>
        [DataSourceCriteria("ZPAUDAccountBook='@This.CXZPAUDAccountBook2'")]
        [DisplayName("对查单位_核算对象为")]
        [Index(79)]
        public ZPAUDCheckCode SelCheck2 {
            get { return _SelCheck2; }
            set { SetPropertyValue("SelCheck2", ref _SelCheck2, value); }
        }

        /// <summary>
        /// HTYX
        /// 后台取数
        /// </summary>
        [DisplayName("后台取数")]
        [VisibleInListView(false), VisibleInDetailView(false)]
        public bool HTYX {
            // Not shown in either view. When it is true, a subject filter that resolves to nothing
            // makes DoSearch return false instead of searching without that filter.
            get { return _HTYX; }
            set { SetPropertyValue("HTYX", ref _HTYX, value); }
        }









        [DisplayName("本单位凭证")]
        public XPCollection<ZPAUDVoucherItem> SearchClassResult1 {
            // Read-only property, so the form only ever sees the collection created in
            // AfterConstruction, filtered by DoSearch.
            get { return searchClassResult1; }
        }

        [DisplayName("对查单位凭证")]
        public XPCollection<ZPAUDVoucherItem> SearchClassResult2 {
            get { return searchClassResult2; }
        }



        /// <summary>
        /// Runs for a new object before any search.
        /// </summary>
        public override void AfterConstruction() {
            base.AfterConstruction();
            // A preselected book is assigned through the property, so the book 1 setter's period
            // defaults and filter clearing run for it.
            if (GVar.SVar.CurrentZPAUDAccountBookOid != Guid.Empty)
                CXZPAUDAccountBook1 = Session.GetObjectByKey<ZPAUDAccountBook>(GVar.SVar.CurrentZPAUDAccountBookOid);
            // The criterion 1=0 matches no row, so both lists are bound but empty until DoSearch
            // assigns real criteria.
            searchClassResult1 = new XPCollection<ZPAUDVoucherItem>(this.Session, CriteriaOperator.Parse("1=0"));
            searchClassResult2 = new XPCollection<ZPAUDVoucherItem>(this.Session, CriteriaOperator.Parse("1=0"));
        }
    }

    /// <summary>
    /// Closes the generic non-persistent detail-view controller base over the search class and adds
    /// no members of its own.
    /// </summary>
    public class ZPAUD_JTGLCZ_SearchClassVC : pellavel.Module.pub.ZPPUBShowNonPersistentDetailViewBaseVC<ZPAUD_JTGLCZ_SearchClass> {

    }
}
