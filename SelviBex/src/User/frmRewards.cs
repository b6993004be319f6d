using System;
using System.Drawing;
using System.Windows.Forms;
using SelviBex.Library;
using SelviBex.Library.Security;
using SelviBex.Services.Controls;

namespace SelviBex.User
{
    /// <summary>
    /// The users who named the signed-in user as referee, with their roles and PayRef, and his
    /// reward rate: the identity's own RefRate, or Configs.Rewards when he has none.
    /// </summary>
    public class frmRewards : Form
    {
        private readonly Label lblRate = new Label { Dock = DockStyle.Top, Height = 24, TextAlign = ContentAlignment.MiddleLeft };
        private readonly ListView lvPupils = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };

        public frmRewards()
        {
            Text = "Rewards";
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            ClientSize = new Size(460, 300);
            lvPupils.Columns.Add("User", 200);
            lvPupils.Columns.Add("Role", 120);
            lvPupils.Columns.Add("Pay Referee", 100);
            lvPupils.ColumnClick += (s, e) => ListViewSorter.SortListView(lvPupils, e);
            Controls.Add(lvPupils);
            // Added after the list: the last control added docks first, so the Top label takes its
            // strip and the Fill list takes the rest.
            Controls.Add(lblRate);
        }

        /// <summary>
        /// Data is read in OnLoad, so the server is asked only when the form is shown.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The signed-in identity must be a SelviBexIdentity.
            SelviBexIdentity identity = Csla.ApplicationContext.User.Identity as SelviBexIdentity;
            // A RefRate of 0 means none, and the Configs.Rewards setting is shown instead. "0.##"
            // drops trailing zeros: 12.5 shows as "12.5" and 10 as "10".
            string rate = identity.RefRate != 0 ? identity.RefRate.ToString("0.##") : Config.GetConfig(Configs.Rewards.ToString());
            lblRate.Text = "Your reward rate: " + rate + "%";
            foreach (PupilInfo pupil in BizReadOnlyPupilList.GetPupils(identity.Name))
            {
                lvPupils.Items.Add(new ListViewItem(new[] {
                    pupil.ShowSid ? pupil.Sid.ToString() : pupil.UserName, pupil.Role, pupil.PayRef.ToString() }));
            }
        }
    }
}
