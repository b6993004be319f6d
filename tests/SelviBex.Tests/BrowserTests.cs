using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using SelviBex.Browser;
using SelviBex.Download.WebSite;
using SelviBex.Services.Core;
using SelviBex.WebSite;
using SpriteBroweser;
using WeifenLuo.WinFormsUI.Docking;
using WST;
using Xunit;
using static SelviBex.Tests.Reflect;

namespace SelviBex.Tests
{
    /// <summary>
    /// The browser and the recorder against pages served on 127.0.0.1.
    /// </summary>
    public class BrowserTests
    {
        /// <summary>
        /// The link and the image resolve to /link and /img.png. The frmLinks check relies on
        /// exactly these two.
        /// </summary>
        const string Page = "<html><body>Hello <a href=\"link\">next</a><img src=\"img.png\"></body></html>";

        /// <summary>A server: /page sets a cookie, /form redirects to /done, /missing is not found, the rest say Done.</summary>
        static Server Serve() => new Server((q, r) =>
        {
            r.ContentType = "text/html; charset=utf-8";
            // Any path starting /page gets Page and any other gets "Done", the 404 included. Only
            // the exact "/page" sets the cookie.
            byte[] data = Encoding.UTF8.GetBytes(q.RawUrl.StartsWith("/page") ? Page : "Done");
            if (q.RawUrl == "/page")
                r.AppendHeader("Set-Cookie", "sid=1; path=/");
            else if (q.RawUrl == "/form")
                r.Redirect("/done");
            else if (q.RawUrl == "/img.png")
            {
                MemoryStream ms = new MemoryStream();
                // A 3 by 2 PNG: the image check asserts a width of 3.
                new Bitmap(3, 2).Save(ms, ImageFormat.Png);
                r.ContentType = "image/png";
                data = ms.ToArray();
            }
            else if (q.RawUrl == "/file.zip")
            {
                r.ContentType = "application/zip";
                // Compared byte for byte with the file the recorder saves.
                data = new byte[] { 1, 2, 3 };
            }
            else if (q.RawUrl == "/missing")
                r.StatusCode = 404;
            return data;
        });

        /// <summary>
        /// One line per request: "METHOD url body|referer|cookie", for example "GET /link
        /// |&lt;base&gt;/page|sid=1".
        /// </summary>
        static string[] Hits(Server s) => s.Hits().Select(h => h.Method + " " + h.Url + " " + h.Body + "|" + h.Referer + "|" + h.Cookie).ToArray();

        /// <summary>Navigates as a run does (NResetEvent reset after Navigate2) and waits for the page.</summary>
        static void Browse(frmBrowser b, Action navigate)
        {
            navigate();
            // Reset after Navigate2, as a run does. WaitOne(0) polls without blocking.
            b.NResetEvent.Reset();
            Dialogs.WaitFor(() => b.NResetEvent.WaitOne(0));
        }

        /// <summary>
        /// Posts to the thread of control. Mono's WindowsFormsSynchronizationContext posts to the
        /// first thread that made one, which another test's thread may have been.
        /// </summary>
        sealed class UiContext : SynchronizationContext
        {
            readonly Control control;
            public UiContext(Control control) { this.control = control; }
            /// <summary>
            /// Runs callbacks on the host's thread. Send is not overridden, so it runs on the
            /// caller's thread.
            /// </summary>
            public override void Post(SendOrPostCallback d, object state) { control.BeginInvoke(d, state); }
        }

