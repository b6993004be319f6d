using System;

namespace SelviBex.Download.Settings
{
	/// <summary>
	/// A site's privacy data. Each value has a hint written by the template's author; a hint asks
	/// the user of the template to fill in that value.
	/// </summary>
	[Serializable]
	public class DataSettings
	{
		public string UserNameHint { get; set; }
		public string UserName { get; set; }
		public string PasswordHint { get; set; }
		public string Password { get; set; }
		public string PrivacyDataHint { get; set; }
		public string PrivacyData { get; set; }

		/// <summary>
		/// Clears the values; the hints stay, so a linked template still asks for them.
		/// </summary>
		public void Clear()
		{
			UserName = Password = PrivacyData = string.Empty;
		}

		/// <summary>
		/// True when a value that has a hint is empty.
		/// </summary>
		public bool MissingData()
		{
			return Missing(UserNameHint, UserName) || Missing(PasswordHint, Password) || Missing(PrivacyDataHint, PrivacyData);
		}

		static bool Missing(string hint, string value)
		{
			return !string.IsNullOrEmpty(hint) && string.IsNullOrEmpty(value);
		}
	}
}
