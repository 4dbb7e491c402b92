using log4net;

// log4net reads its settings from the program's config.
[assembly: log4net.Config.XmlConfigurator]

namespace Matrix.Utility
{
    /// <summary>
    /// 日志帮助类
    /// </summary>
    public static class LogUtil
    {
        /// <summary>
        /// Writes the text through log4net, to the logger named after the category.
        /// </summary>
        public static void WriteLog(string category, string text)
        {
            LogManager.GetLogger(string.IsNullOrEmpty(category) ? "LogUtil" : category).Info(text);
        }
    }
}
