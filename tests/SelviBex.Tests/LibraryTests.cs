using System;
using System.Linq;
using System.Security;
using Csla;
using SelviBex.Library;
using SelviBex.Library.Security;
using Xunit;
using static SelviBex.Tests.Dialogs;

namespace SelviBex.Tests
{
    /// <summary>SelviBex.Library against the PostgreSQL database; every test signs in new users.</summary>
    public class LibraryTests
    {
        /// <summary>
        /// The cast holds only after a sign-in through SelviBexPrincipal has set
        /// ApplicationContext.User.
        /// </summary>
        static SelviBexIdentity Identity => (SelviBexIdentity)ApplicationContext.User.Identity;

        static BizTemplate SaveTemplate(string user, ShareLevel level)
        {
            var t = BizTemplate.NewBizTemplate(user, Guid.NewGuid(), false);
            t.Name = "n";
            t.Contents = "<a>1</a>";
            t.ShareLevel = (short)level;
            t.CreateDate = t.LastModifiedDate = new SmartDate(DateTime.Now);
            return t.Save();
        }

        [Fact]
        public void SignInMakesTrialUserLocksOtherComputersAndLogoutReleases()
        {
            string name = SignIn();
            Assert.True(ApplicationContext.User.IsInRole(SystemRole.Trial.ToString()) && ApplicationContext.User.IsInRole(SystemRole.Server.ToString()) && Identity.Sid > 0);

            // A second computer is refused while PC1 holds the session; the identity reports the
            // lock and the holder.
            Assert.False(SelviBexPrincipal.Login(name, AppId, "S2", "PC2"));
            Assert.True(Identity.Locked);
            Assert.Equal("PC1", Identity.ComputerName);

            // A wrong app id is refused too, but is not reported as a lock.
            Assert.False(SelviBexPrincipal.Login(name, "YOUR-APP-ID", "S1", "PC1"));
            Assert.False(Identity.Locked);

            // Logout frees the session, so the login from PC2 then succeeds.
            SelviBexPrincipal.Logout(name);
            Assert.True(SelviBexPrincipal.Login(name, AppId, "S2", "PC2"));
        }

        [Fact]
        public void BizUserFetchSaveAndDelete()
        {
            string admin = SignIn(SystemRole.Administrator);
            string name = SignIn(SystemRole.Server);
            Assert.True(BizUser.Exists(name));
            Assert.False(BizUser.Exists(name + "x"));

            var u = BizUser.GetBizUser(name);
            // A Server user may edit some fields but not ExpiredDate, and deleting users needs the
            // Administrator sign-in done below.
            Assert.Throws<SecurityException>(() => u.ExpiredDate = new SmartDate(DateTime.Now));
            u.ShowSid = true;
            u.Save();
            Assert.True(BizUser.GetBizUser(name).ShowSid);
            Assert.Throws<SecurityException>(() => BizUser.DeleteBizUser(name));

            SelviBexPrincipal.Login(admin, AppId, "S1", "PC1");
            BizUser.DeleteBizUser(name);
            Assert.False(BizUser.Exists(name));

            // A renamed user saves and deletes his own row, not the row of the new name.
            string other = SignIn();
            SelviBexPrincipal.Login(admin, AppId, "S1", "PC1");
            var o = BizUser.GetBizUser(other);
            o.UserName = admin;
            o.Comment = "c";
            o.Save();
            // The admin row keeps a null comment; the edit went to the row the object was fetched
            // from.
            Assert.Equal(new[] { null, "c" }, new[] { UserRow(admin).Comment, UserRow(other).Comment });
            // Delete only marks the object; the following Save removes the row, again the original
            // one.
            o.Delete();
            o.Save();
            Assert.True(BizUser.Exists(admin) && !BizUser.Exists(other));
        }

        [Fact]
        public void AdministratorEditsRolesAndPagesUsers()
        {
            SignIn(SystemRole.Administrator);
            var roles = BizReadOnlyRoleList.GetBizRoleList();
            // Every SystemRole name must be present in the role list.
            Assert.Empty(Enum.GetNames(typeof(SystemRole)).Except(roles.Select(r => r.Name)));
            string role = "r" + Guid.NewGuid().ToString("N");
            var info = roles.AddBizRole(role, "d");
            Assert.Equal("d", BizReadOnlyRoleList.GetBizRoleList(role).Single().Description);
            // Renaming then deleting removes the row under the old name, leaving the role of the
            // new name.
            var br = BizRole.GetBizRole(roles.AddBizRole(role + "x", "").Name);
            br.RoleName = role;
            br.Delete();
            br.Save();
            Assert.True(BizRole.Exists(role) && !BizRole.Exists(role + "x"));
            roles.DeleteBizRole(info);
            Assert.False(BizRole.Exists(role));
            Assert.DoesNotContain(info, roles);

            // Page 1 with size 2; RecordCount is the total across all pages.
            var users = BizUserList.GetBizUserList(1, 2);
            Assert.Equal(2, users.Count);
            Assert.True(users.RecordCount >= 2);
            SignIn(SystemRole.Server);
            // A non-administrator gets null rather than an exception.
            Assert.Null(BizUserList.GetBizUserList(1, 2));
        }

