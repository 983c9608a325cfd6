namespace Solredex.CC.Protocols
{
    /// <summary>
    /// 用户在线状态
    /// </summary>
    public static class ActiveStates
    {
        /// <summary>
        /// 在线
        /// </summary>
        public const int OnLine = 0;
        /// <summary>
        /// 隐身
        /// </summary>
        public const int Hidden = 1;
    }
}
