using System.Collections.Specialized;
using System.Configuration;

namespace SelraLix.Common
{
    /// <summary>
    /// 配置读取
    /// </summary>
    public static class StringUtil
    {
        /// <summary>
        /// The appSettings of the program's config, read before the first WMS call: under Mono,
        /// System.Web.Services puts its own config system in place on that call, which no longer
        /// shows them.
        /// </summary>
        private static readonly NameValueCollection _settings = new NameValueCollection(ConfigurationManager.AppSettings);

        /// <summary>
        /// Returns the value of the key, or null when the key is missing.
        /// </summary>
        public static string GetConfig(string key)
        {
            return _settings[key];
        }
    }
}
