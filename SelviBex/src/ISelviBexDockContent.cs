using System.Collections.Generic;
using System.Windows.Forms;
using SelviBex.Services.Core;
using WeifenLuo.WinFormsUI.Docking;

namespace SelviBex
{
    /// <summary>
    /// The base of the program's docked windows (WebSiteEditor, WebSitePanel, frmHttpMessage,
    /// CodeForm). Each instance is kept until it is closed or disposed, so that CloseAllInstance can
    /// close them all at log-out.
    /// </summary>
    public class ISelviBexDockContent : DockContent
    {
        private static readonly List<ISelviBexDockContent> mInstances = new List<ISelviBexDockContent>();

        public ISelviBexDockContent()
        {
            mInstances.Add(this);
        }

        /// <summary>
        /// Shows the window in the main window's DockPanel (Core.CoreData[CoreDataType.DockPanel]).
        /// </summary>
        public new void Show()
        {
            Show((DockPanel)Core.CoreData[CoreDataType.DockPanel]);
        }

        /// <summary>
        /// Runs when CloseAllInstance closes the window; WebSiteEditor and WebSitePanel also call it
        /// from their own FormClosing handlers.
        /// </summary>
        protected virtual void OnPanelDisposing()
        {
        }

        protected override void Dispose(bool disposing)
        {
            mInstances.Remove(this);
            base.Dispose(disposing);
        }

        private void ClosePanel()
        {
            if (mInstances.Remove(this))
            {
                OnPanelDisposing();
            }
        }

        /// <summary>
        /// Closes and disposes every open window, hidden ones included.
        /// </summary>
        public static void CloseAllInstance()
        {
            foreach (ISelviBexDockContent content in mInstances.ToArray())
            {
                content.ClosePanel();
                content.Dispose();
            }
        }
    }
}
