using System;
using System.Collections.Generic;
using System.Windows.Forms;
using WST;

namespace SelviBex.Browser
{
    /// <summary>
    /// The recorder's options: which types of content the browsers' requests are recorded for.
    /// </summary>
    public class frmRecordOptions : Form
    {
        private static frmRecordOptions mInstances;
        /// <summary>
        /// Static, so the choices outlive the form and apply to every browser. At start every
        /// content type is recorded.
        /// </summary>
        private static readonly List<HttpContentType> mRecorded = new List<HttpContentType>((HttpContentType[])Enum.GetValues(typeof(HttpContentType)));
        private readonly CheckedListBox lstTypes = new CheckedListBox();

        public frmRecordOptions()
        {
            Text = "Record Options";
            lstTypes.Dock = DockStyle.Fill;
            lstTypes.CheckOnClick = true;
            foreach (HttpContentType type in Enum.GetValues(typeof(HttpContentType)))
                lstTypes.Items.Add(type, mRecorded.Contains(type));
            lstTypes.ItemCheck += (s, e) =>
            {
                // ItemCheck fires before the check changes, so NewValue is the state being set.
                // Removing first and adding only on Checked keeps each type in the list at most
                // once.
                mRecorded.Remove((HttpContentType)lstTypes.Items[e.Index]);
                if (e.NewValue == CheckState.Checked)
                    mRecorded.Add((HttpContentType)lstTypes.Items[e.Index]);
            };
            Button btnOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            Controls.Add(lstTypes);
            Controls.Add(btnOK);
            AcceptButton = btnOK;
            ClientSize = new System.Drawing.Size(260, 120);
        }

        public static frmRecordOptions Instances
        {
            get
            {
                // A closed form is disposed, so a fresh one is built, and its checks are read back
                // from mRecorded.
                if (mInstances == null || mInstances.IsDisposed)
                    mInstances = new frmRecordOptions();
                return mInstances;
            }
        }

        public static bool IsRecorded(HttpContentType type)
        {
            return mRecorded.Contains(type);
        }
    }
}
