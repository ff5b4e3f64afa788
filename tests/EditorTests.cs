using System;
using System.IO;
using System.Linq;
using System.Text;
using DevExpress.ExpressApp;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.API.Native;
using pellavel.Module;
using pellavel.Module.audDB;
using pellavel.Module.Public;
using pellavel.Module.pub;
using SpreadsheetGear;
using SpreadsheetGear.Windows.Forms;
using Xunit;

namespace Audit.Tests
{
    /// <summary>The working-paper module's (003) jobs in the spreadsheet or document editor that a
    /// caller's editor screen hands it, called as that caller calls them.</summary>
    public class EditorTests
    {
        /// <summary>A spreadsheet editor showing a workbook of the named sheets (the stand-in's plain form).</summary>
        static WorkbookView Editor(params string[] sheets)
        {
            string xml = "<workbook>" + string.Concat(sheets.Select(n => "<sheet name=\"" + n + "\"/>")) + "</workbook>";
            return new WorkbookView { ActiveWorkbook = Factory.GetWorkbookSet().Workbooks.OpenFromMemory(Encoding.UTF8.GetBytes(xml)) };
        }

        /// <summary>A document editor holding the given content (the document stand-in's plain form).</summary>
        static RichEditControl WordEditor(string body)
        {
            var server = new RichEditDocumentServer();
            server.LoadDocument(new MemoryStream(Encoding.UTF8.GetBytes("<document>" + body + "</document>")), DocumentFormat.Doc);
            return new RichEditControl { Document = server.Document };
        }

        static string Field(string formula)
        {
            return "<fieldStart type=\"FieldMergeField\"/><r> MERGEFIELD 公式 \\" + formula + " \\* MERGEFORMAT </r><fieldSeparator/><r>«公式»</r><fieldEnd/>";
        }

        /// <summary>The editor screen hands the module its spreadsheet editor.</summary>
        static void Bind(WorkbookView view, EnumExcelBarMode mode = EnumExcelBarMode.审计工作底稿Sheet)
        {
            Call("ZPExcel_Set", EnumDocEditType.Excel, EnumDocType.Excel, mode, view);
        }

        static void Bind(RichEditControl editor)
        {
            Call("ZPWord_Set", EnumDocEditType.ZPWord, EnumDocType.Word, EnumExcelBarMode.审计工作底稿Sheet, editor);
        }

        static bool Call(string funID, object p1 = null, object p2 = null, object p3 = null, object p4 = null, object p5 = null)
        {
            object r1 = null, r2 = null;
            return ZPUtilsFun.ZP_GetObject(EnumDll.WinExcel, funID, p1, p2, p3, p4, p5, ref r1, ref r2);
        }

        static object Result(string funID, object p1)
        {
            object r1 = null;
            ZPUtilsFun.ZP_GetObject(EnumDll.WinExcel, funID, p1, ref r1);
            return r1;
        }

        /// <summary>What the shell printed while the action ran.</summary>
        static string Said(Action action)
        {
            int start = Shell.Out.ToString().Length;
            action();
            return Shell.Out.ToString().Substring(start);
        }

        static string Comment(IWorksheet sheet, int row, int column)
        {
            IComment c = sheet.Cells[row, column].Comment;
            return c == null ? null : c.ToString();
        }

        /// <summary>The 2024 book made current, with cash (1001) of 1,250.50 at every month end, and a
        /// spreadsheet working paper of it whose file names the paper as its source.</summary>
        static ZPPUBAUDGZDG Paper(TestApp t)
        {
            NotesTests.CurrentPeriod(t, true);
            IObjectSpace os = t.NewObjectSpace();
            var cash = os.CreateObject<ZPAUDVoucherSubject>();
            cash.ZPAUDAccountBook = os.GetObjectByKey<ZPAUDAccountBook>(GVar.SVar.CurrentZPAUDAccountBookOid);
            cash.Year = 2024;
            cash.Code = "1001";
            cash.Name = "库存现金";
            for (int m = 0; m <= 12; m++) cash.SetMemberValue("YE" + m, 1250.5m);
            var paper = os.CreateObject<ZPPUBAUDGZDG>();
            paper.Name = "货币资金";
            paper.Year = 2024;
            paper.ZPPUBDBCWCX = GVar.SVar.CurrentZPPUBDBCWCXOid;
            paper.ZPAUDAccountBookOid = GVar.SVar.CurrentZPAUDAccountBookOid;
            paper.File = os.CreateObject<ZPPUBDocFileData>();
            paper.File.SrcTypeName = typeof(ZPPUBAUDGZDG).FullName;
            paper.File.SrcOid = paper.Oid.ToString();
            os.CommitChanges();
            return paper;
        }

