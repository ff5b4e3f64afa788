using System;
using System.IO;
using System.Linq;
using Aspose.Words;
using Aspose.Words.Fields;
using DevExpress.ExpressApp;
using pellavel.Module;
using pellavel.Module.audDB;
using pellavel.Module.Public;
using Xunit;

namespace Audit.Tests
{
    /// <summary>The jobs of the working-paper module (003), run as the program joins them.</summary>
    public class WorkingPaperTests
    {
        /// <summary>A project and book of the 2024 audit made current (NotesTests' helper); answers the book's template group in the object space.</summary>
        static ZPPUBMBGroup CurrentBook(TestApp t, IObjectSpace os)
        {
            NotesTests.CurrentPeriod(t, true);
            return os.GetObjects<ZPPUBMBGroup>().Single();
        }

        /// <summary>A paragraph holding a merge field with the code " MERGEFIELD alias \formula \* MERGEFORMAT".</summary>
        static Paragraph FieldParagraph(Document doc, string formula)
        {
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
            doc.Save(ms, SaveFormat.Doc);
            return ms.ToArray();
        }

        static string[] FieldResults(byte[] content)
        {
            var doc = new Document(new MemoryStream(content));
            return doc.GetChildNodes(NodeType.FieldStart, true).Cast<FieldStart>().Select(f => f.GetField().Result).ToArray();
        }

        [Fact]
        public void K_NotesDocumentFromTheNotesList_NeedsTheNotesTemplate_ThenMarksItAndStopsWhereNoModuleMakesThePaper()
        {
            var t = new TestApp();
            IObjectSpace os = t.NewObjectSpace();
            ZPPUBMBGroup group = CurrentBook(t, os);

            string output = t.RunLicensed("open ZPPUBAUDFZ_ListView_BN", "do ZPPUBAUDFZ_SimpleAction");
            Assert.Contains("请先执行【工作模版组合】，选择“附注格式模版”", output);

            var template = os.CreateObject<ZPPUBGZDGTPLItem>();
            template.Name = "附注";
            group.ZPPUBGZDGTPLItemFZ = template.Oid;
            os.CommitChanges();

            // Generating and re-generating go as far as the paper: "MakeGZDGOid" belongs to no module of this program.
            Assert.Contains("无法生成附注底稿", t.Run("do ZPPUBAUDFZ_SimpleAction"));
            Assert.Contains("无法生成附注底稿", t.RunAnswering("y\n", "do ZPPUBAUDFZ_ReSC_SimpleAction"));
            Assert.Contains("无法生成附注底稿", t.RunAnswering("y\n", "do ZPPUBAUDFZ_DelTable_SimpleAction"));
            Assert.Equal(EnumExlTemplate.附注格式模版, t.NewObjectSpace().GetObjectByKey<ZPPUBGZDGTPLItem>(template.Oid).ExlTemplate);
        }

        [Fact]
        public void B_HarvestingNoteDataFromExcelPapers_IsRefusedByTheEditionCheckForEachSpreadsheetPaper()
        {
            var t = new TestApp();
            IObjectSpace os = t.NewObjectSpace();
            CurrentBook(t, os);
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

            Assert.Single(output.Split('\n'), l => l.Contains("账套使用未注册授权或已经到期"));
            Assert.Contains("本次底稿生成数：1", output);
        }

        [Fact]
        public void B_WordPaperGeneration_WritesOneValueFormulasIntoTheirFields_KeepsOtherFields_AndMarksTheFileMade()
        {
            var t = new TestApp();
            IObjectSpace os = t.NewObjectSpace();
            CurrentBook(t, os);
            var doc = new Document();
            doc.AppendChild(FieldParagraph(doc, "@比例(1)+100"));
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

            Assert.True(ZPUtilsFun.ZP_GetObject(EnumDll._104, "WNCX_DGHTSC", EnumDocType.Word, os, paper.File, paper.Name, true));

            ZPPUBDocFileData file = t.NewObjectSpace().GetObjectByKey<ZPPUBDocFileData>(paper.File.Oid);
            Assert.True(file.CalOK);
            Assert.Equal(new[] { "100.00", "«公式»" }, FieldResults(file.Content));
            Assert.Equal(paper.Oid, GVar.SVar.CurrentZPPUBAUDGZDGOid);
        }

