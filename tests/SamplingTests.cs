/*
 * Drives the voucher sampling module through a test application and checks what it records. The
 * helpers commit a book with subject 1002 for 2020 and 2021, commit vouchers of debit entries,
 * call PZ_CC on a list selection with a scripted console answer, and seed the size and amount
 * tables. Each test then checks the console text, the SampledVoucher and AuditSampleRun records,
 * and the BZCC flags. The tests share the console through Shell.In and Shell.Out, the end period
 * in GVar.SVar that Book sets, and a static sampling mode that the last test changes and puts
 * back.
 */
using System;
using System.Collections;
using System.Linq;
using DevExpress.Data.Filtering;
using DevExpress.ExpressApp;
using DevExpress.ExpressApp.Xpo;
using DevExpress.Xpo;
using Audit.Module.Public;
using pellavel.Module;
using pellavel.Module.Public;
using Xunit;

namespace Audit.Tests
{
    /// <summary>The voucher sampling (module 004): sampling entries by hand, the cut-off search, the batch-sampling screens, statistical sampling and the sampled list's check marks.</summary>
    public class SamplingTests
    {
        /// <summary>A book of 2020 made current through the book tools, with the subject 1002 银行存款 (industry name 货币资金) of 2020 and 2021.</summary>
        static ZPAUDAccountBook Book(TestApp t)
        {
            var os = t.NewObjectSpace();
            var b = os.CreateObject<ZPAUDAccountBook>();
            b.Name = "账套A";
            b.CreateYear = 2020;
            b.CurYear = 2020;
            b.AuditBeginYear = 2020;
            b.AuditEndYear = 2020;
            b.AuditEndMonth = 12;
            // One subject is made per year because Voucher looks the subject up by book and year,
            // so only vouchers of 2020 or 2021 get a subject.
            foreach (ushort y in new ushort[] { 2020, 2021 })
            {
                var s = os.CreateObject<ZPAUDVoucherSubject>();
                s.ZPAUDAccountBook = b;
                s.Year = y;
                s.Code = "1002";
                s.OldCode = "1002";
                s.Name = "银行存款";
                s.HYKMMC = "货币资金";
            }
            // The book is committed before the tool run so that the list opened by the tools can
            // find and select it.
            os.CommitChanges();
            t.RunLicensed("open ZPAUDAccountBook_ListView_Tools", "select 1", "do ZPAUDAccountBookSelVC_SimpleAction");
            // These make the audit period end at December 2020. The OS-mode test and the cut-off
            // search both rely on 2021 entries falling after it.
            GVar.SVar.ZPAUDAccountEndYear = 2020;
            GVar.SVar.ZPAUDAccountEndMonth = 12;
            return b;
        }

        /// <summary>A voucher of the book with one 1002 entry a debit amount, committed.</summary>
        static ZPAUDVoucherMaster Voucher(TestApp t, ZPAUDAccountBook book, ushort year, ushort month, ushort day, string no, params decimal[] debits)
        {
            var os = t.NewObjectSpace();
            var b = os.GetObject(book);
            // Returns the subject made by Book for this year, so a year other than 2020 or 2021
            // leaves the entries without a subject.
            var subject = os.FindObject<ZPAUDVoucherSubject>(CriteriaOperator.Parse("ZPAUDAccountBook.Oid=? && Year=?", b.Oid, year));
            var m = os.CreateObject<ZPAUDVoucherMaster>();
            m.ZPAUDAccountBook = b;
            m.Year = year; m.Month = month; m.Day = day;
            m.OldPZH = no;
            m.TJKMMC = "货币资金";
            int n = 1;
            foreach (decimal jf in debits)
            {
                var i = os.CreateObject<ZPAUDVoucherItem>();
                i.ZPAUDVoucherMaster = m;
                i.ZPAUDAccountBook = b;
                i.Year = year; i.Month = month; i.Day = day;
                i.PZH = no;
                i.FLXH = n++;
                i.KMDM = subject;
                i.KMDMCode = "1002";
                i.JDFX = true;
                i.JEJF = jf;
                // The summary carries the amount, for example "收款100".
                i.PZZY = "收款" + jf;
            }
            os.CommitChanges();
            return m;
        }

