using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Security.Principal;
using System.Text;
using System.Threading;
using System.Web;
using System.Windows.Forms;
using SelviBex.Download.DynamicCtl;
using SelviBex.Download.Factory;
using SelviBex.Download.WebSite;
using SelviBex.Services;
using SelviBex.WebSite;
using WST;
using Xunit;
using static SelviBex.Tests.Reflect;

namespace SelviBex.Tests
{
    /// <summary>
    /// Templates run by the template panel against pages served on 127.0.0.1.
    /// </summary>
    public class RunTests
    {
        /// <summary>A server: /a/login sets a cookie, /code.png is an image, /b/data.bin a file, the rest a page.</summary>
        static Server Serve() => new Server((q, r) =>
        {
            string type = "text/html";
            // The relative "next" link resolves against the request path, giving /a/next for
            // /a/home and /next for /bare.
            byte[] data = Encoding.UTF8.GetBytes("<p>Home</p><a href=\"next\">next</a>");
            if (q.Url.AbsolutePath == "/a/login")
            {
                // With path=/ the cookie is sent back on every later page of the same site.
                r.AppendHeader("Set-Cookie", "sid=A; path=/");
                data = Encoding.UTF8.GetBytes("<html><body>Welcome <b>TAG1</b><script>var x;</script></body></html>");
            }
            else if (q.Url.AbsolutePath == "/code.png")
            {
                MemoryStream ms = new MemoryStream();
                new Bitmap(4, 2).Save(ms, ImageFormat.Png);
                type = "image/png";
                data = ms.ToArray();
            }
            else if (q.Url.AbsolutePath == "/b/data.bin")
            {
                type = "application/octet-stream";
                data = new byte[] { 1, 2, 3 };
            }
            r.ContentType = type;
            return data;
        });

        static WebSiteData Site(WebSiteList list, string name)
        {
            WebSiteData site = new WebSiteData(new TreeNode()) { Name = name };
            list.Items.Add(site);
            return site;
        }

        static WebSiteLink Link(WebSiteData site, string name, string url)
        {
            WebSiteLink link = new WebSiteLink(new TreeNode(name)) { Url = url };
            site.Links.Add(link);
            return link;
        }

        /// <summary>
        /// Panels opened inside a body are stopped and disposed in Sta's finally.
        /// </summary>
        static readonly List<WebSitePanel> opened = new List<WebSitePanel>();

        /// <summary>Opens the template panel on list, loaded and with every node ticked.</summary>
        static WebSitePanel Open(WebSiteList list, string canRun)
        {
            Template t = new Template { Name = "run-" + Guid.NewGuid(), Body = Template.GetContent(list) };
            WebSitePanel p = new WebSitePanel(t, null, canRun);
            // The panel is never shown, so OnLoad is called directly to fill the tree.
            Call(p, "OnLoad", EventArgs.Empty);
            p.CheckAll(true);
            opened.Add(p);
            return p;
        }

        static TreeNode Node(WebSitePanel p, params int[] path)
        {
            // The root's children are the sites, and their children the links, so a path is site
            // index then link index.
            TreeNode n = Field<TreeView>(p, "treeWebSites").Nodes[0];
            foreach (int i in path)
                n = n.Nodes[i];
            return n;
        }

        /// <summary>
        /// Takes the runner's posts. Mono's WindowsFormsSynchronizationContext posts through one
        /// control made on the first thread that used it, which may be another test's, now gone.
        /// </summary>
        sealed class Posts : SynchronizationContext
        {
            readonly Queue<Action> queue = new Queue<Action>();
            /// <summary>
            /// Posts are queued, not run, so the runner's callbacks only run on the test thread
            /// inside Run.
            /// </summary>
            public override void Post(SendOrPostCallback d, object state) { lock (queue) queue.Enqueue(() => d(state)); }
            public void Run()
            {
                // Each action runs outside the lock, so it may post more; the loop ends only when
                // the queue is empty, including those new posts.
                for (Action a; ; a())
                    lock (queue)
                    {
                        if (queue.Count == 0) return;
                        a = queue.Dequeue();
                    }
            }
        }

        static Posts posts;

