/*
 * Exercises the ledger verification through the same entry points a user or another module
 * reaches. TestApp.Run and RunLicensed feed shell commands (open, select, do, set, accept),
 * RunAnswering also supplies the answer to a Yes/No question, and Ask calls
 * ZPUtilsFun.ZP_GetObject with up to five arguments and returns its five outputs. Each test builds
 * its own book with subjects, vouchers or check balances in one object space, commits them, and
 * makes the book current with Select or Current before running the action. Results are read back
 * through a fresh object space, so only committed values are compared. Shell.Current.View and
 * Shell.Out carry the current view and the printed messages from one step to the next, so the
 * order of commands within a test matters.
 */
using System;
using System.Linq;
using DevExpress.Data.Filtering;
using DevExpress.ExpressApp;
using pellavel.Module;
using pellavel.Module.Public;
using pellavel.Module.pub;
using Xunit;

namespace Audit.Tests
{
    /// <summary>The ledger verification (module 005): account years, their checks, subject and counterpart codes.</summary>
    public class LedgerTests
    {
        /// <summary>
        /// Every book is created and current in 2020 and audits only 2020, through month 12. Tests
        /// that need 2019 or 2021 change CreateYear, AuditBeginYear, AuditEndYear or CurYear after
        /// the call and before committing.
        /// </summary>
        static ZPAUDAccountBook Book(IObjectSpace os, string name)
        {
            var b = os.CreateObject<ZPAUDAccountBook>();
            b.Name = name;
            b.CreateYear = 2020;
            b.CurYear = 2020;
            b.AuditBeginYear = 2020;
            b.AuditEndYear = 2020;
            b.AuditEndMonth = 12;
            return b;
        }

        /// <summary>A first-level subject of the book's year: opening balance, month-1 debit and credit, and the month-end balances that follow.</summary>
        static ZPAUDVoucherSubject Subject(IObjectSpace os, ZPAUDAccountBook b, ushort year, string code, string name, decimal ye0, decimal j1 = 0, decimal d1 = 0)
        {
            var s = os.CreateObject<ZPAUDVoucherSubject>();
            s.ZPAUDAccountBook = b;
            s.Year = year;
            s.Code = code;
            // OldCode starts equal to Code. The cross-year adjustment and cancel tests change it
            // and then check whether it is restored.
            s.OldCode = code;
            s.Name = name;
            s.DCBZ = true;
            s.YE0 = ye0;
            s.J1 = j1;
            s.D1 = d1;
            // No month after January has postings, so YE1 to YE12 all get the same value: opening
            // plus month-1 debit minus credit. For example, ye0 100 with j1 50 gives 150 in all
            // twelve months, and ye0 -100 with d1 30 gives -130.
            for (int m = 1; m <= 12; m++) s.SetMemberValue("YE" + m, ye0 + j1 - d1);
            return s;
        }

        /// <summary>Makes the book current through the book tools' select action, as a user does.</summary>
        static void Select(TestApp t, ZPAUDAccountBook b)
        {
            t.RunLicensed("open ZPAUDAccountBook_ListView_Tools");
            // The rows are read from the list the open command left current, in the order that
            // list shows them.
            var rows = ((ListView)Shell.Current.View).Objects.Cast<ZPLiteBase>().ToList();
            // The shell's select takes a 1-based row number, so the book's index is found by Oid
            // and raised by one. If the book were not listed, FindIndex gives -1 and the command
            // sent is "select 0".
            t.Run("select " + (rows.FindIndex(o => o.Oid == b.Oid) + 1), "do ZPAUDAccountBookSelVC_SimpleAction");
        }

        static object[] Ask(EnumDll dll, string funID, params object[] paras)
        {
            // ZP_GetObject always takes five inputs, so the given arguments are copied into five
            // slots and the unused slots stay null. Passing more than five arguments makes CopyTo
            // throw.
            object[] p = new object[5];
            paras.CopyTo(p, 0);
            object[] r = new object[5];
            // The call itself must report success, which makes the assertion fail on an unknown
            // function. The five ref outputs are then returned in order.
            Assert.True(ZPUtilsFun.ZP_GetObject(dll, funID, p[0], p[1], p[2], p[3], p[4], ref r[0], ref r[1], ref r[2], ref r[3], ref r[4]));
            return r;
        }

        static ZPAUDAccountYear Year(IObjectSpace os, ZPAUDAccountBook b, ushort year)
        {
            // Matches on both the book's Oid and the year. The result is null when no check or
            // list has created the year record yet.
            return os.FindObject<ZPAUDAccountYear>(CriteriaOperator.Parse("ZPAUDAccountBook.Oid=? && Year=?", b.Oid, year));
        }

        /// <summary>Makes the book current as the book chooser does once the licence lets it through.</summary>
        static void Current(ZPAUDAccountBook b)
        {
            AuditUtils.Set_AudInfo(b, true);
        }

        /// <summary>A voucher of the current book dated 2020-01-31, its lines given as subject code and amount (a debit above zero, a credit below).</summary>
        static void Voucher(IObjectSpace os, string no, params object[] lines)
        {
            var m = os.CreateObject<ZPAUDVoucherMaster>();
            m.Year = 2020;
            m.Month = 1;
            m.Day = 31;
            m.PZH = m.OldPZH = no;
            // Lines come in pairs of subject code and amount, so the loop steps by two and reads
            // lines[i] and lines[i + 1]. An odd count makes the last pair's amount index throw.
            for (int i = 0; i < lines.Length; i += 2)
            {
                var l = os.CreateObject<ZPAUDVoucherItem>();
                l.ZPAUDVoucherMaster = m;
                l.FLXH = i / 2 + 1;
                // The subject is looked up by code among the 2020 subjects of any book. This is
                // enough here because the tests that post vouchers give each code only one 2020
                // subject.
                l.KMDM = os.FindObject<ZPAUDVoucherSubject>(CriteriaOperator.Parse("Year=2020 && Code=?", lines[i]));
                decimal amount = Convert.ToDecimal(lines[i + 1]);
                // JDFX is true only for a positive amount. A zero amount therefore becomes a
                // credit line with JEDF 0.
                l.JDFX = amount > 0;
                if (amount > 0) l.JEJF = amount; else l.JEDF = -amount;
            }
            // MastercalculatePro runs on the master before the commit, so whatever it derives from
            // the lines is saved together with them.
            m.MastercalculatePro();
            os.CommitChanges();
        }

        /// <summary>
        /// The current book with a sale (1001/6001 100), a cost (6401/1001 30) and the carry-over voucher
        /// (6001 debit 100, 6401 credit 30, against 本年利润) in January 2020; the ledger's January
        /// debits and credits of 6001 are 100/90 and of 6401 25/30.
        /// </summary>
        static ZPAUDAccountBook CarryOverBook(TestApp t)
        {
            var os = t.NewObjectSpace();
            var b = Book(os, "账套A");
            // The ledger figures are set apart from the vouchers. 1001's 100/30 matches vouchers 1
            // and 2, while 6001 (100/90) and 6401 (25/30) are left off by 10 and 5, which the
            // carry-over check is expected to find.
            Subject(os, b, 2020, "1001", "库存现金", 0, j1: 100, d1: 30);
            Subject(os, b, 2020, "3131", "本年利润", 0, j1: 30, d1: 100);
            // The income and cost subjects get different YEFX values. The checks expect 6001 to be
            // handled as income and 6401 as cost.
            Subject(os, b, 2020, "6001", "主营业务收入", 0, j1: 100, d1: 90).YEFX = EnumAudKMFX.贷;
            Subject(os, b, 2020, "6401", "主营业务成本", 0, j1: 25, d1: 30).YEFX = EnumAudKMFX.CostC;
            os.CommitChanges();
            // The book is made current after the commit and before any voucher, because Voucher
            // leaves each master's book to the current one.
            Current(b);
            Voucher(os, "1", "1001", 100, "6001", -100);
            Voucher(os, "2", "6401", 30, "1001", -30);
            // Voucher 3 is the carry-over: debit 6001 100 with credit 3131 100, then debit 3131 30
            // with credit 6401 30. Its two sides balance at 130 each.
            Voucher(os, "3", "6001", 100, "3131", -100, "3131", 30, "6401", -30);
            return b;
        }

