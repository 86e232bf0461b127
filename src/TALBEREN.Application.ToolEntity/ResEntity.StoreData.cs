using Learun.Util;
using System;

namespace TALBEREN.Application.ToolEntity
{
    /// <summary>
    /// 接口返回结果：耗时与异常
    /// </summary>
    public partial class ResEntity
    {
        /// <summary>
        /// 耗时（毫秒）
        /// </summary>
        public string Costtime { get; set; }

        /// <summary>
        /// 记录异常：返回码为系统异常，信息为异常信息，并写入日志
        /// </summary>
        /// <param name="ex">异常</param>
        /// <param name="methodName">方法名</param>
        public ResEntity Error(Exception ex, string methodName)
        {
            Code = EnumCode.Exception;
            Msg = ex.Message;
            Utils.WriteLog("ERROR", methodName, ex.ToString());
            return this;
        }

        /// <summary>
        /// 记录异常（方法名取自异常）
        /// </summary>
        public ResEntity Error(Exception ex)
        {
            return Error(ex, ex.TargetSite?.Name ?? "");
        }

        /// <summary>
        /// 记录数
        /// </summary>
        public int RecordCount { get; set; }

        /// <summary>
        /// 初始化为请求成功
        /// </summary>
        public ResEntity Create()
        {
            Code = EnumCode.Success;
            Msg = "请求成功";
            return this;
        }

        /// <summary>
        /// 取请求头校验的结果码和信息
        /// </summary>
        public ResEntity Error(RequestHead<ClientEntity> client)
        {
            Code = client.Code;
            Msg = client.Msg;
            return this;
        }
    }

    /// <summary>
    /// 接口返回结果：耗时与异常
    /// </summary>
    public partial class ResEntity<T>
    {
        /// <summary>
        /// 耗时（毫秒）
        /// </summary>
        public string Costtime { get; set; }

        /// <summary>
        /// 记录异常：返回码为系统异常，信息为异常信息，并写入日志
        /// </summary>
        /// <param name="ex">异常</param>
        /// <param name="methodName">方法名</param>
        public ResEntity<T> Error(Exception ex, string methodName)
        {
            Code = EnumCode.Exception;
            Msg = ex.Message;
            Utils.WriteLog("ERROR", methodName, ex.ToString());
            return this;
        }

        /// <summary>
        /// 记录异常（方法名取自异常）
        /// </summary>
        public ResEntity<T> Error(Exception ex)
        {
            return Error(ex, ex.TargetSite?.Name ?? "");
        }

        /// <summary>
        /// 记录数
        /// </summary>
        public int RecordCount { get; set; }
    }
}
