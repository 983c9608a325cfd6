using Solredex.CC.LoginModel;
using Solredex.CC.MainModel;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Configuration;

namespace Solredex.CC.AppStaticHelper
{
    /// <summary>
    /// 程序全局数据
    /// </summary>
    public static class AppStaticData
    {
        /// <summary>
        /// 登录状态列表
        /// </summary>
        public static ObservableCollection<LoginStatus> LoginStatusList = new ObservableCollection<LoginStatus>();
        /// <summary>
        /// 程序缓存图片列表
        /// </summary>
        public static List<ProjectCacheGif> ProjectCacheGifList = new List<ProjectCacheGif>();
        /// <summary>
        /// 默认头像
        /// </summary>
        public static byte[] DefaultAvatorImage;
        /// <summary>
        /// 默认标志
        /// </summary>
        public static byte[] DefaultLogoImage;
        /// <summary>
        /// 默认名片
        /// </summary>
        public static byte[] DefaultCardImage;
        /// <summary>
        /// 当前登录用户信息
        /// </summary>
        public static AccountInfoModel CurrentUserInfo = new AccountInfoModel();
        /// <summary>
        /// 网站地址,取自配置文件 WebAddress
        /// </summary>
        public static string WebAddress = ConfigurationManager.AppSettings["WebAddress"];
    }
}
