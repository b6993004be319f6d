/*
 * Pager strip that holds page size, total item count, page count and current page, shows the last
 * two in labels, and calls a host-supplied callback after each navigation link. Setting Count
 * derives PageCount; the handlers read the current page and page count back from the label text,
 * clamp the new page into range, write it back, and then call the callback. The host reads
 * PageIndex inside that callback to fetch the matching slice, so RefreshData must be set before
 * any link is clicked.
 */
using System;
using System.Windows.Forms;

namespace SelviBex
{
    public partial class ucPage : UserControl
    {
        public ucPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Count divides by this when it is set, so PageSize must be set first; changing it later
        /// does not recompute PageCount.
        /// </summary>
        private int _PageSize = 20;
        public int PageSize
        {
            get { return _PageSize; }
            set
            {
                _PageSize = value;
            }
        }
        private int _PageCount;
        public int PageCount
        {
            get { return _PageCount; }
            set
            {
                _PageCount = value;
                // Navigation reads the page count back from this label, not from the field.
                labpcount.Text = _PageCount.ToString();
            }

        }
        private int _PageIndex = 1;
        public int PageIndex
        {
            // The page index is read from the label text, so the label is the real current page;
            // the setter writes it there too.
            get { return Convert.ToInt32(labindex.Text); }
            set
            {
                _PageIndex = value;
                labindex.Text = _PageIndex.ToString();
            }

        }
        private int _Count;
        public int Count
        {
            get { return _Count; }
            set
            {
                _Count = value;
                // Rounded up: Count 45 with PageSize 20 gives 2.25, so 3 pages; Count 0 gives 0.
                PageCount = (int)Math.Ceiling((double)_Count / _PageSize);
            }
        }
        private int _GoIndex;
        public int GoIndex
        {
            get { return _GoIndex; }
            set
            {
                _GoIndex = value;
            }
        }

        /// <summary>
        /// Takes no arguments; the host reads PageIndex itself.
        /// </summary>
        public delegate void RefreshPage();
        private RefreshPage _refresh;
        public RefreshPage RefreshData
        {
            set { _refresh = value; }
        }

        private void lkFirst_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            _PageIndex = 1;
            this.labindex.Text = _PageIndex.ToString ();
            this._refresh();
        }

        private void lkPrevious_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // From page 1 this gives 0, clamped back to 1, and the callback still runs.
            int ipageindex = Convert.ToInt32(labindex.Text);
            ipageindex--;
            if (ipageindex <= 0)
            {
                ipageindex = 1;
            }
            _PageIndex = ipageindex;
            this.labindex.Text =_PageIndex.ToString();
            this._refresh();
        }

        private void lkNext_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Clamped to the page count: on page 3 of 3, Next stays on 3.
            int ipcount = Convert.ToInt32(labpcount.Text);
            int ipageindex = Convert.ToInt32(labindex.Text);
            ipageindex++;
            if (ipageindex > ipcount)
            {
                _PageIndex = ipcount;
                this.labindex.Text = ipcount.ToString();
            }
            else
            {
                _PageIndex = ipageindex;
                this.labindex.Text = ipageindex.ToString();
            }

            this._refresh();
        }

        private void lkLast_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Jumps straight to the page count shown in its label.
            _PageIndex = Convert.ToInt32(labpcount.Text);
            labindex.Text = labpcount.Text;
            this._refresh();
        }

        private void lkGo_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            int iGo = 0;
            try
            {
                // Text that isn't a number falls back to page 1 and resets the box to "1".
                iGo = Convert.ToInt32(txtGo.Text);
            }
            catch
            {
                iGo = 1;
                txtGo.Text = "1";
            }

            // Keeps the target within 1 to the page count, e.g. "7" with 3 pages goes to 3, and
            // echoes the result back into the box.
            if (iGo <= 0)
            {
                iGo = 1;
            }
            int ipcount = Convert.ToInt32(labpcount.Text);
            if (iGo > ipcount)
            {
                _PageIndex = ipcount;
            }
            else
            {
                _PageIndex = iGo;
            }
            this.labindex.Text = _PageIndex.ToString ();
            this.txtGo.Text = _PageIndex.ToString();

            this._refresh();
        }
    }
}