        [Fact]
        public void B_WordPaperGeneration_LeavesUnreadableContentAndPapersWithoutSourceUnfilled()
        {
            var t = new TestApp();
            IObjectSpace os = t.NewObjectSpace();
            var broken = os.CreateObject<ZPPUBDocFileData>();
            broken.DocType = EnumDocType.Word;
            broken.Content = new byte[] { 1, 2, 3 };
            var doc = new Document();
            doc.AppendChild(FieldParagraph(doc, "@比例(1)+100"));
            var orphan = os.CreateObject<ZPPUBDocFileData>();
            orphan.DocType = EnumDocType.Word;
            orphan.FileName = "孤立.doc";
            orphan.SrcTypeName = typeof(ZPPUBAUDGZDG).FullName;
            orphan.SrcOid = Guid.NewGuid().ToString();
            orphan.Content = Save(doc);
            os.CommitChanges();

            ZPUtilsFun.ZP_GetObject(EnumDll._104, "WNCX_DGHTSC", EnumDocType.Word, os, broken, "坏", true);
            ZPUtilsFun.ZP_GetObject(EnumDll._104, "WNCX_DGHTSC", EnumDocType.Word, os, orphan, "孤立", true);

            IObjectSpace check = t.NewObjectSpace();
            Assert.False(check.GetObjectByKey<ZPPUBDocFileData>(broken.Oid).CalOK);
            ZPPUBDocFileData saved = check.GetObjectByKey<ZPPUBDocFileData>(orphan.Oid);
            Assert.True(saved.CalOK);
            Assert.Equal(new[] { "«公式»" }, FieldResults(saved.Content));
        }

        [Fact]
        public void L_FontBatch_RewritesTheFontsOfWordTemplatesOnly()
        {
            var t = new TestApp();
            IObjectSpace os = t.NewObjectSpace();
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
            ZPPUBDocFileData sheet = Word(typeof(ZPPUBGZDGTPLItem).FullName, EnumDocType.Excel);
            os.CommitChanges();

            Assert.True(ZPUtilsFun.ZP_GetObject(EnumDll._104, "Word_Font_PL"));

            IObjectSpace check = t.NewObjectSpace();
            string[] Fonts(ZPPUBDocFileData f) => new Document(new MemoryStream(check.GetObjectByKey<ZPPUBDocFileData>(f.Oid).Content))
                .GetChildNodes(NodeType.Run, true).Cast<Run>().Select(r => r.Font.Name).ToArray();
            Assert.Equal(new[] { "仿宋", "宋体", "宋体", "黑体" }, Fonts(template));
            Assert.Equal(new[] { "仿宋_GB2312", "Times New Roman", "方正姚体", "黑体" }, Fonts(paper));
            Assert.Equal(new[] { "仿宋_GB2312", "Times New Roman", "方正姚体", "黑体" }, Fonts(sheet));
        }

        [Fact]
        public void N_PrintFill_FillsTheFieldsFromTheObjectAndSavesTheDocument()
        {
            var t = new TestApp();
            IObjectSpace os = t.NewObjectSpace();
            var project = os.CreateObject<AuditProject>();
            project.Name = "审计项目甲";
            var doc = new Document();
            doc.AppendChild(FieldParagraph(doc, "Name"));
            var template = os.CreateObject<ZPPUBExcelTaoDaMB>();
            template.File = os.CreateObject<ZPPUBDocFileData>();
            template.File.Content = Save(doc);
            os.CommitChanges();

            object path = null;
            ZPUtilsFun.ZP_GetObject(EnumDll._104, "TaoDaMake_Word", template, project, XafTypesInfo.Instance.FindTypeInfo(typeof(AuditProject)), true, ref path);

            Assert.True(File.Exists((string)path));
            Assert.Equal(new[] { "审计项目甲" }, FieldResults(File.ReadAllBytes((string)path)));
        }

