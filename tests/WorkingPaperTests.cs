/*
 * Tests of the working-paper jobs. Each test builds a fresh TestApp and usually makes a project
 * and book current through CurrentBook. It then stores templates, notes and papers whose Word,
 * xlsx or pdf content is built in memory by the helpers below, commits, and triggers a job either
 * through shell commands or through ZPUtilsFun.ZP_GetObject with EnumDll._104 and a job name.
 * Results are read back through a new object space, so assertions see only what was committed.
 * Where a job stops at the licence message, the test calls the steps that follow the gate itself,
 * on the stored content.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using Aspose.Words;
using Aspose.Words.Fields;
using DevExpress.ExpressApp;
using pellavel.Module;
using pellavel.Module.audDB;
using pellavel.Module.Public;
using pellavel.Module.pub;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using SpreadsheetGear;
using Xunit;

namespace Audit.Tests
{
    /// <summary>The jobs of the working-paper module (003), run as the program joins them.</summary>
    public class WorkingPaperTests
    {
        /// <summary>A project and book of the 2024 audit made current (NotesTests' helper); answers the book's template group in the object space.</summary>
        static ZPPUBMBGroup CurrentBook(TestApp t, IObjectSpace os)
        {
            // Single() throws unless exactly one template group exists after CurrentPeriod, so
            // every caller relies on the book setup leaving one group.
            NotesTests.CurrentPeriod(t, true);
            return os.GetObjects<ZPPUBMBGroup>(null).Single();
        }

        /// <summary>A paragraph holding a merge field with the code " MERGEFIELD alias \formula \* MERGEFORMAT".</summary>
        static Paragraph FieldParagraph(Document doc, string formula)
        {
            // The field is assembled node by node: start, code run, separator, result run, end.
            // The result run «公式» is what stays visible when a job leaves a field alone, and later
            // tests compare against it. For formula "@比例(1)+100" the code reads " MERGEFIELD 公式
            // \@比例(1)+100 \* MERGEFORMAT ".
            var p = new Paragraph(doc);
            p.AppendChild(new FieldStart(doc, FieldType.FieldMergeField));
            p.AppendChild(new Run(doc, " MERGEFIELD 公式 \\" + formula + " \\* MERGEFORMAT "));
            p.AppendChild(new FieldSeparator(doc));
            p.AppendChild(new Run(doc, "«公式»"));
            p.AppendChild(new FieldEnd(doc));
            return p;
        }

        static byte[] Save(Document doc)
        {
            var ms = new MemoryStream();
            // Saved as binary .doc, which matches the ".doc" file names the tests store the
            // content under.
            doc.Save(ms, SaveFormat.Doc);
            return ms.ToArray();
        }

        static string[] FieldResults(byte[] content)
        {
            // Reloads the bytes and returns each field's result in document order, so a test can
            // see what a job wrote into every field.
            var doc = new Document(new MemoryStream(content));
            return doc.GetChildNodes(NodeType.FieldStart, true).Cast<FieldStart>().Select(f => f.GetField().Result).ToArray();
        }

        /// <summary>A table of a header row, a row holding the formula's field and an empty row.</summary>
        static Aspose.Words.Tables.Table FormulaTable(Document doc, string formula)
        {
            // Three rows of two cells. Row 0 holds the headers, row 1 holds the formula field in
            // its first cell, and row 2 is empty. Rows() then reads such a table as "项目|期末数", then
            // "<field code and result>|", then "|".
            var table = new Aspose.Words.Tables.Table(doc);
            foreach (int r in new[] { 0, 1, 2 })
            {
                var row = new Aspose.Words.Tables.Row(doc);
                foreach (int c in new[] { 0, 1 })
                {
                    var cell = new Aspose.Words.Tables.Cell(doc);
                    // Every cell gets a paragraph, so the LastParagraph call on the next line
                    // always has one to append to.
                    cell.AppendChild(r == 1 && c == 0 ? FieldParagraph(doc, formula) : new Paragraph(doc));
                    if (r == 0) cell.LastParagraph.AppendChild(new Run(doc, c == 0 ? "项目" : "期末数"));
                    row.AppendChild(cell);
                }
                table.AppendChild(row);
            }
            return table;
        }

        /// <summary>The rows of a document's tables, each as its cells' texts joined by "|".</summary>
        static string[] Rows(byte[] content)
        {
            // GetText ends paragraphs with "\r" and cells with "\a"; both are stripped so that a
            // row reads "a|b". Field code text stays in the cell text, which is why later
            // assertions on a formula row use EndsWith.
            return new Document(new MemoryStream(content)).GetChildNodes(NodeType.Row, true).Cast<Aspose.Words.Tables.Row>()
                .Select(r => string.Join("|", r.Cells.Select(c => c.GetText().Replace("\r", "").Replace("\a", "")))).ToArray();
        }

        /// <summary>A stored document of a kind, as the file of its source object.</summary>
        static ZPPUBDocFileData DocFile(IObjectSpace os, ZPLiteBase source, EnumDocType kind, string fileName, byte[] content)
        {
            var f = os.CreateObject<ZPPUBDocFileData>();
            f.DocType = kind;
            f.FileName = fileName;
            // The SrcTypeName/SrcOid pair is what links a stored document to its owner. The
            // evidence and report tests assert this same pair on the files the jobs make.
            f.SrcTypeName = source.GetType().FullName;
            f.SrcOid = source.Oid.ToString();
            f.Content = content;
            return f;
        }

        /// <summary>A note of the period on a new note item with a column (期末数, column 2), with rows of name and amount.</summary>
        static ZPPUBFZTPLitem Note(IObjectSpace os, Guid period, string code, params string[] rows)
        {
            // The note item, its amount column and the note are all created in the given object
            // space. Nothing is committed here; the caller commits.
            var item = os.CreateObject<ZPPUBFZTPLitem>();
            item.Code = code;
            item.Name = "附注" + code;
            var column = os.CreateObject<ZPPUBFZTPLThree>();
            column.ZPPUBFZTPLitem = item;
            column.ExcelCol = 2;
            column.FZColType = EnumFZColType.借方发生;
            column.Name = "期末数";
            var note = os.CreateObject<ZPPUBAUDFZ>();
            note.ZPPUBAUDZJBB_SearchClass = period;
            note.ZPPUBFZTPLitem = item;
            // Values are taken in (name, amount) pairs. A trailing odd value is ignored, and no
            // values gives a note without rows, which is how notes 02 and 09 count as having no
            // data. For ("现金","200","银行存款","300") the rows get SeqId 1 and 2.
            for (int i = 0; i + 1 < rows.Length; i += 2)
            {
                var row = os.CreateObject<ZPPUBAUDFZThree>();
                row.ZPPUBAUDFZ = note;
                row.SeqId = (uint)(i / 2 + 1);
                row.Name = rows[i];
                row.S1 = rows[i + 1];
            }
            return item;
        }

        [Fact]
        public void NotesDocument_IsMadeFromTheNotesTemplate_ReMade_AndLosesTheTablesOfNotesWithoutData()
        {
            var t = new TestApp();
            IObjectSpace os = t.NewObjectSpace();
            ZPPUBMBGroup group = CurrentBook(t, os);
            Guid period = ZPUtilsFunOpen.Get_ZJBB(os, GVar.SVar.ZPAUDAccountEndYear);
            // Before the book's group points at a notes template, generation stops with this
            // message instead of making a paper.
            Assert.Contains("请先执行【工作模版组合】，选择“附注格式模版”", t.RunLicensed("open ZPPUBAUDFZ_ListView_BN", "do ZPPUBAUDFZ_SimpleAction"));

            var template = os.CreateObject<ZPPUBGZDGTPLItem>();
            template.Code = "FZ";
            template.Name = "财务报表附注";
            // The group refers to its notes template by Oid, not by reference.
            group.ZPPUBGZDGTPLItemFZ = template.Oid;
            Note(os, period, "01", "银行存款", "1500.50");
            Note(os, period, "02");
            var doc = new Document();
            doc.AppendChild(FormulaTable(doc, "@附注体(01)"));
            doc.AppendChild(FormulaTable(doc, "@附注体(02)"));
            doc.AppendChild(FieldParagraph(doc, "@系统字段(编制人)"));
            // The template document holds a table for note 01, which has data, a table for note
            // 02, which has none, and a field for the editor's name.
            DocFile(os, template, EnumDocType.Word, "附注.doc", Save(doc));
            os.CommitChanges();

            t.RunLicensed("open ZPPUBAUDFZ_ListView_BN", "do ZPPUBAUDFZ_SimpleAction");
            ZPPUBAUDGZDG paper = t.NewObjectSpace().GetObjects<ZPPUBAUDGZDG>(null).Single();
            // Code and name come from the template, the document kind from its file, and the year
            // from the 2024 audit.
            Assert.Equal(new object[] { "FZ", "财务报表附注", EnumDocType.Word, (ushort)2024 }, new object[] { paper.Code, paper.Name, paper.SelDocType, paper.Year });
            Assert.EndsWith("银行存款|1500.50", Rows(paper.File.Content)[1]);
            // 6 rows means both three-row tables were kept at generation; only the later
            // delete-empty-tables action drops one.
            Assert.Equal(6, Rows(paper.File.Content).Length);
            // The 编制人 system field resolves to the name of the user running the tests.
            Assert.Equal(Environment.UserName, FieldResults(paper.File.Content).Last());

            // Each "y\n" answers the one Yes/No question its action asks: first regenerate, then
            // delete empty tables.
            t.RunAnswering("y\n", "do ZPPUBAUDFZ_ReSC_SimpleAction");
            t.RunAnswering("y\n", "do ZPPUBAUDFZ_DelTable_SimpleAction");
            paper = t.NewObjectSpace().GetObjects<ZPPUBAUDGZDG>(null).Single();
            // One three-row table is left, the one for note 01, so only note 02's table was
            // removed.
            Assert.Equal(3, Rows(paper.File.Content).Length);
            Assert.EndsWith("银行存款|1500.50", Rows(paper.File.Content)[1]);
        }

        /// <summary>The notes list's 生成正式附注 and then 删除空表 on a notes template with the given document (none when null), notes 01 with data and 09 without; answers what 删除空表 said.</summary>
        static string DeleteEmptyNoteTables(TestApp t, Document doc)
        {
            IObjectSpace os = t.NewObjectSpace();
            ZPPUBMBGroup group = CurrentBook(t, os);
            Guid period = ZPUtilsFunOpen.Get_ZJBB(os, GVar.SVar.ZPAUDAccountEndYear);
            var template = os.CreateObject<ZPPUBGZDGTPLItem>();
            template.Code = "FZ";
            template.Name = "财务报表附注";
            group.ZPPUBGZDGTPLItemFZ = template.Oid;
            Note(os, period, "01", "银行存款", "1500.50");
            Note(os, period, "09");
            // With a null document the template has nothing to generate from, so no notes paper
            // document exists for 删除空表 to work on.
            if (doc != null) DocFile(os, template, EnumDocType.Word, "附注.doc", Save(doc));
            os.CommitChanges();
            t.RunLicensed("open ZPPUBAUDFZ_ListView_BN", "do ZPPUBAUDFZ_SimpleAction");
            return t.RunAnswering("y\n", "do ZPPUBAUDFZ_DelTable_SimpleAction");
        }

        [Fact]
        public void DeletingEmptyNoteTables_ReadsTheNoteCodeAsTheFormulasFirstArgument()
        {
            var t = new TestApp();
            var doc = new Document();
            // The first two formulas carry a second argument, so the test checks that only the
            // first argument is taken as the note code.
            foreach (string formula in new[] { "@附注体(01,1)", "@附注体(09,1)", "@附注体(01)" }) doc.AppendChild(FormulaTable(doc, formula));

            DeleteEmptyNoteTables(t, doc);

            var kept = new Document(new MemoryStream(t.NewObjectSpace().GetObjects<ZPPUBAUDGZDG>(null).Single().File.Content));
            // The table for note 09, which has no rows, is dropped. Both tables of note 01 stay,
            // whether or not their formula has a second argument.
            Assert.Equal(2, kept.GetChildNodes(NodeType.Table, true).Cast<Node>().Count());
        }

        [Fact]
        public void DeletingEmptyNoteTables_OfANotesPaperWithoutADocument_AsksForTheNotesFirst()
        {
            Assert.Contains("请先生成附注（底稿）！", DeleteEmptyNoteTables(new TestApp(), null));
        }

        [Fact]
        public void GeneratingAWordPaper_FillsItsFieldsAndMarksTheFileMade()
        {
            var t = new TestApp();
            IObjectSpace os = t.NewObjectSpace();
            CurrentBook(t, os);
            var doc = new Document();
            // With the fresh data the asserted values show the ratio term adding nothing: 0+100 is
            // written as "100.00", with two decimals.
            doc.AppendChild(FieldParagraph(doc, "@比例(1)+100"));
            ZPPUBAUDGZDG paper = Paper(os, "说明", EnumDocType.Word, "说明.doc", Save(doc));
            os.CommitChanges();

            // The job name comes first, then the paper; the call returns true once the paper's
            // Word document is filled.
            Assert.True(ZPUtilsFun.ZP_GetObject(EnumDll._104, "GZDG_HTSC", paper, null, null));

            ZPPUBDocFileData file = t.NewObjectSpace().GetObjectByKey<ZPPUBDocFileData>(paper.File.Oid);
            // CalOK is the flag the jobs set on a file once it has been generated.
            Assert.Equal(new object[] { true, "100.00" }, new object[] { file.CalOK, FieldResults(file.Content).Single() });
        }

        /// <summary>
        /// An .xlsx package as a spreadsheet program writes it: one sheet "底稿" with the cells given
        /// (the &lt;c&gt; elements), its comments part holding a comment for each (reference, text)
        /// pair, and the workbook's defined names (the &lt;definedName&gt; elements).
        /// </summary>
        static byte[] Xlsx(string cells, string names, params string[] comments)
        {
            // These namespace strings are the standard SpreadsheetML and package-relationship
            // URIs, shared by every part written below.
            const string main = "xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\"";
            const string rels = "xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\"";
            const string type = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/";
            var list = new StringBuilder();
            // Comments come in (reference, text) pairs, in the same way as Note's rows. The text
            // is inserted raw, so formulas must not contain XML markup.
            for (int i = 0; i + 1 < comments.Length; i += 2)
                list.Append("<comment ref=\"" + comments[i] + "\" authorId=\"0\"><text><r><t>" + comments[i + 1] + "</t></r></text></comment>");
            var ms = new MemoryStream();
            // The archive is disposed before ms.ToArray(), because disposing it is what finishes
            // the entries and writes the zip's central directory.
            using (var zip = new ZipArchive(ms, ZipArchiveMode.Create))
            {
                void Part(string name, string xml)
                {
                    // Disposing the writer flushes the text and closes the entry stream before the
                    // next entry is created; a ZipArchive in Create mode allows only one open
                    // entry at a time.
                    using (var w = new StreamWriter(zip.CreateEntry(name).Open())) w.Write(xml);
                }
                // The single sheet "底稿" is bound to its part through rId1. The names argument goes
                // straight into <definedNames>, and an empty string leaves that element empty.
                Part("xl/workbook.xml", "<workbook " + main + " xmlns:r=\"" + type.TrimEnd('/') + "\"><sheets><sheet name=\"底稿\" sheetId=\"1\" r:id=\"rId1\"/></sheets><definedNames>" + names + "</definedNames></workbook>");
                Part("xl/_rels/workbook.xml.rels", "<Relationships " + rels + "><Relationship Id=\"rId1\" Type=\"" + type + "worksheet\" Target=\"worksheets/sheet1.xml\"/></Relationships>");
                Part("xl/worksheets/sheet1.xml", "<worksheet " + main + "><sheetData><row r=\"1\">" + cells + "</row></sheetData></worksheet>");
                // The sheet's relationship to comments1.xml is what attaches the comments to sheet
                // 1's cells, where the jobs read them as formulas.
                Part("xl/worksheets/_rels/sheet1.xml.rels", "<Relationships " + rels + "><Relationship Id=\"rId1\" Type=\"" + type + "comments\" Target=\"../comments1.xml\"/></Relationships>");
                Part("xl/comments1.xml", "<comments " + main + "><authors><author>审计</author></authors><commentList>" + list + "</commentList></comments>");
            }
            return ms.ToArray();
        }

        /// <summary>A working paper of the current project and book with a stored document.</summary>
        static ZPPUBAUDGZDG Paper(IObjectSpace os, string name, EnumDocType kind, string fileName, byte[] content)
        {
            var paper = os.CreateObject<ZPPUBAUDGZDG>();
            paper.Name = name;
            paper.SelDocType = kind;
            // The current project and book Oids come from GVar.SVar, so CurrentBook must run first
            // for a paper to belong to them; the PDF test skips it and its papers get whatever
            // those fields hold.
            paper.ZPPUBDBCWCX = GVar.SVar.CurrentZPPUBDBCWCXOid;
            paper.ZPAUDAccountBookOid = GVar.SVar.CurrentZPAUDAccountBookOid;
            // The file's source is the paper itself, using the owner link DocFile sets.
            paper.File = DocFile(os, paper, kind, fileName, content);
            return paper;
        }

        [Fact]
        public void StoredXlsxPaper_PastTheTrialCheck_GetsItsCommentFormulasComputed_TextFormulasAsText_CellFormulasKept()
        {
            var t = new TestApp();
            IObjectSpace os = t.NewObjectSpace();
            CurrentBook(t, os);
            ZPPUBAUDGZDG paper = Paper(os, "货币资金审定表", EnumDocType.Excel, "货币资金.xlsx", Xlsx(
                "<c r=\"A1\" t=\"inlineStr\"><is><t>编制人</t></is></c><c r=\"C1\"><f>SUM(A2:A3)</f><v>0</v></c>", "",
                "B1", "@系统字段(编制人)", "B2", "@比例(1)+100", "B3", "@系统字段(货币资金审定表)"));
            os.CommitChanges();

            // The job returns true but prints the licence message. The lines below therefore do by
            // hand what the job does past that point.
            Assert.True(ZPUtilsFun.ZP_GetObject(EnumDll._104, "Excel_GZDG_HTSC", os, paper, paper.Name, true));
            Assert.Contains("账套使用未注册授权或已经到期", Shell.Out.ToString());

            // Past the trial check the stored workbook is opened and filled as Excel_DGHTSC does.
            IWorkbook book = Factory.GetWorkbookSet().Workbooks.OpenFromMemory(paper.File.Content);
            // The bar mode is set from the file before MakePro, in the order the lines below copy.
            ZPUtils.ExcelBarMode_Set(paper.File);
            ZPExcelDGFun.ZPPUBAUDGZDG_MakePro(EnumExcelMakeModel.目前工作表, paper.File.SrcTypeName, paper.File.SrcOid, book, "", null);
            IRange cells = book.Worksheets.First().Cells;
            // Cells are indexed [row, column] from zero, so [0,1] is B1. A1 keeps its text, and
            // B1, B2 and B3 take the results of their comment formulas: the user name, 100.00, and
            // the paper's own name for the 货币资金审定表 system field.
            Assert.Equal(new object[] { "编制人", Environment.UserName, "100.00", "货币资金审定表" },
                new[] { cells[0, 0].Value, cells[0, 1].Value, cells[1, 1].Value, cells[2, 1].Value });
            // The ordinary formula in C1 comes through as a formula, not as a computed value.
            Assert.Equal("=SUM(A2:A3)", cells[0, 2].Formula);
        }

        [Fact]
        public void StoredXlsxPaper_PastTheTrialCheck_FillsAContinuousDataSourceAtTheColumnsOfItsItems()
        {
            var t = new TestApp();
            IObjectSpace os = t.NewObjectSpace();
            CurrentBook(t, os);
            // A voucher source in 连续 mode with items on columns B, C and E keeps their gaps.
            var source = os.CreateObject<ZPPUBQSGSMb>();
            source.Name = "往来款项";
            source.AudQSMBLX = EnumAudQSMBLX.款项往来余额分析表;
            // 连续 mode with a gap at D checks that values land at each item's own column and are
            // not packed together.
            source.AudSJYColDY = EnumAudSJYColDY.连续;
            foreach (var c in new[] { Tuple.Create(EnumExcelCol.B, "PZH"), Tuple.Create(EnumExcelCol.C, "PZZY"), Tuple.Create(EnumExcelCol.E, "JEJF") })
            {
                var item = os.CreateObject<ZPPUBQSGSMbItem>();
                item.ZPPUBQSGSMb = source; item.ExcelCol = c.Item1; item.ZPPUBWNCXTableItemName = c.Item2;
            }
            var voucher = os.CreateObject<SampledVoucher>();
            // The voucher's account name 应收账款 matches the second argument of the A2 formula, and
            // its kind is the all-debit-records kind.
            voucher.AudPZCCGJLX = AuditItemKind.所有借方记录; voucher.TJKMMC2 = "应收账款"; voucher.PZH = "记-8"; voucher.PZZY = "收回货款"; voucher.JEJF = 1200;
            // The formula sits in A2's comment. The workbook has no cells, so everything the test
            // reads afterwards was written by MakePro.
            ZPPUBAUDGZDG paper = Paper(os, "往来", EnumDocType.Excel, "往来.xlsx", Xlsx("", "", "A2", "@数据源(往来款项,应收账款,,3)"));
            os.CommitChanges();

            IWorkbook book = Factory.GetWorkbookSet().Workbooks.OpenFromMemory(paper.File.Content);
            ZPUtils.ExcelBarMode_Set(paper.File);
            ZPExcelDGFun.ZPPUBAUDGZDG_MakePro(EnumExcelMakeModel.目前工作表, paper.File.SrcTypeName, paper.File.SrcOid, book, "", null);
            IRange cells = book.Worksheets.First().Cells;
            // Row index 1 is sheet row 2, and columns 1 to 5 are B to F. B gets PZH "记-8", C gets
            // PZZY "收回货款", D is empty, E gets JEJF 1200, and F is empty.
            Assert.Equal("记-8|收回货款||1200|", string.Join("|", Enumerable.Range(1, 5).Select(c => Convert.ToString(cells[1, c].Value))));
        }

        [Fact]
        public void EvidenceSheetOfAPaper_IsMadeOnceFromTheEvidenceTemplatesDocument_AndGenerated()
        {
            var t = new TestApp();
            IObjectSpace os = t.NewObjectSpace();
            CurrentBook(t, os);
            var template = os.CreateObject<ZPPUBGZDGTPLItem>();
            // The evidence template is given the code "QZD", the same string later passed as the
            // job name.
            template.Code = "QZD";
            template.Name = "取证单";
            var doc = new Document();
            doc.AppendChild(FieldParagraph(doc, "@系统字段(编制人)"));
            doc.AppendChild(FieldParagraph(doc, "@比例(1)+100"));
            DocFile(os, template, EnumDocType.Word, "取证单.doc", Save(doc));
            // The source paper's own document is an empty Word document; the evidence sheet is
            // built from the QZD template's document instead.
            ZPPUBAUDGZDG source = Paper(os, "货币资金", EnumDocType.Word, "货币资金.doc", Save(new Document()));
            source.SJWT = "未达账项";
            os.CommitChanges();

            Assert.True(ZPUtilsFun.ZP_GetObject(EnumDll._104, "QZD", source.Oid.ToString()));
            // The second call must not make a second sheet: Single() below fails if it did.
            Assert.True(ZPUtilsFun.ZP_GetObject(EnumDll._104, "QZD", source.Oid.ToString()));

            ZPPUBAUDGZDG evidence = t.NewObjectSpace().GetObjects<ZPPUBAUDGZDG>(null).Single(p => p.QZDOid == source.Oid.ToString());
            // The name is the source name plus "_取证单" and SJWT is copied from the source. The
            // file's owner is the new evidence paper, and CalOK shows it was generated.
            Assert.Equal(new object[] { "货币资金_取证单", "未达账项", EnumDocType.Word, true, typeof(ZPPUBAUDGZDG).FullName, evidence.Oid.ToString() },
                new object[] { evidence.Name, evidence.SJWT, evidence.SelDocType, evidence.File.CalOK, evidence.File.SrcTypeName, evidence.File.SrcOid });
            Assert.Equal(new[] { Environment.UserName, "100.00" }, FieldResults(evidence.File.Content));
        }

        [Fact]
        public void GeneralReportOfATemplateItem_GetsACopyOfTheItemsDocument_ThenStopsAtTheTrialCheck()
        {
            var t = new TestApp();
            IObjectSpace os = t.NewObjectSpace();
            var template = os.CreateObject<ZPPUBGZDGTPLItem>();
            template.Code = "BB01";
            template.Name = "资金报表";
            // The report template is a one-cell workbook; its bytes are compared byte for byte
            // after the job has copied them.
            byte[] content = Xlsx("<c r=\"A1\" t=\"inlineStr\"><is><t>资金</t></is></c>", "");
            DocFile(os, template, EnumDocType.Excel, "资金报表.xlsx", content);
            os.CommitChanges();

            // This job takes the template's Oid, not the template object.
            Assert.True(ZPUtilsFun.ZP_GetObject(EnumDll._104, "TYDGBB_Pro", template.Oid));

            ZPPUBTYDGBB report = t.NewObjectSpace().GetObjects<ZPPUBTYDGBB>(null).Single();
            Assert.Equal(new object[] { "BB01", "资金报表", "资金报表.xlsx", EnumDocType.Excel, typeof(ZPPUBTYDGBB).FullName, report.Oid.ToString() },
                new object[] { report.Code, report.Name, report.File.FileName, report.File.DocType, report.File.SrcTypeName, report.File.SrcOid });
            // The report's file content is an unchanged copy of the template's content, because
            // the trial stop comes before any filling.
            Assert.Equal(content, report.File.Content);
            Assert.Contains("账套使用未注册授权或已经到期", Shell.Out.ToString());
            // The output names the copied file as well as the licence message.
            Assert.Contains("资金报表.xlsx", Shell.Out.ToString());
        }

        [Fact]
        public void ReviewInformation_PastTheTrialCheck_WritesThePapersReviewersDatesAndOpinions()
        {
            var t = new TestApp();
            IObjectSpace os = t.NewObjectSpace();
            CurrentBook(t, os);
            var reviewer = os.CreateObject<ZPPUBMyUser>();
            reviewer.FullName = "张复核";
            var partner = os.CreateObject<ZPPUBMyUser>();
            partner.FullName = "李合伙";
            ZPPUBAUDGZDG paper = Paper(os, "货币资金", EnumDocType.Excel, "货币资金.xlsx", Xlsx("", "",
                "A1", "@系统字段(复核人)", "A2", "复核：{{@系统字段(复核日期)}}", "A3", "@系统字段(二级复核人)", "A4", "@系统字段(二级复核意见)", "A5", "@系统字段(编制人)"));
            paper.AuditUser = reviewer;
            paper.AuditDate = new DateTime(2025, 3, 1);
            paper.AuditUser2 = partner;
            paper.FHYJ2 = "同意";
            os.CommitChanges();

            Assert.True(ZPUtilsFun.ZP_GetObject(EnumDll._104, "Excel_DGFHXX_Pro", paper));
            Assert.Contains("账套使用未注册授权或已经到期", Shell.Out.ToString());
            // Even though it stops at the licence message, the job records the paper as the
            // current one in GVar.SVar.
            Assert.Equal(paper.Oid, GVar.SVar.CurrentZPPUBAUDGZDGOid);

            // Past the trial check each comment formula of the stored workbook is resolved as Excel_DGBGQM_Pro does.
            ZPPUBParaOther para = ZPUtilsObj.Get_ZPPUBParaOther(((DevExpress.ExpressApp.Xpo.XPObjectSpace)t.NewObjectSpace()).Session);
            IRange cells = Factory.GetWorkbookSet().Workbooks.OpenFromMemory(paper.File.Content).Worksheets.First().Cells;
            var texts = Enumerable.Range(0, 5).Select(r =>
            {
                // Each row's A-column comment is read as a formula and normalised by CellBds_Pro
                // before it is resolved.
                string bds = cells[r, 0].Comment.ToString();
                ZPUtils.CellBds_Pro(ref bds);
                bool write = false;
                // The write flag tells whether the mode produced text for the cell; a row whose
                // flag stays false is returned as null.
                string text = ZPExcelDGBGFun.Get_DGBG_BDSText(bds, EnumExcelMakeModel.BiaoTiChuLiHou, EnumDateGS.YMD, para, ref write);
                return write ? text : null;
            });
            // The reviewer's and the partner's full names and the opinion fill A1, A3 and A4. In
            // A2 the date in YMD form replaces the braces, giving "复核：2025-03-01". The editor
            // field in A5 gives nothing in this mode.
            Assert.Equal(new[] { "张复核", "复核：2025-03-01", "李合伙", "同意", null }, texts.ToArray());
        }

        [Fact]
        public void NoteHarvest_PastTheTrialCheck_MakesTheNoteRowsFromAPapersAliasedRange()
        {
            var t = new TestApp();
            IObjectSpace os = t.NewObjectSpace();
            CurrentBook(t, os);
            Guid period = ZPUtilsFunOpen.Get_ZJBB(os, GVar.SVar.ZPAUDAccountEndYear);
            var item = os.CreateObject<ZPPUBGZDGTPLItem>();
            // The item gets a master, with which the alias test items are set up.
            item.ZPPUBGZDGTPLMaster = os.CreateObject<ZPPUBGZDGTPLMaster>();
            var noteItem = os.CreateObject<ZPPUBFZTPLitem>();
            noteItem.Code = "01";
            // The alias is created in the object space's XPO session directly. Its name must equal
            // the workbook's defined name so that the range can be found.
            var alias = new ZPPUBGZDGTPLItemShtAlias(((DevExpress.ExpressApp.Xpo.XPObjectSpace)os).Session);
            alias.ZPPUBGZDGTPLItem = item;
            alias.AliasName = "ZPAlias0001_货币资金";
            alias.AudShtAlias = EnumAudShtAlias.三级明细账体系;
            // The 三级明细账体系 alias links to the note item by Oid; that link is what picks note code
            // 01.
            alias.ZPPUBFZTPLitem = noteItem.Oid;
            ZPPUBAUDGZDG paper = Paper(os, "货币资金", EnumDocType.Excel, "货币资金.xlsx", Xlsx(
                "<c r=\"A2\" t=\"inlineStr\"><is><t>银行存款</t></is></c><c r=\"B2\"><v>1500.5</v></c><c r=\"A3\" t=\"inlineStr\"><is><t>库存现金</t></is></c><c r=\"B3\"><v>200</v></c>",
                "<definedName name=\"ZPAlias0001_货币资金\">底稿!$A$2:$B$3</definedName>"));
            paper.ZPPUBGZDGTPLItem = item;
            os.CommitChanges();

            // Past the trial check Excel_DGHTSC saves the sheets and aliases of the stored workbook.
            ZPUtilAllExcel.Run_SaveSheetAndAlias(Factory.GetWorkbookSet().Workbooks.OpenFromMemory(paper.File.Content), EnumExcelBarMode.审计工作底稿Sheet, paper.File.SrcOid);

            ZPPUBAUDFZ note = t.NewObjectSpace().GetObjects<ZPPUBAUDFZ>(null).Single();
            // The note belongs to the current period and to the aliased note item.
            Assert.Equal(new object[] { period, "01" }, new object[] { note.ZPPUBAUDZJBB_SearchClass, note.ZPPUBFZTPLitem.Code });
            // Each row of the range gives one note row, ordered by SeqId: the first column becomes
            // Name and the second becomes J1.
            Assert.Equal(new[] { "银行存款 1500.5", "库存现金 200" }, note.ZPPUBAUDFZThrees.OrderBy(r => r.SeqId).Select(r => r.Name + " " + r.J1).ToArray());
        }

        [Fact]
        public void SavingAPaperTwice_KeepsOneValueAliasRow_NamingTheSheetTheAliasRefersTo()
        {
            var t = new TestApp();
            IObjectSpace os = t.NewObjectSpace();
            CurrentBook(t, os);
            var item = os.CreateObject<ZPPUBGZDGTPLItem>();
            item.ZPPUBGZDGTPLMaster = os.CreateObject<ZPPUBGZDGTPLMaster>();
            var alias = new ZPPUBGZDGTPLItemShtAlias(((DevExpress.ExpressApp.Xpo.XPObjectSpace)os).Session);
            alias.ZPPUBGZDGTPLItem = item;
            alias.AliasName = "ZPAlias0002_期末数";
            // The 工作底稿取值 kind makes the saved alias row store the single value the name refers to.
            alias.AudShtAlias = EnumAudShtAlias.工作底稿取值;
            ZPPUBAUDGZDG paper = Paper(os, "货币资金", EnumDocType.Excel, "货币资金.xlsx", Xlsx(
                "<c r=\"A1\" t=\"inlineStr\"><is><t>货币资金</t></is></c>", "<definedName name=\"ZPAlias0002_期末数\">Sheet1!$A$1</definedName>"));
            paper.ZPPUBGZDGTPLItem = item;
            os.CommitChanges();

            // The alias refers to a second sheet; the first, 底稿, stays the active one.
            IWorkbook book = Factory.GetWorkbookSet().Workbooks.OpenFromMemory(paper.File.Content);
            // The added sheet is asserted below under the name "Sheet1", which is the name the
            // defined name points at. 1500.5 goes into its A1.
            book.Worksheets.AddAfter(book.Worksheets.First()).Cells[0, 0].Value = 1500.5;
            ZPUtilAllExcel.Run_SaveSheetAndAlias(book, EnumExcelBarMode.审计工作底稿Sheet, paper.File.SrcOid);
            // Saving twice must update the stored alias row, not add a second one.
            ZPUtilAllExcel.Run_SaveSheetAndAlias(book, EnumExcelBarMode.审计工作底稿Sheet, paper.File.SrcOid);

            ZPPUBGZDGShtAlias saved = Assert.Single(t.NewObjectSpace().GetObjects<ZPPUBGZDGShtAlias>(null));
            // The row names the sheet from the reference, "Sheet1", not the active sheet 底稿. The
            // value is stored as a decimal.
            Assert.Equal(new object[] { "ZPAlias0002_期末数", "Sheet1", 1500.5m }, new object[] { saved.AliasName, saved.SheetName, saved.DYGValue });
        }

        [Fact]
        public void PdfAttachmentsOfTheSelectedPapers_MergeIntoOneFileOfTheUser()
        {
            var t = new TestApp();
            IObjectSpace os = t.NewObjectSpace();
            // Builds a blank PDF with the given page count; passing false to Save leaves the
            // memory stream open for ToArray.
            byte[] Pdf(int pages)
            {
                var pdf = new PdfDocument();
                for (int i = 0; i < pages; i++) pdf.AddPage();
                var ms = new MemoryStream();
                pdf.Save(ms, false);
                return ms.ToArray();
            }
            // The CompoundDoc kind with .pdf content marks these papers as PDF attachments for the
            // merge.
            Paper(os, "函证", EnumDocType.CompoundDoc, "函证.pdf", Pdf(1));
            Paper(os, "盘点表", EnumDocType.CompoundDoc, "盘点表.pdf", Pdf(2));
            os.CommitChanges();
            // Opening the list view through RunLicensed gives the Shell a current view whose
            // objects are the two committed papers.
            t.RunLicensed("open ZPPUBAUDGZDG_ListView");
            var view = (ListView)Shell.Current.View;

            object result = null, none = null;
            // The arguments are the view, the output name without extension, the user Oid, a flag,
            // and the papers to merge. The result comes back through the ref arguments.
            ZPUtilsFun.ZP_GetObject(EnumDll._104, "ZP_PDF_SC", view, "底稿合并", "u1", true, view.Objects.Cast<ZPLiteBase>().ToList(), ref result, ref none);

            // The merged file is stored as a file record of user "u1", named after the second
            // argument plus ".pdf".
            ZPPUBFileMake made = t.NewObjectSpace().GetObjects<ZPPUBFileMake>(null).Single();
            Assert.Equal(new[] { "u1", "底稿合并.pdf" }, new[] { made.UserOid, made.File.FileName });
            // 1 page plus 2 pages gives 3, so both attachments were merged in full.
            Assert.Equal(3, PdfReader.Open(new MemoryStream(made.File.Content), PdfDocumentOpenMode.Import).PageCount);
        }

        [Fact]
        public void HarvestingNoteDataFromExcelPapers_IsRefusedByTheEditionCheckForEachSpreadsheetPaper()
        {
            var t = new TestApp();
            IObjectSpace os = t.NewObjectSpace();
            CurrentBook(t, os);
            // One Excel paper and one Word paper, both with empty files, so the edition check is
            // the only Excel work that can happen.
            foreach (EnumDocType kind in new[] { EnumDocType.Excel, EnumDocType.Word })
            {
                var paper = os.CreateObject<ZPPUBAUDGZDG>();
                paper.Name = "底稿" + kind;
                paper.SelDocType = kind;
                paper.ZPPUBDBCWCX = GVar.SVar.CurrentZPPUBDBCWCXOid;
                paper.ZPAUDAccountBookOid = GVar.SVar.CurrentZPAUDAccountBookOid;
                paper.File = os.CreateObject<ZPPUBDocFileData>();
                paper.File.DocType = kind;
                paper.File.SrcTypeName = typeof(ZPPUBAUDGZDG).FullName;
                paper.File.SrcOid = paper.Oid.ToString();
            }
            os.CommitChanges();

            string output = t.RunLicensed("open ZPPUBAUDFZ_ListView_BN", "do ZPPUBAUDReadBM_SimpleAction");

            // Exactly one output line carries the licence message: the Excel paper triggers it and
            // the Word paper does not.
            Assert.Single(output.Split('\n'), l => l.Contains("账套使用未注册授权或已经到期"));
            // The reported count is 1, so only one paper was generated by this run.
            Assert.Contains("本次底稿生成数：1", output);
        }

        [Fact]
        public void WordPaperGeneration_WritesOneValueFormulasIntoTheirFields_KeepsOtherFields_AndMarksTheFileMade()
        {
            var t = new TestApp();
            IObjectSpace os = t.NewObjectSpace();
            CurrentBook(t, os);
            var doc = new Document();
            doc.AppendChild(FieldParagraph(doc, "@比例(1)+100"));
            // A field whose code holds no @-formula keeps its placeholder result.
            doc.AppendChild(FieldParagraph(doc, "单位名称"));
            var paper = os.CreateObject<ZPPUBAUDGZDG>();
            paper.Name = "说明";
            paper.SelDocType = EnumDocType.Word;
            paper.File = os.CreateObject<ZPPUBDocFileData>();
            paper.File.DocType = EnumDocType.Word;
            paper.File.FileName = "说明.doc";
            paper.File.SrcTypeName = typeof(ZPPUBAUDGZDG).FullName;
            paper.File.SrcOid = paper.Oid.ToString();
            paper.File.Content = Save(doc);
            os.CommitChanges();

            // This job takes the document kind, the object space, the file and the paper name; the
            // other generation job took the paper.
            Assert.True(ZPUtilsFun.ZP_GetObject(EnumDll._104, "WNCX_DGHTSC", EnumDocType.Word, os, paper.File, paper.Name, true));

            ZPPUBDocFileData file = t.NewObjectSpace().GetObjectByKey<ZPPUBDocFileData>(paper.File.Oid);
            Assert.True(file.CalOK);
            Assert.Equal(new[] { "100.00", "«公式»" }, FieldResults(file.Content));
            // As with the review job, generation records the paper as the current one.
            Assert.Equal(paper.Oid, GVar.SVar.CurrentZPPUBAUDGZDGOid);
        }

        [Fact]
        public void WordPaperGeneration_LeavesUnreadableContentAndPapersWithoutSourceUnfilled()
        {
            var t = new TestApp();
            IObjectSpace os = t.NewObjectSpace();
            var broken = os.CreateObject<ZPPUBDocFileData>();
            broken.DocType = EnumDocType.Word;
            // Three bytes that are not a Word document: generation must not mark this file made.
            broken.Content = new byte[] { 1, 2, 3 };
            var doc = new Document();
            doc.AppendChild(FieldParagraph(doc, "@比例(1)+100"));
            var orphan = os.CreateObject<ZPPUBDocFileData>();
            orphan.DocType = EnumDocType.Word;
            orphan.FileName = "孤立.doc";
            orphan.SrcTypeName = typeof(ZPPUBAUDGZDG).FullName;
            // A random Oid, so no paper exists as this file's source.
            orphan.SrcOid = Guid.NewGuid().ToString();
            orphan.Content = Save(doc);
            os.CommitChanges();

            ZPUtilsFun.ZP_GetObject(EnumDll._104, "WNCX_DGHTSC", EnumDocType.Word, os, broken, "坏", true);
            ZPUtilsFun.ZP_GetObject(EnumDll._104, "WNCX_DGHTSC", EnumDocType.Word, os, orphan, "孤立", true);

            IObjectSpace check = t.NewObjectSpace();
            Assert.False(check.GetObjectByKey<ZPPUBDocFileData>(broken.Oid).CalOK);
            ZPPUBDocFileData saved = check.GetObjectByKey<ZPPUBDocFileData>(orphan.Oid);
            // The orphan file is marked made, but its formula field keeps the placeholder: with no
            // source paper nothing is filled.
            Assert.True(saved.CalOK);
            Assert.Equal(new[] { "«公式»" }, FieldResults(saved.Content));
        }

        [Fact]
        public void FontBatch_RewritesTheFontsOfWordTemplatesOnly()
        {
            var t = new TestApp();
            IObjectSpace os = t.NewObjectSpace();
            // Each file holds one run per font, named after its font, so the fonts can be read
            // back in order.
            ZPPUBDocFileData Word(string srcType, EnumDocType kind)
            {
                var doc = new Document();
                var p = new Paragraph(doc);
                foreach (string font in new[] { "仿宋_GB2312", "Times New Roman", "方正姚体", "黑体" })
                {
                    var r = new Run(doc, font);
                    r.Font.Name = font;
                    p.AppendChild(r);
                }
                doc.AppendChild(p);
                var f = os.CreateObject<ZPPUBDocFileData>();
                f.FileName = "模版.doc";
                f.DocType = kind;
                f.SrcTypeName = srcType;
                f.Content = Save(doc);
                return f;
            }
            ZPPUBDocFileData template = Word(typeof(ZPPUBGZDGTPLItem).FullName, EnumDocType.Word);
            ZPPUBDocFileData paper = Word(typeof(ZPPUBAUDGZDG).FullName, EnumDocType.Word);
            // An Excel-typed file owned by a template checks that the batch looks at the document
            // kind as well as the owner type.
            ZPPUBDocFileData sheet = Word(typeof(ZPPUBGZDGTPLItem).FullName, EnumDocType.Excel);
            os.CommitChanges();

            Assert.True(ZPUtilsFun.ZP_GetObject(EnumDll._104, "Word_Font_PL"));

            IObjectSpace check = t.NewObjectSpace();
            string[] Fonts(ZPPUBDocFileData f) => new Document(new MemoryStream(check.GetObjectByKey<ZPPUBDocFileData>(f.Oid).Content))
                .GetChildNodes(NodeType.Run, true).Cast<Run>().Select(r => r.Font.Name).ToArray();
            // On the Word template, 仿宋_GB2312 becomes 仿宋, Times New Roman and 方正姚体 become 宋体, and
            // 黑体 stays.
            Assert.Equal(new[] { "仿宋", "宋体", "宋体", "黑体" }, Fonts(template));
            // A paper's Word file keeps its fonts: only template-owned files are rewritten.
            Assert.Equal(new[] { "仿宋_GB2312", "Times New Roman", "方正姚体", "黑体" }, Fonts(paper));
            Assert.Equal(new[] { "仿宋_GB2312", "Times New Roman", "方正姚体", "黑体" }, Fonts(sheet));
        }

        [Fact]
        public void PrintFill_FillsTheFieldsFromTheObjectAndSavesTheDocument()
        {
            var t = new TestApp();
            IObjectSpace os = t.NewObjectSpace();
            var project = os.CreateObject<AuditProject>();
            project.Name = "审计项目甲";
            var doc = new Document();
            // The field code "Name" is a property of AuditProject, which is how the fill finds the
            // value for the field.
            doc.AppendChild(FieldParagraph(doc, "Name"));
            var template = os.CreateObject<ZPPUBExcelTaoDaMB>();
            template.File = os.CreateObject<ZPPUBDocFileData>();
            template.File.Content = Save(doc);
            os.CommitChanges();

            object path = null;
            // The template, the object and its type info go in; the path of the saved document
            // comes back through the ref argument.
            ZPUtilsFun.ZP_GetObject(EnumDll._104, "TaoDaMake_Word", template, project, XafTypesInfo.Instance.FindTypeInfo(typeof(AuditProject)), true, ref path);

            Assert.True(File.Exists((string)path));
            // The saved file holds the project's name as the result of the field.
            Assert.Equal(new[] { "审计项目甲" }, FieldResults(File.ReadAllBytes((string)path)));
        }

        [Fact]
        public void FormulaCheck_GivesOneValueFormulasTheirValue_AndNamesAMissingDataSourceTemplate()
        {
            var t = new TestApp();
            object value = null;
            // The asserted values show the ratio term adding nothing on fresh data: 0*3+1.5 gives
            // "1.50".
            Assert.True(ZPUtilsFun.ZP_GetObject(EnumDll._104, "BDS_JY", "@比例(2)*3+1.5", null, ref value));
            Assert.Equal("1.50", value);

            // The template name is cut from a prefix counted in double-byte units ("@数据源(" is 8 units).
            Assert.True(ZPUtilsFun.ZP_GetObject(EnumDll._104, "BDS_JY", "@数据源(应收账款,1122,5)", null, ref value));
            // A missing template gives an empty value, yet the check still returns true, and the
            // message is printed on a line of its own.
            Assert.Equal("", value);
            Assert.Contains("不存在数据源模版名称：应收账款" + Environment.NewLine, Shell.Out.ToString());
        }

        [Fact]
        public void WordPaperGeneration_FillsANoteTableFromADataSourceFormula_AddingRowsBelowTheFormulaRow()
        {
            var t = new TestApp();
            IObjectSpace os = t.NewObjectSpace();
            CurrentBook(t, os);
            Guid period = ZPUtilsFunOpen.Get_ZJBB(os, GVar.SVar.ZPAUDAccountEndYear);
            // Three rows for note 01, in SeqId order 现金, 银行存款, 其他货币资金, which is the order they are
            // asserted to fill the table.
            Note(os, period, "01", "现金", "200", "银行存款", "300", "其他货币资金", "400");
            var source = os.CreateObject<ZPPUBQSGSMb>();
            source.Name = "附注表";
            // The source is the 底稿专用表 kind, named as the formula's first argument. The second
            // argument, 01, is the note code.
            source.AudQSMBLX = EnumAudQSMBLX.底稿专用表;
            var doc = new Document();
            doc.AppendChild(FormulaTable(doc, "@数据源(附注表,01,1)"));
            ZPPUBAUDGZDG paper = Paper(os, "货币资金", EnumDocType.Word, "货币资金.doc", Save(doc));
            os.CommitChanges();

            // Generation goes through the file, which is linked to the paper and through it to the
            // current book and period.
            ZPUtilsFun.ZP_GetObject(EnumDll._104, "WNCX_DGHTSC", EnumDocType.Word, os, paper.File, "货币资金", true);

            string[] rows = Rows(t.NewObjectSpace().GetObjectByKey<ZPPUBDocFileData>(paper.File.Oid).Content);
            // The formula row takes the first note row (the field keeps its code, its result is the name); one row is added.
            Assert.Equal(4, rows.Length);
            Assert.Equal("项目|期末数", rows[0]);
            // The cell text is the field code followed by the result, so the check matches only
            // the end of the row.
            Assert.EndsWith("MERGEFORMAT 现金|200", rows[1]);
            Assert.Equal(new[] { "银行存款|300", "其他货币资金|400" }, rows.Skip(2).ToArray());
        }

        [Fact]
        public void WordPaperGeneration_WithAContinuationField_FillsTheContinuationBlockFromTheContinuationRowOn()
        {
            var t = new TestApp();
            IObjectSpace os = t.NewObjectSpace();
            CurrentBook(t, os);
            Guid period = ZPUtilsFunOpen.Get_ZJBB(os, GVar.SVar.ZPAUDAccountEndYear);
            Note(os, period, "01", "现金", "200", "银行存款", "300", "其他货币资金", "400");
            var source = os.CreateObject<ZPPUBQSGSMb>();
            source.Name = "附注表";
            source.AudQSMBLX = EnumAudQSMBLX.底稿专用表;
            var doc = new Document();
            // Header, formula row, two empty rows, and the continuation row.
            Aspose.Words.Tables.Table table = FormulaTable(doc, "@数据源(附注表,01,1)");
            // Clone(true) copies the empty row with its cells and paragraphs, giving a second
            // empty row after the first.
            table.AppendChild(table.Rows[2].Clone(true));
            var continuation = (Aspose.Words.Tables.Row)table.Rows[2].Clone(true);
            // The @续上() field goes after the cloned row's empty paragraph in its first cell; that
            // field is what marks this row as the continuation row.
            continuation.Cells[0].AppendChild(FieldParagraph(doc, "@续上()"));
            table.AppendChild(continuation);
            doc.AppendChild(table);
            ZPPUBAUDGZDG paper = Paper(os, "货币资金", EnumDocType.Word, "货币资金.doc", Save(doc));
            os.CommitChanges();

            ZPUtilsFun.ZP_GetObject(EnumDll._104, "WNCX_DGHTSC", EnumDocType.Word, os, paper.File, "货币资金", true);

            string[] rows = Rows(t.NewObjectSpace().GetObjectByKey<ZPPUBDocFileData>(paper.File.Oid).Content);
            // The first block fills the formula row and the two rows below it; the continuation block
            // starts on the continuation row (through its field), its leading column from the first record on.
            Assert.Equal(new[] { "银行存款|300", "其他货币资金|400" }, rows.Skip(2).Take(2).ToArray());
            // The continuation row is index 4. Its leading cell holds the field code followed by
            // 现金, the first record, and its amount cell is empty.
            Assert.EndsWith("MERGEFORMAT 现金|", rows[4]);
            // Exactly one row follows the continuation row here, and it carries the next record's
            // name without an amount.
            Assert.Equal(new[] { "银行存款|" }, rows.Skip(5).ToArray());
        }
    }
}