        /// <summary>Gives the book a template group whose subject template holds one first-level item.</summary>
        static void Template(IObjectSpace os, ZPAUDAccountBook b, string code, string name, string alias)
        {
            var group = os.CreateObject<ZPPUBMBGroup>();
            group.ZPPUBSubjectTPLMaster = os.CreateObject<ZPPUBSubjectTPLMaster>();
            var item = os.CreateObject<ZPPUBSubjectTPLItem>();
            item.ZPPUBSubjectTPLMaster = group.ZPPUBSubjectTPLMaster;
            item.Code = code;
            item.Name = item.FullName = name;
            // Kmmc1 holds a second name for the item. The batch-mapping test passes the subject's
            // own name here, while the item's Name differs.
            item.Kmmc1 = alias;
            item.Level = 1;
            // The book refers to the group by its Oid, not by an object reference.
            b.ZPPUBMBGroup = group.Oid;
        }

        /// <summary>The rows of a nested list of the current detail view.</summary>
        static ListView Nested(string member)
        {
            // Single throws unless exactly one item of the current detail view is bound to the
            // member. That item's ListView is the nested list returned.
            return ((DetailView)Shell.Current.View).Items.Single(i => i.PropertyName == member).ListView;
        }

        /// <summary>Selects the rows of a nested list that fit (the shell selects in nested lists with the host's next version).</summary>
        static void SelectNested<T>(string member, Func<T, bool> fits)
        {
            ListView lv = Nested(member);
            // The filter runs over the rows the nested list holds at this moment, so it must come
            // after the command that opened the detail view.
            lv.Select(lv.Objects.Cast<T>().Where(fits).ToList());
        }

        static decimal[] DebitCredit(TestApp t, string code)
        {
            // Reads through a new object space so the values are the ones the action committed. It
            // looks a subject up by code across books, which is enough because the tests using it
            // have one book.
            var s = t.NewObjectSpace().FindObject<ZPAUDVoucherSubject>(CriteriaOperator.Parse("Year=2020 && Code=?", code));
            return new[] { s.J1, s.D1 };
        }

        [Fact]
        public void OpeningTheYearFromTheShellChecksTheTrialBalanceMonthByMonth()
        {
            var t = new TestApp();
            var os = t.NewObjectSpace();
            var b = Book(os, "账套A");
            // Month 1 sums to 150 - 130 - 10 = 10, which is unbalanced. The opening month sums to
            // 100 - 100 + 0 = 0, which is balanced.
            Subject(os, b, 2020, "1001", "库存现金", 100, j1: 50);
            Subject(os, b, 2020, "2001", "短期借款", -100, d1: 30);
            Subject(os, b, 2020, "6001", "主营业务收入", 0, d1: 10);
            os.CommitChanges();
            Select(t, b);

            // One year row shows although the test created no year record. The record the later
            // steps read is the one this open leaves behind.
            Assert.Contains("(1 objects)", t.RunLicensed("open ZPAUDAccountYear_ListView_KMDZ"));
            // Opening the year's detail view by book Oid and year, then listing it, prints the
            // trial-balance result section.
            string shown = t.RunLicensed("open ZPAUDAccountYear_DetailView ZPAUDAccountBook.Oid='" + b.Oid + "' && Year=2020", "list");
            Assert.Contains("试算平衡校验结果", shown);

            var y = Year(t.NewObjectSpace(), b, 2020);
            // With first-level codes 1001, 2001 and 6001, the year is classed KJZC00_OLD, and its
            // class prefixes are ZC 1, FZ 2, QY 3;4, CB 5 and SY 6.
            Assert.Equal(EnumKJZD.KJZC00_OLD, y.KJZD);
            Assert.Equal(new[] { "1", "2", "3;4", "5", "6" }, new[] { y.ZC, y.FZ, y.QY, y.CB, y.SY });
            var months = y.ZPAUDAccountPHJYs.OrderBy(p => p.Month).ToList();
            // The check keeps thirteen rows: month 0 for the opening and months 1 to 12.
            Assert.Equal(13, months.Count);
            Assert.False(months[0].CY);
            Assert.True(months[1].CY);
            Assert.Equal(150m, months[1].ZC);
        }

        [Fact]
        public void GetKJZDAnswersTheReportModuleFromTheYearRecordOrElseFromTheSubjectClasses()
        {
            var t = new TestApp();
            var os = t.NewObjectSpace();
            var b = Book(os, "账套A");
            // 4101 and 5001 are the only first-level subjects, and no year record exists yet.
            // Get_KJZD therefore reads the standard from them and answers KJZD2007X.
            Subject(os, b, 2020, "4101", "事业收入", 0);
            Subject(os, b, 2020, "5001", "事业支出", 0);
            os.CommitChanges();
            Select(t, b);

            // No year record yet: the standard is read from the first-level subjects.
            Assert.Equal(EnumKJZD.KJZD2007X, Ask(EnumDll.TotalVoucher, "Get_KJZD")[0]);
            // A second calling module asks the same question and gets the same answer.
            Assert.Equal(EnumKJZD.KJZD2007X, Ask(EnumDll.Module_Client_XypMsg, "Get_KJZD")[0]);

            // Once a year record exists, its KJZD is what Get_KJZD returns, even when it disagrees
            // with the subjects.
            var y = os.CreateObject<ZPAUDAccountYear>();
            y.ZPAUDAccountBook = b;
            y.Year = 2020;
            y.KJZD = EnumKJZD.KJZZ_OLD;
            os.CommitChanges();
            Assert.Equal(EnumKJZD.KJZZ_OLD, Ask(EnumDll.TotalVoucher, "Get_KJZD")[0]);
        }

        [Fact]
        public void SubjectClassesFollowTheAccountingStandardOfTheYearsBook()
        {
            var t = new TestApp();
            var os = t.NewObjectSpace();
            var current = Book(os, "企业账套");
            Subject(os, current, 2020, "6001", "主营业务收入", 0);
            var b = Book(os, "收支账套");
            Subject(os, b, 2020, "4101", "事业收入", 0);
            Subject(os, b, 2020, "3001", "本年利润", 0);
            os.CommitChanges();
            // The year checked is of another book than the current one: its own subjects decide.
            Select(t, current);

            // The year of book b is checked while the other book is current. The fourth argument
            // is false here, whereas the tests that read the year's view afterward pass true.
            Ask((EnumDll)89, "Year_JYPro", os.GetObject(b), (ushort)2020, false, false);
            var y = Year(t.NewObjectSpace(), b, 2020);
            Assert.Equal(EnumKJZD.KJZD2007X, y.KJZD);
            // b's 3001 and 4101 lead to QY 3, CB 5 and SY 4, and 3001 is also recorded as the
            // year's profit subject with its name.
            Assert.Equal(new[] { "3", "5", "4" }, new[] { y.QY, y.CB, y.SY });
            Assert.Equal("3001", y.BNLYKMDM);
            Assert.Equal("本年利润", y.BNLYKMMC);

            // Get_KJZD answers for the current book, which has no year record and whose 6001 gives
            // KJZC00_OLD, not for the book just checked.
            Assert.Equal(EnumKJZD.KJZC00_OLD, Ask(EnumDll.TotalVoucher, "Get_KJZD")[0]);
            // Both of these lookups name b by its Oid string and the year, so they read b's year
            // record although b is not current.
            object[] r = Ask(EnumDll.TotalVoucher, "Get_JYYear_KMXX", b.Oid.ToString(), (ushort)2020);
            Assert.Equal(new object[] { "1", "5", "2", "3", "4" }, r);
            r = Ask((EnumDll)89, "Get_JYYear_BNLY", b.Oid.ToString(), (ushort)2020);
            // Get_JYYear_BNLY fills the first three outputs and leaves the last two null.
            Assert.Equal(new object[] { "4", "3001", "本年利润", null, null }, r);
        }

