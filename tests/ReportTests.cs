/*
 * Runs the report module's jobs end to end against one seeded audit project. Data builds a report
 * template, two years of subjects whose monthly balances are summed from a fixed voucher list, and
 * cash-flow categories, then makes the project and book current. Most tests then create the 2024
 * report set through ReportSet, drive views and actions through the TestApp command runner and
 * Shell, and read the lines back through Lines, keyed by statement letter and code such as "Z4".
 * Ask and AskAll call module functions through ZPUtilsFun.ZP_GetObject and fail the test when it
 * returns false. Every expected figure follows from the opening balances and vouchers in Data; for
 * example, cash and bank close 2024 at 2100 and 64700, so Z1 is 66800.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using DevExpress.ExpressApp;
using DevExpress.ExpressApp.Actions;
using DevExpress.ExpressApp.Editors;
using DevExpress.Xpo;
using pellavel.Module;
using pellavel.Module.Public;
using pellavel.Module.pub;
using Xunit;

namespace Audit.Tests
{
    /// <summary>The jobs of the report module (002), run as the program joins them.</summary>
    public class ReportTests
    {
        /// <summary>
        /// Commands are text lines for the TestApp runner. WS opens the unaudited screen of the
        /// 2024 set, and the Flow and Recalc actions are then run on that screen.
        /// </summary>
        const string WS = "open ZPPUBAUDZJBB_SearchClass_DetailView_WS End_Year=2024";
        /// <summary>
        /// Ends in a space so that a choice id can be appended, as in Flow + "3.1" or Flow +
        /// "SZBB".
        /// </summary>
        const string Flow = "do ZPPUBAUDZJBB_SearchClass_WS_DVVC_ReCal_SingleChoiceAction ";
        const string Recalc = "do ZPPUBAUDZJBB_SearchClass_WS_DVVC_RQYS_SimpleAction";

        /// <summary>
        /// What Data hands back. Lines maps keys such as "Z1" or "X3" to the seeded template lines,
        /// so tests can name a line by its statement and code.
        /// </summary>
        sealed class Seed
        {
            public AuditProject Project;
            public ZPAUDAccountBook Book;
            public Dictionary<string, ZPPUBReportTPL> Lines = new Dictionary<string, ZPPUBReportTPL>();
        }

        // statement, code, name, formula, side (0 借, 1 贷), kind (0 plain, 1 check), total
        static readonly object[][] Template =
        {
            new object[] { EnumReportType.Z, "1", "货币资金", "@账户(期末借方,库存现金|银行存款|)", 0, 0, 0 },
            new object[] { EnumReportType.Z, "2", "应收账款", "@账户(期末借方,应收账款|)", 0, 0, 0 },
            new object[] { EnumReportType.Z, "3", "固定资产", "1601", 0, 0, 0 },
            new object[] { EnumReportType.Z, "4", "资产总计", "Z1+Z2+Z3", 0, 1, 1 },
            new object[] { EnumReportType.Z, "5", "短期借款", "@账户(期末贷方,短期借款|)", 1, 0, 0 },
            new object[] { EnumReportType.Z, "6", "负债合计", "Z5", 0, 1, 2 },
            new object[] { EnumReportType.Z, "7", "实收资本", "4001", 1, 0, 0 },
            new object[] { EnumReportType.Z, "8", "未分配利润", "4104|6001|6401", 1, 0, 0 },
            new object[] { EnumReportType.Z, "9", "所有者权益合计", "Z7+Z8", 0, 1, 3 },
            new object[] { EnumReportType.Z, "10", "负债和所有者权益总计", "Z6+Z9", 0, 1, 4 },
            new object[] { EnumReportType.S, "1", "营业收入", "@账户(年贷,主营业务收入|)", 1, 0, 0 },
            new object[] { EnumReportType.S, "2", "营业成本", "6401", 0, 0, 0 },
            new object[] { EnumReportType.S, "3", "营业利润", "S1-S2", 0, 1, 0 },
            new object[] { EnumReportType.X, "1", "销售商品、提供劳务收到的现金", "L101", 0, 0, 0 },
            new object[] { EnumReportType.X, "2", "偿还债务支付的现金", "L202", 0, 0, 0 },
            new object[] { EnumReportType.X, "3", "经营活动产生的现金流量净额", "X1-X2", 0, 1, 5 },
        };

        // year, month, then subject code and signed amount (debit +, credit -) per voucher line
        static readonly object[][] Vouchers =
        {
            new object[] { 2023, 6, "1122", 800m, "6001", -800m },
            new object[] { 2023, 12, "6001", 800m, "4104", -800m },
            new object[] { 2024, 1, "1001", 500m, "6001", -500m },
            new object[] { 2024, 1, "6401", 200m, "1001", -200m },
            new object[] { 2024, 3, "1002", 20000m, "1122", -20000m },
            new object[] { 2024, 3, "2001", 5000m, "1002", -5000m },
            new object[] { 2024, 5, "1221", 100m, "1221", -100m, "6602", 50m, "6602", -50m },
            new object[] { 2024, 6, "1001", 800m, "1002", -300m, "6001", -500m },
        };

        /// <summary>
        /// A project and book (audit 2023-01 to 2024-12) with a template group, report template
        /// lines, subjects of 2023 and 2024 whose balances follow the vouchers, and cash-flow
        /// categories; the project and book are made current.
        /// </summary>
        static Seed Data(TestApp t)
        {
            // Every seed object is created in this one object space and committed together at the
            // end, so a test that uses a seed object in another space must first fetch it there
            // with GetObject.
            IObjectSpace os = t.NewObjectSpace();
            var s = new Seed();
            // The template group ties the report, subject and cash-flow masters together; the
            // project and book refer to it by Oid, not by reference.
            var master = os.CreateObject<ZPPUBReportTPLMaster>();
            var flows = os.CreateObject<ZPPUBXJLLMaster>();
            var group = os.CreateObject<ZPPUBMBGroup>();
            group.ZPPUBSubjectTPLMaster = os.CreateObject<ZPPUBSubjectTPLMaster>();
            group.ZPPUBReportTPLMaster = master;
            group.ZPPUBXJLLMaster = flows;
            s.Project = os.CreateObject<AuditProject>();
            s.Project.Name = "报表项目";
            s.Project.ZPPUBMBGroup = group.Oid;
            s.Book = os.CreateObject<ZPAUDAccountBook>();
            s.Book.Name = "报表账套";
            // The book refers to its project through the project's Oid written as a string.
            s.Book.ZPPUBDBCWCXOid = s.Project.Oid.ToString();
            s.Book.ZPPUBMBGroup = group.Oid;
            // The audit period spans 2023 and 2024 and ends in month 12, so the current-year set
            // is 2024 and its closing figures are December balances.
            s.Book.AuditBeginYear = 2023; s.Book.AuditBeginMonth = 1; s.Book.AuditBeginDay = 1;
            s.Book.AuditEndYear = 2024; s.Book.AuditEndMonth = 12; s.Book.AuditEndDay = 31;
            s.Book.CreateYear = 2023; s.Book.CurYear = 2024;
            foreach (object[] l in Template)
            {
                var tpl = os.CreateObject<ZPPUBReportTPL>();
                tpl.ZPPUBReportTPLMaster = master;
                tpl.ReportType = (EnumReportType)l[0];
                // Lines grows by one on each row, so SeqId follows template order: Z1 gets 1 and
                // X3 gets 16.
                tpl.SeqId = s.Lines.Count + 1;
                tpl.Code = (string)l[1];
                tpl.Name = (string)l[2];
                tpl.Kmmc = (string)l[3];
                // The side, kind and total columns are stored as plain ints and cast to their
                // enums here.
                tpl.FDC = (EnumReportFDC1)(int)l[4];
                tpl.ReportXMSX = (EnumReportXMSX)(int)l[5];
                tpl.ReportXMZC = (EnumReportXMZC)(int)l[6];
                // Adding an enum to a string uses the enum's name, so EnumReportType.Z with code
                // "10" gives the key "Z10".
                s.Lines[tpl.ReportType + tpl.Code] = tpl;
            }
            // Opening balances for 2023, with debit balances positive; liabilities and equity are
            // therefore negative. The dictionary is overwritten with each year's closing balances
            // at the end of the loop, so the 2024 subjects open where the 2023 ones closed.
            var opening = new Dictionary<string, decimal> { { "1001", 1000 }, { "1002", 50000 }, { "1122", 30000 }, { "1221", 0 }, { "1601", 100000 }, { "2001", -40000 }, { "4001", -100000 }, { "4104", -41000 }, { "6001", 0 }, { "6401", 0 }, { "6602", 0 } };
            // The same eleven codes exist in both years. Template formulas name these subjects
            // either by name or by code.
            var names = new Dictionary<string, string> { { "1001", "库存现金" }, { "1002", "银行存款" }, { "1122", "应收账款" }, { "1221", "其他应收款" }, { "1601", "固定资产" }, { "2001", "短期借款" }, { "4001", "实收资本" }, { "4104", "利润分配" }, { "6001", "主营业务收入" }, { "6401", "主营业务成本" }, { "6602", "管理费用" } };
            // The year is a ushort because it is stored in Year, Month and DateTime below. The
            // comparison with (int)v[0] works through numeric promotion.
            foreach (ushort year in new ushort[] { 2023, 2024 })
            {
                // Creates one subject per code for this year, keyed by code so each voucher line
                // can find its subject.
                var subjects = names.Keys.ToDictionary(c => c, c =>
                {
                    var sub = os.CreateObject<ZPAUDVoucherSubject>();
                    sub.ZPAUDAccountBook = s.Book; sub.Year = year; sub.Code = sub.OldCode = c; sub.Name = names[c]; sub.YE0 = opening[c];
                    return sub;
                });
                // Only the voucher rows of this year are posted into this year's subjects.
                foreach (object[] v in Vouchers.Where(v => (int)v[0] == year))
                {
                    var pz = os.CreateObject<ZPAUDVoucherMaster>();
                    // The voucher number is the row's 1-based position in the whole Vouchers
                    // table, so the June 2024 voucher is "8" in both the master and its items.
                    pz.OldPZH = (Array.IndexOf(Vouchers, v) + 1).ToString();
                    // Every voucher is dated the 15th of its row's month.
                    pz.JZDate = new DateTime(year, (int)v[1], 15);
                    // Reads code and amount pairs from index 2 onward. The items are numbered FLXH
                    // 1, 2, 3 in row order, because i / 2 gives 1, 2, 3 for i = 2, 4, 6.
                    for (int i = 2; i < v.Length; i += 2)
                    {
                        var item = os.CreateObject<ZPAUDVoucherItem>();
                        // The month is a boxed int, so it is unboxed as int before it is narrowed
                        // to ushort.
                        item.ZPAUDVoucherMaster = pz; item.ZPAUDAccountBook = s.Book; item.Year = year; item.Month = (ushort)(int)v[1]; item.Day = 15;
                        item.PZH = pz.OldPZH; item.FLXH = i / 2; item.PZZY = "凭证" + pz.OldPZH;
                        item.KMDM = subjects[(string)v[i]]; item.KMDMCode = (string)v[i];
                        decimal amount = (decimal)v[i + 1];
                        // A positive amount is a debit and is stored in JEJF. A negative amount is
                        // a credit and is stored, made positive, in JEDF.
                        item.JDFX = amount > 0;
                        if (amount > 0) item.JEJF = amount; else item.JEDF = -amount;
                        // Builds the name of the subject's monthly movement member, such as "J1"
                        // for a January debit or "D3" for a March credit. For example, voucher 3
                        // adds 500 to J1 of 1001 and 500 to D1 of 6001.
                        string side = (amount > 0 ? "J" : "D") + v[1];
                        // The member is read by name and cast to decimal, so every J1..J12 and
                        // D1..D12 member must hold a decimal.
                        item.KMDM.SetMemberValue(side, (decimal)item.KMDM.GetMemberValue(side) + Math.Abs(amount));
                    }
                }
                foreach (ZPAUDVoucherSubject sub in subjects.Values)
                {
                    // Running balance: YE(m) = YE(m-1) + J(m) - D(m). For 1001 in 2024 this gives
                    // 1000 at the start, 1300 in January (+500 -200), and 2100 from June on
                    // (+800).
                    decimal balance = sub.YE0;
                    for (int m = 1; m <= 12; m++)
                    {
                        balance += (decimal)sub.GetMemberValue("J" + m) - (decimal)sub.GetMemberValue("D" + m);
                        sub.SetMemberValue("YE" + m, balance);
                    }
                    // Carries this year's closing balance into next year's opening. For example,
                    // 1122 closes 2023 at 30800 (30000 + 800), which is the opening figure the
                    // tests expect on Z2.
                    opening[sub.Code] = balance;
                }
            }
            // Each category gives its code, its direction and the subject names it covers,
            // separated by commas. Category 101 takes inflows from income and receivables, 201
            // takes outflows to cost, and 202 takes outflows to loans.
            foreach (var c in new[] { Tuple.Create("101", CashFlowDirection.In, "主营业务收入,应收账款"), Tuple.Create("201", CashFlowDirection.Out, "主营业务成本"), Tuple.Create("202", CashFlowDirection.Out, "短期借款") })
            {
                var cat = os.CreateObject<CashFlowCategory>();
                cat.ZPPUBXJLLMaster = flows; cat.Code = c.Item1; cat.Name = "项目" + c.Item1; cat.XJLLDC = c.Item2; cat.DYKMMC = c.Item3;
            }
            os.CommitChanges();
            Ask(EnumDll.audZT, "AutoLJ_CWbook", s.Project.Oid, s.Book.Oid);
            return s;
        }

        /// <summary>
        /// Returns only the first of the five outputs. AskAll is used where a test needs the
        /// others.
        /// </summary>
        static object Ask(EnumDll dll, string funID, object p1 = null, object p2 = null, object p3 = null, object p4 = null, object p5 = null)
        {
            return AskAll(dll, funID, p1, p2, p3, p4, p5)[0];
        }

        /// <summary>The current year's report set, as the notes module asks for it.</summary>
        static Guid ReportSet(TestApp t) { return (Guid)Ask(EnumDll.audBS, "GetZJBBOid", t.NewObjectSpace()); }

        /// <summary>
        /// ToDictionary throws if two lines share a statement and code. That is why, after a
        /// duplicate Z1 line is added, the recalculation test reads the line by Oid instead.
        /// </summary>
        static Dictionary<string, AuditReport> Lines(IObjectSpace os, Guid set)
        {
            return os.GetObjectByKey<ZPPUBAUDZJBB_SearchClass>(set).ZPPUBAUDZJBBs.ToDictionary(l => l.ReportType + l.Code);
        }

        /// <summary>
        /// Uses a fresh object space, so the values read are the ones committed, not those of a
        /// space a test is still editing.
        /// </summary>
        static Dictionary<string, AuditReport> Lines(TestApp t, Guid set) { return Lines(t.NewObjectSpace(), set); }

        /// <summary>An unposted adjusting entry of the current book's end period: template line, debit, credit per line.</summary>
        static ZPPUBAUDTZFLMaster Entry(IObjectSpace os, Seed s, EnumAUDTZFLType type, params object[] lines)
        {
            var m = os.CreateObject<ZPPUBAUDTZFLMaster>();
            m.AUDTZFLType = type;
            // The arguments come in threes (template key, debit, credit); a count that is not a
            // multiple of three runs past the end. The entry is left uncommitted for the caller to
            // commit.
            for (int i = 0; i < lines.Length; i += 3)
            {
                var item = os.CreateObject<ZPPUBAUDTZFLItem>();
                item.ZPPUBAUDTZFLMaster = m;
                // The seed's template line belongs to Data's object space, so it is brought into
                // os before it is linked.
                item.ZPPUBReportTPLZC1 = os.GetObject(s.Lines[(string)lines[i]]);
                item.JEJF = (decimal)lines[i + 1];
                item.JEDF = (decimal)lines[i + 2];
            }
            return m;
        }

        /// <summary>
        /// The current view must be a list view; otherwise the cast throws.
        /// </summary>
        static List<T> Shown<T>() { return ((ListView)Shell.Current.View).Objects.Cast<T>().ToList(); }

        /// <summary>
        /// Gives the share as a percentage rounded to 8 places, the precision the assertions
        /// compare at. A total of zero throws DivideByZeroException.
        /// </summary>
        static decimal Pct(decimal part, decimal total) { return Math.Round(part * 100 / total, 8); }

        [Fact]
        public void GetZJBBOidMakesTheYearsReportSetOnce_WithBalancedStatementsReadFromTheBook()
        {
            var t = new TestApp();
            Data(t);

            Guid set = ReportSet(t);

            // A second call returns the same Oid and leaves only one set in storage.
            Assert.Equal(set, ReportSet(t));
            Assert.Single(t.NewObjectSpace().GetObjects<ZPPUBAUDZJBB_SearchClass>(null));
            t.RunLicensed(WS);
            var shown = (ZPPUBAUDZJBB_SearchClass)Shell.Current.View.CurrentObject;
            Assert.Equal(set, shown.Oid);
            // Each count matches the template rows of its statement: 10 balance-sheet lines, 3
            // income lines and 3 cash-flow lines.
            Assert.Equal(new[] { 10, 3, 3 }, new[] { shown.SearchClassResultZC.Count, shown.SearchClassResultLR.Count, shown.SearchClassResultXJLL.Count });
            var l = Lines(t, set);
            // Z8 traced: 4104 at -41800, 6001 at -1000 and 6401 at 200 give -42600, shown as 42600
            // on a credit-side line. Z10 = Z6 + Z9 = 35000 + 100000 + 42600 = 177600, which equals
            // Z4.
            Assert.Equal(new decimal[] { 66800, 10800, 100000, 177600, 35000, 42600, 177600 }, new[] { "Z1", "Z2", "Z3", "Z4", "Z5", "Z8", "Z10" }.Select(k => l[k].QMWS));
            // The opening column holds the 2023 closing balances: Z1 = 1000 + 50000, and Z4 =
            // 51000 + 30800 + 100000 = 181800.
            Assert.Equal(new decimal[] { 51000, 30800, 181800, 40000, 41800, 181800 }, new[] { "Z1", "Z2", "Z4", "Z5", "Z8", "Z10" }.Select(k => l[k].NCWS));
            // Income statement: this year's amounts, and the prior year's in the opening column.
            Assert.Equal(new decimal[] { 1000, 800, 200, 800, 800 }, new[] { l["S1"].QMWS, l["S1"].NCWS, l["S2"].QMWS, l["S3"].QMWS, l["S3"].NCWS });
            // Without any import, the reported columns SBNC and SBQM repeat the unaudited ones on
            // every line.
            Assert.True(l.Values.All(x => x.SBNC == x.NCWS && x.SBQM == x.QMWS));
        }

        [Fact]
        public void RecalculationPostsUnpostedEntriesByTypeAndSide_WithoutStacking_AndStopsOnDuplicateLines()
        {
            var t = new TestApp();
            Seed s = Data(t);
            Guid set = ReportSet(t);
            IObjectSpace os = t.NewObjectSpace();
            // Moves 1000 between two lines: a debit to fixed assets and a credit to short-term
            // loans.
            ZPPUBAUDTZFLMaster entry = Entry(os, s, EnumAUDTZFLType.QMZBCY, "Z3", 1000m, 0m, "Z5", 0m, 1000m);
            // This entry is a depreciation adjustment; it lands in QMZXTZ as -300, not in QMZBCY.
            Entry(os, s, EnumAUDTZFLType.本年计提折旧Z, "Z3", 0m, 300m);
            // This entry is already posted (AUDTZFLOK = Yes), and its 5000 appears in none of the
            // results.
            Entry(os, s, EnumAUDTZFLType.QMZBCY, "Z3", 5000m, 0m).AUDTZFLOK = EnumXAFYesNo.Yes;
            os.CommitChanges();

            // Fetching the book data again is licence-gated: refused, nothing posted.
            Assert.Contains("权限不足，不能执行此功能", t.RunLicensed(WS, Flow + "1"));
            Assert.Equal(100000m, Lines(t, set)["Z3"].QMOK);

            // The recalculation runs twice, yet the figures below equal a single run, so each run
            // replaces what the previous one posted.
            t.Run(Recalc, Recalc);
            var l = Lines(t, set);
            // 100000 + 1000 - 300 = 100700.
            Assert.Equal(new decimal[] { 1000, -300, 100700 }, new[] { l["Z3"].QMZBCY, l["Z3"].QMZXTZ, l["Z3"].QMOK });
            // On a credit-side line a credit raises the figure: 35000 + 1000 = 36000.
            Assert.Equal(new decimal[] { 1000, 36000 }, new[] { l["Z5"].QMZBCY, l["Z5"].QMOK });

            // A second line of the same statement and code stops the recalculation before any line changes.
            entry.ZPPUBAUDTZFLItems.Single(i => i.JEJF == 1000).JEJF = 2000;
            // Adds a second Z1 line to the same set.
            var dup = os.CreateObject<AuditReport>();
            dup.ZPPUBAUDZJBB_SearchClass = os.GetObjectByKey<ZPPUBAUDZJBB_SearchClass>(set);
            dup.ZPPUBReportTPL = os.GetObject(s.Lines["Z1"]);
            os.CommitChanges();
            Assert.Contains("报表行次重复：Z^1", t.Run(Recalc));
            // The line is read by key because Lines would throw on the duplicate; it still holds
            // the figure from the earlier run.
            Assert.Equal(1000m, t.NewObjectSpace().GetObjectByKey<AuditReport>(l["Z3"].Oid).QMZBCY);
        }

        [Fact]
        public void ExcelImportReadsReportFiguresByNormalisedNames_KeptThroughRecalculation_SZBBSetsThemToTheBook()
        {
            var t = new TestApp();
            Data(t);
            Guid set = ReportSet(t);
            // A unique file name keeps runs from colliding in the shared temp folder.
            string csv = Path.Combine(Path.GetTempPath(), "audit-import-" + Guid.NewGuid().ToString("N") + ".csv");
            File.WriteAllLines(csv, new[] { "资产负债表,,,", "项目,行次,年初数,期末数", "一、货币资金,1,51100,66900", "应收帐款,2,\"31,000\",10500", "短期借款：,5,40000,36000", "其它,9,1,2" }, Encoding.UTF8);
            try
            {
                // Fills the import dialog's fields and then accepts it.
                t.RunLicensed(WS, Flow + "DRXLS", "set FileName " + csv, "set ReportType Z", "set ClearQC Yes", "accept");
            }
            finally
            {
                // The delete sits in finally, so the file is removed even when the run throws.
                File.Delete(csv);
            }

            var l = Lines(t, set);
            Assert.Equal(EnumXAFYesNo.Yes, t.NewObjectSpace().GetObjectByKey<ZPPUBAUDZJBB_SearchClass>(set).ReadSBOK);
            Assert.Equal(new decimal[] { 51100, 66900, 31000, 10500, 36000 }, new[] { l["Z1"].SBNC, l["Z1"].SBQM, l["Z2"].SBNC, l["Z2"].SBQM, l["Z5"].SBQM });
            // The unaudited columns are untouched by the import. Lines absent from the file keep
            // their unaudited figures in SBNC (Z7 at 100000), and Z9 keeps 141800 = 100000 +
            // 41800.
            Assert.Equal(new decimal[] { 30800, 10800, 100000, 141800 }, new[] { l["Z2"].NCWS, l["Z2"].QMWS, l["Z7"].SBNC, l["Z9"].SBNC });

            t.Run(Recalc);
            // A recalculation keeps the imported figure.
            Assert.Equal(31000m, Lines(t, set)["Z2"].SBNC);

            t.Run(Flow + "SZBB");
            l = Lines(t, set);
            // SZBB sets the reported figures back to the book's: 30800, 10800 and 35000.
            Assert.Equal(new decimal[] { 30800, 10800, 35000 }, new[] { l["Z2"].SBNC, l["Z2"].SBQM, l["Z5"].SBQM });
        }

        [Fact]
        public void ExcelImportOfAnEquitySheetReadsSixColumnsFromTheFirstValueColumn()
        {
            var t = new TestApp();
            Seed s = Data(t);
            IObjectSpace os = t.NewObjectSpace();
            // Adds an equity-sheet line to the same master before the set is made, so that the set
            // contains Q1.
            var q = os.CreateObject<ZPPUBReportTPL>();
            q.ZPPUBReportTPLMaster = os.GetObject(s.Lines["Z1"].ZPPUBReportTPLMaster);
            q.ReportType = EnumReportType.Q; q.SeqId = s.Lines.Count + 1; q.Code = "1"; q.Name = "本年年初余额";
            os.CommitChanges();
            Guid set = ReportSet(t);
            string csv = Path.Combine(Path.GetTempPath(), "audit-import-" + Guid.NewGuid().ToString("N") + ".csv");
            // After the name column come six value columns, from 实收资本 to 预算.
            File.WriteAllLines(csv, new[] { "所有者权益变动表,,,,,,", "项目,实收资本,资本公积,盈余公积,未分配利润,合计,预算", "本年年初余额,1,2,3,4,5,6" }, Encoding.UTF8);
            try
            {
                t.RunLicensed(WS, Flow + "DRXLS", "set FileName " + csv, "set ReportType Q", "set ClearQC Yes", "accept");
            }
            finally
            {
                File.Delete(csv);
            }

            AuditReport l = Lines(t, set)["Q1"];
            // The six values land in order on NCWS, SBNC, QMWS, SBQM, SYZQYHJ and QYQMYS.
            Assert.Equal(new decimal[] { 1, 2, 3, 4, 5, 6 }, new[] { l.NCWS, l.SBNC, l.QMWS, l.SBQM, l.SYZQYHJ, l.QYQMYS });
        }

        [Fact]
        public void OpeningDifferenceEntryBringsAuditedFiguresToTheReport_ReplacedOnRerun_NoneWithoutDifference()
        {
            var t = new TestApp();
            Data(t);
            Guid set = ReportSet(t);
            IObjectSpace os = t.NewObjectSpace();
            var l = Lines(os, set);
            // The reported openings are set above the unaudited ones, Z3 by 1000 and Z7 by 400.
            // ReadSBOK marks the set as having reported figures.
            l["Z3"].SBNC = 101000;
            l["Z7"].SBNC = 100400;
            os.GetObjectByKey<ZPPUBAUDZJBB_SearchClass>(set).ReadSBOK = EnumXAFYesNo.Yes;
            os.CommitChanges();

            Assert.Contains("current view: ZPPUBAUDTZFLMaster_DetailView", t.RunLicensed(WS, Flow + "3.1"));
            var entry = (ZPPUBAUDTZFLMaster)Shell.Current.View.CurrentObject;
            Assert.Equal(EnumAUDTZFLType.QCZBCY, entry.AUDTZFLType);
            Assert.Equal("期初账表差异调整分录：2024", entry.ReMark);
            var items = entry.ZPPUBAUDTZFLItems.OrderBy(i => i.FLXH).ToList();
            // Creates one item per differing line, under the subject code its formula names (1601
            // for Z3 and 4001 for Z7).
            Assert.Equal(new[] { "1601", "4001" }, items.Select(i => i.KMDMCode));
            // The debit-side line takes its difference as a debit and the credit-side line as a
            // credit; the master's totals sum its items.
            Assert.Equal(new decimal[] { 1000, 0, 0, 400, 1000, 400 }, new[] { items[0].JEJF, items[0].JEDF, items[1].JEJF, items[1].JEDF, entry.JEJF, entry.JEDF });

            t.Run("close", Flow + "3.1", "close", Recalc);
            // After a rerun there is still one entry with two items, so the entry is replaced and
            // not added.
            Assert.Equal(2, t.NewObjectSpace().GetObjects<ZPPUBAUDTZFLMaster>(null).Single().ZPPUBAUDTZFLItems.Count);
            l = Lines(t, set);
            // After recalculation, the opening figures reach the reported ones.
            Assert.Equal(new decimal[] { 101000, 100400 }, new[] { l["Z3"].NCOK, l["Z7"].NCOK });

            // SZBB sets the reported figures back to the book's, which leaves no difference to
            // adjust.
            Assert.Contains("无差异，不需调整！", t.Run(Flow + "SZBB", Flow + "3.1"));
        }

        [Fact]
        public void PriorYearComparisonMakesLastYearsSetAndPairsItsClosingWithThisYearsOpening()
        {
            var t = new TestApp();
            Data(t);
            ReportSet(t);

            // Choice 61 creates the 2023 set and lists 16 rows, one per template line.
            Assert.Contains("view: ZPPUBAUDZJBBNCSDBFX_ListView (16 objects)", t.RunLicensed(WS, Flow + "61"));

            Assert.Equal(new ushort[] { 2023, 2024 }, t.NewObjectSpace().GetObjects<ZPPUBAUDZJBB_SearchClass>(null).Select(x => x.End_Year).OrderBy(y => y));
            var rows = Shown<PriorYearCompareLine>().ToDictionary(r => r.ZPPUBReportTPL.ReportType + r.ZPPUBReportTPL.Code);
            // The 2023 closing of Z2 (30800) equals the 2024 opening. The 2023 income on S1 (800)
            // pairs with S1's opening column.
            Assert.Equal(new decimal[] { 30800, 30800, 800, 800 }, new[] { rows["Z2"].SBNC, rows["Z2"].SN_SBQM, rows["S1"].SBNC, rows["S1"].SN_SBQM });
            Assert.All(rows.Values, r => Assert.Equal(r.SN_SBQM, r.SBNC));
        }

        [Fact]
        public void SubjectCheckListsSubjectsWithMovementsThatNoFormulaNames()
        {
            var t = new TestApp();
            Data(t);
            ReportSet(t);

            string output = t.RunLicensed(WS, Flow + "4");

            // The balance-sheet section comes before the income section, and each search below is
            // limited to its own section.
            int bs = output.IndexOf("1、缺少资产负债科目"), pl = output.IndexOf("2、缺少损益类科目");
            Assert.True(bs >= 0 && pl > bs);
            // 1221 moved in May, 100 each way, yet no formula names it; 6602 is the same with 50
            // and shows in the income section.
            Assert.Contains("其他应收款", output.Substring(bs, pl - bs));
            Assert.Contains("管理费用", output.Substring(pl));
            // Subjects that some formula names appear nowhere in the output.
            foreach (string covered in new[] { "库存现金", "银行存款", "应收账款", "短期借款", "主营业务收入" })
                Assert.DoesNotContain(covered, output);
        }

        [Fact]
        public void TrialBalanceCheckSetsLedgerClassTotalsBesideTheStatementTotals_OnceTheYearIsChecked()
        {
            var t = new TestApp();
            Data(t);
            ReportSet(t);
            // The check is refused until the ledger's year check has run.
            Assert.Contains("先执行年度数据校验", t.RunLicensed(WS, Flow + "5"));

            // Selecting the book and opening its years runs the ledger's year check (module 005).
            t.RunLicensed("open ZPAUDAccountBook_ListView_Tools", "select 1", "do ZPAUDAccountBookSelVC_SimpleAction", "open ZPAUDAccountYear_ListView_KMDZ");
            // Eight rows, keyed below by row kind.
            Assert.Contains("view: ZPPUBAUDZZBBPHJY_ListView (8 objects)", t.RunLicensed(WS, Flow + "5"));

            var rows = Shown<TrialBalanceLine>().ToDictionary(r => r.AudZZBBPHJY);
            Func<EnumAudZZBBPHJY, decimal[]> row = k => new[] { rows[k].ZZNC, rows[k].ZZNM, rows[k].BBNC, rows[k].BBNM };
            // The ledger's asset totals equal the statement's Z4 at both ends of the year.
            Assert.Equal(new decimal[] { 181800, 177600, 181800, 177600 }, row(EnumAudZZBBPHJY.资产));
            Assert.Equal(new decimal[] { 40000, 35000, 40000, 35000 }, row(EnumAudZZBBPHJY.负债));
            // Ledger equity is 100000 (4001) + 41800 (4104) = 141800 at both ends. Profit and loss
            // is 800 = 1000 income - 200 cost at the end, and none at the start.
            Assert.Equal(new decimal[] { 141800, 141800, 0, 800 }, new[] { rows[EnumAudZZBBPHJY.净资产].ZZNC, rows[EnumAudZZBBPHJY.净资产].ZZNM, rows[EnumAudZZBBPHJY.损益].ZZNC, rows[EnumAudZZBBPHJY.损益].ZZNM });
            // The statement's equity total stands in the net-asset row, beside the ledger's equity.
            Assert.Equal(new decimal[] { 141800, 142600, 0, 0 }, new[] { rows[EnumAudZZBBPHJY.净资产].BBNC, rows[EnumAudZZBBPHJY.净资产].BBNM, rows[EnumAudZZBBPHJY.损益].BBNC, rows[EnumAudZZBBPHJY.损益].BBNM });
            // Liabilities plus equity plus profit: 40000 + 141800 = 181800 at the start, and 35000
            // + 141800 + 800 = 177600 at the end.
            Assert.Equal(new decimal[] { 181800, 177600, 181800, 177600 }, row(EnumAudZZBBPHJY.负债加收入));
            // With these figures the totals row is zero in every column.
            Assert.Equal(new decimal[] { 0, 0, 0, 0 }, row(EnumAudZZBBPHJY.资产负债总计));
        }

        [Fact]
        public void AuditedStructureListSharesLinesOfTheirSectionTotal_AndRecalculatesFromTheList()
        {
            var t = new TestApp();
            Seed s = Data(t);
            IObjectSpace os = t.NewObjectSpace();
            // The entry is committed before the set is made, and the audited figure of 101000
            // below holds without a Recalc run.
            Entry(os, s, EnumAUDTZFLType.QMZBCY, "Z3", 1000m, 0m, "Z5", 0m, 1000m);
            os.CommitChanges();
            ReportSet(t);

            // Choice Z1 opens the audited balance sheet.
            t.RunLicensed(WS, "do ZPPUBAUDZJBB_SearchClass_WS_DVVC_BBFX_SingleChoiceAction Z1");

            Assert.Equal("比较百分比_资产负债表(已审)", Shell.Current.View.Caption);
            var rows = Shown<AuditReportRatio>().ToDictionary(r => r.ReportType + r.ZPPUBReportTPL.Code);
            Assert.Equal(10, rows.Count);
            // SNS holds the opening figure of 100000, and BNS the audited closing figure of
            // 101000.
            Assert.Equal(new decimal[] { 100000, 101000 }, new[] { rows["Z3"].SNS, rows["Z3"].BNS });
            // 178600 = 177600 + 1000, the audited asset total.
            Assert.Equal(Pct(101000, 178600), Math.Round(rows["Z3"].BNSBFB, 8));
            // Opening shares are taken against the opening asset total of 181800.
            Assert.Equal(Pct(30800, 181800), Math.Round(rows["Z2"].SNSBFB, 8));
            // Lines after the assets total are shares of liabilities and equity.
            Assert.Equal(Pct(36000, 178600), Math.Round(rows["Z5"].BNSBFB, 8));

            // The stored share is zeroed so that the list action has something to restore. The
            // selection is 1-based, hence the + 1, and the "y" answers the action's question.
            Guid fixedAssets = rows["Z3"].Oid;
            IObjectSpace edit = t.NewObjectSpace();
            edit.GetObjectByKey<AuditReportRatio>(fixedAssets).BNSBFB = 0;
            edit.CommitChanges();
            t.RunAnswering("y\n", "select " + (Shown<AuditReportRatio>().FindIndex(r => r.Oid == fixedAssets) + 1), "do ZPPUBAUDZJBBFX_LVVC_singleChoiceAction 0");
            Assert.Equal(Pct(101000, 178600), Math.Round(t.NewObjectSpace().GetObjectByKey<AuditReportRatio>(fixedAssets).BNSBFB, 8));
        }

        [Fact]
        public void MultiYearAnalysisFromTheBookToolsRecalculatesEachYearOnce_WithCashFlowLinesAndRatios()
        {
            var t = new TestApp();
            Data(t);
            Guid current = ReportSet(t);
            // Fills the 2024 cash-flow lines before the book tool runs.
            Ask(EnumDll.audBS, "XJLL_Make", (ushort)2024);

            t.RunLicensed("open ZPAUDAccountBook_ListView_Tools", "select 1");
            t.RunAnswering("y\n", "do ZPAUDAccountBookSelVC_Tools_SimpleAction 6");

            var sets = t.NewObjectSpace().GetObjects<ZPPUBAUDZJBB_SearchClass>(null).OrderBy(x => x.End_Year).ToList();
            Assert.Equal(new ushort[] { 2023, 2024 }, sets.Select(x => x.End_Year));
            // The existing 2024 set is kept, and a 2023 set is added.
            Assert.Equal(current, sets[1].Oid);
            var l = Lines(t, current);
            // X1 holds category 101 inflows (20000 + 1000), X2 the loan repayment of 5000, and X3
            // = 21000 - 5000.
            Assert.Equal(new decimal[] { 21000, 5000, 16000 }, new[] { l["X1"].QMWS, l["X2"].QMWS, l["X3"].QMWS });
            Assert.Equal(181800m, Lines(t, sets[0].Oid)["Z4"].QMWS);
            var ratios = t.NewObjectSpace().GetObjects<AuditReportRatio>(null);
            // 26 ratio rows across the two years.
            Assert.Equal(26, ratios.Count);
            Func<ushort, string, decimal> share = (y, k) => Math.Round(ratios.Single(r => r.End_Year == y && r.ReportType + r.ZPPUBReportTPL.Code == k).BNSBFB, 8);
            Assert.Equal(Pct(51000, 181800), share(2023, "Z1"));
            // The cash-flow share is taken against the net 16000 on X3, so X1 exceeds 100%.
            Assert.Equal(Pct(21000, 16000), share(2024, "X1"));
        }

        [Fact]
        public void CashFlowAnalysisSplitsCashVouchersIntoCategories_AndTheYearAndMonthChecksBalance()
        {
            var t = new TestApp();
            Seed s = Data(t);
            ReportSet(t);

            Assert.Contains("current view: ZPPUBAUDXJLL_DetailView", t.RunLicensed(WS, Flow + "2.1"));

            var inflow = (CashFlowReport)Shell.Current.View.CurrentObject;
            Assert.Equal(CashFlowDirection.In, inflow.JDFX);
            var items = inflow.ZPPUBAUDXJLLItems.ToDictionary(i => i.KMDM);
            // Only the subjects that cash vouchers hit on the other side appear: 1122 in March,
            // and 6001 in January and June.
            Assert.Equal(new[] { "1122", "6001" }, items.Keys.OrderBy(k => k));
            // The 6001 figure is 500 + 500 from two vouchers, counted in FLTJ.
            Assert.Equal(new decimal[] { 20000, 1000, 2 }, new decimal[] { items["1122"].JE, items["6001"].JE, items["6001"].FLTJ });
            // Both subjects map to category 101, whose subject names cover both.
            Assert.True(items.Values.All(i => i.ZPPUBXJLL != null && i.ZPPUBXJLL.Code == "101"));
            // A voucher with cash on both sides counts its net inflow only.
            CashFlowVoucherLine netted = inflow.ZPPUBAUDXJLLDJDDs.Single(d => d.Month == 6);
            // In June, 800 goes into 1001 and 300 out of 1002, a net of 500 against the 500 income
            // line; both amount fields hold 500.
            Assert.Equal(new decimal[] { 500, 500 }, new[] { netted.BFJE, netted.CFJE });

            string check = t.Run("do ZPPUBAUDXJLL_DVVC_TJBD_singleChoiceAction 2");
            // Traced: inflow 20000 + 1000; outflow 200 + 5000; cash debits 500 + 20000 + 800 =
            // 21300; cash credits 200 + 5000 + 300 = 5500; and 15800 - (21300 - 5500) = 0.
            foreach (string part in new[] { "流入:21000", "流出:5200", "现金净流入(流入-流出):15800", "现金科目借方合计:21300", "现金科目贷方合计:5500", "核对结果(净流入-科目借贷差):0" })
                Assert.Contains(part, check);
            t.Run("do ZPPUBAUDXJLL_DVVC_TJBD_singleChoiceAction 3");
            var months = Shown<CashFlowCheckMonthly>();
            Assert.Equal(12, months.Count);
            Assert.All(months, m => Assert.Equal(0m, m.CheckResult));
            // January has 500 in and 200 out; June has 500 in and nothing out.
            Assert.Equal(new decimal[] { 500, 200, 500, 0 }, new[] { months[0].CashInflow, months[0].CashOutflow, months[5].CashInflow, months[5].CashOutflow });

            // Rebuilding the lines stops midway at a cash voucher whose other line lacks its subject: the lines built before stay.
            var lines = inflow.ZPPUBAUDXJLLDJDDs.Select(d => d.Oid).OrderBy(o => o).ToList();
            // Adds a February voucher with a 300 cash debit to 1001 and a credit line that has no
            // subject.
            IObjectSpace os = t.NewObjectSpace();
            var pz = os.CreateObject<ZPAUDVoucherMaster>();
            pz.OldPZH = "9"; pz.JZDate = new DateTime(2024, 2, 15);
            foreach (bool debit in new[] { true, false })
            {
                var item = os.CreateObject<ZPAUDVoucherItem>();
                item.ZPAUDVoucherMaster = pz; item.ZPAUDAccountBook = os.GetObject(s.Book); item.Year = 2024; item.Month = 2; item.Day = 15; item.PZH = "9"; item.JDFX = debit;
                if (debit) { item.KMDM = os.GetObjects<ZPAUDVoucherSubject>(null).Single(k => k.Year == 2024 && k.Code == "1001"); item.KMDMCode = "1001"; item.JEJF = 300; }
                else item.JEDF = 300;
            }
            os.CommitChanges();
            t.Run("close");
            // The rebuild throws, and the "y" answers its confirmation.
            Assert.NotNull(Record.Exception(() => t.RunAnswering("y\n", "do ZPPUBAUDXJLL_DVVC_DJDD_SimpleAction")));
            // The set of line Oids, sorted, is unchanged.
            Assert.Equal(lines, t.NewObjectSpace().GetObjectByKey<CashFlowReport>(inflow.Oid).ZPPUBAUDXJLLDJDDs.Select(d => d.Oid).OrderBy(o => o));

            // A working paper of 2023 asks for the sums of a category's items of the year it names.
            GVar.SVar.CaclEndYear = 2023;
            // The year argument "2024" overrides the 2023 set in GVar, giving 21000 for category
            // 101.
            Assert.Equal(21000m, decimal.Parse((string)Ask(EnumDll.ModulepubBB, "GetXJLLValue", "101", EnumBDSDTCal.年, "2024", "", "")));
            // Here the year is given inside the formula, "N2024", under the monthly calculation.
            Assert.Equal(5000m, decimal.Parse((string)Ask(EnumDll.ModulepubBB, "GetXJLLValue", "202,N2024", EnumBDSDTCal.月, "", "", "")));
        }

        [Fact]
        public void GetHYBBValueReadsTheNamedFieldOfALineInTheYearTheFormulaNames()
        {
            var t = new TestApp();
            Data(t);
            ReportSet(t);
            // Creates the 2023 set so that formulas can read the year before.
            Ask(EnumDll.audBS, "GetZJBBOidYear", t.NewObjectSpace(), (ushort)2023);
            // The function returns the value as a string, which is parsed here.
            Func<string, EnumBDSDTCal, string, string, decimal> value = (f, cal, y, m) => decimal.Parse((string)Ask(EnumDll.audBS, "GetHYBBValue", f, cal, y, m, ""));

            Assert.Equal(177600m, value("期末未审数,Z,4", EnumBDSDTCal.年, "2024", ""));
            // N-1 reads the 2023 S1 income of 800.
            Assert.Equal(800m, value("期末未审数,S,1,N-1", EnumBDSDTCal.月, "", "12"));
            // N2023 reads the 2023 opening of Z2, which is the 30000 set in Data.
            Assert.Equal(30000m, value("年初未审数,Z,2,N2023", EnumBDSDTCal.月, "", "12"));
            // A missing line gives 0 and writes a message.
            Assert.Equal(0m, value("期末未审数,Z,99", EnumBDSDTCal.年, "2024", ""));
            Assert.Contains("不存在行次：Z->99", Shell.Out.ToString());

            // Y-1 in January reads December of the year before.
            GVar.SVar.CaclEndYear = 2024; GVar.SVar.CaclEndMonth = 1;
            // 181800 is the 2023 closing of Z4.
            Assert.Equal(181800m, value("期末未审数,Z,4,Y-1", EnumBDSDTCal.年, "2024", ""));
        }

        [Fact]
        public void QuickSettingsRaiseLaterYearsAndBudgets_OnlyOnTheBudgetList()
        {
            var t = new TestApp();
            Data(t);
            ReportSet(t);
            Ask(EnumDll.audBS, "GetZJBBOidYear", t.NewObjectSpace(), (ushort)2023);
            // Filtered to one name, the list shows that line in both sets.
            t.RunLicensed("open ZPPUBAUDZJBB_ListView_JY_YS ZPPUBReportTPL.Name='应收账款'");
            var rows = Shown<AuditReport>();
            AuditReport prior = rows.Single(r => r.End_Year == 2023), later = rows.Single(r => r.End_Year == 2024);

            // Ten percent applied from the 2023 row raises the 2024 row: 30800 × 1.1 = 33880, in
            // both QMWS and SBQM. The 2023 row is unchanged.
            t.Run("select " + (rows.IndexOf(prior) + 1), "do ZPPUBAUDZJBB_LVVC_PLSZ_SimpleAction 10");
            Assert.Equal(new decimal[] { 30800, 33880, 33880 }, new[] { prior.QMWS, later.QMWS, later.SBQM });

            t.Run("select " + (rows.IndexOf(later) + 1), "do ZPPUBAUDZJBB_LVVC_PLYSSZ_SimpleAction 5");
            // Five percent on the 2024 budget: 33880 × 1.05 = 35574, in QYQMYS and SYZQYHJ. The
            // 2023 budget stays at 0.
            Assert.Equal(new decimal[] { 35574, 35574, 0 }, new[] { later.QYQMYS, later.SYZQYHJ, prior.QYQMYS });

            // The plain list offers no active budget action.
            Assert.Contains("no active action", t.RunLicensed("open ZPPUBAUDZJBB_ListView ZPPUBReportTPL.Name='应收账款'", "select 1", "do ZPPUBAUDZJBB_LVVC_PLYSSZ_SimpleAction 5"));
        }

        [Fact]
        public void Licence_ReportMenuAndSetListStayRefused_TheNotesOfASetStillOpen()
        {
            var t = new TestApp();
            Data(t);
            var module = t.App.Modules.OfType<zperpaudBBModule>().First();

            // The call returns true even though no view opens and no set is made.
            Assert.True(module.ZPRun_NAV(null, "", "ZPPUBAUDZJBB_SearchClass_DetailView_WS", AppEnumViewSSMK.账套视图, null, null, null, null));
            Assert.Null(Shell.Current);
            Assert.Empty(t.NewObjectSpace().GetObjects<ZPPUBAUDZJBB_SearchClass>(null));
            Assert.Contains("账套使用未注册授权或已经到期", Shell.Out.ToString());

            ReportSet(t);
            Assert.Contains("权限不足，不能执行此功能", t.RunLicensed(WS, "do ZPPUBAUDZJBB_SearchClass_WS_DVVC_ZSBB_SimpleAction"));
            // The audited screen offers its two actions, which the same check refuses.
            string ys = t.RunLicensed("open ZPPUBAUDZJBB_SearchClass_DetailView_YS End_Year=2024", "do ZPPUBAUDZJBB_SearchClass_YS_DVVC_YS_RQTZ_SimpleAction", "do ZPPUBAUDZJBB_SearchClass_YS_DVVC_ZSBB_SimpleAction");
            // Splitting on the message gives one more piece than the number of times it occurs, so
            // this counts two refusals.
            Assert.Equal(2, ys.Split(new[] { "权限不足，不能执行此功能" }, StringSplitOptions.None).Length - 1);
            Assert.Contains("current view: ZPPUBAUDFZ_ListView_BN", t.RunLicensed("open ZPPUBAUDZJBB_SearchClass_ListView", "select 1", "do ZPPUBAUDZJBB_SearchClass_LVVC_FZ_SimpleAction"));

            // The refused path leaves one set, keeps the list open, and leaves the current book
            // Oid empty.
            string output = t.Run("close", "do ZPPUBAUDZJBB_SearchClass_LVVC_singleChoiceAction 6", "do ZPPUBAUDZJBB_SearchClass_LVVC_WS_SimpleAction");
            Assert.Contains("账套使用未注册授权或已经到期", output);
            Assert.Single(t.NewObjectSpace().GetObjects<ZPPUBAUDZJBB_SearchClass>(null));
            Assert.Equal("ZPPUBAUDZJBB_SearchClass_ListView", Shell.Current.View.Id);
            Assert.Equal(Guid.Empty, GVar.SVar.CurrentZPAUDAccountBookOid);
        }

        [Fact]
        public void UnauditedStructureListShowsUnauditedFigures_AfterTheAuditedOne()
        {
            var t = new TestApp();
            Seed s = Data(t);
            IObjectSpace os = t.NewObjectSpace();
            Entry(os, s, EnumAUDTZFLType.QMZBCY, "Z3", 1000m, 0m, "Z5", 0m, 1000m);
            os.CommitChanges();
            ReportSet(t);

            // Opens the audited analysis, closes it, and then opens the unaudited one with choice
            // Z2.
            t.RunLicensed(WS, "do ZPPUBAUDZJBB_SearchClass_WS_DVVC_BBFX_SingleChoiceAction Z1", "close", "do ZPPUBAUDZJBB_SearchClass_WS_DVVC_BBFX_SingleChoiceAction Z2");

            Assert.Equal("比较百分比_资产负债表(未审)", Shell.Current.View.Caption);
            AuditReportRatio fixedAssets = Shown<AuditReportRatio>().Single(r => r.ReportType + r.ZPPUBReportTPL.Code == "Z3");
            // The adjusting entry is not counted in the unaudited figures.
            Assert.Equal(new decimal[] { 100000, 100000 }, new[] { fixedAssets.SNS, fixedAssets.BNS });
            // Shares are taken against the unaudited asset total of 177600.
            Assert.Equal(Pct(100000, 177600), Math.Round(fixedAssets.BNSBFB, 8));
        }

        [Fact]
        public void RecalculationAfterANewEntryCarriesItIntoTheTotals()
        {
            var t = new TestApp();
            Seed s = Data(t);
            Guid set = ReportSet(t);
            IObjectSpace os = t.NewObjectSpace();
            Entry(os, s, EnumAUDTZFLType.QMZBCY, "Z3", 1000m, 0m, "Z5", 0m, 1000m);
            os.CommitChanges();

            t.RunLicensed(WS, Recalc);

            var l = Lines(t, set);
            // Z4 and Z10 both become 177600 + 1000, and Z6 becomes 35000 + 1000.
            Assert.Equal(new decimal[] { 101000, 178600, 36000, 178600 }, new[] { l["Z3"].QMOK, l["Z4"].QMOK, l["Z6"].QMOK, l["Z10"].QMOK });
        }

        [Fact]
        public void ClosingDifferenceEntryOfAFormulaLineNamesItsFirstSubject()
        {
            var t = new TestApp();
            Data(t);
            Guid set = ReportSet(t);
            IObjectSpace os = t.NewObjectSpace();
            // The reported closing is 11000 against an unaudited 10800, a difference of 200.
            Lines(os, set)["Z2"].SBQM = 11000;
            os.GetObjectByKey<ZPPUBAUDZJBB_SearchClass>(set).ReadSBOK = EnumXAFYesNo.Yes;
            os.CommitChanges();

            t.RunLicensed(WS, Flow + "3.2");

            ZPPUBAUDTZFLItem item = ((ZPPUBAUDTZFLMaster)Shell.Current.View.CurrentObject).ZPPUBAUDTZFLItems.Single();
            // The Z2 formula names 应收账款 first, so the item carries that name with code 1122.
            Assert.Equal(new[] { "应收账款", "1122" }, new[] { item.KMDMName, item.KMDMCode });
            Assert.Equal(200m, item.JEJF);
        }

        [Fact]
        public void ReportSetOfABookEndingMidYearReadsTheBalanceOfItsEndMonth()
        {
            var t = new TestApp();
            Seed s = Data(t);
            IObjectSpace os = t.NewObjectSpace();
            os.GetObject(s.Book).AuditEndMonth = 6;
            ZPAUDVoucherSubject fixedAssets = os.GetObjects<ZPAUDVoucherSubject>(null).Single(x => x.Year == 2024 && x.Code == "1601");
            // The months after June are raised so that a read of the December balance would show
            // as 105000.
            for (int m = 9; m <= 12; m++) fixedAssets.SetMemberValue("YE" + m, 105000m);
            os.CommitChanges();
            // Makes the project and book current again, with the new end month.
            Ask(EnumDll.audZT, "AutoLJ_CWbook", s.Project.Oid, s.Book.Oid);

            Guid set = ReportSet(t);

            Assert.Equal((ushort)6, t.NewObjectSpace().GetObjectByKey<ZPPUBAUDZJBB_SearchClass>(set).End_Month);
            // 100000 is the June balance of 1601.
            Assert.Equal(100000m, Lines(t, set)["Z3"].QMWS);
        }
        static object[] AskAll(EnumDll dll, string funID, object p1 = null, object p2 = null, object p3 = null, object p4 = null, object p5 = null)
        {
            // The five outputs are filled by ref. The assert fails the test when the call returns
            // false.
            object[] r = new object[5];
            Assert.True(ZPUtilsFun.ZP_GetObject(dll, funID, p1, p2, p3, p4, p5, ref r[0], ref r[1], ref r[2], ref r[3], ref r[4]));
            return r;
        }

        /// <summary>An indicator of the cash subjects' balance, and a multiple one of cash and of short-term loans.</summary>
        static void Indicators(IObjectSpace os, Action<ZPPUBZBFXitem> owner)
        {
            // The first indicator is of the default kind over cash and bank. The second is
            // Multiple with two terms, and its terms come out as separate columns J2 and J3 beside
            // J1.
            foreach (var f in new[] { Tuple.Create("@账户(期末借方,库存现金|银行存款)", (EnumAudZBFXLX)0), Tuple.Create("@账户(期末借方,库存现金)@账户(期末贷方,短期借款)", EnumAudZBFXLX.Multiple) })
            {
                var item = os.CreateObject<ZPPUBZBFXitem>();
                item.BDS = f.Item1;
                item.ZBFXLX = f.Item2;
                // The owner callback links each item to its master.
                owner(item);
            }
        }

        /// <summary>
        /// Reads the member by name on each row; the value must be a decimal, or the cast throws.
        /// </summary>
        static decimal[] Column(IEnumerable<ZPPUBAUDZBFX> rows, string field) { return rows.Select(r => (decimal)r.GetMemberValue(field)).ToArray(); }

        /// <summary>The report module's views that the licence gate stands in front of, shown as the licensed path shows them.</summary>
        static ListView SetList(TestApp t)
        {
            // Shows the set list and returns it as the current view.
            XafUtils.ShowListObject(null, typeof(ZPPUBAUDZJBB_SearchClass), "ZPPUBAUDZJBB_SearchClass_ListView", "", false, true);
            return (ListView)Shell.Current.View;
        }

        static ListView Nested(string member)
        {
            // Opens the unaudited screen and returns the nested list bound to the named property.
            ZPUtilsaudBB.OpenSC_HYBBSC_Pro(null, false, "ZPPUBAUDZJBB_SearchClass_DetailView_WS");
            return ((DetailView)Shell.Current.View).Items.Single(i => i.PropertyName == member).ListView;
        }

        [Fact]
        public void IndicatorAnalysisWorksOutTheTemplatesIndicatorsByMonth_AndBookTool7StoresEachYearsValue()
        {
            var t = new TestApp();
            Data(t);
            IObjectSpace os = t.NewObjectSpace();
            var master = os.CreateObject<ZPPUBZBFXMaster>();
            master.Name = "资金";
            Indicators(os, i => i.ZPPUBZBFXMaster = master);
            os.CommitChanges();

            var search = os.CreateObject<ZPPUBAUDZBFX_SearchClass>();
            search.ZPPUBZBFXMaster = master;
            search.Begin_Year = 2024;
            search.End_Month = 6;
            // Searches 2024 up to month 6 directly on the search object.
            search.DoSearch();

            var rows = search.SearchClassResult.ToList();
            Assert.Equal(new[] { "2024年1月", "2024年2月", "2024年3月", "2024年4月", "2024年5月", "2024年6月" }, rows.Select(r => r.YueStr));
            // J1 is cash plus bank: January 1300 + 50000, March 1300 + 65000, June 2100 + 64700.
            Assert.Equal(new decimal[] { 51300, 51300, 66300, 66300, 66300, 66800 }, Column(rows, "J1"));
            Assert.Equal(new decimal[] { 1300, 1300, 1300, 1300, 1300, 2100 }, Column(rows, "J2"));
            Assert.Equal(new decimal[] { 40000, 40000, 35000, 35000, 35000, 35000 }, Column(rows, "J3"));
            // BCXValue equals J1 of the last month.
            Assert.Equal(66800m, search.BCXValue);
            var captions = (XPCollection<ZPPUBDTCaptionThree>)Ask(EnumDll.audBS, "Get_ZBFX", search);
            // Each caption gives the field, the caption and the column, counted from 0.
            Assert.Equal(new[] { "YueStr 期间 0", "J1 资金 1", "J2 库存现金 2", "J3 短期借款 3" }, captions.Select(c => c.FieldName + " " + c.Name + " " + c.ExcelCol));
            // The chart call fills all five outputs, hence AskAll.
            Assert.Equal(new object[] { DevExpress.ExpressApp.ChartType.Bar, "资金", "YueStr", "J1", "资金" }, AskAll(EnumDll.audBS, "ZBFX_ChartXX", search));

            // Stores one value per year; 2023's 51000 is its December cash 1000 plus bank 50000.
            Ask(EnumDll.audGZT, "ZBFX_DB_DNFX", true, true);
            Assert.Equal(new[] { "2023:51000", "2024:66800" }, t.NewObjectSpace().GetObjects<ZPPUBAUDZBFX_DB>(null).OrderBy(d => d.Year).Select(d => d.Year + ":" + d.BCXValue));
        }

        [Fact]
        public void WorkingPaperFetchesGiveReportLines_IndicatorsOfTheMonth_AndTheStatementByYear_WithTheirColumns()
        {
            var t = new TestApp();
            Data(t);
            ReportSet(t);
            Ask(EnumDll.audBS, "GetZJBBOidYear", t.NewObjectSpace(), (ushort)2023);
            IObjectSpace os = t.NewObjectSpace();
            var template = os.CreateObject<ZPPUBCWZBMBMaster>();
            template.Name = "资金";
            Indicators(os, i => i.ZPPUBCWZBMBMaster = template);
            // Three data sources, each with a query type and a statement.
            foreach (var s in new[] { Tuple.Create("利润表", EnumAudQSMBLX.预估事项及其他工作记录查询, EnumReportType.S), Tuple.Create("指标表", EnumAudQSMBLX.常规报表, EnumReportType.Z), Tuple.Create("比较表", EnumAudQSMBLX.比较财务报表, EnumReportType.Z) })
            {
                var source = os.CreateObject<ZPPUBQSGSMb>();
                source.Name = s.Item1; source.AudQSMBLX = s.Item2; source.ReportType = s.Item3;
            }
            os.CommitChanges();
            // A year-end working paper of 2024 fills its formulas' cells from column 2.
            GVar.SVar.CaclEndYear = 2024;
            GVar.SVar.CaclEndMonth = 12;
            ZPWordExcelSYJ.curAudDGJZRQ = EnumAudDGJZRQ.年末;
            // Parses the formula, sets the start column, runs the fetch and returns the collection
            // it produced.
            Func<string, List<object>> fetch = bds =>
            {
                ZPPUBQSGSBDS_JX jx = ZPUtilsBDS_JXQS.ZPPUBQSGSBDS_JX_Pro(os, bds, true);
                jx.Col = 2;
                ZPWordExcelSYJ.Excel_QUTC_MakePro(os, jx, EnumExcelMakeModel.Default);
                return ZPWordExcelSYJ.curXPBaseCollection.Cast<object>().ToList();
            };
            // Lists each column's number, field and caption in column order.
            Func<string> columns = () => string.Join(" ", ZPWordExcelSYJ.ColFieldDictionary.OrderBy(c => c.Key).Select(c => c.Key + ":" + c.Value + ":" + ZPWordExcelSYJ.ColDisCaptionDictionary[c.Key]));

            Assert.Equal(new[] { "营业收入:1000", "营业成本:200", "营业利润:800" }, fetch("@数据源(利润表,,2)").Cast<AuditReport>().Select(l => l.Name + ":" + l.QMWS));

            var indicators = fetch("@数据源(指标表," + template.Oid + ",2)").Cast<ZPPUBAUDBBZBFX>().ToList();
            // Only the December row is returned, the month set in GVar.
            Assert.Equal(new[] { "2024年12月:66800:2100:35000" }, indicators.Select(r => r.YueStr + ":" + r.J1 + ":" + r.J2 + ":" + r.J3));
            Assert.Equal("2:YueStr:期间 3:J1:资金 4:J2:库存现金 5:J3:短期借款", columns());

            var lines = fetch("@数据源(比较表,,2)").Cast<ZPPUBAUDZJBBDNFX>().ToList();
            Assert.Equal(10, lines.Count);
            // J1 holds the 2023 closings and J2 the 2024 ones.
            Assert.Equal(new[] { "货币资金:51000:66800", "资产总计:181800:177600" }, lines.Where(l => l.Name == "货币资金" || l.Name == "资产总计").Select(l => l.Name + ":" + l.J1 + ":" + l.J2));
            Assert.Equal("2:Name:项目 3:J1:2023年 4:J2:2024年", columns());
        }

        [Fact]
        public void PerformanceBenchmarksGradeTheIndicatorLinesByTheMemosTiers()
        {
            var t = new TestApp();
            Data(t);
            IObjectSpace os = t.NewObjectSpace();
            var master = os.GetObjects<ZPPUBReportTPLMaster>(null).Single();
            var benchmarks = os.CreateObject<ZPPUBReportTPLJXPJMaster>();
            benchmarks.Year = 2024;
            // name, formula, benchmarks (a lower ratio is better when the first is the smallest)
            foreach (var l in new[] { Tuple.Create("资产负债率", "Z6/Z4*100", new[] { 5m, 8m, 10m, 15m, 18m }), Tuple.Create("营业利润率", "S3/S1*100", new[] { 90m, 85m, 82m, 80m, 70m }) })
            {
                var tpl = os.CreateObject<ZPPUBReportTPL>();
                tpl.ZPPUBReportTPLMaster = master; tpl.ReportType = EnumReportType.ZBFX; tpl.Code = l.Item1; tpl.Name = l.Item1; tpl.Kmmc = l.Item2;
                tpl.ReportXMSX = EnumReportXMSX.核对逻辑; tpl.ReportZBType = EnumReportZBType.经营状态; tpl.SeqId = 100;
                var b = os.CreateObject<ZPPUBReportTPLJXPJ>();
                b.ZPPUBReportTPLJXPJMaster = benchmarks; b.HY1 = "工业"; b.Name = "全行业"; b.XM = l.Item1;
                // Benchmark tiers go in YXZ1 to YXZ5.
                for (int i = 1; i <= 5; i++) b.SetMemberValue("YXZ" + i, l.Item3[i - 1]);
            }
            os.CommitChanges();
            Guid set = ReportSet(t);

            ListView indicators = Nested("SearchClassResultZBFX");
            // Selects the first indicator line, runs the grading action, picks the first benchmark
            // row and accepts.
            indicators.Select(new System.Collections.ArrayList { indicators.Objects[0] });
            t.Run("do ZPPUBAUDZJBB_LVVC_JXPJ_SimpleAction", "select 1", "accept");

            var l2 = Lines(t, set);
            // Z6/Z4×100 = 35000/177600×100 ≈ 19.7, which is past 18, the worst tier of a ratio
            // where lower is better; so the grade is 较差 with 18.
            Assert.Equal(new object[] { EnumJXPJJL.较差, 18m }, new object[] { l2["ZBFX资产负债率"].JXPJJL, l2["ZBFX资产负债率"].HYPJZ });
            // S3/S1×100 = 800/1000×100 = 80, which sits exactly on the 较低 tier. ReMark lists all
            // five tiers.
            Assert.Equal(new object[] { 80m, EnumJXPJJL.较低, 80m, "优秀:90 良好:85 平均:82 较低:80 较差:70" },
                new object[] { l2["ZBFX营业利润率"].QMWS, l2["ZBFX营业利润率"].JXPJJL, l2["ZBFX营业利润率"].HYPJZ, l2["ZBFX营业利润率"].ReMark });
            // The set's HY holds the benchmark year, industry and name.
            Assert.Equal("2024_工业_____全行业", t.NewObjectSpace().GetObjectByKey<ZPPUBAUDZJBB_SearchClass>(set).HY);
        }

        [Fact]
        public void AccountSummaryOfALineOpensItsFirstSubjectReadOnly_WithItsBalancesAndSubSubjects()
        {
            var t = new TestApp();
            Seed s = Data(t);
            IObjectSpace os = t.NewObjectSpace();
            var sub = os.CreateObject<ZPAUDVoucherSubject>();
            // Adds a 2024 sub-subject under 1001.
            sub.ZPAUDAccountBook = os.GetObject(s.Book); sub.Year = 2024; sub.Code = "100101"; sub.Name = "人民币现金";
            sub.Parent = os.GetObjects<ZPAUDVoucherSubject>(null).Single(x => x.Year == 2024 && x.Code == "1001");
            os.CommitChanges();
            ReportSet(t);

            ListView statement = Nested("SearchClassResultZC");
            // Selects Z1, whose formula names 库存现金 first.
            statement.Select(new System.Collections.ArrayList { statement.Objects.Cast<AuditReport>().Single(l => l.Code == "1") });
            t.Run("do ZPPUBAUDZJBB_LVVC_LCKM_SimpleAction");

            var view = (DetailView)Shell.Current.View;
            var cash = (ZPAUDVoucherSubject)view.CurrentObject;
            // The view opens 1001 of 2024, read-only, with its opening of 1000 and closing of
            // 2100.
            Assert.Equal(new object[] { ViewEditMode.View, "1001", (ushort)2024, 1000m, 2100m }, new object[] { view.ViewEditMode, cash.Code, cash.Year, cash.YE0, cash.YE12 });
            Assert.Equal(new[] { "人民币现金" }, view.Items.Single(i => i.PropertyName == "Children").ListView.Objects.Cast<ZPAUDVoucherSubject>().Select(x => x.Name));

            // A double-click on a line of the statement opens the same summary.
            var args = new ActionBaseEventArgs(null);
            // The double-click function takes the list and the args and puts the view it makes
            // into args.
            Ask(EnumDll.AudBB, "Dbl_ZJBB", statement, args);
            Assert.Equal("1001", ((ZPAUDVoucherSubject)args.ShowViewParameters.CreatedView.CurrentObject).Code);
            Assert.Equal(ViewEditMode.View, ((DetailView)args.ShowViewParameters.CreatedView).ViewEditMode);
        }

        [Fact]
        public void AccountSummaryOfASubjectTheBookLacks_SaysSoAndOpensNothing()
        {
            var t = new TestApp();
            Data(t);
            ReportSet(t);
            ListView statement = Nested("SearchClassResultZC");
            AuditReport line = statement.Objects.Cast<AuditReport>().Single(l => l.Code == "1");
            // The formula is changed in memory only and names a subject the book lacks.
            line.Kmmc = "应付债券";
            statement.Select(new System.Collections.ArrayList { line });
            View shown = Shell.Current.View;

            Assert.Contains("账套中没有科目：应付债券", t.Run("do ZPPUBAUDZJBB_LVVC_LCKM_SimpleAction"));
            // The shown view is unchanged.
            Assert.Same(shown, Shell.Current.View);
            var args = new ActionBaseEventArgs(null);
            Ask(EnumDll.AudBB, "Dbl_ZJBB", statement, args);
            Assert.Null(args.ShowViewParameters.CreatedView);
        }

        [Fact]
        public void NotesOfTheSelectedReportSetOpenFromTheSetList()
        {
            var t = new TestApp();
            Data(t);
            Guid set = ReportSet(t);
            Guid prior = (Guid)Ask(EnumDll.audBS, "GetZJBBOidYear", t.NewObjectSpace(), (ushort)2023);
            IObjectSpace os = t.NewObjectSpace();
            // One note for the current set and two for the prior set.
            foreach (Guid period in new[] { set, prior, prior })
            {
                os.CreateObject<ZPPUBAUDFZ>().ZPPUBAUDZJBB_SearchClass = period;
            }
            os.CommitChanges();

            ListView sets = SetList(t);
            sets.Select(new System.Collections.ArrayList { sets.Objects.Cast<ZPPUBAUDZJBB_SearchClass>().Single(x => x.End_Year == 2023) });
            t.Run("do ZPPUBAUDZJBB_SearchClass_LVVC_FZ_SimpleAction");

            Assert.Equal("ZPPUBAUDFZ_ListView_BN", Shell.Current.View.Id);
            // Only the prior set's two notes are shown.
            Assert.Equal(new[] { prior, prior }, Shown<ZPPUBAUDFZ>().Select(n => n.ZPPUBAUDZJBB_SearchClass));
        }

        [Fact]
        public void DoubleClickOnASetOpensItsUnauditedScreenReadOnly_RebuildingMissingLines()
        {
            var t = new TestApp();
            Data(t);
            Guid set = ReportSet(t);
            IObjectSpace os = t.NewObjectSpace();
            // Deletes every line of the set.
            os.Delete(os.GetObjectByKey<ZPPUBAUDZJBB_SearchClass>(set).ZPPUBAUDZJBBs.Cast<object>().ToList());
            os.CommitChanges();

            ListView sets = SetList(t);
            sets.Select(new System.Collections.ArrayList { sets.Objects[0] });
            var args = new ActionBaseEventArgs(null);
            Ask(EnumDll.AudBB, "Dbl_ZJBB_LV", sets, args);

            var view = (DetailView)args.ShowViewParameters.CreatedView;
            // The screen opens read-only with its 10 balance-sheet lines rebuilt.
            Assert.Equal(new object[] { "ZPPUBAUDZJBB_SearchClass_DetailView_WS", ViewEditMode.View, 10 },
                new object[] { view.Id, view.ViewEditMode, ((ZPPUBAUDZJBB_SearchClass)view.CurrentObject).SearchClassResultZC.Count });
        }

        [Fact]
        public void FormalReportLinkIsMadeOnceForTheBookAndPeriod_AndOpensItsFile()
        {
            var t = new TestApp();
            Seed s = Data(t);
            IObjectSpace os = t.NewObjectSpace();
            var item = os.CreateObject<ZPPUBGZDGTPLItem>();
            item.Name = "正式报表";
            os.CommitChanges();

            Ask(EnumDll.AudBB, "HYBB_Make", item.Oid, (ushort)2024, (ushort)12);
            // A second call for the same item and period makes no second link.
            Ask(EnumDll.AudBB, "HYBB_Make", item.Oid, (ushort)2024, (ushort)12);

            AuditDocumentLink link = os.GetObjects<AuditDocumentLink>(null).Single();
            Assert.Equal(new object[] { item.Oid, (ushort)2024, (ushort)12, s.Project.Oid, s.Book.Oid.ToString() },
                new object[] { link.ZPPUBGZDGTPLItem.Oid, link.End_Year, link.End_Month, link.ZPPUBDBCWCX, link.ZPAUDAccountBookOid });
            // Attaches a file to the link.
            link.File = os.CreateObject<ZPPUBDocFileData>();
            link.File.FileName = "正式报表-" + Guid.NewGuid().ToString("N") + ".xlsx";
            link.File.Content = new byte[] { 1, 2, 3 };
            os.CommitChanges();
            // The third call writes the file under the temp folder's Audit folder and prints its
            // path.
            Ask(EnumDll.AudBB, "HYBB_Make", item.Oid, (ushort)2024, (ushort)12);
            string path = Path.Combine(Path.GetTempPath(), "Audit", link.File.FileName);
            Assert.Contains("文件：" + path, Shell.Out.ToString());
            Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(path));
            File.Delete(path);
        }

        [Fact]
        public void Fault_MonitoringReportWithIsShowGetsItsLinesAgainBeforeTheRecalculation()
        {
            var t = new TestApp();
            Data(t);
            // With false, the call makes a set in mode eight for June with one line per template
            // row.
            Ask(EnumDll.AudBB, "CWJK_SCBB", (ushort)2024, (ushort)6, false);
            IObjectSpace os = t.NewObjectSpace();
            ZPPUBAUDZJBB_SearchClass set = os.GetObjects<ZPPUBAUDZJBB_SearchClass>(null).Single();
            Assert.Equal(new object[] { AuditCutoffMode.eight, (ushort)6, Template.Length }, new object[] { set.KJQJMode, set.End_Month, set.ZPPUBAUDZJBBs.Count });

            // With true, the call fetches the lines again; the set still has one line per template
            // row, so nothing is doubled.
            Ask(EnumDll.AudBB, "CWJK_SCBB", (ushort)2024, (ushort)6, true);

            var l = Lines(t, set.Oid);
            Assert.Equal(Template.Length, l.Count);
            // June 2024: cash 2100 and bank 64700; the loan 35000.
            Assert.Equal(new decimal[] { 66800, 35000 }, new[] { l["Z1"].QMWS, l["Z5"].QMWS });
        }
    }
}
