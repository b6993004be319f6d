/*
 * Builds fold markers for message text by scanning it line by line. A line starting
 * "[SourceFile]:" opens a region that runs from just after its "]:" to the start of the next
 * "[/SourceFile]" line. Any other line starting with "[", containing "]:" and longer than 250
 * characters folds its own tail. Every marker starts folded.
 */
using System;
using System.Collections.Generic;
using ICSharpCode.TextEditor.Document;

namespace SelviBex.Editor {
	public class EMsgFoldStart {
		int line, col;
		string foldText = string.Empty;

		public EMsgFoldStart(int line, int col) {
			this.line	= line;
			this.col	= col;
		}

		public int Line {
			get {
				return line;
			}
		}

		public int Column {
			get {
				return col;
			}
		}
	}

	/// <summary>
	/// For codefolding
	/// </summary>
	public class EMsgFoldingStrategy : IFoldingStrategy {
		const char StartFoldChar	= '{';
		const char EndFoldChar		= '}';

		public EMsgFoldingStrategy() {
		}

		public List<FoldMarker> GenerateFoldMarkers(IDocument document, string fileName, object parseInformation) {
			List<FoldMarker> list = new List<FoldMarker>();

			EMsgFoldStart curFS = null;

			try {
				// get all lines
				// Splitting on '\n' only keeps the line indices in step with document lines; any
				// '\r' stays at the end of each string.
				string[] lines = document.TextContent.Split('\n');

				for(int i = 0; i < lines.Length; ++i) {
					string lineText = lines[i];

					if(lineText == string.Empty) {
						continue;
					}

					// While a source block is open, every line except its closing tag is skipped,
					// so long lines inside it are not folded, and a block left unclosed at the end
					// adds no marker.
					if(curFS == null) {
						if(lineText.StartsWith("[SourceFile]:")) {
							curFS = new EMsgFoldStart(i, lineText.IndexOf("]:") + 2);
						} else if(lineText.StartsWith("[") && lineText.IndexOf("]:") > 0 && lineText.Length > 250) {
							FoldMarker newMarker = new FoldMarker(document, i, lineText.IndexOf("]:") + 2, i, lineText.Length, FoldType.Region, "...");
							newMarker.IsFolded = true;
							list.Add(newMarker);
						}
					} else if(lineText.StartsWith("[/SourceFile]")) {
						FoldMarker newMarker = new FoldMarker(document, curFS.Line, curFS.Column, i, 0, FoldType.Region, "...");
						newMarker.IsFolded = true;
						list.Add(newMarker);
						curFS = null;
					}
				}
			} catch(Exception) {
				// If scanning throws, the document's current markers are returned, so existing
				// folds stay.
				return new List<FoldMarker>(document.FoldingManager.FoldMarker);
			}
			
			return list;
		}
	}
}
