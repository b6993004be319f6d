using System.Configuration;
using WST;

namespace SelviBex.Services.Properties
{
    /// <summary>
    /// The user's network settings: where info.xml is fetched from and which proxy the program's
    /// requests go through. Setting a value raises SettingChanging (NetworkManager follows
    /// ProxySelector); Save keeps them for the next start.
    /// </summary>
    public sealed class GlobalSettings : ApplicationSettingsBase
    {
        private static readonly GlobalSettings defaultInstance = (GlobalSettings)Synchronized(new GlobalSettings());

        public static GlobalSettings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// The folder URL info.xml is fetched from; it ends with a slash.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("http://127.0.0.1:8000/")]
        public string PathBase
        {
            get { return (string)this["PathBase"]; }
            set { this["PathBase"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("None")]
        public ProxySelector ProxySelector
        {
            get { return (ProxySelector)this["ProxySelector"]; }
            set { this["ProxySelector"] = value; }
        }

        /// <summary>
        /// The proxy's address, used when ProxySelector is UserSpecified.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string ProxyURI
        {
            get { return (string)this["ProxyURI"]; }
            set { this["ProxyURI"] = value; }
        }

        /// <summary>
        /// "user:password" for the proxy, or empty.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string ProxyCredentials
        {
            get { return (string)this["ProxyCredentials"]; }
            set { this["ProxyCredentials"] = value; }
        }
    }
}
