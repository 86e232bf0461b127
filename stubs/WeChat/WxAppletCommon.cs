// Stand-in for WxAppletCommon (the WeChat mini-program code service): the scene code is a link to the page with its scene, no call to WeChat.
namespace Learun.Util.Common
{
    /// <summary>
    /// 微信小程序
    /// </summary>
    public static class WxAppletCommon
    {
        /// <summary>
        /// 小程序场景码地址
        /// </summary>
        public static string WxMiniProSceneCode(string scene, string appId, string appSecret, string page, string enCode)
        {
            return "wxapp://" + appId + "/" + (page ?? "") + "?scene=" + System.Uri.EscapeDataString(scene ?? "") + "&encode=" + (enCode ?? "");
        }
    }
}
