/*
 * Sets a WPF window's icon from a stream of image data.
 */
using System.IO;
using System.Windows;
using System.Windows.Media.Imaging;

namespace Solredex.CC.DigitalHelper
{
    /// <summary>
    /// 图片转换帮助类
    /// </summary>
    public static class ImageConvert
    {
        /// <summary>
        /// 以图标流设置窗体图标
        /// </summary>
        /// <param name="window">窗体</param>
        /// <param name="stream">图标流</param>
        public static void SetWindowIcon(Window window, Stream stream)
        {
            // Rewinding lets a stream that has already been read decode from its start, and OnLoad
            // reads it fully now.
            stream.Position = 0;
            window.Icon = BitmapFrame.Create(stream, BitmapCreateOptions.None, BitmapCacheOption.OnLoad);
        }
    }
}