        [Fact]
        public void AYearNotYetCheckedLeavesTheResultsAndAsksForTheCheck()
        {
            var t = new TestApp();
            var os = t.NewObjectSpace();
            var b = Book(os, "账套A");
            os.CommitChanges();

            // 2019 has never been checked, so every output stays null and the printed output asks
            // for the year check to run first.
            object[] r = Ask(EnumDll.TotalVoucher, "Get_JYYear_KMXX", b.Oid.ToString(), (ushort)2019);
            Assert.All(r, Assert.Null);
            Assert.Contains("先执行年度数据校验", Shell.Out.ToString());
            // A call with a function ID and one argument reports failure in the same state.
            Assert.False(ZPUtilsFun.ZP_GetObject(EnumDll.TotalVoucher, "HS", "SJBHS"));
        }

        [Fact]
        public void TheCarryOverCheckOfAYearWithPostingsFindsTheSubjectMonthsThatDifferAndRecountsAHandConfirmedLine()
        {
            var t = new TestApp();
            var b = CarryOverBook(t);

            // The year's view, as the navigation opens it: the annual check runs on it first.
            Ask((EnumDll)89, "Year_JYPro", b, (ushort)2020, false, true);
            // With the last flag true, the year's detail view is current afterward, and its object
            // is the year that was checked.
            var year = (ZPAUDAccountYear)Shell.Current.View.CurrentObject;
            // Two subject-months differ, 6001 and 6401 in January, and the summary text counts
            // them.
            Assert.Equal("校验了2个科目(月)", year.SYJYYE);
            var lines = Nested("ZPAUDAccountSYJYPZs").Objects.Cast<ZPAUDAccountSYJYPZ>().ToList();
            // Only the carry-over voucher's lines on the income and cost subjects are listed. Its
            // two 3131 lines are not, and each listed line starts as Carry.
            Assert.Equal(new[] { "6001", "6401" }, lines.Select(l => l.KMDMCode).OrderBy(c => c));
            Assert.All(lines, l => Assert.Equal(AuditBalanceKind.Carry, l.AudBYLRFLXZ));
            var rows = Nested("ZPAUDAccountSYJYCYs").Objects.Cast<ZPAUDAccountSYJYCY>().ToList();
            // 6001 (income): credited 100 outside the carry-over voucher, carried over 100; the ledger says 90.
            var sales = rows.Single(r => r.SYKMDM == "6001");
            // For 6001, the ledger shows 100/90. Voucher 1's credit of 100 counts outside the
            // carry-over and 100 is carried over, so the checked amount is 100 and the difference
            // is 100 - 90 = 10.
            Assert.Equal(new[] { 100m, 90m, 0m, 100m, 0m, 100m, 100m, 10m },
                new[] { sales.PreCheckDebit, sales.PreCheckCredit, sales.NonProfitDebit, sales.NonProfitCredit, sales.ProfitClosingActual, sales.ClosingAmount, sales.ActualAmountAfterCheck, sales.AmountDifference });
            // 6401 (cost): debited 30, carried over 30; the ledger says 25.
            var cost = rows.Single(r => r.SYKMDM == "6401");
            // For 6401, voucher 2's debit of 30 counts outside the carry-over and 30 is carried
            // over. The checked amount is 30 against the ledger's debit of 25, a difference of 5.
            Assert.Equal(new[] { 30m, 30m, 30m, 5m }, new[] { cost.NonProfitDebit, cost.ClosingAmount, cost.ActualAmountAfterCheck, cost.AmountDifference });

            // The user marks the carry-over voucher's 6001 line as an amount of the period and recounts (统计):
            // it now counts -100 as happened (credit 0 - debit 100) and nothing as carried over.
            lines.Single(l => l.KMDMCode == "6001").AudBYLRFLXZ = AuditBalanceKind.Transfer;
            SelectNested<ZPAUDAccountSYJYCY>("ZPAUDAccountSYJYCYs", r => r.SYKMDM == "6001");
            // The recount runs on the selected difference row, so the row is selected first.
            t.Run("do ZPAUDAccountSYJYCY_LVVC_SGTJ_SimpleAction");
            // With the line counted as a transfer, -100 counts as happened and 0 as carried over.
            // The checked amount becomes 0, and the difference is 0 - 90 = -90.
            Assert.Equal(new[] { -100m, 0m, 0m, -90m }, new[] { sales.ProfitClosingActual, sales.ClosingAmount, sales.ActualAmountAfterCheck, sales.AmountDifference });
            // A fresh object space still reads Transfer, so the changed kind was saved and not
            // only held in the view.
            Assert.Equal(AuditBalanceKind.Transfer, t.NewObjectSpace().GetObjects<ZPAUDAccountSYJYPZ>(null).Single(l => l.KMDMCode == "6001").AudBYLRFLXZ);
        }

        [Fact]
        public void UpdatingTheSelectedOrAllSubjectsWritesTheCheckedAmountsAndRestoringPutsBackTheLedgers()
        {
            var t = new TestApp();
            CarryOverBook(t);
            Ask((EnumDll)89, "Year_JYPro", t.NewObjectSpace().GetObjects<ZPAUDAccountBook>(null).Single(), (ushort)2020, false, true);

            // An income row takes the carried-over amount as debit and the checked amount as credit.
            SelectNested<ZPAUDAccountSYJYCY>("ZPAUDAccountSYJYCYs", r => r.SYKMDM == "6001");
            // The returned output names the subject written and its month.
            Assert.Contains("6001 月:1", t.Run("do ZPAUDAccountSYJYCY_LVVC_Write_SimpleAction"));
            // 6001 now holds debit 100 (the carried-over amount) and credit 100 (the checked
            // amount). 6401 keeps its ledger 25/30 because its row was not selected.
            Assert.Equal(new[] { 100m, 100m }, DebitCredit(t, "6001"));
            Assert.Equal(new[] { 25m, 30m }, DebitCredit(t, "6401"));
            t.Run("do ZPAUDAccountSYJYCY_LVVC_Reset_SimpleAction");
            // Reset brings back 6001's ledger figures of 100/90.
            Assert.Equal(new[] { 100m, 90m }, DebitCredit(t, "6001"));
            // A cost row takes the checked amount as debit and the carried-over amount as credit.
            t.Run("do ZPAUDAccountSYJYCY_LVVC_WriteALL_SimpleAction");
            Assert.Equal(new[] { 100m, 100m }, DebitCredit(t, "6001"));
            // 6401 gets debit 30 (the checked amount) and credit 30 (the carried-over amount), and
            // 6001 is written again as 100/100.
            Assert.Equal(new[] { 30m, 30m }, DebitCredit(t, "6401"));
        }

