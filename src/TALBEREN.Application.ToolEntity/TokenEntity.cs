/*
 * Carries the token, app id, timestamp and signature values taken from a request header.
 */
namespace TALBEREN.Application.ToolEntity
{
    /// <summary>
    /// 请求头的Token信息
    /// </summary>
    public class TokenEntity
    {
        public string Token { get; set; }

        public string AppId { get; set; }

        public string Time { get; set; }

        public string Sign { get; set; }
    }
}
