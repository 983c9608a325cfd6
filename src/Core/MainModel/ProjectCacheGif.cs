namespace Solredex.CC.MainModel
{
    /// <summary>
    /// 程序缓存图片
    /// </summary>
    public class ProjectCacheGif
    {
        /// <summary>
        /// 图片数据
        /// </summary>
        public byte[] Binarys { get; set; }
    }
}
