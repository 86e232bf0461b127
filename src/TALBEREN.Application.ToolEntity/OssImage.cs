namespace TALBEREN.Application.ToolEntity
{
    /// <summary>
    /// 阿里云 OSS 图片处理样式
    /// </summary>
    public static class OssImage
    {
        /// <summary>
        /// 宽 1000
        /// </summary>
        public const string i1000 = "?x-oss-process=image/resize,w_1000";
        /// <summary>
        /// 宽 800
        /// </summary>
        public const string i800 = "?x-oss-process=image/resize,w_800";
        /// <summary>
        /// 宽 500
        /// </summary>
        public const string i500 = "?x-oss-process=image/resize,w_500";

        /// <summary>
        /// 按设备取图片样式（大屏设备 1000，其余 800）
        /// </summary>
        public static string GetOssImageByDevice(object device)
        {
            int value;
            int.TryParse(device?.ToString(), out value);
            return value == 34 || value == 6 ? i1000 : i800;
        }
    }
}
