// Stand-in for ICSharpCode.TextEditor (not served here), written from its callers in SelviBex.Editor
// and CodeForm: the editor control, its text area (a RichTextBox), caret and selection.
using System;
using System.Drawing;
using System.Windows.Forms;
using ICSharpCode.TextEditor.Document;

namespace ICSharpCode.TextEditor {
	/// <summary>A line/column position: X is the column, Y the line, both 0-based.</summary>
	public struct TextLocation {
		public TextLocation(int column, int line) {
			X = column;
			Y = line;
		}

		public int X { get; set; }
		public int Y { get; set; }
	}

	public class TextEditorProperties {
		public bool EnableFolding { get; set; } = true;
	}

	public class TextEditorControl : UserControl {
		public TextEditorControl() {
			ActiveTextAreaControl = new TextAreaControl();
			Controls.Add(ActiveTextAreaControl);
			ActiveTextAreaControl.TextArea.TextChanged += (s, e) => OnTextChanged(e);
		}

		public TextAreaControl ActiveTextAreaControl { get; }
		public IDocument Document { get { return ActiveTextAreaControl.TextArea.Document; } }
		public System.Text.Encoding Encoding { get; set; } = System.Text.Encoding.Default;

		public override string Text {
			get { return Document.TextContent; }
			set { Document.TextContent = value; }
		}

		public bool IsReadOnly {
			get { return Document.ReadOnly; }
			set { Document.ReadOnly = value; }
		}

		// Display options; the RichTextBox draws no markers, rulers or line numbers for them.
		public bool ShowSpaces { get; set; }
		public bool ShowTabs { get; set; }
		public bool ShowEOLMarkers { get; set; }
		public bool ShowInvalidLines { get; set; }
		public bool ShowLineNumbers { get; set; }
		public bool ShowMatchingBracket { get; set; }
		public bool ShowVRuler { get; set; }
	}

	public class TextAreaControl : Panel {
		public TextAreaControl() {
			Dock = DockStyle.Fill;
			TextArea = new TextArea();
			Controls.Add(TextArea);
		}

		public TextArea TextArea { get; }

		/// <summary>Brings the start of the line into view; the caret moves there.</summary>
		public void ScrollTo(int line) {
			TextArea.Select(TextArea.doc.PositionToOffset(new TextLocation(0, line)), 0);
			TextArea.ScrollToCaret();
		}
	}

	/// <summary>The text area: the RichTextBox the user types into; it raises the key events.</summary>
	public class TextArea : RichTextBox {
		internal readonly TextDocument doc;
		bool painting;
		Font bold;

		public TextArea() {
			Dock = DockStyle.Fill;
			WordWrap = false;
			AcceptsTab = true;
			HideSelection = false;
			DetectUrls = false;
			TextEditorProperties = new TextEditorProperties();
			doc = new TextDocument(this);
			Caret = new Caret(this);
			SelectionManager = new SelectionManager(this);
		}

		public IDocument Document { get { return doc; } }
		public Caret Caret { get; }
		public SelectionManager SelectionManager { get; }
		public TextEditorProperties TextEditorProperties { get; }

		protected override void OnTextChanged(EventArgs e) {
			if(painting) {
				return;
			}
			doc?.Changed();
			Highlight();
			base.OnTextChanged(e);
		}

		protected override void OnFontChanged(EventArgs e) {
			base.OnFontChanged(e);
			bold = null;
			Highlight();
		}

		/// <summary>Colours the whole text by the document's highlighting strategy, keeping the selection.</summary>
		internal void Highlight() {
			if(painting || doc == null) {
				return;
			}
			painting = true;
			int start = SelectionStart, length = SelectionLength;
			// The bold font is kept, not disposed: the formatted text goes on using it.
			bold = bold ?? new Font(Font, FontStyle.Bold);
			SelectAll();
			SelectionColor = ForeColor;
			SelectionFont = Font;
			doc.HighlightingStrategy.MarkTokens(doc.TextContent, (offset, count, color, isBold) => {
				Select(offset, count);
				SelectionColor = color;
				SelectionFont = isBold ? bold : Font;
			});
			Select(start, length);
			painting = false;
		}
	}

	public class Caret {
		readonly TextArea area;

		internal Caret(TextArea area) {
			this.area = area;
		}

		public int Offset { get { return area.SelectionStart; } }

		public TextLocation Position {
			get { return area.doc.OffsetToPosition(Offset); }
			set { area.Select(area.doc.PositionToOffset(value), 0); }
		}

		/// <summary>The caret's pixel position in the text area.</summary>
		public Point ScreenPosition { get { return area.GetPositionFromCharIndex(Offset); } }
	}
}
