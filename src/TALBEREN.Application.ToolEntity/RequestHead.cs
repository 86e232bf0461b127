using Learun.Util;

namespace TALBEREN.Application.ToolEntity
{
    /// <summary>
    /// 请求头信息及其校验结果
    /// </summary>
    public partial class RequestHead
    {
        public string Token { get; set; }

        public string AppId { get; set; }

        /// <summary>
        /// 时间戳（秒）
        /// </summary>
        public string Time { get; set; }

        public string Sign { get; set; }

        /// <summary>
        /// 校验结果码（0 通过）
        /// </summary>
        public EnumCode Code { get; set; }

        /// <summary>
        /// 校验结果信息
        /// </summary>
        public string Msg { get; set; }
    }

    /// <summary>
    /// 请求头信息及其校验结果（带登录用户）
    /// </summary>
    public class RequestHead<T> : RequestHead
    {
        /// <summary>
        /// 当前登录用户
        /// </summary>
        public T Data { get; set; }
    }
}