        /// <summary>
        /// PZ_CC as an entry list under a voucher's detail view calls it: the entries with the given
        /// line numbers selected, the first one clicked; the confirmation answered as given.
        /// </summary>
        static string SampleByHand(TestApp t, ZPAUDVoucherMaster voucher, string mode, string answer, params int[] lines)
        {
            var os = t.NewObjectSpace();
            var m = os.GetObject(voucher);
            // Ordering by entry number makes the lowest selected line the clicked row, because
            // SampleRows treats picked[0] as the one clicked.
            var picked = m.ZPAUDVoucherItems.Where(i => lines.Contains(i.FLXH)).OrderBy(i => i.FLXH).ToList();
            // Model 0 marks the selection as voucher entries rather than ledger rows.
            return SampleRows(t, os, m, new ArrayList(picked), mode, answer, 0);
        }

        /// <summary>PZ_CC with the given rows of a list under the voucher's detail view selected (entries, or ledger rows with model 1), the first one clicked.</summary>
        static string SampleRows(TestApp t, IObjectSpace os, ZPAUDVoucherMaster m, IList picked, string mode, string answer, int model)
        {
            // The list view is built for the type of the first picked row, so every picked row has
            // to be of that type.
            var lv = t.App.CreateListView(t.App.FindListViewId(picked[0].GetType()), t.App.CreateCollectionSource(os, picked[0].GetType(), null), true);
            lv.Select(picked);
            // The voucher's detail view is passed to PZ_CC as the parent view of the list.
            var dv = t.App.CreateDetailView(os, "ZPAUDVoucherMaster_DetailView", true, m);
            object r1 = null, r2 = null, r3 = null, r4 = null, r5 = null;
            // The output length is taken first so that only the text written by this call is
            // returned.
            string before = Shell.Out.ToString();
            // The scripted answer feeds the confirmation prompt: "y\n" confirms and "n\n"
            // declines.
            Shell.In = new System.IO.StringReader(answer);
            // Across these tests, mode "" samples the selected entries, "1" samples the whole
            // voucher and "2" applies the OS classification. The five ref results are not read
            // here.
            Assert.True(t.App.Modules.OfType<zperpaudPZCCModule>().First().ZP_GetObject("PZ_CC", mode, picked[0], lv, dv, model, ref r1, ref r2, ref r3, ref r4, ref r5));
            return Shell.Out.ToString().Substring(before.Length);
        }

        /// <summary>The sample-size table (up to 10 lines: 3 at the first level, 5 by the other basis; up to 100: 9) and the amount bands, committed.</summary>
        static void Tables(TestApp t)
        {
            // The row up to 10 and the amount band are what the batch runs below report: a
            // population of 5 gives a sample size of 3, and KJSCC1 is 1000.
            var os = t.NewObjectSpace();
            var size = os.CreateObject<SampleSizeTable>();
            size.YBL = 10; size.L1 = 3; size.M1 = 5;
            var big = os.CreateObject<SampleSizeTable>();
            big.YBL = 100; big.L1 = 9; big.M1 = 9;
            var band = os.CreateObject<AmountBandTable>();
            band.YBL = 10; band.A1 = 1000m; band.B1 = 2000m;
            os.CommitChanges();
        }

        /// <summary>
        /// Reads from a fresh object space, ordered by SeqId, so only committed samples are seen.
        /// </summary>
        static SampledVoucher[] Samples(TestApp t)
        {
            return t.NewObjectSpace().GetObjects<SampledVoucher>(null).OrderBy(s => s.SeqId).ToArray();
        }

