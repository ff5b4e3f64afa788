using System.Linq;
using DevExpress.Data.Filtering;
using DevExpress.ExpressApp;
using DevExpress.Xpo;
using pellavel.Module;
using pellavel.Module.Public;
using Xunit;

namespace Audit.Tests
{
    /// <summary>The XPO stand-in's sessions: own copies, commit, refresh, rollback, delete and the data file.</summary>
    public class SessionTests
    {
        [Fact]
        public void ObjectSpacesHoldOwnCopiesUntilCommitAndRefresh()
        {
            var t = new TestApp();
            IObjectSpace a = t.NewObjectSpace(), b = t.NewObjectSpace();
            var item = a.CreateObject<ZPPUBFZTPLitem>();
            item.Code = "01";
            Assert.Null(b.FindObject<ZPPUBFZTPLitem>(CriteriaOperator.Parse("Code='01'")));
            a.CommitChanges();
            var copy = b.FindObject<ZPPUBFZTPLitem>(CriteriaOperator.Parse("Code='01'"));
            Assert.NotSame(item, copy);
            copy.Name = "货币资金";
            b.CommitChanges();
            Assert.Null(item.Name);
            a.Refresh();
            Assert.Equal("货币资金", item.Name);
        }

        [Fact]
        public void RollbackDropsChangesAndDeleteTakesAggregatedRows()
        {
            var t = new TestApp();
            IObjectSpace os = t.NewObjectSpace();
            var note = os.CreateObject<ZPPUBAUDFZ>();
            note.FZT = "head";
            os.CreateObject<ZPPUBAUDFZThree>().ZPPUBAUDFZ = note;
            os.CommitChanges();
            note.FZT = "changed";
            os.CreateObject<ZPPUBAUDFZ>();
            os.Rollback();
            Assert.Equal("head", note.FZT);
            Assert.Single(os.GetObjects<ZPPUBAUDFZ>(null));
            os.Delete(note);
            os.CommitChanges();
            IObjectSpace other = t.NewObjectSpace();
            Assert.Empty(other.GetObjects<ZPPUBAUDFZ>(null));
            Assert.Empty(other.GetObjects<ZPPUBAUDFZThree>(null));
        }

        [Fact]
        public void ACommitWritesTheMembersItsSessionChangedAndKeepsWhatAnotherWrote()
        {
            var t = new TestApp();
            IObjectSpace a = t.NewObjectSpace();
            var item = a.CreateObject<ZPPUBFZTPLitem>();
            item.Code = "01";
            a.CommitChanges();
            IObjectSpace b = t.NewObjectSpace();
            b.GetObject(item).Name = "货币资金";
            b.CommitChanges();
            item.SeqId = 3;
            a.CommitChanges();
            var read = t.NewObjectSpace().GetObject(item);
            Assert.Equal("货币资金", read.Name);
            Assert.Equal(3u, read.SeqId);
        }

        [Fact]
        public void CommitsAreWrittenToTheDataFileAndReadBack()
        {
            var t = new TestApp();
            IObjectSpace os = t.NewObjectSpace();
            var item = os.CreateObject<ZPPUBFZTPLitem>();
            item.Code = "0101";
            item.SeqId = 7;
            var col = os.CreateObject<ZPPUBFZTPLThree>();
            col.ZPPUBFZTPLitem = item;
            col.FZColType = EnumFZColType.BQAMT;
            os.CommitChanges();
            var fresh = new Session(new SimpleDataLayer("Data Source=" + t.DataFile));
            var loaded = fresh.FindObject<ZPPUBFZTPLitem>(CriteriaOperator.Parse("Oid=?", item.Oid));
            Assert.Equal(7u, loaded.SeqId);
            Assert.Equal(EnumFZColType.BQAMT, loaded.ZPPUBFZTPLThrees.Single().FZColType);
        }
    }
}
