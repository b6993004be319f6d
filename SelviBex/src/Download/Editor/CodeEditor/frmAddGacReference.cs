using System;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace SelviBex.Download.Editor.CodeEditor
{
	/// <summary>
	/// Lists the assemblies installed in this runtime's global assembly cache (Mono keeps it in
	/// "gac" beside the framework folders: gac/Name/Version_Culture_PublicKeyToken/Name.dll) and
	/// returns the one picked.
	/// </summary>
	public class frmAddGacReference : Form
	{
		ListView lvGac = new ListView();

		public frmAddGacReference()
		{
			Button ok, cancel;
			FlowLayoutPanel buttons = SourceCodeViewer.ButtonBar(out ok, out cancel);
			lvGac.View = View.Details;
			lvGac.FullRowSelect = true;
			lvGac.MultiSelect = false;
			lvGac.HideSelection = false;
			lvGac.Dock = DockStyle.Fill;
			lvGac.Columns.Add("Component Name", 200);
			lvGac.Columns.Add("Version", 100);
			lvGac.Columns.Add("Detail", 300);
			lvGac.ColumnClick += delegate(object s, ColumnClickEventArgs e) { SelviBex.Services.Controls.ListViewSorter.SortListView(lvGac, e); };
			// A double-click that leaves nothing selected does not close the dialog.
			lvGac.DoubleClick += delegate { if (SelectedAsm != null) { DialogResult = DialogResult.OK; } };
			ok.Enabled = false;
			lvGac.SelectedIndexChanged += delegate { ok.Enabled = SelectedAsm != null; };
			Controls.Add(lvGac);
			Controls.Add(buttons);
			AcceptButton = ok;
			CancelButton = cancel;
			ClientSize = new Size(620, 420);
			StartPosition = FormStartPosition.CenterParent;
			Text = "Add Reference";
			// Trimming any trailing separator makes GetDirectoryName return the folder above the
			// runtime folder, where gac is looked for.
			FillGac(Path.Combine(Path.GetDirectoryName(RuntimeEnvironment.GetRuntimeDirectory().TrimEnd(Path.DirectorySeparatorChar)), "gac"));
		}

		void FillGac(string gac)
		{
			// Without a gac folder the list stays empty and OK stays disabled.
			if (!Directory.Exists(gac))
				return;
			lvGac.BeginUpdate();
			foreach (string nameDir in Directory.GetDirectories(gac))
			{
				string name = Path.GetFileName(nameDir);
				foreach (string verDir in Directory.GetDirectories(nameDir))
				{
					string[] parts = Path.GetFileName(verDir).Split('_');
					// Folders of another shape, or without Name.dll inside, are skipped.
					if (parts.Length != 3 || !File.Exists(Path.Combine(verDir, name + ".dll")))
						continue;
					DomAssemblyName dan = new DomAssemblyName(string.Format("{0}, Version={1}, Culture={2}, PublicKeyToken={3}",
						name, parts[0], parts[1] == string.Empty ? "neutral" : parts[1], parts[2]));
					ListViewItem lvi = new ListViewItem(new string[] { dan.ShortName, dan.Version, dan.FullName });
					// The name rides in Tag, so SelectedAsm still finds the right one after the
					// columns are sorted.
					lvi.Tag = dan;
					lvGac.Items.Add(lvi);
				}
			}
			lvGac.EndUpdate();
		}

		/// <summary>
		/// The selected assembly, or null.
		/// </summary>
		public DomAssemblyName SelectedAsm
		{
			get { return lvGac.SelectedItems.Count > 0 ? lvGac.SelectedItems[0].Tag as DomAssemblyName : null; }
		}
	}
}