        /// <summary>
        /// Runs body on a UI thread of its own with a main window (not shown), a dock panel in a shown
        /// host form, the recorder opened from the main window's menu and no cookies; static state is restored.
        /// </summary>
        static void Ui(Action<MDIParent, frmHttpMessage> body) => Dialogs.Sta(() =>
        {
            // These statics are shared with other tests, so they are saved here and restored in
            // finally.
            AsyncOperation async = WebSiteData.async;
            object ui = Core.CoreData[CoreDataType.MainUI], panel = Core.CoreData[CoreDataType.DockPanel];
            frmHttpMessage recorder = frmHttpMessage.Instances;
            var user = Csla.ApplicationContext.User;
            try
            {
                using (Form host = new Form { Size = new Size(1000, 700) })
                using (MDIParent main = new MDIParent())
                {
                    DockPanel dock = new DockPanel { Dock = DockStyle.Fill };
                    host.Controls.Add(dock);
                    host.Show();
                    // Must come before CreateOperation, which captures
                    // SynchronizationContext.Current. Posts from WebSiteData.async then reach the
                    // host's thread.
                    SynchronizationContext.SetSynchronizationContext(new UiContext(host));
                    WebSiteData.async = AsyncOperationManager.CreateOperation(null);
                    Core.CoreData[CoreDataType.DockPanel] = dock;
                    // Cleared before the menu click, and body gets whatever the click leaves here.
                    frmHttpMessage.Instances = null;
                    Call(main, "tsmViewHttp_Click", main, EventArgs.Empty);
                    using (frmBrowser cookies = new frmBrowser())
                    {
                        // Cleared before and after, so the first request carries no cookie ("GET
                        // /page ||") and nothing leaks to the next test.
                        cookies.ClearCookie();
                        body(main, frmHttpMessage.Instances);
                        cookies.ClearCookie();
                    }
                    frmHttpMessage.Instances.Dispose();
                }
            }
            finally
            {
                WebSiteData.async = async;
                Core.CoreData[CoreDataType.MainUI] = ui;
                Core.CoreData[CoreDataType.DockPanel] = panel;
                frmHttpMessage.Instances = recorder;
                Csla.ApplicationContext.User = user;
            }
        });

        /// <summary>Browses urls in a browser the main window opens, and waits for the list to hold rows complete rows.</summary>
        static ListView Record(MDIParent main, frmHttpMessage rec, int rows, params string[] urls)
        {
            frmBrowser b = (frmBrowser)Call(main, "NewBrowser");
            foreach (string url in urls)
                Browse(b, () => { if (url.EndsWith("/form")) b.Navigate2(url, "a=1&b=2"); else b.Navigate2(url); });
            b.Dispose();
            ListView lst = Field<ListView>(rec, "lstRequest");
            // A row is complete with 9 columns, once its response columns are filled.
            Dialogs.WaitFor(() => lst.Items.Count == rows && lst.Items.Cast<ListViewItem>().All(i => i.SubItems.Count == 9));
            return lst;
        }

        static string[] Row(ListViewItem item)
        {
            return item.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(si => si.Text).ToArray();
        }

        /// <summary>Runs open, which shows a dialog of type T; returns what read gives of it as it opens, and closes it.</summary>
        static string Dialog<T>(Action open, Func<T, string> read) where T : Form
        {
            string text = null;
            Dialogs.Answer(open, new List<string>(), f => { text = read((T)f); f.Close(); });
            return text;
        }

        [Fact]
        public void BrowserFetchesAPageALinkAndAFormPost()
        {
            using (Server s = Serve())
                Ui((main, rec) =>
                {
                    using (frmBrowser b = new frmBrowser())
                    {
                        List<string> seen = new List<string>();
                        b.SendTRequest += r => seen.Add(r.Method + " " + r.Url.Substring(s.Base.Length) + " " + r.RequestType);
                        b.SendTResponse += r => seen.Add(r.Status);
                        b.Show();
                        Browse(b, () => b.Navigate2(s.Base + "/page"));
                        Assert.Equal(Page, b.DocumentText);
                        Browse(b, () => b.Navigate2(s.Base + "/link"));
                        frmBrowser.SetCookie(s.Base, "lang", "en");
                        Browse(b, () => b.Navigate2(s.Base + "/form", "a=1&b=2"));
                        Assert.Equal("Done", b.DocumentText);
                        // The address box shows the redirect's target at its set width.
                        ToolStripTextBox address = Field<ToolStripTextBox>(b, "txtAddress");
                        // The POST to /form was redirected, so the box shows /done, at a width of
                        // 700.
                        Assert.Equal(new object[] { s.Base + "/done", 700 }, new object[] { address.Text, address.TextBox.Width });
                        b.ClearCookie();
                        Browse(b, () => b.Navigate2(s.Base + "/missing"));
                        // The lang cookie set by SetCookie goes with the POST and the redirected
                        // GET. The referer of /done stays /link, the page that posted. After
                        // ClearCookie, /missing carries no cookie.
                        Assert.Equal(new[] { "GET /page ||", "GET /link |" + s.Base + "/page|sid=1", "POST /form a=1&b=2|" + s.Base + "/link|sid=1; lang=en",
                            "GET /done |" + s.Base + "/link|sid=1; lang=en", "GET /missing |" + s.Base + "/done|" }, Hits(s));
                        // A request and its response per hit. The redirect shows as 302 Found,
                        // followed by its own GET.
                        Assert.Equal(new[] { "GET /page Text", "200 OK", "GET /link Text", "200 OK", "POST /form Text", "302 Found", "GET /done Text", "200 OK",
                            "GET /missing Text", "404 Not Found" }, seen);

                        // Nothing listens on port 1. No event is raised (the count stays 10) and
                        // the document is not replaced by "Done".
                        Browse(b, () => b.Navigate2("http://127.0.0.1:1/"));
                        Assert.Equal(10, seen.Count);
                        Assert.NotEqual("Done", b.DocumentText);
                    }
                });
        }

