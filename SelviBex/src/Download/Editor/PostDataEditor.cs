/*
 * Edits form-encoded text such as a query or post body, either as raw text or as a table of
 * parameter rows. The encoded box, read and written through ResultText, is the one store of the
 * result. Entering the Pretty tab parses that text into table rows with SetPretty, and entering
 * the Raw tab rebuilds the text from the rows with SetRawData. The Encode and Decode radio buttons
 * swap between the editable encoded box and a read-only box that shows the URL-decoded form. OK
 * closes the dialog with DialogResult.OK, and Cancel closes it through its designer-set
 * DialogResult.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using System.Web;
using SelviBex.Services;

namespace SelviBex.Download.Editor
{
	public class PostDataEditor : System.Windows.Forms.Form
    {
        #region Fields
        /// <summary>
        /// Holds designer-created components. Dispose releases them only when disposing is true.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.RichTextBox txtEncodeData;
        internal System.Windows.Forms.Button Cancel;
        internal System.Windows.Forms.Button OK;
        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage tabRawData;
        private System.Windows.Forms.TabPage tabPretty;
        private SelviBex.Services.MELRANOR_ColumnHeader chParameter;
        private SelviBex.Services.MELRANOR_ColumnHeader chValue;
        private System.Windows.Forms.Panel panel2;
        private SelviBex.Services.MELRANOR_EditListView lstPostData;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton rdoDecode;
        private System.Windows.Forms.RadioButton rdoEncode;
        private System.Windows.Forms.RichTextBox txtDecodeData;
        private System.Windows.Forms.GroupBox groupBox2;
        #endregion

        #region Properties
        /// <summary>
        /// Đối tượng cần edit
        /// </summary>
        public string ResultText
        {
            // The result is always the encoded text, never the decoded view, even while Decode is
            // showing.
            get { return txtEncodeData.Text; }
            set { txtEncodeData.Text = value; }
        }
        #endregion

		#region Constructor
		public PostDataEditor()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
        #endregion

		#region Method
        protected override void Dispose( bool disposing )
		{
			if(disposing){
				if (components != null) 
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PostDataEditor));
            this.Cancel = new System.Windows.Forms.Button();
            this.OK = new System.Windows.Forms.Button();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabRawData = new System.Windows.Forms.TabPage();
            this.txtEncodeData = new System.Windows.Forms.RichTextBox();
            this.txtDecodeData = new System.Windows.Forms.RichTextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rdoDecode = new System.Windows.Forms.RadioButton();
            this.rdoEncode = new System.Windows.Forms.RadioButton();
            this.tabPretty = new System.Windows.Forms.TabPage();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.lstPostData = new SelviBex.Services.MELRANOR_EditListView();
            this.chParameter = new SelviBex.Services.MELRANOR_ColumnHeader();
            this.chValue = new SelviBex.Services.MELRANOR_ColumnHeader();
            this.panel2 = new System.Windows.Forms.Panel();
            this.tabControl.SuspendLayout();
            this.tabRawData.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tabPretty.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // Cancel
            // 
            this.Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Cancel.Location = new System.Drawing.Point(479, 350);
            this.Cancel.Name = "Cancel";
            this.Cancel.Size = new System.Drawing.Size(94, 25);
            this.Cancel.TabIndex = 5;
            this.Cancel.Text = "&Cancel";
            // 
            // OK
            // 
            this.OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.OK.Location = new System.Drawing.Point(23, 350);
            this.OK.Name = "OK";
            this.OK.Size = new System.Drawing.Size(94, 25);
            this.OK.TabIndex = 4;
            this.OK.Text = "&OK";
            this.OK.Click += new System.EventHandler(this.OK_Click);
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.tabRawData);
            this.tabControl.Controls.Add(this.tabPretty);
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.Location = new System.Drawing.Point(0, 0);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(600, 345);
            this.tabControl.TabIndex = 7;
            // 
            // tabRawData
            // 
            this.tabRawData.Controls.Add(this.txtEncodeData);
            this.tabRawData.Controls.Add(this.txtDecodeData);
            this.tabRawData.Controls.Add(this.groupBox1);
            this.tabRawData.Location = new System.Drawing.Point(4, 22);
            this.tabRawData.Name = "tabRawData";
            this.tabRawData.Padding = new System.Windows.Forms.Padding(3);
            this.tabRawData.Size = new System.Drawing.Size(592, 319);
            this.tabRawData.TabIndex = 0;
            this.tabRawData.Text = "Raw Data";
            this.tabRawData.UseVisualStyleBackColor = true;
            this.tabRawData.Enter += new System.EventHandler(this.tabRaw_Enter);
            // 
            // txtEncodeData
            // 
            this.txtEncodeData.AcceptsTab = true;
            this.txtEncodeData.AutoWordSelection = true;
            this.txtEncodeData.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtEncodeData.DetectUrls = false;
            this.txtEncodeData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtEncodeData.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtEncodeData.Location = new System.Drawing.Point(3, 50);
            this.txtEncodeData.Name = "txtEncodeData";
            this.txtEncodeData.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.ForcedVertical;
            this.txtEncodeData.Size = new System.Drawing.Size(586, 266);
            this.txtEncodeData.TabIndex = 0;
            this.txtEncodeData.Text = "";
            // 
            // txtDecodeData
            // 
            this.txtDecodeData.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtDecodeData.DetectUrls = false;
            this.txtDecodeData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtDecodeData.Location = new System.Drawing.Point(3, 50);
            this.txtDecodeData.Name = "txtDecodeData";
            this.txtDecodeData.ReadOnly = true;
            this.txtDecodeData.Size = new System.Drawing.Size(586, 266);
            this.txtDecodeData.TabIndex = 4;
            this.txtDecodeData.Text = "";
            this.txtDecodeData.Visible = false;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rdoDecode);
            this.groupBox1.Controls.Add(this.rdoEncode);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.Location = new System.Drawing.Point(3, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(586, 47);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Select Code Mode";
            // 
            // rdoDecode
            // 
            this.rdoDecode.AutoSize = true;
            this.rdoDecode.Location = new System.Drawing.Point(176, 20);
            this.rdoDecode.Name = "rdoDecode";
            this.rdoDecode.Size = new System.Drawing.Size(122, 17);
            this.rdoDecode.TabIndex = 2;
            this.rdoDecode.Text = "Decode (Read Only)";
            this.rdoDecode.UseVisualStyleBackColor = true;
            this.rdoDecode.CheckedChanged += new System.EventHandler(this.rdoDecode_CheckedChanged);
            // 
            // rdoEncode
            // 
            this.rdoEncode.AutoSize = true;
            this.rdoEncode.Checked = true;
            this.rdoEncode.Location = new System.Drawing.Point(5, 20);
            this.rdoEncode.Name = "rdoEncode";
            this.rdoEncode.Size = new System.Drawing.Size(111, 17);
            this.rdoEncode.TabIndex = 1;
            this.rdoEncode.TabStop = true;
            this.rdoEncode.Text = "Encode (Can Edit)";
            this.rdoEncode.UseVisualStyleBackColor = true;
            this.rdoEncode.CheckedChanged += new System.EventHandler(this.rdoEncode_CheckedChanged);
            // 
            // tabPretty
            // 
            this.tabPretty.Controls.Add(this.groupBox2);
            this.tabPretty.Location = new System.Drawing.Point(4, 22);
            this.tabPretty.Name = "tabPretty";
            this.tabPretty.Padding = new System.Windows.Forms.Padding(3);
            this.tabPretty.Size = new System.Drawing.Size(592, 319);
            this.tabPretty.TabIndex = 1;
            this.tabPretty.Text = "Pretty Data";
            this.tabPretty.UseVisualStyleBackColor = true;
            this.tabPretty.Enter += new System.EventHandler(this.tabPretty_Enter);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.lstPostData);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox2.Location = new System.Drawing.Point(3, 3);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(586, 313);
            this.groupBox2.TabIndex = 46;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Double click to Edit the value";
            // 
            // lstPostData
            // 
            this.lstPostData.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lstPostData.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chParameter,
            this.chValue});
            this.lstPostData.ComboBoxBgColor = System.Drawing.Color.LightBlue;
            this.lstPostData.ComboBoxFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lstPostData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstPostData.EditBgColor = System.Drawing.Color.LightBlue;
            this.lstPostData.EditFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lstPostData.FullRowSelect = true;
            this.lstPostData.GridLines = true;
            this.lstPostData.Location = new System.Drawing.Point(3, 17);
            this.lstPostData.Name = "lstPostData";
            this.lstPostData.Size = new System.Drawing.Size(580, 293);
            this.lstPostData.TabIndex = 45;
            this.lstPostData.UseCompatibleStateImageBehavior = false;
            this.lstPostData.View = System.Windows.Forms.View.Details;
            // 
            // chParameter
            // 
            this.chParameter.ColumnStyle = SelviBex.Services.MELRANOR_ListViewColumnStyle.TextBox;
            this.chParameter.Text = "Parameter";
            this.chParameter.Width = 163;
            // 
            // chValue
            // 
            this.chValue.ColumnStyle = SelviBex.Services.MELRANOR_ListViewColumnStyle.List;
            this.chValue.Text = "Value";
            this.chValue.Width = 415;
            // 
            // panel2
            // 
            this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel2.Controls.Add(this.tabControl);
            this.panel2.Location = new System.Drawing.Point(0, -1);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(600, 345);
            this.panel2.TabIndex = 8;
            // 
            // PostDataEditor
            // 
            this.AcceptButton = this.OK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.Cancel;
            this.ClientSize = new System.Drawing.Size(598, 385);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.Cancel);
            this.Controls.Add(this.OK);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "PostDataEditor";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Text Editor";
            this.Load += new System.EventHandler(this.PostDataEditor_Load);
            this.tabControl.ResumeLayout(false);
            this.tabRawData.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.tabPretty.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

		}
        #endregion

        private void PostDataEditor_Load(object sender, EventArgs e)
        {
            // Wrapping is turned on at load time.
            txtEncodeData.WordWrap = true;

            // Binds ConstClass.ScriptTags to column index 1, which is the Value column whose style
            // is List.
            lstPostData.BoundListToColumn(1, ConstClass.ScriptTags);
        }

        private void OK_Click(object sender, EventArgs e)
        {
            // tabRaw_Enter runs only when the raw tab is entered. Edits still in the table are
            // written back to the raw text here before it is returned.
            if (tabControl.SelectedTab == tabPretty)
                tabRaw_Enter(null, null);

            //Nhận dữ liệu
            ResultText = txtEncodeData.Text;

            // DialogResult is set before Close, so the caller's ShowDialog returns OK.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void tabPretty_Enter(object sender, EventArgs e)
        {
            // Each time the tab is entered, the rows are rebuilt from the current encoded text,
            // and the earlier rows are dropped.
            SetPretty(ResultText);
        }

        /// <summary>
        /// Fills the table from the raw text. Text before the first '?' becomes a row tagged "Url",
        /// and each '&amp;'-separated part becomes a parameter row. E.g. "p.php?a=1&amp;b=x%2By"
        /// gives the rows Url=p.php, a=1 and b="x y".
        /// </summary>
        private void SetPretty(string url)
        {
            // Clearing first stops rows from piling up across repeated tab switches.
            lstPostData.Items.Clear();

            int ind = url.IndexOf("?");
            // A '?' at index 0 is not split off, so it stays in the first parameter name.
            if (ind > 0)
            {
                string uri = url.Substring(0, ind);
                // For "p.php?a=1", ind is 5, so uri is "p.php" and url becomes "a=1". A trailing
                // '?' leaves url empty, which gives only the Url row.
                url = url.Substring(ind + 1, url.Length - (ind + 1));

                ListViewItem item = new ListViewItem("Url");
                item.SubItems.Add(uri);
                item.Tag = "Url";
                lstPostData.Items.Add(item);
            }
            
            // Dropping empty entries means "a=1&&b=2" or a trailing '&' adds no blank rows.
            string[] pairs = url.Split(new string[] { "&" }, StringSplitOptions.RemoveEmptyEntries);

            foreach (string pair in pairs)
            { 
                // Tách lấn 1
                string[] nameValue = pair.Split(new string[] { "=" }, 2, StringSplitOptions.None);
                // The split stops at the first '='. So "a=" gives a row with an empty value, "a" a
                // row with no value, and "a=1=2" or "v=YQ==" keep every '=' after the first.
                if (nameValue.Length > 0)
                {
                    if (nameValue.Length == 2)
                    {
                        ListViewItem row = new ListViewItem(nameValue[0]);
                        // SetRawData once wrote a space as %2B. Turning %2B
                        // into '+' first makes UrlDecode give the space back. A literal '+' is
                        // encoded as lowercase %2b, which this case-sensitive replace leaves
                        // alone.
                        row.SubItems.Add(HttpUtility.UrlDecode(nameValue[1].Replace("%2B", "+")));
                        // An empty Tag marks a parameter row, as opposed to the Url row, when
                        // SetRawData rebuilds the text.
                        row.Tag = "";
                        lstPostData.Items.Add(row);
                    }
                    else if (nameValue.Length == 1)
                    {
                        ListViewItem row = new ListViewItem(nameValue[0]);
                        row.SubItems.Add(string.Empty);
                        row.Tag = "";
                        lstPostData.Items.Add(row);
                    }
                }
            }
        }

        private void tabRaw_Enter(object sender, EventArgs e)
        {
            // Runs on every entry to the Raw tab. When the table has rows, they replace the raw
            // text, including edits typed there since the table was built.
            SetRawData();
        }

        /// <summary>
        /// Rebuilds the raw text from the table; an empty table leaves the text unchanged. The
        /// Tag.ToString call needs a non-null Tag, and every row from SetPretty has one.
        /// </summary>
        private void SetRawData()
        {
            if (lstPostData.Items.Count > 0)
            {
                // The text is cleared once so that rows append onto an empty string.
                txtEncodeData.Text = string.Empty;
                foreach (ListViewItem item in lstPostData.Items)
                {
                    if (item.Tag.ToString() == "Url")
                    {
                        // This overwrites everything built so far, so the Url row has to come
                        // first, as SetPretty adds it.
                        txtEncodeData.Text = item.SubItems[1].Text + "?";
                        continue;
                    }

                    // No '&' goes before the first parameter, whether it is at the start or right
                    // after "?". For rows Url=p.php, a=1 and b=2, the text grows as "p.php?", then
                    // "p.php?a=1", then "p.php?a=1&b=2".
                    if ((txtEncodeData.Text != string.Empty)  && !txtEncodeData.Text.EndsWith("?"))
                    {
                        txtEncodeData.Text = txtEncodeData.Text + "&";
                        txtDecodeData.Text = txtEncodeData.Text + "&";
                    }

                   
                    txtEncodeData.Text = txtEncodeData.Text + item.Text + "=";
                    txtDecodeData.Text = txtEncodeData.Text + item.Text + "=";
                    // The value is decoded before it is encoded, so "a b" and "a%20b" are both
                    // written as "a+b"; a '+' typed in the table stays a plus ("a%2bb").
                    txtEncodeData.Text = txtEncodeData.Text + HttpUtility.UrlEncode(HttpUtility.UrlDecode(item.SubItems[1].Text.Replace("+", "%2B")));
                    // The decoded box is recomputed from the full encoded text after each row, so
                    // it matches the last row's result.
                    txtDecodeData.Text = HttpUtility.UrlDecode(txtEncodeData.Text.Replace("%2B", "+"));
                }
            }
        }

        private void rdoEncode_CheckedChanged(object sender, EventArgs e)
        {
            SetCode();
        }

        private void SetCode()
        {

            // Both boxes fill the same area, so only the one for the checked mode is shown.
            txtEncodeData.Visible = rdoEncode.Checked;
            txtDecodeData.Visible = rdoDecode.Checked;

            // Both radio buttons' CheckedChanged handlers call SetCode, so it runs twice per
            // switch. It reads only the current Checked states, so the second run gives the same
            // result.
            if (rdoDecode.Checked)
            {
                // The decoded view is recomputed from the encoded text on each switch to Decode.
                txtDecodeData.Text = HttpUtility.UrlDecode(txtEncodeData.Text.Replace("%2B", "+"));
            }
        }

        private void rdoDecode_CheckedChanged(object sender, EventArgs e)
        {
            SetCode();
        }

        #endregion
   }
}