        [Fact]
        public void BindingTheEditors_LaterCallsWorkOnTheWorkbookAndDocumentGiven()
        {
            var t = new TestApp();
            WorkbookView view = Editor("底稿");
            view.RangeSelection = view.ActiveWorksheet.Cells[1, 2];
            Assert.True(Call("ZPExcel_Set", EnumDocEditType.Excel, EnumDocType.Excel, EnumExcelBarMode.审计工作底稿Sheet, view));
            // Without Office hosting, the host's binding keeps the in-process editor.
            Assert.True(Call("Get_oExcel", EnumDocEditType.Excel, EnumDocType.Excel, EnumExcelBarMode.审计工作底稿Sheet, false, null));
            Assert.True(Call("DGJZRQ_Set", EnumAudDGJZRQ.年末));
            Assert.True(Call("Comment_Insert", "@账户(期末借方,1001)"));
            Assert.Equal("@账户(期末借方,1001)", view.ActiveWorksheet.Cells[1, 2].Comment.ToString());
            Assert.Equal(EnumAudDGJZRQ.年末, ZPWordExcelSYJ.curAudDGJZRQ);

            RichEditControl editor = WordEditor("<p><r>期末余额：</r></p>");
            Assert.True(Call("ZPWord_Set", EnumDocEditType.ZPWord, EnumDocType.Word, EnumExcelBarMode.审计工作底稿Sheet, editor));
            Assert.True(Call("Word_QSGS", "现金", "@账户(期末借方,1001)"));
            Document doc = editor.Document;
            Assert.Equal(" MERGEFIELD 现金 \\@账户(期末借方,1001) ", doc.GetText(doc.Fields.Single().CodeRange));
        }

        [Fact]
        public void FillingTheOpenDocuments_ComputesCommentFormulasIntoCellsAndFieldsIntoResults()
        {
            var t = new TestApp();
            ZPPUBAUDGZDG paper = Paper(t);
            WorkbookView view = Editor("现金", "说明");
            view.ActiveWorksheet.Cells[2, 1].AddComment("@账户(期末借方,1001)");
            view.ActiveWorksheet.Cells[3, 1].AddComment("@账户(期初借方,1001)*2");
            view.ActiveWorkbook.Worksheets["说明"].Cells[0, 0].AddComment("审计说明");
            Bind(view);
            Assert.True(Call("ExcelGZDGSC", paper.File, "现金", EnumExcelMakeModel.Default));
            Assert.Equal("1,250.50", view.ActiveWorksheet.Cells[2, 1].Text);
            Assert.Equal("2,501.00", view.ActiveWorksheet.Cells[3, 1].Text);
            Assert.Null(view.ActiveWorkbook.Worksheets["说明"].Cells[0, 0].Value);
            // The simulation works on a copy opened by the window host's "OpenExcelStream", which is
            // not part of this program: no copy comes back, so it stops there.
            Assert.Throws<NullReferenceException>(() => Call("Excel_MONI", view, paper.File));
            // The Office simulation hands the file that the sheet copying was given to the preview.
            string file = Path.Combine(Path.GetTempPath(), "底稿-" + paper.Oid + ".xlsx");
            view.ActiveWorkbook.SaveAs(file, FileFormat.OpenXMLWorkbook);
            Call("Qianyi5", file);
            t.Run("cancel");
            Assert.Contains("文件：" + file, Said(() => Call("MNCalculate11", EnumExcelBarMode.审计工作底稿Sheet, paper.File)));

            RichEditControl editor = WordEditor("<p><r>期末：</r>" + Field("@账户(期末借方,1001)") + "<r>元</r></p>");
            Bind(editor);
            Assert.True(Call("Word_Cal_Pro", paper.File, EnumExcelMakeModel.Default));
            Document doc = editor.Document;
            Assert.Equal("1,250.50", doc.GetText(doc.Fields.Single().ResultRange));
        }

