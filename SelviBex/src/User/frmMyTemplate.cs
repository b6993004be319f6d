using System.Drawing;
using System.Windows.Forms;

namespace SelviBex.User
{
    /// <summary>
    /// The one My Template window, hosting ucMyTemplate; a closed window is made anew. Log Out
    /// closes it with the docked windows (ISelviBexDockContent.CloseAllInstance).
    /// </summary>
    public class frmMyTemplate : ISelviBexDockContent
    {
        private static frmMyTemplate mInstance;
        private readonly ucMyTemplate ucMyTemplate1 = new ucMyTemplate { Dock = DockStyle.Fill };

        private frmMyTemplate()
        {
            Text = "My Template";
            ClientSize = new Size(760, 420);
            Controls.Add(ucMyTemplate1);
        }

        public static frmMyTemplate Instance
        {
            get
            {
                if (mInstance == null || mInstance.IsDisposed)
                    mInstance = new frmMyTemplate();
                return mInstance;
            }
        }

        /// <summary>
        /// Shows the window owned by the main window, whose editor and panel open the templates;
        /// an open window is refreshed, since the user may have signed in anew.
        /// </summary>
        public new void Show(IWin32Window owner)
        {
            ucMyTemplate1.Parent = owner as MDIParent;
            if (Visible)
            {
                RefreshTemplate();
                Activate();
            }
            else
                base.Show(owner);
        }

        public void RefreshTemplate()
        {
            ucMyTemplate1.InitializeTemplate();
        }

        /// <summary>Rebuilds the list of the window when it is open.</summary>
        public static void RefreshList()
        {
            if (mInstance != null && !mInstance.IsDisposed && mInstance.Visible)
                mInstance.RefreshTemplate();
        }
    }
}
