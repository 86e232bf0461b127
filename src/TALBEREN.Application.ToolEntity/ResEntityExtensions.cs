using Learun.Util;
using System;

namespace TALBEREN.Application.ToolEntity
{
    /// <summary>
    /// 接口返回结果：初始化、出错
    /// </summary>
    public static class ResEntityExtensions
    {
        /// <summary>
        /// 初始化为请求成功
        /// </summary>
        public static ResEntity Create(this ResEntity res)
        {
            res.Code = EnumCode.Success;
            res.Msg = "请求成功";
            return res;
        }

        /// <summary>
        /// 取请求头校验的结果码和信息
        /// </summary>
        public static ResEntity Error(this ResEntity res, RequestHead<ClientEntity> client)
        {
            res.Code = client.Code;
            res.Msg = client.Msg;
            return res;
        }

        /// <summary>
        /// 异常：记日志，返回系统异常
        /// </summary>
        public static ResEntity Error(this ResEntity res, Exception ex, string method)
        {
            res.Code = EnumCode.Exception;
            res.Msg = Failed(ex, method);
            return res;
        }

        /// <summary>
        /// 异常：记日志，返回系统异常
        /// </summary>
        public static ResEntity<T> Error<T>(this ResEntity<T> res, Exception ex, string method)
        {
            res.Code = EnumCode.Exception;
            res.Msg = Failed(ex, method);
            return res;
        }

        /// <summary>
        /// 异常：记日志，返回系统异常
        /// </summary>
        public static ResValueEntity<T> Error<T>(this ResValueEntity<T> res, Exception ex, string method)
        {
            res.Code = EnumCode.Exception;
            res.Msg = Failed(ex, method);
            return res;
        }

        /// <summary>
        /// 异常：记日志，返回系统异常
        /// </summary>
        public static ResListEntity<T> Error<T>(this ResListEntity<T> res, Exception ex, string method)
        {
            res.Code = EnumCode.Exception;
            res.Msg = Failed(ex, method);
            return res;
        }

        private static string Failed(Exception ex, string method)
        {
            Utils.WriteLog("ERROR", method, ex.ToString());
            return "系统异常：" + ex.Message;
        }
    }
}
