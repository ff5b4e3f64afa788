/*
 * These tests drive the shell through TestApp, which captures printed output, so each assertion
 * looks for a substring of what the commands wrote. The first test opens views by the ordinary
 * menu path and expects the licence refusal for book and report views, plain opening for
 * templates, and no current window left afterwards. The second stores a year with two subject
 * rows, goes past the gate with RunLicensed, selects one nested row and runs its action. The third
 * attaches a dialog handler and accepts it against a rich edit control.
 */
using System.Linq;
using DevExpress.ExpressApp;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.API.Native;
using pellavel.Module;
using pellavel.Module.Public;
using pellavel.Module.pub;
using Xunit;

namespace Audit.Tests
{
    /// <summary>The shell as the program's menu and windows: navigation through the modules, nested lists, dialogs, controller activation.</summary>
    public class ShellTests
    {
        /// <summary>
        /// Message the licence gate prints when it refuses a view; it is matched as a substring of
        /// the output.
        /// </summary>
        const string Refused = "账套使用未注册授权或已经到期";

        /// <summary>
        /// Builds an unsaved book and year, both for 2020, in the caller's object space; the caller
        /// commits.
        /// </summary>
        static ZPAUDAccountYear Year(IObjectSpace os)
        {
            var b = os.CreateObject<ZPAUDAccountBook>();
            b.Name = "账套A";
            b.CreateYear = 2020;
            b.CurYear = 2020;
            var y = os.CreateObject<ZPAUDAccountYear>();
            y.ZPAUDAccountBook = b;
            y.Year = 2020;
            return y;
        }

        [Fact]
        public void Open_GoesThroughTheModules_BookAndReportViewsRefusedByTheLicence_TemplatesOpenPlainly()
        {
            var t = new TestApp();

            Assert.Contains(Refused, t.Run("open ZPPUBAUDZJBB_SearchClass_DetailView"));
            Assert.Contains(Refused, t.Run("open ZPAUDAccountBook_ListView_Tools"));
            Assert.Null(Shell.Current);
            Assert.Contains("view: ZPPUBFZTPLitem_ListView (0 objects)", t.Run("open ZPPUBFZTPLitem_ListView", "close"));
            // The project module takes the chooser, and a function id reaches its branch.
            Assert.Contains("view: ZPPUBDBCWCXContainer_DetailView", t.Run("open ZPPUBDBCWCXContainer_DetailView", "close"));
            // The function id's branch prints this identifier; the test checks only that it
            // appears.
            Assert.Contains("56789f3b-85f0-4d24-8d1b-712a4cab8001", t.Run("open ZPPUBDBCWCX_ListView fun=audrepXM_DQXMTZLR"));
            Assert.Null(Shell.Current);
        }

        [Fact]
        public void Select_InANestedList_TheYearsProfitRowActionWritesOnlyTheSelectedRowsSubject()
        {
            var t = new TestApp();
            IObjectSpace os = t.NewObjectSpace();
            ZPAUDAccountYear y = Year(os);
            os.CreateObject<ZPAUDAccountPHJY>().ZPAUDAccountYear = y;
            // Both rows get the same amounts, credit 300 and closing 280, so only the selection
            // tells which subject should change.
            foreach (string code in new[] { "6001", "6051" })
            {
                var s = os.CreateObject<ZPAUDVoucherSubject>();
                s.ZPAUDAccountBook = y.ZPAUDAccountBook;
                s.Year = 2020;
                s.Code = code;
                var row = os.CreateObject<ZPAUDAccountSYJYCY>();
                row.ZPAUDAccountYear = y;
                row.SYKMDM = code;
                row.Month = 1;
                row.NonProfitCredit = 300;
                row.ClosingAmount = 280;
            }
            os.CommitChanges();
            // RunLicensed skips the gate, so the current book is set here, where the job reads it.
            GVar.SVar.CurrentZPAUDAccountBookOid = y.ZPAUDAccountBook.Oid;

            string output = t.RunLicensed("open ZPAUDAccountYear_DetailView Oid='" + y.Oid + "'", "select ZPAUDAccountSYJYCYs 2", "do ZPAUDAccountSYJYCY_LVVC_Write_SimpleAction");

            Assert.Contains("done ZPAUDAccountSYJYCY_LVVC_Write_SimpleAction", output);
            // A fresh object space reads the committed data rather than this test's in-memory
            // objects.
            var subjects = t.NewObjectSpace().GetObjects<ZPAUDVoucherSubject>(null).ToDictionary(s => s.Code);
            string selected = ((ZPAUDAccountSYJYCY)((DetailView)Shell.Current.View).Items.Single(i => i.PropertyName == "ZPAUDAccountSYJYCYs").ListView.SelectedObjects[0]).SYKMDM;
            // The selected row's subject expects J1 = 280 from the closing amount and D1 = 300
            // from the credit, while the other subject's D1 stays 0.
            Assert.Equal(new[] { 280m, 300m }, new[] { subjects[selected].J1, subjects[selected].D1 });
            Assert.Equal(0m, subjects.Values.Single(s => s.Code != selected).D1);
        }

        [Fact]
        public void Accept_RunsTheHandlerTheCodeAttached_TheWordFormulaDialogCreatesItsField()
        {
            var t = new TestApp();
            var editor = new RichEditControl();
            try
            {
                // Puts the static office state into Word mode with this editor; the finally block
                // puts it back to Excel so that later tests see the default.
                ZPUtilsFun.ZP_GetObject(EnumDll.audDG, "ZPWord_Set", EnumDocEditType.ZPWord, EnumDocType.Word, ZPUtils.ExcelBarMode, editor);
                ZPUtilsFun.ZP_GetObject(EnumDll.audDG, "InsertBDS6_WD");
                t.Run("set BieMin 期末", "set BDS @账户(1001)", "accept");
            }
            finally
            {
                ZPUtilsOffice.QZZPExcel = EnumDocEditType.ZPExcel;
                ZPUtilsOffice.DocType = EnumDocType.Excel;
            }
            Document doc = editor.Document;
            // The BieMin answer becomes the merge field name and the BDS answer becomes its switch
            // text.
            Assert.Equal(" MERGEFIELD 期末 \\@账户(1001) ", doc.GetText(doc.Fields.Single().CodeRange));
        }
    }
}