        [Fact]
        public void SamplingSelectedEntriesFilesThemUnderTheVouchersAccountInOneRun()
        {
            var t = new TestApp();
            var b = Book(t);
            var v = Voucher(t, b, 2020, 6, 5, "记-8", 100m, 200m, 300m);

            string said = SampleByHand(t, v, "", "y\n", 1, 3);

            Assert.Contains("抽查记录将归集到对照科目：货币资金", said);
            Assert.Contains("新增【2条】抽查记录操作完成", said);
            var samples = Samples(t);
            // The amounts are sorted first because the records' order is not part of the check.
            Assert.Equal(new[] { 100m, 300m }, samples.Select(s => s.JEJF).OrderBy(x => x));
            Assert.All(samples, s => Assert.Equal("货币资金", s.TJKMMC));
            Assert.All(samples, s => Assert.Equal("记-8", s.OldPZH));
            Assert.All(samples, s => Assert.Equal(b.Oid.ToString(), s.ZPAUDAccountBookOid));
            // A single run holds both records: CYPZCount counts vouchers (1) while SampledVouchers
            // counts entries (2).
            var run = Assert.Single(t.NewObjectSpace().GetObjects<AuditSampleRun>(null));
            Assert.Equal(EnumAudPZCYType.OtherSpotCheck, run.AudPZCYType);
            Assert.Equal(EnumAudPZCCLY.ZPAUDVoucherMaster, run.AudPZCCLY);
            Assert.Equal(1, run.CYPZCount);
            Assert.Equal(2, run.SampledVouchers.Count);
            // Only the sampled entries carry the BZCC flag afterwards.
            var flagged = t.NewObjectSpace().GetObjects<ZPAUDVoucherItem>(null).Where(i => i.BZCC).Select(i => i.FLXH).OrderBy(x => x);
            Assert.Equal(new[] { 1, 3 }, flagged);
        }

        [Fact]
        public void AnEntryIsSampledOnceAndLaterRunsNumberOnFromTheLast()
        {
            var t = new TestApp();
            var b = Book(t);
            var v = Voucher(t, b, 2020, 6, 5, "记-8", 100m, 200m);
            SampleByHand(t, v, "", "y\n", 1);

            Assert.Contains("当前分录已经抽查过了", SampleByHand(t, v, "", "y\n", 1));
            Assert.Single(Samples(t));

            SampleByHand(t, v, "", "y\n", 2);
            var ids = Samples(t).Select(s => s.SeqId).ToArray();
            Assert.Equal(2, ids.Length);
            Assert.NotEqual(ids[0], ids[1]);
        }

        [Fact]
        public void WholeVoucherModeTakesEveryEntryOnceAndDecliningMakesNothing()
        {
            var t = new TestApp();
            var b = Book(t);
            var v = Voucher(t, b, 2020, 6, 5, "记-8", 100m, 200m, 300m);

            // Declining the prompt in whole-voucher mode writes nothing.
            SampleByHand(t, v, "1", "n\n", 2);
            Assert.Empty(Samples(t));

            Assert.Contains("新增【3条】", SampleByHand(t, v, "1", "y\n", 2));
            Assert.Equal(3, Samples(t).Length);
            // Repeating from another line is refused, and the count stays at 3.
            Assert.Contains("当前分录已经抽查过了", SampleByHand(t, v, "1", "y\n", 1));
            Assert.Equal(3, Samples(t).Length);
        }

        [Fact]
        public void OsModeSeparatesEntriesAfterTheAuditPeriod()
        {
            var t = new TestApp();
            var b = Book(t);
            // December 31, 2020 is the last day of the period Book sets, and January 3, 2021 falls
            // after it.
            var inPeriod = Voucher(t, b, 2020, 12, 31, "记-90", 100m);
            var after = Voucher(t, b, 2021, 1, 3, "记-1", 50m);

            SampleByHand(t, inPeriod, "2", "y\n", 1);
            SampleByHand(t, after, "2", "y\n", 1);

            // Keyed by voucher number: the in-period entry gets OSPZFLXYZY and the later one
            // OSPZFLXYZYT.
            var kinds = Samples(t).ToDictionary(s => s.OldPZH, s => s.AudPZCCGJLX);
            Assert.Equal(AuditItemKind.OSPZFLXYZY, kinds["记-90"]);
            Assert.Equal(AuditItemKind.OSPZFLXYZYT, kinds["记-1"]);
        }

