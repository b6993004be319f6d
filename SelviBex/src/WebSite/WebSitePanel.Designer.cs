namespace SelviBex.WebSite
{
    partial class WebSitePanel
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WebSitePanel));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.treeWebSites = new WebSiteTreeView(this.components);
            this.cMenuTree = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsbtRun = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmRunSilent = new System.Windows.Forms.ToolStripMenuItem();
            this.tsbtStop = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmOpenInBrowser = new System.Windows.Forms.ToolStripMenuItem();
            this.checkToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmReload = new System.Windows.Forms.ToolStripMenuItem();
            this.tsbRefresh = new System.Windows.Forms.ToolStripButton();
            this.label1 = new System.Windows.Forms.Label();
            this.tsTemplate = new System.Windows.Forms.ToolStrip();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbEdit = new System.Windows.Forms.ToolStripButton();
            this.tsbSave = new System.Windows.Forms.ToolStripButton();
            this.ucWebSiteV1 = new SelviBex.WebSite.ucWebSiteV();
            this.lvTemplate = new System.Windows.Forms.ListView();
            this.chIsServer = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.chName = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.chDescription = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.cmsTemplate = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmHEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.templateStatusStrip1 = new SelviBex.TStatus.TemplateStatusStrip(this.components);
            this.ucRunStatus1 = new SelviBex.WebSite.ucRunStatus();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.tsmViewRC = new System.Windows.Forms.ToolStripMenuItem();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.cMenuTree.SuspendLayout();
            this.tsTemplate.SuspendLayout();
            this.cmsTemplate.SuspendLayout();
            this.SuspendLayout();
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
            this.splitContainer1.Panel1.Controls.Add(this.tsTemplate);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.ucWebSiteV1);
            this.splitContainer1.Size = new System.Drawing.Size(492, 137);
            this.splitContainer1.SplitterDistance = 254;
            this.splitContainer1.TabIndex = 1;
            // 
            // treeWebSites
            // 
            this.treeWebSites.CheckBoxes = true;
            this.treeWebSites.ContextMenuStrip = this.cMenuTree;
            this.treeWebSites.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeWebSites.Font = new System.Drawing.Font("Tahoma", 8F);
            this.treeWebSites.HideSelection = false;
            this.treeWebSites.Location = new System.Drawing.Point(0, 19);
            this.treeWebSites.Name = "treeWebSites";
            this.treeWebSites.ShowNodeToolTips = true;
            this.treeWebSites.Size = new System.Drawing.Size(254, 118);
            this.treeWebSites.TabIndex = 0;
            this.treeWebSites.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.taskItemTree_AfterCheck);
            this.treeWebSites.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.taskItemTree_AfterSelect);
            this.treeWebSites.BeforeLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.treeWebSites_BeforeLabelEdit);
            // 
            // cMenuTree
            // 
            this.cMenuTree.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cMenuTree.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbtRun,
            this.tsmRunSilent,
            this.tsbtStop,
            this.tsmViewRC,
            this.tsmOpenInBrowser,
            this.checkToolStripMenuItem,
            this.tsmReload});
            this.cMenuTree.Name = "contextMenuStrip1";
            this.cMenuTree.Size = new System.Drawing.Size(175, 180);
            this.cMenuTree.Opening += new System.ComponentModel.CancelEventHandler(this.cMenuTree_Opening);
            // 
            // tsbtRun
            // 
            this.tsbtRun.Image = global::SelviBex.Properties.Resources.media_play;
            this.tsbtRun.Name = "tsbtRun";
            this.tsbtRun.Size = new System.Drawing.Size(174, 22);
            this.tsbtRun.Text = "Run";
            this.tsbtRun.Click += new System.EventHandler(this.tsbRun_Click);
            // 
            // tsmRunSilent
            // 
            this.tsmRunSilent.Image = global::SelviBex.Properties.Resources.media_play_green;
            this.tsmRunSilent.Name = "tsmRunSilent";
            this.tsmRunSilent.Size = new System.Drawing.Size(174, 22);
            this.tsmRunSilent.Text = "Run Silently";
            this.tsmRunSilent.Click += new System.EventHandler(this.tsmRunSilent_Click);
            // 
            // tsbtStop
            // 
            this.tsbtStop.Image = global::SelviBex.Properties.Resources.media_stop;
            this.tsbtStop.Name = "tsbtStop";
            this.tsbtStop.Size = new System.Drawing.Size(174, 22);
            this.tsbtStop.Text = "Stop";
            this.tsbtStop.Click += new System.EventHandler(this.tsbStop_Click);
            // 
            // tsmOpenInBrowser
            // 
            this.tsmOpenInBrowser.Image = global::SelviBex.Properties.Resources.earth_view;
            this.tsmOpenInBrowser.Name = "tsmOpenInBrowser";
            this.tsmOpenInBrowser.Size = new System.Drawing.Size(174, 22);
            this.tsmOpenInBrowser.Text = "Open In Browser";
            this.tsmOpenInBrowser.Click += new System.EventHandler(this.tsmOpenInBrowser_Click);
            // 
            // checkToolStripMenuItem
            // 
            this.checkToolStripMenuItem.Image = global::SelviBex.Properties.Resources.checks;
            this.checkToolStripMenuItem.Name = "checkToolStripMenuItem";
            this.checkToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
            this.checkToolStripMenuItem.Text = "Check";
            this.checkToolStripMenuItem.Click += new System.EventHandler(this.checkToolStripMenuItem_Click);
            // 
            // tsmReload
            // 
            this.tsmReload.Image = global::SelviBex.Properties.Resources.refresh;
            this.tsmReload.Name = "tsmReload";
            this.tsmReload.Size = new System.Drawing.Size(174, 22);
            this.tsmReload.Text = "Reload";
            this.tsmReload.Click += new System.EventHandler(this.tsmReload_Click);
            // 
            // label1
            // 
            this.label1.Dock = System.Windows.Forms.DockStyle.Top;
            this.label1.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(254, 19);
            this.label1.TabIndex = 2;
            this.label1.Text = "Template Body";
            // 
            // tsTemplate
            // 
            this.tsTemplate.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tsTemplate.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripSeparator8,
            this.tsbEdit,
            this.tsbSave,
            this.tsbRefresh});
            this.tsTemplate.Location = new System.Drawing.Point(0, 0);
            this.tsTemplate.Name = "tsTemplate";
            this.tsTemplate.Size = new System.Drawing.Size(254, 25);
            this.tsTemplate.TabIndex = 1;
            this.tsTemplate.Visible = false;
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(6, 25);
            // 
            // tsbEdit
            // 
            this.tsbEdit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbEdit.Image = global::SelviBex.Properties.Resources.row_edit;
            this.tsbEdit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbEdit.Name = "tsbEdit";
            this.tsbEdit.Size = new System.Drawing.Size(23, 22);
            this.tsbEdit.Text = "Edit Body";
            this.tsbEdit.Click += new System.EventHandler(this.tsmEdit_Click);
            // 
            // tsbSave
            // 
            this.tsbSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbSave.Enabled = false;
            this.tsbSave.Image = global::SelviBex.Properties.Resources.disk_blue;
            this.tsbSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbSave.Name = "tsbSave";
            this.tsbSave.Size = new System.Drawing.Size(23, 22);
            this.tsbSave.Text = "Save Private Information";
            this.tsbSave.Visible = false;
            this.tsbSave.Click += new System.EventHandler(this.tsbSave_Click);
            // 
            // tsbRefresh
            // 
            this.tsbRefresh.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbRefresh.Image = global::SelviBex.Properties.Resources.media_rewind;
            this.tsbRefresh.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbRefresh.Name = "tsbRefresh";
            this.tsbRefresh.Size = new System.Drawing.Size(23, 22);
            this.tsbRefresh.Text = "Reset";
            this.tsbRefresh.Click += new System.EventHandler(this.tsbRefresh_Click);
            // 
            // ucWebSiteV1
            // 
            this.ucWebSiteV1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucWebSiteV1.Location = new System.Drawing.Point(0, 0);
            this.ucWebSiteV1.Name = "ucWebSiteV1";
            this.ucWebSiteV1.Note = "";
            this.ucWebSiteV1.Settings = null;
            this.ucWebSiteV1.Size = new System.Drawing.Size(234, 137);
            this.ucWebSiteV1.TabIndex = 0;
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
            this.lvTemplate.Size = new System.Drawing.Size(492, 39);
            this.lvTemplate.TabIndex = 46;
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
            this.tsmHEdit.Image = global::SelviBex.Properties.Resources.form_green_edit;
            this.tsmHEdit.Name = "tsmHEdit";
            this.tsmHEdit.Size = new System.Drawing.Size(130, 22);
            this.tsmHEdit.Text = "Edit Header";
            this.tsmHEdit.Click += new System.EventHandler(this.tsmHEdit_Click);
            // 
            // templateStatusStrip1
            // 
            this.templateStatusStrip1.IsBusy = false;
            this.templateStatusStrip1.Location = new System.Drawing.Point(0, 320);
            this.templateStatusStrip1.Name = "templateStatusStrip1";
            this.templateStatusStrip1.Size = new System.Drawing.Size(492, 22);
            this.templateStatusStrip1.TabIndex = 47;
            this.templateStatusStrip1.Text = "templateStatusStrip1";
            // 
            // ucRunStatus1
            // 
            this.ucRunStatus1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.ucRunStatus1.Location = new System.Drawing.Point(0, 179);
            this.ucRunStatus1.Name = "ucRunStatus1";
            this.ucRunStatus1.RecordRequest = "";
            this.ucRunStatus1.RecordResponse = "";
            this.ucRunStatus1.RunStatus = "";
            this.ucRunStatus1.Size = new System.Drawing.Size(492, 141);
            this.ucRunStatus1.TabIndex = 48;
            // 
            // splitter1
            // 
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splitter1.Location = new System.Drawing.Point(0, 176);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(492, 3);
            this.splitter1.TabIndex = 49;
            this.splitter1.TabStop = false;
            // 
            // tsmViewRC
            // 
            this.tsmViewRC.Image = global::SelviBex.Properties.Resources.note_view;
            this.tsmViewRC.Name = "tsmViewRC";
            this.tsmViewRC.Size = new System.Drawing.Size(174, 22);
            this.tsmViewRC.Text = "View Return Content";
            this.tsmViewRC.Click += new System.EventHandler(this.tsmViewRC_Click);
            // 
            // WebSitePanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(492, 342);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.ucRunStatus1);
            this.Controls.Add(this.lvTemplate);
            this.Controls.Add(this.templateStatusStrip1);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "WebSitePanel";
            this.ShowHint = WeifenLuo.WinFormsUI.Docking.DockState.DockLeft;
            this.TabText = "Template Actor";
            this.Text = "Template Actor";
            this.Load += new System.EventHandler(this.WebSitePanel_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.WebSitePanel_FormClosing);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.cMenuTree.ResumeLayout(false);
            this.tsTemplate.ResumeLayout(false);
            this.tsTemplate.PerformLayout();
            this.cmsTemplate.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ContextMenuStrip cMenuTree;
        private System.Windows.Forms.ToolStripMenuItem tsbtRun;
        private System.Windows.Forms.ToolStripMenuItem tsbtStop;
        public System.Windows.Forms.ToolStrip tsTemplate;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.ToolStripButton tsbEdit;
        private System.Windows.Forms.ToolStripButton tsbSave;
        private System.Windows.Forms.ListView lvTemplate;
        private System.Windows.Forms.ColumnHeader chIsServer;
        private System.Windows.Forms.ColumnHeader chName;
        private System.Windows.Forms.ColumnHeader chDescription;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ContextMenuStrip cmsTemplate;
        private System.Windows.Forms.ToolStripMenuItem tsmHEdit;
        private SelviBex.TStatus.TemplateStatusStrip templateStatusStrip1;
        private System.Windows.Forms.ToolStripMenuItem tsmRunSilent;
        private SelviBex.WebSite.ucRunStatus ucRunStatus1;
        private System.Windows.Forms.Splitter splitter1;
        private SelviBex.WebSite.ucWebSiteV ucWebSiteV1;
        private System.Windows.Forms.ToolStripMenuItem tsmOpenInBrowser;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private WebSiteTreeView treeWebSites;
        private System.Windows.Forms.ToolStripMenuItem tsmViewRC;
        private System.Windows.Forms.ToolStripMenuItem checkToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tsmReload;
        private System.Windows.Forms.ToolStripButton tsbRefresh;


    }
}