        [Fact]
        public void TheDetailLedgerOfADifferenceRowShowsTheSubjectsVoucherLinesOfThatMonth()
        {
            var t = new TestApp();
            CarryOverBook(t);
            Ask((EnumDll)89, "Year_JYPro", t.NewObjectSpace().GetObjects<ZPAUDAccountBook>(null).Single(), (ushort)2020, false, true);

            SelectNested<ZPAUDAccountSYJYCY>("ZPAUDAccountSYJYCYs", r => r.SYKMDM == "6001");
            // The detail-ledger action opens for the selected 6001 row, so it must follow the
            // selection.
            t.Run("do ZPAUDAccountSYJYCY_LVVC_MXZ_SimpleAction");
            var ledger = (DetailView)Shell.Current.View;
            // The ledger opens in View mode, so it cannot be edited.
            Assert.Equal(DevExpress.ExpressApp.Editors.ViewEditMode.View, ledger.ViewEditMode);
            var shown = Nested("ZPAUDVoucherItems").Objects.Cast<ZPAUDVoucherItem>().ToList();
            // Only 6001's January lines appear: voucher 1's credit of 100 and voucher 3's debit of
            // 100, shown as voucher number, debit and credit.
            Assert.Equal(new[] { "1:0:100", "3:100:0" }, shown.Select(l => l.PZH + ":" + l.JEJF + ":" + l.JEDF));
        }

        [Fact]
        public void TheCarryOverCheckOfARangeOfYearsRunsEachYearAndWritesTheCheckedAmounts()
        {
            var t = new TestApp();
            var b = CarryOverBook(t);

            // Running over 2019 to 2020 also leaves a 2019 year record, although the book has no
            // 2019 subjects.
            Ask((EnumDll)89, "SYJY_Pro", b, (ushort)2019, (ushort)2020, (ushort)6);
            var y = Year(t.NewObjectSpace(), b, 2020);
            Assert.Equal(new[] { "6001", "6401" }, y.ZPAUDAccountSYJYCYs.Select(r => r.SYKMDM).OrderBy(c => c));
            // With no selection and no further action, the run writes the same checked amounts
            // that WriteALL gives.
            Assert.Equal(new[] { 100m, 100m }, DebitCredit(t, "6001"));
            Assert.Equal(new[] { 30m, 30m }, DebitCredit(t, "6401"));
            Assert.NotNull(Year(t.NewObjectSpace(), b, 2019));
        }

        [Fact]
        public void SubjectDifferencesFlagChangedAmountsAndNewOrDroppedBalancesButNotEqualAmounts()
        {
            var t = new TestApp();
            var os = t.NewObjectSpace();
            var b = Book(os, "账套A");
            b.CreateYear = 2019;
            // The two years differ in four ways: 1122's opening changes from 80 to 90, 2001
            // changes only its name, 2202 exists only in 2019 and 1002 only in 2020. 1001 is the
            // same in both years.
            Subject(os, b, 2019, "1001", "库存现金", 500);
            Subject(os, b, 2019, "1122", "应收账款", 80);
            Subject(os, b, 2019, "2001", "短期借款", -300);
            Subject(os, b, 2019, "2202", "应付账款", -40);
            Subject(os, b, 2020, "1001", "库存现金", 500);
            Subject(os, b, 2020, "1122", "应收账款", 90);
            Subject(os, b, 2020, "2001", "银行借款", -300);
            Subject(os, b, 2020, "1002", "银行存款", 20);
            os.CommitChanges();
            Current(b);

            Ask((EnumDll)89, "Year_JYPro", b, (ushort)2020, false, false);
            var rows = Year(t.NewObjectSpace(), b, 2020).ZPAUDAccountNDJKMCYs.ToList();
            // A difference row is named by this year's code, or by last year's code when the
            // subject was dropped, and shows its reason and its CY flag.
            string Row(ZPAUDAccountNDJKMCY r) { return (r.BNKMDM ?? r.SNKMDM) + ":" + r.CEYY + ":" + r.CY; }
            // The name-only change of 2001 is listed with CY false, while the changed amount and
            // the added and dropped balances set it true. 1001 has no row.
            Assert.Equal(new[] { "1002:NewName:True", "1122:Amount:True", "2001:Name:False", "2202:ClosingBalance:True" },
                rows.Select(Row).OrderBy(r => r));
        }

        [Fact]
        public void TheManualMappingListShowsTheEndYearsSubjectsNoTemplateItemWasFoundFor()
        {
            var t = new TestApp();
            var os = t.NewObjectSpace();
            var b = Book(os, "账套A");
            // The template holds only 1001, under the subject's exact name and with no alias.
            Template(os, b, "1001", "库存现金", null);
            Subject(os, b, 2020, "1001", "库存现金", 100);
            Subject(os, b, 2020, "3131", "本年利润", 0, j1: 5);
            Subject(os, b, 2020, "2001", "短期借款", 0);
            os.CommitChanges();
            Current(b);

            // KMDZPro maps the year with the book's template. Open_KN_KMDZ_Pro then opens the
            // mapping list, whose XSGDZ action lists the subjects that still need a mapping by
            // hand.
            Ask((EnumDll)89, "KMDZPro", b, (ushort)2020, EnumXAFShowForm.默认);
            ZPUtilsFunOpen.Open_KN_KMDZ_Pro(EnumXAFShowForm.XAFShowDetailView, EnumXAFShowForm.XAFShowDetailView);
            t.Run("do ZPAUDAccountYear_ListView_KMDZ_LVVC_XSGDZ_SimpleAction");
            var shown = ((ListView)Shell.Current.View).Objects.Cast<ZPAUDVoucherSubject>().ToList();
            // 3131 has postings (NEWMCZCYZJ), 2001 has none (NO); 1001 is mapped by name.
            Assert.Equal(new[] { "2001:NO", "3131:NEWMCZCYZJ" }, shown.Select(x => x.Code + ":" + x.KMDZTYPE).OrderBy(x => x));

            // A book whose template group has no subject template, its year already mapped, gets the missing-template message.
            var bare = Book(os, "账套B");
            // The new group has no subject template, and the year record below already has KMDZOK
            // set.
            bare.ZPPUBMBGroup = os.CreateObject<ZPPUBMBGroup>().Oid;
            var mapped = os.CreateObject<ZPAUDAccountYear>();
            mapped.ZPAUDAccountBook = bare;
            mapped.Year = 2020;
            mapped.KMDZOK = true;
            os.CommitChanges();
            Ask((EnumDll)89, "KMDZPro", bare, (ushort)2020, EnumXAFShowForm.默认);
            // The missing template is printed, not thrown, and the message names the book.
            Assert.Contains("账套B没有设置“对应科目对照模版”", Shell.Out.ToString());
        }

