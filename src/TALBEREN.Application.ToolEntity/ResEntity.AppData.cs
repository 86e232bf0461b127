using System;
using Learun.Util;

namespace TALBEREN.Application.ToolEntity
{
    public partial class ResEntity
    {
        /// <summary>
        /// 耗时（毫秒）
        /// </summary>
        public string Costtime { get; set; }

        public ResEntity Create()
        {
            Code = EnumCode.Success;
            Msg = "请求成功";
            return this;
        }

        public ResEntity Error(RequestHead<ClientEntity> client)
        {
            Code = client.Code;
            Msg = client.Msg;
            return this;
        }

        /// <summary>
        /// 异常返回（记录日志）
        /// </summary>
        public ResEntity Error(Exception ex, string methodName)
        {
            Code = EnumCode.系统异常;
            Msg = ex.Message;
            Utils.WriteLog("ERROR", methodName, ex.ToString());
            return this;
        }
    }

    public partial class ResEntity<T>
    {
        /// <summary>
        /// 记录数
        /// </summary>
        public int RecordCount { get; set; }

        /// <summary>
        /// 耗时（毫秒）
        /// </summary>
        public string Costtime { get; set; }

        /// <summary>
        /// 异常返回（记录日志）
        /// </summary>
        public ResEntity<T> Error(Exception ex, string methodName)
        {
            Code = EnumCode.系统异常;
            Msg = ex.Message;
            Utils.WriteLog("ERROR", methodName, ex.ToString());
            return this;
        }
    }

    public partial class ResListEntity<T>
    {
        /// <summary>
        /// 耗时（毫秒）
        /// </summary>
        public string Costtime { get; set; }

        /// <summary>
        /// 异常返回（记录日志）
        /// </summary>
        public ResListEntity<T> Error(Exception ex, string methodName)
        {
            Code = EnumCode.系统异常;
            Msg = ex.Message;
            Utils.WriteLog("ERROR", methodName, ex.ToString());
            return this;
        }
    }

    public partial class ResValueEntity<T>
    {
        /// <summary>
        /// 耗时（毫秒）
        /// </summary>
        public string Costtime { get; set; }

        /// <summary>
        /// 异常返回（记录日志）
        /// </summary>
        public ResValueEntity<T> Error(Exception ex, string methodName)
        {
            Code = EnumCode.系统异常;
            Msg = ex.Message;
            Utils.WriteLog("ERROR", methodName, ex.ToString());
            return this;
        }
    }
}