        [Fact]
        public void AuthoringFormulas_WritesThemToTheSelectedCellsCommentOrAField_AndWorksThemOut()
        {
            var t = new TestApp();
            ZPPUBAUDGZDG paper = Paper(t);
            WorkbookView view = Editor("现金");
            IWorksheet sheet = view.ActiveWorksheet;
            Bind(view);
            sheet.Cells[1, 1].AddComment("@账户(期末借方,1001)");
            view.RangeSelection = sheet.Cells[1, 1];

            // The formula dialog opens on the selected cell's formula; accepting writes the edited one.
            Assert.True(Call("InsertBDS6", "1", paper.File));
            Assert.Equal("@账户(期末借方,1001)", ((ZPPUBQSGSBDS)Shell.Current.View.CurrentObject).BDS);
            t.Run("set BDS @账户(年初借方,1001)", "accept");
            Assert.Equal("@账户(年初借方,1001)", Comment(sheet, 1, 1));
            Assert.Equal("1,250.50", Result("BDS_JY", "@账户(期末借方,1001)"));
            Assert.Equal("2,501.00", Result("BDS_Word_Cal", "@账户(期末借方,1001)*2"));
            Call("CalcTool10", t.NewObjectSpace(), paper.File);
            Assert.EndsWith("[提示] 1,250.50", Shell.Out.ToString().Trim());

            // Comments shown (4) and hidden on the sheet (5) or in the workbook (6); a shown comment to write in (2).
            Call("InsertBDS6", "4", paper.File);
            Assert.True(sheet.Cells[1, 1].Comment.Visible);
            Call("InsertBDS6", "6", paper.File);
            Assert.False(sheet.Cells[1, 1].Comment.Visible);
            view.RangeSelection = sheet.Cells[0, 0];
            Call("InsertBDS6", "2", paper.File);
            Assert.True(sheet.Cells[0, 0].Comment.Visible);

            // A field reference and a tick into the selection, their texts made formulas (9), then cleared once confirmed (3).
            view.RangeSelection = sheet.Cells[2, 1, 3, 1];
            Call("TCTAODA", "1", "Name");
            Assert.Equal("[Name]", sheet.Cells[3, 1].Text);
            Call("TCTrue17");
            Call("InsertBDS6", "9", paper.File);
            Assert.Equal(new[] { "@系统字段(√)", "@系统字段(√)" }, new[] { Comment(sheet, 2, 1), Comment(sheet, 3, 1) });
            Shell.In = new StringReader("y\n");
            Call("InsertBDS6", "3", paper.File);
            Assert.Null(Comment(sheet, 3, 1));

            // In a document, the dialog opens on the selected field's formula; accepting puts a new field at the caret.
            RichEditControl editor = WordEditor("<p><r>期末：</r>" + Field("@账户(期末借方,1001)") + "</p>");
            Bind(editor);
            Document doc = editor.Document;
            doc.Selection = doc.Fields[0].Range;
            Assert.True(Call("InsertBDS6_WD"));
            Assert.Equal("@账户(期末借方,1001)", ((ZPPUBQSGSBDS)Shell.Current.View.CurrentObject).BDS.Trim());
            t.Run("set BieMin 年初", "set BDS @账户(年初借方,1001)", "accept");
            Assert.Equal(" MERGEFIELD 年初 \\@账户(年初借方,1001) ", doc.GetText(doc.Fields[0].CodeRange));
        }

