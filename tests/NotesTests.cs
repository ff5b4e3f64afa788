using System;
using System.Linq;
using DevExpress.Data.Filtering;
using DevExpress.ExpressApp;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using pellavel.Module;
using pellavel.Module.Public;
using Xunit;

namespace Audit.Tests
{
    /// <summary>The jobs of the notes module (001), run as the program joins them.</summary>
    public class NotesTests
    {
        /// <summary>
        /// Builds a template item whose Name is "项目" plus the code, so two items with the same code
        /// get the same name.
        /// </summary>
        static ZPPUBFZTPLitem Item(IObjectSpace os, string code, ZPPUBFZTPLitem parent)
        {
            var i = os.CreateObject<ZPPUBFZTPLitem>();
            i.Code = code;
            i.Name = "项目" + code;
            i.Parent = parent;
            return i;
        }

        static ZPPUBAUDFZ Note(IObjectSpace os, Guid period, ZPPUBFZTPLitem item, string text)
        {
            var n = os.CreateObject<ZPPUBAUDFZ>();
            n.ZPPUBAUDZJBB_SearchClass = period;
            n.ZPPUBFZTPLitem = item;
            // A null text leaves the note with no body row; the numbering test relies on this to
            // keep note 0103 out.
            if (text != null)
            {
                var row = os.CreateObject<ZPPUBAUDFZThree>();
                row.ZPPUBAUDFZ = n;
                row.S1 = text;
            }
            return n;
        }

        [Fact]
        public void NoteListOfAPeriodOpensByItsOid()
        {
            var t = new TestApp();
            IObjectSpace os = t.NewObjectSpace();
            Guid period = Guid.NewGuid();
            ZPPUBFZTPLitem item = Item(os, "01", null);
            // Two notes of the period and one of another period, sharing item 01, so only the
            // period filter can account for a count of 2.
            Note(os, period, item, null);
            Note(os, period, Item(os, "02", null), null);
            Note(os, Guid.NewGuid(), item, null);
            os.CommitChanges();

            // Opening the list answers true, and Shell.Current then holds the opened list.
            Assert.True(ZPUtilsFun.ZP_GetObject(EnumDll.资金结算, "Dis_ZPPUBAUDFZ", period));

            var lv = (ListView)Shell.Current.View;
            Assert.Equal("ZPPUBAUDFZ_ListView_BN", lv.Id);
            Assert.Equal(2, lv.Objects.Count);
            // The numbering action must be offered on this list; the numbering test runs it from
            // here.
            Assert.Contains(Shell.Current.ActiveActions, a => a.Id == "ZPPUBAUDFZ_SCXH_SimpleAction");
        }

        /// <summary>A project and book of the 2024 audit with a template group, made current; answers the current period's Oid.</summary>
        internal static Guid CurrentPeriod(TestApp t, bool withSubjectTemplate)
        {
            // A fresh object space, committed here, so the navigation calls below read the stored
            // group, book and project.
            IObjectSpace os = t.NewObjectSpace();
            var group = os.CreateObject<ZPPUBMBGroup>();
            group.ZPPUBReportTPLMaster = os.CreateObject<ZPPUBReportTPLMaster>();
            // Without a subject template the notes list is refused; the navigation test depends on
            // passing false.
            if (withSubjectTemplate)
            {
                group.ZPPUBSubjectTPLMaster = os.CreateObject<ZPPUBSubjectTPLMaster>();
            }
            var project = os.CreateObject<AuditProject>();
            project.Name = "项目";
            var book = os.CreateObject<ZPAUDAccountBook>();
            book.Name = "账套";
            book.ZPPUBDBCWCXOid = project.Oid.ToString();
            book.ZPPUBMBGroup = group.Oid;
            book.AuditBeginYear = 2024;
            book.AuditBeginMonth = 1;
            book.AuditEndYear = 2024;
            book.AuditEndMonth = 12;
            os.CommitChanges();
            // The project and book must be made current before GetZJBBOid, which reads the current
            // period.
            ZPUtilsFun.ZP_GetObject(EnumDll.audZT, "AutoLJ_CWbook", project.Oid, book.Oid);
            object period = null;
            // The period Oid comes back through the ref argument; a false answer fails the test
            // rather than returning an empty Guid.
            Assert.True(ZPUtilsFun.ZP_GetObject(EnumDll.audBS, "GetZJBBOid", t.NewObjectSpace(), ref period));
            return (Guid)period;
        }

        static bool Navigate(TestApp t, string viewId)
        {
            // True comes back even when the view is refused (see the first call in the navigation
            // test), so callers check Shell.Current as well.
            return t.App.Modules.OfType<zperpaudFZModule>().First().ZPRun_NAV(null, "", viewId, (AppEnumViewSSMK)0, null, null, null, null);
        }