        /// <summary>Runs body on an STA thread whose context gets the runner's status posts, as a role.</summary>
        static void Sta(string role, Action body) => Dialogs.Sta(() =>
        {
            // User and WebSiteData.async are static and shared, so both are saved here and
            // restored in finally.
            IPrincipal user = Csla.ApplicationContext.User;
            AsyncOperation async = WebSiteData.async;
            try
            {
                SynchronizationContext.SetSynchronizationContext(posts = new Posts());
                // CreateOperation captures SynchronizationContext.Current, so it must come after
                // the Posts context is set.
                WebSiteData.async = AsyncOperationManager.CreateOperation(null);
                // A fresh name per run; the role decides what the runner lets the template do.
                Csla.ApplicationContext.User = new GenericPrincipal(new GenericIdentity("runner-" + Guid.NewGuid()), new[] { role });
                body();
            }
            finally
            {
                foreach (WebSitePanel p in opened)
                {
                    p.StopAll();
                    p.Dispose();
                }
                opened.Clear();
                Csla.ApplicationContext.User = user;
                WebSiteData.async = async;
            }
        });

        /// <summary>
        /// Queued posts are pumped between checks, or status changes such as ToolTipText would
        /// never arrive.
        /// </summary>
        static void WaitFor(Func<bool> done) => Dialogs.WaitFor(done, () => posts.Run());

        /// <summary>The text of the message box that action shows, closed as it opens.</summary>
        static string MessageOf(Action action)
        {
            var texts = new List<string>();
            // Each box is closed as it opens; if several open, the last text is kept.
            Dialogs.Answer(action, texts, f => f.Close());
            return texts.LastOrDefault();
        }

        [Fact]
        public void PanelRunsTwoSitesOverHttp()
        {
            using (Server s = Serve())
                Sta("Local", () =>
                {
                    WebSiteList list = new WebSiteList(null);
                    WebSiteData shop = Site(list, "Shop");
                    shop.Data = "siteA";
                    shop.Settings.UserNameHint = "Login";
                    shop.UserName = "alice";
                    shop.Password = "s3cret";
                    WebSiteLink login = Link(shop, "Login", s.Base + "/a/login");
                    login.Method = HttpVerb.POST;
                    // The URL-encoded <%...%> tags are replaced by the site's values at send time,
                    // giving "u=alice&p=s3cret".
                    login.PostData = "u=%3c%25Page.Site.UserName%25%3e&p=%3c%25Page.Site.Password%25%3e";
                    login.Referer = s.Base + "/a/form";
                    login.Accept = "text/html";
                    // The text between <b> and </b> goes into Tag, which the next page reads as
                    // PrePage.Tag ("TAG1").
                    login.AfterReceiveResponseEvent.Code = "Page.Tag = Page.GetMidString(Page.Text, \"<b>\", \"</b>\");\r\nreturn Page.PlainText;";
                    WebSiteLink home = Link(shop, "Home", s.Base + "/a/home?t=%3c%25Page.PrePage.Tag%25%3e&d=%3c%25Page.Data%25%3e");
                    home.BeforeSendRequestEvent.Function = "string Prev() { return \"-\" + Page.PrePage.Name; }";
                    // Data becomes "siteA" + "-" + "Login", the d value expected in the home
                    // request.
                    home.BeforeSendRequestEvent.Code = "Page.Data = Page.Site.Data + Prev();";
                    Link(shop, "Code", s.Base + "/code.png");
                    WebSiteData files = Site(list, "Files");
                    Link(files, "File", s.Base + "/b/data.bin?x=1");
                    Link(files, "Browse", s.Base + "/b/page").BrowserType = WebSiteLink.BrowserObjectType.WebBrowser;

                    WebSitePanel p = Open(list, "");
                    p.Run();
                    WaitFor(() => Node(p, 0).ToolTipText == "Finished" && Node(p, 1).ToolTipText == "Finished");

                    Hit[] a = s.Hits("/a/").Concat(s.Hits("/code")).ToArray();
                    Assert.Equal(new[] { "POST /a/login", "GET /a/home?t=TAG1&d=siteA-Login", "GET /code.png" }, a.Select(h => h.Method + " " + h.Url));
                    // The login request has no cookie yet; the home request carries sid=A and the
                    // login page as referer.
                    Assert.Equal(new[] { "u=alice&p=s3cret", s.Base + "/a/form", "text/html", null }, new[] { a[0].Body, a[0].Referer, a[0].Accept, a[0].Cookie });
                    Assert.Equal(new[] { "sid=A", s.Base + "/a/login" }, new[] { a[1].Cookie, a[1].Referer });
                    // Site Files never receives the cookie set for site Shop.
                    Assert.Null(s.Hits("/b/")[0].Cookie);

                    WebSiteLink[] links = { (WebSiteLink)Node(p, 0, 0).Tag, (WebSiteLink)Node(p, 0, 1).Tag, (WebSiteLink)Node(p, 0, 2).Tag, (WebSiteLink)Node(p, 1, 0).Tag };
                    Assert.Equal("Welcome TAG1", links[0].PlainText);
                    Assert.Contains("After Send Request Event:Welcome TAG1", links[0].PageMessage);
                    Assert.Contains(s.Base + "/a/next", links[1].Links);
                    Assert.Equal("Home\r\nnext", links[1].PlainText);
                    // The link keeps its URL template after the run; only the sent request had the
                    // values.
                    Assert.EndsWith("%3c%25Page.Data%25%3e", links[1].Url);
                    Assert.Equal("Text,Text,Image,File", string.Join(",", links.Select(l => l.ContentType)));
                    Assert.Equal(4, links[2].Image.Width);
                    Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(links[3].FilePath));
                    Assert.All(links, l => Assert.Equal(LifetimePosition.TaskFinished, l.LifetimeStatus));
                    WaitFor(() => Node(p, 1, 1).ImageIndex == 6);
                    Assert.Equal(WebSiteUtility.WebSiteDataImageStartPosition + 6, Node(p, 0).ImageIndex);
                    frmReturnContent shown = Field<frmReturnContent>(p, "frmx");
                    Assert.True(shown.Visible);
                    Assert.Contains("Home", shown.Source);
                    Assert.Contains("End run Page:", Field<ucRunStatus>(p, "ucRunStatus1").RunStatus);
                    ((WebSiteData)Node(p, 1).Tag).WebBrowser.Dispose();
                });
        }

