// Stands in for the Windows Live ID client's sign-in dialog; written from its caller
// (Identity.Authenticate). A test answers it by finding it in Application.OpenForms, setting the
// text of the control named "txtSignInName" and pressing AcceptButton (OK) or CancelButton.
using System.Windows.Forms;

namespace Microsoft.WindowsLive.Id.Client
{
    public class SignInForm : Form
    {
        readonly TextBox txtSignInName = new TextBox { Name = "txtSignInName", Left = 12, Top = 32, Width = 260 };

        public SignInForm(string userName)
        {
            var ok = new Button { Name = "btnOK", Text = "OK", DialogResult = DialogResult.OK, Left = 116, Top = 64 };
            var cancel = new Button { Name = "btnCancel", Text = "Cancel", DialogResult = DialogResult.Cancel, Left = 197, Top = 64 };
            Controls.AddRange(new Control[] { new Label { Text = "Sign-in name:", Left = 12, Top = 12, AutoSize = true }, txtSignInName, ok, cancel });
            txtSignInName.Text = userName;
            Name = "SignInForm";
            Text = "Windows Live ID Sign In";
            AcceptButton = ok;
            CancelButton = cancel;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(284, 99);
        }

        public string SignInName => txtSignInName.Text;
    }
}