        [Fact]
        public void CurrentPeriodNotesOpenFromNavigationAndHeaderFooterActionOnlyWithASubjectTemplate()
        {
            var t = new TestApp();
            Guid period = CurrentPeriod(t, false);
            IObjectSpace os = t.NewObjectSpace();
            Note(os, period, Item(os, "01", null), null);
            Note(os, Guid.NewGuid(), Item(os, "02", null), null);
            os.CommitChanges();

            // With no subject template the view is refused: a message is written, no view opens,
            // and the call still answers true.
            Assert.True(Navigate(t, "ZPPUBAUDFZ_ListView_BN"));
            Assert.Contains("请先执行【工作模版组合】", Shell.Out.ToString());
            Assert.Null(Shell.Current);

            // Adding the template to the single group is enough; the next navigation opens the
            // list.
            var group = os.GetObjects<ZPPUBMBGroup>(null).Single();
            group.ZPPUBSubjectTPLMaster = os.CreateObject<ZPPUBSubjectTPLMaster>();
            os.CommitChanges();
            Assert.True(Navigate(t, "ZPPUBAUDFZ_ListView_BN"));
            Assert.Equal("ZPPUBAUDFZ_ListView_BN", Shell.Current.View.Id);
            // Only note 01 belongs to the current period; note 02 is under a random period and
            // stays out.
            Assert.Equal("01", ((ListView)Shell.Current.View).Objects.Cast<ZPPUBAUDFZ>().Single().Code);

            // The header/footer action swaps to the TW list, which still holds only the current
            // period's note.
            t.Run("do ZPPUBAUDFZ_FZTW_SimpleAction");
            Assert.Equal("ZPPUBAUDFZ_ListView_TW", Shell.Current.View.Id);
            Assert.Single(((ListView)Shell.Current.View).Objects);
        }

        [Fact]
        public void NoteTextForFormulasFollowsTheStatementType()
        {
            var t = new TestApp();
            Guid period = CurrentPeriod(t, true);
            IObjectSpace os = t.NewObjectSpace();
            ZPPUBAUDFZ note = Note(os, period, Item(os, "0301", null), null);
            note.FZT = "头";
            note.FZW = "尾";
            note.FZXH = "(三)";
            // Same item code under another period, with FZT set, so a result without "其他期间" proves
            // the period filter.
            Note(os, Guid.NewGuid(), Item(os, "0301", null), null).FZT = "其他期间";
            os.CommitChanges();
            var module = t.App.Modules.OfType<zperpaudFZModule>().First();
            Func<EnumAudQSMBBDSLX, EnumExcelMakeModel, object> text = (type, model) =>
            {
                // r1 goes in holding "前" and comes back with the note text appended, so every
                // expected value starts with it.
                object r1 = "前", r2 = null, r3 = null, r4 = null, r5 = null;
                Assert.True(module.ZP_GetObject("Get_FZTFZW", type, "0301", model, null, null, ref r1, ref r2, ref r3, ref r4, ref r5));
                return r1;
            };

            // Balance sheet appends FZT, owners' equity appends FZXH, cash flow appends nothing,
            // income statement appends FZW.
            Assert.Equal("前头", text(EnumAudQSMBBDSLX.资产负债表, EnumExcelMakeModel.Default));
            Assert.Equal("前(三)", text(EnumAudQSMBBDSLX.所有者权益变动表, EnumExcelMakeModel.Default));
            Assert.Equal("前", text(EnumAudQSMBBDSLX.现金流量表, EnumExcelMakeModel.Default));
            Assert.Equal("前尾", text(EnumAudQSMBBDSLX.利润表, EnumExcelMakeModel.Default));
            // Under the CHMBHBBB model nothing is appended, even for a balance sheet.
            Assert.Equal("前", text(EnumAudQSMBBDSLX.资产负债表, EnumExcelMakeModel.CHMBHBBB));
        }

        [Fact]
        public void NumberingByCodeLevelCreatesHeadingsAndNumbersIncludedNotes()
        {
            var t = new TestApp();
            IObjectSpace os = t.NewObjectSpace();
            Guid period = Guid.NewGuid();
            // Tree: 01 > 0101 > (010101, 010102), and 01 > 0102, 0103; notes exist only for the
            // four leaves, and 0103 has no body row.
            ZPPUBFZTPLitem top = Item(os, "01", null);
            ZPPUBFZTPLitem mid = Item(os, "0101", top);
            Note(os, period, Item(os, "010101", mid), "a");
            Note(os, period, Item(os, "010102", mid), "b");
            Note(os, period, Item(os, "0102", top), "c");
            Note(os, period, Item(os, "0103", top), null);
            os.CommitChanges();
            // Opens the period's list so the action below has rows to select.
            ZPUtilsFun.ZP_GetObject(EnumDll.资金结算, "Dis_ZPPUBAUDFZ", period);

            string output = t.Run("select 1", "do ZPPUBAUDFZ_SCXH_SimpleAction");

            Assert.Contains("done ZPPUBAUDFZ_SCXH_SimpleAction", output);
            var numbers = t.NewObjectSpace().GetObjects<ZPPUBAUDFZ>(null).ToDictionary(n => n.Code, n => n);
            // 6 = the 4 leaf notes plus headings created for 01 and 0101.
            Assert.Equal(6, numbers.Count);
            // Each level has its own style: level 1 "(一)", level 2 "(1)", level 3 "1)".
            Assert.Equal("(一)", numbers["01"].FZXH);
            Assert.Equal("(1)", numbers["0101"].FZXH);
            Assert.Equal("1)", numbers["010101"].FZXH);
            Assert.Equal("2)", numbers["010102"].FZXH);
            // 0102 is second under 01 after heading 0101; 0103 is not counted because it is not
            // included.
            Assert.Equal("(2)", numbers["0102"].FZXH);
            Assert.Equal(EnumAudFZRDG.YES, numbers["0101"].AudFZRDG);
            Assert.Equal(EnumAudFZRDG.NO, numbers["0103"].AudFZRDG);
        }

