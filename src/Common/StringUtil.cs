using System.Configuration;

namespace SelraLix.Common
{
    /// <summary>
    /// 配置读取
    /// </summary>
    public static class StringUtil
    {
        /// <summary>
        /// Returns the appSettings value of the key from the program's config, or null when the key is missing.
        /// </summary>
        public static string GetConfig(string key)
        {
            return ConfigurationManager.AppSettings[key];
        }
    }
}