        [Fact]
        public void CheckTicksASite_ResetReturnsItsStatus_ReloadShowsTheSavedTemplate()
        {
            using (Server s = Serve())
                Sta("Local", () =>
                {
                    WebSiteList list = new WebSiteList(null);
                    Link(Site(list, "One"), "A", s.Base + "/one");
                    Link(Site(list, "Two"), "B", s.Base + "/two");
                    WebSitePanel p = Open(list, "");
                    p.CheckAll(false);
                    Field<TreeView>(p, "treeWebSites").SelectedNode = Node(p, 0);
                    Field<ToolStripMenuItem>(p, "checkToolStripMenuItem").PerformClick();
                    Assert.True(Node(p, 0, 0).Checked);
                    p.Run();
                    WaitFor(() => Node(p, 0).ToolTipText == "Finished");
                    Assert.Equal(new[] { "/one" }, s.Hits("/").Select(h => h.Url));
                    Field<ToolStripButton>(p, "tsbRefresh").PerformClick();
                    WaitFor(() => Node(p, 0).ToolTipText == "Waiting");
                    Node(p, 1).Text = "renamed";
                    Field<ToolStripMenuItem>(p, "tsmReload").PerformClick();
                    Assert.Equal("Two", Node(p, 1).Text);
                });
        }

        [Fact]
        public void VerificationCodesComeFromThePopUpAndThePanel()
        {
            using (Server s = Serve())
                Sta("Local", () =>
                {
                    WebSiteList list = new WebSiteList(null);
                    WebSiteData site = Site(list, "Codes");
                    Link(site, "Pop", s.Base + "/code.png").VerificationType = VerificationType.InPopWindow;
                    Link(site, "Listed", s.Base + "/code.png?c=%3c%25Page.PrePage.VerificationCode%25%3e").VerificationType = VerificationType.InListView;
                    Link(site, "Use", s.Base + "/v?c=%3c%25Page.PrePage.VerificationCode%25%3e");
                    // A code entered while nothing waits is cleared and never used; the hits show
                    // 5678, not 9999.
                    frmValidatePanel panel = frmValidatePanel.Instances;
                    panel.Show();
                    Field<TextBox>(panel, "txtCode").Text = "9999";
                    Field<Button>(panel, "btnOK").PerformClick();
                    Assert.Equal("", Field<TextBox>(panel, "txtCode").Text);
                    WebSitePanel p = Open(list, "");
                    p.Run();
                    frmValidate pop = null;
                    // The pop-up for a link opens titled with the link's name.
                    WaitFor(() => (pop = Application.OpenForms.OfType<frmValidate>().FirstOrDefault()) != null);
                    Assert.Equal("Pop", pop.Text);
                    Field<TextBox>(pop, "txtCode").Text = "1234";
                    Field<Button>(pop, "btnOK").PerformClick();
                    // An InListView code waits in the panel's list until a code is typed there.
                    WaitFor(() => panel.Visible && Field<ListBox>(panel, "lstCodes").Items.Count == 1);
                    Field<TextBox>(panel, "txtCode").Text = "5678";
                    Field<Button>(panel, "btnOK").PerformClick();
                    WaitFor(() => Node(p, 0).ToolTipText == "Finished");
                    panel.Dispose();
                    Assert.Equal(new[] { "/code.png", "/code.png?c=1234", "/v?c=5678" }, s.Hits("/").Select(h => h.Url));
                });
        }

