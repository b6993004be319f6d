using System.Collections.Generic;
using System.Drawing;
using ICSharpCode.TextEditor;
using ICSharpCode.TextEditor.Document;
using SelviBex.Editor;
using Xunit;

namespace SelviBex.Tests {
	public class EditorTests {
		[Fact]
		public void MessageEditorLoadsEmsgAndFoldsSourceFileAndLongLines() {
			using(ISTextEditor ed = new ISTextEditor()) {
				ed.InitMessageEditor();
				string longTail = new string('x', 250);
				string text = "[SourceFile]: a.cs\n[Request]: " + longTail + "\n[/SourceFile]\n[Response]: " + longTail + "\n[Info]: short";
				ed.EditText = text;
				ed.UpdateFoldings();

				Assert.Equal("Emsg", ed.Document.HighlightingStrategy.Name);
				List<FoldMarker> m = ed.Document.FoldingManager.FoldMarker;
				Assert.Equal(2, m.Count);
				// The first fold starts after the 13 characters of "[SourceFile]:" and ends at
				// column 0 of the "[/SourceFile]" line, so the long [Request] line inside it gets
				// no fold of its own and only two markers exist.
				Assert.Equal(new[] { 0, 13, 2, 0 }, new[] { m[0].StartLine, m[0].StartColumn, m[0].EndLine, m[0].EndColumn });
				// "[Response]: " plus 250 x's is 262 characters, so this fold runs from the end of
				// "[Response]:" at column 11 to the end of the line.
				Assert.Equal(new[] { 3, 11, 3, 262 }, new[] { m[1].StartLine, m[1].StartColumn, m[1].EndLine, m[1].EndColumn });
				Assert.True(m[0].IsFolded && m[1].IsFolded);

				// Once the text area is made, both folds show collapsed and the text stays coloured.
				ed.CreateControl();
				TextArea area = ed.ActiveTextArea;
				// Collapsed folds show "..." in the text area, while EditText still returns the
				// full text.
				Assert.Equal("[SourceFile]:...[/SourceFile]\n[Response]:...\n[Info]: short", area.Text);
				Assert.Equal(text, ed.EditText);
				area.Select(1, 3);
				// Offsets 1 to 3 fall inside the "[SourceFile]" tag, which the Emsg highlighting
				// colours blue.
				Assert.Equal(Color.Blue, area.SelectionColor);
			}
		}

		[Fact]
		public void GetWordAtTakesTheDottedWordAroundTheCaret() {
			using(ISTextEditor ed = new ISTextEditor()) {
				ed.EditText = "x = Page.Url + y\nz";
				// Column 6 is inside "Page.Url" (columns 4 to 11); column 4 yields "" and column
				// 99 is taken as the end of the line, giving "y".
				ed.CaretPosition = new TextLocation(6, 0);
				Assert.Equal("Page.Url", ISTextEditor.GetWordAt(ed));
				ed.CaretPosition = new TextLocation(4, 0);
				Assert.Equal("", ISTextEditor.GetWordAt(ed));
				ed.CaretPosition = new TextLocation(99, 0);
				Assert.Equal("y", ISTextEditor.GetWordAt(ed));
				// Column 13 is the '+' after the space, yet GetCurrentWord still returns the
				// dotted word before it.
				ed.CaretPosition = new TextLocation(13, 0);
				Assert.Equal("Page.Url", ISTextEditor.GetCurrentWord(ed));
			}
		}

		[Fact]
		public void GetIntellisenseInsertsAtTheCaret() {
			ISTextEditor none = null;
			// With no editor the call returns true and nothing is touched.
			Assert.True(ISTextEditor.GetIntellisense(ref none, "Url"));
			ISTextEditor ed = new ISTextEditor();
			ed.EditText = "a\nPage. + b";
			ed.CaretPosition = new TextLocation(5, 1);
			Assert.False(ISTextEditor.GetIntellisense(ref ed, "Url"));
			Assert.Equal("a\nPage.Url + b", ed.EditText);
			Assert.Equal(8, ed.CaretPosition.X);
			ed.Dispose();
		}

		[Fact]
		public void SelectSpansLinesByOffset() {
			using(ISTextEditor ed = new ISTextEditor()) {
				ed.EditText = "ab\ncd";
				// Offsets count the newline, so 1 to 3 covers "b\nc" across both lines.
				ed.Select(1, 3);
				Assert.Equal("b\nc", ed.GetSelectedText());
				ed.RemoveSelectedText();
				Assert.Equal("ad", ed.EditText);
			}
		}
	}
}
