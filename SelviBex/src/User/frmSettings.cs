/*
 * Shows a settings dialog with one check box for whether the Sid replaces the live id in display
 * fields. On load the check box and window title are filled from the current Csla identity; on OK
 * a changed value is written to both that identity and the cached BizUser, the user is saved, and
 * the template window is refreshed if it is showing. Cancel closes the dialog through the form's
 * CancelButton mapping.
 */
using System;
using System.Windows.Forms;
using SelviBex.WebSite;
using SelviBex.User;
using SelviBex.Library;

namespace SelviBex.User
{
    public partial class frmSettings : Form
    {
        /// <summary>
        /// Static, so one cached user is shared by every instance of this form.
        /// </summary>
        static BizUser mUser;
        public static BizUser User
        {
            get
            {
                // Fetched only on first read, keyed by the current identity's name; later reads
                // reuse it until the setter replaces it.
                if (mUser == null)
                    mUser = BizUser.GetBizUser(Csla.ApplicationContext.User.Identity.Name);
                return mUser;
            }
            set
            {
                mUser = value;
            }
        }
        public frmSettings()
        {
            InitializeComponent();
        }

        private void frmSettings_Load(object sender, EventArgs e)
        {
            chkShowSid.Checked = (Csla.ApplicationContext.User.Identity as Library.Security.SelviBexIdentity).ShowSid;
            this.Text = this.Text + "(Your Sid:" + (Csla.ApplicationContext.User.Identity as SelviBex.Library.Security.SelviBexIdentity).Sid.ToString() + ")";
        }

        public static bool IsWindowsVistaOrNewer
        {
            get { return Environment.OSVersion.Version.Major >= 6; }
        }

        private void OK_Click(object sender, EventArgs e)
        {
            // When the box matches the identity's current flag, nothing is saved and the dialog
            // just closes.
            if (chkShowSid.Checked != (Csla.ApplicationContext.User.Identity as SelviBex.Library.Security.SelviBexIdentity).ShowSid)
            {
                (Csla.ApplicationContext.User.Identity as SelviBex.Library.Security.SelviBexIdentity).ShowSid = chkShowSid.Checked;
                User.ShowSid = chkShowSid.Checked;
                // Stores the object Save returns, so later reads of User see the saved state.
                User = User.Save();
                if (frmMyTemplate.Instance.Visible)
                {
                    frmMyTemplate.Instance.RefreshTemplate();
                }
            }
            Close();
        }

    }
}
