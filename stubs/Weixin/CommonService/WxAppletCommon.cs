// Stand-in for Weixin.CommonService (the WeChat mini-program SDK): WxAppletCommon, the mini-program code.
// The code image is written to the local folder named by the WxCodeFolder setting and its path is answered.
using System;
using System.Configuration;
using System.IO;
using System.Text;

namespace Weixin.CommonService
{
    /// <summary>
    /// 小程序公共方法
    /// </summary>
    public static class WxAppletCommon
    {
        /// <summary>
        /// 生成带场景值的小程序码，返回图片地址
        /// </summary>
        public static string WxMiniProSceneCode(string scene, string appId, string appSecret, string page, string fileName)
        {
            if (string.IsNullOrEmpty(appId) || string.IsNullOrEmpty(appSecret))
            {
                return "";
            }
            string folder = ConfigurationManager.AppSettings["WxCodeFolder"];
            if (string.IsNullOrEmpty(folder))
            {
                folder = Path.Combine(Path.GetTempPath(), "wxcode");
            }
            Directory.CreateDirectory(folder);
            string file = Path.Combine(folder, (fileName ?? appId) + "_" + Math.Abs((scene + page).GetHashCode()) + ".txt");
            File.WriteAllText(file, "appid=" + appId + "\npage=" + page + "\nscene=" + scene, Encoding.UTF8);
            return file;
        }
    }
}
