using System.Windows.Forms;
using SelviBex.Editor;

namespace SelviBex.WebSite
{
	/// <summary>
	/// The run messages of the selected page and its recorded and run request and response
	/// headers, one read-only message editor (Emsg highlighting, folding) per tab.
	/// </summary>
	public class ucRunStatus : UserControl
	{
		readonly TabControl tabStatus = new TabControl();
		readonly ISTextEditor[] mEditors = new ISTextEditor[5];

		public ucRunStatus()
		{
			string[] titles = { "Run Status", "Record Request", "Run Request", "Record Response", "Run Response" };
			tabStatus.Dock = DockStyle.Fill;
			for (int i = 0; i < titles.Length; i++)
			{
				ISTextEditor editor = new ISTextEditor();
				editor.Dock = DockStyle.Fill;
				editor.InitMessageEditor();
				editor.IsReadOnly = true;
				mEditors[i] = editor;
				TabPage page = new TabPage(titles[i]);
				page.Controls.Add(editor);
				tabStatus.TabPages.Add(page);
			}
			Controls.Add(tabStatus);
		}

		public string RunStatus { get { return GetText(0); } set { SetText(0, value); } }
		public string RecordRequest { get { return GetText(1); } set { SetText(1, value); } }
		public string RunRequest { get { return GetText(2); } set { SetText(2, value); } }
		public string RecordResponse { get { return GetText(3); } set { SetText(3, value); } }
		public string RunResponse { get { return GetText(4); } set { SetText(4, value); } }

		string GetText(int i)
		{
			return mEditors[i].EditText;
		}

		void SetText(int i, string text)
		{
			mEditors[i].EditText = text ?? string.Empty;
			mEditors[i].UpdateFoldings();
			mEditors[i].RefreshEdit();
		}

		/// <summary>
		/// Removes the recorded request and response tabs, which show the author's recorded
		/// headers and post data, for a template its user may not edit.
		/// </summary>
		public void RemoveNotEditableTab()
		{
			tabStatus.TabPages.Remove(mEditors[3].Parent as TabPage);
			tabStatus.TabPages.Remove(mEditors[1].Parent as TabPage);
		}
	}
}
