using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Security.Principal;
using System.Threading;
using System.Windows.Forms;
using Csla;
using Microsoft.WindowsLive.Id.Client;
using ApplicationContext = Csla.ApplicationContext;
using SelviBex.DalLinq;
using SelviBex.Download.WebSite;
using SelviBex.Library;
using SelviBex.Library.Security;
using SelviBex.User;
using SelviBex.WebSite;
using Xunit;
using Template = SelviBex.WebSite.Template;

namespace SelviBex.Tests
{
    /// <summary>
    /// New users signed in, and WinForms code run on a UI thread of its own whose modal dialogs
    /// (message boxes, file dialogs, the program's dialogs) a timer answers in turn.
    /// </summary>
    static class Dialogs
    {
        const string AppId = "{00000000-0000-0000-0000-000000000000}";

        /// <summary>A data context as the library opens it (ConfigurationManager's own sections go once System.Web is loaded under Mono).</summary>
        public static SelviBexDataContext Db() => Csla.Data.ContextManager<SelviBexDataContext>.GetManager("SelviBex").DataContext;

        /// <summary>Signs in a new user; given roles replace Trial.</summary>
        public static string SignIn(params SystemRole[] roles)
        {
            string name = "m" + Guid.NewGuid().ToString("N");
            SignIn(name);
            if (roles.Length == 0) return name;
            using (var ctx = Db())
            {
                ctx.UsersInRoles.DeleteOnSubmit(ctx.UsersInRoles.Single(r => r.UserName == name));
                foreach (var r in roles) ctx.UsersInRoles.InsertOnSubmit(new UsersInRole { UserName = name, RoleName = r.ToString() });
                ctx.SubmitChanges();
            }
            SignIn(name);
            return name;
        }

        /// <summary>Signs name in afresh: the template lists and the settings' user are read again.</summary>
        public static void SignIn(string name)
        {
            Assert.True(SelviBexPrincipal.Login(name, AppId, "S1", "PC1"));
            TemplateList.Clear();
            frmSettings.User = null;
        }

        public static SelviBex.DalLinq.User UserRow(string name)
        {
            using (var ctx = Db()) return ctx.Users.Single(u => u.UserName == name);
        }

        public static T F<T>(object o, string name)
        {
            for (Type t = o.GetType(); ; t = t.BaseType)
            {
                var f = t.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
                if (f != null) return (T)f.GetValue(o);
            }
        }

        /// <summary>Calls the private event handler of o with e.</summary>
        public static void Click(object o, string handler, EventArgs e = null) =>
            o.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, new object[] { null, e });

