/*
 * Renders text as a QR code and returns it as PNG bytes.
 */
using QRCoder;

namespace Learun.Util.Common
{
    /// <summary>
    /// 二维码生成
    /// </summary>
    public static class QRCoderUtil
    {
        /// <summary>
        /// 生成普通二维码（PNG）
        /// </summary>
        /// <param name="content">二维码内容</param>
        /// <param name="pixel">每个模块的像素数</param>
        /// <returns>PNG图片字节</returns>
        public static byte[] GetPTQRCode(string content, int pixel)
        {
            // Error correction level M, which recovers about 15% damage, is fixed. The using
            // blocks dispose of the generator and the code data once the PNG is built.
            using (QRCodeGenerator generator = new QRCodeGenerator())
            using (QRCodeData data = generator.CreateQrCode(content, QRCodeGenerator.ECCLevel.M))
            {
                // pixel is the size of each module in pixels, so doubling it doubles the image's
                // width and height.
                return new PngByteQRCode(data).GetGraphic(pixel);
            }
        }
    }
}
