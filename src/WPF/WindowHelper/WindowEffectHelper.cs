using System.Diagnostics;

namespace Solredex.CC.WindowHelper
{
    /// <summary>
    /// 窗体效果帮助类
    /// </summary>
    public static class WindowEffectHelper
    {
        /// <summary>
        /// 以默认浏览器打开网址
        /// </summary>
        /// <param name="url">网址</param>
        public static void openUrl(string url)
        {
            // The whole address is passed as the file name to start.
            Process.Start(url);
        }
    }
}
