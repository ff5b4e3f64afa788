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
            s.OldCode = code;
            s.Name = name;
            s.DCBZ = true;
            s.YE0 = ye0;
            s.J1 = j1;
            s.D1 = d1;
            for (int m = 1; m <= 12; m++) s.SetMemberValue("YE" + m, ye0 + j1 - d1);
            return s;
        }

        /// <summary>Makes the book current through the book tools' select action, as a user does.</summary>
        static void Select(TestApp t, ZPAUDAccountBook b)
        {
            t.RunLicensed("open ZPAUDAccountBook_ListView_Tools");
            var rows = ((ListView)Shell.Current.View).Objects.Cast<ZPLiteBase>().ToList();
            t.Run("select " + (rows.FindIndex(o => o.Oid == b.Oid) + 1), "do ZPAUDAccountBookSelVC_SimpleAction");
        }

        static object[] Ask(EnumDll dll, string funID, params object[] paras)
        {
            object[] p = new object[5];
            paras.CopyTo(p, 0);
            object[] r = new object[5];
            Assert.True(ZPUtilsFun.ZP_GetObject(dll, funID, p[0], p[1], p[2], p[3], p[4], ref r[0], ref r[1], ref r[2], ref r[3], ref r[4]));
            return r;
        }

        static ZPAUDAccountYear Year(IObjectSpace os, ZPAUDAccountBook b, ushort year)
        {
            return os.FindObject<ZPAUDAccountYear>(CriteriaOperator.Parse("ZPAUDAccountBook.Oid=? && Year=?", b.Oid, year));
        }

        [Fact]
        public void J1_OpeningTheYearFromTheShellChecksTheTrialBalanceMonthByMonth()
        {
            var t = new TestApp();
            var os = t.NewObjectSpace();
            var b = Book(os, "账套A");
            Subject(os, b, 2020, "1001", "库存现金", 100, j1: 50);
            Subject(os, b, 2020, "2001", "短期借款", -100, d1: 30);
            Subject(os, b, 2020, "6001", "主营业务收入", 0, d1: 10);
            os.CommitChanges();
            Select(t, b);

            Assert.Contains("(1 objects)", t.RunLicensed("open ZPAUDAccountYear_ListView_KMDZ"));
            string shown = t.RunLicensed("open ZPAUDAccountYear_DetailView ZPAUDAccountBook.Oid='" + b.Oid + "' && Year=2020", "list");
            Assert.Contains("试算平衡校验结果", shown);

            var y = Year(t.NewObjectSpace(), b, 2020);
            Assert.Equal(EnumKJZD.KJZC00_OLD, y.KJZD);
            Assert.Equal(new[] { "1", "2", "3;4", "5", "6" }, new[] { y.ZC, y.FZ, y.QY, y.CB, y.SY });
            var months = y.ZPAUDAccountPHJYs.OrderBy(p => p.Month).ToList();
            Assert.Equal(13, months.Count);
            Assert.False(months[0].CY);
            Assert.True(months[1].CY);
            Assert.Equal(150m, months[1].ZC);
        }

        [Fact]
        public void J2_GetKJZDAnswersTheReportModuleFromTheYearRecordOrElseFromTheSubjectClasses()
        {
            var t = new TestApp();
            var os = t.NewObjectSpace();
            var b = Book(os, "账套A");
            Subject(os, b, 2020, "4101", "事业收入", 0);
            Subject(os, b, 2020, "5001", "事业支出", 0);
            os.CommitChanges();
            Select(t, b);

            // No year record yet: the standard is read from the first-level subjects.
            Assert.Equal(EnumKJZD.KJZD2007X, Ask(EnumDll.TotalVoucher, "Get_KJZD")[0]);
            Assert.Equal(EnumKJZD.KJZD2007X, Ask(EnumDll.Module_Client_XypMsg, "Get_KJZD")[0]);

            var y = os.CreateObject<ZPAUDAccountYear>();
            y.ZPAUDAccountBook = b;
            y.Year = 2020;
            y.KJZD = EnumKJZD.KJZZ_OLD;
            os.CommitChanges();
            Assert.Equal(EnumKJZD.KJZZ_OLD, Ask(EnumDll.TotalVoucher, "Get_KJZD")[0]);
        }

        [Fact]
        public void J2_SubjectClassesFollowTheAccountingStandardOfTheYearsBook()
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

            Ask((EnumDll)89, "Year_JYPro", os.GetObject(b), (ushort)2020, false, false);
            var y = Year(t.NewObjectSpace(), b, 2020);
            Assert.Equal(EnumKJZD.KJZD2007X, y.KJZD);
            Assert.Equal(new[] { "3", "5", "4" }, new[] { y.QY, y.CB, y.SY });
            Assert.Equal("3001", y.BNLYKMDM);
            Assert.Equal("本年利润", y.BNLYKMMC);

            Assert.Equal(EnumKJZD.KJZC00_OLD, Ask(EnumDll.TotalVoucher, "Get_KJZD")[0]);
            object[] r = Ask(EnumDll.TotalVoucher, "Get_JYYear_KMXX", b.Oid.ToString(), (ushort)2020);
            Assert.Equal(new object[] { "1", "5", "2", "3", "4" }, r);
            r = Ask((EnumDll)89, "Get_JYYear_BNLY", b.Oid.ToString(), (ushort)2020);
            Assert.Equal(new object[] { "4", "3001", "本年利润", null, null }, r);
        }

        [Fact]
        public void J2_AYearNotYetCheckedLeavesTheResultsAndAsksForTheCheck()
        {
            var t = new TestApp();
            var os = t.NewObjectSpace();
            var b = Book(os, "账套A");
            os.CommitChanges();

            object[] r = Ask(EnumDll.TotalVoucher, "Get_JYYear_KMXX", b.Oid.ToString(), (ushort)2019);
            Assert.All(r, Assert.Null);
            Assert.Contains("先执行年度数据校验", Shell.Out.ToString());
            Assert.False(ZPUtilsFun.ZP_GetObject(EnumDll.TotalVoucher, "HS", "SJBHS"));
        }

        [Fact]
        public void J4_OpeningBalanceAdjustmentMapsFirstLevelSubjectsToTheTemplateOnceAndNeedsATemplate()
        {
            var t = new TestApp();
            var os = t.NewObjectSpace();
            var b = Book(os, "账套A");
            var group = os.CreateObject<ZPPUBMBGroup>();
            b.ZPPUBMBGroup = group.Oid;
            var cash = Subject(os, b, 2020, "1001", "库存现金", 100);
            var sales = Subject(os, b, 2020, "6001", "主营业务收入", 0);
            var odd = Subject(os, b, 2020, "3131", "本年利润", 0);
            os.CommitChanges();
            Select(t, b);

            t.RunLicensed("open ZPAUDAccountYear_ListView_KMDZ", "select 1");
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
            group.ZPPUBSubjectTPLMaster = tpl;
            os.CommitChanges();

            t.RunLicensed("open ZPAUDAccountYear_ListView_KMDZ", "select 1");
            Assert.Contains("科目年初、方向调整", t.Run("do ZPAUDAccountYear_ListView_KMDZ_LVVC_NCTZ_SimpleAction") + Shell.Current.View.Caption);
            var check = t.NewObjectSpace();
            Assert.Equal(cashItem.Oid, check.GetObjectByKey<ZPAUDVoucherSubject>(cash.Oid).KMDZ.Oid);
            Assert.Equal(KmdzType.NAME, check.GetObjectByKey<ZPAUDVoucherSubject>(cash.Oid).KMDZTYPE);
            Assert.Equal(salesItem.Oid, check.GetObjectByKey<ZPAUDVoucherSubject>(sales.Oid).KMDZ?.Oid);
            Assert.Null(check.GetObjectByKey<ZPAUDVoucherSubject>(odd.Oid).KMDZ);
            Assert.True(Year(check, b, 2020).KMDZOK);
        }

        [Fact]
        public void J5_CancellingCrossYearSubjectAdjustmentFromTheBookToolsRestoresTheCodes()
        {
            var t = new TestApp();
            var os = t.NewObjectSpace();
            var b = Book(os, "账套A");
            var other = Book(os, "账套B");
            var s = Subject(os, b, 2020, "1001", "库存现金", 0);
            s.OldCode = "1001A";
            var o = Subject(os, other, 2020, "1002", "银行存款", 0);
            o.OldCode = "1002B";
            os.CommitChanges();
            Select(t, b);

            t.RunAnswering("y\n", "do ZPAUDAccountBookSelVC_Tools_SimpleAction QXKMKN");
            var check = t.NewObjectSpace();
            Assert.Equal("1001", check.GetObjectByKey<ZPAUDVoucherSubject>(s.Oid).OldCode);
            Assert.Equal("1002B", check.GetObjectByKey<ZPAUDVoucherSubject>(o.Oid).OldCode);
        }

        [Fact]
        public void J5_ImportingOpeningBalancesFromASheetSetsDebitMinusCreditAndClearsSubjectsNotInIt()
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
            System.IO.File.WriteAllText(file, "科目代码,年初余额借方,年初余额贷方\n1001,500,0\n2001,0,300\n");

            t.RunLicensed("open ZPAUDVoucherSubject_ListView_KMSZ_ZZPP Year=2020", "select 1", "do ZPAUDVoucherSubject_DKM_ExcelDR_singleChoiceAction 1",
                "set FileName " + file);
            t.RunAnswering("y\n", "accept");
            var check = t.NewObjectSpace();
            Assert.Equal(500m, check.GetObjectByKey<ZPAUDVoucherSubject>(cash.Oid).YE0);
            Assert.Equal(-300m, check.GetObjectByKey<ZPAUDVoucherSubject>(loan.Oid).YE0);
            Assert.Equal(0m, check.GetObjectByKey<ZPAUDVoucherSubject>(other.Oid).YE0);
        }

        [Fact]
        public void J6_CrossYearAdjustmentGivesAnEarlierYearsSubjectTheEndYearsCodeOfTheSameNameAndCanBeUndone()
        {
            var t = new TestApp();
            var os = t.NewObjectSpace();
            var b = Book(os, "账套A");
            b.CreateYear = 2019;
            b.AuditBeginYear = 2019;
            var old = Subject(os, b, 2019, "101", "现金", 10);
            var same = Subject(os, b, 2019, "2001", "短期借款", -10);
            Subject(os, b, 2020, "1001", "现金", 10);
            Subject(os, b, 2020, "2001", "短期借款", -10);
            os.CommitChanges();
            Select(t, b);

            Assert.Contains("(2 objects)", t.RunLicensed("open ZPAUDAccountKMKNTZ_ListView"));
            t.RunLicensed("open ZPAUDAccountKMKNTZ_DetailView ZPAUDAccountBook.Oid='" + b.Oid + "' && Year=2019");
            var check = t.NewObjectSpace();
            var header = check.FindObject<ZPAUDAccountKMKNTZ>(CriteriaOperator.Parse("ZPAUDAccountBook.Oid=? && Year=2019", b.Oid));
            Assert.Equal("1001", header.ZPAUDAccountKMKNTZItems.Single(i => i.Code == "101").TZCode);
            // Opening a header not yet adjusted rebuilds it and writes the codes at once.
            Assert.Equal(AccountInvestmentCategory.InvestedRelated, header.KMKNTZ);
            Assert.Equal("1001", check.GetObjectByKey<ZPAUDVoucherSubject>(old.Oid).OldCode);
            Assert.Equal("2001", check.GetObjectByKey<ZPAUDVoucherSubject>(same.Oid).OldCode);

            t.Run("do ZPAUDAccountKMKNTZDVVC_HFKMKT_simpleAction");
            Assert.Equal("101", t.NewObjectSpace().GetObjectByKey<ZPAUDVoucherSubject>(old.Oid).OldCode);
            t.Run("do ZPAUDAccountKMKNTZDVVC_GXKMKT_simpleAction");
            Assert.Equal("1001", t.NewObjectSpace().GetObjectByKey<ZPAUDVoucherSubject>(old.Oid).OldCode);
        }

        [Fact]
        public void J7_CounterpartsOfOneCompanyUnderDifferentSuffixesAreMergedAndTheMergeCanBeCancelled()
        {
            var t = new TestApp();
            var os = t.NewObjectSpace();
            var b = Book(os, "账套A");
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
            Assert.Equal(Get(c1).OldCode, Get(c2).OldCode);
            Assert.EndsWith("_1ZHB", Get(c1).OldCode);
            Assert.Equal(Get(c1).HBDWJC, Get(c2).HBDWJC);
            Assert.Equal(EnumAudHBDWBZ.NO, Get(c3).HBDWBZ);
            Assert.Equal("A03", Get(c3).OldCode);
            Assert.Equal("北京西", Get(c3).HBDWJC);

            t.RunLicensed("open ZPAUDAccountBook_ListView_Tools", "select 1");
            t.RunAnswering("y\n", "do ZPAUDAccountBookSelVC_Tools_SimpleAction QXHSKN");
            check = t.NewObjectSpace();
            Assert.Equal("A01", Get(c1).OldCode);
            Assert.Equal(EnumAudHBDWBZ.NO, Get(c2).HBDWBZ);
        }

        [Fact]
        public void J9_RollingToTheNextYearCarriesYearEndBalancesIntoMatchingCodesOnly()
        {
            var t = new TestApp();
            var os = t.NewObjectSpace();
            var b = Book(os, "账套A");
            b.AuditEndYear = 2021;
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
        public void J9_YearEndProfitTransferBooksAVoucherThatReversesTheProfitAndLossBalances()
        {
            var t = new TestApp();
            var os = t.NewObjectSpace();
            var b = Book(os, "账套A");
            Subject(os, b, 2020, "1001", "库存现金", 0, j1: 80);
            Subject(os, b, 2020, "3131", "本年利润", 0);
            Subject(os, b, 2020, "6001", "主营业务收入", 0, d1: 100).YEFX = EnumAudKMFX.贷;
            Subject(os, b, 2020, "6401", "主营业务成本", 0, j1: 20).YEFX = EnumAudKMFX.CostC;
            os.CommitChanges();
            Select(t, b);
            Ask((EnumDll)89, "Year_JYPro", os.GetObject(b), (ushort)2020, false, false);

            t.RunLicensed("open ZPAUDAccountYear_ListView_KMDZ", "select 1", "do ZPAUDAccountYear_ListView_KMDZ_LVVC_singleChoiceAction 3.7");
            var v = t.NewObjectSpace().GetObjects<ZPAUDVoucherMaster>().Cast<ZPAUDVoucherMaster>().Single();
            Assert.Equal("本年利润及利润分配结转", v.ReMark);
            Assert.Equal((ushort)31, v.Day);
            var lines = v.ZPAUDVoucherItems.ToList();
            Assert.Equal(80m, lines.Single(l => l.KMDM.Code == "3131").JEDF);
            Assert.Equal(100m, lines.Single(l => l.KMDM.Code == "6001").JEJF);
            Assert.Equal(20m, lines.Single(l => l.KMDM.Code == "6401").JEDF);
            Assert.Equal(3, lines.Count);
            Assert.Equal(100m, v.JHJ);
            Assert.True(v.JHPH);
        }

        [Fact]
        public void J11_TwoBookComparisonRefusesAMissingOrRepeatedBookAndThenTheUnlicensedRun()
        {
            var t = new TestApp();
            var os = t.NewObjectSpace();
            var a = Book(os, "账套A");
            var b = Book(os, "账套B");
            os.CommitChanges();
            Select(t, a);

            t.Run("new ZPAUD_DZTDB_SearchClass");
            var q = (ZPAUD_DZTDB_SearchClass)Shell.Current.View.CurrentObject;
            Assert.Equal(a.Oid, q.CXZPAUDAccountBook1.Oid);
            Assert.Contains("请选择账套!", t.Run("do ZPAUD_DZTDB_SearchClassVC_Search_SimpleAction"));
            t.Run("set CXZPAUDAccountBook2 " + a.Oid);
            Assert.Contains("两个账套不能一样!", t.Run("do ZPAUD_DZTDB_SearchClassVC_Search_SimpleAction"));
            t.Run("set CXZPAUDAccountBook2 " + b.Oid);
            Assert.False(q.DoSearch());
            Assert.Null(q.GetUow());
        }
    }
}
