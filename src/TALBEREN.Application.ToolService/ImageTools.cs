using System.IO;
using Learun.Util.Common;

namespace TALBEREN.Application.ToolService
{
    /// <summary>
    /// 图片工具
    /// </summary>
    public static class ImageTools
    {
        /// <summary>
        /// 生成二维码图片文件
        /// </summary>
        /// <param name="content">二维码内容</param>
        /// <param name="filePath">图片保存路径</param>
        public static void GetQrCodeImg(string content, string filePath)
        {
            // File.WriteAllBytes replaces any existing file at filePath with the QR image bytes.
            File.WriteAllBytes(filePath, QRCoderUtil.GetPTQRCode(content, 10));
        }
    }
}
