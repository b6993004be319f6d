using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ApplicationContext = Csla.ApplicationContext;
using SelviBex.Download.WebSite;
using SelviBex.Library;
using SelviBex.Library.Security;
using SelviBex.User;
using SelviBex.WebSite;
using Xunit;
using static SelviBex.Tests.Reflect;

namespace SelviBex.Tests
{
    /// <summary>My Template (ucMyTemplate), Others' Template (ucServerTemplate) and TemplateList.</summary>
    public class TemplateTests : SignedIn
    {
        /// <summary>
        /// The template list view of either control.
        /// </summary>
        static ListView Rows(Control uc) => Field<ListView>(uc, "lvTemplate");

        /// <summary>The signed-in user's link to a template of someone else.</summary>
        static Template Link(ShareLevel level) => TemplateList.CreateTemplate(BizTemplate.NewBizTemplate(true, ApplicationContext.User.Identity.Name,
            Guid.NewGuid(), "y", "", "", "someone", "someone", (short)level, 0, DateTime.Now, DateTime.Now));

        /// <summary>
        /// Group of the one row whose second column is name; throws when no row or several match.
        /// </summary>
        static string Group(ListView lv, string name) => lv.Items.Cast<ListViewItem>().Single(li => li.SubItems[1].Text == name).Group.Name;

        [Fact]
        public void LocalTemplate_New_EditHeader_DeleteWithFile()
        {
            Dialogs.SignIn(SystemRole.Local);
            string file = Dialogs.TempFile();
            var texts = Dialogs.Run(() =>
            {
                var uc = Dialogs.MyTemplate();
                Click(uc, "tsmtNew_Click");
                Assert.Equal("lvgLocal", Group(Rows(uc), "L1"));
                Assert.Contains("<Name>L1</Name>", File.ReadAllText(file));
                // After Clear, LocalTemplates must still hold L1, so it was kept beyond the list's
                // memory.
                TemplateList.Clear();
                Assert.Equal(new[] { "L1" }, TemplateList.LocalTemplates.Select(t => t.Name));

                // Refresh after Clear, so the rows match the reloaded list before L1 is selected.
                Click(uc, "tsmRefresh_Click");
                Dialogs.Select(Rows(uc), "L1");
                Click(uc, "tsmtEdit_Click");
                Assert.Contains("<Name>L2</Name>", File.ReadAllText(file));
                Assert.Equal("lvgLocal", Group(Rows(uc), "L2"));

                Dialogs.Select(Rows(uc), "L2");
                Click(uc, "tsmDelWithFile_Click");
                Assert.False(File.Exists(file));
                Assert.Empty(Rows(uc).Items);
                TemplateList.Clear();
                Assert.Empty(TemplateList.LocalTemplates);
            }, Dialogs.Header("L1", file), Dialogs.Header("L2"), Dialogs.Press(DialogResult.Yes));
            Assert.Equal(new[] { "New Local Template", "Edit Template Header", "Are you sure you want to delete this template and the file?" }, texts);
        }

        [Fact]
        public void ServerTemplate_New_EditHeader_Export_Delete()
        {
            string me = Dialogs.SignIn(SystemRole.Server);
            string file = Dialogs.TempFile();
            Dialogs.Run(() =>
            {
                var uc = Dialogs.MyTemplate();
                Click(uc, "tsmtNew_Click");
                Assert.Equal("lvgServer", Group(Rows(uc), "S1"));
                using (var ctx = Dialogs.Db())
                    Assert.Equal((short)ShareLevel.RunAndView, ctx.Templates.Single(t => t.UserName == me && t.Name == "S1").ShareLevel);

                Dialogs.Select(Rows(uc), "S1");
                Click(uc, "tsmtEdit_Click");
                Dialogs.Select(Rows(uc), "S2");
                Click(uc, "tsmExport_Click");
                Assert.Equal("S2", Template.GetWSD(File.ReadAllText(file)).Name);
                new System.Xml.XmlDocument().Load(file); // its declared encoding is the one of its bytes

                Dialogs.Select(Rows(uc), "S2");
                Click(uc, "tsmtDelete_Click");
                Assert.Empty(Rows(uc).Items);
            }, Dialogs.Header("S1", level: ShareLevel.RunAndView), Dialogs.Header("S2"), Dialogs.File(file), Dialogs.Press(DialogResult.Yes));
            using (var ctx = Dialogs.Db())
                Assert.DoesNotContain(ctx.Templates, t => t.UserName == me);
            File.Delete(file);
        }