        [Fact]
        public void SamplingFromLedgerRowsFlagsTheRowsAndTheirEntries()
        {
            var t = new TestApp();
            var b = Book(t);
            var v = Voucher(t, b, 2020, 6, 5, "记-8", 100m, 200m, 300m);
            var os = t.NewObjectSpace();
            var m = os.GetObject(v);
            var rows = m.ZPAUDVoucherItems.OrderBy(i => i.FLXH).Select(i => { var r = os.CreateObject<LedgerDetail>(); r.ZPAUDVoucherItemOid1 = i.Oid; return r; }).ToList();
            os.CommitChanges();

            // Model 1 makes PZ_CC resolve the ledger rows to entries: rows 0 and 2 lead to the 100
            // and 300 entries.
            Assert.Contains("新增【2条】", SampleRows(t, os, m, new ArrayList { rows[0], rows[2] }, "", "y\n", 1));

            Assert.Equal(new[] { 100m, 300m }, Samples(t).Select(s => s.JEJF).OrderBy(x => x));
            var flagged = t.NewObjectSpace().GetObjects<ZPAUDVoucherItem>(null).Where(i => i.BZCC).Select(i => i.FLXH).OrderBy(x => x);
            Assert.Equal(new[] { 1, 3 }, flagged);
            // Each row is read again from a fresh space, and only the two sampled rows have BZCC
            // set.
            Assert.Equal(new[] { true, false, true }, rows.Select(r => t.NewObjectSpace().GetObjectByKey<LedgerDetail>(r.Oid).BZCC));
            // A ledger row whose entry was already sampled gets the same refusal as an entry.
            Assert.Contains("当前分录已经抽查过了", SampleRows(t, os, m, new ArrayList { rows[2] }, "", "y\n", 1));
        }

        [Fact]
        public void TheBatchScreensActionSamplesByItsConditionsAndShowsTheSampledList()
        {
            var t = new TestApp();
            var b = Book(t);
            // Six vouchers, one per month from January to June, with amounts 100 to 600.
            for (int n = 1; n <= 6; n++) Voucher(t, b, 2020, (ushort)n, 10, "记-" + n, 100m * n);
            Tables(t);
            // 记-2 (200) is sampled by hand first and takes SeqId 1, so the batch run must skip it.
            SampleByHand(t, t.NewObjectSpace().FindObject<ZPAUDVoucherMaster>(CriteriaOperator.Parse("OldPZH='记-2'")), "", "y\n", 1);
            Assert.True(t.App.Modules.OfType<zperpaudPZCCModule>().First().ZPRun_NAV(null, "", "ZPPUBAUDPLCY_SearchClass_DetailView_DJ", (AppEnumViewSSMK)0, null, null, null, null));

            // The conditions are subject 1002, all of 2020 and amounts from 150, which matches 记-2
            // to 记-6.
            t.Run("set KMCode 1002", "set Begin_Year 2020", "set Begin_Month 1", "set Begin_Day 1", "set End_Year 2020", "set End_Month 12", "set End_Day 31", "set JE1 150",
                "do ZPPUBAUDPLCY_SearchClassVC_CY_SimpleAction");

            // Five entries of 150 or more, less 记-2 sampled before: three of the four left, by the size table.
            Assert.Equal("SampledVoucher_ListView", Shell.Current.View.Id);
            var shown = ((ListView)Shell.Current.View).Objects.Cast<SampledVoucher>().ToList();
            Assert.Equal(3, shown.Select(s => s.OldPZH).Distinct().Count());
            Assert.DoesNotContain(shown, s => s.OldPZH == "记-1" || s.OldPZH == "记-2");
            // Because the hand sample took SeqId 1, the batch records are numbered 2 to 4.
            Assert.Equal(new uint[] { 2, 3, 4 }, shown.Select(s => s.SeqId).OrderBy(x => x));
            var run = shown[0].ZPPUBAUDCJGJ;
            // Every shown record belongs to the same run object.
            Assert.All(shown, s => Assert.Same(run, s.ZPPUBAUDCJGJ));
            // The run records a population of 5, a sample size of 3, 3 vouchers and the year 2020.
            Assert.Equal(new[] { 5, 3, 3, 2020, 12 }, new[] { run.YBZL, run.YBL, run.CYPZCount, run.Year, (int)run.AudPZCYType });
            Assert.Equal(EnumAudPZCCLY.ZPPUBAUDCJGJList, run.AudPZCCLY);
            Assert.Equal("货币资金", run.TJKMMC);
            Assert.Equal(b.Oid.ToString(), run.ZPAUDAccountBookOid);

            // After closing the list, raising the bound to 10000 leaves no entry, and the action
            // reports that nothing was drawn.
            Assert.Contains("本次没有抽取到凭证", t.Run("close", "set JE1 10000", "do ZPPUBAUDPLCY_SearchClassVC_CY_SimpleAction"));
        }

