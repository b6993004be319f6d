using System.Drawing;
using System.Windows.Forms;

namespace SelviBex
{
    /// <summary>
    /// Help -> About: the program's name, version and what it does.
    /// </summary>
    public class frmAbout : Form
    {
        public frmAbout()
        {
            Button btnOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(232, 100) };
            Label lblInfo = new Label
            {
                Location = new Point(12, 12),
                Size = new Size(296, 80),
                Text = "SelviBex " + Application.ProductVersion
                    + "\r\n\r\nRecords web pages into templates, edits, shares and runs them."
            };
            Controls.AddRange(new Control[] { lblInfo, btnOK });
            // OK serves as both accept and cancel button, so Enter and Esc both close the box.
            AcceptButton = CancelButton = btnOK;
            ClientSize = new Size(320, 135);
            // The explicit font fixes the text size that the hard-coded positions rely on.
            Font = new Font("Tahoma", 8.25F);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "About SelviBex";
        }
    }
}