        [Fact]
        public void BothKinds_Import_CopyToServer_NewServerThroughTheGeneralForm()
        {
            string me = Dialogs.SignIn(SystemRole.Local, SystemRole.Server);
            string file = Dialogs.TempFile();
            // The file must exist before Import reads it.
            File.WriteAllText(file, Template.GetContent(new WebSiteList(null) { Name = "I1", Description = "d" }));
            var texts = Dialogs.Run(() =>
            {
                var uc = Dialogs.MyTemplate();
                Click(uc, "tsmImport_Click");
                Assert.Equal("I1", Rows(uc).SelectedItems[0].SubItems[1].Text);
                Click(uc, "tsmCopy2Server_Click");
                // After the copy the server row is listed before the local one.
                Assert.Equal(new[] { "lvgServer", "lvgLocal" }, Rows(uc).Items.Cast<ListViewItem>().Select(li => li.Group.Name));
                // With both roles New opens the general form, titled "New Template"; the header
                // answer picks the server.
                Click(uc, "tsmtNew_Click");
            }, Dialogs.File(file), Dialogs.Header("N1", server: true));
            Assert.Equal("New Template", texts.Last());
            using (var ctx = Dialogs.Db())
                Assert.Equal(new[] { "I1", "N1" }, ctx.Templates.Where(t => t.UserName == me).Select(t => t.Name).OrderBy(n => n));
            // The local template keeps the imported file as its path.
            Assert.Equal(file, TemplateList.LocalTemplates.Single().LocalPath);
            File.Delete(file);
        }

