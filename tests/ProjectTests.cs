/*
 * Runs the audit project module's jobs against a fresh TestApp in each test, either through
 * ZPUtilsFun.ZP_GetObject with EnumDll.audZT and a function ID, or by feeding text commands to the
 * app's shell. The helpers create users, projects and account books in an object space, and each
 * test commits them before acting. Most tests first call AutoLJ_CWbook to set the current project
 * and book. Later jobs read that choice back from the shared GVar.SVar globals. Outcomes are
 * checked through GVar.SVar, freshly opened object spaces, Shell.Current and the text written to
 * Shell.Out.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DevExpress.Data.Filtering;
using DevExpress.ExpressApp;
using DevExpress.ExpressApp.Xpo;
using pellavel.Module;
using pellavel.Module.Public;
using Xunit;

namespace Audit.Tests
{
    /// <summary>The jobs of the audit project module (006), run as the program joins them.</summary>
    public class ProjectTests
    {
        /// <summary>
        /// Loads the logged-in user (SecuritySystem.CurrentUserId) into the given object space.
        /// Changes such as IsAdmin only take effect for later jobs after that space is committed.
        /// </summary>
        static ZPPUBMyUser Me(IObjectSpace os) { return os.GetObjectByKey<ZPPUBMyUser>(SecuritySystem.CurrentUserId); }

        /// <summary>
        /// Both UserName and FullName are set, because Set_XMQXTeam is expected to match people by
        /// either one.
        /// </summary>
        static ZPPUBMyUser User(IObjectSpace os, string name, string fullName)
        {
            var u = os.CreateObject<ZPPUBMyUser>();
            u.UserName = name;
            u.FullName = fullName;
            return u;
        }

        static AuditProject Project(IObjectSpace os, string name)
        {
            var p = os.CreateObject<AuditProject>();
            p.Name = name;
            return p;
        }

        /// <summary>A project whose account-book data is kept in a SQLite file of its own, under the temp folder.</summary>
        static AuditProject FileProject(IObjectSpace os, string name)
        {
            // The GUID in "N" format is 32 hex digits with no hyphens, so every call gets its own
            // file and no two tests share a store.
            AuditProject p = Project(os, name);
            p.DataZHMode = EnumDataZHMode.GX01;
            p.SrvDbFileName = Path.Combine(Path.GetTempPath(), "audit-project-" + Guid.NewGuid().ToString("N") + ".db");
            p.UpdateMasterMember();
            return p;
        }

        /// <summary>
        /// Ties the book to a project through the string form of the project's Oid. A null project
        /// leaves that link unset, which the company-matching and export tests rely on.
        /// </summary>
        static ZPAUDAccountBook Book(IObjectSpace os, string name, AuditProject p)
        {
            var b = os.CreateObject<ZPAUDAccountBook>();
            b.Name = name;
            if (p != null) b.ZPPUBDBCWCXOid = p.Oid.ToString();
            return b;
        }

        /// <summary>
        /// Asserts that the job reports success and returns only the first out value. The other
        /// four out values are dropped, so jobs that answer through ref arguments are called
        /// directly instead.
        /// </summary>
        static object Ask(string funID, object para1 = null, object para2 = null, object para3 = null)
        {
            object r1 = null, r2 = null, r3 = null, r4 = null, r5 = null;
            Assert.True(ZPUtilsFun.ZP_GetObject(EnumDll.audZT, funID, para1, para2, para3, null, null, ref r1, ref r2, ref r3, ref r4, ref r5));
            return r1;
        }

        /// <summary>
        /// Returns the shell's output writer as text, so a test can look for message strings that
        /// jobs write without returning them.
        /// </summary>
        static string Messages() { return Shell.Out.ToString(); }

        /// <summary>The shell command that selects the row of the current list holding the object.</summary>
        static string SelectRow(Guid oid)
        {
            // Rows are matched by Oid in the current list view's order, and the shell numbers rows
            // from 1. If the object is absent, FindIndex gives -1 and the command becomes "select
            // 0".
            var rows = ((ListView)Shell.Current.View).Objects.Cast<ZPLiteBase>().ToList();
            return "select " + (rows.FindIndex(o => o.Oid == oid) + 1);
        }

        [Fact]
        public void AutoLJ_CWbookMakesProjectAndBookCurrentWithoutSavingTheChoice()
        {
            var t = new TestApp();
            IObjectSpace os = t.NewObjectSpace();
            AuditProject p = Project(os, "项目甲");
            Book(os, "账套A", p);
            ZPAUDAccountBook b = Book(os, "账套B", p);
            os.CommitChanges();

            // Passes the project and book Oids, so both become current. The next asserts show that
            // their names are cached in GVar.SVar as well.
            Ask("AutoLJ_CWbook", p.Oid, b.Oid);

            Assert.Equal(p.Oid, GVar.SVar.CurrentZPPUBDBCWCXOid);
            Assert.Equal("项目甲", GVar.SVar.CWXMName);
            Assert.Equal(b.Oid, GVar.SVar.CurrentZPAUDAccountBookOid);
            Assert.Equal("账套B", GVar.SVar.CWbookName);
            // Making the choice this way does not write the book into the user's saved parameters.
            // Compare the select action below, which does.
            Assert.True(string.IsNullOrEmpty(ZPUtilsCore.Get_ZPPUBParaUser().ZPAUDAccountBookOid));

            // With an unknown project Oid the job writes a message and leaves the earlier current
            // project in place.
            Ask("AutoLJ_CWbook", Guid.NewGuid(), null);
            Assert.Contains("项目不存在！", Messages());
            Assert.Equal(p.Oid, GVar.SVar.CurrentZPPUBDBCWCXOid);
        }

        [Fact]
        public void BookSelectActionSetsTheCurrentBookAndRemembersIt_RefusedToNonAdminOnMysqlProject()
        {
            var t = new TestApp();
            IObjectSpace os = t.NewObjectSpace();
            AuditProject p = Project(os, "云项目");
            Book(os, "账套A", p);
            ZPAUDAccountBook b = Book(os, "账套B", p);
            // February 31 is not a real date. Because 2023 is not a leap year, the stored day is
            // later expected to come back as 28.
            b.AuditEndYear = 2023; b.AuditEndMonth = 2; b.AuditEndDay = 31;
            b.PJH = "记"; b.PJH2 = "收"; b.OldFinanceRJMC = "是";
            // The user is made a non-admin so that the first attempt at the select action is
            // refused.
            Me(os).IsAdmin = false;
            os.CommitChanges();
            Ask("AutoLJ_CWbook", p.Oid, null);
            t.RunLicensed("open ZPAUDAccountBook_ListView_Tools");
            t.Run(SelectRow(b.Oid));

            // The project is kept in MySQL from now on (its books were read while it was in the main store).
            p.DataZHMode = EnumDataZHMode.MysqlZB;
            os.CommitChanges();
            // The refusal leaves the current book empty. AutoLJ_CWbook was given no book, and the
            // refused action does not set one.
            Assert.Contains("你没有操作权限!", t.Run("do ZPAUDAccountBookSelVC_SimpleAction"));
            Assert.Equal(Guid.Empty, GVar.SVar.CurrentZPAUDAccountBookOid);

            Me(os).IsAdmin = true;
            os.CommitChanges();
            string selected = t.Run("do ZPAUDAccountBookSelVC_SimpleAction");
            Assert.Contains("选择此账套：账套B操作完成！", selected);
            Assert.Equal(b.Oid, GVar.SVar.CurrentZPAUDAccountBookOid);
            Assert.Equal(2, GVar.SVar.ZPAUDAccountEndMonth);
            // The expected PJHStr is built as "name~value|" for PJH and PJH2 in that order, taken
            // from the book's fields.
            Assert.Equal("PJH~记|PJH2~收|", GVar.SVar.PJHStr);
            Assert.True(GVar.SVar.isYSPZ);
            // A new object space re-reads the stored book, showing that the day was corrected to
            // 28 and saved, not only changed in memory.
            Assert.Equal(28, t.NewObjectSpace().GetObjectByKey<ZPAUDAccountBook>(b.Oid).AuditEndDay);
            ZPPUBParaUser para = ZPUtilsCore.Get_ZPPUBParaUser();
            // Unlike AutoLJ_CWbook, a successful select action stores both the project Oid and the
            // book Oid in the user's parameter row.
            Assert.Equal(p.Oid.ToString(), para.ZPPUBDBCWCXOid);
            Assert.Equal(b.Oid.ToString(), para.ZPAUDAccountBookOid);
            Assert.Contains("status: 项目:云项目  账套:账套B", selected);
        }

        [Fact]
        public void TheBookGateRefusesWhileTheLicenceRefuses()
        {
            var t = new TestApp();
            IObjectSpace os = t.NewObjectSpace();
            AuditProject p = Project(os, "项目甲");
            ZPAUDAccountBook b = Book(os, "账套A", p);
            os.CommitChanges();

            Ask("AutoLJ_CWbook", p.Oid, b.Oid);
            // The gate is called directly with an empty argument. It answers false, clears the
            // current book that AutoLJ_CWbook had just set, and writes the licence message.
            Assert.False(ZPUtilsSelZT.ZPAUDAccountBookTest(""));
            Assert.Equal(Guid.Empty, GVar.SVar.CurrentZPAUDAccountBookOid);
            Assert.Contains("账套使用未注册授权或已经到期", Messages());

            // The choice is made again so that the BookTest job is seen to clear it as well.
            Ask("AutoLJ_CWbook", p.Oid, b.Oid);
            Ask("BookTest");
            Assert.Equal(Guid.Empty, GVar.SVar.CurrentZPAUDAccountBookOid);

            // The chooser opens on the current project and its books, but its OK is refused too.
            Assert.True(t.App.Modules.OfType<zperpaudZTModule>().First().ZPRun_NAV(null, "", "ZPPUBDBCWCXContainer_DetailView", AppEnumViewSSMK.项目视图, null, null, null, null));
            var chooser = (ZPPUBDBCWCXContainer)Shell.Current.View.CurrentObject;
            Assert.Equal(p.Oid, chooser.SelDBDefine.Oid);
            ListView books = ((DetailView)Shell.Current.View).Items.Single(i => i.PropertyName == "ZPAUDAccountBooks").ListView;
            Assert.Equal(b.Oid, books.Objects.Cast<ZPAUDAccountBook>().Single().Oid);
            // Every listed book is selected before accept, so the refusal comes from the licence
            // gate and not from an empty selection.
            books.Select(books.Objects);
            Assert.Contains("账套使用未注册授权或已经到期", t.Run("accept"));
            Assert.Equal(Guid.Empty, GVar.SVar.CurrentZPAUDAccountBookOid);
        }

        [Fact]
        public void ABookMadeUnderASqliteProjectLandsInTheProjectsOwnStore()
        {
            var t = new TestApp();
            IObjectSpace os = t.NewObjectSpace();
            // The first project has its own SQLite file. The second is set to the same mode but
            // has no file, and is used for the failing switch at the end.
            AuditProject p = FileProject(os, "本地项目");
            AuditProject bare = Project(os, "无文件项目");
            bare.DataZHMode = EnumDataZHMode.GX01;
            os.CommitChanges();

            Ask("AutoLJ_CWbook", p.Oid, null);
            // After choosing a file-backed project, the main store is no longer the current one.
            Assert.False(GVar.SVar.IsMainDb);
            IObjectSpace os2 = t.NewObjectSpace();
            // The book is created without naming a project, yet it is expected to get the current
            // project's Oid and be written into that project's file.
            ZPAUDAccountBook b = os2.CreateObject<ZPAUDAccountBook>();
            b.Name = "本地账套";
            os2.CommitChanges();

            Assert.Equal(p.Oid.ToString(), b.ZPPUBDBCWCXOid);
            // The raw file text is searched for the book's Oid to see which database actually
            // received the row.
            Assert.Contains(b.Oid.ToString(), File.ReadAllText(p.SrvDbFileName));
            Assert.DoesNotContain(b.Oid.ToString(), File.ReadAllText(t.DataFile));
            // Switching back to the main store shows no books there, and switching to the project
            // shows exactly one. This confirms that later object spaces follow the switch.
            Assert.True(AuditUtils.ZPPUBDBCWCX_Select(EnumDataZHMode.主库, "", false));
            Assert.Empty(t.NewObjectSpace().GetObjects<ZPAUDAccountBook>(null));
            Assert.True(AuditUtils.ZPPUBDBCWCX_Select(p, false));
            Assert.Single(t.NewObjectSpace().GetObjects<ZPAUDAccountBook>(null));

            // A project without a data file cannot be switched to: the main store stays in use.
            Assert.False(AuditUtils.ZPPUBDBCWCX_Select(bare, true));
            Assert.True(GVar.SVar.IsMainDb);
            Assert.Contains("数据库文件不存在", Messages());
        }

        [Fact]
        public void LookupsAnswerFromTheCurrentProjectAndNewObjectsTakeTheirListsDefaults()
        {
            var t = new TestApp();
            IObjectSpace os = t.NewObjectSpace();
            var group = os.CreateObject<ZPPUBMBGroup>();
            group.Name = "标准组合";
            var unit = os.CreateObject<ZPPUBCustomer>();
            unit.Name = "被审甲";
            AuditProject p = Project(os, "项目甲");
            // The template group is stored on the project as a separate Oid and name, and both are
            // expected to be copied onto a manual book.
            p.ZPPUBMBGroup = group.Oid;
            p.ZPPUBMBGroupName = group.Name;
            p.EntityCompany = unit;
            p.SJKJQJ = "2023年度";
            ZPAUDAccountBook b = Book(os, "总账", p);
            var kind = os.CreateObject<ZPPUBXMZYxmflMaster>();
            kind.ViewID = "ZPPUBDBCWCX_ListView_CWJK";
            os.CommitChanges();
            Ask("AutoLJ_CWbook", p.Oid, b.Oid);

            Assert.Equal(group.Oid, ((ZPPUBMBGroup)Ask("Get_MBGroup")).Oid);
            Assert.Equal("2023年度", Ask("Get_SJKJQJ"));
            Assert.Equal("总账", Ask("Get_CWbookJC"));
            IObjectSpace os2 = t.NewObjectSpace();
            ZPAUDAccountBook manual = os2.CreateObject<ZPAUDAccountBook>();
            // Takes the XPO Session behind the second space plus the new book. It fills in the
            // name (project name followed by "手工账"), the template group and the audited unit from
            // the current project.
            Ask("Set_ZPAUDAccountBook", ((XPObjectSpace)os2).Session, manual, true);
            Assert.StartsWith("项目甲手工账", manual.Name);
            Assert.Equal(group.Oid, manual.ZPPUBMBGroup);
            Assert.Equal("标准组合", manual.ZPPUBMBGroupName);
            Assert.Equal(unit.Oid, manual.EntityCompany);
            Assert.Equal("被审甲", manual.EntityCompanyName);

            // A new project made from the CWJK list should get the Payment source and the xmfl
            // master whose ViewID names that list. A project made from the WF list should not get
            // Payment.
            t.Run("open ZPPUBDBCWCX_ListView_CWJK", "new AuditProject");
            var payment = (AuditProject)Shell.Current.View.CurrentObject;
            Assert.Equal(EnumXMNBLY.Payment, payment.XMNBLY);
            Assert.Equal(kind.Oid, payment.ZPPUBXMZYxmflMaster.Oid);
            t.Run("open ZPPUBDBCWCX_ListView_WF", "new AuditProject");
            Assert.NotEqual(EnumXMNBLY.Payment, ((AuditProject)Shell.Current.View.CurrentObject).XMNBLY);
            // A new ZPPUBPHSJZLSB made from the ZGBG list should get type ZG.
            t.Run("open ZPPUBPHSJZLSB_ListView_ZGBG", "new ZPPUBPHSJZLSB");
            Assert.Equal(EnumPHSJZLSB.ZG, ((ZPPUBPHSJZLSB)Shell.Current.View.CurrentObject).PHSJZLSB);
        }

        [Fact]
        public void SetXMQXTeamAddsLeadersAndSubTeamOnceAndListsTheirUsers()
        {
            var t = new TestApp();
            IObjectSpace os = t.NewObjectSpace();
            ZPPUBMyUser ann = User(os, "ann", "安"), bob = User(os, "bob", "包");
            AuditProject p = Project(os, "团队项目");
            os.CommitChanges();

            // The leaders field lists "ann" and "nobody", and the sub-team field lists "安", "bob"
            // and "ann". "安" is ann's FullName, and "nobody" matches no one.
            Ask("Set_XMQXTeam", p.Oid, "ann,nobody", "安,bob,ann");
            // This second call repeats ann (by FullName) and bob as leaders and adds bob to the
            // sub-team by his FullName "包". The expected list shows it adds nothing new.
            Ask("Set_XMQXTeam", p.Oid, "安,bob", "包");

            var team = t.NewObjectSpace().GetObjectByKey<AuditProject>(p.Oid).XMQXTeams
                .Select(m => m.CreateUser.UserName + "/" + m.TeamGroup).OrderBy(s => s).ToList();
            // Four entries are expected: one per person in each group, with Default for the
            // leaders field and SubTeam for the sub-team field. Repeats and unknown names add no
            // rows.
            Assert.Equal(new[] { "ann/Default", "ann/SubTeam", "bob/Default", "bob/SubTeam" }, team);

            // With no current project, the team list is an empty string.
            Assert.Equal("", Ask("Get_XMQXTeam_Users"));
            Ask("AutoLJ_CWbook", p.Oid, null);
            var users = (string)Ask("Get_XMQXTeam_Users");
            // Once a project is current, the list comes back as a quoted, parenthesised list of
            // user Oids.
            Assert.StartsWith("('", users);
            Assert.EndsWith("')", users);
            Assert.Contains("'" + ann.Oid + "'", users);
            Assert.Contains("'" + bob.Oid + "'", users);
        }

        [Fact]
        public void TeamUsersAreListedOnceThoughTheyHoldTwoEntries()
        {
            var t = new TestApp();
            IObjectSpace os = t.NewObjectSpace();
            ZPPUBMyUser me = Me(os), ann = User(os, "ann", "安");
            AuditProject p = Project(os, "团队项目");
            // Each user gets two leader entries on the same project, which is why each is expected
            // only once in the outputs below.
            foreach (ZPPUBMyUser u in new[] { me, me, ann, ann })
            {
                var m = os.CreateObject<AuditTeam>();
                m.ZPPUBDBCWCX = p; m.CreateUser = u; m.AudRYRole = EnumAudRYRole.组长;
            }
            os.CommitChanges();
            Ask("AutoLJ_CWbook", p.Oid, null);
            // Counts how often a Guid appears by splitting the text on it. For example, "x K y K
            // z" split on K gives 3 pieces, so the count is 2.
            Func<string, Guid, int> times = (text, key) => text.Split(new[] { key.ToString() }, StringSplitOptions.None).Length - 1;

            var inList = (string)Ask("Get_XMQXTeam_Users");
            object users = new List<ZPPUBMyUser> { t.NewObjectSpace().GetObjectByKey<ZPPUBMyUser>(ann.Oid) }, filtered = null, criteria = null;
            // CWXM works on the list passed by ref. It starts with ann, and the expected result is
            // ann followed by me, so a team member already in the list is not added twice.
            ZPUtilsFun.ZP_GetObject(EnumDll.audZT, "CWXM", null, ref users);
            // Get_GZDG_Cri returns its criteria text through the second ref value, and that text
            // is checked to name each member once.
            ZPUtilsFun.ZP_GetObject(EnumDll.audZT, "Get_GZDG_Cri", null, ref filtered, ref criteria);

            Assert.Equal(new[] { 1, 1 }, new[] { times(inList, me.Oid), times(inList, ann.Oid) });
            Assert.Equal(new[] { ann.Oid, me.Oid }, ((List<ZPPUBMyUser>)users).Select(u => u.Oid));
            Assert.Equal(new[] { 1, 1 }, new[] { times((string)criteria, me.Oid), times((string)criteria, ann.Oid) });
        }

        [Fact]
        public void ProjectAccessAndApprovalLevelFollowTheTeam()
        {
            var t = new TestApp();
            IObjectSpace os = t.NewObjectSpace();
            ZPPUBMyUser me = Me(os), ann = User(os, "ann", "安");
            AuditProject mine = Project(os, "我的项目");
            AuditProject notMember = Project(os, "他人项目"), expired = Project(os, "过期项目"), member = Project(os, "成员项目");
            // Only "mine" keeps its default CreateUser. The three others belong to ann, so any
            // access to them must come from the team rows.
            foreach (AuditProject other in new[] { notMember, expired, member }) other.CreateUser = ann;
            // The expired row's QXXZDate is yesterday. The member row uses DateTime.MinValue,
            // which the asserts below treat as no cut-off.
            foreach (var row in new[] { Tuple.Create(expired, DateTime.Now.AddDays(-1)), Tuple.Create(member, DateTime.MinValue) })
            {
                var m = os.CreateObject<AuditTeam>();
                m.ZPPUBDBCWCX = row.Item1;
                m.CreateUser = me;
                m.QXXZDate = row.Item2;
                m.AudRYRole = EnumAudRYRole.FZ;
            }
            os.CommitChanges();

            // Before a data-area model is set, even a project with no link to the user is
            // accessible. The checks only narrow once HaveDataAreaModel is JXGLEdit.
            Assert.True(PermissionUtils.CanAccessProject(notMember));
            GVar.SVar.HaveDataAreaModel = EnumDataAreaModel.JXGLEdit;
            Assert.True(PermissionUtils.CanAccessProject(mine));
            Assert.False(PermissionUtils.CanAccessProject(notMember));
            Assert.False(PermissionUtils.CanAccessProject(expired));
            Assert.True(PermissionUtils.CanAccessProject(member));

            // The team role comes before the administrator's fallback level.
            Ask("AutoLJ_CWbook", member.Oid, null);
            // The FZ team role on "member" gives Group and "X3". The project "mine" has no team
            // row, so it falls back to Department, which is also left in GVar.SVar.CWCX_XAFSHQX.
            Assert.Equal(AccessLevel.Group, Ask("Get_SHQ_CWCX"));
            Assert.Equal("X3", Ask("Get_DJFH_CWCX"));
            Ask("AutoLJ_CWbook", mine.Oid, null);
            Assert.Equal(AccessLevel.Department, Ask("Get_SHQ_CWCX"));
            Assert.Equal(AccessLevel.Department, GVar.SVar.CWCX_XAFSHQX);
        }

        [Fact]
        public void YearlyWorkStatisticsCountProjectsRolesAndRatingsPerMember()
        {
            var t = new TestApp();
            IObjectSpace os = t.NewObjectSpace();
            ZPPUBMyUser me = Me(os), ann = User(os, "ann", "安");
            Action<AuditProject, ZPPUBMyUser, EnumAudRYRole, EnumPJ> member = (p, u, role, pj) =>
            {
                var m = os.CreateObject<AuditTeam>();
                m.ZPPUBDBCWCX = p; m.CreateUser = u; m.AudRYRole = role; m.PJ = pj;
            };
            AuditProject a = Project(os, "甲"), b = Project(os, "乙"), paid = Project(os, "付款"), old = Project(os, "旧");
            // Three projects are in 2023 and "old" is in 2022. Only a and b carry elapsed days (10
            // and 5).
            a.Year = b.Year = paid.Year = 2023; old.Year = 2022;
            a.ElapsedDate = 10; b.ElapsedDate = 5;
            paid.XMNBLY = EnumXMNBLY.Payment;
            member(a, me, EnumAudRYRole.组长, EnumPJ.优秀);
            member(a, ann, EnumAudRYRole.组员, EnumPJ.良好);
            member(b, me, EnumAudRYRole.组员, EnumPJ.合格);
            member(paid, me, EnumAudRYRole.组长, EnumPJ.优秀);
            member(old, ann, EnumAudRYRole.组长, EnumPJ.优秀);
            os.CommitChanges();

            // Filtered by "Year=2023", the result is keyed by user Oid.
            var stats = (Dictionary<Guid, ZPPUBCalDBBase>)Ask("ZPPUBDBCWCX_NDGZYJ_TJ", "Year=2023");

            Assert.Equal(2, stats.Count);
            ZPPUBCalDBBase mine = stats[me.Oid], hers = stats[ann.Oid];
            Assert.Equal(new[] { 2, 15, 2023, 1, 1, 1, 0, 0, 1 }, new[] { mine.I1, mine.I2, mine.I3, mine.I4, mine.I5, mine.I10, mine.I11, mine.I12, mine.I13 });
            // Ann's expected figures come from project a alone (1 and 10), because her leader row
            // is on the 2022 project "old".
            Assert.Equal(new[] { 1, 10, 0, 1, 1 }, new[] { hers.I1, hers.I2, hers.I4, hers.I5, hers.I11 });
        }

        [Fact]
        public void UnitStatisticsCountProjectsPerAuthorisingCompanyOfTheirUnit()
        {
            var t = new TestApp();
            IObjectSpace os = t.NewObjectSpace();
            ZPPUBMyUser ann = User(os, "ann", "安");
            var company = os.CreateObject<ZPPUBCompany>();
            var unit = os.CreateObject<ZPPUBCustomer>();
            unit.MRSQCompany = company;
            os.CommitChanges();
            // Each project is made through the shell (new, set fields, commit, close), with 2023,
            // the elapsed days and the audited unit that has an authorising company.
            foreach (string days in new[] { "10", "5" })
                t.Run("new AuditProject", "set Year 2023", "set ElapsedDate " + days, "set EntityCompany " + unit.Oid, "commit", "close");
            // Reads back the two projects that the shell saved and gives each one ann as a member.
            foreach (AuditProject p in os.GetObjects<AuditProject>(null))
            {
                var m = os.CreateObject<AuditTeam>();
                m.ZPPUBDBCWCX = p; m.CreateUser = ann;
            }
            os.CommitChanges();

            var stats = (Dictionary<Guid, ZPPUBCalDBBase>)Ask("ZPPUBDBCWCX_DWCJXM_TJ", "Year=2023");

            ZPPUBCalDBBase row = stats.Values.Single();
            Assert.Equal(company.Oid, row.NBOid);
            // Both projects roll up into one row keyed by the unit's authorising company. The
            // expected values 2 and 15 match two projects with 10 + 5 days. The member names text
            // ends with a space.
            Assert.Equal(new[] { 2, 15, 2023, 2 }, new[] { row.I1, row.I2, row.I3, row.I4 });
            Assert.Equal("安 ", row.M1);
        }

        [Fact]
        public void DatabaseVersionIsOldUntilSetThenCurrent()
        {
            var t = new TestApp();
            // A fresh app reports 1 (old) even though a version row already exists under the fixed
            // key.
            Assert.Equal(1, Ask("AudVersion_Test"));
            Guid key = new Guid(ZPUtilsCore.Get_XAFCoreFixGuid(EnumXAFCoreFixGuid.DBVersionSetID));
            Assert.NotNull(t.NewObjectSpace().GetObjectByKey<ZPAUDDBVersion>(key));

            Ask("AudVersion_Set");

            Assert.Equal(0, Ask("AudVersion_Test"));
            // After AudVersion_Set the test reports 0, and there is still a single version row, so
            // the set changes that row rather than adding one.
            Assert.Single(t.NewObjectSpace().GetObjects<ZPAUDDBVersion>(null));
        }

        [Fact]
        public void NavigationToBookAndProjectViewsIsRefusedUnderTheLicence()
        {
            var t = new TestApp();
            IObjectSpace os = t.NewObjectSpace();
            AuditProject p = Project(os, "项目甲");
            ZPAUDAccountBook b = Book(os, "账套A", p);
            os.CommitChanges();
            Ask("AutoLJ_CWbook", p.Oid, b.Oid);
            var module = t.App.Modules.OfType<zperpaudZTModule>().First();

            // Each of the three book and project navigations is reported as handled (true). Yet no
            // view is open afterwards and the licence message is written.
            Assert.True(module.ZPRun_NAV(null, "", "ZPAUDAccountBook_ListView_MX", AppEnumViewSSMK.账套视图, null, null, null, null));
            Assert.True(module.ZPRun_NAV(null, "", "ZPPUBDBCWCX_ListView_TJ", AppEnumViewSSMK.项目视图, null, null, null, null));
            Assert.True(module.ZPRun_NAV(null, "audZT_ZTCSSZ", "ZPAUDAccountBook_DetailView_ZTCSSZ", AppEnumViewSSMK.账套视图, null, null, null, null));
            Assert.Null(Shell.Current);
            Assert.Contains("账套使用未注册授权或已经到期", Messages());
            // A view that is not one of this module's book or project views, with kind 0, is not
            // handled.
            Assert.False(module.ZPRun_NAV(null, "", "ZPPUBCustomer_ListView", (AppEnumViewSSMK)0, null, null, null, null));
        }

        [Fact]
        public void ArchivingAProjectSetsItsStageToGDOnceAndKeepsAGivenReportDate()
        {
            var t = new TestApp();
            IObjectSpace os = t.NewObjectSpace();
            // The second project already has a report date, which archiving is expected to keep.
            AuditProject p = Project(os, "项目甲"), reported = Project(os, "项目乙");
            reported.ReportDate = new DateTime(2023, 12, 31);
            os.CommitChanges();
            t.Run("open ZPPUBDBCWCX_ListView_WF");

            // RunAnswering supplies "y" to the confirmation prompt. Choice 7 of the single-choice
            // action archives the selected row.
            t.RunAnswering("y\n", SelectRow(p.Oid), "do ZPPUBDBCWCX_WinLVVC_BF_singleChoiceAction 7");

            AuditProject stored = t.NewObjectSpace().GetObjectByKey<AuditProject>(p.Oid);
            Assert.Equal(ProjectStage.GD, stored.XMZYXMJD);
            // A project with no report date gets today's date when archived.
            Assert.Equal(DateTime.Today, stored.ReportDate.Date);
            // Running the action again on the same selected row only writes the "already in stage"
            // message and leaves the report date as it was.
            string again = t.RunAnswering("y\n", "do ZPPUBDBCWCX_WinLVVC_BF_singleChoiceAction 7");
            Assert.Contains("当前项目已经处于:", again);
            Assert.Equal(stored.ReportDate, t.NewObjectSpace().GetObjectByKey<AuditProject>(p.Oid).ReportDate);

            t.RunAnswering("y\n", SelectRow(reported.Oid), "do ZPPUBDBCWCX_WinLVVC_BF_singleChoiceAction 7");
            stored = t.NewObjectSpace().GetObjectByKey<AuditProject>(reported.Oid);
            Assert.Equal(ProjectStage.GD, stored.XMZYXMJD);
            Assert.Equal(new DateTime(2023, 12, 31), stored.ReportDate);
        }

        [Fact]
        public void RebuildingTheBookListUpsertsRowsOfTheProjectsBooksAndDropsVanishedOnes()
        {
            var t = new TestApp();
            IObjectSpace os = t.NewObjectSpace();
            var company = os.CreateObject<ZPPUBCompany>();
            var unit = os.CreateObject<ZPPUBCustomer>();
            unit.MRSQCompany = company;
            AuditProject p = FileProject(os, "本地项目");
            p.EntityCompany = unit;
            os.CommitChanges();
            // Makes the file-backed project current, so the books created next are saved in its
            // own SQLite file.
            Ask("AutoLJ_CWbook", p.Oid, null);
            IObjectSpace books = t.NewObjectSpace();
            ZPAUDAccountBook a = Book(books, "账套A", p), b = Book(books, "账套B", p);
            books.CommitChanges();
            var kept = os.CreateObject<ProjectAccountBook>();
            kept.ZPPUBDBCWCX = p; kept.ZPAUDAccountBookOid = a.Oid.ToString(); kept.ZPAUDAccountBookName = "旧名";
            // This row points at a book Oid that does not exist, and the rebuild is expected to
            // drop it.
            var gone = os.CreateObject<ProjectAccountBook>();
            gone.ZPPUBDBCWCX = p; gone.ZPAUDAccountBookOid = Guid.NewGuid().ToString();
            os.CommitChanges();

            // Choice 2 rebuilds the project's book rows and then shows the ProjectAccountBook
            // list. Afterwards IsDbDr is expected to be false again.
            string output = t.Run("open ZPPUBDBCWCX_ListView_WF", "select 1", "do ZPPUBDBCWCX_BookZL_ChoiceAction 2");

            Assert.Contains("current view: ProjectAccountBook_ListView", output);
            Assert.False(GVar.SVar.IsDbDr);
            var rows = t.NewObjectSpace().GetObjects<ProjectAccountBook>(null).ToDictionary(r => r.ZPAUDAccountBookOid);
            Assert.Equal(2, rows.Count);
            // The existing row for book A keeps its Oid and gets the book's current name. Book B
            // gets a new row marked SFCZ Yes, with the authorising company of the project's unit.
            Assert.Equal(kept.Oid, rows[a.Oid.ToString()].Oid);
            Assert.Equal("账套A", rows[a.Oid.ToString()].ZPAUDAccountBookName);
            Assert.Equal(EnumXAFYesNo.Yes, rows[b.Oid.ToString()].SFCZ);
            Assert.Equal(company.Oid, rows[b.Oid.ToString()].CreateCompany.Oid);

            Me(os).IsAdmin = false;
            os.CommitChanges();
            // Choice 3 of the same action is refused to a user who is not an admin.
            Assert.Contains("只有【超级用户】才能执行此功能！", t.Run("open ZPPUBDBCWCX_ListView_WF", "select 1", "do ZPPUBDBCWCX_BookZL_ChoiceAction 3"));
        }

        [Fact]
        public void BooksAreMatchedToCompaniesByName_Item4OnlyUnsetOnes_Item5All()
        {
            var t = new TestApp();
            IObjectSpace os = t.NewObjectSpace();
            var jia = os.CreateObject<ZPPUBCompany>();
            jia.Name = "甲公司";
            var yi = os.CreateObject<ZPPUBCompany>();
            yi.Name = "乙集团有限公司"; yi.ShortName = "乙集团";
            // The first book's name contains a company Name, and the second contains a company
            // ShortName. The third contains neither.
            ZPAUDAccountBook byName = Book(os, "甲公司2023", null), byShort = Book(os, "乙集团账", null), none = Book(os, "无名账", null);
            ZPAUDAccountBook set = Book(os, "甲公司旧账", null);
            // This book already has a company name, so action 4 should leave it alone and action 5
            // should overwrite it.
            set.CreateCompanyName = "旧单位";
            os.CommitChanges();
            t.RunLicensed("open ZPAUDAccountBook_ListView_Tools", "select 1");

            // Action 4 sets CreateCompany and CreateCompanyName only on books with no company yet.
            // A book matched through ShortName receives the company's full Name.
            t.RunAnswering("y\n", "do ZPAUDAccountBookSelVC_Tools_SimpleAction 4");

            Func<ZPAUDAccountBook, string> company = x => t.NewObjectSpace().GetObjectByKey<ZPAUDAccountBook>(x.Oid).CreateCompanyName;
            Assert.Equal(jia.Oid, t.NewObjectSpace().GetObjectByKey<ZPAUDAccountBook>(byName.Oid).CreateCompany);
            Assert.Equal("甲公司", company(byName));
            Assert.Equal("乙集团有限公司", company(byShort));
            Assert.Equal("旧单位", company(set));
            Assert.True(string.IsNullOrEmpty(company(none)));

            // Action 5 matches every book again, so the preset "旧单位" is replaced by the matched
            // company.
            t.RunAnswering("y\n", "do ZPAUDAccountBookSelVC_Tools_SimpleAction 5");
            Assert.Equal("甲公司", company(set));
        }

        [Fact]
        public void ExportForV11WritesTheSelectedBookAndOnlyItsSubjects()
        {
            var t = new TestApp();
            IObjectSpace os = t.NewObjectSpace();
            ZPAUDAccountBook a = Book(os, "账套A", null), b = Book(os, "账套B", null);
            // Two subjects belong to book A and one to book B. Only A's two are expected in the
            // export.
            var subjects = new[] { a, a, b }.Select(book => { var s = os.CreateObject<ZPAUDVoucherSubject>(); s.ZPAUDAccountBook = book; return s; }).ToList();
            os.CommitChanges();
            // The export folder sits under BasePath and is named from GuidTOLong of the book Oid,
            // a "~" and the book name. The test deletes it afterwards.
            string dir = Path.Combine(ZpmainRemoteClient.BasePath, "V11升级用", "账套导出", ZPUtilsCore.GuidTOLong(a.Oid) + "~账套A");
            t.RunLicensed("open ZPAUDAccountBook_ListView_Tools");

            string output = t.RunAnswering("y\n", SelectRow(a.Oid), "do ZPAUDAccountBook_LVWinVC_ZTBFHF_singleChoiceAction ZTSJDCV11");

            try
            {
                // The reported 3 records are the one book plus its two subjects.
                Assert.Contains("导出完成：3条记录", output);
                string bookJson = File.ReadAllText(Path.Combine(dir, "ZPAUDAccountBook.json"));
                Assert.Contains(a.Oid.ToString(), bookJson);
                Assert.DoesNotContain(b.Oid.ToString(), bookJson);
                string subjectJson = File.ReadAllText(Path.Combine(dir, "ZPAUDVoucherSubject.json"));
                Assert.Contains(subjects[0].Oid.ToString(), subjectJson);
                Assert.Contains(subjects[1].Oid.ToString(), subjectJson);
                Assert.DoesNotContain(subjects[2].Oid.ToString(), subjectJson);
            }
            finally
            {
                // The folder is removed even if an assert fails, so the next run does not read
                // leftover files.
                if (Directory.Exists(dir)) Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void VoucherPeriodSettingSpansCreationToCurrentMonthOnlyOnTheSettingsView()
        {
            var t = new TestApp();
            IObjectSpace os = t.NewObjectSpace();
            ZPAUDAccountBook b = Book(os, "账套A", null);
            // The book was created in March 2022 and its current period is February 2024.
            b.CreateYear = 2022; b.CreateMonth = 3; b.CurYear = 2024; b.CurMonth = 2;
            os.CommitChanges();

            // On the plain detail view the period action is not available, and the shell answers
            // "no active action".
            Assert.Contains("no active action", t.RunLicensed("open ZPAUDAccountBook_DetailView Oid='" + b.Oid + "'", "do ZPAUDAccountBook_DVVC_SZQJ_SimpleAction"));
            t.RunLicensed("open ZPAUDAccountBook_DetailView_ZTCSSZ Oid='" + b.Oid + "'", "do ZPAUDAccountBook_DVVC_SZQJ_SimpleAction");

            ZPAUDAccountBook s = t.NewObjectSpace().GetObjectByKey<ZPAUDAccountBook>(b.Oid);
            // The period runs from 2022-03-01 to 2024-02-29. The end day is 29 because 2024 is a
            // leap year.
            Assert.Equal(new[] { 2022, 3, 1, 2024, 2, 29 }, new[] { s.AuditBeginYear, s.AuditBeginMonth, s.AuditBeginDay, s.AuditEndYear, s.AuditEndMonth, s.AuditEndDay }.Select(v => (int)v));
        }

        [Fact]
        public void ReadingATemplateAddsItsMissingStepsAfterTheHighestNumberedOne()
        {
            var t = new TestApp();
            IObjectSpace os = t.NewObjectSpace();
            // Builds a procedure item with a name and a group. Z's group is left null.
            Func<string, string, ZPPUBSJFAItem> item = (name, group) => { var i = os.CreateObject<ZPPUBSJFAItem>(); i.Name = name; i.GroupName = group; return i; };
            ZPPUBSJFAItem x = item("X", "G1"), y = item("Y", "G2"), z = item("Z", null);
            var template = os.CreateObject<ZPPUBSJFAMaster>();
            // Y is listed twice in the template, yet only one step for Y is expected.
            foreach (ZPPUBSJFAItem i in new[] { x, y, y, z })
            {
                var line = os.CreateObject<ProcedureTemplateLine>();
                line.ZPPUBSJFAMaster = template; line.ZPPUBSJFAItem = i;
            }
            AuditProject p = Project(os, "项目甲");
            // X and Z already have steps numbered 5 and 3. A step with no item is numbered 9, and
            // every step's group is "旧".
            foreach (var step in new[] { Tuple.Create(x, 5u), Tuple.Create(z, 3u), Tuple.Create((ZPPUBSJFAItem)null, 9u) })
            {
                var s = os.CreateObject<AuditProgramStep>();
                s.ZPPUBDBCWCX = p; s.ZPPUBSJFAItem = step.Item1; s.SeqId = step.Item2; s.GroupName = "旧";
            }
            os.CommitChanges();

            // Action 1 opens the template chooser, "select 1" picks the only template, and accept
            // reads it into the project.
            t.Run("open ZPPUBDBCWCX_DetailView Oid='" + p.Oid + "'", "do ZPPUBCWCXSJFAZX_DQMB_SimpleAction 1", "select 1", "accept");

            var steps = t.NewObjectSpace().GetObjectByKey<AuditProject>(p.Oid).ZPPUBCWCXSJFAZXs
                .Where(s => s.ZPPUBSJFAItem != null).ToDictionary(s => s.ZPPUBSJFAItem.Name);
            Assert.Equal(3, steps.Count);
            // Y is the only new step and gets 6, one past X's 5. The step without an item (9) is
            // not counted as the highest.
            Assert.Equal(new uint[] { 5, 6, 3 }, new[] { steps["X"].SeqId, steps["Y"].SeqId, steps["Z"].SeqId });
            // X's group is replaced by its item's G1. Z keeps "旧" because its item has no group.
            Assert.Equal(new[] { "G1", "G2", "旧" }, new[] { steps["X"].GroupName, steps["Y"].GroupName, steps["Z"].GroupName });
        }

        [Fact]
        public void ProjectBookLinksAreRebuiltFromTheBooksAndSaved()
        {
            var t = new TestApp();
            IObjectSpace os = t.NewObjectSpace();
            var company = os.CreateObject<ZPPUBCompany>();
            var unit = os.CreateObject<ZPPUBCustomer>();
            unit.MRSQCompany = company;
            AuditProject p = Project(os, "项目甲");
            p.EntityCompany = unit;
            ZPAUDAccountBook a = Book(os, "账套A", p), b = Book(os, "账套B", p);
            var link = os.CreateObject<ProjectBook>();
            link.ZPPUBDBCWCX = p; link.ZPAUDAccountBookOid = a.Oid.ToString(); link.ZPAUDAccountBookName = "旧名";
            os.CommitChanges();

            // The refresh keeps the existing link for A (same Oid, name updated) and adds a link
            // for B to its project.
            AuditUtils.ZPPUBCWCXBook_All_Refresh();

            var links = t.NewObjectSpace().GetObjects<ProjectBook>(null).ToDictionary(l => l.ZPAUDAccountBookOid);
            Assert.Equal(2, links.Count);
            Assert.Equal(link.Oid, links[a.Oid.ToString()].Oid);
            Assert.Equal("账套A", links[a.Oid.ToString()].ZPAUDAccountBookName);
            Assert.Equal(p.Oid, links[b.Oid.ToString()].ZPPUBDBCWCX.Oid);

            // The second call with a later date updates the same two rows instead of adding rows.
            // Every row then carries the second date and the unit's authorising company.
            AuditUtils.EnsureProjectAccountBookLinks(null, p, new DateTime(2024, 1, 1));
            AuditUtils.EnsureProjectAccountBookLinks(null, p, new DateTime(2024, 2, 1));
            var rows = t.NewObjectSpace().GetObjects<ProjectAccountBook>(null);
            Assert.Equal(2, rows.Count);
            Assert.All(rows, r => Assert.Equal(new DateTime(2024, 2, 1), r.ModifiedDate));
            Assert.All(rows, r => Assert.Equal(company.Oid, r.CreateCompany.Oid));
            Assert.Equal(new[] { "账套A", "账套B" }, rows.Select(r => r.ZPAUDAccountBookName).OrderBy(n => n));
        }
    }
}
