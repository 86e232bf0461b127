/*
 * Builds single-value results: Create marks success, one Error copies a request header's check
 * result, and the exception Error maps the exception to a code, keeps its message and writes an
 * error log; each returns the same instance for chaining.
 */
using Learun.Util;

namespace TALBEREN.Application.ToolEntity
{
    /// <summary>
    /// 接口返回结果（单值数据）
    /// </summary>
    public partial class ResValueEntity<T>
    {
        /// <summary>
        /// 返回值
        /// </summary>
        public object Data { get; set; }

        /// <summary>
        /// 初始化为请求成功
        /// </summary>
        public ResValueEntity<T> Create()
        {
            Code = EnumCode.Success;
            Msg = "请求成功";
            return this;
        }

        /// <summary>
        /// 取请求头校验的结果码和信息
        /// </summary>
        public ResValueEntity<T> Error(RequestHead<ClientEntity> client)
        {
            Code = client.Code;
            Msg = client.Msg;
            return this;
        }

        /// <summary>
        /// 异常返回：记录日志，返回系统异常
        /// </summary>
        /// <param name="ex">异常</param>
        /// <param name="methodName">方法名</param>
        public ResValueEntity<T> Error(System.Exception ex, string methodName = null)
        {
            // An ExceptionApi keeps its own code; any other exception becomes the generic
            // system-error code.
            Code = ex is ExceptionApi api ? api.Code : EnumCode.系统异常;
            Msg = ex.Message;
            Utils.WriteLog("ERROR", methodName, ex.ToString());
            return this;
        }
    }
}
