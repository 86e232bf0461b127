namespace TALBEREN.Application.ToolEntity.AliOss
{
    /// <summary>
    /// OSS 图片处理参数
    /// </summary>
    public static class OssImage
    {
        /// <summary>
        /// 缩放到宽 500
        /// </summary>
        public const string i500 = "?x-oss-process=image/resize,w_500";
    }
}
