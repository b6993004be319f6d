using System.Windows.Forms;

namespace SelviBex.Browser
{
    /// <summary>
    /// Shows the plain text of a page.
    /// </summary>
    public class frmPlainText : Form
    {
        /// <summary>
        /// Read-only but still selectable, so page text can be copied out and not edited.
        /// </summary>
        private readonly TextBox txtPlainText = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, Dock = DockStyle.Fill };

        public frmPlainText()
        {
            Text = "Plain Text";
            Size = new System.Drawing.Size(600, 400);
            Controls.Add(txtPlainText);
        }

        /// <summary>
        /// The text lives only in the text box; no separate copy is kept.
        /// </summary>
        public string PlainText
        {
            get { return txtPlainText.Text; }
            set { txtPlainText.Text = value; }
        }
    }
}
