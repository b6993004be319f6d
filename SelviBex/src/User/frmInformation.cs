/*
 * Shows a caption and a rich-text message in a small dialog whose OK button also acts as cancel.
 * Information returns the text trimmed, and clicked links open in iexplore.exe.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;

namespace SelviBex.User
{
    public partial class frmInformation : Form
    {
        public string Information
        {
            get { return this.txtInfo.Text.Trim(); }
            set { this.txtInfo.Text = value; }
        }

        public string Caption
        {
            get { return this.Text; }
            set { this.Text = value; }
        }

        public frmInformation()
        {
            InitializeComponent();
        }

        private void txtInfo_LinkClicked(object sender, LinkClickedEventArgs e)
        {
            Process.Start("iexplore.exe", e.LinkText);
        }
    }
}
