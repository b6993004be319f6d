using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using SelviBex.Download.WebSite;

namespace SelviBex.Download.DynamicCtl
{
    /// <summary>
    /// Pop-up that shows a verification code image and hands the typed code back to the page.
    /// </summary>
    public class frmValidate : Form
    {
        private PictureBox picCode = new PictureBox();
        private TextBox txtCode = new TextBox();
        private Button btnOK = new Button();

        public frmValidate()
        {
            Size = new Size(280, 170);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            TopMost = true;
            picCode.SetBounds(10, 10, 250, 60);
            picCode.SizeMode = PictureBoxSizeMode.Zoom;
            txtCode.SetBounds(10, 80, 160, 20);
            btnOK.SetBounds(180, 78, 80, 24);
            btnOK.Text = "OK";
            btnOK.DialogResult = DialogResult.OK;
            btnOK.Click += delegate { Close(); };
            AcceptButton = btnOK;
            Controls.AddRange(new Control[] { picCode, txtCode, btnOK });
        }

        /// <summary>
        /// Set when the dialog closes, so the waiting page goes on.
        /// </summary>
        public AutoResetEvent Done { get; set; }

        public Image Img
        {
            get { return picCode.Image; }
            set { picCode.Image = value; }
        }

        /// <summary>
        /// Given the typed code when OK closes the dialog.
        /// </summary>
        public GetCodeEventHandler GetCode { get; set; }

        public string Title
        {
            get { return Text; }
            set { Text = value; }
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            if (DialogResult == DialogResult.OK && GetCode != null)
                GetCode(txtCode.Text);
            // Closing without a code also lets the page go on, with no code.
            if (Done != null)
                Done.Set();
        }
    }
}
