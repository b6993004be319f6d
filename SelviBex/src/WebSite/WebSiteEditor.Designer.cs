using SelviBex.Download.WebSite;
using SelviBex.TStatus;
namespace SelviBex.WebSite
{
	/// <summary>
	/// Description of WebSiteEditor.
	/// </summary>
	partial class WebSiteEditor
	{
		/// <summary>
		/// Designer variable used to keep track of non-visual components.
		/// </summary>
		private System.ComponentModel.IContainer components;
		
		/// <summary>
		/// Disposes resources used by the control.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		
		#region Windows Forms Designer generated code
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelviBex.WebSite.WebSiteEditor));
			this.propertyGrid = new System.Windows.Forms.PropertyGrid();
			this.splitContainer1 = new System.Windows.Forms.SplitContainer();
			this.treeWebSites = new SelviBex.WebSite.WebSiteTreeView(this.components);
			this.cMenuLink = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.tsmRun = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmStop = new System.Windows.Forms.ToolStripMenuItem();
			this.tss0 = new System.Windows.Forms.ToolStripSeparator();
			this.tsmClearCookie = new System.Windows.Forms.ToolStripMenuItem();
			this.tssSRR = new System.Windows.Forms.ToolStripSeparator();
			this.tsmAdd = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmDelete = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmCut = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmCopy = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmPaste = new System.Windows.Forms.ToolStripMenuItem();
			this.tssMove = new System.Windows.Forms.ToolStripSeparator();
			this.tsmMoveUp = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmMoveDown = new System.Windows.Forms.ToolStripMenuItem();
			this.tssOIB = new System.Windows.Forms.ToolStripSeparator();
			this.tsmViewRC = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmOpenInBrowser = new System.Windows.Forms.ToolStripMenuItem();
			this.label1 = new System.Windows.Forms.Label();
			this.tsTemplate = new System.Windows.Forms.ToolStrip();
			this.tssHeader = new System.Windows.Forms.ToolStripSeparator();
			this.tsbNew = new System.Windows.Forms.ToolStripButton();
			this.tsbSave = new System.Windows.Forms.ToolStripButton();
			this.tsbUndo = new System.Windows.Forms.ToolStripButton();
			this.tsbRun = new System.Windows.Forms.ToolStripButton();
			this.lvTemplate = new System.Windows.Forms.ListView();
			this.chIsServer = new System.Windows.Forms.ColumnHeader();
			this.chName = new System.Windows.Forms.ColumnHeader();
			this.chDescription = new System.Windows.Forms.ColumnHeader();
			this.cmsTemplate = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.tsmHEdit = new System.Windows.Forms.ToolStripMenuItem();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.ucRunStatus1 = new SelviBex.WebSite.ucRunStatus();
			this.templateStatusStrip1 = new SelviBex.TStatus.TemplateStatusStrip(this.components);
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			this.cMenuLink.SuspendLayout();
			this.tsTemplate.SuspendLayout();
			this.cmsTemplate.SuspendLayout();
			this.SuspendLayout();
			// 
			// propertyGrid
			// 
			this.propertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.propertyGrid.Location = new System.Drawing.Point(0, 0);
			this.propertyGrid.Name = "propertyGrid";
			this.propertyGrid.PropertySort = System.Windows.Forms.PropertySort.Categorized;
			this.propertyGrid.Size = new System.Drawing.Size(272, 131);
			this.propertyGrid.TabIndex = 0;
			this.propertyGrid.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.propertyGrid_PropertyValueChanged);
			// 
			// splitContainer1
			// 
			this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer1.Location = new System.Drawing.Point(0, 39);
			this.splitContainer1.Name = "splitContainer1";
			// 
			// splitContainer1.Panel1
			// 
			this.splitContainer1.Panel1.Controls.Add(this.treeWebSites);
			this.splitContainer1.Panel1.Controls.Add(this.label1);
			// 
			// splitContainer1.Panel2
			// 
			this.splitContainer1.Panel2.Controls.Add(this.propertyGrid);
			this.splitContainer1.Size = new System.Drawing.Size(517, 131);
			this.splitContainer1.SplitterDistance = 241;
			this.splitContainer1.TabIndex = 9;
			// 
			// treeWebSites
			// 
			this.treeWebSites.AllowDrop = true;
			this.treeWebSites.ContextMenuStrip = this.cMenuLink;
			this.treeWebSites.Dock = System.Windows.Forms.DockStyle.Fill;
			this.treeWebSites.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.treeWebSites.HideSelection = false;
			this.treeWebSites.Location = new System.Drawing.Point(0, 19);
			this.treeWebSites.Name = "treeWebSites";
			this.treeWebSites.ShowNodeToolTips = true;
			this.treeWebSites.Size = new System.Drawing.Size(241, 112);
			this.treeWebSites.TabIndex = 0;
			this.treeWebSites.DragDrop += new System.Windows.Forms.DragEventHandler(this.treeWebSites_DragDrop);
			this.treeWebSites.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeWebSites_AfterSelect);
			this.treeWebSites.DragEnter += new System.Windows.Forms.DragEventHandler(this.treeWebSites_DragEnter);
			this.treeWebSites.KeyUp += new System.Windows.Forms.KeyEventHandler(this.treeWebSites_KeyUp);
			this.treeWebSites.DragOver += new System.Windows.Forms.DragEventHandler(this.treeWebSites_DragOver);
			// 
			// cMenuLink
			// 
			this.cMenuLink.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cMenuLink.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
									this.tsmRun,
									this.tsmStop,
									this.tss0,
									this.tsmClearCookie,
									this.tssSRR,
									this.tsmAdd,
									this.tsmDelete,
									this.tsmCut,
									this.tsmCopy,
									this.tsmPaste,
									this.tssMove,
									this.tsmMoveUp,
									this.tsmMoveDown,
									this.tssOIB,
									this.tsmViewRC,
									this.tsmOpenInBrowser});
			this.cMenuLink.Name = "contextMenuStripTreeView";
			this.cMenuLink.Size = new System.Drawing.Size(175, 314);
			this.cMenuLink.Opening += new System.ComponentModel.CancelEventHandler(this.cMenuLink_Opening);
			// 
			// tsmRun
			// 
			this.tsmRun.Image = ((System.Drawing.Image)(SelviBex.Properties.Resources.element_run));
			this.tsmRun.Name = "tsmRun";
			this.tsmRun.Size = new System.Drawing.Size(174, 22);
			this.tsmRun.Text = "Run";
			this.tsmRun.Click += new System.EventHandler(this.tsmRun_Click);
			// 
			// tsmStop
			// 
			this.tsmStop.Image = ((System.Drawing.Image)(SelviBex.Properties.Resources.element_stop));
			this.tsmStop.Name = "tsmStop";
			this.tsmStop.Size = new System.Drawing.Size(174, 22);
			this.tsmStop.Text = "Stop";
			this.tsmStop.Click += new System.EventHandler(this.tsbStop_Click);
			// 
			// tss0
			// 
			this.tss0.Name = "tss0";
			this.tss0.Size = new System.Drawing.Size(171, 6);
			// 
			// tsmClearCookie
			// 
			this.tsmClearCookie.Image = ((System.Drawing.Image)(SelviBex.Properties.Resources.war));
			this.tsmClearCookie.Name = "tsmClearCookie";
			this.tsmClearCookie.Size = new System.Drawing.Size(174, 22);
			this.tsmClearCookie.Text = "Clear Cookie";
			this.tsmClearCookie.Click += new System.EventHandler(this.tsmClearCookie_Click);
			// 
			// tssSRR
			// 
			this.tssSRR.Name = "tssSRR";
			this.tssSRR.Size = new System.Drawing.Size(171, 6);
			// 
			// tsmAdd
			// 
			this.tsmAdd.Image = ((System.Drawing.Image)(SelviBex.Properties.Resources.branch_add));
			this.tsmAdd.Name = "tsmAdd";
			this.tsmAdd.Size = new System.Drawing.Size(174, 22);
			this.tsmAdd.Text = "Add ";
			this.tsmAdd.Click += new System.EventHandler(this.tsmAdd_Click);
			// 
			// tsmDelete
			// 
			this.tsmDelete.Image = ((System.Drawing.Image)(SelviBex.Properties.Resources.branch_delete));
			this.tsmDelete.Name = "tsmDelete";
			this.tsmDelete.Size = new System.Drawing.Size(174, 22);
			this.tsmDelete.Text = "Delete";
			this.tsmDelete.Click += new System.EventHandler(this.tsmDeleteNode_Click);
			// 
			// tsmCut
			// 
			this.tsmCut.Image = ((System.Drawing.Image)(SelviBex.Properties.Resources.cut));
			this.tsmCut.Name = "tsmCut";
			this.tsmCut.Size = new System.Drawing.Size(174, 22);
			this.tsmCut.Text = "Cut";
			this.tsmCut.Click += new System.EventHandler(this.tsmCut_Click);
			// 
			// tsmCopy
			// 
			this.tsmCopy.Image = ((System.Drawing.Image)(SelviBex.Properties.Resources.copy));
			this.tsmCopy.Name = "tsmCopy";
			this.tsmCopy.Size = new System.Drawing.Size(174, 22);
			this.tsmCopy.Text = "Copy";
			this.tsmCopy.Click += new System.EventHandler(this.tsmCopy_Click);
			// 
			// tsmPaste
			// 
			this.tsmPaste.Image = ((System.Drawing.Image)(SelviBex.Properties.Resources.paste));
			this.tsmPaste.Name = "tsmPaste";
			this.tsmPaste.Size = new System.Drawing.Size(174, 22);
			this.tsmPaste.Text = "Paste";
			this.tsmPaste.Click += new System.EventHandler(this.tsmPaste_Click);
			// 
			// tssMove
			// 
			this.tssMove.Name = "tssMove";
			this.tssMove.Size = new System.Drawing.Size(171, 6);
			// 
			// tsmMoveUp
			// 
			this.tsmMoveUp.Image = ((System.Drawing.Image)(SelviBex.Properties.Resources.arrow_up_blue));
			this.tsmMoveUp.Name = "tsmMoveUp";
			this.tsmMoveUp.Size = new System.Drawing.Size(174, 22);
			this.tsmMoveUp.Text = "Move Up";
			this.tsmMoveUp.Click += new System.EventHandler(this.tsmMoveUp_Click);
			// 
			// tsmMoveDown
			// 
			this.tsmMoveDown.Image = ((System.Drawing.Image)(SelviBex.Properties.Resources.arrow_down_blue));
			this.tsmMoveDown.Name = "tsmMoveDown";
			this.tsmMoveDown.Size = new System.Drawing.Size(174, 22);
			this.tsmMoveDown.Text = "Move Down";
			this.tsmMoveDown.Click += new System.EventHandler(this.tsmMoveDown_Click);
			// 
			// tssOIB
			// 
			this.tssOIB.Name = "tssOIB";
			this.tssOIB.Size = new System.Drawing.Size(171, 6);
			// 
			// tsmViewRC
			// 
			this.tsmViewRC.Image = ((System.Drawing.Image)(SelviBex.Properties.Resources.note_view));
			this.tsmViewRC.Name = "tsmViewRC";
			this.tsmViewRC.Size = new System.Drawing.Size(174, 22);
			this.tsmViewRC.Text = "View Return Content";
			this.tsmViewRC.Click += new System.EventHandler(this.tsmViewRC_Click);
			// 
			// tsmOpenInBrowser
			// 
			this.tsmOpenInBrowser.Image = ((System.Drawing.Image)(SelviBex.Properties.Resources.earth_view));
			this.tsmOpenInBrowser.Name = "tsmOpenInBrowser";
			this.tsmOpenInBrowser.Size = new System.Drawing.Size(174, 22);
			this.tsmOpenInBrowser.Text = "Open In Browser";
			this.tsmOpenInBrowser.Click += new System.EventHandler(this.tsmOpenInBrowser_Click);
			// 
			// label1
			// 
			this.label1.Dock = System.Windows.Forms.DockStyle.Top;
			this.label1.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.label1.Location = new System.Drawing.Point(0, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(241, 19);
			this.label1.TabIndex = 3;
			this.label1.Text = "Template Body";
			// 
			// tsTemplate
			// 
			this.tsTemplate.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.tsTemplate.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
									this.tssHeader,
									this.tsbNew,
									this.tsbSave,
									this.tsbUndo,
									this.tsbRun});
			this.tsTemplate.Location = new System.Drawing.Point(0, 0);
			this.tsTemplate.Name = "tsTemplate";
			this.tsTemplate.Size = new System.Drawing.Size(517, 25);
			this.tsTemplate.TabIndex = 44;
			this.tsTemplate.Text = "toolStrip1";
			this.tsTemplate.Visible = false;
			// 
			// tssHeader
			// 
			this.tssHeader.Name = "tssHeader";
			this.tssHeader.Size = new System.Drawing.Size(6, 25);
			// 
			// tsbNew
			// 
			this.tsbNew.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsbNew.Image = ((System.Drawing.Image)(SelviBex.Properties.Resources.form_blue_add));
			this.tsbNew.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbNew.Name = "tsbNew";
			this.tsbNew.Size = new System.Drawing.Size(23, 22);
			this.tsbNew.Text = "New Template";
			this.tsbNew.Click += new System.EventHandler(this.tsmNew_Click);
			// 
			// tsbSave
			// 
			this.tsbSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsbSave.Enabled = false;
			this.tsbSave.Image = ((System.Drawing.Image)(SelviBex.Properties.Resources.disk_blue));
			this.tsbSave.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbSave.Name = "tsbSave";
			this.tsbSave.Size = new System.Drawing.Size(23, 22);
			this.tsbSave.Text = "Save Template(Body)";
			this.tsbSave.Click += new System.EventHandler(this.tsmSave_Click);
			// 
			// tsbUndo
			// 
			this.tsbUndo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsbUndo.Enabled = false;
			this.tsbUndo.Image = ((System.Drawing.Image)(SelviBex.Properties.Resources.undo));
			this.tsbUndo.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbUndo.Name = "tsbUndo";
			this.tsbUndo.Size = new System.Drawing.Size(23, 22);
			this.tsbUndo.Text = "Undo";
			this.tsbUndo.Click += new System.EventHandler(this.tsbUndo_Click);
			// 
			// tsbRun
			// 
			this.tsbRun.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsbRun.Image = ((System.Drawing.Image)(SelviBex.Properties.Resources.form_greenrun));
			this.tsbRun.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbRun.Name = "tsbRun";
			this.tsbRun.Size = new System.Drawing.Size(23, 22);
			this.tsbRun.Text = "Open for Run";
			this.tsbRun.Click += new System.EventHandler(this.tsbRun_Click);
			// 
			// lvTemplate
			// 
			this.lvTemplate.BackColor = System.Drawing.SystemColors.Control;
			this.lvTemplate.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.lvTemplate.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
									this.chIsServer,
									this.chName,
									this.chDescription});
			this.lvTemplate.ContextMenuStrip = this.cmsTemplate;
			this.lvTemplate.Dock = System.Windows.Forms.DockStyle.Top;
			this.lvTemplate.FullRowSelect = true;
			this.lvTemplate.HideSelection = false;
			this.lvTemplate.Location = new System.Drawing.Point(0, 0);
			this.lvTemplate.MultiSelect = false;
			this.lvTemplate.Name = "lvTemplate";
			this.lvTemplate.Scrollable = false;
			this.lvTemplate.Size = new System.Drawing.Size(517, 39);
			this.lvTemplate.TabIndex = 47;
			this.lvTemplate.UseCompatibleStateImageBehavior = false;
			this.lvTemplate.View = System.Windows.Forms.View.Details;
			// 
			// chIsServer
			// 
			this.chIsServer.Text = "Pos.";
			this.chIsServer.Width = 50;
			// 
			// chName
			// 
			this.chName.Text = "Tem. Name";
			this.chName.Width = 75;
			// 
			// chDescription
			// 
			this.chDescription.Text = "Description";
			this.chDescription.Width = 281;
			// 
			// cmsTemplate
			// 
			this.cmsTemplate.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cmsTemplate.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
									this.tsmHEdit});
			this.cmsTemplate.Name = "cmsTemplate";
			this.cmsTemplate.Size = new System.Drawing.Size(131, 26);
			this.cmsTemplate.Opening += new System.ComponentModel.CancelEventHandler(this.cmsTemplate_Opening);
			// 
			// tsmHEdit
			// 
			this.tsmHEdit.Image = ((System.Drawing.Image)(SelviBex.Properties.Resources.form_blue_edit));
			this.tsmHEdit.Name = "tsmHEdit";
			this.tsmHEdit.Size = new System.Drawing.Size(130, 22);
			this.tsmHEdit.Text = "Edit Header";
			this.tsmHEdit.Click += new System.EventHandler(this.tsmHEdit_Click);
			// 
			// splitter1
			// 
			this.splitter1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.splitter1.Location = new System.Drawing.Point(0, 170);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(517, 3);
			this.splitter1.TabIndex = 50;
			this.splitter1.TabStop = false;
			// 
			// ucRunStatus1
			// 
			this.ucRunStatus1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.ucRunStatus1.Location = new System.Drawing.Point(0, 173);
			this.ucRunStatus1.Name = "ucRunStatus1";
			this.ucRunStatus1.RecordRequest = "";
			this.ucRunStatus1.RecordResponse = "";
			this.ucRunStatus1.RunStatus = "";
			this.ucRunStatus1.Size = new System.Drawing.Size(517, 127);
			this.ucRunStatus1.TabIndex = 49;
			// 
			// templateStatusStrip1
			// 
			this.templateStatusStrip1.IsBusy = false;
			this.templateStatusStrip1.Location = new System.Drawing.Point(0, 300);
			this.templateStatusStrip1.Name = "templateStatusStrip1";
			this.templateStatusStrip1.Size = new System.Drawing.Size(517, 22);
			this.templateStatusStrip1.TabIndex = 48;
			this.templateStatusStrip1.Text = "templateStatusStrip1";
			// 
			// WebSiteEditor
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(517, 322);
			this.Controls.Add(this.splitContainer1);
			this.Controls.Add(this.splitter1);
			this.Controls.Add(this.ucRunStatus1);
			this.Controls.Add(this.lvTemplate);
			this.Controls.Add(this.templateStatusStrip1);
			this.Controls.Add(this.tsTemplate);
			this.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "WebSiteEditor";
			this.ShowHint = WeifenLuo.WinFormsUI.Docking.DockState.DockLeft;
			this.TabText = "Template Editor";
			this.Text = "Template Editor";
			this.Load += new System.EventHandler(this.WebSiteEditor_Load);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.WebSiteEditor_FormClosing);
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel2.ResumeLayout(false);
			this.splitContainer1.ResumeLayout(false);
			this.cMenuLink.ResumeLayout(false);
			this.tsTemplate.ResumeLayout(false);
			this.tsTemplate.PerformLayout();
			this.cmsTemplate.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		
		#endregion

		private System.Windows.Forms.PropertyGrid propertyGrid;

		private System.Windows.Forms.SplitContainer splitContainer1;
		private WebSite.WebSiteTreeView treeWebSites;
		private System.Windows.Forms.ContextMenuStrip cMenuLink;
		private System.Windows.Forms.ToolStripMenuItem tsmAdd;
		private System.Windows.Forms.ToolStripMenuItem tsmDelete;
		private System.Windows.Forms.ToolStripMenuItem tsmRun;
		private System.Windows.Forms.ToolStripSeparator tss0;
		private System.Windows.Forms.ToolStripMenuItem tsmStop;
		private System.Windows.Forms.ToolStripButton tsbSave;
		private System.Windows.Forms.ToolStripButton tsbNew;
		internal System.Windows.Forms.ToolStrip tsTemplate;
		private System.Windows.Forms.ToolStripSeparator tssHeader;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ListView lvTemplate;
		private System.Windows.Forms.ColumnHeader chIsServer;
		private System.Windows.Forms.ColumnHeader chName;
		private System.Windows.Forms.ColumnHeader chDescription;
		private System.Windows.Forms.ContextMenuStrip cmsTemplate;
		private System.Windows.Forms.ToolStripMenuItem tsmHEdit;
		private SelviBex.TStatus.TemplateStatusStrip templateStatusStrip1;
		private System.Windows.Forms.ToolStripButton tsbRun;
		private System.Windows.Forms.ToolStripButton tsbUndo;
		private ucRunStatus ucRunStatus1;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.ToolStripMenuItem tsmClearCookie;
		private System.Windows.Forms.ToolStripSeparator tssSRR;
		private System.Windows.Forms.ToolStripSeparator tssOIB;
		private System.Windows.Forms.ToolStripMenuItem tsmOpenInBrowser;
		private System.Windows.Forms.ToolStripSeparator tssMove;
		private System.Windows.Forms.ToolStripMenuItem tsmMoveUp;
		private System.Windows.Forms.ToolStripMenuItem tsmMoveDown;
		private System.Windows.Forms.ToolStripMenuItem tsmViewRC;
		private System.Windows.Forms.ToolStripMenuItem tsmCut;
		private System.Windows.Forms.ToolStripMenuItem tsmCopy;
		private System.Windows.Forms.ToolStripMenuItem tsmPaste;
		
	}
}