        [Fact]
        public void StopEndsARepeatingSite()
        {
            using (Server s = Serve())
                Sta("Local", () =>
                {
                    WebSiteList list = new WebSiteList(null);
                    WebSiteData site = Site(list, "Loop");
                    site.IfRepeat = true;
                    // Tag gathers the stack depth of every repeat; a single distinct value below
                    // shows repeats do not nest.
                    Link(site, "Page", s.Base + "/loop").BeforeSendRequestEvent.Code = "Page.Tag += new System.Diagnostics.StackTrace().FrameCount + \",\";";
                    WebSitePanel p = Open(list, "");
                    p.Run();
                    WaitFor(() => s.Hits("/loop").Length >= 2);
                    p.StopAll();
                    // Taken after StopAll; 2.5 s later the count must still be n and the site
                    // thread gone.
                    int n = s.Hits("/loop").Length;
                    WaitFor(() => Node(p, 0).ToolTipText == "Waiting");
                    Thread.Sleep(2500);
                    Assert.Equal(n, s.Hits("/loop").Length);
                    Assert.Null(((WebSiteData)Node(p, 0).Tag).DataThread);
                    // Each repeat runs the page at the same depth of the stack.
                    Assert.Single(((WebSiteLink)Node(p, 0, 0).Tag).Tag.TrimEnd(',').Split(',').Distinct());
                });
        }

        [Fact]
        public void TrialUserNeitherRunsEditableTemplatesNorRepeats()
        {
            using (Server s = Serve())
                Sta("Trial", () =>
                {
                    WebSiteList list = new WebSiteList(null);
                    WebSiteData site = Site(list, "Trial");
                    site.IfRepeat = true;
                    Link(site, "Page", s.Base + "/trial").IfRepeat = true;
                    // For a Trial user this template yields a non-empty refusal, which Run then
                    // shows in a message box.
                    string refusal = WebSiteUtility.CanRunInPanel(new Template { Name = "mine" });
                    Assert.NotEqual("", refusal);
                    WebSitePanel refused = Open(list, refusal);
                    Assert.Equal(refusal, MessageOf(refused.Run));

                    WebSitePanel p = Open(list, "");
                    p.Run();
                    // The run ends after two hits, and both repeat flags have been switched off.
                    WaitFor(() => s.Hits("/trial").Length == 2 && !((WebSiteData)Node(p, 0).Tag).DataThread.IsAlive);
                    Assert.False(((WebSiteData)Node(p, 0).Tag).IfRepeat);
                    Assert.False(((WebSiteLink)Node(p, 0, 0).Tag).IfRepeat);
                });
        }

        [Fact]
        public void MissingPrivacyDataStopsTheRunUntilItIsFilledIn()
        {
            using (Server s = Serve())
                Sta("Local", () =>
                {
                    WebSiteList list = new WebSiteList(null);
                    Site(list, "Mail").Settings.PasswordHint = "Your mail password";
                    Link(list.Items[0], "Inbox", s.Base + "/inbox?p=%3c%25Page.Site.Password%25%3e");
                    WebSitePanel p = Open(list, "");
                    ucWebSiteV view = Field<ucWebSiteV>(p, "ucWebSiteV1");
                    // Missing privacy data is noted when the panel loads, and Run refuses until it
                    // is filled in.
                    Assert.Contains("Site:Mail Missing required data!", view.Note);
                    Assert.Equal("Please set the required data!", MessageOf(p.Run));

                    // The private tree handler is called directly to show the site's view with the
                    // password hint.
                    Click(p, "taskItemTree_AfterSelect", new TreeViewEventArgs(Node(p, 0)));
                    Assert.Equal("Your mail password", Field<Label>(view, "lblPassword").Text);
                    Field<TextBox>(view, "txtPassword").Text = "pw";
                    Assert.True(Field<ToolStripButton>(p, "tsbSave").Enabled);
                    p.Run();
                    WaitFor(() => Node(p, 0).ToolTipText == "Finished");
                    Assert.Equal("/inbox?p=pw", s.Hits("/")[0].Url);
                });
        }

