namespace Solredex.CC.LoginModel
{
    /// <summary>
    /// 登录账号信息
    /// </summary>
    public class AccountInfoModel
    {
        /// <summary>
        /// 账号
        /// </summary>
        public string UserIdentity { get; set; }
        /// <summary>
        /// 真实姓名
        /// </summary>
        public string RealName { get; set; }
        /// <summary>
        /// 密码
        /// </summary>
        public byte[] Password { get; set; }
        /// <summary>
        /// 头像
        /// </summary>
        public byte[] AvatorImage { get; set; }
        /// <summary>
        /// 标志
        /// </summary>
        public byte[] LogoImage { get; set; }
        /// <summary>
        /// 名片
        /// </summary>
        public byte[] CardImage { get; set; }
        /// <summary>
        /// 是否记住密码(1 记住)
        /// </summary>
        public int Isrp { get; set; }
        /// <summary>
        /// 登录状态
        /// </summary>
        public int ActiveState { get; set; }
    }
}
