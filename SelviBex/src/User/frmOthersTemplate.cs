using System.Drawing;
using System.Windows.Forms;

namespace SelviBex.User
{
    /// <summary>
    /// The one Others' Template window, hosting ucServerTemplate; a closed window is made anew. Log
    /// Out closes it with the docked windows (ISelviBexDockContent.CloseAllInstance).
    /// </summary>
    public class frmOthersTemplate : ISelviBexDockContent
    {
        private static frmOthersTemplate mInstance;
        private readonly ucServerTemplate ucServerTemplate1 = new ucServerTemplate { Dock = DockStyle.Fill };

        private frmOthersTemplate()
        {
            Text = "Others' Template";
            ClientSize = new Size(760, 420);
            Controls.Add(ucServerTemplate1);
        }

        public static frmOthersTemplate Instance
        {
            get
            {
                if (mInstance == null || mInstance.IsDisposed)
                    mInstance = new frmOthersTemplate();
                return mInstance;
            }
        }

        /// <summary>An open window is refreshed, since the user may have signed in anew.</summary>
        public new void Show()
        {
            if (Visible)
            {
                ucServerTemplate1.RefreshList();
                Activate();
            }
            else
                base.Show((IWin32Window)null); // a window of its own, not docked
        }
    }
}