        [Fact]
        public void BatchMappingMapsEveryListedYearAndThenListsWhatStillNeedsAManualMapping()
        {
            var t = new TestApp();
            var os = t.NewObjectSpace();
            var b = Book(os, "账套A");
            // 2019 and 2020 are both audited, so the all-years list holds two rows to select.
            b.CreateYear = b.AuditBeginYear = 2019;
            Template(os, b, "6001", "营业收入", "主营业务收入");
            var sales = new[] { Subject(os, b, 2019, "6001", "主营业务收入", 0), Subject(os, b, 2020, "6001", "主营业务收入", 0) };
            Subject(os, b, 2019, "3131", "本年利润", 0, j1: 5);
            Subject(os, b, 2020, "3131", "本年利润", 0, j1: 5);
            os.CommitChanges();
            Current(b);

            // The all-years list is shown directly through XafUtils, without a licensed open.
            XafUtils.ShowListObject(null, typeof(ZPAUDAccountYear), "ZPAUDAccountYear_ListView_KMDZ_All", null, false, true);
            t.Run("select 1,2");
            // The batch action asks a Yes/No question first, and the y answer lets it run over
            // both selected years.
            t.RunAnswering("y\n", "do ZPAUDAccountYearVC_KMDZ_simpleAction");
            var check = t.NewObjectSpace();
            // 6001 in both years matches the template item through its Kmmc1 alias rather than its
            // Name, and this is recorded as NAMEKMMC.
            Assert.All(sales, x => Assert.Equal(KmdzType.NAMEKMMC, check.GetObjectByKey<ZPAUDVoucherSubject>(x.Oid).KMDZTYPE));
            var shown = ((ListView)Shell.Current.View).Objects.Cast<ZPAUDVoucherSubject>();
            // The list left current holds only the 3131 subjects of both years, which no template
            // item matched.
            Assert.Equal(new[] { "2019:3131", "2020:3131" }, shown.Select(x => x.Year + ":" + x.Code).OrderBy(x => x));
        }

        [Fact]
        public void OpeningBalanceAdjustmentMapsFirstLevelSubjectsToTheTemplateOnceAndNeedsATemplate()
        {
            var t = new TestApp();
            var os = t.NewObjectSpace();
            var b = Book(os, "账套A");
            // The group starts without a subject template, so the first NCTZ run has nothing to
            // map against.
            var group = os.CreateObject<ZPPUBMBGroup>();
            b.ZPPUBMBGroup = group.Oid;
            var cash = Subject(os, b, 2020, "1001", "库存现金", 100);
            var sales = Subject(os, b, 2020, "6001", "主营业务收入", 0);
            var odd = Subject(os, b, 2020, "3131", "本年利润", 0);
            os.CommitChanges();
            Select(t, b);

            t.RunLicensed("open ZPAUDAccountYear_ListView_KMDZ", "select 1");
            // The first run prints the 工作模版组合 message and leaves the year's KMDZOK false.
            Assert.Contains("请先执行【工作模版组合】", t.Run("do ZPAUDAccountYear_ListView_KMDZ_LVVC_NCTZ_SimpleAction"));
            Assert.False(Year(t.NewObjectSpace(), b, 2020).KMDZOK);

            var tpl = os.CreateObject<ZPPUBSubjectTPLMaster>();
            ZPPUBSubjectTPLItem Item(string code, string name, string alias = null)
            {
                var i = os.CreateObject<ZPPUBSubjectTPLItem>();
                i.ZPPUBSubjectTPLMaster = tpl;
                i.Code = code;
                i.Name = name;
                i.FullName = name;
                i.Level = 1;
                i.Kmmc1 = alias;
                return i;
            }
            var cashItem = Item("1001", "库存现金");
            var salesItem = Item("6001", "营业收入", "主营业务收入");
            // The template is attached to the group only after both of its items exist and before
            // the commit, so the second run reads both items.
            group.ZPPUBSubjectTPLMaster = tpl;
            os.CommitChanges();

            t.RunLicensed("open ZPAUDAccountYear_ListView_KMDZ", "select 1");
            // The expected text may come from the command's output or from the caption of the view
            // left current, so both are searched together.
            Assert.Contains("科目年初、方向调整", t.Run("do ZPAUDAccountYear_ListView_KMDZ_LVVC_NCTZ_SimpleAction") + Shell.Current.View.Caption);
            var check = t.NewObjectSpace();
            // 1001 maps to the item with the same code and name and is recorded as NAME. 6001 maps
            // to the item whose alias is its name. 3131 has no item and stays null.
            Assert.Equal(cashItem.Oid, check.GetObjectByKey<ZPAUDVoucherSubject>(cash.Oid).KMDZ.Oid);
            Assert.Equal(KmdzType.NAME, check.GetObjectByKey<ZPAUDVoucherSubject>(cash.Oid).KMDZTYPE);
            Assert.Equal(salesItem.Oid, check.GetObjectByKey<ZPAUDVoucherSubject>(sales.Oid).KMDZ?.Oid);
            Assert.Null(check.GetObjectByKey<ZPAUDVoucherSubject>(odd.Oid).KMDZ);
            Assert.True(Year(check, b, 2020).KMDZOK);
            // The year keeps the template that the mapping wrote in its own unit of work.
            Assert.Equal(tpl.Oid, Year(check, b, 2020).ZPPUBSubjectTPLMaster);
        }

        /// <summary>A check balance of 1122 for check code C01 (model Check1) in a year of the book.</summary>
        static ZPAUDCheckBalance CheckBalance(IObjectSpace os, ZPAUDAccountBook b, ZPAUDVoucherSubject subject, ZPAUDCheckCode code, decimal ye0, decimal ye12)
        {
            var c = os.CreateObject<ZPAUDCheckBalance>();
            c.ZPAUDAccountBook = b;
            // The balance takes its year from the subject, so a 2019 subject gives a 2019 balance.
            c.Year = subject.Year;
            c.KMDM = subject;
            c.Check = code;
            c.CheckModel = EnumAudCheckModel.Check1;
            c.CheckCount = 1;
            c.YE0 = ye0;
            c.YE12 = ye12;
            return c;
        }

        [Fact]
        public void DeletingTheAuxiliaryBalancesOfACheckRowRemovesThatYearsBalancesAndTheSubjectsCheckFlag()
        {
            var t = new TestApp();
            var os = t.NewObjectSpace();
            var b = Book(os, "账套A");
            var code = os.CreateObject<ZPAUDCheckCode>();
            code.ZPAUDAccountBook = b;
            code.Code = "C01";
            // Only the 2020 subject is marked as checked. The 2019 balance of 80 belongs to
            // another year and must survive the delete.
            var last = Subject(os, b, 2019, "1122", "应收账款", 80);
            var receivable = Subject(os, b, 2020, "1122", "应收账款", 90);
            receivable.CheckCount = 1;
            receivable.Check1 = true;
            var kept = CheckBalance(os, b, last, code, 80, 80);
            CheckBalance(os, b, receivable, code, 60, 60);
            os.CommitChanges();
            Current(b);

            Ask((EnumDll)89, "Year_JYPro", b, (ushort)2020, false, true);
            var row = Nested("ZPAUDAccountZZHSCYs").Objects.Cast<ZPAUDAccountZZHSCY>().Single();
            // The row compares 2020's ledger opening of 90 with the check balance's opening of 60.
            // They differ, so CY is set.
            Assert.Equal(new[] { 90m, 60m }, new[] { row.ZZYE0, row.HSYE0 });
            Assert.True(row.CY);
            SelectNested<ZPAUDAccountZZHSCY>("ZPAUDAccountZZHSCYs", r => true);
            // Option 0 of the delete choice, confirmed with y, acts on the selected row.
            t.RunAnswering("y\n", "do ZPAUDAccountZZHSCY_LVVC_Del_singleChoiceAction 0");
            var check = t.NewObjectSpace();
            // Only the 2019 balance is left, the subject's Check1 flag is cleared, and the
            // difference row is removed.
            Assert.Equal(kept.Oid, check.GetObjects<ZPAUDCheckBalance>(null).Single().Oid);
            Assert.False(check.GetObjectByKey<ZPAUDVoucherSubject>(receivable.Oid).Check1);
            Assert.Empty(check.GetObjects<ZPAUDAccountZZHSCY>(null));
        }

