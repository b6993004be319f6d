using System.Windows.Forms;

namespace SelviBex.Browser
{
    /// <summary>
    /// Shows a page's source in the framework's WebBrowser control (blank under Mono).
    /// </summary>
    public class frmBrowserView : Form
    {
        private readonly WebBrowser webBrowser = new WebBrowser();

        public frmBrowserView()
        {
            Text = "Browser View";
            Size = new System.Drawing.Size(800, 600);
            webBrowser.Dock = DockStyle.Fill;
            Controls.Add(webBrowser);
        }

        public string DocumentSource
        {
            get { return webBrowser.DocumentText; }
            set { webBrowser.DocumentText = value; }
        }
    }
}