        /// <summary>
        /// Runs body on an STA thread; each modal window it opens gets the next answer (once they
        /// are used up, OK). Returns the windows' texts (a message box's message). The thread's
        /// forms are disposed at the end; a failing answer closes its window and fails the run,
        /// and a run still open after a minute fails too.
        /// </summary>
        public static List<string> Run(Action body, params Action<Form>[] answers)
        {
            var texts = new List<string>();
            var queue = new Queue<Action<Form>>(answers);
            Exception error = null;
            var thread = new Thread(() =>
            {
                var seen = new HashSet<Form>();
                using (var timer = new System.Windows.Forms.Timer { Interval = 50, Enabled = true })
                {
                    timer.Tick += (s, e) =>
                    {
                        foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal && !f.InvokeRequired && seen.Add(f)).ToArray())
                        {
                            texts.Add(f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(f) as string ?? f.Text);
                            try { (queue.Count > 0 ? queue.Dequeue() : Press(DialogResult.OK))(f); }
                            catch (Exception ex) { error = error ?? ex; f.DialogResult = DialogResult.Cancel; }
                        }
                    };
                    try { body(); }
                    catch (Exception ex) { error = error ?? (ex is TargetInvocationException ? ex.InnerException : ex); }
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => !f.InvokeRequired).ToArray()) f.Dispose();
                }
            }) { IsBackground = true };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            if (!thread.Join(TimeSpan.FromMinutes(1))) throw new TimeoutException("Still open after: " + string.Join(" | ", texts));
            if (error != null) ExceptionDispatchInfo.Capture(error).Throw();
            return texts;
        }

        public static Action<Form> Press(DialogResult r) => f => f.DialogResult = r;

        /// <summary>Answers Mono's open or save file dialog with path.</summary>
        public static Action<Form> File(string path) => f =>
        {
            All(f).OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
            All(f).OfType<Button>().First(b => b.Text == "Open" || b.Text == "Save").PerformClick();
        };

        /// <summary>Answers a template header dialog: the fields given, then OK.</summary>
        public static Action<Form> Header(string name, string file = null, ShareLevel? level = null, bool server = false) => f =>
        {
            F<TextBox>(f, "txtName").Text = name;
            if (file != null) F<TextBox>(f, "txtFile").Text = file;
            if (server) F<RadioButton>(f, "rdoServer").Checked = true;
            if (level != null) F<ComboBox>(f, "cbxShareLevel").SelectedItem = level.Value;
            F<Button>(f, "btnOK").PerformClick();
        };

        static IEnumerable<Control> All(Control c) => c.Controls.Cast<Control>().SelectMany(k => new[] { k }.Concat(All(k)));

        /// <summary>Selects the row of the template named name (in group, when given), only it, and returns it.</summary>
        public static ListViewItem Select(ListView lv, string name, string group = null)
        {
            foreach (ListViewItem li in lv.Items) li.Selected = li.SubItems[1].Text == name && (group == null || li.Group.Name == group);
            return lv.SelectedItems[0];
        }

        /// <summary>The signed-in user's My Template window (its ucMyTemplate) shown.</summary>
        public static ucMyTemplate MyTemplate()
        {
            frmMyTemplate.Instance.Show(null);
            return F<ucMyTemplate>(frmMyTemplate.Instance, "ucMyTemplate1");
        }

        public static string TempFile() => Path.Combine(Path.GetTempPath(), "t" + Guid.NewGuid().ToString("N") + ".xml");

        /// <summary>A server template of the signed-in user, saved.</summary>
        public static BizTemplate Share(string name, ShareLevel level, string body = "")
        {
            var t = BizTemplate.NewBizTemplate(ApplicationContext.User.Identity.Name, Guid.NewGuid(), false);
            t.Name = name;
            t.OwnerName = ApplicationContext.User.Identity.Name;
            t.Contents = body;
            t.ShareLevel = (short)level;
            t.CreateDate = t.LastModifiedDate = new SmartDate(DateTime.Now);
            return t.Save();
        }
    }

    /// <summary>My Template (ucMyTemplate), Others' Template (ucServerTemplate) and TemplateList.</summary>
    public class TemplateTests : IDisposable
    {
        readonly IPrincipal mUser = ApplicationContext.User;

        public void Dispose()
        {
            ApplicationContext.User = mUser;
            TemplateList.Clear();
            frmSettings.User = null;
        }

        static ListView Rows(Control uc) => Dialogs.F<ListView>(uc, "lvTemplate");

        /// <summary>The signed-in user's link to a template of someone else.</summary>
        static Template Link(ShareLevel level) => TemplateList.CreateTemplate(BizTemplate.NewBizTemplate(true, ApplicationContext.User.Identity.Name,
            Guid.NewGuid(), "y", "", "", "someone", "someone", (short)level, 0, DateTime.Now, DateTime.Now));

        static string Group(ListView lv, string name) => lv.Items.Cast<ListViewItem>().Single(li => li.SubItems[1].Text == name).Group.Name;

        [Fact]
        public void LocalTemplate_New_EditHeader_DeleteWithFile()
        {
            Dialogs.SignIn(SystemRole.Local);
            string file = Dialogs.TempFile();
            var texts = Dialogs.Run(() =>
            {
                var uc = Dialogs.MyTemplate();
                Dialogs.Click(uc, "tsmtNew_Click");
                Assert.Equal("lvgLocal", Group(Rows(uc), "L1"));
                Assert.Contains("<Name>L1</Name>", File.ReadAllText(file));
                TemplateList.Clear();
                Assert.Equal(new[] { "L1" }, TemplateList.LocalTemplates.Select(t => t.Name));

                Dialogs.Click(uc, "tsmRefresh_Click");
                Dialogs.Select(Rows(uc), "L1");
                Dialogs.Click(uc, "tsmtEdit_Click");
                Assert.Contains("<Name>L2</Name>", File.ReadAllText(file));
                Assert.Equal("lvgLocal", Group(Rows(uc), "L2"));

                Dialogs.Select(Rows(uc), "L2");
                Dialogs.Click(uc, "tsmDelWithFile_Click");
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
                Dialogs.Click(uc, "tsmtNew_Click");
                Assert.Equal("lvgServer", Group(Rows(uc), "S1"));
                using (var ctx = Dialogs.Db())
                    Assert.Equal((short)ShareLevel.RunAndView, ctx.Templates.Single(t => t.UserName == me && t.Name == "S1").ShareLevel);

                Dialogs.Select(Rows(uc), "S1");
                Dialogs.Click(uc, "tsmtEdit_Click");
                Dialogs.Select(Rows(uc), "S2");
                Dialogs.Click(uc, "tsmExport_Click");
                Assert.Equal("S2", Template.GetWSD(File.ReadAllText(file)).Name);

                Dialogs.Select(Rows(uc), "S2");
                Dialogs.Click(uc, "tsmtDelete_Click");
                Assert.Empty(Rows(uc).Items);
            }, Dialogs.Header("S1", level: ShareLevel.RunAndView), Dialogs.Header("S2"), Dialogs.File(file), Dialogs.Press(DialogResult.Yes));
            using (var ctx = Dialogs.Db())
                Assert.Empty(ctx.Templates.Where(t => t.UserName == me));
            File.Delete(file);
        }

        [Fact]
        public void BothKinds_Import_CopyToServer_NewServerThroughTheGeneralForm()
        {
            string me = Dialogs.SignIn(SystemRole.Local, SystemRole.Server);
            string file = Dialogs.TempFile();
            File.WriteAllText(file, Template.GetContent(new WebSiteList(null) { Name = "I1", Description = "d" }));
            var texts = Dialogs.Run(() =>
            {
                var uc = Dialogs.MyTemplate();
                Dialogs.Click(uc, "tsmImport_Click");
                Assert.Equal("I1", Rows(uc).SelectedItems[0].SubItems[1].Text);
                Dialogs.Click(uc, "tsmCopy2Server_Click");
                Assert.Equal(new[] { "lvgServer", "lvgLocal" }, Rows(uc).Items.Cast<ListViewItem>().Select(li => li.Group.Name));
                Dialogs.Click(uc, "tsmtNew_Click");
            }, Dialogs.File(file), Dialogs.Header("N1", server: true));
            Assert.Equal("New Template", texts.Last());
            using (var ctx = Dialogs.Db())
                Assert.Equal(new[] { "I1", "N1" }, ctx.Templates.Where(t => t.UserName == me).Select(t => t.Name).OrderBy(n => n));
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
            Dialogs.Share(name + "c", ShareLevel.None);
            string me = Dialogs.SignIn(SystemRole.Server);
            int others;
            using (var ctx = Dialogs.Db())
                others = ctx.Templates.Count(t => t.UserName != me && t.ShareLevel != 0);
            var texts = Dialogs.Run(() =>
            {
                frmOthersTemplate.Instance.Show();
                var uc = Dialogs.F<ucServerTemplate>(frmOthersTemplate.Instance, "ucServerTemplate1");
                var page = Dialogs.F<ucPage>(uc, "ucPage1");
                Assert.Equal(others, page.Count);
                Assert.DoesNotContain(Rows(uc).Items.Cast<ListViewItem>(), li => li.SubItems[1].Text == name + "c");
                page.PageSize = 1;
                Dialogs.Click(uc, "tsmRefresh_Click");
                string first = Rows(uc).Items.Cast<ListViewItem>().Single().SubItems[1].Text;
                Dialogs.Click(page, "lkNext_LinkClicked");
                Assert.Equal(2, page.PageIndex);
                Assert.NotEqual(first, Rows(uc).Items.Cast<ListViewItem>().Single().SubItems[1].Text);
                page.PageSize = 20;
                Dialogs.Click(page, "lkFirst_LinkClicked");

                Dialogs.Select(Rows(uc), name);
                Dialogs.Click(uc, "cmsTemplate_Opening", new CancelEventArgs());
                Assert.False(Dialogs.F<ToolStripMenuItem>(uc, "tsmtDelete").Available);
                Assert.True(Dialogs.F<ToolStripMenuItem>(uc, "tsmLink").Available);
                Dialogs.Click(uc, "tsmLink_Click");
                Dialogs.Select(Rows(uc), name, "lvgFriend");
                Dialogs.Click(uc, "tsmLink_Click");
                Assert.Equal(new[] { "lvgFriend", "lvgLinked" }, Rows(uc).Items.Cast<ListViewItem>().Where(li => li.SubItems[1].Text == name).Select(li => li.Group.Name).OrderBy(g => g));
            });
            Assert.Empty(texts);
            using (var ctx = Dialogs.Db())
            {
                var linked = Template.GetWSD(ctx.LinkTemplates.Single(l => l.UserName == me).Contents.Value);
                Assert.Equal("v1", linked.Name);
                Assert.Equal("", linked.Items[0].Links[0].RecordPostData);
            }

            Dialogs.SignIn(owner);
            shared.Contents = Template.GetContent(new WebSiteList(null) { Name = "v2" });
            shared.Save();
            Dialogs.SignIn(me);
            Dialogs.Run(() =>
            {
                var uc = Dialogs.MyTemplate();
                Dialogs.Select(Rows(uc), name);
                Dialogs.Click(uc, "tsmSync_Click");
                using (var ctx = Dialogs.Db())
                    Assert.Equal("v2", Template.GetWSD(ctx.LinkTemplates.Single(l => l.UserName == me).Contents.Value).Name);
                Dialogs.Select(Rows(uc), name);
                Dialogs.Click(uc, "tsmtDelete_Click");
            }, Dialogs.Press(DialogResult.Yes), Dialogs.Press(DialogResult.Yes));
            using (var ctx = Dialogs.Db())
                Assert.Empty(ctx.LinkTemplates.Where(l => l.UserName == me));
        }

        [Fact]
        public void Sync_RefusedWhenTheOriginalIsNoLongerSharedOrDeleted()
        {
            string owner = Dialogs.SignIn(SystemRole.Server);
            var shared = Dialogs.Share("x", ShareLevel.RunAndView);
            string me = Dialogs.SignIn(SystemRole.Server);
            BizTemplate.CloneNewLinkTemplate(shared).Save();
            Func<string> sync = () => Dialogs.Run(() =>
            {
                var uc = Dialogs.MyTemplate();
                Dialogs.Select(Rows(uc), "x");
                Dialogs.Click(uc, "tsmSync_Click");
            }, Dialogs.Press(DialogResult.Yes)).Last();
            Dialogs.SignIn(owner);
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
            Dialogs.SignIn();
            var texts = Dialogs.Run(() =>
            {
                var uc = Dialogs.MyTemplate();
                Dialogs.Click(uc, "tsmtNew_Click");
                Dialogs.Click(uc, "cmsTemplate_Opening", new CancelEventArgs());
                Assert.False(Dialogs.F<ToolStripMenuItem>(uc, "tsmImport").Available);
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
                Dialogs.Click(uc, "tsmtNew_Click");
                Dialogs.Select(Rows(uc), "L");
                Dialogs.Click(uc, "cmsTemplate_Opening", new CancelEventArgs());
                Assert.True(Dialogs.F<ToolStripMenuItem>(uc, "tsmExport").Available);
                Assert.False(Dialogs.F<ToolStripMenuItem>(uc, "tsmCopy2Server").Available);
            }, Dialogs.Header("L", file));
            File.Delete(file);

            Assert.False(WebSiteUtility.CanEditHeader(Link(ShareLevel.RunAndViewAndEdit)));
            Assert.Equal(WebSiteUtility.EditType.Edit, WebSiteUtility.CanEditContent(Link(ShareLevel.RunAndViewAndEdit)));
            Assert.Equal(WebSiteUtility.EditType.View, WebSiteUtility.CanEditContent(Link(ShareLevel.RunAndView)));
        }

        [Fact]
        public void Open_And_EditContent_FromTheMainWindowsMyTemplate()
        {
            string me = Dialogs.SignIn(SystemRole.Server);
            Dialogs.Share("o", ShareLevel.None);
            SelviBexPrincipal.Logout(me);
            Dialogs.Run(() =>
            {
                var main = new MDIParent();
                main.Show();
                Dialogs.Click(main, "tsmScheduleTemplate_Click");
                var uc = Dialogs.F<ucMyTemplate>(frmMyTemplate.Instance, "ucMyTemplate1");
                Dialogs.Select(Rows(uc), "o");
                Dialogs.Click(uc, "tsmOpen_Click");
                Dialogs.Click(uc, "tsmEditContent_Click");
                Assert.Equal("o", Dialogs.F<TreeView>(main.MdiChildren.OfType<WebSitePanel>().Single(), "treeWebSites").Nodes[0].Text);
                Assert.Equal("o", Dialogs.F<TreeView>(main.MdiChildren.OfType<WebSiteEditor>().Single(), "treeWebSites").Nodes[0].Text);
            }, f => { if (f is SignInForm) f.Controls["txtSignInName"].Text = me; f.DialogResult = DialogResult.OK; });
        }

        [Fact]
        public void ColumnClick_SortsAscendingThenDescending()
        {
            Dialogs.SignIn(SystemRole.Local);
            string a = Dialogs.TempFile(), b = Dialogs.TempFile();
            Dialogs.Run(() =>
            {
                var uc = Dialogs.MyTemplate();
                Dialogs.Click(uc, "tsmtNew_Click");
                Dialogs.Click(uc, "tsmtNew_Click");
                var lv = Rows(uc);
                Func<string> names = () => string.Join(",", lv.Items.Cast<ListViewItem>().Select(li => li.SubItems[1].Text));
                Dialogs.Click(uc, "lvTemplate_ColumnClick", new ColumnClickEventArgs(1));
                Assert.Equal("A,B", names());
                Dialogs.Click(uc, "lvTemplate_ColumnClick", new ColumnClickEventArgs(1));
                Assert.Equal("B,A", names());
            }, Dialogs.Header("B", b), Dialogs.Header("A", a));
            File.Delete(a);
            File.Delete(b);
        }
    }
}
