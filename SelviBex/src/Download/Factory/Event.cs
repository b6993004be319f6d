using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace SelviBex.Download.Factory
{
	public enum EnumLanguage
	{
		CSharp,
		VB
	}

	/// <summary>
	/// A page's event code, edited in CodeForm and saved with the template: the using/imports
	/// lines (NameSpace), the statements run with the page (Code), the extra members (Function),
	/// the referenced assemblies (full names or file paths) and the language.
	/// </summary>
	[Serializable]
	public class Event
	{
		List<string> mReferences = new List<string>();

		public string NameSpace { get; set; }
		public string Code { get; set; }
		public string Function { get; set; }

		[XmlArrayItem("Reference")]
		public List<string> References
		{
			get { return mReferences; }
			set { mReferences = value ?? new List<string>(); }
		}

		public EnumLanguage Language { get; set; }

		public override string ToString()
		{
			return string.IsNullOrEmpty(Code) ? "(none)" : "(" + Language + " code)";
		}
	}
}
