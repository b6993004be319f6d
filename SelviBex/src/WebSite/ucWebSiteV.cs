using System;
using System.Windows.Forms;
using SelviBex.Download.Settings;

namespace SelviBex.WebSite
{
    public delegate void SetValueEventHandler();

    /// <summary>
    /// The template panel's side view: the run note, the selected node's description and, for a
    /// site, its privacy data to fill in. SetValue is raised when the user changes that data.
    /// </summary>
    public class ucWebSiteV : UserControl
    {
        public event SetValueEventHandler SetValue;

        private TableLayoutPanel table = new TableLayoutPanel();
        private TextBox txtNote, txtDescription, txtUserName, txtPassword, txtPrivacyData;
        private Label lblUserName, lblPassword, lblPrivacyData;
        private DataSettings mSettings;
        /// <summary>
        /// True while Settings fills the boxes. TextChanged raised by loading then neither writes
        /// back nor raises SetValue.
        /// </summary>
        private bool mLoading;

        public ucWebSiteV()
        {
            table.Dock = DockStyle.Fill;
            table.ColumnCount = 2;
            table.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            Label l;
            txtNote = AddRow("Note", true, out l);
            txtNote.ForeColor = System.Drawing.Color.Red;
            txtDescription = AddRow("Description", true, out l);
            txtUserName = AddRow("User Name", false, out lblUserName);
            txtPassword = AddRow("Password", false, out lblPassword);
            txtPassword.UseSystemPasswordChar = true;
            txtPrivacyData = AddRow("Privacy Data", false, out lblPrivacyData);
            Controls.Add(table);
            // Starts with no settings: empty, disabled boxes and the default labels.
            Settings = null;
        }

        private TextBox AddRow(string name, bool readOnly, out Label label)
        {
            label = new Label { Text = name, AutoSize = true, Anchor = AnchorStyles.Left };
            // Read-only rows are multi-line and 40 high. Editable rows are single-line and write
            // back on every change.
            TextBox box = new TextBox { ReadOnly = readOnly, Multiline = readOnly, Dock = DockStyle.Fill };
            if (readOnly)
                box.Height = 40;
            else
                box.TextChanged += new EventHandler(Setting_TextChanged);
            table.Controls.Add(label);
            table.Controls.Add(box);
            return box;
        }

        public string Note
        {
            get { return txtNote.Text; }
            set { txtNote.Text = value; }
        }

        public string Description
        {
            get { return txtDescription.Text; }
            set { txtDescription.Text = value; }
        }

        /// <summary>
        /// The site's privacy data shown for editing (its hints name the fields); null empties
        /// and locks the fields.
        /// </summary>
        public DataSettings Settings
        {
            get { return mSettings; }
            set
            {
                mSettings = value;
                // Must be set before the boxes change, or filling them would copy half-loaded
                // values into the new settings.
                mLoading = true;
                bool hasSettings = value != null;
                txtUserName.Text = hasSettings ? value.UserName : string.Empty;
                txtPassword.Text = hasSettings ? value.Password : string.Empty;
                txtPrivacyData.Text = hasSettings ? value.PrivacyData : string.Empty;
                // An empty or null hint falls back to the default label.
                lblUserName.Text = hasSettings && !String.IsNullOrEmpty(value.UserNameHint) ? value.UserNameHint : "User Name";
                lblPassword.Text = hasSettings && !String.IsNullOrEmpty(value.PasswordHint) ? value.PasswordHint : "Password";
                lblPrivacyData.Text = hasSettings && !String.IsNullOrEmpty(value.PrivacyDataHint) ? value.PrivacyDataHint : "Privacy Data";
                // Disabled without settings, so nothing can be typed with nowhere to store it.
                txtUserName.Enabled = txtPassword.Enabled = txtPrivacyData.Enabled = hasSettings;
                mLoading = false;
            }
        }

        private void Setting_TextChanged(object sender, EventArgs e)
        {
            if (mLoading || mSettings == null)
                return;
            // All three fields are copied on any change, not only the one edited.
            mSettings.UserName = txtUserName.Text;
            mSettings.Password = txtPassword.Text;
            mSettings.PrivacyData = txtPrivacyData.Text;
            // Raised after mSettings holds the new values, so handlers read them.
            if (SetValue != null)
                SetValue();
        }
    }
}
