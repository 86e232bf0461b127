// Stand-in for the WeChat mini-program SDK helper (WxAppletCommon): no WeChat server is reached; the scene code is a local link that carries the scene.
namespace Learun.Util
{
    /// <summary>
    /// 微信小程序公共方法
    /// </summary>
    public static class WxAppletCommon
    {
        /// <summary>
        /// 生成小程序场景码
        /// </summary>
        /// <returns>场景码地址</returns>
        public static string WxMiniProSceneCode(string scene, string appId, string appSecret, string page, string enCode)
        {
            return $"wxacode://{appId}/{page}?scene={System.Uri.EscapeDataString(scene ?? "")}&encode={enCode}";
        }
    }
}
