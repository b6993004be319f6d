namespace SelviBex.User
{
    partial class ucServerTemplate
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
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
            this.tsmReFetch = new System.Windows.Forms.ToolStripMenuItem();
            this.tss0 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmtDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmLink = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmSync = new System.Windows.Forms.ToolStripMenuItem();
            this.ucPage1 = new SelviBex.ucPage();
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
            this.lvTemplate.Location = new System.Drawing.Point(0, 0);
            this.lvTemplate.MultiSelect = false;
            this.lvTemplate.Name = "lvTemplate";
            this.lvTemplate.Size = new System.Drawing.Size(679, 360);
            this.lvTemplate.TabIndex = 6;
            this.lvTemplate.UseCompatibleStateImageBehavior = false;
            this.lvTemplate.View = System.Windows.Forms.View.Details;
            this.lvTemplate.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvTemplate_ColumnClick);
            // 
            // chOwner
            // 
            this.chOwner.Text = "Owner";
            // 
            // chTName
            // 
            this.chTName.Text = "Template Name";
            this.chTName.Width = 100;
            // 
            // chPath
            // 
            this.chPath.Text = "Template File";
            this.chPath.Width = 200;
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
            this.cmsTemplate.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmsTemplate.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmReFetch,
            this.tss0,
            this.tsmtDelete,
            this.tsmLink,
            this.tsmSync});
            this.cmsTemplate.Name = "contextMenuStrip1";
            this.cmsTemplate.Size = new System.Drawing.Size(113, 98);
            this.cmsTemplate.Opening += new System.ComponentModel.CancelEventHandler(this.cmsTemplate_Opening);
            // 
            // tsmReFetch
            // 
            this.tsmReFetch.Image = global::SelviBex.Properties.Resources.recycle;
            this.tsmReFetch.Name = "tsmReFetch";
            this.tsmReFetch.Size = new System.Drawing.Size(112, 22);
            this.tsmReFetch.Text = "Refetch";
            this.tsmReFetch.ToolTipText = "Refetch";
            this.tsmReFetch.Click += new System.EventHandler(this.tsmRefresh_Click);
            // 
            // tss0
            // 
            this.tss0.Name = "tss0";
            this.tss0.Size = new System.Drawing.Size(109, 6);
            // 
            // tsmtDelete
            // 
            this.tsmtDelete.Image = global::SelviBex.Properties.Resources.form_green_delete;
            this.tsmtDelete.Name = "tsmtDelete";
            this.tsmtDelete.Size = new System.Drawing.Size(112, 22);
            this.tsmtDelete.Text = "Delete";
            this.tsmtDelete.ToolTipText = "Delete this template";
            this.tsmtDelete.Click += new System.EventHandler(this.tsmtDelete_Click);
            // 
            // tsmLink
            // 
            this.tsmLink.Image = global::SelviBex.Properties.Resources.graph_edge_curved;
            this.tsmLink.Name = "tsmLink";
            this.tsmLink.Size = new System.Drawing.Size(112, 22);
            this.tsmLink.Text = "Link";
            this.tsmLink.ToolTipText = "Link other\'s template";
            this.tsmLink.Click += new System.EventHandler(this.tsmLink_Click);
            // 
            // tsmSync
            // 
            this.tsmSync.Image = global::SelviBex.Properties.Resources.graph_edge_directed;
            this.tsmSync.Name = "tsmSync";
            this.tsmSync.Size = new System.Drawing.Size(112, 22);
            this.tsmSync.Text = "Sync";
            this.tsmSync.ToolTipText = "Sync template from the original template";
            this.tsmSync.Click += new System.EventHandler(this.tsmSync_Click);
            // 
            // ucPage1
            // 
            this.ucPage1.Count = 0;
            this.ucPage1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.ucPage1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ucPage1.GoIndex = 0;
            this.ucPage1.Location = new System.Drawing.Point(0, 360);
            this.ucPage1.Name = "ucPage1";
            this.ucPage1.PageCount = 0;
            this.ucPage1.PageIndex = 1;
            this.ucPage1.PageSize = 2;
            this.ucPage1.Size = new System.Drawing.Size(679, 14);
            this.ucPage1.TabIndex = 7;
            // 
            // ucServerTemplate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lvTemplate);
            this.Controls.Add(this.ucPage1);
            this.Name = "ucServerTemplate";
            this.Size = new System.Drawing.Size(679, 374);
            this.Load += new System.EventHandler(this.ucServerTemplate_Load);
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
        private System.Windows.Forms.ToolStripMenuItem tsmtDelete;
        private System.Windows.Forms.ToolStripMenuItem tsmLink;
        private System.Windows.Forms.ToolStripMenuItem tsmSync;
        private System.Windows.Forms.ToolStripSeparator tss0;
        private System.Windows.Forms.ToolStripMenuItem tsmReFetch;
        private ucPage ucPage1;
        private System.Windows.Forms.ColumnHeader chGrade;
    }
}
