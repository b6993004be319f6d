/*
 * Builds and drives a WinForms tree for a template: the root node is tagged with a WebSiteList,
 * its children with WebSiteData sites, and deeper nodes with WebSiteLink pages nested to any
 * depth. DBLoadTreeNodes must run first; it moves the loaded sites and links into tree nodes,
 * gives each object a back-reference to its node and subscribes the caller's status handlers.
 * Later calls such as stop, reset, cookie clearing and check propagation find their objects by
 * walking node Tags. The static image list, filled once in the static constructor, is shared by
 * every tree, and the two public index fields point into it. The remaining helpers decide edit and
 * run rights from the template's owner, share level and the user's role, and copy a link's data
 * into the status and response views.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SelviBex.Command;
using SelviBex.Download.WebSite;
using SelviBex.Browser;
using SelviBex.Library;
using Csla;
using ApplicationContext = Csla.ApplicationContext;
using CommandBase = SelviBex.Command.CommandBase;
using WST;

namespace SelviBex.WebSite
{
    /// <summary>
    /// Holds no per-tree state; the only shared state is the image list and the two index fields,
    /// so changing the image order in InitializeStatusImageList means changing these indices too.
    /// </summary>
    public static class WebSiteUtility
    {
        /// <summary>
        /// Index 7 in mStatusImageList is the "step" image, the first of the seven step images used
        /// for site nodes.
        /// </summary>
        public static int WebSiteDataImageStartPosition = 7;

        /// <summary>
        /// Index 14 is the last image added (form_green), used for the root list node.
        /// </summary>
        public static int WebSiteListImageStartPosition = 14;

        /// <summary>
        /// The field initializer runs before the static constructor body, so
        /// InitializeStatusImageList always finds a non-null list.
        /// </summary>
        private static ImageList mStatusImageList = new ImageList();
        /// <summary>
        /// Returns an empty string when loading succeeds cleanly; otherwise it returns one "Missing
        /// required data" line per incomplete site, or only "Load Template Body Failed!" if parsing
        /// threw. Unexpected errors are shown in a message box, and the message built so far is
        /// returned.
        /// </summary>
        public static string DBLoadTreeNodes(WebSiteTreeView taskItemTree, Template t, WebSiteStatusChangedEventHandler WebSiteStatusChange,
            LinkStatusChangedEventHandler LinkStatusChanged)
        {
            string loadMessage = string.Empty;
            try
            {
                // Clearing first means a reload replaces any previous template's tree instead of
                // adding a second root.
                taskItemTree.Nodes.Clear();
                TreeNode trRoot = taskItemTree.Nodes.Add(t.Name);
                trRoot.ImageIndex = WebSiteUtility.WebSiteListImageStartPosition;
                taskItemTree.ImageList = mStatusImageList;
                WebSiteList siteList = null;
                try
                {
                    // An empty body means a template with no sites yet, so an empty list named
                    // after the template is created.
                    if (string.IsNullOrEmpty(t.Body))
                    {
                        siteList = CreateWebSiteList(t, trRoot, siteList);
                    }
                    else
                    {
                        siteList = Template.GetWSD(t.Body);
                        foreach (WebSiteData wsd in siteList.Items)
                        {
                            if (wsd.IsMissingData())
                                loadMessage += "Site:"+wsd.Name + " Missing required data!\r\n";
                        }
                    }
                }
                catch
                {
                    // Assignment rather than append: any missing-data lines gathered before the
                    // throw are discarded, and the tree falls back to an empty list.
                    loadMessage = "Load Template Body Failed!";
                    siteList = CreateWebSiteList(t, trRoot, siteList);
                }

                // Runs for both the parsed list and the fallback list, so the root always ends up
                // tagged with a WebSiteList.
                InitialTree(trRoot, siteList, WebSiteStatusChange, LinkStatusChanged);
                taskItemTree.ExpandAll();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
            return loadMessage;
        }

        /// <summary>
        /// Builds an empty list bound to trRoot and copies the template's name and description; the
        /// incoming siteList value is not read.
        /// </summary>
        private static WebSiteList CreateWebSiteList(Template t, TreeNode trRoot, WebSiteList siteList)
        {
                    siteList = new WebSiteList(trRoot);
                    siteList.Name = t.Name;
                    siteList.Description = t.Description;
            return siteList;
        }

        static WebSiteUtility()
        {
            InitializeStatusImageList();
        }

        public static ImageList StatusImageList
        {
            get { return mStatusImageList; }
        }

        /// <summary>
        /// Writes the serialized content of each top-level WebSiteList node to FilePath, so with
        /// several such nodes the last one wins. It returns true even when no node matches and
        /// nothing is written, and false after showing the exception.
        /// </summary>
        public static bool Save(WebSiteTreeView taskItemTree, string FilePath)
        {
            bool saved = false;

            try
            {
                foreach (TreeNode tn in taskItemTree.Nodes)
                {
                    if (tn.Tag is WebSiteList)
                    {
                        System.IO.File.WriteAllText(FilePath, Template.GetContent(tn.Tag as WebSiteList)); 
                    }
                }
                saved = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
                saved = false;
            }
            return saved;
        }

        /// <summary>
        /// Moves the loaded model into the tree. Each site and link gets a node, a Tag pointing
        /// back at it, a Node back-reference and the caller's handler, after which the model's own
        /// collections are cleared.
        /// </summary>
        private static void InitialTree(TreeNode trRoot, WebSiteList siteList, WebSiteStatusChangedEventHandler WebSiteStatusChanged, LinkStatusChangedEventHandler LinkStatusChanged)
        {
            // The root text switches from the template name set by DBLoadTreeNodes to the list's
            // own name, which can differ when the body was parsed.
            trRoot.Text = siteList.Name;
            trRoot.Tag = siteList;
            trRoot.SelectedImageIndex = WebSiteUtility.WebSiteListImageStartPosition;
            trRoot.ImageIndex = WebSiteUtility.WebSiteListImageStartPosition;
            foreach (WebSiteData wsd in siteList.Items)
            {
                TreeNode trWsd = trRoot.Nodes.Add(wsd.Name);
                trWsd.Tag = wsd;
                wsd.Node = trWsd;
                trWsd.ImageIndex = WebSiteUtility.WebSiteDataImageStartPosition;
                trWsd.SelectedImageIndex = WebSiteUtility.WebSiteDataImageStartPosition;
                wsd.WebSiteStatusChanged += WebSiteStatusChanged;
                //Add Link Child
                foreach (WebSiteLink wsl in wsd.Links)
                {
                    TreeNode trWsl = trWsd.Nodes.Add(wsl.Name);
                    trWsl.Tag = wsl;
                    wsl.Node = trWsl;
                    wsl.LinkStatusChanged += LinkStatusChanged;
                    // Must run before LinkList.Clear below, because AddLinks iterates that same
                    // list to build the child nodes.
                    AddLinks(wsl, trWsl, LinkStatusChanged);
                    wsl.LinkList.Clear();
                }
                wsd.Links.Clear();
            }
            // The loaded lists are emptied; from here on the list's Items reads the sites from
            // trRoot.Nodes and their Tags.
            siteList.Items.Clear();
            siteList.Node = trRoot;
        }

        /// <summary>
        /// Depth-first recursion: for a chain page A → B → C, C's node is built and its list
        /// cleared before B's list is cleared.
        /// </summary>
        private static void AddLinks(WebSiteLink pLink, TreeNode trLink, LinkStatusChangedEventHandler LinkStatusChanged)
        {
            TreeNode trChildLink;
            foreach (WebSiteLink wsl in pLink.LinkList)
            {
                trChildLink = trLink.Nodes.Add(wsl.Name);
                trChildLink.Tag = wsl;
                wsl.Node = trChildLink;
                wsl.LinkStatusChanged += LinkStatusChanged;
                AddLinks(wsl, trChildLink, LinkStatusChanged);
                wsl.LinkList.Clear();
            }
        }

        /// <summary>
        /// 刪除Tree Node
        /// </summary>
        public static void DeleteNode(TreeNode tn)
        {
            // The root list node is never removed; this also avoids calling Parent.Nodes on a node
            // whose Parent is null.
            if (tn == null) return;
            if (tn.Tag is WebSiteList) return;
            tn.Parent.Nodes.Remove(tn);
        }

        /// <summary>
        /// Attaches an existing link object under tnParent and wires it like InitialTree does;
        /// returns null and does nothing when tnParent is null.
        /// </summary>
        public static TreeNode AddSiteLinkNode(TreeNode tnParent, WebSiteLink link, LinkStatusChangedEventHandler LinkStatusChanged)
        {
            if (tnParent == null) return null;
            TreeNode tn = tnParent.Nodes.Add(link.Name);
            tn.Tag = link;
            (tn.Tag as WebSiteLink).LinkStatusChanged += LinkStatusChanged;
            link.Node = tn;
            return tn;
        }

        /// <summary>
        /// The new link receives its node through its constructor; unlike site nodes, no image
        /// index is set here.
        /// </summary>
        public static TreeNode AddNewSiteLinkNode(TreeNode tnParent, LinkStatusChangedEventHandler LinkStatusChanged)
        {
            if (tnParent == null) return null;
            TreeNode tn = tnParent.Nodes.Add("New Page");
            tn.Tag = new WebSiteLink(tn);
            (tn.Tag as WebSiteLink).LinkStatusChanged += LinkStatusChanged;
            return tn;
        }

        /// <summary>
        /// Uses the same site image (index 7) that InitialTree gives loaded sites.
        /// </summary>
        public static TreeNode AddNewSiteNode(TreeNode tnParent, WebSiteStatusChangedEventHandler WebSiteStatusChange)
        {
            if (tnParent == null) return null;
            TreeNode tn = tnParent.Nodes.Add("New Site");
            tn.SelectedImageIndex = WebSiteUtility.WebSiteDataImageStartPosition;
            tn.ImageIndex = WebSiteUtility.WebSiteDataImageStartPosition;
            tn.Tag = new WebSiteData(tn);
            (tn.Tag as WebSiteData).WebSiteStatusChanged += WebSiteStatusChange;
            return tn;
        }

        public static void RunTreeNode(WebSiteLink link)
        {
            // The command's first argument is passed as null; the link itself is the payload.
            CommandBase cmdRun = CommandManager.GetCommand(CommandFamily.Command_RunNode);
            cmdRun.Execute(null, link);
        }

        public static void StartRunTree(TreeNode nd)
        {
            CommandBase cmdRunTree = CommandManager.GetCommand(CommandFamily.Command_RunTree);
            cmdRunTree.Execute(null, nd);
        }

        /// <summary>
        /// 移除 WebSite 之事件
        /// </summary>
        /// <param name="l"></param>
        public static void DisposeWebSiteList(WebSiteList l, WebSiteStatusChangedEventHandler WebSiteStatusChange, LinkStatusChangedEventHandler LinkStatusChanged)
        {
            // Unsubscribing happens before Dispose so the disposed site and its links no longer
            // call back into the caller's handlers.
            foreach (WebSiteData wsd in l.Items)
            {
                if (wsd == null) continue;
                RemoveEventHandler(wsd, WebSiteStatusChange, LinkStatusChanged);
                wsd.Dispose();
            }
        }

        private static void RemoveEventHandler(WebSiteData data, WebSiteStatusChangedEventHandler WebSiteStatusChange, LinkStatusChangedEventHandler LinkStatusChanged)
        {
            //移除 status change event
            data.WebSiteStatusChanged -= WebSiteStatusChange;
            foreach (WebSiteLink link in data.Links)
            {
                RemoveEventHandler(link, LinkStatusChanged);
            }
        }

        private static void RemoveEventHandler(WebSiteLink link, LinkStatusChangedEventHandler LinkStatusChanged)
        {
            //移除 status change event
            link.LinkStatusChanged -= LinkStatusChanged;
            // The list's Items has just read the child links back from the tree.
            foreach (WebSiteLink child in link.LinkList)
            {
                RemoveEventHandler(child, LinkStatusChanged);
            }
        }

        /// <summary>
        /// Sets the node, copies that state to all descendants, then recomputes the ancestors from
        /// it.
        /// </summary>
        public static void CheckNodes(TreeNode tn, bool Checked)
        {
            tn.Checked = Checked;
            SetChildChecked(tn);
            SetParentChecked(tn, tn.Checked);
        }

        /// <summary>
        /// Child state is pushed down only for root and site nodes, so checking a link leaves its
        /// sub-links as they are; ancestors are always recomputed.
        /// </summary>
        public static void SetNodeCheck(System.Windows.Forms.TreeViewEventArgs e)
        {
            if (!(e.Node.Tag is WebSiteLink))
            {
                SetChildChecked(e.Node);
            }
            SetParentChecked(e.Node, e.Node.Checked);
        }

        /// <summary>
        /// 子節點設定為Parent Node Checked 一致
        /// </summary>
        /// <param name="parentNode"></param>
        public static void SetChildChecked(TreeNode parentNode)
        {
            foreach (TreeNode treeNode in parentNode.Nodes)
            {
                // Recursion covers every level, so a site's state reaches links nested at any
                // depth.
                treeNode.Checked = parentNode.Checked;
                if (treeNode.Nodes.Count > 0)
                {
                    SetChildChecked(treeNode);
                }
            }
        }

        /// <summary>
        /// 父節點設定為子節點CHECKED可否
        /// </summary>
        /// <param name="childNode"></param>
        private static void SetParentChecked(TreeNode childNode, bool bCheck)
        {
            //已到TreeView final level 不需再處理
            if (childNode.Level == 0) return;
            // Link parents keep their own check state and are skipped; the walk continues until it
            // reaches the site, which is recomputed.
            TreeNode parentNode = childNode.Parent;
            if (parentNode.Tag is WebSiteLink) //處理Parent Node為Link 應往Ancestor移動
            {
                SetParentChecked(parentNode, bCheck);
            }
            else
            {
                int checks = 0;
                // A parent stays checked if the changed child is checked or any descendant is. For
                // example, unchecking the only checked link of a site with bCheck false and no
                // checked descendants unchecks the site; the root then stays checked if another
                // site is still checked.
                parentNode.Checked = (bCheck || CheckChildChecked(parentNode, checks) > 0);
                SetParentChecked(parentNode, parentNode.Checked);
            }
        }

        /// <summary>
        /// 檢查這個Parent Node 的 Child 是否至少有一個被選取
        /// </summary>
        /// <param name="parentNode"></param>
        /// <returns></returns>
        private static int CheckChildChecked(TreeNode parentNode, int checks)
        {
            // Only whether the result is above zero matters, and callers start at 0. A checked
            // child stops the scan of its siblings, but a hit found inside an unchecked child's
            // subtree does not, so the value is not an exact count.
            foreach (TreeNode treeNode in parentNode.Nodes)
            {
                if (treeNode.Checked)
                {
                    checks++;
                    break;
                }
                else
                    checks = CheckChildChecked(treeNode, checks);
            }
            return checks;
        }

        /// <summary>
        /// Does the same dispatch as ClearCookie(TreeNode): the root recurses into its sites, and a
        /// site or link clears its cookies.
        /// </summary>
        public static void ResetBNode(TreeNode treeNode)
        {
            if (treeNode == null) return;
            if (treeNode.Tag is WebSiteList)
            {
                foreach (TreeNode tn in treeNode.Nodes)
                {
                    ResetBNode(tn);
                }
            }
            else if (treeNode.Tag is WebSiteData)
            {
                ClearCookie(treeNode.Tag as WebSiteData);
            }
            else if (treeNode.Tag is WebSiteLink)
            {
                ClearCookie(treeNode.Tag as WebSiteLink);
            }
        }

        /// <summary>
        /// Each child node's Tag is cast to WebSiteLink, so every node below a link is expected to
        /// hold one.
        /// </summary>
        private static void ResetLink(WebSiteLink link)
        {
            link.Reset();
            // The tree holds the child links (their lists are emptied once the nodes are built).
            foreach (TreeNode child in link.Node.Nodes)
            {
                ResetLink(child.Tag as WebSiteLink);
            }
        }

        public static void StopNode(TreeNode treeNode)
        {
            if (treeNode == null) return;
            if (treeNode.Tag is WebSiteList)
            {
                foreach (TreeNode tn in treeNode.Nodes)
                {
                    StopNode(tn);
                }
            }
            else if (treeNode.Tag is WebSiteData)
            {
                StopData(treeNode.Tag as WebSiteData);
            }
            else if (treeNode.Tag is WebSiteLink)
            {
                // Stopping a link stops its whole owning site, which also resets every link under
                // that site through StopData.
                StopData((treeNode.Tag as WebSiteLink).WebSite);
            }
        }    

        public static void ClearCookie(TreeNode treeNode)
        {
            if (treeNode == null) return;
            if (treeNode.Tag is WebSiteList)
            {
                foreach (TreeNode tn in treeNode.Nodes)
                {
                    ClearCookie(tn);
                }
            }
            else if (treeNode.Tag is WebSiteData)
            {
                ClearCookie(treeNode.Tag as WebSiteData);
            }
            else if (treeNode.Tag is WebSiteLink)
            {
                ClearCookie(treeNode.Tag as WebSiteLink);
            }
        }

        private static void ClearCookie(WebSiteLink link)
        {
            // Either way the cookies cleared belong to the owning site's browser, so other links
            // of the same site lose them too.
            if (link.BrowserType == WebSiteLink.BrowserObjectType.HttpRequest)
            {
                link.WebSite.HttpBrowser.Cookie = null;
            }
            else
            {
                // A WebBrowser that was never created or was already disposed has no cookies to
                // clear.
                if (link.WebSite.WebBrowser == null) return;
                if (link.WebSite.WebBrowser.IsDisposed) return;
                link.WebSite.WebBrowser.ClearCookie();
            }
        }

        private static void ClearCookie(WebSiteData data)
        {
            // Unlike the link overload, a site clears both the HTTP cookie and the WebBrowser
            // cookies.
            data.HttpBrowser.Cookie = null;
            if (data.WebBrowser == null) return;
            if (data.WebBrowser.IsDisposed) return;
            data.WebBrowser.ClearCookie();
        }

        private static void StopData(WebSiteData data)
        {
            data.Stop();
            // Relies on data.Node having been set, which InitialTree does for loaded sites.
            foreach (TreeNode child in data.Node.Nodes)
            {
                // Each link is reset together with all its descendant links, through ResetLink's
                // recursion over the tree.
                ResetLink(child.Tag as WebSiteLink);
            }
        }

        private static void InitializeStatusImageList()
        {
            // The order of the Add calls fixes each image's index: 0–6 bullet images, 7–13 step
            // images, 14 form_green.
            mStatusImageList.ImageSize = new System.Drawing.Size(16, 16);

            mStatusImageList.Images.Add(Properties.Resources.bullet_ball_glass_blue);
            mStatusImageList.Images.Add(Properties.Resources.bullet_ball_blue);
            mStatusImageList.Images.Add(Properties.Resources.bullet_triangle_yellow);
            mStatusImageList.Images.Add(Properties.Resources.bullet_triangle_green);
            mStatusImageList.Images.Add(Properties.Resources.bullet_triangle_blue);
            mStatusImageList.Images.Add(Properties.Resources.bullet_triangle_green);
            mStatusImageList.Images.Add(Properties.Resources.bullet_ball_glass_green);
            //WebSiteData
            mStatusImageList.Images.Add(Properties.Resources.step);
            mStatusImageList.Images.Add(Properties.Resources.step_new);
            mStatusImageList.Images.Add(Properties.Resources.step_run);
            mStatusImageList.Images.Add(Properties.Resources.step_edit);
            mStatusImageList.Images.Add(Properties.Resources.step_stop);
            mStatusImageList.Images.Add(Properties.Resources.step_delete);
            mStatusImageList.Images.Add(Properties.Resources.step_ok);
            mStatusImageList.Images.Add(Properties.Resources.form_green);
        }

        /// <summary>
        /// Local templates are always fully editable. For a server template, the owner may edit,
        /// and other users get View or Edit according to ShareLevel; any other share level yields
        /// None.
        /// </summary>
        public static EditType CanEditContent(Template t)
        {
            if (t == null)
                return EditType.None;
            if(t.IsServer)
            {
                if (IsMySelf(t.Owner))
                    return EditType.Edit;
                else if (t.ShareLevel == ShareLevel.RunAndView)
                    return EditType.View;
                else if (t.ShareLevel == ShareLevel.RunAndViewAndEdit)
                    return EditType.Edit;
                else
                    return EditType.None;
            }
            else
            {
                return EditType.Edit;
            }
        }

        public enum EditType
        {
            None,
            View,
            Edit
        }

        /// <summary>
        /// Header edits on a server template are limited to its owner, whatever the share level.
        /// </summary>
        public static bool CanEditHeader(Template t)
        {
            if (t == null)
                return false;
            if (t.IsServer)
            {
                return (IsMySelf(t.Owner));
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// An empty string means the template may run; any other result is the message to show.
        /// Only users in the Trial role are restricted.
        /// </summary>
        public static string CanRunInPanel(Template t)
        {
            if (t == null)
                return "NULL Template!";
            if (ApplicationContext.User.IsInRole(SystemRole.Trial.ToString()))
            {
                // Non-server templates always return Edit, so this also blocks trial users from
                // every local template and from their own server templates.
                if (CanEditContent(t) == EditType.Edit)
                    return "You are trial user ,so you can NOT run editable template!";
                else
                {
                    IsFormalUserCommand isFormalCommand = new IsFormalUserCommand(t.Owner);
                    // The command runs server side and returns a new instance, which is why the
                    // result replaces the local variable.
                    isFormalCommand = isFormalCommand.ExecuteServerCode();
                    // Running is allowed only when the server answered and the answer is 1; a null
                    // answer counts as refusal.
                    if (isFormalCommand.Ret != null)
                        if (isFormalCommand.Ret.Value == 1)
                            return string.Empty;
                    return "Trial user can NOT run template of trail user!";
                }
            }
            return string.Empty;
        }

        public static string GetNickName()
        {
            // Shows the Sid instead of the name when the identity's ShowSid flag is set.
            Library.Security.SelviBexIdentity sbi = ApplicationContext.User.Identity as Library.Security.SelviBexIdentity;
            if (!sbi.ShowSid)
                return sbi.Name;
            else
                return sbi.Sid.ToString();
        }

        public static bool IsMySelf(string name)
        {
            // A case-sensitive ordinal comparison with the current user's identity name.
            return (name == ApplicationContext.User.Identity.Name);
        }

        public static void SetRunStatus(WebSiteLink link, ucRunStatus ucrs)
        {
            if (link != null)
            {
                ucrs.RunStatus = link.PageMessage;
                // Only the recorded request includes post data, placed after a blank line below
                // its headers; the run request shows headers only.
                ucrs.RecordRequest = "[Record Request]\r\n" + link.RecordRequestHeaders + "\r\n\r\n" + link.RecordPostData;
                ucrs.RunRequest = "[Run Request]\r\n" + link.RunRequestHeaders;
                ucrs.RecordResponse = "[Record Response]\r\n" + link.RecordResponseHeaders;
                ucrs.RunResponse = "[Run Response]\r\n" + link.RunResponseHeaders;
            }
            else
            {
                // With no link selected, each pane keeps only its heading so stale data is not
                // left on display.
                ucrs.RunStatus = string.Empty;
                ucrs.RecordRequest = "[Record Request]";
                ucrs.RunRequest = "[Run Request]";
                ucrs.RecordResponse = "[Record Response]";
                ucrs.RunResponse = "[Run Response]";
            }
        }

        public static void ShowResponse(frmReturnContent frmx, WebSiteLink link,string tName)
        {
            frmx.ContentType = link.ContentType;
            // Exactly one payload is set by content type: text and file types both go to Source
            // (the file as a path), images go to RImage, and any other type sets none.
            switch (link.ContentType)
            {
                case HttpContentType.Text:
                    frmx.Source = link.Text;
                    break;
                case HttpContentType.Image:
                    frmx.RImage = link.Image;
                    break;
                case HttpContentType.File:
                    frmx.Source = link.FilePath;
                    break;
            }
            frmx.PlainText = link.PlainText;
            frmx.Links = link.Links;
            frmx.TName = tName;
            // Shown modelessly, so the caller continues as soon as the form appears.
            frmx.Show();
        }
    }
}
