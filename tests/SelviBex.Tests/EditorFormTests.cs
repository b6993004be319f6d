using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.IO;
using System.Linq;
using System.Security.Principal;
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
using static SelviBex.Tests.Reflect;

namespace SelviBex.Tests
{
    /// <summary>
    /// The template editor (WebSiteEditor, WebSiteUtility) and its property editors. Each test runs
    /// on a UI thread of its own, signed in with a GenericPrincipal holding the given roles, with a
    /// DockPanel as the main window's; a timer answers the modal dialogs (see Ui).
    /// </summary>
    public class EditorFormTests
    {
        /// <summary>
        /// Runs body as a user with roles. Each modal dialog is passed to answer, which fills it in
        /// and closes it itself (null) or says how to close it; a message box's text is recorded in
        /// the returned list.
        /// </summary>
        static List<string> Ui(string[] roles, Action body, Func<Form, DialogResult?> answer)
        {
            var said = new List<string>();
            IPrincipal user = Csla.ApplicationContext.User;
            try
            {
                Dialogs.Sta(() =>
                {
                    using (var host = new Form())
                    {
                        var dock = new DockPanel { Dock = DockStyle.Fill };
                        host.Controls.Add(dock);
                        host.Show();
                        Core.CoreData[CoreDataType.DockPanel] = dock;
                        Csla.ApplicationContext.User = new GenericPrincipal(new GenericIdentity("e" + Guid.NewGuid().ToString("N")), roles);
                        Dialogs.Answer(body, new List<string>(), f =>
                        {
                            if (Dialogs.Message(f) != null) said.Add(Dialogs.Message(f));
                            DialogResult? r = answer(f);
                            if (r != null) f.DialogResult = r.Value;
                        });
                    }
                });
            }
            finally
            {
                Core.CoreData[CoreDataType.DockPanel] = null;
                TemplateList.Clear();
                Csla.ApplicationContext.User = user;
            }
            return said;
        }

        /// <summary>The node texts and their Tags' types, depth first.</summary>
        static string Shape(TreeNode n) => n.Text + ":" + n.Tag.GetType().Name + "(" + string.Join(",", n.Nodes.Cast<TreeNode>().Select(Shape)) + ")";

        static IEnumerable<GridItem> Items(GridItem g) => new[] { g }.Concat(g.GridItems.Cast<GridItem>().SelectMany(Items));

