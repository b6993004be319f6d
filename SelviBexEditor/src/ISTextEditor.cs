/*
 * Wraps a TextEditorControl in a user control so callers drive one editor through plain properties
 * and methods. The constructor builds the inner control, then re-raises its key and text-change
 * events as Edit-prefixed events. InitEditorParams selects highlighting by language name.
 * InitMessageEditor sets message highlighting from embedded resources and uses EMsgFoldingStrategy
 * for folding. Static helpers read the word around the caret and insert completion text there.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using ICSharpCode.TextEditor;
using ICSharpCode.TextEditor.Document;

namespace SelviBex.Editor {
	/// <summary>
	/// Summary description for ISTextEditor.
	/// </summary>
	public class ISTextEditor : System.Windows.Forms.UserControl {
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private ICSharpCode.TextEditor.TextEditorControl edit;
	
		/// <summary>
		/// Key events pass on the inner TextArea as sender, so a handler can get back to this
		/// control through GetEditorByTextArea; EditTextChanged passes the inner TextEditorControl
		/// instead.
		/// </summary>
		public event KeyEventHandler EditKeyUp;
		public event KeyEventHandler EditKeyDown;
		public event KeyPressEventHandler EditKeyPress;
		public event EventHandler EditTextChanged;

		protected override void Dispose(bool disposing) {
			if(disposing) {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.edit = new ICSharpCode.TextEditor.TextEditorControl();
			this.SuspendLayout();
			// 
			// edit
			// 
			this.edit.Dock = System.Windows.Forms.DockStyle.Fill;
			this.edit.IsReadOnly = false;
			this.edit.Location = new System.Drawing.Point(0, 0);
			this.edit.Name = "edit";
			this.edit.ShowMatchingBracket = false;
			this.edit.ShowSpaces = true;
			this.edit.ShowTabs = true;
			this.edit.Size = new System.Drawing.Size(599, 446);
			this.edit.TabIndex = 1;
			// 
			// ISTextEditor
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6, 13);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.edit);
			this.Name = "ISTextEditor";
			this.Size = new System.Drawing.Size(599, 446);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// InitializeComponent must run first, because the handlers below are attached to the edit
		/// control it creates.
		/// </summary>
		public ISTextEditor() {
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// set up events
			edit.ActiveTextAreaControl.TextArea.KeyDown += new KeyEventHandler(edit_KeyDown);
			edit.ActiveTextAreaControl.TextArea.KeyUp += new KeyEventHandler(edit_KeyUp);
			edit.ActiveTextAreaControl.TextArea.KeyPress += new KeyPressEventHandler(edit_KeyPress);
			edit.TextChanged += new EventHandler(edit_TextChanged);
		}

		private void edit_TextChanged(object sender, EventArgs e) {
			if(EditTextChanged != null) {
				EditTextChanged(sender, e);
			}
		}

		private void edit_KeyPress(object sender, KeyPressEventArgs e) {
			if(EditKeyPress != null) {
				EditKeyPress(sender, e);
			}
		}

		private void edit_KeyUp(object sender, KeyEventArgs e) {
			if(EditKeyUp != null) {
				EditKeyUp(sender, e);
			}
		}

		private void edit_KeyDown(object sender, KeyEventArgs e) {
			if(EditKeyDown != null) {
				EditKeyDown(sender, e);
			}
		}

		/// <summary>
		/// The factory looks the language name up among the known highlighting modes, and each call
		/// resets the encoding to the system default.
		/// </summary>
		public void InitEditorParams(string language) {
			edit.Document.HighlightingStrategy = HighlightingStrategyFactory.CreateHighlightingStrategy(language);
			edit.Encoding = System.Text.Encoding.Default;
			edit.Font = new System.Drawing.Font( "Tahoma", 10, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			edit.ActiveTextAreaControl.TextArea.TextEditorProperties.EnableFolding = true;
		}

		#region Properties

		public System.Text.Encoding Encoding {
			get {
				return edit.Encoding;
			}
			set {
				edit.Encoding = value;
			}
		}

		public bool ShowEOLMarkers {
			get {
				return edit.ShowEOLMarkers;
			}
			set {
				edit.ShowEOLMarkers = value;
			}
		}

		public bool ShowInvalidLines {
			get {
				return edit.ShowInvalidLines;
			}
			set {
				edit.ShowInvalidLines = value;
			}
		}

		public bool ShowLineNumbers {
			get {
				return edit.ShowLineNumbers;
			}
			set {
				edit.ShowLineNumbers = value;
			}
		}

		public bool ShowMatchingBracket {
			get {
				return edit.ShowMatchingBracket;
			}
			set {
				edit.ShowMatchingBracket = value;
			}
		}

		public bool ShowSpaces {
			get {
				return edit.ShowSpaces;
			}
			set {
				edit.ShowSpaces = value;
			}
		}

		public bool ShowTabs {
			get {
				return edit.ShowTabs;
			}
			set {
				edit.ShowTabs = value;
			}
		}

		public bool ShowVRuler {
			get {
				return edit.ShowVRuler;
			}
			set {
				edit.ShowVRuler = value;
			}
		}

		public bool IsReadOnly {
			get {
				return edit.IsReadOnly;
			}
			set {
				edit.IsReadOnly = value;
			}
		}

		public ICSharpCode.TextEditor.TextArea ActiveTextArea {
			get {
				return edit.ActiveTextAreaControl.TextArea;
			}
		}
		public bool DocumentReadOnly {
			get {
				return edit.Document.ReadOnly;
			}
			set {
				edit.Document.ReadOnly = value;
			}
		}

		public IDocument Document {
			get {
				return edit.Document;
			}
		}
		public int CaretOffset {
			get {
				return edit.ActiveTextAreaControl.TextArea.Caret.Offset;
			}
		}
		public TextLocation CaretPosition {
			get {
				return edit.ActiveTextAreaControl.TextArea.Caret.Position;
			}
			set {
				edit.ActiveTextAreaControl.TextArea.Caret.Position = value;
			}
		}
		public int CaretScreenPositionX {
			get {
				return edit.ActiveTextAreaControl.TextArea.Caret.ScreenPosition.X;
			}
		}
		public int CaretScreenPositionY {
			get {
				return edit.ActiveTextAreaControl.TextArea.Caret.ScreenPosition.Y;
			}
		}
		/// <summary>
		/// geets or sets the edit text within the editor
		/// </summary>
		public string EditText {
			get {
				return edit.Text;
			}
			set {
				edit.Text = value;
			}
		}

		#endregion

		#region Intellisense

		/// <summary>
		/// Besides the underscore, '.' also counts, so a dotted name such as "obj.Name" is read as
		/// one word by the helpers below.
		/// </summary>
		public static bool IsLetterDigitOrUnderscore(char c) {
			return Char.IsLetterOrDigit(c) || (c == '_') || (c == '.');
		}

		static bool IsWordPart(char ch) {
			return IsLetterDigitOrUnderscore(ch);
		}

		public static string GetWordAt(ISTextEditor tec) {
			IDocument doc = tec.Document;
			int offset = tec.CaretOffset;

			return GetWordAt(doc, offset);
		}

		static string GetWordAt(IDocument document, int offset) {
			// The character just before the offset decides: unless it is a word character, the
			// result is empty, as it also is for offsets outside 1 to TextLength.
			if (offset < 1 || offset > document.TextLength || !IsWordPart(document.GetCharAt (offset - 1))) {
				return String.Empty;
			}

			// find start
			int start;
			for (start = offset; start > 0; --start) {
				if (!IsWordPart(document.GetCharAt (start - 1))) {
					break;
				}
			}
			// find end
			int end;
			for (end = offset; end < document.TextLength; ++end) {
				if (!IsWordPart (document.GetCharAt (end))) {
					break;
				}
			}
			// Length is end - start, so the character at end is left out. With "ab.c d" and the
			// caret after 'b' (offset 2), start is 0, end stops at 4 before ' ', and the result is
			// "ab.c".
			return document.GetText (start, end - start);
		}

		/// <summary>
		/// Walks back to the start of the current word, then steps two places back over one
		/// separator, so GetWordAt sees the previous word's last character before it. With "ab cd"
		/// and offset 5, start stops at 3, becomes 1, and "ab" is returned. A one-letter previous
		/// word lands on offset 0 and gives an empty string.
		/// </summary>
		public static string GetPreviousWordAt(IDocument document, int offset) {
			int start;
			for (start = offset; start > 0; --start) {
				if (!IsWordPart (document.GetCharAt (start - 1))) {
					break;
				}
			}

			start -= 2;
			return GetWordAt(document, start);
		}

		/// <summary>
		/// Returns true only when there is no editor. Otherwise it inserts lstText at the caret by
		/// rewriting the whole text, moves the caret right on the same line, refocuses and returns
		/// false. With the caret at column 4 and "Name" inserted, the caret ends at column 8.
		/// </summary>
		static public bool GetIntellisense(ref ISTextEditor mCurrentEditor, string lstText) {
			if(mCurrentEditor == null) {
				return true;
			}

			int insertPos = mCurrentEditor.CaretOffset;
			TextLocation insertPosition = mCurrentEditor.CaretPosition;

			// The offset is clamped to the text length so Insert cannot go past the end.
			if(insertPos > mCurrentEditor.EditText.Length) {
				insertPos = mCurrentEditor.EditText.Length;
			}

			mCurrentEditor.EditText = mCurrentEditor.EditText.Insert(insertPos, lstText);
			insertPosition.X += lstText.Length;
			mCurrentEditor.CaretPosition = insertPosition;
			mCurrentEditor.Focus();
			return false;
		}

		/// <summary>
		/// Gets the current word the caret is in or near. It more or less looks for the nearest word start/end.
		/// </summary>
		/// <param name="tec">The editor.</param>
		/// <returns></returns>
		static public string GetCurrentWord(ISTextEditor tec) {
			int offset	= tec.CaretOffset;
			string word = ISTextEditor.GetWordAt(tec.Document, offset);

			// When the caret follows a separator, one character further back is tried. With "foo "
			// and the caret at offset 4, the space gives an empty word, but offset 3 finds 'o'
			// before it and "foo" is returned.
			if(word.Length == 0 && tec.EditText.Length > (offset - 1)) {
				// try word before caret offset
				string previousWord = ISTextEditor.GetWordAt(tec.Document, offset - 1);
				if(previousWord.Length > 0) {
					word  = previousWord;
				}
			}

			return word.Trim();
		}

		/// <summary>
		/// returns the tec corrosponing to the textarea given
		/// </summary>
		/// <param name="sender"></param>
		static public ISTextEditor GetEditorByTextArea(object sender) {
			// The sender must be a TextArea, or the member access throws. The result is null when
			// the inner control's parent is not an ISTextEditor.
			return ((sender as ICSharpCode.TextEditor.TextArea).GetContainerControl() as ICSharpCode.TextEditor.TextEditorControl).Parent as ISTextEditor;
		}
		#endregion

		/// <summary>
		/// The document converts both offsets to line and column positions, so a selection may span
		/// lines. It ends at startPos plus length.
		/// </summary>
		public void Select(int startPos, int length) {
			TextLocation startPosition = edit.ActiveTextAreaControl.TextArea.Document.OffsetToPosition(startPos);
			TextLocation endPosition = edit.ActiveTextAreaControl.TextArea.Document.OffsetToPosition(startPos + length);

			edit.ActiveTextAreaControl.TextArea.SelectionManager.SetSelection(startPosition, endPosition);
		}

		public void InitMessageEditor() {
			edit.ShowMatchingBracket = true;
			edit.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			edit.ActiveTextAreaControl.TextArea.TextEditorProperties.EnableFolding = true;

			// From here on, fold markers for this document come from EMsgFoldingStrategy, which
			// UpdateFoldings runs again on demand.
			edit.Document.FoldingManager.FoldingStrategy = new EMsgFoldingStrategy();
			// add message highlighting strategy from the embedded resources
            HighlightingManager.Manager.AddSyntaxModeFileProvider( new ADSpriteResourceSyntaxModeProvider() );
            // The provider is registered first, because the factory finds "Emsg" by name among the
            // syntax modes the manager knows.
            edit.Document.HighlightingStrategy = HighlightingStrategyFactory.CreateHighlightingStrategy( "Emsg" );
		}
		public void ScrollTo(int line) {
			edit.ActiveTextAreaControl.ScrollTo(line);
		}

		public string GetSelectedText() {
			return edit.ActiveTextAreaControl.TextArea.SelectionManager.SelectedText;
		}

		public void RemoveSelectedText() {
			edit.ActiveTextAreaControl.TextArea.SelectionManager.RemoveSelectedText();
			edit.ActiveTextAreaControl.TextArea.Refresh();
		}
		/// <summary>
		/// Regenerates markers through the document's folding strategy; EMsgFoldingStrategy ignores
		/// the empty file name and null parse data.
		/// </summary>
		public void UpdateFoldings() {
			edit.Document.FoldingManager.UpdateFoldings(string.Empty, null);
		}
		public void RefreshEdit() {
			edit.Refresh();
		}
	}
} // end namespace
