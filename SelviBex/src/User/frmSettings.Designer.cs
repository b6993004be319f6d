namespace SelviBex.User
{
    partial class frmSettings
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSettings));
            this.gbNickname = new System.Windows.Forms.GroupBox();
            this.chkShowSid = new System.Windows.Forms.CheckBox();
            this.Cancel = new System.Windows.Forms.Button();
            this.OK = new System.Windows.Forms.Button();
            this.gbNickname.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbNickname
            // 
            this.gbNickname.Controls.Add(this.chkShowSid);
            this.gbNickname.Location = new System.Drawing.Point(12, 10);
            this.gbNickname.Name = "gbNickname";
            this.gbNickname.Size = new System.Drawing.Size(377, 52);
            this.gbNickname.TabIndex = 5;
            this.gbNickname.TabStop = false;
            this.gbNickname.Text = "Set Sid(Sid is your unique name in this system)";
            // 
            // chkShowSid
            // 
            this.chkShowSid.AutoSize = true;
            this.chkShowSid.Location = new System.Drawing.Point(6, 20);
            this.chkShowSid.Name = "chkShowSid";
            this.chkShowSid.Size = new System.Drawing.Size(354, 17);
            this.chkShowSid.TabIndex = 40;
            this.chkShowSid.Text = "Replace windows live id with Sid  on any display fields in this system?";
            this.chkShowSid.UseVisualStyleBackColor = true;
            // 
            // Cancel
            // 
            this.Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Cancel.Location = new System.Drawing.Point(290, 78);
            this.Cancel.Name = "Cancel";
            this.Cancel.Size = new System.Drawing.Size(94, 23);
            this.Cancel.TabIndex = 10;
            this.Cancel.Text = "&Cancel";
            // 
            // OK
            // 
            this.OK.Location = new System.Drawing.Point(12, 78);
            this.OK.Name = "OK";
            this.OK.Size = new System.Drawing.Size(94, 23);
            this.OK.TabIndex = 9;
            this.OK.Text = "&OK";
            this.OK.Click += new System.EventHandler(this.OK_Click);
            // 
            // frmSettings
            // 
            this.AcceptButton = this.OK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.Cancel;
            this.ClientSize = new System.Drawing.Size(396, 114);
            this.Controls.Add(this.Cancel);
            this.Controls.Add(this.OK);
            this.Controls.Add(this.gbNickname);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSettings";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Settings";
            this.Load += new System.EventHandler(this.frmSettings_Load);
            this.gbNickname.ResumeLayout(false);
            this.gbNickname.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox gbNickname;
        internal System.Windows.Forms.Button Cancel;
        internal System.Windows.Forms.Button OK;
        private System.Windows.Forms.CheckBox chkShowSid;


    }
}
