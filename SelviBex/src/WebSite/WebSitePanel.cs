/*
 * Shows one template as a tree of website lists, data items and links, lets the user run, stop,
 * check and reload them, and mirrors each node's progress in icons, the status strip and the
 * run-status view. The constructor stores the template and wires two status delegates. OnLoad
 * builds the tree through WebSiteUtility.DBLoadTreeNodes, passing those delegates so that status
 * changes come back to tb_WebSiteStatusChange and link_LinkStatueChanged. mCanRun and mbRunSilent
 * are shared by the run paths, and IsDirty drives the Save button. Closing offers to save, then
 * stops the tree and releases the list with the same delegates.
 */
using System;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using SelviBex.Download.WebSite;
using SelviBex.Services.Core;
using SelviBex.Download;
using SelviBex.Library;

namespace SelviBex.WebSite
{
    public partial class WebSitePanel : ISelviBexDockContent
    {
        /// <summary>
        /// Assigned once in the constructor and passed both when the tree is loaded and when the
        /// list is disposed, so both calls see the same delegate instance.
        /// </summary>
        private WebSiteStatusChangedEventHandler WebSiteStatusChanged;
        /// <summary>
        /// Built with += on a null field, so it holds exactly the one link handler wired in the
        /// constructor.
        /// </summary>
        private LinkStatusChangedEventHandler LinkStatusChanged;

        private Template mTemplate;
        private Template Template
        {
            get { return mTemplate; }
            set { mTemplate = value; }
        }
        /// <summary>
        /// An empty string means the template may run. Any other text is a reason that blocks
        /// running: it heads the Note, Run shows it in a message box, and the tree menu disables
        /// Run, Run Silently and Stop.
        /// </summary>
        private string mCanRun = string.Empty;
        /// <summary>
        /// Set to false by the Run menu item and to true by Run Silently just before Run is called,
        /// and read when a link reaches TaskFinished. A Run call from elsewhere keeps whatever
        /// value was set last.
        /// </summary>
        private bool mbRunSilent;

        /// <summary>
        /// One response window, shared by the automatic display on TaskFinished and by View Return
        /// Content.
        /// </summary>
        private frmReturnContent frmx = new frmReturnContent();

        public MDIParent Parent { get; set; }
        /// <summary>
        /// Skips InitializeComponent, so an instance built this way has no controls.
        /// </summary>
        private WebSitePanel()
        {
        }
        /// <summary>
        /// The tree is not loaded here. The template and the can-run text are only stored, and
        /// OnLoad builds the nodes from them.
        /// </summary>
        public WebSitePanel(Template t, MDIParent parent, string canRun)
        {
            this.Parent = parent;
            InitializeComponent();

            CoreData.PropertyChanged 
                += new System.ComponentModel.PropertyChangedEventHandler(CoreData_PropertyChanged);
            WebSiteStatusChanged 
                = new Download.WebSite.WebSiteStatusChangedEventHandler(tb_WebSiteStatusChange);
            this.LinkStatusChanged 
                += new LinkStatusChangedEventHandler(link_LinkStatueChanged);
            // Any value the settings view reports marks the panel dirty, which also enables the
            // Save button.
            ucWebSiteV1.SetValue +=new SetValueEventHandler(ucWebSiteV1_SetValue);

            this.Template = t;
            mCanRun = canRun;
        }

        void ucWebSiteV1_SetValue()
        {
            IsDirty = true;
        }

