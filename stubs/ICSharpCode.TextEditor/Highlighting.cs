// Stand-in for ICSharpCode.TextEditor (not served here), written from its callers in SelviBex.Editor:
// syntax mode providers, the highlighting manager and a strategy that colours spans and keywords.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Xml;

namespace ICSharpCode.TextEditor.Document {
	public interface ISyntaxModeFileProvider {
		ICollection<SyntaxMode> SyntaxModes { get; }
		XmlTextReader GetSyntaxModeFile(SyntaxMode syntaxMode);
		void UpdateSyntaxModeList();
	}

	public class SyntaxMode {
		public SyntaxMode(string fileName, string name, string[] extensions) {
			FileName = fileName;
			Name = name;
			Extensions = extensions;
		}

		public string FileName { get; }
		public string Name { get; }
		public string[] Extensions { get; }

		/// <summary>Reads a mode list: &lt;Mode file="..." name="..." extensions=".a;.b"/&gt; elements.</summary>
		public static List<SyntaxMode> GetSyntaxModes(Stream xmlSyntaxModeStream) {
			List<SyntaxMode> modes = new List<SyntaxMode>();
			XmlTextReader reader = new XmlTextReader(xmlSyntaxModeStream);
			while(reader.Read()) {
				if(reader.NodeType == XmlNodeType.Element && reader.Name == "Mode") {
					modes.Add(new SyntaxMode(reader.GetAttribute("file"), reader.GetAttribute("name"),
						(reader.GetAttribute("extensions") ?? string.Empty).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries)));
				}
			}
			return modes;
		}
	}

	public class HighlightingManager {
		public static HighlightingManager Manager { get; } = new HighlightingManager();

		internal readonly Dictionary<string, DefaultHighlightingStrategy> Strategies = new Dictionary<string, DefaultHighlightingStrategy>(StringComparer.OrdinalIgnoreCase);

		/// <summary>Loads every mode the provider lists; a later mode of the same name replaces the earlier.</summary>
		public void AddSyntaxModeFileProvider(ISyntaxModeFileProvider syntaxModeFileProvider) {
			foreach(SyntaxMode mode in syntaxModeFileProvider.SyntaxModes) {
				using(XmlTextReader reader = syntaxModeFileProvider.GetSyntaxModeFile(mode)) {
					Strategies[mode.Name] = DefaultHighlightingStrategy.Load(reader);
				}
			}
		}
	}

	public static class HighlightingStrategyFactory {
		/// <summary>The mode of that name from a registered provider, else plain text.</summary>
		public static DefaultHighlightingStrategy CreateHighlightingStrategy(string name) {
			DefaultHighlightingStrategy strategy;
			return HighlightingManager.Manager.Strategies.TryGetValue(name ?? string.Empty, out strategy) ? strategy : DefaultHighlightingStrategy.Plain;
		}
	}

	/// <summary>
	/// A mode file: &lt;SyntaxDefinition name=".."&gt; with &lt;Span color=".." bold=".." stopateol=".."&gt;&lt;Begin/&gt;&lt;End/&gt;&lt;/Span&gt;
	/// and &lt;KeyWords color=".." bold=".."&gt;&lt;Key word=".."/&gt;&lt;/KeyWords&gt; elements, tried in that order.
	/// </summary>
	public class DefaultHighlightingStrategy {
		internal static readonly DefaultHighlightingStrategy Plain = new DefaultHighlightingStrategy("Default");

		class Rule {
			public string Begin, End;
			public bool StopAtEol, Bold, Word;
			public Color Color;
		}

		readonly List<Rule> rules = new List<Rule>();

		public DefaultHighlightingStrategy(string name) {
			Name = name;
		}

		public string Name { get; }

		internal static DefaultHighlightingStrategy Load(XmlReader reader) {
			XmlDocument xml = new XmlDocument();
			xml.Load(reader);
			DefaultHighlightingStrategy strategy = new DefaultHighlightingStrategy(xml.DocumentElement.GetAttribute("name"));
			foreach(XmlElement span in xml.GetElementsByTagName("Span")) {
				strategy.rules.Add(new Rule { Begin = span["Begin"].InnerText, End = span["End"] == null ? null : span["End"].InnerText,
					StopAtEol = span.GetAttribute("stopateol") == "true", Bold = span.GetAttribute("bold") == "true", Color = Color.FromName(span.GetAttribute("color")) });
			}
			foreach(XmlElement words in xml.GetElementsByTagName("KeyWords")) {
				foreach(XmlElement key in words.GetElementsByTagName("Key")) {
					strategy.rules.Add(new Rule { Begin = key.GetAttribute("word"), Word = true,
						Bold = words.GetAttribute("bold") == "true", Color = Color.FromName(words.GetAttribute("color")) });
				}
			}
			return strategy;
		}

		/// <summary>Calls paint(offset, length, color, bold) for each span or whole keyword found in the text.</summary>
		internal void MarkTokens(string text, Action<int, int, Color, bool> paint) {
			for(int i = 0; i < text.Length; ) {
				int length = 0;
				Rule rule = rules.Find(r => (length = Match(r, text, i)) > 0);
				if(rule == null) {
					++i;
					continue;
				}
				paint(i, length, rule.Color, rule.Bold);
				i += length;
			}
		}

		static int Match(Rule rule, string text, int i) {
			if(string.CompareOrdinal(text, i, rule.Begin, 0, rule.Begin.Length) != 0) {
				return 0;
			}
			int from = i + rule.Begin.Length;
			if(rule.Word) {
				bool whole = (i == 0 || !char.IsLetterOrDigit(text[i - 1])) && (from == text.Length || !char.IsLetterOrDigit(text[from]));
				return whole ? rule.Begin.Length : 0;
			}
			int limit = rule.StopAtEol && text.IndexOf('\n', from) >= 0 ? text.IndexOf('\n', from) : text.Length;
			int end = rule.End == null ? -1 : text.IndexOf(rule.End, from, limit - from, StringComparison.Ordinal);
			return (end < 0 ? limit : end + rule.End.Length) - i;
		}
	}
}
