using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Csla;
using ApplicationContext = Csla.ApplicationContext;
using SelviBex.Library;
using SelviBex.WebSite;

namespace SelviBex.User
{
    /// <summary>
    /// The template header dialog: name and description, the share level of a server template and
    /// the file of a local one (a choice between both kinds when the form offers both). OK saves a
    /// new template, or the header of the one given to SetTemplate, and GetTemplate returns it.
    /// </summary>
    public class NewTemplateBase : Form
    {
        /// <summary>
        /// Null until SetTemplate is called or a new template saves; GetTemplate returns this.
        /// </summary>
        private Template mTemplate;
        private readonly TableLayoutPanel tlpFields = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, Padding = new Padding(8) };
        protected readonly RadioButton rdoLocal = new RadioButton { Text = "Local", AutoSize = true, Checked = true };
        protected readonly RadioButton rdoServer = new RadioButton { Text = "Server", AutoSize = true };
        protected readonly TextBox txtName = new TextBox();
        protected readonly TextBox txtDescription = new TextBox { Multiline = true, Height = 60, ScrollBars = ScrollBars.Vertical };
        protected readonly ComboBox cbxShareLevel = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        protected readonly TextBox txtFile = new TextBox();
        protected readonly Button btnFile = new Button { Text = "File...", AutoSize = true };
        /// <summary>
        /// It has no DialogResult, so the dialog closes only when btnOK_Click passes its checks and
        /// the save succeeds.
        /// </summary>
        protected readonly Button btnOK = new Button { Text = "&OK" };
        protected readonly Button btnCancel = new Button { Text = "&Cancel", DialogResult = DialogResult.Cancel };

        protected NewTemplateBase(string caption, bool bLocal, bool bServer)
        {
            Text = caption;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(420, 210);
            tlpFields.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            tlpFields.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            // The Kind row appears only when both kinds are offered. Otherwise the flags alone fix
            // the kind.
            if (bLocal && bServer)
            {
                FlowLayoutPanel kind = new FlowLayoutPanel { AutoSize = true };
                kind.Controls.AddRange(new Control[] { rdoLocal, rdoServer });
                AddRow(new Label { Text = "Kind:" }, kind);
            }
            // SetKind and btnOK_Click read only rdoServer. This line alone fixes the kind when the
            // Kind row is absent: server only when server alone is offered.
            rdoServer.Checked = bServer && !bLocal;
            AddRow(new Label { Text = "Name:" }, txtName);
            AddRow(new Label { Text = "Description:" }, txtDescription);
            if (bServer)
            {
                foreach (ShareLevel level in Enum.GetValues(typeof(ShareLevel)))
                    cbxShareLevel.Items.Add(level);
                // Starts at None. A drop-down list cannot be cleared by the user, so the cast in
                // btnOK_Click always finds an item.
                cbxShareLevel.SelectedItem = ShareLevel.None;
                AddRow(new Label { Text = "Share Level:" }, cbxShareLevel);
            }
            // The File... button takes the label column of its row.
            if (bLocal)
                AddRow(btnFile, txtFile);
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            // Right-to-left flow puts Cancel at the far right, with OK to its left.
            buttons.Controls.AddRange(new Control[] { btnCancel, btnOK });
            Controls.Add(tlpFields);
            Controls.Add(buttons);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            rdoServer.CheckedChanged += (s, e) => SetKind();
            btnFile.Click += btnFile_Click;
            btnOK.Click += btnOK_Click;
            // Run once so the enabled fields match the starting kind.
            SetKind();
        }

        private void AddRow(Control label, Control field)
        {
            label.Anchor = AnchorStyles.Left;
            if (label is Label)
                ((Label)label).AutoSize = true;
            field.Dock = DockStyle.Fill;
            tlpFields.Controls.Add(label);
            tlpFields.Controls.Add(field);
        }

        private void SetKind()
        {
            cbxShareLevel.Enabled = rdoServer.Checked;
            // A template being edited keeps its file, so the file fields stay locked once
            // mTemplate is set.
            txtFile.Enabled = btnFile.Enabled = !rdoServer.Checked && mTemplate == null;
        }

        /// <summary>Edit the header of t: its kind and file stay as they are.</summary>
        public void SetTemplate(Template t)
        {
            mTemplate = t;
            Text = "Edit Template Header";
            // Both radios are set. Without the Kind row they share no container, so checking one
            // does not clear the other.
            rdoServer.Checked = t.IsServer;
            rdoLocal.Checked = t.IsLocal;
            rdoLocal.Enabled = rdoServer.Enabled = false;
            txtName.Text = t.Name;
            txtDescription.Text = t.Description;
            if (t.IsServer)
                cbxShareLevel.SelectedItem = t.ShareLevel;
            else
                txtFile.Text = t.LocalPath;
            SetKind();
        }

        public Template GetTemplate()
        {
            return mTemplate;
        }

        private void btnFile_Click(object sender, EventArgs e)
        {
            // The template name is offered as the file name.
            using (SaveFileDialog dlg = new SaveFileDialog { Filter = Template.FileFilter, FileName = txtName.Text.Trim() })
            {
                if (dlg.ShowDialog(this) == DialogResult.OK)
                    txtFile.Text = dlg.FileName;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // A name is required for new and edited templates alike; the dialog stays open without
            // one.
            if (txtName.Text.Trim().Length == 0)
            {
                MessageBox.Show("Please input the template name.");
                return;
            }
            Template t = mTemplate;
            if (t == null)
            {
                // The signed-in name becomes both owner and user of a new template.
                string user = ApplicationContext.User.Identity.Name;
                if (rdoServer.Checked)
                {
                    t = new Template { IsServer = true, ServerTemplate = BizTemplate.NewBizTemplate(user, Guid.NewGuid(), false) };
                }
                else
                {
                    // A file is required only for a new local template.
                    if (txtFile.Text.Trim().Length == 0)
                    {
                        MessageBox.Show("Please choose the template file.");
                        return;
                    }
                    // Stored as a full path, so a relative entry is resolved against the current
                    // directory now, not later.
                    t = new Template { LocalPath = Path.GetFullPath(txtFile.Text.Trim()) };
                }
                t.Owner = user;
                t.UserName = user;
            }
            t.Name = txtName.Text.Trim();
            t.Description = txtDescription.Text.Trim();
            if (t.IsServer)
                t.ShareLevel = (ShareLevel)cbxShareLevel.SelectedItem;
            // A failed save keeps the dialog open, and for a new template mTemplate stays null.
            if (t.SaveTemplate())
            {
                mTemplate = t;
                DialogResult = DialogResult.OK;
            }
        }
    }
}