        private void link_LinkStatueChanged(WebSiteLink link)
        {
            // Any exception here is swallowed, so a link without a Node, or a node
            // already removed from its tree, just skips the update. It also skips the status strip
            // and progress update for that event.
            try
            {
                TreeNode node = link.Node;
                // The lifetime value is used directly as the image index with no offset. Data
                // nodes in tb_WebSiteStatusChange are offset instead.
                node.ImageIndex = (int)link.LifetimeStatus;
                node.SelectedImageIndex = node.ImageIndex;

                // Only the node's own bounds are repainted, which is enough to show the new icon.
                node.TreeView.Invalidate(node.Bounds, true);

                templateStatusStrip1.TaskMessage = link.Name;
                templateStatusStrip1.InfomationMessage = link.LifetimeStatus.ToString();

                WebSiteUtility.SetRunStatus(link, ucRunStatus1);

                // Each lifetime stage maps to a fixed progress percentage: TaskWaiting 0,
                // TaskCreated 10, BeforeSendRequestEvent 30, PageDownloading 60,
                // AfterReceiveResponseEvent 80, GetVerificationCode 90, TaskFinished 100. Any other
                // stage falls back to 0.
                switch (link.LifetimeStatus)
                {
                    case LifetimePosition.TaskWaiting:
                        templateStatusStrip1.Percentage = 0;
                        break;
                    case LifetimePosition.TaskCreated:
                        templateStatusStrip1.Percentage = 10;
                        break;
                    case LifetimePosition.BeforeSendRequestEvent:
                        templateStatusStrip1.Percentage = 30;
                        break;
                    case LifetimePosition.PageDownloading:
                        templateStatusStrip1.Percentage = 60;
                        break;
                    case LifetimePosition.AfterReceiveResponseEvent:
                        templateStatusStrip1.Percentage = 80;
                        break;
                    case LifetimePosition.GetVerificationCode:
                        templateStatusStrip1.Percentage = 90;
                        break;
                    case LifetimePosition.TaskFinished:
                        templateStatusStrip1.Percentage = 100;

                        // The response is shown only on a normal Run, and only for links whose
                        // browser type is WebBrowser.
                        if (!this.mbRunSilent && link.BrowserType == WebSiteLink.BrowserObjectType.WebBrowser)
                        {
                            WebSiteUtility.ShowResponse(frmx, link, Template.Name);
                        }
                        break;
                    default:
                        templateStatusStrip1.Percentage = 0;
                        break;
                }
            }
            catch
            {
            }
        }
        #region ISelviBexDockContent 成员
        #endregion

        /// <summary>
        /// The settings panel is expanded and the Save button shown before the tree is built, which
        /// overrides the designer's hidden Save button. WebSitePanel_Load, wired by the designer,
        /// handles the Edit button separately.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            splitContainer1.Panel2Collapsed = false; ;
            tsbSave.Visible = true;
            
            InitTemplate();
        }

        /// <summary>
        /// Rebuilds the single header row. The first cell, the row's own text, gets the Local or
        /// Server role name, then the name and description are added. When the template's content
        /// can't be edited, a tab is removed from the run-status view.
        /// </summary>
        private void SetTitle()
        {
            lvTemplate.Items.Clear();
            ListViewItem lvi = new ListViewItem();
            if (Template.IsLocal)
            {
                lvi.SubItems[0].Text = SystemRole.Local.ToString();
            }
            else
            {
                lvi.SubItems[0].Text = SystemRole.Server.ToString();
            }
            lvi.SubItems.Add(Template.Name);
            lvi.SubItems.Add(Template.Description);
            lvTemplate.Items.Add(lvi);

            if (WebSiteUtility.CanEditContent(Template) == WebSiteUtility.EditType.None)
            {
                ucRunStatus1.RemoveNotEditableTab();
            }
        }
        private void InitTemplate()
        {
            // The Note starts with the can-run text and a line break when that text is set, then
            // gets whatever DBLoadTreeNodes returns appended. For example, a can-run text of "A"
            // and a loader result of "B" give "A\r\nB".
            treeWebSites.Nodes.Clear();

            if (mCanRun != string.Empty)
            {
                ucWebSiteV1.Note = mCanRun + "\r\n";
            }
            else
            {
                ucWebSiteV1.Note = string.Empty;
            }

            ucWebSiteV1.Note += WebSiteUtility.DBLoadTreeNodes(treeWebSites, Template
                , WebSiteStatusChanged, LinkStatusChanged);
            SetTitle();
        }