        [Fact]
        public void IndexNumbersAndNavigation_PutPickedCodesInTheSelectedCell_AndOpenWhatTheCellNames()
        {
            var t = new TestApp();
            ZPPUBAUDGZDG paper = Paper(t);
            IObjectSpace os = t.NewObjectSpace();
            var detail = os.CreateObject<ZPPUBAUDGZDGSheet>();
            detail.ZPPUBAUDGZDG = os.GetObject(paper);
            detail.SheetName = "明细表";
            detail.Code = "A1-2";
            foreach (var kind in new[] { EnumItemType.AudZbOption, EnumItemType.AudZBLX })
            {
                var item = os.CreateObject<ZPPUBEnumItem>();
                item.ItemType = kind;
                item.Code = "Z" + (int)kind;
                item.Name = kind == EnumItemType.AudZbOption ? "重要" : "实质性程序";
            }
            var template = os.CreateObject<ZPPUBGZDGTPLItem>();
            template.Code = "A1-1";
            template.Name = "货币资金审定表";
            os.CommitChanges();
            WorkbookView view = Editor("审定表");
            IWorksheet sheet = view.ActiveWorksheet;
            Bind(view);

            foreach (string funID in new[] { "JCSY12", "Insert_SJJL", "QTDG14" })
            {
                view.RangeSelection = sheet.Cells[sheet.UsedRange.RowCount, 3];
                Call(funID);
                t.Run("select 1", "accept");
            }
            Assert.Equal(new[] { "A1-2", "Z1", "实质性程序" }, new[] { sheet.Cells[1, 3].Text, sheet.Cells[2, 3].Text, sheet.Cells[3, 3].Text });

            Call("InsertBDS6", "8", paper.File);
            Assert.Equal(paper.Oid, ((ListView)Shell.Current.View).Objects.Cast<ZPPUBAUDGZDG>().Single().Oid);
            Assert.Contains("文件：", t.Run("close") + Said(() => Call("InsertBDS6", "10", paper.File)));
            Assert.True(Call("DGTO_CZ", "1"));

            // In a template, the index number under the cursor opens its template.
            sheet.Cells[5, 0].Value = "A1-1 货币资金";
            view.RangeSelection = sheet.Cells[5, 0];
            Bind(view, EnumExcelBarMode.定稿表Sheet);
            Call("LCDG13");
            Assert.Equal(template.Oid, ((ZPPUBGZDGTPLItem)Shell.Current.View.CurrentObject).Oid);
        }

        [Fact]
        public void SavingTheWorkbook_MakesUnlockedSheetRecords_ThenLocksAndAliasesGoToTheActiveSheet()
        {
            var t = new TestApp();
            ZPPUBAUDGZDG paper = Paper(t);
            string oid = paper.Oid.ToString();
            WorkbookView view = Editor("审定表", "明细表");
            foreach (IWorksheet s in view.ActiveWorkbook.Worksheets)
            {
                s.Cells[0, 5].Value = s.Name == "审定表" ? "A1-1" : "A1-2";
                s.Cells[0, 5].AddComment("索引号");
            }
            Bind(view);

            Assert.True(Call("OffSave", oid, true));
            var records = t.NewObjectSpace().GetObjects<ZPPUBAUDGZDGSheet>(null).OrderBy(r => r.SeqId).ToList();
            Assert.Equal(new[] { "审定表 A1-1 普通", "明细表 A1-2 普通" }, records.Select(r => r.SheetName + " " + r.Code + " " + r.XAFLock));

            Assert.Contains("审定表锁定完成", Said(() => Call("LOCK16", oid)));
            Assert.Equal(EnumXAFLock.锁定, t.NewObjectSpace().GetObjectByKey<ZPPUBAUDGZDGSheet>(records[0].Oid).XAFLock);
            Assert.Contains("审定表解锁完成", Said(() => Call("LOCK16", oid)));

            IWorksheet sheet = view.ActiveWorksheet;
            sheet.Cells[1, 1].Value = "期末数";
            view.RangeSelection = sheet.Cells[2, 1, 4, 1];
            Call("Alias9", "DYG", oid);
            t.Run("accept");
            IName alias = sheet.Names.Single();
            Assert.Equal("=审定表!$B$3:$B$5", alias.RefersTo);
            Assert.Contains("别名：" + alias.Name, Said(() => Call("Alias9", "Dis", oid)));
            Call("Alias9", "9", oid);
            Assert.Equal(alias.Name, ((ListView)Shell.Current.View).Objects.Cast<ZPPUBGZDGShtAlias>().Single().AliasName);
        }

