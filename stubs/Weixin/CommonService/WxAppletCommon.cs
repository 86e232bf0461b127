// Stand-in for Weixin.CommonService (the WeChat mini-program SDK helper): WxAppletCommon, the mini-program code.
using System;

namespace Weixin.CommonService
{
    /// <summary>
    /// 微信小程序公共方法
    /// </summary>
    public static class WxAppletCommon
    {
        /// <summary>
        /// 生成带场景值的小程序码，返回其地址（此处不连微信：地址由小程序、页面和场景值组成）
        /// </summary>
        public static string WxMiniProSceneCode(string scene, string appId, string appSecret, string page, string enCode)
        {
            if (string.IsNullOrEmpty(appId) || string.IsNullOrEmpty(appSecret))
                return string.Empty;
            return "wxacode/" + appId + "/" + enCode + "/" + Uri.EscapeDataString(page ?? "") + "?scene=" + Uri.EscapeDataString(scene ?? "");
        }
    }
}
