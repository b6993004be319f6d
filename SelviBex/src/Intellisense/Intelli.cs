using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SelviBex.Intellisense
{
	/// <summary>
	/// A completion list entry: its text and the image index of its kind.
	/// </summary>
	public class GListBoxItem
	{
		public GListBoxItem(string text, int imageIndex)
		{
			Text = text;
			ImageIndex = imageIndex;
		}

		public string Text { get; set; }
		public int ImageIndex { get; set; }

		public override string ToString()
		{
			return Text;
		}
	}

	/// <summary>
	/// A list box drawing each GListBoxItem with its image from ImageList.
	/// </summary>
	public class GListBox : ListBox
	{
		public GListBox()
		{
			DrawMode = DrawMode.OwnerDrawFixed;
		}

		public GListBox(IContainer container) : this()
		{
			container.Add(this);
		}

		public ImageList ImageList { get; set; }

		/// <summary>
		/// The text of the selected entry, or "".
		/// </summary>
		public string SelectedText
		{
			get { return SelectedItem == null ? string.Empty : SelectedItem.ToString(); }
		}

		protected override void OnDrawItem(DrawItemEventArgs e)
		{
			e.DrawBackground();
			e.DrawFocusRectangle();
			if (e.Index < 0 || e.Index >= Items.Count)
				return;
			GListBoxItem item = Items[e.Index] as GListBoxItem;
			int x = e.Bounds.Left;
			if (item != null && ImageList != null && item.ImageIndex >= 0 && item.ImageIndex < ImageList.Images.Count)
			{
				ImageList.Draw(e.Graphics, x, e.Bounds.Top, item.ImageIndex);
				x += ImageList.ImageSize.Width;
			}
			TextRenderer.DrawText(e.Graphics, Items[e.Index].ToString(), e.Font, new Point(x, e.Bounds.Top), e.ForeColor);
		}
	}

	/// <summary>
	/// Drives the completion list of the code editor: the member words put in for the word
	/// before the caret, and keywords (such as the root "Page") shown by kind.
	/// </summary>
	public class Intelli
	{
		readonly GListBox mList;
		readonly List<GListBoxItem> mKeyWords = new List<GListBoxItem>();

		public Intelli(GListBox list)
		{
			mList = list;
		}

		public Point Location
		{
			get { return mList.Location; }
			set { mList.Location = value; }
		}

		public bool Visible
		{
			get { return mList.Visible; }
			set
			{
				mList.Visible = value;
				if (value)
					mList.BringToFront();
			}
		}

		public void Hide()
		{
			Visible = false;
		}

		public int Count()
		{
			return mList.Items.Count;
		}

		public void Clear()
		{
			mList.Items.Clear();
		}

		public void AddWord(GListBoxItem item)
		{
			mList.Items.Add(item);
			if (mList.SelectedIndex < 0)
				mList.SelectedIndex = 0;
		}

		public void ClearKeyWord()
		{
			mKeyWords.Clear();
		}

		/// <summary>
		/// Keeps a keyword of a kind; kind is also its image index in the list. The description and
		/// namespace are not shown.
		/// </summary>
		public void AddKeyWord(string word, string description, string nameSpace, int kind)
		{
			mKeyWords.Add(new GListBoxItem(word, kind));
		}

		/// <summary>
		/// Fills the list with the keywords of one kind.
		/// </summary>
		public void Filter(int kind)
		{
			Clear();
			foreach (GListBoxItem k in mKeyWords)
			{
				if (k.ImageIndex == kind)
					AddWord(k);
			}
		}
	}
}
