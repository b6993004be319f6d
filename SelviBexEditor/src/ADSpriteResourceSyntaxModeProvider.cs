using System.Collections.Generic;
using System.Reflection;
using System.Xml;
using ICSharpCode.TextEditor.Document;

namespace SelviBex.Editor {
	/// <summary>
	/// Represents the ADSpriteResource Syntax Mode Provider.
	/// </summary>
	public class ADSpriteResourceSyntaxModeProvider : ISyntaxModeFileProvider {
		/// <summary>
		/// Filled once in the constructor and never reloaded, since embedded resources are fixed
		/// for the process lifetime.
		/// </summary>
		private List<SyntaxMode> syntaxModes;

		public ICollection<SyntaxMode> SyntaxModes {
			get { return syntaxModes; }
		}

		/// <summary>
		/// Creates a new ADSpriteResourceSyntaxModeProvider instance.
		/// </summary>
		public ADSpriteResourceSyntaxModeProvider() {
			// A missing resource stream leaves an empty mode list, so the provider registers
			// nothing instead of throwing.
			using( System.IO.Stream syntaxModeStream = Assembly.GetExecutingAssembly().GetManifestResourceStream( "SelviBex.Editor.SyntaxModes.xml" ) ) {
				if( syntaxModeStream != null ) {
					syntaxModes = SyntaxMode.GetSyntaxModes( syntaxModeStream );
				} else {
					syntaxModes = new List<SyntaxMode>();
				}
			}
		}

		/// <summary>
		/// Retrieves the <see cref="T:System.Xml.XmlTextReader"/>, which represents the syntax file.
		/// </summary>
		/// <param name="syntaxMode">The <see cref="T:ICSharpCode.TextEditor.Document.SyntaxMode"/> of the syntax file.</param>
		/// <returns>Returns a <see cref="T:System.Xml.XmlTextReader"/>, which represents the sytnax file.</returns>
		public XmlTextReader GetSyntaxModeFile(SyntaxMode syntaxMode) {
			// The file name comes from the syntax mode definitions and is resolved against the
			// same resource namespace as the mode list.
			return new XmlTextReader( Assembly.GetExecutingAssembly().GetManifestResourceStream( "SelviBex.Editor." + syntaxMode.FileName ) );
		}

		/// <summary>
		/// Left empty because the list built in the constructor never needs refreshing.
		/// </summary>
		public void UpdateSyntaxModeList() {
			// resources don't change during runtime
		}
	}
}