        [Fact]
        public void TheBatchScreensActionWithNoCurrentBook_AsksForABook()
        {
            var t = new TestApp();
            object r1 = null, r2 = null, r3 = null, r4 = null, r5 = null;
            // No book was made current in this test, so the screen opened for subject 1002 has no
            // book behind it.
            Assert.True(t.App.Modules.OfType<zperpaudPZCCModule>().First().ZP_GetObject("PZPLCY", "1002", null, null, null, null, ref r1, ref r2, ref r3, ref r4, ref r5));

            // Running the action then only asks for a book and writes no sample.
            Assert.Contains("请选择账套!", t.Run("do ZPPUBAUDPLCY_SearchClassVC_CY_SimpleAction"));
            Assert.Empty(t.NewObjectSpace().GetObjects<SampledVoucher>(null));
        }

        [Fact]
        public void CutOffSearchGivesTheAccountsEntriesAroundTheYearEnd()
        {
            var t = new TestApp();
            var b = Book(t);
            // The amounts 1, 2 and 3 only serve to tell the three vouchers apart in the result.
            Voucher(t, b, 2020, 6, 5, "记-8", 1m);
            Voucher(t, b, 2020, 12, 30, "记-90", 2m);
            Voucher(t, b, 2021, 1, 2, "记-1", 3m);
            object r1 = null, r2 = null;

            var module = t.App.Modules.OfType<zperpaudPZCCModule>().First();
            object r3 = null, r4 = null, r5 = null;
            // For 2020 and subject 1002, r1 holds the entries of December 30, 2020 and January 2,
            // 2021, while the June entry is left out. r2 describes the row type.
            Assert.True(module.ZP_GetObject("FJQS_TCCCGJ", t.NewObjectSpace(), (ushort)2020, EnumExcelMakeModel.Default, "1002", null, ref r1, ref r2, ref r3, ref r4, ref r5));
            var rows = ((IEnumerable)r1).Cast<AccountVoucherSearchItem>().ToList();
            Assert.Equal(new[] { 2m, 3m }, rows.Select(r => r.JEJF));
            Assert.Equal(typeof(AccountVoucherSearchItem), ((DevExpress.ExpressApp.DC.ITypeInfo)r2).Type);

            // r1 is cleared so that the next check shows this call sets nothing.
            r1 = null;
            // An empty subject code with the default model returns true but no rows.
            Assert.True(module.ZP_GetObject("FJQS_TCCCGJ", t.NewObjectSpace(), (ushort)2020, EnumExcelMakeModel.Default, "", null, ref r1, ref r2, ref r3, ref r4, ref r5));
            Assert.Null(r1);
            string before = Shell.Out.ToString();
            // A null subject with WithoutBackUp prints the demand for a subject instead.
            Assert.True(module.ZP_GetObject("FJQS_TCCCGJ", t.NewObjectSpace(), (ushort)2020, EnumExcelMakeModel.WithoutBackUp, null, null, ref r1, ref r2, ref r3, ref r4, ref r5));
            Assert.Contains("必须先选择“科目”参数!", Shell.Out.ToString().Substring(before.Length));
        }