        [Fact]
        public void CopyingSheetsOfOtherPapers_PutsThemAfterTheActiveSheetWithCellsCommentsAndMerges()
        {
            var t = new TestApp();
            Paper(t);
            IObjectSpace os = t.NewObjectSpace();
            var bank = os.CreateObject<ZPPUBAUDGZDG>();
            bank.Name = "银行存款";
            bank.ZPPUBDBCWCX = GVar.SVar.CurrentZPPUBDBCWCXOid;
            bank.ZPAUDAccountBookOid = GVar.SVar.CurrentZPAUDAccountBookOid;
            bank.File = os.CreateObject<ZPPUBDocFileData>();
            bank.File.Content = Encoding.UTF8.GetBytes("<workbook><sheet name=\"明细表\"><c r=\"0\" c=\"0\" t=\"s\" v=\"银行存款明细\"/>"
                + "<c r=\"1\" c=\"1\" t=\"n\" v=\"800\" comment=\"@账户(期末借方,1002)\"/><merge r=\"0\" c=\"0\" rows=\"1\" columns=\"3\"/></sheet>"
                + "<sheet name=\"说明\"><c r=\"0\" c=\"0\" t=\"s\" v=\"无异常\"/></sheet></workbook>");
            foreach (string name in new[] { "明细表", "说明" })
            {
                var record = os.CreateObject<ZPPUBAUDGZDGSheet>();
                record.ZPPUBAUDGZDG = bank;
                record.SheetName = name;
            }
            os.CommitChanges();
            WorkbookView view = Editor("审定表", "明细表");
            Bind(view);

            foreach (string funID in new[] { "ZuZhuang4", "Qianyi5" })
            {
                Assert.True(Call(funID, "底稿.xlsx"));
                var rows = ((ListView)Shell.Current.View).Objects.Cast<ZPPUBAUDGZDGSheet>().ToList();
                t.Run("select " + (rows.FindIndex(r => r.SheetName == (funID == "ZuZhuang4" ? "明细表" : "说明")) + 1), "accept");
            }
            Assert.Equal(new[] { "审定表", "说明", "明细表_1", "明细表" }, view.ActiveWorkbook.Worksheets.Select(s => s.Name));
            IWorksheet copy = view.ActiveWorkbook.Worksheets["明细表_1"];
            Assert.Equal(800d, copy.Cells[1, 1].Value);
            Assert.Equal("@账户(期末借方,1002)", Comment(copy, 1, 1));
            Assert.Equal("$A$1:$C$1", copy.Cells[0, 1].MergeArea.Address);
            Assert.Equal("无异常", view.ActiveWorkbook.Worksheets["说明"].Cells[0, 0].Text);
        }

        [Fact]
        public void ReviewOpinions_GetThePaperAndTheActiveSheetsNameRangeAndIndexNumber()
        {
            var t = new TestApp();
            ZPPUBAUDGZDG paper = Paper(t);
            string oid = paper.Oid.ToString();
            IObjectSpace os = t.NewObjectSpace();
            var record = os.CreateObject<ZPPUBAUDGZDGSheet>();
            record.ZPPUBAUDGZDG = os.GetObject(paper);
            record.SheetName = "审定表";
            record.Code = "A1-1";
            os.CommitChanges();
            WorkbookView view = Editor("审定表");
            view.RangeSelection = view.ActiveWorksheet.Cells[1, 1, 2, 2];
            Bind(view);

            var opinions = new[] { "1", "2", "3" }.Select(mode =>
            {
                Call("FHYJ15", mode, EnumExcelBarMode.审计工作底稿Sheet, oid);
                var o = (ZPPUBAUDGZDGFHYJ)Shell.Current.View.CurrentObject;
                t.Run("commit", "close");
                return o.FHYJType + " " + o.SheetName + " " + o.SheetRange + " " + o.Code + " " + (o.ZPPUBAUDGZDG.Oid == paper.Oid);
            });
            Assert.Equal(new[] { "GZZY    True", "GZZY_Sheet 审定表  A1-1 True", "GZZY_SheetRange 审定表 $B$2:$C$3 A1-1 True" }, opinions);
            Call("FHYJ15", "5", EnumExcelBarMode.审计工作底稿Sheet, oid);
            Assert.Equal(3, ((ListView)Shell.Current.View).Objects.Count);
            Call("FHYJ15", "4", EnumExcelBarMode.审计工作底稿Sheet, oid);
            Assert.Equal("ZPPUBAUDGZDG_DetailView_FH", Shell.Current.View.Id);
            Call("FHYJ15", "1.1", EnumExcelBarMode.抽取其母底稿, oid);
            Assert.Equal(paper.Oid, ((ZPPUBAUDGZDG)Shell.Current.View.CurrentObject).Oid);
            Call("FHYJ15", "JCFH", EnumExcelBarMode.审计工作底稿Sheet, oid);
            Assert.Equal("ZPPUBNewTodoSimplePro_ListView", Shell.Current.View.Id);
        }
    }
}
