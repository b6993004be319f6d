using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SelviBex.Services;

namespace SelviBex.Status
{
    /// <summary>
    /// The main window's status bar: the last message of the start-up tasks, the last error they
    /// reported, and "Working..." while IsBusy. Safe to call from any thread.
    /// </summary>
    public class SelviBexStatusStrip : StatusStrip, IAsyncTaskContainer
    {
        private readonly ToolStripStatusLabel lblMessage = new ToolStripStatusLabel { Spring = true, TextAlign = ContentAlignment.MiddleLeft };
        /// <summary>
        /// Hidden until the first error. Later errors overwrite it, and nothing here hides it
        /// again.
        /// </summary>
        private readonly ToolStripStatusLabel lblError = new ToolStripStatusLabel { ForeColor = Color.Red, Available = false };
        private readonly ToolStripStatusLabel lblBusy = new ToolStripStatusLabel { Text = "Working...", Available = false };

        public SelviBexStatusStrip(IContainer container)
        {
            // Added to the container so the owner disposes the strip along with its other
            // components.
            container.Add(this);
            Items.AddRange(new ToolStripItem[] { lblMessage, lblError, lblBusy });
        }

        [DefaultValue(false)]
        public bool IsBusy
        {
            get { return lblBusy.Available; }
            set { Run(() => lblBusy.Available = value); }
        }

        public void SetMessage(string message)
        {
            Run(() => lblMessage.Text = message);
        }

        public void SetException(Exception exception)
        {
            Run(() =>
            {
                lblError.Text = exception.Message;
                // The strip shows the short message; the tooltip holds the full text with the
                // stack trace.
                lblError.ToolTipText = exception.ToString();
                lblError.Available = true;
            });
        }

        /// <summary>
        /// From another thread the action is posted with BeginInvoke and runs later on the UI
        /// thread. The caller does not wait for it.
        /// </summary>
        private void Run(MethodInvoker action)
        {
            if (InvokeRequired)
            {
                BeginInvoke(action);
            }
            else
            {
                action();
            }
        }
    }
}