        [Fact]
        public void BatchSamplingScreensTakeTheirMethodFromTheMenuEntry()
        {
            var t = new TestApp();
            Book(t);
            var module = t.App.Modules.OfType<zperpaudPZCCModule>().First();
            // Navigates to a screen id, checks that it became the current view and returns its
            // search object.
            Func<string, ZPPUBAUDPLCY_SearchClass> open = id =>
            {
                Assert.True(module.ZPRun_NAV(null, "", id, (AppEnumViewSSMK)0, null, null, null, null));
                Assert.Equal(id, Shell.Current.View.Id);
                return (ZPPUBAUDPLCY_SearchClass)((DetailView)Shell.Current.View).CurrentObject;
            };
            // Each menu entry sets its own level: GDZS Large, TZCY Small, RJCY Medium, FC Empty
            // and DJ Maximum.
            Assert.Equal(SizeLevel.Large, open("ZPPUBAUDPLCY_SearchClass_DetailView_GDZS").AudPLPZCCFS);
            Assert.Equal(SizeLevel.Small, open("ZPPUBAUDPLCY_SearchClass_DetailView_TZCY").AudPLPZCCFS);
            Assert.Equal(SizeLevel.Medium, open("ZPPUBAUDPLCY_SearchClass_DetailView_RJCY").AudPLPZCCFS);
            Assert.Equal(SizeLevel.Empty, open("ZPPUBAUDPLCY_SearchClass_DetailView_FC").AudPLPZCCFS);
            Assert.Equal(SizeLevel.Maximum, open("ZPPUBAUDPLCY_SearchClass_DetailView_DJ").AudPLPZCCFS);
            // An id that is not a sampling screen makes the navigation return false.
            Assert.False(module.ZPRun_NAV(null, "", "ZPAUDAccountBook_ListView_MX", (AppEnumViewSSMK)0, null, null, null, null));

            object r1 = null, r2 = null, r3 = null, r4 = null, r5 = null;
            // PZPLCY opens a screen whose search object is preset with the given subject code and
            // the ExistInOldVoucher flag.
            Assert.True(module.ZP_GetObject("PZPLCY", "1002", null, null, null, null, ref r1, ref r2, ref r3, ref r4, ref r5));
            var search = (ZPPUBAUDPLCY_SearchClass)((DetailView)Shell.Current.View).CurrentObject;
            Assert.Equal("1002", search.KMCode);
            Assert.Equal((short)EnumZPPUBSYSFlag.ExistInOldVoucher, search.ZPPUBSYSFlag);
        }

