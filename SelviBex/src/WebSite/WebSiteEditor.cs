/*
 * Edits one template as a tree whose node Tags are WebSiteList, WebSiteData or WebSiteLink
 * objects, with the selected object shown in a property grid. Show, NewDBTemplate and Undo fill
 * the tree through WebSiteUtility.DBLoadTreeNodes, passing two status callbacks that repaint node
 * icons and the status strip as sites and links run. Every edit, whether from menus, drag-and-drop
 * of recorded requests or property changes, sets IsDirty, which enables Save and Undo. Save writes
 * the list node back through the Template, and OnPanelDisposing, on close or before a new template
 * replaces this one, offers to save and then releases the tree with the same two callbacks.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SelviBex.Download.WebSite;
using SpriteBroweser;
using SelviBex.Services.Core;
using SelviBex.Library;

namespace SelviBex.WebSite
{
    public partial class WebSiteEditor : ISelviBexDockContent
    {
        /// <summary>
        /// Built once in the constructor, so the same delegate instances reach every load, add and
        /// DisposeWebSiteList call.
        /// </summary>
        private WebSiteStatusChangedEventHandler WebSiteStatusChange;
        /// <summary>
        /// Shared per-link callback, passed alongside WebSiteStatusChange to the same tree-loading,
        /// node-adding and disposing calls.
        /// </summary>
        private LinkStatusChangedEventHandler LinkStatusChanged;
        private bool mIsDirty;
        private Template mTemplate;
        /// <summary>
        /// One return-content window shared by the TaskFinished display and the View Return Content
        /// menu item, so both show responses in the same form.
        /// </summary>
        private frmReturnContent frmx = new frmReturnContent();
        public WebSiteEditor()
        {
            InitializeComponent();
            CoreData.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(CoreData_PropertyChanged);
            WebSiteStatusChange = new WebSiteStatusChangedEventHandler(tb_WebSiteStatusChange);
            // Subscribed with += on a still-null field, so after this line it holds exactly one
            // handler.
            LinkStatusChanged += new LinkStatusChangedEventHandler(link_LinkStatueChanged);

        }

        /// <summary>
        /// Mirrors a link's lifetime stage on its node and on the status strip. Any exception, for
        /// example a link whose Node is null or no longer in a tree, is swallowed, so a status
        /// update never breaks the run.
        /// </summary>
        private void link_LinkStatueChanged(WebSiteLink link)
        {
            try
            {
                System.Windows.Forms.TreeNode node = link.Node;
                // The icon index is the enum's numeric value; SelectedImageIndex copies it so the
                // icon does not change when the node is selected.
                node.ImageIndex = (int)link.LifetimeStatus;
                node.SelectedImageIndex = node.ImageIndex;
                // Only the node's bounds are repainted, not the whole tree.
                node.TreeView.Invalidate(node.Bounds, true);

                templateStatusStrip1.TaskMessage = link.Name;
                templateStatusStrip1.InfomationMessage = link.LifetimeStatus.ToString();
                WebSiteUtility.SetRunStatus(link, ucRunStatus1);

                // Each lifetime stage maps to a fixed progress value: TaskWaiting 0, TaskCreated 10,
                // BeforeSendRequestEvent 30, PageDownloading 60, AfterReceiveResponseEvent 80,
                // GetVerificationCode 90, TaskFinished 100. Any other stage shows 0.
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
                        if (link.BrowserType == WebSiteLink.BrowserObjectType.WebBrowser)
                        {
                            // Only links driven by a WebBrowser object show their response
                            // automatically on finish; the window title uses the current
                            // template's name.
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


        private void CoreData_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// Clears the run status first, so only a link selection leaves run details showing. A node
        /// with a null Tag leaves the grid on its previous object; a Tag of any other type clears
        /// the grid.
        /// </summary>
        private void treeWebSites_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
            WebSiteUtility.SetRunStatus(null, ucRunStatus1);

            if (e.Node.Tag != null)
            {
                if (e.Node.Tag is WebSiteList)
                {
                    WebSiteList site = e.Node.Tag as WebSiteList;
                    // The handler is detached first, so reselecting a node leaves one handler on it.
                    site.WSPropertyChanged -= new WSPropertyChangedEventHandler(WebSite_PropertyChanged);
                    // Any property change on the selected object then marks the editor dirty
                    // through WebSite_PropertyChanged.
                    site.WSPropertyChanged += new WSPropertyChangedEventHandler(WebSite_PropertyChanged);
                    propertyGrid.SelectedObject = site;
                }
                 
                else if (e.Node.Tag is WebSiteData)
                {
                    WebSiteData data = e.Node.Tag as WebSiteData;
                    data.WSPropertyChanged -= new WSPropertyChangedEventHandler(WebSite_PropertyChanged);
                    data.WSPropertyChanged += new WSPropertyChangedEventHandler(WebSite_PropertyChanged);
                    
                    this.propertyGrid.SelectedObject = data;
                }
                else if (e.Node.Tag is WebSiteLink)
                {
                    WebSiteLink link = e.Node.Tag as WebSiteLink;
                    link.WSPropertyChanged -= new WSPropertyChangedEventHandler(WebSite_PropertyChanged);
                    link.WSPropertyChanged += new WSPropertyChangedEventHandler(WebSite_PropertyChanged);
                    
                    this.propertyGrid.SelectedObject = link;
                    // Re-fills the run-status panel for the link that was just cleared above.
                    WebSiteUtility.SetRunStatus(link, ucRunStatus1);
                
                }
                else
                {
                    this.propertyGrid.SelectedObject = null;
                }
            }
        }

        private void WebSite_PropertyChanged()
        {
            IsDirty = true;
        }

        /// <summary>
        /// Must be set by the owner before Open for Run or Open In Browser is used, since both call
        /// through it.
        /// </summary>
        public MDIParent Parent { get; set; }

        /// <summary>
        /// A null template with newIfNull true starts the new-template flow instead of loading. A
        /// null template with newIfNull false leaves the editor empty.
        /// </summary>
        public void Show(Template t, bool newIfNull)
        {
            base.Show();
            // Set before loading so the Run button's enabled state follows the template, including
            // null.
            Template = t;
            if (t != null)
            {
                string temp = string.Empty;
                if (t.IsServer)
                {
                    temp = t.ServerTemplate.Contents;
                }
                else
                {
                    temp = t.Body;
                }

                // The tree is rebuilt from the template and wired to the two shared status
                // callbacks.
                WebSiteUtility.DBLoadTreeNodes(treeWebSites, t, WebSiteStatusChange, LinkStatusChanged);
				SetTitle();
            }
            else if (newIfNull)
            {
                NewDBTemplate();
            }
        }
        /// <summary>
        /// Repaints a site-data node for its running status. Its icon is offset by
        /// WebSiteDataImageStartPosition, so status value 2 uses image 2 plus that offset, keeping
        /// site icons apart from the link icons set directly from LifetimeStatus.
        /// </summary>
        void tb_WebSiteStatusChange(System.Windows.Forms.TreeNode node, string Name, RunningStatus Status)
        {
            try
            {
                node.ImageIndex = (int)Status + WebSiteUtility.WebSiteDataImageStartPosition;
                node.SelectedImageIndex = node.ImageIndex;
                node.ToolTipText = Status.ToString();
                node.TreeView.Invalidate(node.Bounds, true);
            }
            catch
            {
                // ignored
            }
        }

        #region
        private void SetTitle()
        {
            // Cleared first so the header list always holds a single row.
            lvTemplate.Items.Clear();
            System.Windows.Forms.ListViewItem lvi = new System.Windows.Forms.ListViewItem();
            // The first column shows the role name that matches where the template lives: Local for
            // local, Server otherwise.
            if (Template.IsLocal)
            {
                lvi.SubItems[0].Text = SystemRole.Local.ToString();
            }
            else
            {
                lvi.SubItems[0].Text = SystemRole.Server.ToString();
            }
            // The name and description fill the second and third columns, after the Pos. column.
            lvi.SubItems.Add(Template.Name);
            lvi.SubItems.Add(Template.Description);
            
            lvTemplate.Items.Add(lvi);
        }
        #endregion 
        /// <summary>
        /// Resets the node's background to white and recurses, so each node in the subtree is reset
        /// by its own call.
        /// </summary>
        private void ClearRecordMark(System.Windows.Forms.TreeNode tn)
        {
            tn.BackColor = System.Drawing.Color.White;
            foreach (System.Windows.Forms.TreeNode t2 in tn.Nodes)
            {
                tn.BackColor = System.Drawing.Color.White;
                ClearRecordMark(t2);
            }
        }

		private void WebSiteEditor_Load(object sender, EventArgs e)
		{
			
		}


        #region save tree
        /// <summary>
        /// The setter keeps the Save and Undo buttons in step with the flag: both are enabled
        /// exactly while there are unsaved changes.
        /// </summary>
        private bool IsDirty
        {
            get { return mIsDirty; }
            set
            {
                mIsDirty = value;
                EnableSave(value);
            }
        }
        #endregion
        #region tree menu event
        /// <summary>
        /// Only the first top-level node whose Tag is a WebSiteList is saved; the loop stops there.
        /// The result is the new dirty flag: SaveTemplate returning true gives false (clean), false
        /// keeps it dirty, and a tree with no list node returns true.
        /// </summary>
        public static bool Save(TreeView tree, Template t)
        {
            bool bResult = true;
            foreach (System.Windows.Forms.TreeNode tn in tree.Nodes)
            {
                if (tn.Tag is WebSiteList)
                {
                    bResult = !t.SaveTemplate(tn);

					break;
                }
            }

            return bResult;
        }
        private void tsmAdd_Click(object sender, EventArgs e)
        {
            // The new node becomes the selection, so its properties appear in the grid at once.
            treeWebSites.SelectedNode = AddLinkNode(treeWebSites.SelectedNode);
        }
        /// <summary>
        /// A list node gets a new site under it, while a site-data or link node gets a new link.
        /// Any other Tag returns null, yet the editor is still marked dirty.
        /// </summary>
        public System.Windows.Forms.TreeNode AddLinkNode(System.Windows.Forms.TreeNode tn)
        {
            System.Windows.Forms.TreeNode newNode = null;
            if (tn.Tag is WebSiteList)
            {
                newNode = WebSiteUtility.AddNewSiteNode(tn, WebSiteStatusChange);
            }
            else if (tn.Tag is WebSiteData)
            {
                newNode = WebSiteUtility.AddNewSiteLinkNode(tn, LinkStatusChanged);
            }
            else if (tn.Tag is WebSiteLink)
            {
                newNode = WebSiteUtility.AddNewSiteLinkNode(tn, LinkStatusChanged);
            }
            IsDirty = true;
            return newNode;
        }
        /// <summary>
        /// Adds a site node whatever the Tag of tn is.
        /// </summary>
        public System.Windows.Forms.TreeNode AddSiteNode(System.Windows.Forms.TreeNode tn)
        {
            System.Windows.Forms.TreeNode newNode = WebSiteUtility.AddNewSiteNode(tn, WebSiteStatusChange);
            IsDirty = true;
            return newNode;
        }
        /// <summary>
        /// Turns one recorded request/response pair into a link under rNode, copying URL, method,
        /// post data, referer, Accept and both header sets. Any exception is swallowed, which can
        /// leave an added but unfilled node.
        /// </summary>
        public void AddPage(Request tRequest, Response tResponse, System.Windows.Forms.TreeNode rNode)
        {
            try
            {
                System.Windows.Forms.TreeNode tn1 = AddLinkNode(rNode);
                WebSiteLink link = tn1.Tag as WebSiteLink;
                // The request type's name is stored as the link's return type.
                link.ReturnType = tRequest.RequestType.ToString();
                link.Page.Url = tRequest.Url;
                link.Page.Method = tRequest.Method;
                link.Page.PostData = tRequest.PostData;
                link.Page.Referer = tRequest.Referer;
                link.Accept = tRequest.Accept;
                link.RecordRequestHeaders = tRequest.Headers;
                // Post data is kept twice: once to replay in Page and once as the recorded copy.
                link.RecordPostData = tRequest.PostData;
                link.RecordResponseHeaders = tResponse.Headers;
                tn1.Expand();
                IsDirty = true;
            }
            catch { }
        }

        /// <summary>
        /// Used by paste to attach an existing, deserialized link rather than a blank one.
        /// </summary>
        private System.Windows.Forms.TreeNode AddNode(System.Windows.Forms.TreeNode tn, WebSiteLink link)
        {
            System.Windows.Forms.TreeNode newNode = WebSiteUtility.AddSiteLinkNode(tn, link, LinkStatusChanged);
            IsDirty = true;
            return newNode;
        }

        private void tsmDeleteNode_Click(object sender, EventArgs e)
        {

          // The node currently selected in the tree is deleted.
          System.Windows.Forms.TreeNode tn1 = treeWebSites.SelectedNode;
            DeleteNode(tn1);
            IsDirty = true;
        }

        private void DeleteNode(System.Windows.Forms.TreeNode tn)
        {
            WebSiteUtility.DeleteNode(tn);
        }


        /// <summary>
        /// Only a change to the property labelled "name", compared case-insensitively, is copied to
        /// the node text. This is done for site data and links, so renaming a list does not relabel
        /// its node. Every change marks the editor dirty.
        /// </summary>
        private void propertyGrid_PropertyValueChanged(object s, System.Windows.Forms.PropertyValueChangedEventArgs e)
        {
            if (this.propertyGrid.SelectedObject != null && e.ChangedItem.Label.ToLower() == "name")
            {
                if (this.propertyGrid.SelectedObject is WebSiteData)
                {
                    WebSiteData data = this.propertyGrid.SelectedObject as WebSiteData;
                    data.Node.Text = data.Name;
                }
                else if (this.propertyGrid.SelectedObject is WebSiteLink)
                {
                    WebSiteLink link = this.propertyGrid.SelectedObject as WebSiteLink;
                    link.Node.Text = link.Name;
                }
            }
            IsDirty = true;
        }

        #endregion menu event

        #region treenode menu event
        /// <summary>
        /// Only a selected link can run; no selection or any other node type is ignored.
        /// </summary>
        private void tsmRun_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.TreeNode tn1 = treeWebSites.SelectedNode;
            if (tn1 == null || !(tn1.Tag is WebSiteLink))
            {
                return;
            }
            WebSiteUtility.RunTreeNode(tn1.Tag as WebSiteLink);
        }

        private void tsmSave_Click(object sender, EventArgs e)
        {
            // Saving needs full edit rights on the template; anything other than Edit shows a
            // message and leaves the dirty flag unchanged.
            if (WebSiteUtility.CanEditContent(Template) != WebSiteUtility.EditType.Edit)
            {
                MessageBox.Show("You can NOT save this template!");
                return;
            }
            // Save's return value becomes the dirty flag, so a failed save keeps Save and Undo
            // enabled.
            IsDirty = Save(treeWebSites, Template);
        }

        #region copy,cut,paste

        private void tsmCopy_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.TreeNode tn1 = treeWebSites.SelectedNode;
            CopyNode(tn1);
            IsDirty = true;
        }

        /// <summary>
        /// Only links are serialized, as Unicode text; for any other node the clipboard is left as
        /// it was.
        /// </summary>
        private void CopyNode(System.Windows.Forms.TreeNode tn)
        {
            if (tn.Tag is WebSiteLink)
            {
                System.Windows.Forms.Clipboard.SetText(WebSiteLink.Serializer(tn.Tag as WebSiteLink), System.Windows.Forms.TextDataFormat.UnicodeText);
            }
        }


        private void tsmCut_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.TreeNode tn1 = treeWebSites.SelectedNode;
            // Copy runs before delete so the link is serialized while its node still exists.
            CopyNode(tn1);
            DeleteNode(tn1);
            IsDirty = true;
        }

        /// <summary>
        /// The clipboard text is deserialized into a link and added under the selected node. With
        /// no selection or no link nothing is added, and any parse error is shown in a message box.
        /// </summary>
        private void tsmPaste_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.TreeNode tn1 = treeWebSites.SelectedNode;
            try
            {
                WebSiteLink link = WebSiteLink.DeSerializer(System.Windows.Forms.Clipboard.GetText());
                if (tn1 != null && link != null)
                {
                    System.Windows.Forms.TreeNode tn2 = AddNode(tn1, link);
                    treeWebSites.SelectedNode = tn2;
                }
                IsDirty = true;
            }
            catch(Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }
        #endregion copy,cut,paste
        #endregion treenode menu event
        private void treeWebSites_BeforeLabelEdit(object sender, System.Windows.Forms.NodeLabelEditEventArgs e)
        {
            e.CancelEdit = true;
        }

        /// <summary>
        /// Save and Undo share one enabled state because both only make sense with pending changes.
        /// </summary>
        private void EnableSave(bool bEnable)
        {
            tsbSave.Enabled = bEnable;
            tsbUndo.Enabled = bEnable;
        }

        /// <summary>
        /// Closing the form runs the same save prompt and release as replacing the template.
        /// </summary>
        private void WebSiteEditor_FormClosing(object sender, FormClosingEventArgs e)
        {
            OnPanelDisposing();
        }

        /// <summary>
        /// Prompts to save only when dirty; the tree is released either way.
        /// </summary>
        protected override void OnPanelDisposing()
        {

            if (IsDirty)
            {
                if (MessageBox.Show("The template has been changed, do you want to save it?", "Note", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    // The Save button's path, with its edit-rights check.
                    tsmSave_Click(null, null);
                }
            }
            if (treeWebSites.Nodes.Count > 0)
            {
				// Only the first root node is released, with the same delegate instances used when
				// the tree was loaded.
				WebSiteUtility.DisposeWebSiteList(treeWebSites.Nodes[0].Tag as WebSiteList, WebSiteStatusChange, LinkStatusChanged);
            }
        }
        /// <summary>
        /// Stops whatever node is selected, through the helper.
        /// </summary>
        private void Stop()
        {
            WebSiteUtility.StopNode(treeWebSites.SelectedNode);
        }

        /// <summary>
        /// The setter also keeps Open for Run enabled only while a template is loaded.
        /// </summary>
        private Template Template
        {
            get { return mTemplate; }
            set
            {
                mTemplate = value;
                tsbRun.Enabled = value != null;
            }
        }
        private void tsmNew_Click(object sender, EventArgs e)
        {
            NewDBTemplate();
        }

		/// <summary>
		/// The dialog is chosen by role: a user in both Local and Server gets the general form,
		/// Server alone the server form, Local alone the local form. A user in neither gets no
		/// dialog and the method returns false.
		/// </summary>
		public bool NewDBTemplate()
		{
			Form frm = null ; 
			if (Csla.ApplicationContext.User.IsInRole(SelviBex.Library.SystemRole.Local.ToString())
				&& Csla.ApplicationContext.User.IsInRole(SelviBex.Library.SystemRole.Server.ToString()))
			{
				frm = new SelviBex.User.frmNewTemplate();
			}
			else if (Csla.ApplicationContext.User.IsInRole(SelviBex.Library.SystemRole.Server.ToString()))
			{
				frm =  new SelviBex.User.frmNewSTemplate();
			}
			else if (Csla.ApplicationContext.User.IsInRole(SelviBex.Library.SystemRole.Local.ToString()))
			{
				frm =  new SelviBex.User.frmNewLTemplate();
			}

			if (frm != null && frm.ShowDialog() == DialogResult.OK)
			{
				// The current template is released (with a save prompt) only once the new one is
				// made; a cancelled dialog leaves it loaded.
				OnPanelDisposing();
				treeWebSites.Nodes.Clear();
				// Each dialog form above is expected to derive from NewTemplateBase, which
				// supplies the new template.
				Template t =(frm as SelviBex.User.NewTemplateBase).GetTemplate();

				WebSiteUtility.DBLoadTreeNodes(treeWebSites, t, WebSiteStatusChange, LinkStatusChanged);
				this.Text = t.Name;
				Template = t;
				// A freshly created template starts clean, so Save and Undo are disabled.
				IsDirty = false;

				SetTitle();

				// The separate template list is refreshed so the new template appears there.
				SelviBex.User.frmMyTemplate.RefreshList();
				// Cleared because the old selection belonged to the discarded tree.
				propertyGrid.SelectedObject = null;
				return true;
			}
			return false;
		}

        private void cMenuLink_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            System.Windows.Forms.TreeNode tn1 = treeWebSites.SelectedNode;
            if (tn1 == null)
            {
                e.Cancel = true;
                return;
            }
            // Lists allow only Add. Site data also allows Delete and Move. Links additionally
            // allow Run, Stop, Open In Browser and View Return Content. Pages are cut or copied,
            // and pasted into a site.
            tsmCut.Visible = tsmCopy.Visible = tn1.Tag is WebSiteLink;
            // Paste appears only on a site-data node, the type that receives pasted links.
            tsmPaste.Visible = tn1.Tag is WebSiteData;
            if (tn1.Tag is WebSiteList)
            {
                tsmRun.Visible = false;
                tsmStop.Visible = false;
                tss0.Visible = false;
                tsmAdd.Visible = true;
                tsmDelete.Visible = false;
                tsmClearCookie.Visible = false;
                tssSRR.Visible = false;
                tsmOpenInBrowser.Visible = false;
                tssOIB.Visible = false;
                tsmViewRC.Visible = false;

                tsmMoveDown.Visible = false;
                tsmMoveUp.Visible = false;
                tssMove.Visible = false;
            }
            else if (tn1.Tag is WebSiteData)
            {
                tsmRun.Visible = false;
                tsmStop.Visible = false;
                tss0.Visible = false;
                tsmAdd.Visible = true;
                tsmDelete.Visible = true;
                tsmClearCookie.Visible = false;
                tssSRR.Visible = false;
                tsmOpenInBrowser.Visible = false;
                tssOIB.Visible = false;
                tsmViewRC.Visible = false;

                tsmMoveDown.Visible = true;
                tsmMoveUp.Visible = true;
                tssMove.Visible = true;
            }
            else if (tn1.Tag is WebSiteLink)
            {
                tsmRun.Visible = true;
                tsmStop.Visible = true;
                tss0.Visible = true;
                tsmAdd.Visible = true;
                tsmDelete.Visible = true;
                tsmClearCookie.Visible = false;
                tssSRR.Visible = false;
                tsmOpenInBrowser.Visible = true;
                tssOIB.Visible = true;
                tsmViewRC.Visible = true;

                tsmMoveDown.Visible = true;
                tsmMoveUp.Visible = true;
                tssMove.Visible = true;
            }
        }

        private void tsbStop_Click(object sender, EventArgs e)
        {
            Stop();
        }

        /// <summary>
        /// The header menu opens only when a template is loaded and header editing is allowed for
        /// it.
        /// </summary>
        private void cmsTemplate_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {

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
        /// <summary>
        /// The local header form is used for a local template when the user has the Local role, and
        /// the server form for a server template when the user has the Server role. Otherwise
        /// nothing happens. The header row is refreshed only on OK, and the dialog is disposed in
        /// both cases.
        /// </summary>
        private void tsmHEdit_Click(object sender, EventArgs e)
        {
        	if (Template.IsLocal
        	    && Csla.ApplicationContext.User.IsInRole(SelviBex.Library.SystemRole.Local.ToString()))
			{
				SelviBex.User.frmNewLTemplate frm = new SelviBex.User.frmNewLTemplate();
				frm.SetTemplate(Template);
				if(frm.ShowDialog()== DialogResult.OK)
				{
					SetTitle();
				}
				frm.Dispose();
			}
			else if (Template.IsServer
					 && Csla.ApplicationContext.User.IsInRole(SelviBex.Library.SystemRole.Server.ToString()))
			{
				SelviBex.User.frmNewSTemplate frm = new SelviBex.User.frmNewSTemplate();
				frm.SetTemplate(Template);
				if (frm.ShowDialog() == DialogResult.OK)
				{
					SetTitle();
				}
				frm.Dispose();
			}
        }

		/// <summary>
		/// Hands the loaded template to the owner to open it for running.
		/// </summary>
		private void tsbRun_Click(object sender, EventArgs e)
		{
			if (Template != null)
			{
				Parent.OpenTemplate(Template);
			}
			else
				MessageBox.Show("Can not run null template.");
		}

		/// <summary>
		/// Accepts only a List&lt;ListViewItem&gt; whose items carry frmHttpMessage.RequestResponse
		/// Tags; each becomes one page under the node under the cursor. Drops on empty space are
		/// ignored, and drops on a list are refused with a message.
		/// </summary>
		private void treeWebSites_DragDrop(object sender, DragEventArgs e)
		{
			if (e.Data.GetDataPresent(typeof(List<ListViewItem>)))
			{
				// Drag coordinates are in screen space and must be converted before hit-testing
				// the tree.
				System.Drawing.Point cp = (sender as TreeView).PointToClient(new System.Drawing.Point(e.X, e.Y));
				System.Windows.Forms.TreeNode dropNode = (sender as TreeView).GetNodeAt(cp);

				if (dropNode != null && dropNode.Tag != null)
				{
					List<ListViewItem> t = (List<ListViewItem>)e.Data.GetData(typeof(List<ListViewItem>));
					if (dropNode.Tag is WebSiteList)
					{
						MessageBox.Show("Can NOT add page to Web Site List!");
						return;
					}
					foreach (ListViewItem lvi in t)
					{
						frmHttpMessage.RequestResponse rr = lvi.Tag as frmHttpMessage.RequestResponse;
						AddPage(rr.Request, rr.Response, dropNode);

					}
				}

			}
		}

		/// <summary>
		/// Only recorded request lists are accepted into the tree; anything else shows the no-drop
		/// cursor.
		/// </summary>
		private void treeWebSites_DragEnter(object sender, DragEventArgs e)
		{
			if (e.Data.GetDataPresent(typeof(List<ListViewItem>)))
			{
				e.Effect = DragDropEffects.Copy;
			}
			else
			{
				e.Effect = DragDropEffects.None;
			}
		}

		private void treeWebSites_DragOver(object sender, DragEventArgs e)
		{
			if (e.Data.GetDataPresent(typeof(List<ListViewItem>)))
			{
				System.Drawing.Point cp = (sender as TreeView).PointToClient(new System.Drawing.Point(e.X, e.Y));
				System.Windows.Forms.TreeNode dropNode = (sender as TreeView).GetNodeAt(cp);
				// Selecting the node under the cursor while dragging gives live feedback, and it
				// also fires AfterSelect, so the property grid follows the drag.
				treeWebSites.SelectedNode = dropNode;
				if (dropNode != null && dropNode.Tag != null)
				{
					List<ListViewItem> t = (List<ListViewItem>)e.Data.GetData(typeof(List<ListViewItem>));
					if (dropNode.Tag is WebSiteList)
					{
						e.Effect = DragDropEffects.None;
						return;
					}
					// Site-data and link nodes can receive pages; list nodes and empty space
					// cannot.
					e.Effect = DragDropEffects.Move;
				}
				else
				{
					e.Effect = DragDropEffects.None;
				}

			}

		}

		/// <summary>
		/// The Delete key runs the same path as the Delete menu item.
		/// </summary>
		private void treeWebSites_KeyUp(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Delete)
			{
				tsmDeleteNode_Click(null,null);
			}
		}

		/// <summary>
		/// Undo discards every unsaved edit by rebuilding the tree from the loaded template, after
		/// confirmation.
		/// </summary>
		private void tsbUndo_Click(object sender, EventArgs e)
		{
			if (MessageBox.Show("Are you sure you want undo?", "Warning", MessageBoxButtons.YesNo) == DialogResult.Yes)
			{
				treeWebSites.Nodes.Clear();
				WebSiteUtility.DBLoadTreeNodes(treeWebSites, Template, WebSiteStatusChange, LinkStatusChanged);
				IsDirty = false;
			}
		}

		private void tsmClearCookie_Click(object sender, EventArgs e)
		{
			System.Windows.Forms.TreeNode tn1 = treeWebSites.SelectedNode;
			// The selected node is passed to the helper as is.
			WebSiteUtility.ClearCookie(tn1);
		}

		/// <summary>
		/// Only links can be opened in a browser; other node types are ignored.
		/// </summary>
		private void tsmOpenInBrowser_Click(object sender, EventArgs e)
		{
			System.Windows.Forms.TreeNode tn1 = treeWebSites.SelectedNode;
			if(tn1.Tag is WebSiteLink)
			{
				Parent.OpenInBrowser(tn1.Tag as WebSiteLink, false);			
			}
		}

		/// <summary>
		/// Works only among siblings, so a node never changes parent. For example, with tn1 at
		/// index 2, the clone is inserted at index 1, the original shifts to 3 and is removed,
		/// leaving the clone at 1.
		/// </summary>
		private void tsmMoveUp_Click(object sender, EventArgs e)
		{
			System.Windows.Forms.TreeNode tn1 = treeWebSites.SelectedNode;
			if (tn1.Tag is WebSiteData || tn1.Tag is WebSiteLink)
			{
				System.Windows.Forms.TreeNode prev = tn1.PrevNode;
				if (prev != null)
				{
					// Move is done by cloning, inserting the clone and removing the original. The
					// Node back-reference of the Tag, and of every child's Tag, is repointed to the
					// clone so that status updates and rename reach the visible nodes.
					System.Windows.Forms.TreeNode clone = (System.Windows.Forms.TreeNode)tn1.Clone();
                    SetNodes(clone);
					// Inserting before removing keeps prev.Index valid as the target position.
					tn1.Parent.Nodes.Insert(prev.Index, clone);
					tn1.Remove();
					treeWebSites.SelectedNode = clone;
					IsDirty = true;
				}

			}
		}

		private void tsmMoveDown_Click(object sender, EventArgs e)
		{
			System.Windows.Forms.TreeNode tn1 = treeWebSites.SelectedNode;
			if (tn1.Tag is WebSiteData || tn1.Tag is WebSiteLink)
			{
				System.Windows.Forms.TreeNode next = tn1.NextNode;
				if (next != null)
				{
					// Same clone-and-replace as Move Up; the Tags' Nodes must follow the clone.
					System.Windows.Forms.TreeNode clone = (System.Windows.Forms.TreeNode)tn1.Clone();
					SetNodes(clone);
                    // With tn1 at index 2 and next at 3, the clone goes to 4 and the original is
                    // removed, so the clone ends at 3, one step down.
                    tn1.Parent.Nodes.Insert(next.Index + 1, clone);
					tn1.Remove();
					treeWebSites.SelectedNode = clone;
					IsDirty = true;
				}

			}
		}

		/// <summary>
		/// Walks the whole subtree and assumes every Tag in it is a WebSiteBase.
		/// </summary>
		private static void SetNodes(System.Windows.Forms.TreeNode tn)
		{
			(tn.Tag as WebSiteBase).Node = tn;
			foreach (System.Windows.Forms.TreeNode child in tn.Nodes)
			{
				SetNodes(child);
			}
		}

		/// <summary>
		/// Shows the selected link's response in the shared return-content window, titled with the
		/// template name.
		/// </summary>
		private void tsmViewRC_Click(object sender, EventArgs e)
		{
			System.Windows.Forms.TreeNode tn1 = treeWebSites.SelectedNode;
			if (tn1.Tag is WebSiteLink)
			{
				WebSiteUtility.ShowResponse(frmx, tn1.Tag as WebSiteLink, Template.Name);
			}
		}
	}
}
