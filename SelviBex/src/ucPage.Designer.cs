namespace SelviBex
{
    partial class ucPage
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
            this.lkFirst = new System.Windows.Forms.LinkLabel();
            this.lkPrevious = new System.Windows.Forms.LinkLabel();
            this.lkNext = new System.Windows.Forms.LinkLabel();
            this.lkLast = new System.Windows.Forms.LinkLabel();
            this.txtGo = new System.Windows.Forms.TextBox();
            this.lkGo = new System.Windows.Forms.LinkLabel();
            this.labpcount = new System.Windows.Forms.Label();
            this.labindex = new System.Windows.Forms.Label();
            this.lblOf = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lkFirst
            // 
            this.lkFirst.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lkFirst.AutoSize = true;
            this.lkFirst.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lkFirst.LinkColor = System.Drawing.Color.Black;
            this.lkFirst.Location = new System.Drawing.Point(29, 0);
            this.lkFirst.Name = "lkFirst";
            this.lkFirst.Size = new System.Drawing.Size(28, 13);
            this.lkFirst.TabIndex = 0;
            this.lkFirst.TabStop = true;
            this.lkFirst.Text = "First";
            this.lkFirst.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lkFirst_LinkClicked);
            // 
            // lkPrevious
            // 
            this.lkPrevious.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lkPrevious.AutoSize = true;
            this.lkPrevious.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lkPrevious.LinkColor = System.Drawing.Color.Black;
            this.lkPrevious.Location = new System.Drawing.Point(82, 0);
            this.lkPrevious.Name = "lkPrevious";
            this.lkPrevious.Size = new System.Drawing.Size(48, 13);
            this.lkPrevious.TabIndex = 1;
            this.lkPrevious.TabStop = true;
            this.lkPrevious.Text = "Previous";
            this.lkPrevious.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lkPrevious_LinkClicked);
            // 
            // lkNext
            // 
            this.lkNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lkNext.AutoSize = true;
            this.lkNext.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lkNext.LinkColor = System.Drawing.Color.Black;
            this.lkNext.Location = new System.Drawing.Point(155, 0);
            this.lkNext.Name = "lkNext";
            this.lkNext.Size = new System.Drawing.Size(30, 13);
            this.lkNext.TabIndex = 2;
            this.lkNext.TabStop = true;
            this.lkNext.Text = "Next";
            this.lkNext.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lkNext_LinkClicked);
            // 
            // lkLast
            // 
            this.lkLast.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lkLast.AutoSize = true;
            this.lkLast.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lkLast.LinkColor = System.Drawing.Color.Black;
            this.lkLast.Location = new System.Drawing.Point(216, 0);
            this.lkLast.Name = "lkLast";
            this.lkLast.Size = new System.Drawing.Size(27, 13);
            this.lkLast.TabIndex = 3;
            this.lkLast.TabStop = true;
            this.lkLast.Text = "Last";
            this.lkLast.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lkLast_LinkClicked);
            // 
            // txtGo
            // 
            this.txtGo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtGo.Location = new System.Drawing.Point(270, -5);
            this.txtGo.Name = "txtGo";
            this.txtGo.Size = new System.Drawing.Size(39, 21);
            this.txtGo.TabIndex = 5;
            // 
            // lkGo
            // 
            this.lkGo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lkGo.AutoSize = true;
            this.lkGo.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lkGo.LinkColor = System.Drawing.Color.Black;
            this.lkGo.Location = new System.Drawing.Point(315, 0);
            this.lkGo.Name = "lkGo";
            this.lkGo.Size = new System.Drawing.Size(22, 13);
            this.lkGo.TabIndex = 6;
            this.lkGo.TabStop = true;
            this.lkGo.Text = "GO";
            this.lkGo.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lkGo_LinkClicked);
            // 
            // labpcount
            // 
            this.labpcount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labpcount.AutoSize = true;
            this.labpcount.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labpcount.Location = new System.Drawing.Point(468, 0);
            this.labpcount.Name = "labpcount";
            this.labpcount.Size = new System.Drawing.Size(13, 13);
            this.labpcount.TabIndex = 9;
            this.labpcount.Text = "0";
            // 
            // labindex
            // 
            this.labindex.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labindex.AutoSize = true;
            this.labindex.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labindex.Location = new System.Drawing.Point(390, 0);
            this.labindex.Name = "labindex";
            this.labindex.Size = new System.Drawing.Size(13, 13);
            this.labindex.TabIndex = 11;
            this.labindex.Text = "1";
            // 
            // lblOf
            // 
            this.lblOf.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblOf.AutoSize = true;
            this.lblOf.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblOf.Location = new System.Drawing.Point(425, 0);
            this.lblOf.Name = "lblOf";
            this.lblOf.Size = new System.Drawing.Size(17, 13);
            this.lblOf.TabIndex = 13;
            this.lblOf.Text = "of";
            // 
            // ucPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblOf);
            this.Controls.Add(this.labindex);
            this.Controls.Add(this.labpcount);
            this.Controls.Add(this.lkGo);
            this.Controls.Add(this.txtGo);
            this.Controls.Add(this.lkLast);
            this.Controls.Add(this.lkNext);
            this.Controls.Add(this.lkPrevious);
            this.Controls.Add(this.lkFirst);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "ucPage";
            this.Size = new System.Drawing.Size(523, 19);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.LinkLabel lkFirst;
        private System.Windows.Forms.LinkLabel lkPrevious;
        private System.Windows.Forms.LinkLabel lkNext;
        private System.Windows.Forms.LinkLabel lkLast;
        private System.Windows.Forms.TextBox txtGo;
        private System.Windows.Forms.LinkLabel lkGo;
        private System.Windows.Forms.Label labpcount;
        private System.Windows.Forms.Label labindex;
        private System.Windows.Forms.Label lblOf;
    }
}
