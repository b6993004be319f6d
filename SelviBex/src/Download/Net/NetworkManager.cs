/*
 * Sets the process-wide default proxy for WebRequest from the ProxySelector setting. The static
 * constructor applies the current value the first time the class is used, and it subscribes to
 * SettingChanging so that later changes are applied again.
 */
namespace SelviBex.Download.Net
{
	using SelviBex.Services.Properties;
	using System.Configuration;
	using System;
    using System.Net;
	using System.Net.Cache;
	using System.Net.Security;
	using WST;
	
	/// <summary>Simplifies proxy configuration.</summary>
    public class NetworkManager
	{
		static NetworkManager()
		{
			// The handler is static, so it stays attached for the life of the process.
			GlobalSettings.Default.SettingChanging +=
				new SettingChangingEventHandler(Default_SettingChanging);
			SetProxy(GlobalSettings.Default.ProxySelector);
		}

		static void Default_SettingChanging(object sender, SettingChangingEventArgs e)
		{
			if (e.SettingName == "ProxySelector")
			{
				// SettingChanging fires before the new value is stored, so the setting itself
				// would still return the old value; that is why e.NewValue is passed.
				SetProxy((ProxySelector)e.NewValue);
			}
		}

		static void SetProxy(ProxySelector Selector)
		{
			switch (Selector)
			{
				case ProxySelector.None:
					// With a null proxy, requests connect directly.
					WebRequest.DefaultWebProxy = null;
					break;
				case ProxySelector.IE:
					WebRequest.DefaultWebProxy = WebRequest.GetSystemWebProxy();
					break;
				case ProxySelector.UserSpecified:
					WebProxy defaultWebProxy = new WebProxy();
                    // ProxyURI must be an absolute URI, or the Uri constructor throws.
                    defaultWebProxy.Address = new Uri(GlobalSettings.Default.ProxyURI);
					NetworkCredential credential = null;
					// Expects "user:password". The string is split on every colon, so "u:p" gives
					// a credential, while "u:p:x" or an empty string leaves it null.
					string[] userAndPassword = GlobalSettings.Default.ProxyCredentials.Split(new char[] { ':' });
					if (userAndPassword.Length == 2)
					{
						credential = new NetworkCredential();
						credential.UserName = userAndPassword[0];
						credential.Password = userAndPassword[1];
					}
					defaultWebProxy.Credentials = credential;
					WebRequest.DefaultWebProxy = defaultWebProxy;
					break;
			}
		}

        public static void SetConnectionLimit()
        {
            // This only affects service points created after the call, and the static constructor
            // does not call it.
            ServicePointManager.DefaultConnectionLimit = 20;
        }
	}
}
