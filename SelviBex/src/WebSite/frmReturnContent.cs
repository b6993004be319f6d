using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using WST;

namespace SelviBex.WebSite
{
	/// <summary>
	/// What a page's run returned: its source (or, for a file, where it was saved), image, plain
	/// text and links. The window is reused: closing it only hides it.
	/// </summary>
	public class frmReturnContent : Form
	{
		readonly TabControl tabContent = new TabControl();
		readonly TabPage tabSource = new TabPage("Source"), tabImage = new TabPage("Image"), tabPlainText = new TabPage("Plain Text"), tabLinks = new TabPage("Links");
		readonly TextBox txtSource = NewTextBox(), txtPlainText = NewTextBox();
		readonly PictureBox picImage = new PictureBox();
		readonly ListBox lstLinks = new ListBox();
		HttpContentType mContentType;
		string mTName;
		List<string> mLinks;

		public frmReturnContent()
		{
			picImage.SizeMode = PictureBoxSizeMode.AutoSize;
			lstLinks.Dock = DockStyle.Fill;
			tabSource.Controls.Add(txtSource);
			tabImage.AutoScroll = true;
			tabImage.Controls.Add(picImage);
			tabPlainText.Controls.Add(txtPlainText);
			tabLinks.Controls.Add(lstLinks);
			tabContent.Dock = DockStyle.Fill;
			tabContent.TabPages.AddRange(new TabPage[] { tabSource, tabImage, tabPlainText, tabLinks });
			Controls.Add(tabContent);
			ClientSize = new Size(640, 480);
			Text = "Return Content";
		}

		static TextBox NewTextBox()
		{
			TextBox tb = new TextBox();
			tb.Multiline = true;
			tb.ReadOnly = true;
			tb.ScrollBars = ScrollBars.Both;
			tb.WordWrap = false;
			tb.Dock = DockStyle.Fill;
			return tb;
		}

		/// <summary>
		/// Brings the tab of the content type to the front: the image for an image, the source
		/// otherwise.
		/// </summary>
		public HttpContentType ContentType
		{
			get { return mContentType; }
			set
			{
				mContentType = value;
				tabContent.SelectedTab = value == HttpContentType.Image ? tabImage : tabSource;
			}
		}

		public string Source { get { return txtSource.Text; } set { txtSource.Text = value; } }
		public Image RImage { get { return picImage.Image; } set { picImage.Image = value; } }
		public string PlainText { get { return txtPlainText.Text; } set { txtPlainText.Text = value; } }

		public List<string> Links
		{
			get { return mLinks; }
			set
			{
				mLinks = value;
				lstLinks.Items.Clear();
				if (value != null)
					lstLinks.Items.AddRange(value.ToArray());
			}
		}

		/// <summary>
		/// The template's name, shown in the title.
		/// </summary>
		public string TName
		{
			get { return mTName; }
			set
			{
				mTName = value;
				Text = "Return Content - " + value;
			}
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			base.OnFormClosing(e);
			if (e.CloseReason == CloseReason.UserClosing)
			{
				e.Cancel = true;
				Hide();
			}
		}
	}
}