        [Fact]
        public void OpenInBrowserSendsThePagesUrlAndPostDataWithTagsReplaced()
        {
            using (Server s = Serve())
                Ui((main, rec) =>
                {
                    TreeNode node = new TreeNode();
                    WebSiteData site = new WebSiteData(node) { UserName = "alice" };
                    node.Tag = site;
                    // %3c%25...%25%3e is the URL-encoded tag, which the request shows replaced by
                    // alice in both URL and body.
                    WebSiteLink link = new WebSiteLink(node.Nodes.Add("Login")) { Url = s.Base + "/form?u=%3c%25Page.Site.UserName%25%3e", Method = HttpVerb.POST };
                    link.PostData = "n=%3c%25Page.Site.UserName%25%3e";
                    main.OpenInBrowser(link, false);
                    Browse(site.WebBrowser, () => { });
                    Assert.StartsWith("POST /form?u=alice n=alice||", Hits(s)[0]);
                    Assert.Equal("Done", site.WebBrowser.DocumentText);
                    // A run of the page in browser mode, from a URL without a scheme, keeps its templates.
                    string url = link.Url = link.Url.Substring("http://".Length);
                    link.BrowserType = WebSiteLink.BrowserObjectType.WebBrowser;
                    link.RunLinkNewThread();
                    Dialogs.WaitFor(() => link.LifetimeStatus == LifetimePosition.TaskFinished);
                    Assert.StartsWith("POST /form?u=alice n=alice|", Hits(s)[1]);
                    Assert.Equal(new[] { url, "n=%3c%25Page.Site.UserName%25%3e" }, new[] { link.Url, link.PostData });
                    Assert.Contains("End run Page", link.PageMessage);
                    site.WebBrowser.Dispose();
                });
        }

        [Fact]
        public void RecorderListsEachRequestThenItsResponseOnlyWhileRecording()
        {
            using (Server s = Serve())
                Ui((main, rec) =>
                {
                    ListView lst = Record(main, rec, 2, s.Base + "/form");
                    // The columns are number, type, URL, method, an empty column, post data,
                    // status, content type and length. The length is 4 because the body is "Done".
                    Assert.Equal(new[] { "1", "Text", s.Base + "/form", "POST", "", "a=1&b=2", "302 Found", "text/html; charset=utf-8", "4" }, Row(lst.Items[0]));
                    Assert.Equal(new[] { "2", "Text", s.Base + "/done", "GET", "", "", "200 OK" }, Row(lst.Items[1]).Take(7));
                    // Only the first row after "Markup Next Record" was ticked is marked.
                    Assert.Equal(new[] { Color.LightGreen, lst.BackColor }, lst.Items.Cast<ListViewItem>().Select(i => i.BackColor));

                    Field<ToolStripButton>(rec, "tsbStop").PerformClick();
                    Record(main, rec, 2, s.Base + "/page");
                    // Record returns at once, since the list already holds 2 rows. The sleep and
                    // DoEvents give any late row time to appear before the count is checked.
                    Thread.Sleep(500);
                    Application.DoEvents();
                    Assert.Equal(2, lst.Items.Count);

                    Field<ToolStripButton>(rec, "tsbStart").PerformClick();
                    Field<ToolStripButton>(rec, "tsbClear").PerformClick();
                    Record(main, rec, 1, s.Base + "/link");
                    // Numbering goes on at 3 after Clear.
                    Assert.Equal(new[] { "3", s.Base + "/link", "" }, Row(lst.Items[0]).Where((x, i) => i == 0 || i == 2 || i == 4));
                });
        }