        [Fact]
        public void RowEditsRecountTheNoteUnlessImporting()
        {
            var t = new TestApp();
            IObjectSpace os = t.NewObjectSpace();
            ZPPUBAUDFZ note = Note(os, Guid.NewGuid(), Item(os, "01", null), null);
            var row = os.CreateObject<ZPPUBAUDFZThree>();
            row.ZPPUBAUDFZ = note;
            // A row with no value set does not count.
            Assert.Equal(0, note.ItemsCount);
            Assert.Equal(EnumAudFZRDG.NO, note.AudFZRDG);

            // Setting a value recounts the note and raises AudFZRDG to YES.
            row.J3 = 12.5m;
            Assert.Equal(1, note.ItemsCount);
            Assert.Equal(EnumAudFZRDG.YES, note.AudFZRDG);

            // While IsDbDr is set, row edits do not recount; it must be cleared again so the later
            // edits recount.
            GVar.SVar.IsDbDr = true;
            var second = os.CreateObject<ZPPUBAUDFZThree>();
            second.ZPPUBAUDFZ = note;
            second.S2 = "x";
            Assert.Equal(1, note.ItemsCount);
            GVar.SVar.IsDbDr = false;

            // The recount here also sees the second row's S2 "x", so the count stays 1 although J3
            // is zero.
            row.J3 = 0;
            Assert.Equal(1, note.ItemsCount);
            second.S2 = "";
            Assert.Equal(0, note.ItemsCount);
            // Dropping to zero rows does not lower AudFZRDG from YES.
            Assert.Equal(EnumAudFZRDG.YES, note.AudFZRDG);
            // Assigning TSY while no row counts reads back as NO.
            note.AudFZRDG = EnumAudFZRDG.TSY;
            Assert.Equal(EnumAudFZRDG.NO, note.AudFZRDG);
        }

        [Fact]
        public void BodyRowColumnsFollowTheNoteTemplate()
        {
            var t = new TestApp();
            IObjectSpace os = t.NewObjectSpace();
            ZPPUBFZTPLitem item = Item(os, "01", null);
            // Template columns: ExcelCol 3 "金额", a BQAMT column at 2, a second column at 3, and
            // one at 41.
            foreach (var c in new[] { Tuple.Create(3, EnumFZColType.其他, "金额"), Tuple.Create(2, EnumFZColType.BQAMT, "本期"), Tuple.Create(3, EnumFZColType.其他, "重复"), Tuple.Create(41, EnumFZColType.其他, "越界") })
            {
                var col = os.CreateObject<ZPPUBFZTPLThree>();
                col.ZPPUBFZTPLitem = item;
                col.ExcelCol = c.Item1;
                col.FZColType = c.Item2;
                col.Name = c.Item3;
            }
            ZPPUBAUDFZ note = Note(os, Guid.NewGuid(), item, "x");
            os.CommitChanges();

            // RunLicensed opens the detail view; its nested list holds the note's body rows.
            t.RunLicensed("open ZPPUBAUDFZ_DetailView Oid='" + note.Oid + "'");

            var nested = ((DetailView)Shell.Current.View).Items.Single(i => i.PropertyName == "ZPPUBAUDFZThrees").ListView;
            var grid = (GridView)((DevExpress.XtraGrid.GridControl)nested.Editor.Control).FocusedView;
            GridColumn s1 = grid.Columns.Find(c => c.FieldName == "S1"), j2 = grid.Columns.Find(c => c.FieldName == "J2"), j1 = grid.Columns.Find(c => c.FieldName == "J1");
            // The BQAMT column captions S1, shows at position 3 and gets no sum.
            Assert.True(s1.Visible && s1.Caption == "本期" && s1.VisibleIndex == 3);
            Assert.Equal(DevExpress.Data.SummaryItemType.None, s1.SummaryItem.SummaryType);
            // ExcelCol 3 lands on J2 with a Sum summary; the caption stays "金额", so the later
            // column at 3 does not replace it.
            Assert.True(j2.Visible && j2.Caption == "金额" && j2.VisibleIndex == 4);
            Assert.Equal(DevExpress.Data.SummaryItemType.Sum, j2.SummaryItem.SummaryType);
            // Columns with no template entry are hidden; ExcelCol 41 shows no J40 column either.
            Assert.False(j1.Visible);
            Assert.False(grid.Columns.Find(c => c.FieldName == "J40").Visible);
            // Name stays visible whatever the template holds.
            Assert.True(grid.Columns.Find(c => c.FieldName == "Name").Visible);
        }
    }
}
