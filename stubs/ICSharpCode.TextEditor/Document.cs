// Stand-in for ICSharpCode.TextEditor (not served here), written from its callers in SelviBex.Editor:
// the document over the text area's text, the selection and the folding markers.
using System;
using System.Collections.Generic;

namespace ICSharpCode.TextEditor.Document {
	public interface IDocument {
		string TextContent { get; set; }
		int TextLength { get; }
		bool ReadOnly { get; set; }
		DefaultHighlightingStrategy HighlightingStrategy { get; set; }
		FoldingManager FoldingManager { get; }
		char GetCharAt(int offset);
		string GetText(int offset, int length);
		TextLocation OffsetToPosition(int offset);
	}

	/// <summary>
	/// The text of one text area; offsets index its Text, lines end at '\n'. While the area shows
	/// folds collapsed to their fold text, text keeps the whole text.
	/// </summary>
	sealed class TextDocument : IDocument {
		readonly TextArea area;
		string text;
		DefaultHighlightingStrategy highlighting = DefaultHighlightingStrategy.Plain;

		internal TextDocument(TextArea area) {
			this.area = area;
			FoldingManager = new FoldingManager(this, area);
		}

		internal void Changed() {
			text = null;
		}

		public string TextContent {
			get { return text ?? (text = area.Text); }
			set { area.Text = value; }
		}

		public int TextLength { get { return TextContent.Length; } }

		public bool ReadOnly {
			get { return area.ReadOnly; }
			set { area.ReadOnly = value; }
		}

		public DefaultHighlightingStrategy HighlightingStrategy {
			get { return highlighting; }
			set {
				highlighting = value ?? DefaultHighlightingStrategy.Plain;
				area.Highlight();
			}
		}

		public FoldingManager FoldingManager { get; }

		public char GetCharAt(int offset) {
			return TextContent[offset];
		}

		public string GetText(int offset, int length) {
			return TextContent.Substring(offset, length);
		}

		public TextLocation OffsetToPosition(int offset) {
			string t = TextContent;
			int lineStart = 0, line = 0;
			for(int i = 0; i < Math.Min(offset, t.Length); ++i) {
				if(t[i] == '\n') {
					++line;
					lineStart = i + 1;
				}
			}
			return new TextLocation(offset - lineStart, line);
		}

		/// <summary>The offset of a position; a column past the line's end gives the line's end.</summary>
		internal int PositionToOffset(TextLocation position) {
			string t = TextContent;
			int start = 0;
			for(int line = 0; line < position.Y; ++line) {
				int next = t.IndexOf('\n', start);
				if(next < 0) {
					return t.Length;
				}
				start = next + 1;
			}
			int end = t.IndexOf('\n', start);
			if(end < 0) {
				end = t.Length;
			} else if(end > start && t[end - 1] == '\r') {
				--end;
			}
			return Math.Min(start + Math.Max(position.X, 0), end);
		}
	}

	public class SelectionManager {
		readonly TextArea area;

		internal SelectionManager(TextArea area) {
			this.area = area;
		}

		public string SelectedText { get { return area.SelectedText; } }

		public void SetSelection(TextLocation startPosition, TextLocation endPosition) {
			int start = area.doc.PositionToOffset(startPosition);
			area.Select(start, area.doc.PositionToOffset(endPosition) - start);
		}

		public void RemoveSelectedText() {
			if(!area.ReadOnly) {
				area.SelectedText = string.Empty;
			}
		}
	}

	public enum FoldType {
		Unspecified,
		Region
	}

	public class FoldMarker {
		public FoldMarker(IDocument document, int startLine, int startColumn, int endLine, int endColumn, FoldType foldType, string foldText) {
			Document = document;
			StartLine = startLine;
			StartColumn = startColumn;
			EndLine = endLine;
			EndColumn = endColumn;
			FoldType = foldType;
			FoldText = foldText;
		}

		public IDocument Document { get; }
		public int StartLine { get; }
		public int StartColumn { get; }
		public int EndLine { get; }
		public int EndColumn { get; }
		public FoldType FoldType { get; }
		public string FoldText { get; }
		public bool IsFolded { get; set; }
	}

	public interface IFoldingStrategy {
		List<FoldMarker> GenerateFoldMarkers(IDocument document, string fileName, object parseInformation);
	}

	public class FoldingManager {
		readonly IDocument document;
		readonly TextArea area;

		internal FoldingManager(IDocument document, TextArea area) {
			this.document = document;
			this.area = area;
		}

		public IFoldingStrategy FoldingStrategy { get; set; }
		public List<FoldMarker> FoldMarker { get; private set; } = new List<FoldMarker>();

		/// <summary>Replaces the markers with the strategy's (none while folding is off or without a strategy) and shows the folded ones.</summary>
		public void UpdateFoldings(string fileName, object parseInformation) {
			FoldMarker = area.TextEditorProperties.EnableFolding && FoldingStrategy != null
				? FoldingStrategy.GenerateFoldMarkers(document, fileName, parseInformation)
				: new List<FoldMarker>();
			area.ShowFolds();
		}
	}
}
