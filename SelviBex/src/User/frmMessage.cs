using System;
using System.Drawing;
using System.Windows.Forms;
using SelviBex.Library;

namespace SelviBex.User
{
    /// <summary>
    /// The system message of the signed-in user (BizUser.SysMsg), marked read when shown; and
    /// SaveMessage, which keeps the user's message to the administrator in BizUser.UserMsg.
    /// </summary>
    public class frmMessage : Form
    {
        private readonly TextBox txtMessage = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical };
        private readonly Button btnOK = new Button { Text = "&OK", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };

        public frmMessage()
        {
            Text = "System Message";
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            ClientSize = new Size(400, 220);
            Controls.Add(txtMessage);
            Controls.Add(btnOK);
            AcceptButton = CancelButton = btnOK;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            txtMessage.Text = frmSettings.User.SysMsg;
            // Marked read only where the user may save his own row (see BizUser's edit rule).
            if (!frmSettings.User.IsRead && Csla.Security.AuthorizationRules.CanEditObject(typeof(BizUser)))
            {
                frmSettings.User.IsRead = true;
                frmSettings.User = frmSettings.User.Save();
            }
        }

        public static void SaveMessage(string text)
        {
            frmSettings.User = null; // fetched again: the row may have changed since sign-in (a referee set)
            frmSettings.User.UserMsg = text;
            frmSettings.User = frmSettings.User.Save();
        }
    }
}