        [Fact]
        public void EditorRunOfOnePageReportsCodeAndNetworkErrors()
        {
            using (Server s = Serve())
                Sta("Local", () =>
                {
                    WebSiteList list = new WebSiteList(null);
                    WebSiteData site = Site(list, "Errors");
                    Link(site, "Bad code", s.Base + "/bad").BeforeSendRequestEvent.Code = "return Page.NoSuchMember;";
                    Link(site, "No server", "127.0.0.1:1/none?d=%3c%25Page.Data%25%3e");
                    Link(site, "No scheme", s.Base.Substring("http://".Length) + "/bare");
                    WebSitePanel p = Open(list, "");
                    WebSiteLink bad = (WebSiteLink)Node(p, 0, 0).Tag, none = (WebSiteLink)Node(p, 0, 1).Tag, bare = (WebSiteLink)Node(p, 0, 2).Tag;
                    WebSiteUtility.RunTreeNode(bad);
                    // A compile error in the event is reported, yet the page still ends and its
                    // request is sent once.
                    WaitFor(() => bad.PageMessage != null && bad.PageMessage.Contains("End run Page"));
                    WebSiteUtility.RunTreeNode(none);
                    WaitFor(() => none.PageMessage != null && none.PageMessage.Contains("Send Request Error"));
                    Assert.Matches(@"Before Send Request Event:Compile Error:\r\nCode\(1,\d+\): CS\d+", bad.PageMessage);
                    Assert.Single(s.Hits("/bad"));
                    // The failed page keeps its template; a URL without a scheme is fetched over http.
                    Assert.Equal("127.0.0.1:1/none?d=%3c%25Page.Data%25%3e", none.Url);
                    WebSiteUtility.RunTreeNode(bare);
                    WaitFor(() => bare.LifetimeStatus == LifetimePosition.TaskFinished);
                    Assert.Contains(s.Base + "/next", bare.Links);
                });
        }

        [Fact]
        public void TagsMatchInAnyCaseAndResponsesDecodeByTheirCharset()
        {
            string tag = "a=%3C%25 Page.Data %25%3E&b=%3c%25Page.Data%25%3e";
            // Upper-case "%3C%25" with spaces inside still matches the lower-case markers from
            // UrlEncode, and the value is encoded, so "x y" becomes "x+y".
            Assert.Equal("a=x+y&b=x+y", ScriptParser.ReplaceASPTag(tag, HttpUtility.UrlEncode("<%"), HttpUtility.UrlEncode("%>"), "Page.Data", "x y", true));
            Assert.Null(ScriptParser.ReplaceASPTag(null, "<%", "%>", "Page.Data", "x", false));

            HttpClient client = new HttpClient();
            byte[] cafe = { 0x63, 0x61, 0x66, 0xE9 };
            // Without a charset the bytes are read as UTF-8, where a lone 0xE9 is invalid; the
            // iso-8859-1 header makes it "é".
            Assert.Equal("caf\uFFFD", client.GetString(cafe));
            client.ResponseHeaders["Content-Type"] = "text/html; charset=iso-8859-1";
            Assert.Equal("café", client.GetString(cafe));
        }

        [Fact]
        public void VbEventCompilesAndRuns()
        {
            var link = new WebSiteLink(new TreeNode("P")) { Url = "http://127.0.0.1/vb" };
            var ev = new Event { Language = EnumLanguage.VB, Code = "Return Page.Url & Len(Page.Url)" };
            Assert.Equal("http://127.0.0.1/vb19", DataFactoryInstance.ExecProcessCode(ev, false, link));
            ev.Code = "Return Page.NoSuchMember";
            // Column 8 is where "Page" starts after "Return ".
            Assert.StartsWith("Compile Error:\r\nCode(1,8): BC30456 ", DataFactoryInstance.ExecProcessCode(ev, false, link));
        }
    }
}