        [Fact]
        public void OthersTemplate_Pages_Link_Sync()
        {
            string owner = Dialogs.SignIn(SystemRole.Server), name = "o" + Guid.NewGuid().ToString("N");
            var body = new WebSiteList(null) { Name = "v1" };
            body.Items.Add(new WebSiteData(null));
            body.Items[0].Links.Add(new WebSiteLink { RecordPostData = "secret" });
            var shared = Dialogs.Share(name, ShareLevel.RunAndView, Template.GetContent(body));
            Dialogs.Share(name + "b", ShareLevel.RunOnly);
            // A template shared at None must not be listed for others.
            Dialogs.Share(name + "c", ShareLevel.None);
            string me = Dialogs.SignIn(); // a new name: a trial user, who links and runs formal users' templates
            int others;
            using (var ctx = Dialogs.Db())
                others = ctx.Templates.Count(t => t.UserName != me && t.ShareLevel != 0);
            var texts = Dialogs.Run(() =>
            {
                frmOthersTemplate.Instance.Show();
                var uc = Field<ucServerTemplate>(frmOthersTemplate.Instance, "ucServerTemplate1");
                var page = Field<ucPage>(uc, "ucPage1");
                Assert.Equal(others, page.Count);
                Assert.DoesNotContain(Rows(uc).Items.Cast<ListViewItem>(), li => li.SubItems[1].Text == name + "c");
                // One row per page, so Next must show a different template.
                page.PageSize = 1;
                Click(uc, "tsmRefresh_Click");
                string first = Rows(uc).Items.Cast<ListViewItem>().Single().SubItems[1].Text;
                Click(page, "lkNext_LinkClicked");
                // Pages count from 1, so one Next gives 2.
                Assert.Equal(2, page.PageIndex);
                Assert.NotEqual(first, Rows(uc).Items.Cast<ListViewItem>().Single().SubItems[1].Text);
                page.PageIndex = 1; // as a new search would
                Click(uc, "tsmRefresh_Click");
                Assert.Equal(first, Rows(uc).Items.Cast<ListViewItem>().Single().SubItems[1].Text);
                page.PageSize = 20;
                // Back to 20 rows from the first page before name is selected.
                Click(page, "lkFirst_LinkClicked");

                Dialogs.Select(Rows(uc), name);
                // The Opening handler decides which items are available, so it runs before they
                // are checked.
                Click(uc, "cmsTemplate_Opening", new CancelEventArgs());
                Assert.False(Field<ToolStripMenuItem>(uc, "tsmtDelete").Available);
                Assert.True(Field<ToolStripMenuItem>(uc, "tsmLink").Available);
                Click(uc, "tsmLink_Click");
                // Linking again from the lvgFriend row leaves one link in the database, as Single
                // below requires.
                Dialogs.Select(Rows(uc), name, "lvgFriend");
                Click(uc, "tsmLink_Click");
                Assert.Equal(new[] { "lvgFriend", "lvgLinked" }, Rows(uc).Items.Cast<ListViewItem>().Where(li => li.SubItems[1].Text == name).Select(li => li.Group.Name).OrderBy(g => g));
            });
            // Linking and paging show no dialog.
            Assert.Empty(texts);
            using (var ctx = Dialogs.Db())
            {
                var linked = Template.GetWSD(ctx.LinkTemplates.Single(l => l.UserName == me).Contents.Value);
                Assert.Equal("v1", linked.Name);
                // The link's copy loses the recorded post data ("secret" becomes empty).
                Assert.Equal("", linked.Items[0].Links[0].RecordPostData);
            }

            Dialogs.SignIn(owner);
            // The owner's change reaches the link only through Sync.
            shared.Contents = Template.GetContent(new WebSiteList(null) { Name = "v2" });
            shared.Save();
            Dialogs.SignIn(me);
            Dialogs.Run(() =>
            {
                var uc = Dialogs.MyTemplate();
                Dialogs.Select(Rows(uc), name);
                // An empty answer means the template may run in a panel.
                Assert.Equal("", WebSiteUtility.CanRunInPanel((Template)Rows(uc).SelectedItems[0].Tag));
                Click(uc, "tsmSync_Click");
                using (var ctx = Dialogs.Db())
                    Assert.Equal("v2", Template.GetWSD(ctx.LinkTemplates.Single(l => l.UserName == me).Contents.Value).Name);
                Dialogs.Select(Rows(uc), name);
                Click(uc, "tsmtDelete_Click");
            }, Dialogs.Press(DialogResult.Yes), Dialogs.Press(DialogResult.Yes));
            using (var ctx = Dialogs.Db())
                Assert.DoesNotContain(ctx.LinkTemplates, l => l.UserName == me);
        }

        [Fact]
        public void Sync_RefusedWhenTheOriginalIsNoLongerSharedOrDeleted()
        {
            string owner = Dialogs.SignIn(SystemRole.Server);
            var shared = Dialogs.Share("x", ShareLevel.RunAndView);
            string me = Dialogs.SignIn(SystemRole.Server);
            // The link is made directly, without the UI.
            BizTemplate.CloneNewLinkTemplate(shared).Save();
            Func<string> sync = () => Dialogs.Run(() =>
            {
                var uc = Dialogs.MyTemplate();
                Dialogs.Select(Rows(uc), "x");
                Click(uc, "tsmSync_Click");
            }, Dialogs.Press(DialogResult.Yes)).Last();
            Dialogs.SignIn(owner);
            // A share level of 0 ends the sharing.
            shared.ShareLevel = 0;
            shared.Save();
            Dialogs.SignIn(me);
            Assert.Equal("Sync failed,because the original template is not shared any longer!", sync());
            using (var ctx = Dialogs.Db())
            {
                ctx.Templates.DeleteOnSubmit(ctx.Templates.Single(t => t.TemplateId == shared.Id));
                ctx.SubmitChanges();
            }
            Assert.Equal("Sync failed,Because the original template has been deleted by the owner.", sync());
        }