        [Fact]
        public void RollingCheckBalancesOrEveryAuditedYearForwardCarriesYearEndsIntoTheNextYear()
        {
            var t = new TestApp();
            var os = t.NewObjectSpace();
            var b = Book(os, "账套A");
            b.CreateYear = b.AuditBeginYear = 2019;
            var code = os.CreateObject<ZPAUDCheckCode>();
            code.Code = "C01";
            // Ledger year ends are 0 + 80 = 80 for 2019 and 0 + 50 = 50 for 2020. The 2019 check
            // balance ends at 75.
            var s2019 = Subject(os, b, 2019, "1122", "应收账款", 0, j1: 80);
            var s2020 = Subject(os, b, 2020, "1122", "应收账款", 0, j1: 50);
            var s2021 = Subject(os, b, 2021, "1122", "应收账款", 0);
            CheckBalance(os, b, s2019, code, 0, 75);
            var next = CheckBalance(os, b, s2020, code, 0, 0);
            os.CommitChanges();
            Current(b);

            // The mapping list opens at 2019, the first audited year, as the next assertion checks
            // after selecting row 1.
            ZPUtilsFunOpen.Open_KN_KMDZ_Pro(EnumXAFShowForm.XAFShowDetailView, EnumXAFShowForm.XAFShowDetailView);
            t.Run("select 1");
            Assert.Equal((ushort)2019, ((ZPAUDAccountYear)Shell.Current.View.CurrentObject).Year);
            // Option 2 rolls only the check balances. 2020's check opening takes 2019's year end
            // of 75, while the subject's own opening stays 0.
            t.RunAnswering("y\n", "do ZPAUDAccountYear_ListView_KMDZ_LVVC_Move_SimpleAction 2");
            var check = t.NewObjectSpace();
            Assert.Equal(75m, check.GetObjectByKey<ZPAUDCheckBalance>(next.Oid).YE0);
            Assert.Equal(0m, check.GetObjectByKey<ZPAUDVoucherSubject>(s2020.Oid).YE0);
            // All audited years: 2019 into 2020, then 2020 (its new opening 80 plus 50) into 2021.
            t.RunAnswering("y\n", "do ZPAUDAccountYear_ListView_KMDZ_LVVC_Move_SimpleAction All");
            check = t.NewObjectSpace();
            // Rolling all years moves 2019's ledger year end of 80 into 2020's opening.
            Assert.Equal(80m, check.GetObjectByKey<ZPAUDVoucherSubject>(s2020.Oid).YE0);
            Assert.Equal(50m, check.GetObjectByKey<ZPAUDVoucherSubject>(s2021.Oid).YE0);
        }

        [Fact]
        public void TheQuickCheckOfAllYearsCountsUnbalancedVouchersOpeningsAndLinesAMonth()
        {
            var t = new TestApp();
            var b = CarryOverBook(t);
            var os = t.NewObjectSpace();
            // 1002 is added to the carry-over book with an opening of 5, and voucher 4 has only a
            // 20 debit and no credit.
            Subject(os, os.GetObject(b), 2020, "1002", "银行存款", 5);
            os.CommitChanges();
            Voucher(os, "4", "1002", 20);

            t.Run("new ZPAUDAccountJYAllYear");
            var q = (ZPAUDAccountJYAllYear)Shell.Current.View.CurrentObject;
            // Voucher 4, with no credit line, is the single unbalanced voucher counted.
            Assert.Equal("共有(1)张凭证不平衡", q.PZPHJY);
            Assert.Equal("2020不平衡 ", q.JGPHJY);
            var jan = q.ZPAUDAccountJYAllFLTJs.Single();
            // January debits are 100 + 30 + 100 + 30 + 20 = 280 and credits 100 + 30 + 100 + 30 =
            // 260. There are four vouchers, five debit lines and four credit lines.
            Assert.Equal(new[] { 280m, 260m, 4m, 5m, 4m }, new[] { jan.JFHJ, jan.DFHJ, jan.PZCount, jan.JFPZFLCount, jan.DFPZFLCount });
        }

        [Fact]
        public void ImportingAuxiliaryOpeningsGivesNewCodesAndBalancesTheBookAndAReimportUpdatesThem()
        {
            var t = new TestApp();
            var os = t.NewObjectSpace();
            var b = Book(os, "账套A");
            Subject(os, b, 2020, "1122", "应收账款", 90);
            os.CommitChanges();
            Current(b);
            // A unique name in the temp folder keeps repeated runs apart. The same file is
            // rewritten before each import.
            string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "ledger-" + Guid.NewGuid().ToString("N") + ".csv");

            ZPUtilsFunOpen.Open_AddKM(EnumXAFShowForm.XAFShowPopup);
            foreach (string amount in new[] { "40", "50" })
            {
                System.IO.File.WriteAllText(file, "科目代码,核算代码,核算名称,年初余额\n1122,C02,乙公司," + amount + "\n");
                // Option 2 of the import choice reads the file named by FileName. The same
                // 1122/C02 row is imported first with 40 and then with 50.
                t.Run("select 1", "do ZPAUDVoucherSubject_DKM_ExcelDR_singleChoiceAction 2", "set FileName " + file);
                t.RunAnswering("y\n", "accept");
            }
            var check = t.NewObjectSpace();
            var balance = check.GetObjects<ZPAUDCheckBalance>(null).Single();
            // The reimport updates the one balance instead of adding a second, so 50 is left. The
            // balance and the code it created both belong to the current book.
            Assert.Equal(50m, balance.YE0);
            Assert.Equal(b.Oid, balance.ZPAUDAccountBook.Oid);
            Assert.Equal("1122", balance.KMDMCode);
            Assert.Equal(b.Oid, check.GetObjects<ZPAUDCheckCode>(null).Single().ZPAUDAccountBook.Oid);
        }

        [Fact]
        public void CancellingCrossYearSubjectAdjustmentFromTheBookToolsRestoresTheCodes()
        {
            var t = new TestApp();
            var os = t.NewObjectSpace();
            var b = Book(os, "账套A");
            var other = Book(os, "账套B");
            var s = Subject(os, b, 2020, "1001", "库存现金", 0);
            // Each subject's OldCode is made different from its Code before the cancel runs.
            s.OldCode = "1001A";
            var o = Subject(os, other, 2020, "1002", "银行存款", 0);
            o.OldCode = "1002B";
            os.CommitChanges();
            Select(t, b);

            // QXKMKN is confirmed with y and runs for the selected book only.
            t.RunAnswering("y\n", "do ZPAUDAccountBookSelVC_Tools_SimpleAction QXKMKN");
            var check = t.NewObjectSpace();
            Assert.Equal("1001", check.GetObjectByKey<ZPAUDVoucherSubject>(s.Oid).OldCode);
            // The other book's subject keeps its changed OldCode.
            Assert.Equal("1002B", check.GetObjectByKey<ZPAUDVoucherSubject>(o.Oid).OldCode);
        }

        [Fact]
        public void ImportingOpeningBalancesFromASheetSetsDebitMinusCreditAndClearsSubjectsNotInIt()
        {
            var t = new TestApp();
            var os = t.NewObjectSpace();
            var b = Book(os, "账套A");
            var cash = Subject(os, b, 2020, "1001", "库存现金", 1);
            var loan = Subject(os, b, 2020, "2001", "短期借款", 2);
            var other = Subject(os, b, 2020, "1122", "应收账款", 3);
            os.CommitChanges();
            Select(t, b);
            string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "ledger-" + Guid.NewGuid().ToString("N") + ".csv");
            // The opening is the debit column minus the credit column: 1001 gets 500 - 0 = 500 and
            // 2001 gets 0 - 300 = -300. 1122 is not in the sheet and is cleared to 0.
            System.IO.File.WriteAllText(file, "科目代码,年初余额借方,贷方年初\n1001,500,0\n2001,0,300\n");

