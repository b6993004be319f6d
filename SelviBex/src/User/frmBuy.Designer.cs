using System;

namespace SelviBex.User
{
    partial class frmBuy
    {
        private System.Windows.Forms.Button btnCheckIId;
        private System.Windows.Forms.Label lblIId;
        private System.Windows.Forms.MaskedTextBox txtReferee;
        private System.Windows.Forms.GroupBox gpReferee;
        private System.Windows.Forms.RadioButton rdoCreditCard;
        private System.Windows.Forms.RadioButton rdoPaypal;
        private System.Windows.Forms.GroupBox gpPayMethod;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtEmailContent;
        internal System.Windows.Forms.Button OK;
        internal System.Windows.Forms.Button Cancel;
        private System.Windows.Forms.Label lblTip;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.DateTimePicker dtpExpired;
        private System.Windows.Forms.GroupBox gpYears;
        private System.Windows.Forms.Label lblNicknameDeclare;
        private System.Windows.Forms.TabControl tabBuy;
        private System.Windows.Forms.TabPage tabGuide;
        private System.Windows.Forms.TabPage tabPurchase;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox txtContact;
        private System.Windows.Forms.RichTextBox txtPayAccount;
        private System.Windows.Forms.RadioButton rdoRegNow;
        private System.Windows.Forms.ComboBox cbxMonths;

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

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmBuy));
            this.btnCheckIId = new System.Windows.Forms.Button();
            this.lblIId = new System.Windows.Forms.Label();
            this.txtReferee = new System.Windows.Forms.MaskedTextBox();
            this.gpReferee = new System.Windows.Forms.GroupBox();
            this.lblNicknameDeclare = new System.Windows.Forms.Label();
            this.rdoCreditCard = new System.Windows.Forms.RadioButton();
            this.rdoPaypal = new System.Windows.Forms.RadioButton();
            this.gpPayMethod = new System.Windows.Forms.GroupBox();
            this.rdoRegNow = new System.Windows.Forms.RadioButton();
            this.label2 = new System.Windows.Forms.Label();
            this.txtEmailContent = new System.Windows.Forms.TextBox();
            this.OK = new System.Windows.Forms.Button();
            this.Cancel = new System.Windows.Forms.Button();
            this.lblTip = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.dtpExpired = new System.Windows.Forms.DateTimePicker();
            this.gpYears = new System.Windows.Forms.GroupBox();
            this.cbxMonths = new System.Windows.Forms.ComboBox();
            this.tabBuy = new System.Windows.Forms.TabControl();
            this.tabGuide = new System.Windows.Forms.TabPage();
            this.txtContact = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.tabPurchase = new System.Windows.Forms.TabPage();
            this.txtPayAccount = new System.Windows.Forms.RichTextBox();
            this.gpReferee.SuspendLayout();
            this.gpPayMethod.SuspendLayout();
            this.gpYears.SuspendLayout();
            this.tabBuy.SuspendLayout();
            this.tabGuide.SuspendLayout();
            this.tabPurchase.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCheckIId
            // 
            this.btnCheckIId.Location = new System.Drawing.Point(369, 32);
            this.btnCheckIId.Name = "btnCheckIId";
            this.btnCheckIId.Size = new System.Drawing.Size(90, 23);
            this.btnCheckIId.TabIndex = 1;
            this.btnCheckIId.Text = "Set";
            this.btnCheckIId.UseVisualStyleBackColor = true;
            this.btnCheckIId.Click += new System.EventHandler(this.btnCheckReferee_Click);
            // 
            // lblIId
            // 
            this.lblIId.AutoSize = true;
            this.lblIId.Location = new System.Drawing.Point(6, 35);
            this.lblIId.Name = "lblIId";
            this.lblIId.Size = new System.Drawing.Size(100, 13);
            this.lblIId.TabIndex = 37;
            this.lblIId.Text = "Windows Live id/sid";
            // 
            // txtReferee
            // 
            this.txtReferee.Culture = new System.Globalization.CultureInfo("en-US");
            this.txtReferee.Location = new System.Drawing.Point(112, 32);
            this.txtReferee.Name = "txtReferee";
            this.txtReferee.Size = new System.Drawing.Size(251, 21);
            this.txtReferee.TabIndex = 0;
            // 
            // gpReferee
            // 
            this.gpReferee.Controls.Add(this.lblNicknameDeclare);
            this.gpReferee.Controls.Add(this.txtReferee);
            this.gpReferee.Controls.Add(this.lblIId);
            this.gpReferee.Controls.Add(this.btnCheckIId);
            this.gpReferee.Location = new System.Drawing.Point(4, 6);
            this.gpReferee.Name = "gpReferee";
            this.gpReferee.Size = new System.Drawing.Size(467, 59);
            this.gpReferee.TabIndex = 40;
            this.gpReferee.TabStop = false;
            this.gpReferee.Text = "Set Referee (Not necessary).";
            // 
            // lblNicknameDeclare
            // 
            this.lblNicknameDeclare.BackColor = System.Drawing.SystemColors.Info;
            this.lblNicknameDeclare.Location = new System.Drawing.Point(6, 16);
            this.lblNicknameDeclare.Name = "lblNicknameDeclare";
            this.lblNicknameDeclare.Size = new System.Drawing.Size(461, 13);
            this.lblNicknameDeclare.TabIndex = 38;
            this.lblNicknameDeclare.Text = "Provide correct formal user\'s windows live id or sid will help you saving ${Discou" +
                "nt}/Year.";
            // 
            // rdoCreditCard
            // 
            this.rdoCreditCard.AutoSize = true;
            this.rdoCreditCard.Checked = true;
            this.rdoCreditCard.Location = new System.Drawing.Point(6, 20);
            this.rdoCreditCard.Name = "rdoCreditCard";
            this.rdoCreditCard.Size = new System.Drawing.Size(149, 17);
            this.rdoCreditCard.TabIndex = 4;
            this.rdoCreditCard.TabStop = true;
            this.rdoCreditCard.Text = "Credit Card (Recommend)";
            this.rdoCreditCard.UseVisualStyleBackColor = true;
            this.rdoCreditCard.CheckedChanged += new System.EventHandler(this.rdoCreditCard_CheckedChanged);
            // 
            // rdoPaypal
            // 
            this.rdoPaypal.AutoSize = true;
            this.rdoPaypal.Location = new System.Drawing.Point(217, 20);
            this.rdoPaypal.Name = "rdoPaypal";
            this.rdoPaypal.Size = new System.Drawing.Size(57, 17);
            this.rdoPaypal.TabIndex = 5;
            this.rdoPaypal.Text = "Paypal";
            this.rdoPaypal.UseVisualStyleBackColor = true;
            this.rdoPaypal.Visible = false;
            this.rdoPaypal.CheckedChanged += new System.EventHandler(this.rdoCreditCard_CheckedChanged);
            // 
            // gpPayMethod
            // 
            this.gpPayMethod.Controls.Add(this.rdoRegNow);
            this.gpPayMethod.Controls.Add(this.rdoPaypal);
            this.gpPayMethod.Controls.Add(this.rdoCreditCard);
            this.gpPayMethod.Location = new System.Drawing.Point(5, 53);
            this.gpPayMethod.Name = "gpPayMethod";
            this.gpPayMethod.Size = new System.Drawing.Size(454, 47);
            this.gpPayMethod.TabIndex = 0;
            this.gpPayMethod.TabStop = false;
            this.gpPayMethod.Text = "Pay Method （Choose Credit Card will help you saving ${Discount}/Year.）";
            // 
            // rdoRegNow
            // 
            this.rdoRegNow.AutoSize = true;
            this.rdoRegNow.Location = new System.Drawing.Point(376, 20);
            this.rdoRegNow.Name = "rdoRegNow";
            this.rdoRegNow.Size = new System.Drawing.Size(65, 17);
            this.rdoRegNow.TabIndex = 6;
            this.rdoRegNow.Text = "RegNow";
            this.rdoRegNow.UseVisualStyleBackColor = true;
            this.rdoRegNow.CheckedChanged += new System.EventHandler(this.rdoCreditCard_CheckedChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(8, 103);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(183, 13);
            this.label2.TabIndex = 38;
            this.label2.Text = "Please pay on the following account:";
            // 
            // txtEmailContent
            // 
            this.txtEmailContent.Location = new System.Drawing.Point(7, 263);
            this.txtEmailContent.Multiline = true;
            this.txtEmailContent.Name = "txtEmailContent";
            this.txtEmailContent.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtEmailContent.Size = new System.Drawing.Size(452, 99);
            this.txtEmailContent.TabIndex = 6;
            // 
            // OK
            // 
            this.OK.Location = new System.Drawing.Point(7, 368);
            this.OK.Name = "OK";
            this.OK.Size = new System.Drawing.Size(165, 23);
            this.OK.TabIndex = 7;
            this.OK.Text = "Send Message To Admin";
            this.OK.Click += new System.EventHandler(this.OK_Click);
            // 
            // Cancel
            // 
            this.Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Cancel.Location = new System.Drawing.Point(365, 368);
            this.Cancel.Name = "Cancel";
            this.Cancel.Size = new System.Drawing.Size(94, 23);
            this.Cancel.TabIndex = 8;
            this.Cancel.Text = "&Cancel";
            // 
            // lblTip
            // 
            this.lblTip.Location = new System.Drawing.Point(3, 216);
            this.lblTip.Name = "lblTip";
            this.lblTip.Size = new System.Drawing.Size(455, 44);
            this.lblTip.TabIndex = 45;
            this.lblTip.Text = resources.GetString("lblTip.Text");
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(7, 16);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(46, 13);
            this.label3.TabIndex = 41;
            this.label3.Text = "Months:";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(236, 16);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(64, 13);
            this.label6.TabIndex = 43;
            this.label6.Text = "Expired On:";
            // 
            // dtpExpired
            // 
            this.dtpExpired.Enabled = false;
            this.dtpExpired.Location = new System.Drawing.Point(323, 12);
            this.dtpExpired.Name = "dtpExpired";
            this.dtpExpired.Size = new System.Drawing.Size(116, 21);
            this.dtpExpired.TabIndex = 3;
            // 
            // gpYears
            // 
            this.gpYears.Controls.Add(this.cbxMonths);
            this.gpYears.Controls.Add(this.dtpExpired);
            this.gpYears.Controls.Add(this.label6);
            this.gpYears.Controls.Add(this.label3);
            this.gpYears.Location = new System.Drawing.Point(7, 6);
            this.gpYears.Name = "gpYears";
            this.gpYears.Size = new System.Drawing.Size(452, 41);
            this.gpYears.TabIndex = 47;
            this.gpYears.TabStop = false;
            this.gpYears.Text = "Register for ";
            // 
            // cbxMonths
            // 
            this.cbxMonths.DisplayMember = "ShareLevel";
            this.cbxMonths.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxMonths.FormattingEnabled = true;
            this.cbxMonths.Items.AddRange(new object[] {
            "3 Months",
            "6 Months",
            "12 Months",
            "24 Months",
            "60 Months"});
            this.cbxMonths.Location = new System.Drawing.Point(59, 13);
            this.cbxMonths.Name = "cbxMonths";
            this.cbxMonths.Size = new System.Drawing.Size(157, 21);
            this.cbxMonths.TabIndex = 44;
            this.cbxMonths.ValueMember = "ShareLevel";
            this.cbxMonths.SelectedIndexChanged += new System.EventHandler(this.nudYears_ValueChanged);
            // 
            // tabBuy
            // 
            this.tabBuy.Controls.Add(this.tabGuide);
            this.tabBuy.Controls.Add(this.tabPurchase);
            this.tabBuy.Location = new System.Drawing.Point(0, 69);
            this.tabBuy.Name = "tabBuy";
            this.tabBuy.SelectedIndex = 0;
            this.tabBuy.Size = new System.Drawing.Size(475, 423);
            this.tabBuy.TabIndex = 48;
            // 
            // tabGuide
            // 
            this.tabGuide.BackColor = System.Drawing.Color.LightBlue;
            this.tabGuide.Controls.Add(this.txtContact);
            this.tabGuide.Controls.Add(this.label8);
            this.tabGuide.Controls.Add(this.label7);
            this.tabGuide.Controls.Add(this.label5);
            this.tabGuide.Controls.Add(this.label1);
            this.tabGuide.Location = new System.Drawing.Point(4, 22);
            this.tabGuide.Name = "tabGuide";
            this.tabGuide.Padding = new System.Windows.Forms.Padding(3);
            this.tabGuide.Size = new System.Drawing.Size(467, 397);
            this.tabGuide.TabIndex = 0;
            this.tabGuide.Text = "Purchase Guide";
            // 
            // txtContact
            // 
            this.txtContact.Font = new System.Drawing.Font("Tahoma", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtContact.Location = new System.Drawing.Point(12, 141);
            this.txtContact.Multiline = true;
            this.txtContact.Name = "txtContact";
            this.txtContact.ReadOnly = true;
            this.txtContact.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtContact.Size = new System.Drawing.Size(446, 247);
            this.txtContact.TabIndex = 4;
            this.txtContact.Text = resources.GetString("txtContact.Text");
            // 
            // label8
            // 
            this.label8.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label8.Location = new System.Drawing.Point(9, 103);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(450, 44);
            this.label8.TabIndex = 3;
            this.label8.Text = "3) Write your additional information about your payment in the text box, then cl" +
                "ick Save.";
            // 
            // label7
            // 
            this.label7.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.Location = new System.Drawing.Point(9, 70);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(450, 33);
            this.label7.TabIndex = 2;
            this.label7.Text = "2)Go to bank or go to paypal pay money into the account we provided.";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(9, 42);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(354, 14);
            this.label5.TabIndex = 1;
            this.label5.Text = "1) Click \"Purchase Now\" Tab, Set your purchase options.";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(8, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(139, 19);
            this.label1.TabIndex = 0;
            this.label1.Text = "Purchase Steps:";
            // 
            // tabPurchase
            // 
            this.tabPurchase.Controls.Add(this.txtPayAccount);
            this.tabPurchase.Controls.Add(this.lblTip);
            this.tabPurchase.Controls.Add(this.gpYears);
            this.tabPurchase.Controls.Add(this.Cancel);
            this.tabPurchase.Controls.Add(this.gpPayMethod);
            this.tabPurchase.Controls.Add(this.OK);
            this.tabPurchase.Controls.Add(this.label2);
            this.tabPurchase.Controls.Add(this.txtEmailContent);
            this.tabPurchase.Location = new System.Drawing.Point(4, 22);
            this.tabPurchase.Name = "tabPurchase";
            this.tabPurchase.Padding = new System.Windows.Forms.Padding(3);
            this.tabPurchase.Size = new System.Drawing.Size(467, 397);
            this.tabPurchase.TabIndex = 1;
            this.tabPurchase.Text = "Purchase Now";
            this.tabPurchase.UseVisualStyleBackColor = true;
            // 
            // txtPayAccount
            // 
            this.txtPayAccount.Location = new System.Drawing.Point(7, 119);
            this.txtPayAccount.Name = "txtPayAccount";
            this.txtPayAccount.Size = new System.Drawing.Size(452, 94);
            this.txtPayAccount.TabIndex = 48;
            this.txtPayAccount.Text = "";
            this.txtPayAccount.LinkClicked += new System.Windows.Forms.LinkClickedEventHandler(this.txtPayAccount_LinkClicked);
            // 
            // frmBuy
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.Cancel;
            this.ClientSize = new System.Drawing.Size(475, 491);
            this.Controls.Add(this.tabBuy);
            this.Controls.Add(this.gpReferee);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmBuy";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Buy Now";
            this.Load += new System.EventHandler(this.frmPay_Load);
            this.gpReferee.ResumeLayout(false);
            this.gpReferee.PerformLayout();
            this.gpPayMethod.ResumeLayout(false);
            this.gpPayMethod.PerformLayout();
            this.gpYears.ResumeLayout(false);
            this.gpYears.PerformLayout();
            this.tabBuy.ResumeLayout(false);
            this.tabGuide.ResumeLayout(false);
            this.tabGuide.PerformLayout();
            this.tabPurchase.ResumeLayout(false);
            this.tabPurchase.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