        [Fact]
        public void StatisticalSamplingReadsTheSizeTableSkipsSampledVouchersAndTakesEveryKth()
        {
            var t = new TestApp();
            var b = Book(t);
            for (int n = 1; n <= 6; n++) Voucher(t, b, 2020, (ushort)n, 10, "记-" + n, 100m * n);
            Tables(t);
            SampleByHand(t, t.NewObjectSpace().FindObject<ZPAUDVoucherMaster>(CriteriaOperator.Parse("OldPZH='记-2'")), "", "y\n", 1);

            // Builds a fresh condition each time: all of 2020, non-red entries, the debit side and
            // a bound of 150.
            Func<ZPPUBAUDPLCY_SearchClass> search = () =>
            {
                var cy = t.NewObjectSpace().CreateObject<ZPPUBAUDPLCY_SearchClass>();
                cy.Begin_Year = 2020; cy.Begin_Month = 1; cy.Begin_Day = 1;
                cy.End_Year = 2020; cy.End_Month = 12; cy.End_Day = 31;
                cy.AudRedPZ = EnumAudRedPZ.SelAudPZBule;
                cy.JDFX = EnumAudJDFXCX.AudJDFXJF;
                cy.JE1 = 150m;
                return cy;
            };
            var book = t.NewObjectSpace().GetObject(b);
            // Sampling is called directly here, without the screen, for subject 1002 in 2020.
            Assert.True(AuditVoucherSampling.PerformVoucherSampling(EnumAudPZCYType.OtherSpotCheck, EnumAudPZCCLY.ZPPUBAUDCJGJList, book, search(), "1002", null, 2020, 0));

            // The run is filtered by source because the hand sample above made its own run from
            // the voucher view.
            var run = t.NewObjectSpace().GetObjects<AuditSampleRun>(null).Single(r => r.AudPZCCLY == EnumAudPZCCLY.ZPPUBAUDCJGJList);
            Assert.Equal(5, run.YBZL);
            Assert.Equal(3, run.YBL);
            // KJSCC1 is taken from the A1 value of the amount band, 1000.
            Assert.Equal(1000m, run.KJSCC1);
            Assert.Equal("货币资金", run.TJKMMC);
            Assert.Equal("金额大于：150", run.CCTJSM);
            var picked = run.SampledVouchers.Select(s => s.OldPZH).ToArray();
            Assert.Equal(3, picked.Distinct().Count());
            Assert.DoesNotContain("记-1", picked);
            Assert.DoesNotContain("记-2", picked);
            Assert.Equal(3, run.CYPZCount);
            // Four distinct SeqIds: one for the hand sample and three for this run.
            Assert.Equal(4, Samples(t).Select(s => s.SeqId).Distinct().Count());

            var none = search();
            none.JE1 = 10000m;
            // With no entry at or above 10000, sampling returns false.
            Assert.False(AuditVoucherSampling.PerformVoucherSampling(EnumAudPZCYType.OtherSpotCheck, EnumAudPZCCLY.ZPPUBAUDCJGJList, book, none, "1002", null, 2020, 0));
            // A run is still stored even though the population is empty, and its remark says the
            // population was 0.
            Assert.Contains(t.NewObjectSpace().GetObjects<AuditSampleRun>(null), r => r.ReMark == "样本总量为0");
        }

        [Fact]
        public void StatisticalSamplingWithinOneMonthTakesOnlyTheDaysBetweenBothBounds()
        {
            var t = new TestApp();
            var b = Book(t);
            Voucher(t, b, 2020, 6, 5, "记-5", 100m);
            Voucher(t, b, 2020, 6, 15, "记-15", 200m);
            Tables(t);
            var cy = t.NewObjectSpace().CreateObject<ZPPUBAUDPLCY_SearchClass>();
            // The range lies within June, from the 10th to the 20th, so 记-5 (June 5) falls outside
            // it and 记-15 (June 15) inside.
            cy.Begin_Year = 2020; cy.Begin_Month = 6; cy.Begin_Day = 10;
            cy.End_Year = 2020; cy.End_Month = 6; cy.End_Day = 20;
            cy.AudRedPZ = EnumAudRedPZ.SelAudPZBule;
            cy.JDFX = EnumAudJDFXCX.AudJDFXJF;

            Assert.True(AuditVoucherSampling.PerformVoucherSampling(EnumAudPZCYType.OtherSpotCheck, EnumAudPZCCLY.ZPPUBAUDCJGJList, t.NewObjectSpace().GetObject(b), cy, "1002", null, 2020, 0));

            Assert.Equal(new[] { "记-15" }, Samples(t).Select(s => s.OldPZH));
        }

