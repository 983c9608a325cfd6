/*
 * Exposes the embedded Logo.ico as a System.Drawing icon, building a new Icon from the manifest
 * stream on each read.
 */
using System.Drawing;

namespace Solredex.CC.AppResource.Properties
{
    /// <summary>
    /// 程序资源
    /// </summary>
    public class Resources
    {
        /// <summary>
        /// 程序图标
        /// </summary>
        public static Icon Logo
        {
            get
            {
                return new Icon(typeof(Resources).Assembly.GetManifestResourceStream("Solredex.CC.AppResource.Logo.ico"));
            }
        }
    }
}
