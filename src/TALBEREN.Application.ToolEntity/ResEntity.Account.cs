/*
 * Adds a Costtime field and fluent result setters to the partial response types ResEntity,
 * ResEntity<T> and ResListEntity<T>. Create marks a result as a success. The Error overloads
 * either copy the code and message from a failed request-head check, or record an exception. Each
 * setter returns the same instance, so a caller can write "return res.Error(ex, name)" in one
 * step. ResValueEntity<T> declares no members of its own and gets Costtime and these setters by
 * inheriting from ResEntity.
 */
using Learun.Util;
using System;

namespace TALBEREN.Application.ToolEntity
{
    /// <summary>
    /// 接口返回结果（账号服务用到的成员）
    /// </summary>
    public partial class ResEntity
    {
        /// <summary>
        /// 耗时（毫秒）
        /// </summary>
        public long Costtime { get; set; }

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
            // Copies the code and message left by the request-head validation, so the response
            // reports the same failure that stopped that check.
            Code = client.Code;
            Msg = client.Msg;
            return this;
        }

        /// <summary>
        /// 记录异常并返回异常信息
        /// </summary>
        /// <param name="ex">异常</param>
        /// <param name="methodName">方法名</param>
        public ResEntity Error(Exception ex, string methodName = "")
        {
            Code = EnumCode.Exception;
            // The client sees only the text from GetException; the full ex.ToString() with its
            // stack trace goes to the log, tagged "ERROR" and methodName.
            Msg = ex.GetException();
            Utils.WriteLog("ERROR", methodName, ex.ToString());
            return this;
        }
    }

    /// <summary>
    /// 接口返回结果（带对象数据，账号服务用到的成员）
    /// </summary>
    public partial class ResEntity<T>
    {
        /// <summary>
        /// 耗时（毫秒）
        /// </summary>
        public long Costtime { get; set; }

        /// <summary>
        /// 记录异常并返回异常信息
        /// </summary>
        /// <param name="ex">异常</param>
        /// <param name="methodName">方法名</param>
        public ResEntity<T> Error(Exception ex, string methodName = "")
        {
            // Same steps as the non-generic Error: the code becomes Exception, the message comes
            // from GetException, and the full exception is logged.
            Code = EnumCode.Exception;
            Msg = ex.GetException();
            Utils.WriteLog("ERROR", methodName, ex.ToString());
            return this;
        }
    }

    /// <summary>
    /// 接口返回结果（带值数据）：返回码、信息、耗时取自 ResEntity
    /// </summary>
    public partial class ResValueEntity<T> : ResEntity
    {
    }

    /// <summary>
    /// 接口返回结果（带列表数据，账号服务用到的成员）
    /// </summary>
    public partial class ResListEntity<T>
    {
        /// <summary>
        /// 耗时（毫秒）
        /// </summary>
        public long Costtime { get; set; }

        /// <summary>
        /// 记录异常并返回异常信息
        /// </summary>
        public ResListEntity<T> Error(Exception ex, string methodName = "")
        {
            // Same steps as the other Error overloads, so list endpoints report exceptions in the
            // same way.
            Code = EnumCode.Exception;
            Msg = ex.GetException();
            Utils.WriteLog("ERROR", methodName, ex.ToString());
            return this;
        }
    }
}
