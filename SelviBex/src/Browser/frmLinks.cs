using System.Collections.Generic;
using System.Windows.Forms;

namespace SelviBex.Browser
{
    /// <summary>
    /// Lists the links of a page.
    /// </summary>
    public class frmLinks : Form
    {
        private readonly ListBox lstLinks = new ListBox();

        public frmLinks()
        {
            Text = "Url Links";
            Size = new System.Drawing.Size(600, 400);
            lstLinks.Dock = DockStyle.Fill;
            // Long URLs can be wider than the list, so a horizontal scrollbar lets them be read
            // whole.
            lstLinks.HorizontalScrollbar = true;
            Controls.Add(lstLinks);
        }

        public List<string> Links
        {
            set
            {
                // Each set replaces every shown link rather than appending.
                lstLinks.Items.Clear();
                lstLinks.Items.AddRange(value.ToArray());
            }
        }
    }
}
