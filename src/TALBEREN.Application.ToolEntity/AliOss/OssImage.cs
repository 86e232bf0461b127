/*
 * Holds the OSS image-resize query suffixes and picks one by device type. Each constant is
 * appended to an image URL to request a copy scaled to the width it names.
 */
namespace TALBEREN.Application.ToolEntity.AliOss
{
    /// <summary>
    /// OSS图片处理参数
    /// </summary>
    public static class OssImage
    {
        /// <summary>
        /// 缩放到宽500
        /// </summary>
        public const string i500 = "?x-oss-process=image/resize,w_500";

        /// <summary>
        /// 缩放到宽800
        /// </summary>
        public const string i800 = "?x-oss-process=image/resize,w_800";

        /// <summary>
        /// 缩放到宽1000
        /// </summary>
        public const string i1000 = "?x-oss-process=image/resize,w_1000";

        /// <summary>
        /// 按设备取缩略图参数（PC端1000，平板800，手机500）
        /// </summary>
        /// <param name="device">设备类型</param>
        public static string GetOssImageByDevice(object device)
        {
            // The device is compared as text, so the int 6 and the string "6" both match. There is
            // no number parsing, so "06" falls to the default. "1" and "6" give i1000, "2" and
            // "34" give i800, and null or any other value gives i500.
            switch (device?.ToString())
            {
                case "1":
                case "6":
                    return i1000;
                case "2":
                case "34":
                    return i800;
                default:
                    return i500;
            }
        }
    }
}