        [Fact]
        public void Roles_DecideWhoMayCreateImportCopyEditAndLink()
        {
            // A trial user may not import, and linking throws a SecurityException that is shown as
            // one message.
            Dialogs.SignIn(SystemRole.Trial);
            var texts = Dialogs.Run(() =>
            {
                var uc = Dialogs.MyTemplate();
                Click(uc, "tsmtNew_Click");
                Click(uc, "cmsTemplate_Opening", new CancelEventArgs());
                Assert.False(Field<ToolStripMenuItem>(uc, "tsmImport").Available);
                // A bare list with an lvgLinked group hands LinkTemplate a selected link row
                // without the UI.
                var lv = new ListView();
                uc.Controls.Add(lv);
                lv.Groups.Add("lvgLinked", "");
                lv.Items.Add(new ListViewItem(new[] { "", "y" }) { Tag = Link(ShareLevel.RunAndView) }).Selected = true;
                ucMyTemplate.LinkTemplate(lv);
            });
            Assert.StartsWith("Link Error:System.Security.SecurityException: User not authorized to create BizTemplate", Assert.Single(texts));

            Dialogs.SignIn(SystemRole.Local);
            string file = Dialogs.TempFile();
            Dialogs.Run(() =>
            {
                var uc = Dialogs.MyTemplate();
                Click(uc, "tsmtNew_Click");
                Dialogs.Select(Rows(uc), "L");
                Click(uc, "cmsTemplate_Opening", new CancelEventArgs());
                Assert.True(Field<ToolStripMenuItem>(uc, "tsmExport").Available);
                // A local-only user may export but not copy to the server.
                Assert.False(Field<ToolStripMenuItem>(uc, "tsmCopy2Server").Available);
            }, Dialogs.Header("L", file));
            File.Delete(file);

            // A link at RunAndViewAndEdit may edit content but never its header; at RunAndView
            // content can only be viewed.
            Assert.False(WebSiteUtility.CanEditHeader(Link(ShareLevel.RunAndViewAndEdit)));
            Assert.Equal(WebSiteUtility.EditType.Edit, WebSiteUtility.CanEditContent(Link(ShareLevel.RunAndViewAndEdit)));
            Assert.Equal(WebSiteUtility.EditType.View, WebSiteUtility.CanEditContent(Link(ShareLevel.RunAndView)));
        }

        [Fact]
        public void Open_And_EditContent_FromTheMainWindowsMyTemplate_AndLogOutClosesTheTemplateWindows()
        {
            // next, a second user, signs in at Log In after me has logged out.
            string next = Dialogs.SignIn(SystemRole.Server);
            SelviBexPrincipal.Logout(next);
            string me = Dialogs.SignIn(SystemRole.Server);
            Dialogs.Share("o", ShareLevel.None);
            // Signed out, so MDIParent asks for a name; the first answer is me.
            SelviBexPrincipal.Logout(me);
            Dialogs.Run(() =>
            {
                var main = new MDIParent();
                main.Show();
                Click(main, "tsmScheduleTemplate_Click");
                var uc = Field<ucMyTemplate>(frmMyTemplate.Instance, "ucMyTemplate1");
                Dialogs.Select(Rows(uc), "o");
                Click(uc, "tsmOpen_Click");
                Click(uc, "tsmEditContent_Click");
                Assert.Equal("o", Field<TreeView>(main.MdiChildren.OfType<WebSitePanel>().Single(), "treeWebSites").Nodes[0].Text);
                Assert.Equal("o", Field<TreeView>(main.MdiChildren.OfType<WebSiteEditor>().Single(), "treeWebSites").Nodes[0].Text);
                Click(main, "tsmSharedTemplate_Click");
                var others = frmOthersTemplate.Instance;
                Click(main, "tsmLogOut_Click");
                // Log Out disposes the template windows and takes Save off the main toolbar.
                Assert.True(uc.IsDisposed && others.IsDisposed);
                Assert.False(Field<ToolStrip>(main, "toolStrip").Items.ContainsKey("tsbSave"));
                Click(main, "tsmLogIn_Click");
                Click(main, "tsmScheduleTemplate_Click");
                // next has no templates, so the reopened list is empty.
                Assert.Empty(Rows(Field<ucMyTemplate>(frmMyTemplate.Instance, "ucMyTemplate1")).Items);
                // Disposed unclosed, main would leave its reminder on Application.Idle, which Mono raises on any thread.
                Application.Idle -= (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), main, "Application_Idle");
            }, Dialogs.SignInAs(me), Dialogs.SignInAs(next));
        }

