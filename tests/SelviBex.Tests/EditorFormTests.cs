using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Principal;
using System.Threading;
using System.Windows.Forms;
using SelviBex.Download.Editor;
using SelviBex.Download.Editor.CodeEditor;
using SelviBex.Download.WebSite;
using SelviBex.Library;
using SelviBex.Services;
using SelviBex.Services.Core;
using SelviBex.User;
using SelviBex.WebSite;
using WeifenLuo.WinFormsUI.Docking;
using Xunit;

namespace SelviBex.Tests
{
    /// <summary>
    /// The template editor (WebSiteEditor, WebSiteUtility) and its property editors. Each test runs
    /// on a UI thread of its own, signed in with a GenericPrincipal holding the given roles, with a
    /// DockPanel as the main window's; a timer answers the modal dialogs (see Ui).
    /// </summary>
    public class EditorFormTests
    {
        const BindingFlags Any = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;

        static T Get<T>(object o, string field) => (T)o.GetType().GetField(field, Any).GetValue(o);

        static object Call(object o, string method, params object[] args) => o.GetType().GetMethod(method, Any).Invoke(o, args);

        /// <summary>
        /// Runs body as a user with roles. Every 100 ms each open modal dialog not yet answered is
        /// passed to answer, which fills it in and closes it itself (null) or says how to close it;
        /// a message box's text is recorded in the returned list. The timer does not tick while
        /// answer runs, so a dialog that opens another is answered through BeginInvoke.
        /// </summary>
        static List<string> Ui(string[] roles, Action body, Func<Form, DialogResult?> answer)
        {
            var said = new List<string>();
            var answered = new HashSet<Form>();
            Exception error = null;
            IPrincipal user = Csla.ApplicationContext.User;
            var thread = new Thread(() =>
            {
                using (var timer = new System.Windows.Forms.Timer { Interval = 100, Enabled = true })
                using (var host = new Form())
                {
                    timer.Tick += (s, e) =>
                    {
                        foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal && answered.Add(f)).ToArray())
                        {
                            string text = f.GetType().GetField("msgbox_text", Any)?.GetValue(f) as string;
                            if (text != null) said.Add(text);
                            try { DialogResult? r = answer(f); if (r != null) f.DialogResult = r.Value; }
                            catch (Exception ex) { error = error ?? ex; f.DialogResult = DialogResult.Cancel; }
                        }
                    };
                    var dock = new DockPanel { Dock = DockStyle.Fill };
                    host.Controls.Add(dock);
                    host.Show();
                    Core.CoreData[CoreDataType.DockPanel] = dock;
                    Csla.ApplicationContext.User = new GenericPrincipal(new GenericIdentity("e" + Guid.NewGuid().ToString("N")), roles);
                    try { body(); } catch (Exception ex) { error = error ?? ex; }
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            if (!thread.Join(60000)) error = new TimeoutException("The editor did not finish.");
            Core.CoreData[CoreDataType.DockPanel] = null;
            TemplateList.Clear();
            Csla.ApplicationContext.User = user;
            if (error != null) throw new TargetInvocationException(error);
            return said;
        }

        /// <summary>The node texts and their Tags' types, depth first.</summary>
        static string Shape(TreeNode n) => n.Text + ":" + n.Tag.GetType().Name + "(" + string.Join(",", n.Nodes.Cast<TreeNode>().Select(Shape)) + ")";

        static IEnumerable<GridItem> Items(GridItem g) => new[] { g }.Concat(g.GridItems.Cast<GridItem>().SelectMany(Items));

        static List<GridItem> Grid(WebSiteEditor ed)
        {
            GridItem root = Get<PropertyGrid>(ed, "propertyGrid").SelectedGridItem;
            while (root.Parent != null) root = root.Parent;
            return Items(root).ToList();
        }

        class Context : ITypeDescriptorContext
        {
            public object Instance { get; set; }
            public PropertyDescriptor PropertyDescriptor { get; set; }
            public IContainer Container => null;
            public object GetService(Type t) => null;
            public void OnComponentChanged() { }
            public bool OnComponentChanging() => true;
        }

        /// <summary>Opens property name's editor on o as the grid would, and stores what it returns.</summary>
        static void Edit(object o, string name)
        {
            PropertyDescriptor pd = TypeDescriptor.GetProperties(o)[name];
            var editor = (UITypeEditor)pd.GetEditor(typeof(UITypeEditor));
            object value = editor.EditValue(new Context { Instance = o, PropertyDescriptor = pd }, null, pd.GetValue(o));
            if (!pd.IsReadOnly) pd.SetValue(o, value);
        }

        [Fact]
        public void NewTemplateBuiltInTheEditor_SavedReopenedAndUndone_GivesTheSameTreeAndBody()
        {
            string file = Path.GetFullPath("ed" + Guid.NewGuid().ToString("N") + ".xml");
            var said = Ui(new[] { "Local" }, () =>
            {
                var ed = new WebSiteEditor();
                ed.Show(null, true);
                var tree = Get<WebSiteTreeView>(ed, "treeWebSites");
                TreeNode site = ed.AddLinkNode(tree.Nodes[0]), page = ed.AddLinkNode(site);
                ed.AddLinkNode(page);
                ed.AddLinkNode(site);
                tree.SelectedNode = page;
                var link = (WebSiteLink)page.Tag;
                List<GridItem> grid = Grid(ed);
                // The grid is given the PropertyOrder of the Request category, not the alphabet
                // (Mono's grid sorts its rows by name whatever it is given).
                Assert.Equal(new[] { "Url", "Method", "Referer", "Accept", "UserAgent", "PostData" }, TypeDescriptor.GetConverter(link)
                    .GetProperties(link).Cast<PropertyDescriptor>().Where(p => p.Category == "Request").Select(p => p.Name));
                GridItem name = grid.Single(i => i.Label == "Name");
                name.PropertyDescriptor.SetValue(link, "Login");
                Call(ed, "propertyGrid_PropertyValueChanged", null, new PropertyValueChangedEventArgs(name, "New Page"));
                link.BeforeSendRequestEvent.Code = "return Page.Url;";
                ((WebSiteData)site.Tag).UserNameHint = "Your name";
                Call(ed, "tsmSave_Click", null, EventArgs.Empty);
                string shape = Shape(tree.Nodes[0]), body = File.ReadAllText(file);
                Assert.Equal("T1:WebSiteList(New Site:WebSiteData(Login:WebSiteLink(New Page:WebSiteLink()),New Page:WebSiteLink()))", shape);
                Assert.True(body.Contains("return Page.Url;") && body.Contains("Your name"));
                Assert.False(Get<ToolStripButton>(ed, "tsbSave").Enabled);
                ed.Close();

                var ed2 = new WebSiteEditor();
                ed2.Show(Template.CreateLocalTemplate(file), false);
                var tree2 = Get<WebSiteTreeView>(ed2, "treeWebSites");
                Assert.Equal(shape, Shape(tree2.Nodes[0]));
                ed2.AddLinkNode(tree2.Nodes[0].Nodes[0]);
                Call(ed2, "tsbUndo_Click", null, EventArgs.Empty);
                Assert.Equal(shape, Shape(tree2.Nodes[0]));
                Call(ed2, "tsmSave_Click", null, EventArgs.Empty);
                Assert.Equal(body, File.ReadAllText(file));
                ed2.Close();
            }, f =>
            {
                if (!(f is frmNewLTemplate)) return f.Text == "Warning" ? DialogResult.Yes : DialogResult.No;
                Get<TextBox>(f, "txtName").Text = "T1";
                Get<TextBox>(f, "txtFile").Text = file;
                f.BeginInvoke((Action)(() => { Get<Button>(f, "btnOK").PerformClick(); if (f.DialogResult != DialogResult.OK) f.DialogResult = DialogResult.Cancel; }));
                return null;
            });
            Assert.Equal(new[] { "Are you sure you want undo?" }, said);
            File.Delete(file);
        }

        [Fact]
        public void PropertyEditors_PostDataParameters_EventCodeWithCompletion_AndGacReference()
        {
            var link = new WebSiteLink(new TreeNode("P")) { PostData = "p.php?a=1&b=x%2By" };
            int changes = 0;
            link.WSPropertyChanged += () => changes++;
            List<string> rows = null, members = null, siteMembers = null;
            string tip = null, root = null;
            Ui(new string[0], () =>
            {
                Edit(link, "PostData");
                Edit(link, "BeforeSendRequestEvent");
            }, f =>
            {
                if (f is PostDataEditor)
                {
                    // The parameter view splits the raw text; a value is edited in place from the tag list.
                    Call(f, "tabPretty_Enter", null, EventArgs.Empty);
                    var lst = Get<MELRANOR_EditListView>(f, "lstPostData");
                    rows = lst.Items.Cast<ListViewItem>().Select(i => i.Text + "=" + i.SubItems[1].Text).ToList();
                    Call(lst, "StartEdit", lst.Items[1], 1);
                    var combo = Get<ComboBox>(lst, "mCombo");
                    combo.Text = (string)combo.Items[0];
                    Call(lst, "EndEdit", true);
                    Get<TabControl>(f, "tabControl").SelectedTab = Get<TabPage>(f, "tabPretty");
                    Get<Button>(f, "OK").PerformClick();
                    return null;
                }
                if (f is frmAddGacReference)
                {
                    var lv = Get<ListView>(f, "lvGac");
                    lv.Items.Cast<ListViewItem>().First(i => i.Text == "System.Xml" && i.SubItems[1].Text == "4.0.0.0").Selected = true;
                    return DialogResult.OK;
                }
                CodeForm code = f.Controls.OfType<CodeForm>().Single();
                var editor = Get<SelviBex.Editor.ISTextEditor>(code, "txtCustomerCode");
                var list = Get<SelviBex.Intellisense.GListBox>(code, "listBox1");
                Func<string, char, List<string>> type = (text, key) =>
                {
                    editor.EditText = text;
                    editor.CaretPosition = new ICSharpCode.TextEditor.TextLocation(text.Length, 0);
                    Call(code, "TextArea_KeyPress", null, new KeyPressEventArgs(key));
                    return list.Items.Cast<object>().Select(o => o.ToString()).ToList();
                };
                members = type("Page", '.');
                siteMembers = type("Page.Site", '.');
                type("Page.UrlEncode", '(');
                tip = Get<TextBox>(code, "textBoxTooltip").Text;
                // F2 offers the root word; Return puts it in at the caret.
                editor.EditText = "x = ";
                editor.CaretPosition = new ICSharpCode.TextEditor.TextLocation(4, 0);
                Call(code, "TextArea_KeyUp", null, new KeyEventArgs(Keys.F2));
                Call(code, "listBox1_KeyUp", null, new KeyEventArgs(Keys.Return));
                root = editor.EditText;
                code.Code = "return Page.Url;";
                f.BeginInvoke((Action)(() => { try { Call(code, "tsmAddReference_Click", null, EventArgs.Empty); } finally { f.DialogResult = DialogResult.OK; } }));
                return null;
            });
            Assert.Equal(new[] { "Url=p.php", "a=1", "b=x y" }, rows);
            Assert.Equal("p.php?a=%3c%25Page.Site.UserName%25%3e&b=x%2By", link.PostData);
            Assert.True(members.Contains("Url") && members.Contains("Site") && members.Contains("UrlEncode") && !members.Contains("InitPage"));
            Assert.Equal(new[] { "Data", "Name", "Tag" }, siteMembers.OrderBy(s => s));
            Assert.Equal("System.String s", tip);
            Assert.Equal("x = Page", root);
            Assert.Equal("return Page.Url;", link.BeforeSendRequestEvent.Code);
            Assert.Equal(new[] { "System.Xml, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" }, link.BeforeSendRequestEvent.References);
            Assert.Equal(2, changes);
            // The event goes with the page's XML.
            WebSiteLink copy = WebSiteLink.DeSerializer(WebSiteLink.Serializer(link));
            Assert.Equal(link.BeforeSendRequestEvent.References, copy.BeforeSendRequestEvent.References);
            Assert.Equal("return Page.Url;", copy.BeforeSendRequestEvent.Code);
        }
        [Fact]
        public void TreeMenuFollowsTheNodeType_AndCopyCutPasteMoveDeleteAndViewReturnContentWork()
        {
            Ui(new[] { "Local" }, () =>
            {
                var ed = new WebSiteEditor();
                ed.Show(Template.CreateLocalTemplate("none" + Guid.NewGuid().ToString("N") + ".xml"), false);
                var tree = Get<WebSiteTreeView>(ed, "treeWebSites");
                TreeNode root = tree.Nodes[0], site = ed.AddLinkNode(root), p1 = ed.AddLinkNode(site), p2 = ed.AddLinkNode(site);
                Func<TreeNode, string> menu = n =>
                {
                    tree.SelectedNode = n;
                    Call(ed, "cMenuLink_Opening", null, new CancelEventArgs());
                    return string.Join(",", new[] { "tsmAdd", "tsmDelete", "tsmMoveUp", "tsmRun", "tsmViewRC" }.Where(m => Get<ToolStripItem>(ed, m).Available));
                };
                Assert.Equal("tsmAdd", menu(root));
                Assert.Equal("tsmAdd,tsmDelete,tsmMoveUp", menu(site));
                Assert.Equal("tsmAdd,tsmDelete,tsmMoveUp,tsmRun,tsmViewRC", menu(p1));
                Assert.StartsWith("[Record Request]", Get<ucRunStatus>(ed, "ucRunStatus1").RecordRequest);

                ((WebSiteLink)p1.Tag).Name = p1.Text = "Login";
                Call(ed, "tsmCopy_Click", null, EventArgs.Empty);
                Assert.Contains("<Name>Login</Name>", Clipboard.GetText());
                tree.SelectedNode = site;
                Call(ed, "tsmPaste_Click", null, EventArgs.Empty);
                var pasted = (WebSiteLink)site.LastNode.Tag;
                tree.SelectedNode = p2;
                Call(ed, "tsmCut_Click", null, EventArgs.Empty);
                tree.SelectedNode = site.Nodes[1];
                Call(ed, "tsmMoveUp_Click", null, EventArgs.Empty);
                Assert.Equal("Login,Login", string.Join(",", site.Nodes.Cast<TreeNode>().Select(n => n.Text)));
                Assert.Same(pasted, site.Nodes[0].Tag);
                Assert.Same(site.Nodes[0], pasted.Node);
                WebSiteUtility.DeleteNode(root);
                Assert.Same(root, tree.Nodes[0]);

                Call(ed, "tsmViewRC_Click", null, EventArgs.Empty);
                var content = Get<frmReturnContent>(ed, "frmx");
                Assert.True(content.Visible && content.TName == root.Text);
                content.Close();
                Assert.False(content.Visible || content.IsDisposed);
            }, f => DialogResult.No);
        }

        [Fact]
        public void EditType_FollowsOwnerAndShareLevel()
        {
            IPrincipal user = Csla.ApplicationContext.User;
            Csla.ApplicationContext.User = new GenericPrincipal(new GenericIdentity("me"), new[] { "Server" });
            try
            {
                Func<string, ShareLevel, Template> server = (owner, level) => new Template { IsServer = true, ServerTemplate = BizTemplate.NewBizTemplate(
                    true, "me", Guid.NewGuid(), "n", "d", "", owner, owner, (short)level, 0, new Csla.SmartDate(), new Csla.SmartDate()) };
                Assert.Equal(WebSiteUtility.EditType.Edit, WebSiteUtility.CanEditContent(new Template()));
                Assert.Equal(WebSiteUtility.EditType.Edit, WebSiteUtility.CanEditContent(server("me", ShareLevel.None)));
                Assert.Equal(WebSiteUtility.EditType.View, WebSiteUtility.CanEditContent(server("other", ShareLevel.RunAndView)));
                Assert.Equal(WebSiteUtility.EditType.Edit, WebSiteUtility.CanEditContent(server("other", ShareLevel.RunAndViewAndEdit)));
                Assert.Equal(WebSiteUtility.EditType.None, WebSiteUtility.CanEditContent(server("other", ShareLevel.RunOnly)));
                Assert.Equal(WebSiteUtility.EditType.None, WebSiteUtility.CanEditContent(null));
                Assert.False(WebSiteUtility.CanEditHeader(server("other", ShareLevel.RunAndViewAndEdit)));
                Assert.True(WebSiteUtility.CanEditHeader(server("me", ShareLevel.None)));
            }
            finally { Csla.ApplicationContext.User = user; }
        }
    }
}
