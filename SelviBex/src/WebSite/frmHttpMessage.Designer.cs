namespace SelviBex.WebSite
{
    partial class frmHttpMessage
    {
        private System.ComponentModel.IContainer components;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmHttpMessage));
            this.txtRequest = new System.Windows.Forms.RichTextBox();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.lstRequest = new System.Windows.Forms.ListView();
            this.chId = new System.Windows.Forms.ColumnHeader();
            this.chRType = new System.Windows.Forms.ColumnHeader();
            this.chUrl = new System.Windows.Forms.ColumnHeader();
            this.chMethod = new System.Windows.Forms.ColumnHeader();
            this.chReferer = new System.Windows.Forms.ColumnHeader();
            this.chPostData = new System.Windows.Forms.ColumnHeader();
            this.chCode = new System.Windows.Forms.ColumnHeader();
            this.chType = new System.Windows.Forms.ColumnHeader();
            this.chCLen = new System.Windows.Forms.ColumnHeader();
            this.cmsRecord = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tsbStart = new System.Windows.Forms.ToolStripButton();
            this.tsbStop = new System.Windows.Forms.ToolStripButton();
            this.tsbClear = new System.Windows.Forms.ToolStripButton();
            this.chkMarkupFR = new SelviBex.Services.ToolStripCheckedBox();
            this.chkAutoscroll = new SelviBex.Services.ToolStripCheckedBox();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbRecordOptions = new System.Windows.Forms.ToolStripButton();
            this.tsbIEOptions = new System.Windows.Forms.ToolStripButton();
            this.txtResponse = new System.Windows.Forms.RichTextBox();
            this.tabHttpMessages = new System.Windows.Forms.TabControl();
            this.tabRequest = new System.Windows.Forms.TabPage();
            this.tabResponse = new System.Windows.Forms.TabPage();
            this.tabHtmlText = new System.Windows.Forms.TabPage();
            this.txtSource = new System.Windows.Forms.RichTextBox();
            this.cmsHtmlText = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmViewInBrowser = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmLinks = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmPlainText = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsFile = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmSaveAs = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.imgResponse = new System.Windows.Forms.PictureBox();
            this.cmsRecord.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.tabHttpMessages.SuspendLayout();
            this.tabRequest.SuspendLayout();
            this.tabResponse.SuspendLayout();
            this.tabHtmlText.SuspendLayout();
            this.cmsHtmlText.SuspendLayout();
            this.cmsFile.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imgResponse)).BeginInit();
            this.SuspendLayout();
            // 
            // txtRequest
            // 
            this.txtRequest.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtRequest.DetectUrls = false;
            this.txtRequest.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtRequest.Location = new System.Drawing.Point(3, 3);
            this.txtRequest.Name = "txtRequest";
            this.txtRequest.Size = new System.Drawing.Size(873, 101);
            this.txtRequest.TabIndex = 29;
            this.txtRequest.Text = "";
            // 
            // splitter1
            // 
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter1.Location = new System.Drawing.Point(0, 112);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(887, 3);
            this.splitter1.TabIndex = 30;
            this.splitter1.TabStop = false;
            // 
            // lstRequest
            // 
            this.lstRequest.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chId,
            this.chRType,
            this.chUrl,
            this.chMethod,
            this.chReferer,
            this.chPostData,
            this.chCode,
            this.chType,
            this.chCLen});
            this.lstRequest.ContextMenuStrip = this.cmsRecord;
            this.lstRequest.Dock = System.Windows.Forms.DockStyle.Top;
            this.lstRequest.FullRowSelect = true;
            this.lstRequest.HideSelection = false;
            this.lstRequest.Location = new System.Drawing.Point(0, 25);
            this.lstRequest.Name = "lstRequest";
            this.lstRequest.Size = new System.Drawing.Size(887, 87);
            this.lstRequest.TabIndex = 44;
            this.lstRequest.UseCompatibleStateImageBehavior = false;
            this.lstRequest.View = System.Windows.Forms.View.Details;
            this.lstRequest.SelectedIndexChanged += new System.EventHandler(this.lstRequest_SelectedIndexChanged);
            this.lstRequest.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.lstRequest_ItemDrag);
            // 
            // chId
            // 
            this.chId.Text = "Record ID";
            // 
            // chRType
            // 
            this.chRType.Text = "Rquest Type";
            this.chRType.Width = 91;
            // 
            // chUrl
            // 
            this.chUrl.Text = "Url";
            this.chUrl.Width = 250;
            // 
            // chMethod
            // 
            this.chMethod.Text = "Method";
            // 
            // chReferer
            // 
            this.chReferer.Text = "Referer";
            this.chReferer.Width = 250;
            // 
            // chPostData
            // 
            this.chPostData.Text = "PostData";
            this.chPostData.Width = 300;
            // 
            // chCode
            // 
            this.chCode.Text = "Status";
            this.chCode.Width = 120;
            // 
            // chType
            // 
            this.chType.Text = "Content Type";
            this.chType.Width = 100;
            // 
            // chCLen
            // 
            this.chCLen.Text = "Content Length";
            this.chCLen.Width = 100;
            // 
            // cmsRecord
            // 
            this.cmsRecord.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmDelete});
            this.cmsRecord.Name = "contextMenuStrip1";
            this.cmsRecord.Size = new System.Drawing.Size(148, 26);
            this.cmsRecord.Opening += new System.ComponentModel.CancelEventHandler(this.cmsRecord_Opening);
            // 
            // tsmDelete
            // 
            this.tsmDelete.Image = global::SelviBex.Properties.Resources.bookmark_delete;
            this.tsmDelete.Name = "tsmDelete";
            this.tsmDelete.Size = new System.Drawing.Size(147, 22);
            this.tsmDelete.Text = "Delete Record";
            this.tsmDelete.ToolTipText = "Delete selected Record";
            this.tsmDelete.Click += new System.EventHandler(this.tsmDelete_Click);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbStart,
            this.tsbStop,
            this.tsbClear,
            this.chkMarkupFR,
            this.chkAutoscroll,
            this.toolStripSeparator1,
            this.tsbRecordOptions,
            this.tsbIEOptions});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(887, 25);
            this.toolStrip1.TabIndex = 45;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // tsbStart
            // 
            this.tsbStart.Enabled = false;
            this.tsbStart.Image = global::SelviBex.Properties.Resources.cd_run;
            this.tsbStart.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbStart.Name = "tsbStart";
            this.tsbStart.Size = new System.Drawing.Size(51, 22);
            this.tsbStart.Text = "Start";
            this.tsbStart.Click += new System.EventHandler(this.tsbStart_Click);
            // 
            // tsbStop
            // 
            this.tsbStop.CheckOnClick = true;
            this.tsbStop.Image = global::SelviBex.Properties.Resources.cd_stop;
            this.tsbStop.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbStop.Name = "tsbStop";
            this.tsbStop.Size = new System.Drawing.Size(51, 22);
            this.tsbStop.Text = "Stop";
            this.tsbStop.Click += new System.EventHandler(this.tsbStop_Click);
            // 
            // tsbClear
            // 
            this.tsbClear.Image = global::SelviBex.Properties.Resources.document_delete;
            this.tsbClear.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbClear.Name = "tsbClear";
            this.tsbClear.Size = new System.Drawing.Size(99, 22);
            this.tsbClear.Text = "Clear Records";
            this.tsbClear.Click += new System.EventHandler(this.tsbClear_Click);
            // 
            // chkMarkupFR
            // 
            this.chkMarkupFR.BackColor = System.Drawing.Color.Transparent;
            this.chkMarkupFR.CheckBoxStrip.AccessibleName = "chkMarkupFR";
            this.chkMarkupFR.CheckBoxStrip.BackColor = System.Drawing.Color.Transparent;
            this.chkMarkupFR.CheckBoxStrip.Checked = true;
            this.chkMarkupFR.CheckBoxStrip.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkMarkupFR.CheckBoxStrip.Location = new System.Drawing.Point(210, 1);
            this.chkMarkupFR.CheckBoxStrip.Name = "chkMarkupFR";
            this.chkMarkupFR.CheckBoxStrip.Size = new System.Drawing.Size(134, 22);
            this.chkMarkupFR.CheckBoxStrip.TabIndex = 2;
            this.chkMarkupFR.CheckBoxStrip.Text = "Markup Next Record";
            this.chkMarkupFR.CheckBoxStrip.UseVisualStyleBackColor = false;
            this.chkMarkupFR.Name = "chkMarkupFR";
            this.chkMarkupFR.Size = new System.Drawing.Size(134, 22);
            this.chkMarkupFR.Text = "Markup Next Record";
            // 
            // chkAutoscroll
            // 
            this.chkAutoscroll.BackColor = System.Drawing.Color.Transparent;
            this.chkAutoscroll.CheckBoxStrip.AccessibleName = "chkAutoscroll";
            this.chkAutoscroll.CheckBoxStrip.BackColor = System.Drawing.Color.Transparent;
            this.chkAutoscroll.CheckBoxStrip.Checked = true;
            this.chkAutoscroll.CheckBoxStrip.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkAutoscroll.CheckBoxStrip.Location = new System.Drawing.Point(344, 1);
            this.chkAutoscroll.CheckBoxStrip.Name = "chkAutoscroll";
            this.chkAutoscroll.CheckBoxStrip.Size = new System.Drawing.Size(80, 22);
            this.chkAutoscroll.CheckBoxStrip.TabIndex = 1;
            this.chkAutoscroll.CheckBoxStrip.Text = "Autoscroll";
            this.chkAutoscroll.CheckBoxStrip.UseVisualStyleBackColor = false;
            this.chkAutoscroll.Name = "chkAutoscroll";
            this.chkAutoscroll.Size = new System.Drawing.Size(80, 22);
            this.chkAutoscroll.Text = "Autoscroll";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // tsbRecordOptions
            // 
            this.tsbRecordOptions.Image = global::SelviBex.Properties.Resources.cd_burn;
            this.tsbRecordOptions.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbRecordOptions.Name = "tsbRecordOptions";
            this.tsbRecordOptions.Size = new System.Drawing.Size(109, 22);
            this.tsbRecordOptions.Text = "Record Options";
            this.tsbRecordOptions.Click += new System.EventHandler(this.tsbRecordOptions_Click);
            // 
            // tsbIEOptions
            // 
            this.tsbIEOptions.Image = global::SelviBex.Properties.Resources.signpost;
            this.tsbIEOptions.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbIEOptions.Name = "tsbIEOptions";
            this.tsbIEOptions.Size = new System.Drawing.Size(81, 22);
            this.tsbIEOptions.Text = "IE Options";
            this.tsbIEOptions.Click += new System.EventHandler(this.tsbIEOptions_Click);
            // 
            // txtResponse
            // 
            this.txtResponse.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtResponse.DetectUrls = false;
            this.txtResponse.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtResponse.Location = new System.Drawing.Point(3, 3);
            this.txtResponse.Name = "txtResponse";
            this.txtResponse.Size = new System.Drawing.Size(873, 101);
            this.txtResponse.TabIndex = 47;
            this.txtResponse.Text = "";
            // 
            // tabHttpMessages
            // 
            this.tabHttpMessages.Controls.Add(this.tabRequest);
            this.tabHttpMessages.Controls.Add(this.tabResponse);
            this.tabHttpMessages.Controls.Add(this.tabHtmlText);
            this.tabHttpMessages.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabHttpMessages.Location = new System.Drawing.Point(0, 115);
            this.tabHttpMessages.Name = "tabHttpMessages";
            this.tabHttpMessages.SelectedIndex = 0;
            this.tabHttpMessages.Size = new System.Drawing.Size(887, 133);
            this.tabHttpMessages.TabIndex = 48;
            // 
            // tabRequest
            // 
            this.tabRequest.Controls.Add(this.txtRequest);
            this.tabRequest.Location = new System.Drawing.Point(4, 22);
            this.tabRequest.Name = "tabRequest";
            this.tabRequest.Padding = new System.Windows.Forms.Padding(3);
            this.tabRequest.Size = new System.Drawing.Size(879, 107);
            this.tabRequest.TabIndex = 0;
            this.tabRequest.Text = "Request";
            this.tabRequest.UseVisualStyleBackColor = true;
            // 
            // tabResponse
            // 
            this.tabResponse.Controls.Add(this.txtResponse);
            this.tabResponse.Location = new System.Drawing.Point(4, 22);
            this.tabResponse.Name = "tabResponse";
            this.tabResponse.Padding = new System.Windows.Forms.Padding(3);
            this.tabResponse.Size = new System.Drawing.Size(879, 107);
            this.tabResponse.TabIndex = 1;
            this.tabResponse.Text = "Response";
            this.tabResponse.UseVisualStyleBackColor = true;
            // 
            // tabHtmlText
            // 
            this.tabHtmlText.Controls.Add(this.txtSource);
            this.tabHtmlText.Controls.Add(this.imgResponse);
            this.tabHtmlText.Location = new System.Drawing.Point(4, 22);
            this.tabHtmlText.Name = "tabHtmlText";
            this.tabHtmlText.Padding = new System.Windows.Forms.Padding(3);
            this.tabHtmlText.Size = new System.Drawing.Size(879, 107);
            this.tabHtmlText.TabIndex = 2;
            this.tabHtmlText.Text = "Return Content";
            this.tabHtmlText.UseVisualStyleBackColor = true;
            // 
            // txtSource
            // 
            this.txtSource.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtSource.ContextMenuStrip = this.cmsHtmlText;
            this.txtSource.DetectUrls = false;
            this.txtSource.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtSource.Location = new System.Drawing.Point(3, 3);
            this.txtSource.Name = "txtSource";
            this.txtSource.Size = new System.Drawing.Size(873, 101);
            this.txtSource.TabIndex = 48;
            this.txtSource.Text = "";
            // 
            // cmsHtmlText
            // 
            this.cmsHtmlText.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmViewInBrowser,
            this.tsmLinks,
            this.tsmPlainText});
            this.cmsHtmlText.Name = "cmsHtmlText";
            this.cmsHtmlText.Size = new System.Drawing.Size(145, 70);
            // 
            // cmsFile
            // 
            this.cmsFile.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmSaveAs,
            this.tsmOpen});
            this.cmsFile.Name = "cmsFile";
            this.cmsFile.Size = new System.Drawing.Size(145, 48);
            this.cmsFile.Opening += new System.ComponentModel.CancelEventHandler(this.cmsFile_Opening);
            // 
            // tsmViewInBrowser
            // 
            this.tsmViewInBrowser.Image = global::SelviBex.Properties.Resources.earth_view;
            this.tsmViewInBrowser.Name = "tsmViewInBrowser";
            this.tsmViewInBrowser.Size = new System.Drawing.Size(144, 22);
            this.tsmViewInBrowser.Text = "Browser View";
            this.tsmViewInBrowser.Click += new System.EventHandler(this.tsmViewInBrowser_Click);
            // 
            // tsmLinks
            // 
            this.tsmLinks.Image = global::SelviBex.Properties.Resources.link_view;
            this.tsmLinks.Name = "tsmLinks";
            this.tsmLinks.Size = new System.Drawing.Size(144, 22);
            this.tsmLinks.Text = "Url Links";
            this.tsmLinks.Click += new System.EventHandler(this.tsmLinks_Click);
            // 
            // tsmPlainText
            // 
            this.tsmPlainText.Image = global::SelviBex.Properties.Resources.document;
            this.tsmPlainText.Name = "tsmPlainText";
            this.tsmPlainText.Size = new System.Drawing.Size(144, 22);
            this.tsmPlainText.Text = "Plain Text";
            this.tsmPlainText.Click += new System.EventHandler(this.tsmPlainText_Click);
            // 
            // tsmSaveAs
            // 
            this.tsmSaveAs.Image = global::SelviBex.Properties.Resources.save_as;
            this.tsmSaveAs.Name = "tsmSaveAs";
            this.tsmSaveAs.Size = new System.Drawing.Size(144, 22);
            this.tsmSaveAs.Text = "Save As";
            this.tsmSaveAs.Click += new System.EventHandler(this.tsmSaveAs_Click);
            // 
            // tsmOpen
            // 
            this.tsmOpen.Image = global::SelviBex.Properties.Resources.folder_blue;
            this.tsmOpen.Name = "tsmOpen";
            this.tsmOpen.Size = new System.Drawing.Size(144, 22);
            this.tsmOpen.Text = "Open";
            this.tsmOpen.Click += new System.EventHandler(this.tsmOpen_Click);
            // 
            // imgResponse
            // 
            this.imgResponse.ContextMenuStrip = this.cmsFile;
            this.imgResponse.Dock = System.Windows.Forms.DockStyle.Fill;
            this.imgResponse.Location = new System.Drawing.Point(3, 3);
            this.imgResponse.Name = "imgResponse";
            this.imgResponse.Size = new System.Drawing.Size(873, 101);
            this.imgResponse.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.imgResponse.TabIndex = 49;
            this.imgResponse.TabStop = false;
            // 
            // frmHttpMessage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(887, 248);
            this.Controls.Add(this.tabHttpMessages);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.lstRequest);
            this.Controls.Add(this.toolStrip1);
            this.DockAreas = ((WeifenLuo.WinFormsUI.Docking.DockAreas)(((((WeifenLuo.WinFormsUI.Docking.DockAreas.Float | WeifenLuo.WinFormsUI.Docking.DockAreas.DockLeft)
            | WeifenLuo.WinFormsUI.Docking.DockAreas.DockRight)
            | WeifenLuo.WinFormsUI.Docking.DockAreas.DockTop)
            | WeifenLuo.WinFormsUI.Docking.DockAreas.DockBottom)));
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.HideOnClose = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmHttpMessage";
            this.ShowHint = WeifenLuo.WinFormsUI.Docking.DockState.DockBottom;
            this.TabText = "Http Message Recorder";
            this.Text = "Http Message Recorder";
            this.Load += new System.EventHandler(this.frmHttpMessage_Load);
            this.cmsRecord.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.tabHttpMessages.ResumeLayout(false);
            this.tabRequest.ResumeLayout(false);
            this.tabResponse.ResumeLayout(false);
            this.tabHtmlText.ResumeLayout(false);
            this.cmsHtmlText.ResumeLayout(false);
            this.cmsFile.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.imgResponse)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.RichTextBox txtRequest;
        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.ListView lstRequest;
        private System.Windows.Forms.ColumnHeader chId;
        private System.Windows.Forms.ColumnHeader chUrl;
        private System.Windows.Forms.ColumnHeader chMethod;
        private System.Windows.Forms.ColumnHeader chPostData;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.RichTextBox txtResponse;
        private System.Windows.Forms.ToolStripButton tsbRecordOptions;
        private System.Windows.Forms.ToolStripButton tsbClear;
        private System.Windows.Forms.ColumnHeader chCode;
        private System.Windows.Forms.ContextMenuStrip cmsRecord;
        private System.Windows.Forms.ToolStripButton tsbIEOptions;
        private System.Windows.Forms.ToolStripButton tsbStart;
        private System.Windows.Forms.ToolStripButton tsbStop;
        private System.Windows.Forms.ColumnHeader chType;
        private System.Windows.Forms.ColumnHeader chCLen;
        private System.Windows.Forms.ColumnHeader chRType;
        private System.Windows.Forms.TabControl tabHttpMessages;
        private System.Windows.Forms.TabPage tabRequest;
        private System.Windows.Forms.TabPage tabResponse;
        private System.Windows.Forms.TabPage tabHtmlText;
        private System.Windows.Forms.RichTextBox txtSource;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private SelviBex.Services.ToolStripCheckedBox chkAutoscroll;
        private SelviBex.Services.ToolStripCheckedBox chkMarkupFR;
        private System.Windows.Forms.PictureBox imgResponse;
        private System.Windows.Forms.ContextMenuStrip cmsHtmlText;
        private System.Windows.Forms.ToolStripMenuItem tsmViewInBrowser;
        private System.Windows.Forms.ToolStripMenuItem tsmLinks;
        private System.Windows.Forms.ToolStripMenuItem tsmPlainText;
        private System.Windows.Forms.ContextMenuStrip cmsFile;
        private System.Windows.Forms.ToolStripMenuItem tsmSaveAs;
        private System.Windows.Forms.ToolStripMenuItem tsmOpen;
        private System.Windows.Forms.ToolStripMenuItem tsmDelete;
        private System.Windows.Forms.ColumnHeader chReferer;
    }
}