        /// <summary>Editors share the left side, maximized or not: the later one is in front and the main toolbar saves it; closing it brings the first back.</summary>
        [Fact]
        public void SecondEditor_HidesTheFirst_AndTheMainToolbarSavesTheOneInFront()
        {
            string me = Dialogs.SignIn(SystemRole.Server);
            Dialogs.Share("A", ShareLevel.None);
            Dialogs.Share("B", ShareLevel.None);
            SelviBexPrincipal.Logout(me);
            Dialogs.Run(() =>
            {
                var main = new MDIParent();
                main.Show();
                Click(main, "tsmScheduleTemplate_Click");
                var uc = Field<ucMyTemplate>(frmMyTemplate.Instance, "ucMyTemplate1");
                foreach (string name in new[] { "A", "B" })
                {
                    Dialogs.Select(Rows(uc), name);
                    Click(uc, "tsmEditContent_Click");
                    // Each editor is maximized, so the later one covers the first.
                    main.ActiveMdiChild.WindowState = FormWindowState.Maximized;
                }
                var editors = main.MdiChildren.OfType<WebSiteEditor>().ToDictionary(e => Field<TreeView>(e, "treeWebSites").Nodes[0].Text);
                Func<string, bool> saved = name =>
                {
                    using (var ctx = Dialogs.Db()) return ctx.Templates.Single(t => t.UserName == me && t.Name == name).Contents.Value.Contains("New Site");
                };
                Action<string> addSiteAndSave = name =>
                {
                    var tree = Field<TreeView>(editors[name], "treeWebSites");
                    tree.SelectedNode = tree.Nodes[0];
                    Click(editors[name], "tsmAdd_Click");
                    Field<ToolStrip>(main, "toolStrip").Items["tsbSave"].PerformClick();
                };
                Assert.False(editors["A"].Visible);
                Assert.True(editors["B"].Visible);
                addSiteAndSave("B");
                // The toolbar saved only B, the editor in front.
                Assert.Equal(new[] { false, true }, new[] { saved("A"), saved("B") });
                editors["B"].Close();
                Assert.True(editors["A"].Visible);
                addSiteAndSave("A");
                Assert.True(saved("A"));
                // Removed for the same reason as in the test above.
                Application.Idle -= (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), main, "Application_Idle");
            }, Dialogs.SignInAs(me));
        }

        [Fact]
        public void ColumnClick_SortsAscendingThenDescending()
        {
            Dialogs.SignIn(SystemRole.Local);
            string a = Dialogs.TempFile(), b = Dialogs.TempFile();
            Dialogs.Run(() =>
            {
                var uc = Dialogs.MyTemplate();
                // Headers come B then A, so the list starts out of order and the first click must
                // sort it ascending.
                Click(uc, "tsmtNew_Click");
                Click(uc, "tsmtNew_Click");
                var lv = Rows(uc);
                Func<string> names = () => string.Join(",", lv.Items.Cast<ListViewItem>().Select(li => li.SubItems[1].Text));
                Click(uc, "lvTemplate_ColumnClick", new ColumnClickEventArgs(1));
                Assert.Equal("A,B", names());
                Click(uc, "lvTemplate_ColumnClick", new ColumnClickEventArgs(1));
                Assert.Equal("B,A", names());
            }, Dialogs.Header("B", b), Dialogs.Header("A", a));
            File.Delete(a);
            File.Delete(b);
        }
    }
}
