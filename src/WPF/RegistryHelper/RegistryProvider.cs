using Microsoft.Win32;

namespace Solredex.CC.RegistryHelper
{
    /// <summary>
    /// 注册表读取
    /// </summary>
    public class RegistryProvider
    {
        /// <summary>
        /// 读取 HKEY_CURRENT_USER 下的注册表值
        /// </summary>
        /// <param name="subKey">子项路径</param>
        /// <param name="name">值名称</param>
        /// <returns>值,子项或值不存在时为null</returns>
        public object GetRegValue(string subKey, string name)
        {
            // The key is opened read-only. A missing subkey gives null instead of an exception,
            // and a missing value also yields null.
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(subKey))
            {
                return key == null ? null : key.GetValue(name);
            }
        }
    }
}
