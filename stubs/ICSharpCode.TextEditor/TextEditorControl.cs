// Stand-in for ICSharpCode.TextEditor (not served here), written from its callers in SelviBex.Editor
// and CodeForm: the editor control, its text area (a RichTextBox), caret and selection.
using System;
using System.Collections.Generic;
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
		// The folds shown collapsed, by the offset of their fold text in the area's text.
		readonly Dictionary<int, FoldMarker> folds = new Dictionary<int, FoldMarker>();
		bool painting;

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
			folds.Clear();
			Highlight();
			base.OnTextChanged(e);
		}

		// Mono formats the whole text afresh in Font and ForeColor when the handle is made.
		protected override void OnHandleCreated(EventArgs e) {
			base.OnHandleCreated(e);
			Highlight();
		}

		/// <summary>A click on a collapsed fold's text (the caret lands in or beside it) opens the fold.</summary>
		protected override void OnMouseDown(MouseEventArgs e) {
			base.OnMouseDown(e);
			foreach(KeyValuePair<int, FoldMarker> fold in folds) {
				if(SelectionStart >= fold.Key && SelectionStart <= fold.Key + fold.Value.FoldText.Length) {
					fold.Value.IsFolded = false;
					ShowFolds();
					Select(fold.Key, 0);
					ScrollToCaret();
					return;
				}
			}
		}

		/// <summary>Shows the document's text with each folded marker's region replaced by its fold text.</summary>
		internal void ShowFolds() {
			string t = doc.TextContent;
			System.Text.StringBuilder shown = new System.Text.StringBuilder();
			int at = 0;
			folds.Clear();
			foreach(FoldMarker m in doc.FoldingManager.FoldMarker) {
				int start = doc.PositionToOffset(new TextLocation(m.StartColumn, m.StartLine));
				if(m.IsFolded && start >= at) {
					shown.Append(t, at, start - at);
					folds[shown.Length] = m;
					shown.Append(m.FoldText);
					at = doc.PositionToOffset(new TextLocation(m.EndColumn, m.EndLine));
				}
			}
			painting = true;
			Text = shown.Append(t, at, t.Length - at).ToString();
			painting = false;
			Highlight();
		}

		protected override void OnFontChanged(EventArgs e) {
			base.OnFontChanged(e);
			Highlight();
		}

		/// <summary>Colours the shown text by the document's highlighting strategy and collapsed folds grey, keeping the selection.</summary>
		internal void Highlight() {
			if(painting || doc == null) {
				return;
			}
			painting = true;
			int start = SelectionStart, length = SelectionLength;
			SelectAll();
			SelectionColor = ForeColor;
			// Colour only: once a font kerns, Mono places each run by measuring the line up to it in
			// the run's own font, so bold runs after regular ones overlap the text before them.
			doc.HighlightingStrategy.MarkTokens(Text, (offset, count, color, isBold) => {
				Select(offset, count);
				SelectionColor = color;
			});
			foreach(KeyValuePair<int, FoldMarker> fold in folds) {
				Select(fold.Key, fold.Value.FoldText.Length);
				SelectionColor = Color.Gray;
			}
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
