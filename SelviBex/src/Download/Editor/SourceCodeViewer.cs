using System;
using System.Drawing;
using System.Windows.Forms;

namespace SelviBex.Download.Editor
{
	/// <summary>
	/// A dialog showing a text. Source gives the edited text after OK and the text it was given
	/// otherwise.
	/// </summary>
	public class SourceCodeViewer : Form
	{
		TextBox txtSource = new TextBox();
		string mSource;

		public SourceCodeViewer()
		{
			Button ok, cancel;
			FlowLayoutPanel buttons = ButtonBar(out ok, out cancel);
			txtSource.Multiline = true;
			txtSource.ScrollBars = ScrollBars.Both;
			txtSource.WordWrap = false;
			txtSource.AcceptsReturn = true;
			txtSource.AcceptsTab = true;
			txtSource.Dock = DockStyle.Fill;
			txtSource.Font = new Font("Courier New", 9F);
			Controls.Add(txtSource);
			Controls.Add(buttons);
			AcceptButton = null;
			CancelButton = cancel;
			ClientSize = new Size(600, 400);
			StartPosition = FormStartPosition.CenterScreen;
			Text = "Source Viewer";
		}

		/// <summary>
		/// An OK / Cancel bar at the bottom of a dialog, as the editors' dialogs use it.
		/// </summary>
		internal static FlowLayoutPanel ButtonBar(out Button ok, out Button cancel)
		{
			ok = new Button();
			cancel = new Button();
			ok.Text = "&OK";
			ok.DialogResult = DialogResult.OK;
			cancel.Text = "&Cancel";
			cancel.DialogResult = DialogResult.Cancel;
			FlowLayoutPanel buttons = new FlowLayoutPanel();
			buttons.Dock = DockStyle.Bottom;
			buttons.FlowDirection = FlowDirection.RightToLeft;
			buttons.Height = 32;
			buttons.Controls.AddRange(new Control[] { cancel, ok });
			return buttons;
		}

		public string Source
		{
			get { return DialogResult == DialogResult.OK ? txtSource.Text : mSource; }
			set { mSource = value; txtSource.Text = value; }
		}

		public bool ReadOnly
		{
			get { return txtSource.ReadOnly; }
			set { txtSource.ReadOnly = value; }
		}
	}
}
