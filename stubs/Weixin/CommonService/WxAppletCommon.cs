// Stand-in for Weixin.CommonService (the company's WeChat SDK wrapper): WxAppletCommon. The mini-program code is made by
// WeChat's servers; this stand-in makes a QR image of the page and scene locally, in the folder named by the appSetting
// OssLocalFolder, and answers its address.
using System;
using System.IO;
using Learun.Util;
using QRCoder;

namespace Weixin.CommonService
{
    /// <summary>
    /// 小程序公共方法
    /// </summary>
    public static class WxAppletCommon
    {
        /// <summary>
        /// 生成带参数的小程序码，返回图片地址
        /// </summary>
        public static string WxMiniProSceneCode(string scene, string appId, string appSecret, string page, string fileName)
        {
            string root = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Config.GetValue("OssLocalFolder") ?? "App_Data/Oss");
            string file = Path.GetFullPath(Path.Combine(root, "MiniProCode", (fileName.IsEmpty() ? Guid.NewGuid().ToString("N") : fileName) + ".png"));
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            using (var generator = new QRCodeGenerator())
            using (var data = generator.CreateQrCode(page + "?scene=" + scene, QRCodeGenerator.ECCLevel.Q))
            {
                File.WriteAllBytes(file, new PngByteQRCode(data).GetGraphic(10));
            }
            return new Uri(file).AbsoluteUri;
        }
    }
}