            // Option 1 of the import choice reads the sheet named by FileName, and accepting with
            // y runs the import.
            t.RunLicensed("open ZPAUDVoucherSubject_ListView_KMSZ_ZZPP Year=2020", "select 1", "do ZPAUDVoucherSubject_DKM_ExcelDR_singleChoiceAction 1",
                "set FileName " + file);
            t.RunAnswering("y\n", "accept");
            var check = t.NewObjectSpace();
            Assert.Equal(500m, check.GetObjectByKey<ZPAUDVoucherSubject>(cash.Oid).YE0);
            Assert.Equal(-300m, check.GetObjectByKey<ZPAUDVoucherSubject>(loan.Oid).YE0);
            Assert.Equal(0m, check.GetObjectByKey<ZPAUDVoucherSubject>(other.Oid).YE0);
        }

        [Fact]
        public void MovingASubjectUnderAParentOfAnotherTreeMakesItsFormerParentALeaf()
        {
            var t = new TestApp();
            var os = t.NewObjectSpace();
            var b = Book(os, "账套A");
            var cash = Subject(os, b, 2020, "1001", "库存现金", 0);
            // 1001 starts with DCBZ false as petty's parent. After petty moves away, it must be
            // true again.
            cash.DCBZ = false;
            var petty = Subject(os, b, 2020, "100101", "备用金", 0);
            petty.Parent = cash;
            var bank = Subject(os, b, 2020, "1002", "银行存款", 0);
            os.CommitChanges();
            Select(t, b);

            t.RunLicensed("open ZPAUDVoucherSubject_ListView_KMSZ_ZZPP Year=2020");
            // Each row is found by Oid at the moment of use, because the test does not fix the
            // list's order.
            Func<ZPAUDVoucherSubject, string> row = s => "select " + (((ListView)Shell.Current.View).Objects.Cast<ZPAUDVoucherSubject>().ToList().FindIndex(o => o.Oid == s.Oid) + 1);
            // ParentSZ opens a chooser for the selected subject. Selecting bank there and
            // accepting makes bank the new parent.
            t.Run(row(petty), "do ZPAUDVoucherSubject_DKM_ParentSZ");
            t.Run(row(bank), "accept");
            var check = t.NewObjectSpace();
            Assert.Equal(bank.Oid, check.GetObjectByKey<ZPAUDVoucherSubject>(petty.Oid).Parent.Oid);
            Assert.True(check.GetObjectByKey<ZPAUDVoucherSubject>(cash.Oid).DCBZ);
        }

        [Fact]
        public void CrossYearAdjustmentGivesAnEarlierYearsSubjectTheEndYearsCodeOfTheSameNameAndCanBeUndone()
        {
            var t = new TestApp();
            var os = t.NewObjectSpace();
            var b = Book(os, "账套A");
            b.CreateYear = 2019;
            b.AuditBeginYear = 2019;
            // 2019's 101 has the same name as 2020's 1001, so the adjustment gives it 1001. 2001
            // matches 2001 and keeps it.
            var old = Subject(os, b, 2019, "101", "现金", 10);
            var same = Subject(os, b, 2019, "2001", "短期借款", -10);
            Subject(os, b, 2020, "1001", "现金", 10);
            Subject(os, b, 2020, "2001", "短期借款", -10);
            os.CommitChanges();
            Select(t, b);

            // The list shows two headers, one for each audited year, 2019 and 2020.
            Assert.Contains("(2 objects)", t.RunLicensed("open ZPAUDAccountKMKNTZ_ListView"));
            t.RunLicensed("open ZPAUDAccountKMKNTZ_DetailView ZPAUDAccountBook.Oid='" + b.Oid + "' && Year=2019");
            var check = t.NewObjectSpace();
            var header = check.FindObject<ZPAUDAccountKMKNTZ>(CriteriaOperator.Parse("ZPAUDAccountBook.Oid=? && Year=2019", b.Oid));
            // The header's item for 101 carries the end year's code 1001 as its TZCode.
            Assert.Equal("1001", header.ZPAUDAccountKMKNTZItems.Single(i => i.Code == "101").TZCode);
            // Opening a header not yet adjusted rebuilds it and writes the codes at once.
            Assert.Equal(AccountInvestmentCategory.InvestedRelated, header.KMKNTZ);
            Assert.Equal("1001", check.GetObjectByKey<ZPAUDVoucherSubject>(old.Oid).OldCode);
            Assert.Equal("2001", check.GetObjectByKey<ZPAUDVoucherSubject>(same.Oid).OldCode);

            // HFKMKT puts 2019's code 101 back, and GXKMKT writes 1001 again.
            t.Run("do ZPAUDAccountKMKNTZDVVC_HFKMKT_simpleAction");
            Assert.Equal("101", t.NewObjectSpace().GetObjectByKey<ZPAUDVoucherSubject>(old.Oid).OldCode);
            t.Run("do ZPAUDAccountKMKNTZDVVC_GXKMKT_simpleAction");
            Assert.Equal("1001", t.NewObjectSpace().GetObjectByKey<ZPAUDVoucherSubject>(old.Oid).OldCode);

            // Once the audit period ends a year later, redoing the adjustment records that year as the header's base year.
            var later = t.NewObjectSpace();
            var book = later.GetObjectByKey<ZPAUDAccountBook>(b.Oid);
            // Moving the current year and the audit end to 2021, with a 2021 subject, changes the
            // end year that the redone adjustment uses.
            book.CurYear = book.AuditEndYear = 2021;
            Subject(later, book, 2021, "1001", "现金", 10);
            later.CommitChanges();
            Select(t, b);
            t.RunLicensed("open ZPAUDAccountKMKNTZ_DetailView ZPAUDAccountBook.Oid='" + b.Oid + "' && Year=2019");
            t.Run("do ZPAUDAccountKMKNTZDVVC_TZ_simpleAction");
            // After TZ runs, the header records 2021 as its JZYear.
            Assert.Equal(2021, t.NewObjectSpace().GetObjectByKey<ZPAUDAccountKMKNTZ>(header.Oid).JZYear);
        }

        [Fact]
        public void CounterpartsOfOneCompanyUnderDifferentSuffixesAreMergedAndTheMergeCanBeCancelled()
        {
            var t = new TestApp();
            var os = t.NewObjectSpace();
            var b = Book(os, "账套A");
            // Registering the two suffixes lets names that differ only by them count as one
            // counterpart.
            foreach (string suffix in new[] { "有限责任公司", "股份有限公司" })
            {
                var g = os.CreateObject<ZPPUBGYGSZK>();
                g.Name = suffix;
            }
            ZPAUDCheckCode Code(string code, string name)
            {
                var c = os.CreateObject<ZPAUDCheckCode>();
                c.ZPAUDAccountBook = b;
                c.Code = code;
                c.OldCode = code;
                c.Name = name;
                c.CheckModel = EnumAudCheckModel.Check1;
                return c;
            }
            // A01 and A02 share everything before their suffixes. A03 has another name and should
            // stay unmerged.
            var c1 = Code("A01", "上海东方明珠电子科技有限责任公司");
            var c2 = Code("A02", "上海东方明珠电子科技股份有限公司");
            var c3 = Code("A03", "北京西山煤电机械制造有限责任公司");
            os.CommitChanges();
            Select(t, b);

            Ask(EnumDll.TotalVoucher, "HSDXTZ_Pro", EnumXAFShowForm.默认);
            var check = t.NewObjectSpace();
            ZPAUDCheckCode Get(ZPAUDCheckCode c) { return check.GetObjectByKey<ZPAUDCheckCode>(c.Oid); }
            Assert.Equal(EnumAudHBDWBZ.已合并, Get(c1).HBDWBZ);
            Assert.Equal(EnumAudHBDWBZ.已合并, Get(c2).HBDWBZ);
            // The merged codes share one OldCode ending in _1ZHB and one HBDWJC. A03 keeps its
            // OldCode and NO flag, with 北京西 as its HBDWJC.
            Assert.Equal(Get(c1).OldCode, Get(c2).OldCode);
            Assert.EndsWith("_1ZHB", Get(c1).OldCode);
            Assert.Equal(Get(c1).HBDWJC, Get(c2).HBDWJC);
            Assert.Equal(EnumAudHBDWBZ.NO, Get(c3).HBDWBZ);
            Assert.Equal("A03", Get(c3).OldCode);
            Assert.Equal("北京西", Get(c3).HBDWJC);

            t.RunLicensed("open ZPAUDAccountBook_ListView_Tools", "select 1");
            // QXHSKN, run for the selected book and confirmed with y, undoes the merge: A01 gets
            // its code back and A02 loses its flag.
            t.RunAnswering("y\n", "do ZPAUDAccountBookSelVC_Tools_SimpleAction QXHSKN");
            check = t.NewObjectSpace();
            Assert.Equal("A01", Get(c1).OldCode);
            Assert.Equal(EnumAudHBDWBZ.NO, Get(c2).HBDWBZ);

            // When the data can't be written, the merge fails to its caller instead of passing as done.
            System.IO.File.Delete(t.DataFile);
            // A directory with the data file's name makes the write fail. The exception reaches
            // Ask's caller, and the directory is removed afterward.
            System.IO.Directory.CreateDirectory(t.DataFile);
            Assert.Throws<UnauthorizedAccessException>(() => Ask(EnumDll.TotalVoucher, "HSDXTZ_Pro", EnumXAFShowForm.默认));
            System.IO.Directory.Delete(t.DataFile);
        }

        [Fact]
        public void RollingToTheNextYearCarriesYearEndBalancesIntoMatchingCodesOnly()
        {
            var t = new TestApp();
            var os = t.NewObjectSpace();
            var b = Book(os, "账套A");
            b.AuditEndYear = 2021;
            // 1001 ends 2020 at 100 + 50 = 150, which moves into 2021's 1001. 1122 has no 2021
            // match, and 2021's 1123 keeps its own opening of 5.
            Subject(os, b, 2020, "1001", "库存现金", 100, j1: 50);
            Subject(os, b, 2020, "1122", "应收账款", 70);
            var next = Subject(os, b, 2021, "1001", "库存现金", 0);
            var fresh = Subject(os, b, 2021, "1123", "预付账款", 5);
            os.CommitChanges();
            Select(t, b);

            t.RunLicensed("open ZPAUDAccountYear_ListView_KMDZ Year=2020", "select 1");
            t.RunAnswering("y\n", "do ZPAUDAccountYear_ListView_KMDZ_LVVC_Move_SimpleAction 1");
            var check = t.NewObjectSpace();
            Assert.Equal(150m, check.GetObjectByKey<ZPAUDVoucherSubject>(next.Oid).YE0);
            Assert.Equal(5m, check.GetObjectByKey<ZPAUDVoucherSubject>(fresh.Oid).YE0);
        }

        [Fact]
        public void YearEndProfitTransferBooksAVoucherOfTheBookThatReversesTheProfitAndLossBalances()
        {
            var t = new TestApp();
            var os = t.NewObjectSpace();
            var b = Book(os, "账套A");
            // The profit-and-loss balances are 6001 with credit 100 and 6401 with debit 20, so the
            // year's profit is 100 - 20 = 80.
            Subject(os, b, 2020, "1001", "库存现金", 0, j1: 80);
            Subject(os, b, 2020, "3131", "本年利润", 0);
            Subject(os, b, 2020, "6001", "主营业务收入", 0, d1: 100).YEFX = EnumAudKMFX.贷;
            Subject(os, b, 2020, "6401", "主营业务成本", 0, j1: 20).YEFX = EnumAudKMFX.CostC;
            os.CommitChanges();
            Select(t, b);
            // The year check runs first; the earlier test shows it records the year's profit
            // subject.
            Ask((EnumDll)89, "Year_JYPro", os.GetObject(b), (ushort)2020, false, false);

            // Choice 3.7 of the list's single-choice action books the year-end transfer voucher
            // for the selected year.
            t.RunLicensed("open ZPAUDAccountYear_ListView_KMDZ", "select 1", "do ZPAUDAccountYear_ListView_KMDZ_LVVC_singleChoiceAction 3.7");
            var v = t.NewObjectSpace().GetObjects<ZPAUDVoucherMaster>(null).Cast<ZPAUDVoucherMaster>().Single();
            Assert.Equal("本年利润及利润分配结转", v.ReMark);
            // The voucher is dated the 31st, and its lines are dated 2020-12-31 as checked below.
            Assert.Equal((ushort)31, v.Day);
            var lines = v.ZPAUDVoucherItems.ToList();
            // Each profit-and-loss subject is reversed: 6001 is debited 100 and 6401 credited 20,
            // and 3131 is credited the 80 difference. Debits total 100 and balance the credits.
            Assert.Equal(80m, lines.Single(l => l.KMDM.Code == "3131").JEDF);
            Assert.Equal(100m, lines.Single(l => l.KMDM.Code == "6001").JEJF);
            Assert.Equal(20m, lines.Single(l => l.KMDM.Code == "6401").JEDF);
            Assert.Equal(3, lines.Count);
            Assert.Equal(100m, v.JHJ);
            Assert.True(v.JHPH);
            // The voucher takes the current book; its lines the voucher's book and date and their subjects' codes.
            Assert.Equal(b.Oid, v.ZPAUDAccountBook.Oid);
            // Each line's book, date and code are compared as one string, so a mismatch shows all
            // three parts together.
            Assert.All(lines, l => Assert.Equal(b.Oid + " 2020-12-31 " + l.KMDM.Code, l.ZPAUDAccountBook.Oid + " " + l.Year + "-" + l.Month + "-" + l.Day + " " + l.KMDMCode));
        }

        [Fact]
        public void TwoBookComparisonRefusesAMissingOrRepeatedBookAndThenTheUnlicensedRun()
        {
            var t = new TestApp();
            var os = t.NewObjectSpace();
            var a = Book(os, "账套A");
            var b = Book(os, "账套B");
            os.CommitChanges();
            Select(t, a);

            t.Run("new ZPAUD_DZTDB_SearchClass");
            var q = (ZPAUD_DZTDB_SearchClass)Shell.Current.View.CurrentObject;
            // The search starts with the current book as its first book.
            Assert.Equal(a.Oid, q.CXZPAUDAccountBook1.Oid);
            // Searching without a second book is refused, and so is choosing the same book twice.
            Assert.Contains("请选择账套!", t.Run("do ZPAUD_DZTDB_SearchClassVC_Search_SimpleAction"));
            t.Run("set CXZPAUDAccountBook2 " + a.Oid);
            Assert.Contains("两个账套不能一样!", t.Run("do ZPAUD_DZTDB_SearchClassVC_Search_SimpleAction"));
            t.Run("set CXZPAUDAccountBook2 " + b.Oid);
            // With two different books, DoSearch called directly outside RunLicensed returns false
            // and leaves no unit of work.
            Assert.False(q.DoSearch());
            Assert.Null(q.GetUow());
        }
    }
}