        private void tb_WebSiteStatusChange(TreeNode node, string Name, RunningStatus Status)
        {
            try
            {
                // Data-node icons sit after a fixed start position in the image list. A status
                // with value 2 and a start position of 5 give image 7. The status name also
                // becomes the tooltip.
                node.ImageIndex = (int)Status + WebSiteUtility.WebSiteDataImageStartPosition;
                node.SelectedImageIndex = node.ImageIndex;
                node.ToolTipText = Status.ToString();

                node.TreeView.Invalidate(node.Bounds, true);
            }
            catch
            {

            }
        }
        private void contextMenuStripTreeView_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }

        private void CoreData_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
        }

        private void taskItemTree_AfterCheck(object sender, TreeViewEventArgs e)
        {
            // Checks set from code report the Unknown action, so returning here keeps propagation
            // in SetNodeCheck from triggering itself again.
            if (e.Action == TreeViewAction.Unknown)
                return;

            WebSiteUtility.SetNodeCheck(e);
        }

        /// <summary>
        /// Setting Checked from code leaves AfterCheck doing nothing, so SetChildChecked is called
        /// explicitly to carry the root's state down. An empty tree is left alone.
        /// </summary>
        public void CheckAll(bool bChecked)
        {
            if (treeWebSites.Nodes.Count > 0)
            {
                treeWebSites.Nodes[0].Checked = bChecked;
                WebSiteUtility.SetChildChecked(treeWebSites.Nodes[0]);
            }
        }
        private void taskItemTree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // The run-status view is cleared first, so only a link selection shows a run status
            // afterwards.
            WebSiteUtility.SetRunStatus(null, ucRunStatus1);

            if (e.Node.Tag is WebSiteList)
            {
                WebSiteList w = e.Node.Tag as WebSiteList;
                this.ucWebSiteV1.Description = w.Description;
                this.ucWebSiteV1.Settings = null;
            }
            else if (e.Node.Tag is WebSiteData)
            {
                WebSiteData w = e.Node.Tag as WebSiteData;
                this.ucWebSiteV1.Description = w.Description;
                // Only data nodes carry editable settings. Lists and links clear the settings
                // view.
                this.ucWebSiteV1.Settings = w.Settings;
            }
            else if (e.Node.Tag is WebSiteLink)
            {
                WebSiteLink w = e.Node.Tag as WebSiteLink;
                this.ucWebSiteV1.Description = w.Description;
                this.ucWebSiteV1.Settings = null;

                WebSiteUtility.SetRunStatus(w, ucRunStatus1);
            }
            else
            {
                this.ucWebSiteV1.Description = string.Empty;
                this.ucWebSiteV1.Settings = null;
            }
        }
        /// <summary>
        /// Stopping starts at the root node, so the whole tree is covered from there.
        /// </summary>
        public void StopAll()
        {
            if(treeWebSites.Nodes.Count > 0)
            {
                WebSiteUtility.StopNode(treeWebSites.Nodes[0]);
            }
        }

        public void Run()
        {
            // A non-empty can-run text blocks every run, whichever node is selected.
            if (mCanRun != string.Empty)
            {
                MessageBox.Show(mCanRun);
                return;
            }

            if (treeWebSites.Nodes.Count > 0 && treeWebSites.Nodes[0].Tag is WebSiteList)
            {
                // A run starts from the selected node, or from the root when nothing is selected.
                // Only list and data nodes can start one.
                TreeNode SelectedNode = treeWebSites.SelectedNode;

                if (SelectedNode == null)
                {
                    SelectedNode = treeWebSites.Nodes[0];
                }

                if (SelectedNode.Tag is WebSiteList)
                {
                    // Each direct child of a list is checked before starting. One data item
                    // missing required values aborts the whole run.
                    foreach (TreeNode node in SelectedNode.Nodes)
                    {
                        WebSiteData data = node.Tag as WebSiteData;
                        if (data.IsMissingData())
                        {
                            MessageBox.Show("Please set the required data!");
                            return;
                        }
                    }
                }
                else if (SelectedNode.Tag is WebSiteData)
                {
                    WebSiteData data = SelectedNode.Tag as WebSiteData;
                    if (data.IsMissingData())
                    {
                        MessageBox.Show("Please set the required data!");
                        return;
                    }
                }
                else
                {
                    // A link or other node type ends the run request without a message.
                    return;
                }
                
                WebSiteUtility.StartRunTree(SelectedNode);
            }
        }

        /// <summary>
        /// Stops only the selected node, unlike StopAll, which starts from the root.
        /// </summary>
        public void Reset()
        {
            WebSiteUtility.StopNode(treeWebSites.SelectedNode);
        }

        private void checkToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The true flag is passed along with the selected node to WebSiteUtility.CheckNodes.
            WebSiteUtility.CheckNodes(treeWebSites.SelectedNode, true);
        }

        private void tsmReload_Click(object sender, EventArgs e)
        {
            // The loaded list is stopped and released before the tree is built again.
            if (treeWebSites.Nodes.Count > 0)
                WebSiteUtility.DisposeWebSiteList(treeWebSites.Nodes[0].Tag as WebSiteList, WebSiteStatusChanged, LinkStatusChanged);
            InitTemplate();
        }

        /// <summary>
        /// Node labels are never editable.
        /// </summary>
        private void treeWebSites_BeforeLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            e.CancelEdit = true;
        }

        public void ShowSettings(bool bShow)
        {
            // The settings panel and the Save button are shown or hidden together.
            splitContainer1.Panel2Collapsed = !bShow;
            tsbSave.Visible = bShow;
        }

        private void tsmEdit_Click(object sender, EventArgs e)
        {
            // Opens the template in the parent's website editor.
            Parent.ShowWebSiteEditor(this.Template);
        }

        private void tsbdRun_Click(object sender, EventArgs e)
        {
            Run();
        }

        private void cMenuTree_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Without a selection the menu doesn't open, so the click handlers below can rely on a
            // selected node.
            TreeNode SelectedNode = treeWebSites.SelectedNode;
            if (SelectedNode == null)
            {
                e.Cancel = true;
                return;
            }

            // Link nodes get the browser and return-content items. Other nodes get the run and
            // stop items, which stay disabled while the can-run text is set.
            if (SelectedNode.Tag is WebSiteLink)
            {
                this.tsmRunSilent.Visible = false;
                this.tsbtRun.Visible = false;
                this.tsbtStop.Visible = false;
                this.tsmOpenInBrowser.Visible = true;
                this.tsmViewRC.Visible = true;
            }
            else
            {
                this.tsmRunSilent.Visible = true;
                this.tsbtRun.Visible = true;
                this.tsbtStop.Visible = true;
                this.tsmOpenInBrowser.Visible = false;
                this.tsmViewRC.Visible = false;

                this.tsmRunSilent.Enabled = mCanRun == string.Empty;
                this.tsbtRun.Enabled = mCanRun == string.Empty;
                this.tsbtStop.Enabled = mCanRun == string.Empty;
            }
        }

        private void tsbRun_Click(object sender, EventArgs e)
        {
            mbRunSilent = false;
            Run();
        }

        private void tsbRefresh_Click(object sender, EventArgs e)
        {
            Reset();
        }

        private void tsbSave_Click(object sender, EventArgs e)
        {
            Save();
        }
        private void Save()
        {
            // The Save button's enabled state follows the value WebSiteEditor.Save returns,
            // because assigning IsDirty also sets it.
            IsDirty = WebSiteEditor.Save(treeWebSites, this.Template);
        }

        private void tsmHEdit_Click(object sender, EventArgs e)
        {
            // Header editing requires both a matching template location and the matching role: a
            // local template needs the Local role, a server template needs the Server role.
            if (this.Template.IsLocal && Csla.ApplicationContext.User.IsInRole(SystemRole.Local.ToString ()))
            {
                SelviBex.User.frmNewLTemplate frm = new SelviBex.User.frmNewLTemplate();
                frm.SetTemplate(this.Template);
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    // The header row is rebuilt only after the dialog returns OK, so that it shows
                    // the edited name and description.
                    SetTitle();
                }
                frm.Dispose();
            }
            else if (this.Template.IsServer && Csla.ApplicationContext.User.IsInRole(SystemRole.Server.ToString ()))
            {
                SelviBex.User.frmNewSTemplate frm = new SelviBex.User.frmNewSTemplate();
                frm.SetTemplate(this.Template);
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    SetTitle();
                }
                frm.Dispose();
            }
            else
            {
                if (this.Template.IsServer)
                {
                    MessageBox.Show("You can NOT edit Server Template!");
                }
                else
                {
                    MessageBox.Show("You can NOT edit Local Template!");
                }
            }
        }

        /// <summary>
        /// Every assignment also updates the Save button, so the two can't drift apart.
        /// </summary>
        private bool IsDirty { get { return mIsDirty; } set { mIsDirty = value; EnableSave(value); } }
        private bool mIsDirty = false;
        private void EnableSave(bool bEnable)
        {
            tsbSave.Enabled = bEnable;
        }

        #region right
        private void cmsTemplate_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The header menu opens only when a template is loaded and
            // WebSiteUtility.CanEditHeader allows it.
            if (Template == null)
            {
                e.Cancel = true;
                return;
            }
            if (!WebSiteUtility.CanEditHeader(Template))
            {
                e.Cancel = true;
            }
        }

        #endregion

        private void WebSitePanel_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing runs the same cleanup as disposing the panel.
            OnPanelDisposing();
        }

        protected override void OnPanelDisposing()
        {
            // Saving is offered before anything is stopped. The tree is then stopped and its list
            // released with the same delegates that were used to load it.
            if (IsDirty)
            {
                if(MessageBox.Show("The template has been changed, do you want to save it?", "Note", MessageBoxButtons.YesNo)
                    ==DialogResult.Yes)
                {
                    Save();
                }
            }

            if (treeWebSites.Nodes.Count > 0)
            {
                StopAll();
                WebSiteUtility.DisposeWebSiteList(treeWebSites.Nodes[0].Tag as WebSiteList
                    , WebSiteStatusChanged, LinkStatusChanged);
            }
        }

        private void tsbStop_Click(object sender, EventArgs e)
        {
            StopAll();
        }

        private void WebSitePanel_Load(object sender, EventArgs e)
        {
            // The Edit button is enabled only when the template's content has some edit type other
            // than None.
            this.tsbEdit.Enabled = WebSiteUtility.CanEditContent(Template) != WebSiteUtility.EditType.None; 
        }

        private void tsmRunSilent_Click(object sender, EventArgs e)
        {
            mbRunSilent = true;
            Run();
        }

        private void tsmOpenInBrowser_Click(object sender, EventArgs e)
        {
            TreeNode SelectedNode = treeWebSites.SelectedNode;

            // The menu shows this item only on link nodes, and the type is checked again before
            // the link is opened in the parent's browser.
            if (SelectedNode.Tag is WebSiteLink)
            {
                Parent.OpenInBrowser(SelectedNode.Tag as WebSiteLink, true);
            }
        }

        private void tsmViewRC_Click(object sender, EventArgs e)
        {
            TreeNode SelectedNode = treeWebSites.SelectedNode;

            if (SelectedNode.Tag is WebSiteLink)
            {
                // Reuses the shared response window with the template's name.
                WebSiteUtility.ShowResponse(frmx, SelectedNode.Tag as WebSiteLink, Template.Name);
            }
        }
    }
}