        [Fact]
        public void ConfigReadsConfigsRows()
        {
            // A key with no row gives "", not null.
            Assert.Equal("299", Library.Config.GetConfig(Configs.Price.ToString()));
            Assert.Equal("", Library.Config.GetConfig("NoSuchConfig"));
        }

        [Fact]
        public void TemplateAndLinkCreateFetchSaveDelete()
        {
            string owner = SignIn(SystemRole.Server);
            var t = SaveTemplate(owner, ShareLevel.RunOnly);
            t.Name = "n2";
            t.Save();
            var f = BizTemplate.GetBizTemplate(owner, t.Id, false);
            Assert.Equal(new[] { "n2", "<a>1</a>", owner }, new[] { f.Name, f.Contents, f.OwnerSid });

            string user = SignIn(SystemRole.Server);
            // The link belongs to the user now signed in; saving new contents keeps the owner's
            // name and template name.
            var link = BizTemplate.CloneNewLinkTemplate(f).Save();
            link.Contents = "<b />";
            link.Save();
            var fl = BizTemplate.GetBizTemplate(user, t.Id, true);
            Assert.True(fl.IsLink);
            Assert.Equal(new[] { "n2", "<b />", owner }, new[] { fl.Name, fl.Contents, fl.OwnerName });
            BizTemplate.DeleteBizTemplate(user, t.Id, true, owner);
            // A missing template comes back as an object with an empty Id, not null.
            Assert.Equal(Guid.Empty, BizTemplate.GetBizTemplate(user, t.Id, true).Id);

            f.Delete();
            f.Save();
            Assert.Equal(Guid.Empty, BizTemplate.GetBizTemplate(owner, t.Id, false).Id);
        }

        [Fact]
        public void TemplateListsOwnThenLinksAndSharedPages()
        {
            string owner = SignIn(SystemRole.Server);
            var shared = new[] { SaveTemplate(owner, ShareLevel.RunOnly), SaveTemplate(owner, ShareLevel.RunAndView) };
            SaveTemplate(owner, ShareLevel.None);
            string user = SignIn(SystemRole.Server);
            var own = SaveTemplate(user, ShareLevel.RunOnly);

            var page = BizTemplateList.GetBizTemplateList(1, 2);
            // Only other users' templates with a ShareLevel above None are listed, the later-saved
            // one first.
            Assert.Equal(new[] { shared[1].Id, shared[0].Id }, page.Select(x => x.Id));
            // RecordCount counts such rows across the whole database, which includes rows from
            // other tests.
            using (var ctx = Db())
                Assert.Equal(ctx.Templates.Count(x => x.UserName != user && x.ShareLevel != 0), page.RecordCount);

            // page[1] is shared[0]; the user's own list shows own templates first, then links.
            BizTemplate.CloneNewLinkTemplate(page[1]).Save();
            var mine = BizTemplateList.GetBizTemplateList(user);
            Assert.Equal(new[] { own.Id, shared[0].Id }, mine.Select(x => x.Id));
            Assert.Equal(new[] { false, true }, mine.Select(x => x.IsLink));
        }

        [Fact]
        public void RefereeFormalUserAndPupils()
        {
            string referee = SignIn(SystemRole.Server);
            int sid = Identity.Sid;
            string pupil = SignIn();
            // A Trial sign-in gives 0 and a Server sign-in 1.
            Assert.Equal((short)0, new IsFormalUserCommand(pupil).ExecuteServerCode().Ret);
            Assert.Equal((short)1, new IsFormalUserCommand(referee).ExecuteServerCode().Ret);

            // The reply starts with "1" for the pupil's own name or an unknown one, and with "0"
            // for the referee's sid; afterwards the referee has exactly this one pupil.
            Assert.StartsWith("1", new SetRefereeCommand(pupil, pupil).ExecuteServerCode().Referee);
            Assert.StartsWith("1", new SetRefereeCommand(pupil, "x" + pupil).ExecuteServerCode().Referee);
            Assert.StartsWith("0", new SetRefereeCommand(pupil, sid.ToString()).ExecuteServerCode().Referee);
            var p = BizReadOnlyPupilList.GetPupils(referee).Single();
            Assert.Equal(new[] { pupil, "Server,Trial" }, new[] { p.UserName, p.Role });
        }
    }
}