        [Fact]
        public void E3_FormulaCheck_GivesOneValueFormulasTheirValue_AndNamesAMissingDataSourceTemplate()
        {
            var t = new TestApp();
            object value = null;
            Assert.True(ZPUtilsFun.ZP_GetObject(EnumDll._104, "BDS_JY", "@比例(2)*3+1.5", null, ref value));
            Assert.Equal("1.50", value);

            // The template name is cut from a prefix counted in double-byte units ("@数据源(" is 8 units).
            Assert.True(ZPUtilsFun.ZP_GetObject(EnumDll._104, "BDS_JY", "@数据源(应收账款,1122,5)", null, ref value));
            Assert.Equal("", value);
            Assert.Contains("不存在数据源模版名称：应收账款" + Environment.NewLine, Shell.Out.ToString());
        }

        [Fact]
        public void B_WordPaperGeneration_FillsANoteTableFromADataSourceFormula_AddingRowsBelowTheFormulaRow()
        {
            var t = new TestApp();
            IObjectSpace os = t.NewObjectSpace();
            CurrentBook(t, os);
            Guid period = ZPUtilsFunOpen.Get_ZJBB(os, GVar.SVar.ZPAUDAccountEndYear);
            var item = os.CreateObject<ZPPUBFZTPLitem>();
            item.Code = "01";
            item.Name = "货币资金";
            var column = os.CreateObject<ZPPUBFZTPLThree>();
            column.ZPPUBFZTPLitem = item;
            column.ExcelCol = 2;
            column.FZColType = EnumFZColType.借方发生;
            column.Name = "期末数";
            var note = os.CreateObject<ZPPUBAUDFZ>();
            note.ZPPUBAUDZJBB_SearchClass = period;
            note.ZPPUBFZTPLitem = item;
            uint seq = 1;
            foreach (string name in new[] { "现金", "银行存款", "其他货币资金" })
            {
                var row = os.CreateObject<ZPPUBAUDFZThree>();
                row.ZPPUBAUDFZ = note;
                row.SeqId = seq++;
                row.Name = name;
                row.S1 = (100m * seq).ToString();
            }
            var source = os.CreateObject<ZPPUBQSGSMb>();
            source.Name = "附注表";
            source.AudQSMBLX = EnumAudQSMBLX.底稿专用表;

            var doc = new Document();
            var table = new Aspose.Words.Tables.Table(doc);
            foreach (int r in new[] { 0, 1, 2 })
            {
                var row = new Aspose.Words.Tables.Row(doc);
                foreach (int c in new[] { 0, 1 })
                {
                    var cell = new Aspose.Words.Tables.Cell(doc);
                    cell.AppendChild(r == 1 && c == 0 ? FieldParagraph(doc, "@数据源(附注表,01,1)") : new Paragraph(doc));
                    if (r == 0) cell.LastParagraph.AppendChild(new Run(doc, c == 0 ? "项目" : "期末数"));
                    row.AppendChild(cell);
                }
                table.AppendChild(row);
            }
            doc.AppendChild(table);
            var paper = os.CreateObject<ZPPUBAUDGZDG>();
            paper.SelDocType = EnumDocType.Word;
            paper.File = os.CreateObject<ZPPUBDocFileData>();
            paper.File.DocType = EnumDocType.Word;
            paper.File.FileName = "货币资金.doc";
            paper.File.SrcTypeName = typeof(ZPPUBAUDGZDG).FullName;
            paper.File.SrcOid = paper.Oid.ToString();
            paper.File.Content = Save(doc);
            os.CommitChanges();

            ZPUtilsFun.ZP_GetObject(EnumDll._104, "WNCX_DGHTSC", EnumDocType.Word, os, paper.File, "货币资金", true);

            var result = new Document(new MemoryStream(t.NewObjectSpace().GetObjectByKey<ZPPUBDocFileData>(paper.File.Oid).Content));
            string[] rows = result.GetChildNodes(NodeType.Row, true).Cast<Aspose.Words.Tables.Row>()
                .Select(r => string.Join("|", r.Cells.Select(c => c.GetText().Replace("\r", "").Replace("\a", "")))).ToArray();
            // The formula row takes the first note row (the field keeps its code, its result is the name); one row is added.
            Assert.Equal(4, rows.Length);
            Assert.Equal("项目|期末数", rows[0]);
            Assert.EndsWith("MERGEFORMAT 现金|200", rows[1]);
            Assert.Equal(new[] { "银行存款|300", "其他货币资金|400" }, rows.Skip(2).ToArray());
        }
    }
}
