// Stand-in for Weixin.CommonService (the WeChat mini-program helper library): ResJsCode2Json, the code2session answer.
namespace Weixin.CommonService
{
    /// <summary>
    /// 小程序登录凭证校验结果
    /// </summary>
    public class ResJsCode2Json
    {
        /// <summary>
        /// 用户唯一标识
        /// </summary>
        public string openid { get; set; }
        /// <summary>
        /// 会话密钥
        /// </summary>
        public string session_key { get; set; }
        /// <summary>
        /// 开放平台唯一标识
        /// </summary>
        public string unionid { get; set; }
    }
}
