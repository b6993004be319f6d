using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SelviBex.Services
{
	/// <summary>
	/// How the cells of a column are edited: not at all, in a text box, or in a combo box offering
	/// the list bound to the column (other text can still be typed).
	/// </summary>
	public enum MELRANOR_ListViewColumnStyle
	{
		ReadOnly,
		TextBox,
		List
	}

	public class MELRANOR_ColumnHeader : ColumnHeader
	{
		public MELRANOR_ListViewColumnStyle ColumnStyle { get; set; }
	}

	public static class ConstClass
	{
		/// <summary>
		/// The script tags a page's Url, PostData and Referer may hold; the runner replaces each
		/// with the site's or page's value before the request is sent.
		/// </summary>
		public static readonly string[] ScriptTags = new string[] {
			"<%Page.Site.UserName%>", "<%Page.Site.Password%>", "<%Page.Site.PrivacyData%>",
			"<%Page.Site.Data%>", "<%Page.Site.Tag%>",
			"<%Page.PrePage.Data%>", "<%Page.PrePage.Tag%>", "<%Page.PrePage.VerificationCode%>",
			"<%Page.Data%>", "<%Page.Tag%>", "<%Page.VerificationCode%>" };
	}

	/// <summary>
	/// A details list view whose cells are edited in place on double click, as each column's
	/// MELRANOR_ColumnHeader.ColumnStyle says. Enter or leaving the box keeps the text, Escape
	/// drops it.
	/// </summary>
	public class MELRANOR_EditListView : ListView
	{
		readonly TextBox mEdit = new TextBox();
		readonly ComboBox mCombo = new ComboBox();
		readonly Dictionary<int, string[]> mLists = new Dictionary<int, string[]>();
		Control mEditor;
		ListViewItem mItem;
		int mColumn;

		public MELRANOR_EditListView()
		{
			foreach (Control c in new Control[] { mEdit, mCombo })
			{
				c.Visible = false;
				c.KeyDown += Editor_KeyDown;
				c.Leave += delegate { EndEdit(true); };
				// Enter and Escape end the edit only, not the dialog's OK or Cancel.
				c.PreviewKeyDown += delegate(object s, PreviewKeyDownEventArgs e) { e.IsInputKey = e.KeyCode == Keys.Enter || e.KeyCode == Keys.Escape; };
			}
			mEdit.BorderStyle = BorderStyle.FixedSingle;
			mCombo.DropDownStyle = ComboBoxStyle.DropDown;
		}

		public Color EditBgColor { get { return mEdit.BackColor; } set { mEdit.BackColor = value; } }
		public Font EditFont { get { return mEdit.Font; } set { mEdit.Font = value; } }
		public Color ComboBoxBgColor { get { return mCombo.BackColor; } set { mCombo.BackColor = value; } }
		public Font ComboBoxFont { get { return mCombo.Font; } set { mCombo.Font = value; } }

		/// <summary>
		/// The choices offered when a cell of the column is edited in a combo box.
		/// </summary>
		public void BoundListToColumn(int column, string[] list)
		{
			mLists[column] = list;
		}

		protected override void OnDoubleClick(EventArgs e)
		{
			base.OnDoubleClick(e);
			Point p = PointToClient(Cursor.Position);
			ListViewHitTestInfo hit = HitTest(p);
			if (hit.Item == null)
				return;
			int x = hit.Item.Bounds.Left;
			for (int i = 0; i < Columns.Count; i++)
			{
				int w = Columns[i].Width;
				if (p.X >= x && p.X < x + w)
				{
					StartEdit(hit.Item, i);
					return;
				}
				x += w;
			}
		}

		/// <summary>
		/// Puts the column's editor over the cell of item.
		/// </summary>
		void StartEdit(ListViewItem item, int column)
		{
			EndEdit(true);
			MELRANOR_ColumnHeader ch = Columns[column] as MELRANOR_ColumnHeader;
			if (ch == null || ch.ColumnStyle == MELRANOR_ListViewColumnStyle.ReadOnly)
				return;
			while (item.SubItems.Count <= column)
				item.SubItems.Add(string.Empty);
			int left = item.Bounds.Left;
			for (int i = 0; i < column; i++)
				left += Columns[i].Width;
			if (ch.ColumnStyle == MELRANOR_ListViewColumnStyle.List)
			{
				mCombo.Items.Clear();
				string[] list;
				if (mLists.TryGetValue(column, out list))
					mCombo.Items.AddRange(list);
				mEditor = mCombo;
			}
			else
				mEditor = mEdit;
			mItem = item;
			mColumn = column;
			// The editor sits over the list in its parent: Mono keeps a list's own child controls under its items.
			Parent.Controls.Add(mEditor);
			mEditor.Bounds = new Rectangle(Parent.PointToClient(PointToScreen(new Point(left, item.Bounds.Top))), new Size(Columns[column].Width, Math.Max(item.Bounds.Height, mEditor.Height)));
			mEditor.Text = item.SubItems[column].Text;
			mEditor.Visible = true;
			mEditor.BringToFront();
			mEditor.Focus();
		}

		void EndEdit(bool keep)
		{
			if (mEditor == null)
				return;
			Control editor = mEditor;
			mEditor = null;
			if (keep)
				mItem.SubItems[mColumn].Text = editor.Text;
			editor.Visible = false;
		}

		void Editor_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Escape)
			{
				EndEdit(e.KeyCode == Keys.Enter);
				e.Handled = true;
				Focus();
			}
		}
	}
}