        [Fact]
        public void SelectedRowShowsRequestResponseAndContent()
        {
            using (Server s = Serve())
                Ui((main, rec) =>
                {
                    ListView lst = Record(main, rec, 3, s.Base + "/page", s.Base + "/img.png", s.Base + "/file.zip");
                    RichTextBox source = Field<RichTextBox>(rec, "txtSource");
                    PictureBox image = Field<PictureBox>(rec, "imgResponse");
                    Func<Control, bool> fileMenu = c =>
                    {
                        var opening = new CancelEventArgs();
                        Call(c.ContextMenuStrip, "OnOpening", opening);
                        return c.ContextMenuStrip.Items.ContainsKey("tsmSaveAs") && !opening.Cancel;
                    };
                    // Set before a row is selected, so the selection fills this tab.
                    Field<TabControl>(rec, "tabHttpMessages").SelectedIndex = 2;
                    lst.Items[0].Selected = true;
                    Dialogs.WaitFor(() => source.Text == Page);
                    Assert.StartsWith("GET " + s.Base + "/page\r\n", Field<RichTextBox>(rec, "txtRequest").Text);
                    Assert.StartsWith("HTTP 200 OK\r\n", Field<RichTextBox>(rec, "txtResponse").Text);
                    Assert.Equal(s.Base + "/link\n" + s.Base + "/img.png", Dialog<frmLinks>(() => Click(rec, "tsmLinks_Click", EventArgs.Empty),
                        f => string.Join("\n", Field<ListBox>(f, "lstLinks").Items.Cast<string>())));
                    Assert.Contains("Hello", Dialog<frmPlainText>(() => Click(rec, "tsmPlainText_Click", EventArgs.Empty), f => f.PlainText));
                    // Save As is offered for the image and the download, but not for an HTML
                    // page's source.
                    Assert.False(fileMenu(source));

                    lst.Items[0].Selected = false;
                    lst.Items[1].Selected = true;
                    Dialogs.WaitFor(() => image.Image != null);
                    Assert.Equal(new[] { true, false }, new[] { image.Visible, source.Visible });
                    Assert.Equal(3, image.Image.Width);
                    Assert.True(fileMenu(image));

                    lst.Items[1].Selected = false;
                    lst.Items[2].Selected = true;
                    // For a download the source box shows the URL, and GetFilePath maps it to the
                    // saved file.
                    Dialogs.WaitFor(() => source.Text == s.Base + "/file.zip");
                    Assert.Equal(new[] { false, true }, new[] { image.Visible, source.Visible });
                    Assert.Equal("file.zip", Path.GetFileName(IEClass.GetFilePath(source.Text)));
                    Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(IEClass.GetFilePath(source.Text)));
                    Assert.True(fileMenu(source));
                });
        }

        [Fact]
        public void DraggedRowsBecomePagesOfTheSiteTheyAreDroppedOn()
        {
            using (Server s = Serve())
                Ui((main, rec) =>
                {
                    // Three rows: /page, the POST to /form, and its redirect to /done. Only the
                    // first two are dragged.
                    ListView lst = Record(main, rec, 3, s.Base + "/page", s.Base + "/form");
                    TreeNode root = new TreeNode();
                    root.Nodes.Add(new TreeNode { Tag = new WebSiteData(null) { Name = "Site" } });
                    using (WebSiteEditor editor = new WebSiteEditor())
                    {
                        editor.Show(new Template { Name = "drag-" + Guid.NewGuid(), Body = Template.GetContent(new WebSiteList(root)) }, false);
                        TreeView tree = Field<TreeView>(editor, "treeWebSites");
                        TreeNode site = tree.Nodes[0].Nodes[0];
                        lst.Items[0].Selected = lst.Items[1].Selected = true;
                        // Two pixels inside the site's node, in screen coordinates as
                        // DragEventArgs takes them.
                        Point at = tree.PointToScreen(new Point(site.Bounds.X + 2, site.Bounds.Y + 2));
                        DataObject drag = new DataObject(lst.SelectedItems.Cast<ListViewItem>().ToList());
                        Call(editor, "treeWebSites_DragDrop", tree, new DragEventArgs(drag, 0, at.X, at.Y, DragDropEffects.Copy, DragDropEffects.Copy));

                        WebSiteLink[] pages = site.Nodes.Cast<TreeNode>().Select(n => (WebSiteLink)n.Tag).ToArray();
                        // The post keeps its body, and its referer is /page, the page browsed
                        // before it.
                        Assert.Equal(new[] { "GET " + s.Base + "/page |", "POST " + s.Base + "/form a=1&b=2|" + s.Base + "/page" }, pages.Select(p => p.Method + " " + p.Url + " " + p.PostData + "|" + p.Referer));
                        Assert.All(pages, p => Assert.Equal("text/html, application/xhtml+xml, */*", p.Accept));
                        Assert.Contains("Cookie: sid=1", pages[1].RecordRequestHeaders);
                        Assert.Contains("Location: /done", pages[1].RecordResponseHeaders);
                        Assert.Equal("Text", pages[1].ReturnType);
                    }
                });
        }
    }
}
