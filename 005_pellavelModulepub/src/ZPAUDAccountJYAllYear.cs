/*
 * Runs a set of checks across every year of one account book and shows the results in memory only.
 * When ZPAUDAccountJYAllYear gets a book, DoCalcutePro queries that book's voucher subjects,
 * voucher headers and voucher items. It fills four read-only collections and two summary strings.
 * ZPAUDAccountJYAllPHJY holds one opening-balance check per year. ZPAUDAccountJYAllFLTJ holds
 * voucher and entry statistics per year and month, with both sources merged through a dictionary
 * keyed by year and month. ZPAUDAccountKMKNTZ carries no NonPersistent attribute and is separate:
 * it holds a book, two years, a status and an aggregated association collection of items.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using DevExpress.Xpo;
using DevExpress.Data.Filtering;
using DevExpress.ExpressApp;
using DevExpress.Persistent.Base;
using DevExpress.ExpressApp.DC;
using DevExpress.ExpressApp.Model;
using pellavel.Module.Public;
namespace pellavel.Module.pub
{
    /// <summary>
    /// Non-persistent holder for the all-year check results; its collections are built on the
    /// object's Session and are recomputed whenever a different book is assigned.
    /// </summary>
    [DevExpress.Xpo.NonPersistent, DevExpress.Persistent.Base.ImageName("检查3")]
    [System.ComponentModel.DisplayName("快速校验所有年度"), ZPEnumMK( EnumMK.同步管理), ZPEnumTableTypeAttribute(EnumTableType.临时表)]
    public class ZPAUDAccountJYAllYear : ZPAudLiteBase, ISupportAudAccount
    {
        
        public ZPAUDAccountJYAllYear(Session session) : base(session) { }

        /// <summary>
        /// The book is assigned through the property setter, not the field, so a newly constructed
        /// object runs DoCalcutePro at once when a current book is known and IsDbDr is false.
        /// </summary>
        public override void AfterConstruction()
        {
            base.AfterConstruction();
            if (!GVar.SVar.IsDbDr && GVar.SVar.CurrentZPAUDAccountBookOid != Guid.Empty)
            {
                CXZPAUDAccountBook =  Session.GetObjectByKey<ZPAUDAccountBook>(GVar.SVar.CurrentZPAUDAccountBookOid);
            }
        }

        /// <summary>
        /// The selected account book; every query in DoCalcutePro filters on its Oid.
        /// </summary>
        private ZPAUDAccountBook _CXZPAUDAccountBook;
        [Index(1), DevExpress.Xpo.DisplayName("查询账套"), NoForeignKey]
        [DevExpress.ExpressApp.Model.ModelDefault("AllowEdit", "False")]
        public ZPAUDAccountBook CXZPAUDAccountBook
        {
            get { return _CXZPAUDAccountBook; }
            set {
                // Recalculation happens only when a non-null book differs from the current one,
                // the object is not loading and IsDbDr is false; in every other case the value is
                // just stored, so assigning null or the same book leaves the existing results
                // untouched.
                if (value != null && !IsLoading && _CXZPAUDAccountBook != value && !GVar.SVar.IsDbDr)
                {
                    _CXZPAUDAccountBook = value;
                    DoCalcutePro();
                }
                else
                {
                    _CXZPAUDAccountBook = value;
                }
                
            }
        }

        /// <summary>
        /// Summary of the unbalanced-voucher check, either a count message or the all-balanced
        /// text.
        /// </summary>
        private string _PZPHJY;
        [Index( 24), DevExpress.Xpo.DisplayName("凭证借贷平衡校验结论"), DevExpress.Xpo.Size(40)]
        [DevExpress.ExpressApp.Model.ModelDefault("AllowEdit", "False")]
        public string PZPHJY
        {
            get { return _PZPHJY; }
            set { SetPropertyValue<string>("PZPHJY", ref _PZPHJY, value); }
        }

        /// <summary>
        /// Summary of the yearly opening-balance check, listing every unbalanced year separated by
        /// spaces.
        /// </summary>
        private string _JGPHJY;
        [Index( 25),DevExpress.Xpo.DisplayName("年初试算平衡校验结论"), DevExpress.Xpo.Size(200)]
        [DevExpress.ExpressApp.Model.ModelDefault("AllowEdit", "False")]
        public string JGPHJY
        {
            get { return _JGPHJY; }
            set { SetPropertyValue<string>("JGPHJY", ref _JGPHJY, value); }
        }

        /// <summary>
        /// This and the following three collections have no setter and stay null until DoCalcutePro
        /// has run; each run replaces them with new instances.
        /// </summary>
        private DevExpress.Xpo.XPCollection<ZPAUDVoucherMaster> _ZPAUDVoucherMastersNPH;
        [DevExpress.Xpo.DisplayName("凭证借贷不平"), DevExpress.Xpo.Aggregated, Index(100), DevExpress.Persistent.Base.NonCloneable]
        [DevExpress.ExpressApp.Model.ModelDefault("AllowEdit", "False")]
        public DevExpress.Xpo.XPCollection<ZPAUDVoucherMaster> ZPAUDVoucherMastersNPHs
        {
            get { return _ZPAUDVoucherMastersNPH; }
        }

        private DevExpress.Xpo.XPCollection<ZPAUDAccountJYAllPHJY> _ZPAUDAccountJYAllPHJY;
        [DevExpress.Xpo.DisplayName("年初总账平衡校验明细"), DevExpress.Xpo.Aggregated, Index(102)]
        [DevExpress.ExpressApp.Model.ModelDefault("AllowEdit", "False")]
        public DevExpress.Xpo.XPCollection<ZPAUDAccountJYAllPHJY> ZPAUDAccountJYAllPHJYs
        {
            get { return _ZPAUDAccountJYAllPHJY; }
        }

        private DevExpress.Xpo.XPCollection<ZPAUDAccountJYAllFLTJ> _ZPAUDAccountJYAllFLTJ;
        [DevExpress.Xpo.DisplayName("凭证分录统计表"), DevExpress.Xpo.Aggregated, Index(103)]
        [DevExpress.ExpressApp.Model.ModelDefault("AllowEdit", "False")]
        public DevExpress.Xpo.XPCollection<ZPAUDAccountJYAllFLTJ> ZPAUDAccountJYAllFLTJs
        {
            get { return _ZPAUDAccountJYAllFLTJ; }
        }

        private DevExpress.Xpo.XPCollection<ZPAUDVoucherSubject> _ZPAUDVoucherSubjectHSXX;
        [DevExpress.Xpo.DisplayName("科目辅助核算信息"), DevExpress.Xpo.Aggregated, Index(104), DevExpress.Persistent.Base.NonCloneable]
        [DevExpress.ExpressApp.Model.ModelDefault("AllowEdit", "False")]
        public DevExpress.Xpo.XPCollection<ZPAUDVoucherSubject> ZPAUDVoucherSubjectHSXXs
        {
            get { return _ZPAUDVoucherSubjectHSXX; }
        }

        /// <summary>
        /// Requires _CXZPAUDAccountBook to be non-null, since its Oid is read on the first line;
        /// each query below restricts results to that book by building a criteria string with the
        /// Oid in quotes.
        /// </summary>
        public void DoCalcutePro()
        {
            //辅助核算项
            string sPREX = "ZPAUDAccountBook.Oid='";
            // Keeps subjects that have a check count or a WBBZ or SLBZ flag set, sorted by Year
            // and then Code, both descending.
            string sAppend = sPREX + _CXZPAUDAccountBook.Oid.ToString() + "'  && (CheckCount>0 || WBBZ  || SLBZ)";
            _ZPAUDVoucherSubjectHSXX = new DevExpress.Xpo.XPCollection<ZPAUDVoucherSubject>(Session, DevExpress.Data.Filtering.CriteriaOperator.Parse(sAppend), new SortProperty[] { new SortProperty("Year", DevExpress.Xpo.DB.SortingDirection.Descending), new SortProperty("Code", DevExpress.Xpo.DB.SortingDirection.Descending) });
            //凭证不平
            sPREX = "ZPAUDAccountBook.Oid='";
            // Vouchers whose JHPH flag is False are the ones listed as not balanced.
            sAppend = sPREX + _CXZPAUDAccountBook.Oid.ToString() + "'  && JHPH=False";
            _ZPAUDVoucherMastersNPH = new DevExpress.Xpo.XPCollection<ZPAUDVoucherMaster>(Session, DevExpress.Data.Filtering.CriteriaOperator.Parse(sAppend));
            // Example: if 3 vouchers match, PZPHJY becomes "共有(3)张凭证不平衡"; with none it becomes the
            // all-balanced text.
            if( _ZPAUDVoucherMastersNPH.Count ==0)
            {
                PZPHJY ="全部平衡";
            }else
            {
                PZPHJY ="共有(" + _ZPAUDVoucherMastersNPH.Count + ")张凭证不平衡";
            }
            // Tells bound views that the voucher collection reference has been replaced, since the
            // collection has no setter to raise this itself.
            OnChanged("ZPAUDVoucherMastersNPHs");
            //总账平衡明细
            _ZPAUDAccountJYAllPHJY = new DevExpress.Xpo.XPCollection<ZPAUDAccountJYAllPHJY>(Session, DevExpress.Data.Filtering.CriteriaOperator.Parse("1=0"));
            // The "1=0" criteria on the line above creates an empty collection that is then filled
            // in memory. This view groups the subjects by Year in ascending order and returns the
            // sums of YE0, NZJ and NZD for each year.
            XPView xpv = new XPView(Session, typeof(ZPAUDVoucherSubject));
            xpv.Properties.Add(new ViewProperty("Year", DevExpress.Xpo.SortDirection.Ascending, "Year", true, true));
            xpv.Properties.Add(new ViewProperty("YE0", DevExpress.Xpo.SortDirection.None, "Sum([YE0])", false, true));
            xpv.Properties.Add(new ViewProperty("NZJ", DevExpress.Xpo.SortDirection.None, "Sum([NZJ])", false, true));
            xpv.Properties.Add(new ViewProperty("NZD", DevExpress.Xpo.SortDirection.None, "Sum([NZD])", false, true));
            sPREX = "ZPAUDAccountBook.Oid='";
            // Only level-1 subjects whose Code sorts below 'A' as a string are summed; the same
            // sAppend filter is reused for the debit and credit queries below.
            sAppend = sPREX + _CXZPAUDAccountBook.Oid.ToString() + "'  && Level=1 && Code<'A'";
            xpv.Criteria = DevExpress.Data.Filtering.CriteriaOperator.Parse(sAppend);
            string sjgphjy = String.Empty;
            // One row per year produced by the grouped view; years with no matching subjects get
            // no row.
            foreach (ViewRecord row in xpv)
            {
                ZPAUDAccountJYAllPHJY item = new ZPAUDAccountJYAllPHJY(Session);
                item.Year = (ushort)row["Year"];
                item.SumYE0 = Convert.ToDecimal(row["YE0"]);
                // A tolerance of 0.005 absorbs rounding. Example: a SumYE0 of 0.004 is balanced,
                // while -0.01 is unbalanced.
                if (Math.Abs(item.SumYE0) > 0.005M)
                {
                    // The text accumulates across years, e.g. "2019不平衡 2021不平衡 ".
                    sjgphjy += item.Year + "不平衡 ";
                    item.JGPHJY = "不平衡 ";
                }
                else
                {
                    item.JGPHJY = "平衡 ";
                }
                item.NZJ = Convert.ToDecimal(row["NZJ"]);
                item.NZD = Convert.ToDecimal(row["NZD"]);
                // Two extra aggregate queries per year split the opening balances by sign.
                // Example: YE0 values 100, -60 and -40 give JFYE 100, DFYE 100 and SumYE0 0.
                item.JFYE = ZPUtilsSession.Eval_decimal(Session, typeof(ZPAUDVoucherSubject),
                    "Sum([YE0])",
                    sAppend + " && Year=" + item.Year + " && YE0>0");
                item.DFYE = Math.Abs( ZPUtilsSession.Eval_decimal(Session, typeof(ZPAUDVoucherSubject),
                    "Sum([YE0])",
                    sAppend + " && Year=" + item.Year + " && YE0<0"));
                _ZPAUDAccountJYAllPHJY.Add(item);
            }
            // Also applies when the view returned no years at all, so an empty book reports all
            // balanced.
            if(String.IsNullOrEmpty(sjgphjy))
            {
                sjgphjy = "全部平衡";
            }
            JGPHJY = sjgphjy;

            //凭证分录统计表
            Dictionary<string, ZPAUDAccountJYAllFLTJ> alljyjk_FLJK = new Dictionary<string, ZPAUDAccountJYAllFLTJ>(StringComparer.Ordinal);
            
            // Another empty collection to fill in memory. The dictionary declared above, keyed
            // "year_month" with ordinal comparison, lets entry statistics find the row created for
            // the same month's voucher count.
            _ZPAUDAccountJYAllFLTJ = new DevExpress.Xpo.XPCollection<ZPAUDAccountJYAllFLTJ>(Session, DevExpress.Data.Filtering.CriteriaOperator.Parse("1=0"));
            // Counts the book's voucher headers per year and month, in ascending order.
            XPView xpv2 = new XPView(Session, typeof(ZPAUDVoucherMaster));
            xpv2.Properties.Add(new ViewProperty("Year", DevExpress.Xpo.SortDirection.Ascending, "Year", true, true));
            xpv2.Properties.Add(new ViewProperty("Month", DevExpress.Xpo.SortDirection.Ascending, "Month", true, true));
            xpv2.Properties.Add(new ViewProperty("PZCount", DevExpress.Xpo.SortDirection.None, "Count()", false, true));
            xpv2.Criteria = DevExpress.Data.Filtering.CriteriaOperator.Parse(sPREX + _CXZPAUDAccountBook.Oid.ToString() + "' ");
            ushort iyear = 0;
            ushort imonth = 0;
            ZPAUDAccountJYAllFLTJ ffjkitem = null;
            foreach (ViewRecord row in xpv2)
            {
                ffjkitem = new ZPAUDAccountJYAllFLTJ(Session);
                iyear = (ushort)row["Year"];
                imonth = (ushort)row["Month"];
                ffjkitem.Year = iyear;
                ffjkitem.Month = imonth;
                ffjkitem.PZCount = (int)row["PZCount"];
                // Example key: year 2020 and month 3 give "2020_3"; the underscore keeps pairs
                // such as 2020/11 and 2021/1 apart.
                string skey = iyear.ToString()+"_"+ imonth.ToString();
                // Grouping yields each year and month once; if a key repeated, only the first row
                // would be reachable through the dictionary, though every row is still added to
                // the collection.
                if(!alljyjk_FLJK.ContainsKey(skey))
                {
                    alljyjk_FLJK.Add(skey, ffjkitem);
                }
                _ZPAUDAccountJYAllFLTJ.Add(ffjkitem);
            }
            //分录统计
            XPView xpvFL= new XPView(Session, typeof(ZPAUDVoucherItem));
            xpvFL.Properties.Add(new ViewProperty("Year", DevExpress.Xpo.SortDirection.Ascending, "Year", true, true));
            xpvFL.Properties.Add(new ViewProperty("Month", DevExpress.Xpo.SortDirection.Ascending, "Month", true, true));
            xpvFL.Properties.Add(new ViewProperty("JDFX", DevExpress.Xpo.SortDirection.Ascending, "JDFX", true, true));
            xpvFL.Properties.Add(new ViewProperty("JEJF", DevExpress.Xpo.SortDirection.None, "Sum([JEJF])", false, true));
            xpvFL.Properties.Add(new ViewProperty("JEDF", DevExpress.Xpo.SortDirection.None, "Sum([JEDF])", false, true));
            xpvFL.Properties.Add(new ViewProperty("PZFLCount", DevExpress.Xpo.SortDirection.None, "Count()", false, true));
            xpvFL.Criteria = DevExpress.Data.Filtering.CriteriaOperator.Parse(sPREX + _CXZPAUDAccountBook.Oid.ToString() + "'  && ZPPUBSYSFlag<31");
            // The += updates below are needed because the two direction rows of a month land on
            // the same statistics row.
            foreach (ViewRecord row in xpvFL)
            {
                iyear = (ushort)row["Year"];
                imonth = (ushort)row["Month"];
                string skey = iyear.ToString() + "_" + imonth.ToString();
                // A month that has entries but no voucher header row gets a new statistics row
                // here, and its PZCount stays 0.
                if (!alljyjk_FLJK.ContainsKey(skey))
                {
                    ffjkitem = new ZPAUDAccountJYAllFLTJ(Session);
                    ffjkitem.Year = iyear;
                    ffjkitem.Month = imonth;
                    alljyjk_FLJK.Add(skey, ffjkitem);
                    _ZPAUDAccountJYAllFLTJ.Add(ffjkitem);
                }else
                {
                    ffjkitem = alljyjk_FLJK[skey];
                }
                // JDFX true is counted as a debit entry and false as a credit entry.
                if((bool)row["JDFX"])
                {
                    ffjkitem.JFPZFLCount += (int)row["PZFLCount"];
                }else
                {
                    ffjkitem.DFPZFLCount += (int)row["PZFLCount"];
                }
                // Both amount sums are added from every row whatever its direction. Example: a
                // debit row with JEJF 500 and JEDF 0 plus a credit row with JEJF 0 and JEDF 480
                // give JFHJ 500 and DFHJ 480.
                ffjkitem.JFHJ += Convert.ToDecimal(row["JEJF"]);
                ffjkitem.DFHJ += Convert.ToDecimal(row["JEDF"]);
            }
        }
    }

    /// <summary>
    /// Empty subclass that binds the generic base controller to ZPAUDAccountJYAllYear; all
    /// behaviour comes from the base type.
    /// </summary>
    public class ZPAUDAccountJYAllYear_SearchClassVC : ZPPUBShowNonPersistentDetailViewBaseVC<ZPAUDAccountJYAllYear>
    {
        public ZPAUDAccountJYAllYear_SearchClassVC()
        {
        }
    }


    /// <summary>
    /// One row of the yearly opening-balance check; rows are created and filled only by
    /// DoCalcutePro and never saved.
    /// </summary>
    [DevExpress.Xpo.NonPersistent]
    [DevExpress.Persistent.Base.ImageName("汇总")]
    [System.ComponentModel.DisplayName("年初总账试算平衡校验"), ZPEnumMK(EnumMK.同步管理),ZPEnumTableType(EnumTableType.临时表)]
    public class ZPAUDAccountJYAllPHJY : ZPAudLiteBase, ISupportNoShowDetailView
    {
        
        public ZPAUDAccountJYAllPHJY(Session session) : base(session) { }

        public override void AfterConstruction()
        {
            base.AfterConstruction();
        }

        private ushort _Year;
        [Index( 1), DevExpress.Xpo.DisplayName("年"), DevExpress.ExpressApp.Model.ModelDefault("AllowEdit", "False")]
        [DevExpress.ExpressApp.Model.ModelDefault("DVEd", "ZYear")]
        public ushort Year
        {
            get { return _Year; }
            set { SetPropertyValue("Year", ref _Year, value); }
        }

        private decimal _SumYE0;
        /// <summary>
        /// Sum of YE0 over the year's level-1 subjects. A value within 0.005 of zero counts as
        /// balanced.
        /// </summary>
        [Index( 5), DevExpress.Xpo.DisplayName("差额(资产合计-负债权益合计)*")]
        public decimal SumYE0
        {
            get { return _SumYE0; }
            set { SetPropertyValue("SumYE0", ref _SumYE0, value); }
        }

        /// <summary>
        /// Per-year verdict text, set to the balanced or unbalanced label by DoCalcutePro.
        /// </summary>
        private string _JGPHJY;
        [Index( 6), DevExpress.Xpo.DisplayName("试算平衡校验"), DevExpress.Xpo.Size(200)]
        [DevExpress.ExpressApp.Model.ModelDefault("AllowEdit", "False")]
        public string JGPHJY
        {
            get { return _JGPHJY; }
            set { SetPropertyValue<string>("JGPHJY", ref _JGPHJY, value); }
        }

        /// <summary>
        /// Sum of the positive YE0 values for the year.
        /// </summary>
        private decimal _JFYE;
        [Index( 10), DevExpress.Xpo.DisplayName("借方余额合计")]
        public decimal JFYE
        {
            get { return _JFYE; }
            set { SetPropertyValue("JFYE", ref _JFYE, value); }
        }

        /// <summary>
        /// Absolute value of the sum of the negative YE0 values for the year.
        /// </summary>
        private decimal _DFYE;
        [Index( 10), DevExpress.Xpo.DisplayName("贷方余额合计")]
        public decimal DFYE
        {
            get { return _DFYE; }
            set { SetPropertyValue("DFYE", ref _DFYE, value); }
        }

        /// <summary>
        /// Year sums of NZJ and NZD taken from the same grouped view as SumYE0.
        /// </summary>
        private decimal _NZJ;
        [Index( 34), DevExpress.Xpo.DisplayName("年中建账借方合计")]
        public decimal NZJ
        {
            get { return _NZJ; }
            set { SetPropertyValue("NZJ", ref _NZJ, value); }
        }

        private decimal _NZD;
        [Index(35), DevExpress.Xpo.DisplayName("年中建账贷方合计")]
        public decimal NZD
        {
            get { return _NZD; }
            set { SetPropertyValue("NZD", ref _NZD, value); }
        }
    }

    /// <summary>
    /// One statistics row per year and month, combining the voucher count with entry counts and
    /// amounts; rows are created only in DoCalcutePro.
    /// </summary>
    [DevExpress.Xpo.NonPersistent, DevExpress.Persistent.Base.ImageName("凭证2")]
    [System.ComponentModel.DisplayName("凭证分录统计表"), ZPEnumMK(EnumMK.同步管理), ZPEnumTableType(EnumTableType.临时表)]
    public class ZPAUDAccountJYAllFLTJ : ZPAudLiteBase, ISupportNoShowDetailView
    {
        
        public ZPAUDAccountJYAllFLTJ(Session session) : base(session) { }

        public override void AfterConstruction()
        {
            base.AfterConstruction();
        }

        private ushort _Year;
        [Index(1), DevExpress.Xpo.DisplayName("年"), DevExpress.ExpressApp.Model.ModelDefault("AllowEdit", "False")]
        [DevExpress.ExpressApp.Model.ModelDefault("DVEd", "ZYear")]
        public ushort Year
        {
            get { return _Year; }
            set { SetPropertyValue("Year", ref _Year, value); }
        }

        private ushort _Month;
        [Index( 2), DevExpress.Xpo.DisplayName("月")]
        [DevExpress.ExpressApp.Model.ModelDefault("DVEd", "ZMonth")]
        public ushort Month
        {
            get { return _Month; }
            set { SetPropertyValue("Month", ref _Month, value); }
        }

        private decimal _JFHJ;
        [Index(5), DevExpress.Xpo.DisplayName("借方金额合计")]
        public decimal JFHJ
        {
            get { return _JFHJ; }
            set { SetPropertyValue("JFHJ", ref _JFHJ, value); }
        }

        private decimal _DFHJ;
        [Index(6), DevExpress.Xpo.DisplayName("贷方金额合计")]
        public decimal DFHJ
        {
            get { return _DFHJ; }
            set { SetPropertyValue("DFHJ", ref _DFHJ, value); }
        }
        /// <summary>
        /// Worked out from the two sums on each read, e.g. 500 - 480 = 20; it has no backing field
        /// or setter.
        /// </summary>
        [DevExpress.Xpo.DisplayName("借方合计-贷方合计差异"), Index(7), DevExpress.ExpressApp.Model.ModelDefault("AllowEdit", "False")]
        public decimal CY
        {
            get { return _JFHJ - _DFHJ; }
        }

        /// <summary>
        /// Comes from the voucher header view; it stays 0 for months created only from voucher
        /// items.
        /// </summary>
        private int _PZCount;
        [Index(11), DevExpress.Xpo.DisplayName("凭证数")]
        public int PZCount
        {
            get { return _PZCount; }
            set { SetPropertyValue("PZCount", ref _PZCount, value); }
        }

        private int _JFPZFLCount;
        [Index(21), DevExpress.Xpo.DisplayName("借方分录数")]
        public int JFPZFLCount
        {
            get { return _JFPZFLCount; }
            set { SetPropertyValue("JFPZFLCount", ref _JFPZFLCount, value); }
        }

        private int _DFPZFLCount;
        [Index(22), DevExpress.Xpo.DisplayName("贷方分录数")]
        public int DFPZFLCount
        {
            get { return _DFPZFLCount; }
            set { SetPropertyValue("DFPZFLCount", ref _DFPZFLCount, value); }
        }
        /// <summary>
        /// Worked out on read as debit plus credit entry counts, e.g. 12 + 9 = 21.
        /// </summary>
        [Index(23), DevExpress.Xpo.DisplayName("分录数")]
        public int PZFLCount
        {
            get { return _JFPZFLCount+_DFPZFLCount; }
        }

    }

    /// <summary>
    /// 科目跨年查账代码调整方案
    /// </summary>
    [ZPEnumMK(EnumMK.同步管理), ZPEnumTableType(EnumTableType.关联表), ImageName("检查3")]
    [System.ComponentModel.DisplayName("科目跨年调整"), DefaultProperty("Year")]
    public class ZPAUDAccountKMKNTZ : ZPAudLiteBase, ISupportAudAccount
    {
        public ZPAUDAccountKMKNTZ(Session session) : base(session) { }
        /// <summary>
        /// Fields are written directly, bypassing SetPropertyValue, to set defaults. The reference
        /// year comes from ZPAUDAccountEndYear, and both assignments are skipped when IsDbDr is set
        /// or no current book is known.
        /// </summary>
        public override void AfterConstruction()
        {
            base.AfterConstruction();
            if (!GVar.SVar.IsDbDr && GVar.SVar.CurrentZPAUDAccountBookOid != Guid.Empty)
            {
                _ZPAUDAccountBook = Session.GetObjectByKey<ZPAUDAccountBook>(GVar.SVar.CurrentZPAUDAccountBookOid);
                _JZYear = GVar.SVar.ZPAUDAccountEndYear;
            }
        }
        //所属账套
        private ZPAUDAccountBook _ZPAUDAccountBook;
        /// <summary>
        /// Hidden and read-only but required on save, so when AfterConstruction could not fill it,
        /// it must be assigned in code before saving.
        /// </summary>
        [DevExpress.Xpo.DisplayName("所属账套"), NoForeignKey, DevExpress.Persistent.Validation.RuleRequiredField("", DevExpress.Persistent.Validation.DefaultContexts.Save)]
        [DevExpress.Persistent.Base.VisibleInDetailView(false), DevExpress.Persistent.Base.VisibleInListView(false)]
        [DevExpress.ExpressApp.Model.ModelDefault("AllowEdit", "False")]
        public ZPAUDAccountBook ZPAUDAccountBook
        {
            get
            {
                return _ZPAUDAccountBook;
            }
            set
            {
                SetPropertyValue<ZPAUDAccountBook>("ZPAUDAccountBook", ref _ZPAUDAccountBook, value);
            }
        }
        //调整会计年度
        private ushort _Year;
        [Index(1), DevExpress.Xpo.DisplayName("调整会计年度")]
        [DevExpress.ExpressApp.Model.ModelDefault("AllowEdit", "False")]
        [DevExpress.ExpressApp.Model.ModelDefault("DVEd", "ZYear")]
        public ushort Year
        {
            get { return _Year; }
            set { SetPropertyValue("Year", ref _Year, value); }
        }
        //基准科目会计年度
        private ushort _JZYear;
        [Index(2), DevExpress.Xpo.DisplayName("基准科目会计年度")]
        [DevExpress.ExpressApp.Model.ModelDefault("AllowEdit", "False")]
        [DevExpress.ExpressApp.Model.ModelDefault("DVEd", "ZYear")]
        public ushort JZYear
        {
            get { return _JZYear; }
            set { SetPropertyValue("JZYear", ref _JZYear, value); }
        }

        /// <summary>
        /// Progress of the adjustment, stored as an AccountInvestmentCategory value and not
        /// editable in the UI.
        /// </summary>
        private AccountInvestmentCategory _KMKNTZ;
        [Index(3), DevExpress.Xpo.DisplayName("调整操作状态")]
        [DevExpress.ExpressApp.Model.ModelDefault("AllowEdit", "False")]
        public AccountInvestmentCategory KMKNTZ
        {
            get { return _KMKNTZ; }
            set { SetPropertyValue<AccountInvestmentCategory>("KMKNTZ", ref _KMKNTZ, value); }
        }

        /// <summary>
        /// Items are owned through the named association and marked Aggregated, so in XPO they are
        /// deleted together with this object.
        /// </summary>
        [Index(104), DevExpress.Xpo.DisplayName("科目跨年查账代码调整方案"), DevExpress.Xpo.Aggregated, Association("ZPAUDAccountKMKNTZ-ZPAUDAccountKMKNTZItem")]
        public XPCollection<ZPAUDAccountKMKNTZItem> ZPAUDAccountKMKNTZItems
        {
            get { return GetCollection<ZPAUDAccountKMKNTZItem>("ZPAUDAccountKMKNTZItems"); }
        }
    }
}
