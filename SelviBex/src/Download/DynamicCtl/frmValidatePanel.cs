using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using SelviBex.Download.WebSite;

namespace SelviBex.Download.DynamicCtl
{
    /// <summary>
    /// One window for the verification codes of all running pages: the images wait in a list
    /// and are answered in turn, the oldest first.
    /// </summary>
    public class frmValidatePanel : Form
    {
        private class VCode
        {
            public Image Img;
            public AutoResetEvent Done;
            public GetCodeEventHandler GetCode;
            public string Name;
            public override string ToString() { return Name; }
        }

        private static frmValidatePanel mInstances;
        /// <summary>
        /// The shared panel, made anew once disposed.
        /// </summary>
        public static frmValidatePanel Instances
        {
            get
            {
                if (mInstances == null || mInstances.IsDisposed)
                    mInstances = new frmValidatePanel();
                return mInstances;
            }
        }

        private ListBox lstCodes = new ListBox();
        private PictureBox picCode = new PictureBox();
        private TextBox txtCode = new TextBox();
        private Button btnOK = new Button();

        public frmValidatePanel()
        {
            Text = "Validate Code";
            Size = new Size(420, 220);
            lstCodes.SetBounds(10, 10, 130, 160);
            picCode.SetBounds(150, 10, 250, 80);
            picCode.SizeMode = PictureBoxSizeMode.Zoom;
            txtCode.SetBounds(150, 100, 160, 20);
            btnOK.SetBounds(320, 98, 80, 24);
            btnOK.Text = "OK";
            btnOK.Click += new EventHandler(btnOK_Click);
            AcceptButton = btnOK;
            Controls.AddRange(new Control[] { lstCodes, picCode, txtCode, btnOK });
        }

        /// <summary>
        /// Queues a code image; getCode receives the typed code and done is set once it is answered.
        /// </summary>
        public void AddVCode(Image img, AutoResetEvent done, GetCodeEventHandler getCode, string name)
        {
            lstCodes.Items.Add(new VCode { Img = img, Done = done, GetCode = getCode, Name = name });
            ShowFirst();
        }

        private void ShowFirst()
        {
            lstCodes.SelectedIndex = lstCodes.Items.Count > 0 ? 0 : -1;
            picCode.Image = lstCodes.Items.Count > 0 ? (lstCodes.Items[0] as VCode).Img : null;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (lstCodes.Items.Count == 0)
            {
                txtCode.Clear(); // typed while no page waits: for no later page
                return;
            }
            VCode code = lstCodes.Items[0] as VCode;
            lstCodes.Items.RemoveAt(0);
            if (code.GetCode != null)
                code.GetCode(txtCode.Text);
            code.Done.Set();
            txtCode.Clear();
            ShowFirst();
        }

        /// <summary>
        /// Closing by the user only hides the panel, so codes still waiting stay in the list.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
            }
        }
    }
}
