// Stand-in for Weixin.CommonService (the WeChat mini-program helper library): WxAppletCommon. No call leaves the
// machine: code2session answers an openid derived from the app and the code, and a mini-program code is drawn as a
// QR image of its page and scene into the local folder named by the WxMiniCodeFolder setting.
using Learun.Util;
using QRCoder;
using System;
using System.IO;
using System.Web.Hosting;
using Weixin.CommonService;

// 三个调用文件都只共同引用 Learun.Util，故放在该命名空间
namespace Learun.Util
{
    /// <summary>
    /// 微信小程序公共方法
    /// </summary>
    public static class WxAppletCommon
    {
        /// <summary>
        /// 登录凭证校验（code2session）
        /// </summary>
        /// <param name="data">小程序AppId、AppSecret和登录code</param>
        public static ResJsCode2Json GetJsCode2Json(ReqGetJsCode2Json data)
        {
            if (data == null || data.Code.IsEmpty() || data.WxAppID.IsEmpty() || data.WxAppSecret.IsEmpty())
            {
                return null;
            }
            return new ResJsCode2Json
            {
                openid = "o" + Md5Helper.Encrypt(data.WxAppID + "|" + data.Code, 32).Substring(0, 27),
                session_key = Convert.ToBase64String(Guid.NewGuid().ToByteArray()),
                unionid = "u" + Md5Helper.Encrypt(data.WxAppID + "|" + data.Code, 32).Substring(5, 27)
            };
        }

        /// <summary>
        /// 生成带场景值的小程序码
        /// </summary>
        /// <param name="scene">场景值</param>
        /// <param name="appId">小程序AppId</param>
        /// <param name="appSecret">小程序AppSecret</param>
        /// <param name="page">小程序页面</param>
        /// <param name="customerEnCode">客户编码（文件名前缀）</param>
        /// <returns>小程序码图片地址</returns>
        public static string WxMiniProSceneCode(string scene, string appId, string appSecret, string page, string customerEnCode)
        {
            if (appId.IsEmpty() || appSecret.IsEmpty())
            {
                throw new Exception("小程序AppId或AppSecret为空");
            }
            string folder = Config.GetValue("WxMiniCodeFolder");
            if (folder.IsEmpty())
            {
                folder = "~/Upload/WxMiniCode";
            }
            string physical = folder.StartsWith("~") && HostingEnvironment.IsHosted ? HostingEnvironment.MapPath(folder) : folder;
            Directory.CreateDirectory(physical);
            string fileName = (customerEnCode ?? "") + "_" + Md5Helper.Encrypt(appId + "|" + page + "|" + scene, 16) + ".png";
            using (QRCodeGenerator generator = new QRCodeGenerator())
            using (QRCodeData code = generator.CreateQrCode(page + "?scene=" + Uri.EscapeDataString(scene ?? ""), QRCodeGenerator.ECCLevel.M))
            {
                File.WriteAllBytes(Path.Combine(physical, fileName), new PngByteQRCode(code).GetGraphic(8));
            }
            return folder.TrimStart('~').TrimEnd('/') + "/" + fileName;
        }
    }
}
