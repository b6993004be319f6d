namespace SelviBex.Download.Editor.CodeEditor {
	partial class CodeForm {
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CodeForm));
			System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("Url");
			System.Windows.Forms.TreeNode treeNode2 = new System.Windows.Forms.TreeNode("Url");
			System.Windows.Forms.TreeNode treeNode3 = new System.Windows.Forms.TreeNode("Reference", new System.Windows.Forms.TreeNode[] {
            treeNode2});
			System.Windows.Forms.TreeNode treeNode4 = new System.Windows.Forms.TreeNode("Page", new System.Windows.Forms.TreeNode[] {
            treeNode1,
            treeNode3});
			System.Windows.Forms.TreeNode treeNode5 = new System.Windows.Forms.TreeNode("Url");
			System.Windows.Forms.TreeNode treeNode6 = new System.Windows.Forms.TreeNode("Url");
			System.Windows.Forms.TreeNode treeNode7 = new System.Windows.Forms.TreeNode("Reference", new System.Windows.Forms.TreeNode[] {
            treeNode6});
			System.Windows.Forms.TreeNode treeNode8 = new System.Windows.Forms.TreeNode("Page", new System.Windows.Forms.TreeNode[] {
            treeNode5,
            treeNode7});
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.treeCodeIntelli = new System.Windows.Forms.TreeView();
			this.textBoxTooltip = new System.Windows.Forms.TextBox();
			this.splitter3 = new System.Windows.Forms.Splitter();
			this.txtCustomerNamespace = new SelviBex.Editor.ISTextEditor();
			this.cmsReference = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.tsmAddReference = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmAddCRef = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmDeleteRef = new System.Windows.Forms.ToolStripMenuItem();
			this.listBox1 = new SelviBex.Intellisense.GListBox(this.components);
			this.txtCustomerCode = new SelviBex.Editor.ISTextEditor();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.txtFunction = new SelviBex.Editor.ISTextEditor();
			this.tabHeader = new System.Windows.Forms.TabControl();
			this.tabNameSpace = new System.Windows.Forms.TabPage();
			this.tabReference = new System.Windows.Forms.TabPage();
			this.lvReference = new System.Windows.Forms.ListView();
			this.chComponent = new System.Windows.Forms.ColumnHeader();
			this.chVersion = new System.Windows.Forms.ColumnHeader();
			this.chFullName = new System.Windows.Forms.ColumnHeader();
			this.gbCode = new System.Windows.Forms.GroupBox();
			this.treeNameSpace = new System.Windows.Forms.TreeView();
			this.gbFunction = new System.Windows.Forms.GroupBox();
			this.cmsReference.SuspendLayout();
			this.tabHeader.SuspendLayout();
			this.tabNameSpace.SuspendLayout();
			this.tabReference.SuspendLayout();
			this.gbCode.SuspendLayout();
			this.gbFunction.SuspendLayout();
			this.SuspendLayout();
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Lime;
			this.imageList1.Images.SetKeyName(0, "");
			this.imageList1.Images.SetKeyName(1, "");
			this.imageList1.Images.SetKeyName(2, "");
			this.imageList1.Images.SetKeyName(3, "");
			this.imageList1.Images.SetKeyName(4, "");
			// 
			// treeCodeIntelli
			// 
			this.treeCodeIntelli.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.treeCodeIntelli.Location = new System.Drawing.Point(411, 143);
			this.treeCodeIntelli.Name = "treeCodeIntelli";
			treeNode1.Name = "Url";
			treeNode1.Text = "Url";
			treeNode2.Name = "Url";
			treeNode2.Text = "Url";
			treeNode3.Name = "Reference";
			treeNode3.Text = "Reference";
			treeNode4.Name = "Page";
			treeNode4.Text = "Page";
			this.treeCodeIntelli.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode4});
			this.treeCodeIntelli.PathSeparator = ".";
			this.treeCodeIntelli.Size = new System.Drawing.Size(195, 221);
			this.treeCodeIntelli.TabIndex = 7;
			this.treeCodeIntelli.TabStop = false;
			this.treeCodeIntelli.Visible = false;
			// 
			// textBoxTooltip
			// 
			this.textBoxTooltip.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(225)))));
			this.textBoxTooltip.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.textBoxTooltip.Location = new System.Drawing.Point(420, 74);
			this.textBoxTooltip.Multiline = true;
			this.textBoxTooltip.Name = "textBoxTooltip";
			this.textBoxTooltip.ReadOnly = true;
			this.textBoxTooltip.Size = new System.Drawing.Size(104, 23);
			this.textBoxTooltip.TabIndex = 10;
			this.textBoxTooltip.TabStop = false;
			this.textBoxTooltip.Visible = false;
			// 
			// splitter3
			// 
			this.splitter3.Dock = System.Windows.Forms.DockStyle.Top;
			this.splitter3.Location = new System.Drawing.Point(0, 143);
			this.splitter3.Name = "splitter3";
			this.splitter3.Size = new System.Drawing.Size(674, 3);
			this.splitter3.TabIndex = 14;
			this.splitter3.TabStop = false;
			// 
			// txtCustomerNamespace
			// 
			this.txtCustomerNamespace.ContextMenuStrip = this.cmsReference;
			this.txtCustomerNamespace.Dock = System.Windows.Forms.DockStyle.Fill;
			this.txtCustomerNamespace.DocumentReadOnly = false;
			this.txtCustomerNamespace.EditText = "";
			this.txtCustomerNamespace.Encoding = ((System.Text.Encoding)(resources.GetObject("txtCustomerNamespace.Encoding")));
			this.txtCustomerNamespace.IsReadOnly = false;
			this.txtCustomerNamespace.Location = new System.Drawing.Point(3, 3);
			this.txtCustomerNamespace.Name = "txtCustomerNamespace";
			this.txtCustomerNamespace.ShowEOLMarkers = false;
			this.txtCustomerNamespace.ShowInvalidLines = false;
			this.txtCustomerNamespace.ShowLineNumbers = false;
			this.txtCustomerNamespace.ShowMatchingBracket = false;
			this.txtCustomerNamespace.ShowSpaces = true;
			this.txtCustomerNamespace.ShowTabs = true;
			this.txtCustomerNamespace.ShowVRuler = true;
			this.txtCustomerNamespace.Size = new System.Drawing.Size(660, 111);
			this.txtCustomerNamespace.TabIndex = 0;
			this.txtCustomerNamespace.TabStop = false;
			this.txtCustomerNamespace.TextChanged += new System.EventHandler(this.txtCustomerCode_TextChanged);
			this.txtCustomerNamespace.EditTextChanged += new System.EventHandler(this.txtCustomerCode_TextChanged);
			// 
			// cmsReference
			// 
			this.cmsReference.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cmsReference.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmAddReference,
            this.tsmAddCRef,
            this.tsmDeleteRef});
			this.cmsReference.Name = "cmsReference";
			this.cmsReference.Size = new System.Drawing.Size(196, 70);
			this.cmsReference.Opening += new System.ComponentModel.CancelEventHandler(this.cmsReference_Opening);
			// 
			// tsmAddReference
			// 
			this.tsmAddReference.Image = global::SelviBex.Download.Properties.Resources.cubes_blue_add;
			this.tsmAddReference.Name = "tsmAddReference";
			this.tsmAddReference.Size = new System.Drawing.Size(195, 22);
			this.tsmAddReference.Text = "Add Reference";
			this.tsmAddReference.Click += new System.EventHandler(this.tsmAddReference_Click);
			// 
			// tsmAddCRef
			// 
			this.tsmAddCRef.Image = global::SelviBex.Download.Properties.Resources.cube_yellow_add;
			this.tsmAddCRef.Name = "tsmAddCRef";
			this.tsmAddCRef.Size = new System.Drawing.Size(195, 22);
			this.tsmAddCRef.Text = "Add Customer Reference";
			this.tsmAddCRef.Click += new System.EventHandler(this.tsmAddAssembly_Click);
			// 
			// tsmDeleteRef
			// 
			this.tsmDeleteRef.Image = global::SelviBex.Download.Properties.Resources.cubes_blue_delete;
			this.tsmDeleteRef.Name = "tsmDeleteRef";
			this.tsmDeleteRef.Size = new System.Drawing.Size(195, 22);
			this.tsmDeleteRef.Text = "Delete Reference";
			this.tsmDeleteRef.Click += new System.EventHandler(this.tsmDeleteRef_Click);
			// 
			// listBox1
			// 
			this.listBox1.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.listBox1.FormattingEnabled = true;
			this.listBox1.ImageList = this.imageList1;
			this.listBox1.Location = new System.Drawing.Point(190, 33);
			this.listBox1.Name = "listBox1";
			this.listBox1.Size = new System.Drawing.Size(143, 95);
			this.listBox1.TabIndex = 4;
			this.listBox1.TabStop = false;
			this.listBox1.Visible = false;
			this.listBox1.DoubleClick += new System.EventHandler(this.listBoxIntellisense_DoubleClick);
			this.listBox1.KeyUp += new System.Windows.Forms.KeyEventHandler(this.listBox1_KeyUp);
			// 
			// txtCustomerCode
			// 
			this.txtCustomerCode.Dock = System.Windows.Forms.DockStyle.Fill;
			this.txtCustomerCode.DocumentReadOnly = false;
			this.txtCustomerCode.EditText = "";
			this.txtCustomerCode.Encoding = ((System.Text.Encoding)(resources.GetObject("txtCustomerCode.Encoding")));
			this.txtCustomerCode.IsReadOnly = false;
			this.txtCustomerCode.Location = new System.Drawing.Point(3, 17);
			this.txtCustomerCode.Name = "txtCustomerCode";
			this.txtCustomerCode.ShowEOLMarkers = false;
			this.txtCustomerCode.ShowInvalidLines = false;
			this.txtCustomerCode.ShowLineNumbers = false;
			this.txtCustomerCode.ShowMatchingBracket = false;
			this.txtCustomerCode.ShowSpaces = true;
			this.txtCustomerCode.ShowTabs = true;
			this.txtCustomerCode.ShowVRuler = true;
			this.txtCustomerCode.Size = new System.Drawing.Size(668, 187);
			this.txtCustomerCode.TabIndex = 1;
			this.txtCustomerCode.TabStop = false;
			this.txtCustomerCode.TextChanged += new System.EventHandler(this.txtCustomerCode_TextChanged);
			this.txtCustomerCode.EditTextChanged += new System.EventHandler(this.txtCustomerCode_TextChanged);
			this.txtCustomerCode.EditKeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TextArea_KeyPress);
			this.txtCustomerCode.EditKeyUp += new System.Windows.Forms.KeyEventHandler(this.TextArea_KeyUp);
			this.txtCustomerCode.EditKeyDown += new System.Windows.Forms.KeyEventHandler(this.TextArea_KeyDown);
			// 
			// splitter1
			// 
			this.splitter1.Cursor = System.Windows.Forms.Cursors.HSplit;
			this.splitter1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.splitter1.Location = new System.Drawing.Point(0, 353);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(674, 3);
			this.splitter1.TabIndex = 16;
			this.splitter1.TabStop = false;
			// 
			// txtFunction
			// 
			this.txtFunction.Dock = System.Windows.Forms.DockStyle.Fill;
			this.txtFunction.DocumentReadOnly = false;
			this.txtFunction.EditText = "";
			this.txtFunction.Encoding = ((System.Text.Encoding)(resources.GetObject("txtFunction.Encoding")));
			this.txtFunction.IsReadOnly = false;
			this.txtFunction.Location = new System.Drawing.Point(3, 17);
			this.txtFunction.Name = "txtFunction";
			this.txtFunction.ShowEOLMarkers = false;
			this.txtFunction.ShowInvalidLines = false;
			this.txtFunction.ShowLineNumbers = false;
			this.txtFunction.ShowMatchingBracket = false;
			this.txtFunction.ShowSpaces = true;
			this.txtFunction.ShowTabs = true;
			this.txtFunction.ShowVRuler = true;
			this.txtFunction.Size = new System.Drawing.Size(668, 70);
			this.txtFunction.TabIndex = 17;
			this.txtFunction.TabStop = false;
			this.txtFunction.EditTextChanged += new System.EventHandler(this.txtCustomerCode_TextChanged);
			// 
			// tabHeader
			// 
			this.tabHeader.Controls.Add(this.tabNameSpace);
			this.tabHeader.Controls.Add(this.tabReference);
			this.tabHeader.Dock = System.Windows.Forms.DockStyle.Top;
			this.tabHeader.Location = new System.Drawing.Point(0, 0);
			this.tabHeader.Name = "tabHeader";
			this.tabHeader.SelectedIndex = 0;
			this.tabHeader.Size = new System.Drawing.Size(674, 143);
			this.tabHeader.TabIndex = 18;
			// 
			// tabNameSpace
			// 
			this.tabNameSpace.Controls.Add(this.txtCustomerNamespace);
			this.tabNameSpace.Location = new System.Drawing.Point(4, 22);
			this.tabNameSpace.Name = "tabNameSpace";
			this.tabNameSpace.Padding = new System.Windows.Forms.Padding(3);
			this.tabNameSpace.Size = new System.Drawing.Size(666, 117);
			this.tabNameSpace.TabIndex = 0;
			this.tabNameSpace.Text = "Name Space";
			this.tabNameSpace.UseVisualStyleBackColor = true;
			// 
			// tabReference
			// 
			this.tabReference.Controls.Add(this.lvReference);
			this.tabReference.Location = new System.Drawing.Point(4, 22);
			this.tabReference.Name = "tabReference";
			this.tabReference.Padding = new System.Windows.Forms.Padding(3);
			this.tabReference.Size = new System.Drawing.Size(666, 117);
			this.tabReference.TabIndex = 1;
			this.tabReference.Text = "Reference";
			this.tabReference.UseVisualStyleBackColor = true;
			// 
			// lvReference
			// 
			this.lvReference.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.lvReference.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chComponent,
            this.chVersion,
            this.chFullName});
			this.lvReference.ContextMenuStrip = this.cmsReference;
			this.lvReference.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvReference.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lvReference.FullRowSelect = true;
			this.lvReference.HideSelection = false;
			this.lvReference.Location = new System.Drawing.Point(3, 3);
			this.lvReference.MultiSelect = false;
			this.lvReference.Name = "lvReference";
			this.lvReference.Size = new System.Drawing.Size(660, 111);
			this.lvReference.TabIndex = 7;
			this.lvReference.UseCompatibleStateImageBehavior = false;
			this.lvReference.View = System.Windows.Forms.View.Details;
			this.lvReference.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvReference_ColumnClick);
			// 
			// chComponent
			// 
			this.chComponent.Text = "Component Name";
			this.chComponent.Width = 200;
			// 
			// chVersion
			// 
			this.chVersion.Text = "Version";
			this.chVersion.Width = 100;
			// 
			// chFullName
			// 
			this.chFullName.Text = "Detail";
			this.chFullName.Width = 300;
			// 
			// gbCode
			// 
			this.gbCode.Controls.Add(this.listBox1);
			this.gbCode.Controls.Add(this.txtCustomerCode);
			this.gbCode.Controls.Add(this.textBoxTooltip);
			this.gbCode.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gbCode.Location = new System.Drawing.Point(0, 146);
			this.gbCode.Name = "gbCode";
			this.gbCode.Size = new System.Drawing.Size(674, 207);
			this.gbCode.TabIndex = 19;
			this.gbCode.TabStop = false;
			this.gbCode.Text = "Snippet Code";
			// 
			// treeNameSpace
			// 
			this.treeNameSpace.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.treeNameSpace.Location = new System.Drawing.Point(497, 34);
			this.treeNameSpace.Name = "treeNameSpace";
			treeNode5.Name = "Url";
			treeNode5.Text = "Url";
			treeNode6.Name = "Url";
			treeNode6.Text = "Url";
			treeNode7.Name = "Reference";
			treeNode7.Text = "Reference";
			treeNode8.Name = "Page";
			treeNode8.Text = "Page";
			this.treeNameSpace.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode8});
			this.treeNameSpace.PathSeparator = ".";
			this.treeNameSpace.Size = new System.Drawing.Size(195, 221);
			this.treeNameSpace.TabIndex = 20;
			this.treeNameSpace.TabStop = false;
			this.treeNameSpace.Visible = false;
			// 
			// gbFunction
			// 
			this.gbFunction.Controls.Add(this.txtFunction);
			this.gbFunction.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.gbFunction.Location = new System.Drawing.Point(0, 356);
			this.gbFunction.Name = "gbFunction";
			this.gbFunction.Size = new System.Drawing.Size(674, 90);
			this.gbFunction.TabIndex = 21;
			this.gbFunction.TabStop = false;
			this.gbFunction.Text = "Members";
			// 
			// CodeForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(674, 446);
			this.CloseButton = false;
			this.ControlBox = false;
			this.Controls.Add(this.gbCode);
			this.Controls.Add(this.splitter3);
			this.Controls.Add(this.treeNameSpace);
			this.Controls.Add(this.treeCodeIntelli);
			this.Controls.Add(this.splitter1);
			this.Controls.Add(this.gbFunction);
			this.Controls.Add(this.tabHeader);
			this.DockAreas = WeifenLuo.WinFormsUI.Docking.DockAreas.Document;
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.HideOnClose = true;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "CodeForm";
			this.TabText = "Code Editor";
			this.Text = "Code Editor";
			this.Load += new System.EventHandler(this.CodeForm_Load);
			this.cmsReference.ResumeLayout(false);
			this.tabHeader.ResumeLayout(false);
			this.tabNameSpace.ResumeLayout(false);
			this.tabReference.ResumeLayout(false);
			this.gbCode.ResumeLayout(false);
			this.gbCode.PerformLayout();
			this.gbFunction.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		private SelviBex.Editor.ISTextEditor txtCustomerCode;
		private SelviBex.Intellisense.GListBox listBox1;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.TreeView treeCodeIntelli;
		private System.Windows.Forms.TextBox textBoxTooltip;
		private SelviBex.Editor.ISTextEditor txtCustomerNamespace;
		private System.Windows.Forms.Splitter splitter3;
		private System.Windows.Forms.Splitter splitter1;
		private SelviBex.Editor.ISTextEditor txtFunction;
		private System.Windows.Forms.TabControl tabHeader;
		private System.Windows.Forms.TabPage tabNameSpace;
		private System.Windows.Forms.TabPage tabReference;
		private System.Windows.Forms.GroupBox gbCode;
		private System.Windows.Forms.TreeView treeNameSpace;
		private System.Windows.Forms.GroupBox gbFunction;
		private System.Windows.Forms.ListView lvReference;
		private System.Windows.Forms.ColumnHeader chComponent;
		private System.Windows.Forms.ColumnHeader chVersion;
		private System.Windows.Forms.ColumnHeader chFullName;
		private System.Windows.Forms.ContextMenuStrip cmsReference;
		private System.Windows.Forms.ToolStripMenuItem tsmAddReference;
		private System.Windows.Forms.ToolStripMenuItem tsmAddCRef;
		private System.Windows.Forms.ToolStripMenuItem tsmDeleteRef;
	}

}