        [Fact]
        public void StatisticalSamplingOfRedEntriesTakesOnlyTheNegativeAmounts()
        {
            var t = new TestApp();
            var b = Book(t);
            Voucher(t, b, 2020, 6, 5, "记-5", 100m);
            Voucher(t, b, 2020, 6, 15, "记-15", -100m);
            Tables(t);
            var cy = t.NewObjectSpace().CreateObject<ZPPUBAUDPLCY_SearchClass>();
            cy.Begin_Year = 2020; cy.Begin_Month = 1; cy.Begin_Day = 1;
            cy.End_Year = 2020; cy.End_Month = 12; cy.End_Day = 31;
            // Red selection keeps only negative amounts: with a bound of -500, the -100 entry is
            // taken and the +100 entry is not.
            cy.AudRedPZ = EnumAudRedPZ.SelAudPZRed;
            cy.JDFX = EnumAudJDFXCX.AudJDFXJF;
            cy.JE1 = -500m;

            Assert.True(AuditVoucherSampling.PerformVoucherSampling(EnumAudPZCYType.OtherSpotCheck, EnumAudPZCCLY.ZPPUBAUDCJGJList, t.NewObjectSpace().GetObject(b), cy, "1002", null, 2020, 0));

            Assert.Equal(new[] { "记-15" }, Samples(t).Select(s => s.OldPZH));
        }

        [Fact]
        public void CheckMarksStayHiddenWhileTheEditionRefusesAndPastItTickAndClearTheSelectedRows()
        {
            var t = new TestApp();
            var b = Book(t);
            var v = Voucher(t, b, 2020, 6, 5, "记-8", 100m, 200m);
            // Both entries are sampled, so the sampled list has two rows.
            SampleByHand(t, v, "", "y\n", 1, 2);

            // Under the default sampling mode, neither check-mark action is offered for the
            // selected row.
            string actions = t.RunLicensed("open SampledVoucher_ListView", "select 1", "actions");

            Assert.DoesNotContain("ZPPUBAUDPZCC_LVVC_HDTool_simpleAction", actions);
            Assert.DoesNotContain("ZPPUBAUDPZCC_LVVC_Tool_simpleAction", actions);
            // Running one anyway is refused as having no active action.
            Assert.Contains("no active action", t.Run("do ZPPUBAUDPZCC_LVVC_HDTool_simpleAction 1"));

            // What a registration in the Templet sampling mode would give.
            ZpmainRemoteClient.sys_ZPPUBSignClass.AudPZCCMode = EnumAudPZCCMode.Templet;
            // The finally block puts the static mode back, so later tests see the default again.
            try
            {
                t.RunLicensed("open SampledVoucher_ListView", "select 1");
                Guid picked = ((SampledVoucher)((ListView)Shell.Current.View).SelectedObjects[0]).Oid;
                // Orders the selected record first (false sorts before true), then lists the eight
                // check values of each record.
                Func<bool[][]> marks = () => Samples(t).OrderBy(s => s.Oid != picked)
                    .Select(s => new[] { s.Check1, s.Check2, s.Check3, s.Check4, s.Check5, s.Check6, s.Check7, s.Check8 }).ToArray();

                // Argument 1 ticks all eight marks on the selected row only.
                t.Run("do ZPPUBAUDPZCC_LVVC_HDTool_simpleAction 1");
                Assert.Equal(new[] { Enumerable.Repeat(true, 8).ToArray(), new bool[8] }, marks());
                // Argument 2 clears them again, leaving both rows unmarked.
                t.Run("do ZPPUBAUDPZCC_LVVC_HDTool_simpleAction 2");
                Assert.Equal(new[] { new bool[8], new bool[8] }, marks());
            }
            finally
            {
                ZpmainRemoteClient.sys_ZPPUBSignClass.AudPZCCMode = default(EnumAudPZCCMode);
            }
        }
    }
}
