using Learun.Loger;
using Learun.Util;
using System;

namespace TALBEREN.Application.ToolEntity
{
    /// <summary>
    /// 接口返回结果
    /// </summary>
    public partial class ResEntity
    {
        /// <summary>
        /// 耗时（秒）
        /// </summary>
        public string Costtime { get; set; }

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

        /// <summary>
        /// 记录异常并返回系统异常
        /// </summary>
        public ResEntity Error(Exception ex, string method = "")
        {
            Code = ResError.Log(ex, method);
            Msg = ex.Message;
            return this;
        }
    }

    /// <summary>
    /// 接口返回结果（带对象数据）
    /// </summary>
    public partial class ResEntity<T>
    {
        /// <summary>
        /// 耗时（秒）
        /// </summary>
        public string Costtime { get; set; }

        /// <summary>
        /// 总记录数
        /// </summary>
        public int RecordCount { get; set; }

        /// <summary>
        /// 记录异常并返回系统异常
        /// </summary>
        public ResEntity<T> Error(Exception ex, string method = "")
        {
            Code = ResError.Log(ex, method);
            Msg = ex.Message;
            return this;
        }
    }

    /// <summary>
    /// 接口返回结果（单值数据）
    /// </summary>
    public partial class ResValueEntity<T>
    {
        /// <summary>
        /// 耗时（秒）
        /// </summary>
        public string Costtime { get; set; }

        /// <summary>
        /// 记录异常并返回系统异常
        /// </summary>
        public ResValueEntity<T> Error(Exception ex, string method = "")
        {
            Code = ResError.Log(ex, method);
            Msg = ex.Message;
            return this;
        }
    }

    /// <summary>
    /// 接口返回异常的记录
    /// </summary>
    internal static class ResError
    {
        /// <summary>
        /// 写错误日志，返回系统异常码
        /// </summary>
        public static EnumCode Log(Exception ex, string method)
        {
            LogFactory.GetLogger("WcfInterface").Error((method.IsEmpty() ? "" : method + "：") + ex.ToString());
            return EnumCode.系统异常;
        }
    }
}
