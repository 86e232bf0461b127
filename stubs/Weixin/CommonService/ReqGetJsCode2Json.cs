// Stand-in for Weixin.CommonService (the WeChat mini-program helper library): ReqGetJsCode2Json, the code2session request.
namespace Weixin.CommonService
{
    /// <summary>
    /// 小程序登录凭证校验请求
    /// </summary>
    public class ReqGetJsCode2Json
    {
        /// <summary>
        /// 小程序登录返回的code
        /// </summary>
        public string Code { get; set; }
        /// <summary>
        /// 小程序AppId
        /// </summary>
        public string WxAppID { get; set; }
        /// <summary>
        /// 小程序AppSecret
        /// </summary>
        public string WxAppSecret { get; set; }
    }
}