        static List<GridItem> Grid(WebSiteEditor ed)
        {
            GridItem root = Field<PropertyGrid>(ed, "propertyGrid").SelectedGridItem;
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
                var tree = Field<WebSiteTreeView>(ed, "treeWebSites");
                TreeNode site = ed.AddLinkNode(tree.Nodes[0]), page = ed.AddLinkNode(site);
                var child = (WebSiteLink)ed.AddLinkNode(page).Tag;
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
                Click(ed, "propertyGrid_PropertyValueChanged", new PropertyValueChangedEventArgs(name, "New Page"));
                link.BeforeSendRequestEvent.Code = "return Page.Url;";
                ((WebSiteData)site.Tag).UserNameHint = "Your name";
                Click(ed, "tsmSave_Click", EventArgs.Empty);
                string shape = Shape(tree.Nodes[0]), body = File.ReadAllText(file);
                Assert.Equal("T1:WebSiteList(New Site:WebSiteData(Login:WebSiteLink(New Page:WebSiteLink()),New Page:WebSiteLink()))", shape);
                Assert.True(body.Contains("return Page.Url;") && body.Contains("Your name"));
                Assert.False(Field<ToolStripButton>(ed, "tsbSave").Enabled);
                ed.Close();
                Assert.Null(Field<Delegate>(child, "LinkStatusChanged"));

                var ed2 = new WebSiteEditor();
                ed2.Show(Template.CreateLocalTemplate(file), false);
                var tree2 = Field<WebSiteTreeView>(ed2, "treeWebSites");
                Assert.Equal(shape, Shape(tree2.Nodes[0]));
                ed2.AddLinkNode(tree2.Nodes[0].Nodes[0]);
                Click(ed2, "tsbUndo_Click", EventArgs.Empty);
                Assert.Equal(shape, Shape(tree2.Nodes[0]));
                Click(ed2, "tsmSave_Click", EventArgs.Empty);
                Assert.Equal(body, File.ReadAllText(file));
                ed2.Close();

                // A template shared for viewing only is not saved at close, even on Yes.
                var ed3 = new WebSiteEditor();
                ed3.Show(new Template { IsServer = true, ServerTemplate = BizTemplate.NewBizTemplate(true, "me", Guid.NewGuid(), "n", "d", "", "other", "other",
                    (short)ShareLevel.RunAndView, 0, new Csla.SmartDate(), new Csla.SmartDate()) }, false);
                ed3.AddLinkNode(Field<WebSiteTreeView>(ed3, "treeWebSites").Nodes[0]);
                ed3.Close();
            }, f =>
            {
                if (!(f is frmNewLTemplate)) return f.Text == "Warning" || f.Text == "Note" ? DialogResult.Yes : DialogResult.No;
                Field<TextBox>(f, "txtName").Text = "T1";
                Field<TextBox>(f, "txtFile").Text = file;
                f.BeginInvoke((Action)(() => { Field<Button>(f, "btnOK").PerformClick(); if (f.DialogResult != DialogResult.OK) f.DialogResult = DialogResult.Cancel; }));
                return null;
            });
            Assert.Equal(new[] { "Are you sure you want undo?", "The template has been changed, do you want to save it?", "You can NOT save this template!" }, said);
            File.Delete(file);
        }

        [Fact]
        public void PropertyEditors_PostDataParameters_EventCodeWithCompletion_AndGacReference()
        {
            var link = new WebSiteLink(new TreeNode("P")) { PostData = "p.php?a=1&b=x%2By%2bz&c=YQ==" };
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
                    Field<TabControl>(f, "tabControl").SelectedTab = Field<TabPage>(f, "tabPretty");
                    var lst = Field<MELRANOR_EditListView>(f, "lstPostData");
                    lst.Focus();
                    rows = lst.Items.Cast<ListViewItem>().Select(i => i.Text + "=" + i.SubItems[1].Text).ToList();
                    Call(lst, "StartEdit", lst.Items[1], 1);
                    var combo = Field<ComboBox>(lst, "mCombo");
                    // The box is seen over the cell (its light blue is on the screen).
                    Point p = combo.PointToScreen(new Point(combo.Width - 30, combo.Height / 2));
                    Dialogs.WaitFor(() => { using (var shot = new Bitmap(1, 1)) { using (var g = Graphics.FromImage(shot)) g.CopyFromScreen(p, Point.Empty, shot.Size); return shot.GetPixel(0, 0).ToArgb() == Color.LightBlue.ToArgb(); } });
                    combo.Text = (string)combo.Items[0];
                    // Enter, as the message loop hands it over, is the box's own: it ends the edit and does not press OK.
                    Message enter = Message.Create(combo.Handle, 0x100, (IntPtr)Keys.Enter, IntPtr.Zero);
                    Assert.Equal(PreProcessControlState.MessageNeeded, combo.PreProcessControlMessage(ref enter));
                    Call(combo, "OnKeyDown", new KeyEventArgs(Keys.Enter));
                    Field<Button>(f, "OK").PerformClick();
                    return null;
                }
                if (f is frmAddGacReference)
                {
                    var lv = Field<ListView>(f, "lvGac");
                    lv.Items.Cast<ListViewItem>().First(i => i.Text == "System.Xml" && i.SubItems[1].Text == "4.0.0.0").Selected = true;
                    return DialogResult.OK;
                }
                CodeForm code = f.Controls.OfType<CodeForm>().Single();
                var editor = Field<SelviBex.Editor.ISTextEditor>(code, "txtCustomerCode");
                var list = Field<SelviBex.Intellisense.GListBox>(code, "listBox1");
                Func<string, char, List<string>> type = (text, key) =>
                {
                    editor.EditText = text;
                    editor.CaretPosition = new ICSharpCode.TextEditor.TextLocation(text.Length, 0);
                    Click(code, "TextArea_KeyPress", new KeyPressEventArgs(key));
                    return list.Items.Cast<object>().Select(o => o.ToString()).ToList();
                };
                // The editor takes the keys inside its dialog (Mono's ShowDialog disables every open form).
                Assert.True(editor.ActiveTextArea.Focus());
                members = type("Page", '.');
                siteMembers = type("Page.Site", '.');
                type("Page.UrlEncode", '(');
                tip = Field<TextBox>(code, "textBoxTooltip").Text;
                // F2 offers the root word; Return puts it in at the caret.
                editor.EditText = "x = ";
                editor.CaretPosition = new ICSharpCode.TextEditor.TextLocation(4, 0);
                Click(code, "TextArea_KeyUp", new KeyEventArgs(Keys.F2));
                Click(code, "listBox1_KeyUp", new KeyEventArgs(Keys.Return));
                root = editor.EditText;
                code.Code = "return Page.Url;";
                f.BeginInvoke((Action)(() => { try { Click(code, "tsmAddReference_Click", EventArgs.Empty); } finally { f.DialogResult = DialogResult.OK; } }));
                return null;
            });
            Assert.Equal(new[] { "Url=p.php", "a=1", "b=x y+z", "c=YQ==" }, rows);
            Assert.Equal("p.php?a=%3c%25Page.Site.UserName%25%3e&b=x+y%2bz&c=YQ%3d%3d", link.PostData);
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
                var tree = Field<WebSiteTreeView>(ed, "treeWebSites");
                TreeNode root = tree.Nodes[0], site = ed.AddLinkNode(root), p1 = ed.AddLinkNode(site), p2 = ed.AddLinkNode(site);
                Func<TreeNode, string> menu = n =>
                {
                    tree.SelectedNode = n;
                    Click(ed, "cMenuLink_Opening", new CancelEventArgs());
                    return string.Join(",", new[] { "tsmAdd", "tsmDelete", "tsmCut", "tsmPaste", "tsmMoveUp", "tsmRun", "tsmViewRC" }.Where(m => Field<ToolStripItem>(ed, m).Available));
                };
                Assert.Equal("tsmAdd", menu(root));
                Assert.Equal("tsmAdd,tsmDelete,tsmPaste,tsmMoveUp", menu(site));
                Assert.Equal("tsmAdd,tsmDelete,tsmCut,tsmMoveUp,tsmRun,tsmViewRC", menu(p1));
                Assert.StartsWith("[Record Request]", Field<ucRunStatus>(ed, "ucRunStatus1").RecordRequest);

                ((WebSiteLink)p1.Tag).Name = p1.Text = "Login";
                Field<ToolStripMenuItem>(ed, "tsmCopy").PerformClick();
                Assert.Contains("<Name>Login</Name>", Clipboard.GetText());
                menu(site);
                Field<ToolStripMenuItem>(ed, "tsmPaste").PerformClick();
                var pasted = (WebSiteLink)site.LastNode.Tag;
                menu(p2);
                Field<ToolStripMenuItem>(ed, "tsmCut").PerformClick();
                tree.SelectedNode = site.Nodes[1];
                Click(ed, "tsmMoveUp_Click", EventArgs.Empty);
                Assert.Equal("Login,Login", string.Join(",", site.Nodes.Cast<TreeNode>().Select(n => n.Text)));
                Assert.Same(pasted, site.Nodes[0].Tag);
                Assert.Same(site.Nodes[0], pasted.Node);
                WebSiteUtility.DeleteNode(root);
                Assert.Same(root, tree.Nodes[0]);

                Click(ed, "tsmViewRC_Click", EventArgs.Empty);
                var content = Field<frmReturnContent>(ed, "frmx");
                Assert.True(content.Visible && content.TName == root.Text);
                content.Close();
                Assert.False(content.Visible || content.IsDisposed);

                // A site moves with its pages, each still tied to its own node.
                ed.AddLinkNode(root);
                tree.SelectedNode = site;
                Click(ed, "tsmMoveDown_Click", EventArgs.Empty);
                TreeNode moved = root.Nodes[1];
                Assert.Same(moved.Nodes[1], ((WebSiteLink)moved.Nodes[1].Tag).Node);
                // A cancelled New leaves the template loaded, its status still shown.
                Assert.False(ed.NewDBTemplate());
                Assert.NotNull(Field<Delegate>(moved.Tag, "WebSiteNodeStatusChanged"));
                // Stop resets every page of a site, down the tree (its pages are in the nodes).
                TreeNode sn = new TreeNode(), pn = sn.Nodes.Add("p"), qn = pn.Nodes.Add("q");
                sn.Tag = new WebSiteData(sn);
                pn.Tag = new WebSiteLink(pn) { LifetimeStatus = LifetimePosition.TaskFinished };
                qn.Tag = new WebSiteLink(qn) { LifetimeStatus = LifetimePosition.TaskFinished };
                WebSiteUtility.StopNode(qn);
                Assert.All(new[] { pn, qn }, n => Assert.Equal(LifetimePosition.TaskWaiting, ((WebSiteLink)n.Tag).LifetimeStatus));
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
