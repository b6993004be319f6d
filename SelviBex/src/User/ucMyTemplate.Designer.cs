namespace SelviBex.User
{
    partial class ucMyTemplate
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
            System.Windows.Forms.ListViewGroup listViewGroup1 = new System.Windows.Forms.ListViewGroup("My Local Template", System.Windows.Forms.HorizontalAlignment.Left);
            System.Windows.Forms.ListViewGroup listViewGroup2 = new System.Windows.Forms.ListViewGroup("My Server Template", System.Windows.Forms.HorizontalAlignment.Left);
            System.Windows.Forms.ListViewGroup listViewGroup3 = new System.Windows.Forms.ListViewGroup("My Linked Template", System.Windows.Forms.HorizontalAlignment.Left);
            System.Windows.Forms.ListViewGroup listViewGroup4 = new System.Windows.Forms.ListViewGroup("Others Shared Template", System.Windows.Forms.HorizontalAlignment.Left);
            this.lvTemplate = new System.Windows.Forms.ListView();
            this.chOwner = new System.Windows.Forms.ColumnHeader();
            this.chTName = new System.Windows.Forms.ColumnHeader();
            this.chPath = new System.Windows.Forms.ColumnHeader();
            this.chTDes = new System.Windows.Forms.ColumnHeader();
            this.chShareLevel = new System.Windows.Forms.ColumnHeader();
            this.chGrade = new System.Windows.Forms.ColumnHeader();
            this.chCreateDate = new System.Windows.Forms.ColumnHeader();
            this.chLastMD = new System.Windows.Forms.ColumnHeader();
            this.cmsTemplate = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmRefresh = new System.Windows.Forms.ToolStripMenuItem();
            this.tss2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmtNew = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmtDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmDelWithFile = new System.Windows.Forms.ToolStripMenuItem();
            this.tss1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmtEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmEditContent = new System.Windows.Forms.ToolStripMenuItem();
            this.tss3 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmImport = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmExport = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmCopy2Server = new System.Windows.Forms.ToolStripMenuItem();
            this.tss = new System.Windows.Forms.ToolStripSeparator();
            this.tsmLink = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmSync = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsTemplate.SuspendLayout();
            this.SuspendLayout();
            // 
            // lvTemplate
            // 
            this.lvTemplate.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lvTemplate.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chOwner,
            this.chTName,
            this.chPath,
            this.chTDes,
            this.chShareLevel,
            this.chGrade,
            this.chCreateDate,
            this.chLastMD});
            this.lvTemplate.ContextMenuStrip = this.cmsTemplate;
            this.lvTemplate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvTemplate.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.lvTemplate.FullRowSelect = true;
            listViewGroup1.Header = "My Local Template";
            listViewGroup1.Name = "lvgLocal";
            listViewGroup2.Header = "My Server Template";
            listViewGroup2.Name = "lvgServer";
            listViewGroup3.Header = "My Linked Template";
            listViewGroup3.Name = "lvgLinked";
            listViewGroup4.Header = "Others Shared Template";
            listViewGroup4.Name = "lvgFriend";
            this.lvTemplate.Groups.AddRange(new System.Windows.Forms.ListViewGroup[] {
            listViewGroup1,
            listViewGroup2,
            listViewGroup3,
            listViewGroup4});
            this.lvTemplate.HideSelection = false;
            this.lvTemplate.Location = new System.Drawing.Point(0, 0);
            this.lvTemplate.MultiSelect = false;
            this.lvTemplate.Name = "lvTemplate";
            this.lvTemplate.Size = new System.Drawing.Size(675, 334);
            this.lvTemplate.TabIndex = 6;
            this.lvTemplate.UseCompatibleStateImageBehavior = false;
            this.lvTemplate.View = System.Windows.Forms.View.Details;
            this.lvTemplate.SelectedIndexChanged += new System.EventHandler(this.lvTemplate_SelectedIndexChanged);
            this.lvTemplate.DoubleClick += new System.EventHandler(this.tsmtEdit_Click);
            this.lvTemplate.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvTemplate_ColumnClick);
            // 
            // chOwner
            // 
            this.chOwner.Text = "Owner";
            this.chOwner.Width = 80;
            // 
            // chTName
            // 
            this.chTName.Text = "Template Name";
            this.chTName.Width = 100;
            // 
            // chPath
            // 
            this.chPath.Text = "Template File";
            this.chPath.Width = 260;
            // 
            // chTDes
            // 
            this.chTDes.Text = "Description";
            this.chTDes.Width = 360;
            // 
            // chShareLevel
            // 
            this.chShareLevel.Text = "Share Level";
            this.chShareLevel.Width = 200;
            // 
            // chGrade
            // 
            this.chGrade.Text = "Grade";
            // 
            // chCreateDate
            // 
            this.chCreateDate.Text = "Create Date";
            this.chCreateDate.Width = 120;
            // 
            // chLastMD
            // 
            this.chLastMD.Text = "Last Modified Date";
            this.chLastMD.Width = 120;
            // 
            // cmsTemplate
            // 
            this.cmsTemplate.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.cmsTemplate.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmRefresh,
            this.tss2,
            this.tsmOpen,
            this.tsmtNew,
            this.tsmtDelete,
            this.tsmDelWithFile,
            this.tss1,
            this.tsmtEdit,
            this.tsmEditContent,
            this.tss3,
            this.tsmImport,
            this.tsmExport,
            this.tsmCopy2Server,
            this.tss,
            this.tsmLink,
            this.tsmSync});
            this.cmsTemplate.Name = "contextMenuStrip1";
            this.cmsTemplate.Size = new System.Drawing.Size(167, 314);
            this.cmsTemplate.Opening += new System.ComponentModel.CancelEventHandler(this.cmsTemplate_Opening);
            // 
            // tsmRefresh
            // 
            this.tsmRefresh.Image = global::SelviBex.Properties.Resources.refresh;
            this.tsmRefresh.Name = "tsmRefresh";
            this.tsmRefresh.Size = new System.Drawing.Size(166, 22);
            this.tsmRefresh.Text = "Refresh";
            this.tsmRefresh.ToolTipText = "Refresh ";
            this.tsmRefresh.Click += new System.EventHandler(this.tsmRefresh_Click);
            // 
            // tss2
            // 
            this.tss2.Name = "tss2";
            this.tss2.Size = new System.Drawing.Size(163, 6);
            // 
            // tsmOpen
            // 
            this.tsmOpen.Image = global::SelviBex.Properties.Resources.form_greenrun;
            this.tsmOpen.Name = "tsmOpen";
            this.tsmOpen.Size = new System.Drawing.Size(166, 22);
            this.tsmOpen.Text = "Open for Run";
            this.tsmOpen.ToolTipText = "Open template for runing";
            this.tsmOpen.Click += new System.EventHandler(this.tsmOpen_Click);
            // 
            // tsmtNew
            // 
            this.tsmtNew.Image = global::SelviBex.Properties.Resources.form_green_add;
            this.tsmtNew.Name = "tsmtNew";
            this.tsmtNew.Size = new System.Drawing.Size(166, 22);
            this.tsmtNew.Text = "New";
            this.tsmtNew.ToolTipText = "Create new template";
            this.tsmtNew.Click += new System.EventHandler(this.tsmtNew_Click);
            // 
            // tsmtDelete
            // 
            this.tsmtDelete.Image = global::SelviBex.Properties.Resources.form_green_delete;
            this.tsmtDelete.Name = "tsmtDelete";
            this.tsmtDelete.Size = new System.Drawing.Size(166, 22);
            this.tsmtDelete.Text = "Delete";
            this.tsmtDelete.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.tsmtDelete.ToolTipText = "Delete this template";
            this.tsmtDelete.Click += new System.EventHandler(this.tsmtDelete_Click);
            // 
            // tsmDelWithFile
            // 
            this.tsmDelWithFile.Image = global::SelviBex.Properties.Resources.document_delete;
            this.tsmDelWithFile.Name = "tsmDelWithFile";
            this.tsmDelWithFile.Size = new System.Drawing.Size(166, 22);
            this.tsmDelWithFile.Text = "Delete With File";
            this.tsmDelWithFile.ToolTipText = "Delete both this template and the template file. ";
            this.tsmDelWithFile.Click += new System.EventHandler(this.tsmDelWithFile_Click);
            // 
            // tss1
            // 
            this.tss1.Name = "tss1";
            this.tss1.Size = new System.Drawing.Size(163, 6);
            // 
            // tsmtEdit
            // 
            this.tsmtEdit.Image = global::SelviBex.Properties.Resources.form_green_edit;
            this.tsmtEdit.Name = "tsmtEdit";
            this.tsmtEdit.Size = new System.Drawing.Size(166, 22);
            this.tsmtEdit.Text = "Edit Header";
            this.tsmtEdit.ToolTipText = "Edit template header";
            this.tsmtEdit.Click += new System.EventHandler(this.tsmtEdit_Click);
            // 
            // tsmEditContent
            // 
            this.tsmEditContent.Image = global::SelviBex.Properties.Resources.row_edit;
            this.tsmEditContent.Name = "tsmEditContent";
            this.tsmEditContent.RightToLeftAutoMirrorImage = true;
            this.tsmEditContent.Size = new System.Drawing.Size(166, 22);
            this.tsmEditContent.Text = "View | Edit Body";
            this.tsmEditContent.ToolTipText = "View or Edit template content";
            this.tsmEditContent.Click += new System.EventHandler(this.tsmEditContent_Click);
            // 
            // tss3
            // 
            this.tss3.Name = "tss3";
            this.tss3.Size = new System.Drawing.Size(163, 6);
            // 
            // tsmImport
            // 
            this.tsmImport.Image = global::SelviBex.Properties.Resources.import1;
            this.tsmImport.Name = "tsmImport";
            this.tsmImport.Size = new System.Drawing.Size(166, 22);
            this.tsmImport.Text = "Import";
            this.tsmImport.ToolTipText = "Import template from file";
            this.tsmImport.Click += new System.EventHandler(this.tsmImport_Click);
            // 
            // tsmExport
            // 
            this.tsmExport.Image = global::SelviBex.Properties.Resources.export1;
            this.tsmExport.Name = "tsmExport";
            this.tsmExport.Size = new System.Drawing.Size(166, 22);
            this.tsmExport.Text = "Export";
            this.tsmExport.ToolTipText = "Export template to file";
            this.tsmExport.Click += new System.EventHandler(this.tsmExport_Click);
            // 
            // tsmCopy2Server
            // 
            this.tsmCopy2Server.Image = global::SelviBex.Properties.Resources.copy;
            this.tsmCopy2Server.Name = "tsmCopy2Server";
            this.tsmCopy2Server.Size = new System.Drawing.Size(166, 22);
            this.tsmCopy2Server.Text = "Copy To Server";
            this.tsmCopy2Server.ToolTipText = "Copy this template to server";
            this.tsmCopy2Server.Click += new System.EventHandler(this.tsmCopy2Server_Click);
            // 
            // tss
            // 
            this.tss.Name = "tss";
            this.tss.Size = new System.Drawing.Size(163, 6);
            // 
            // tsmLink
            // 
            this.tsmLink.Image = global::SelviBex.Properties.Resources.graph_edge_curved;
            this.tsmLink.Name = "tsmLink";
            this.tsmLink.Size = new System.Drawing.Size(166, 22);
            this.tsmLink.Text = "Link";
            this.tsmLink.ToolTipText = "Link other\'s template";
            this.tsmLink.Click += new System.EventHandler(this.tsmLink_Click);
            // 
            // tsmSync
            // 
            this.tsmSync.Image = global::SelviBex.Properties.Resources.graph_edge_directed;
            this.tsmSync.Name = "tsmSync";
            this.tsmSync.Size = new System.Drawing.Size(166, 22);
            this.tsmSync.Text = "Sync";
            this.tsmSync.ToolTipText = "Sync template from original template";
            this.tsmSync.Click += new System.EventHandler(this.tsmSync_Click);
            // 
            // ucMyTemplate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lvTemplate);
            this.Name = "ucMyTemplate";
            this.Size = new System.Drawing.Size(675, 334);
            this.Load += new System.EventHandler(this.ucMyTemplate_Load);
            this.cmsTemplate.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ListView lvTemplate;
        private System.Windows.Forms.ColumnHeader chOwner;
        private System.Windows.Forms.ColumnHeader chTName;
        private System.Windows.Forms.ColumnHeader chPath;
        private System.Windows.Forms.ColumnHeader chTDes;
        private System.Windows.Forms.ColumnHeader chCreateDate;
        private System.Windows.Forms.ColumnHeader chLastMD;
        private System.Windows.Forms.ColumnHeader chShareLevel;
        private System.Windows.Forms.ContextMenuStrip cmsTemplate;
        private System.Windows.Forms.ToolStripMenuItem tsmRefresh;
        private System.Windows.Forms.ToolStripSeparator tss2;
        private System.Windows.Forms.ToolStripMenuItem tsmOpen;
        private System.Windows.Forms.ToolStripMenuItem tsmtNew;
        private System.Windows.Forms.ToolStripMenuItem tsmtDelete;
        private System.Windows.Forms.ToolStripSeparator tss1;
        private System.Windows.Forms.ToolStripMenuItem tsmtEdit;
        private System.Windows.Forms.ToolStripMenuItem tsmEditContent;
        private System.Windows.Forms.ToolStripSeparator tss;
        private System.Windows.Forms.ToolStripMenuItem tsmLink;
        private System.Windows.Forms.ToolStripMenuItem tsmSync;
        private System.Windows.Forms.ToolStripSeparator tss3;
        private System.Windows.Forms.ToolStripMenuItem tsmImport;
        private System.Windows.Forms.ToolStripMenuItem tsmExport;
        private System.Windows.Forms.ToolStripMenuItem tsmCopy2Server;
        private System.Windows.Forms.ToolStripMenuItem tsmDelWithFile;
        private System.Windows.Forms.ColumnHeader chGrade;


    }
}
