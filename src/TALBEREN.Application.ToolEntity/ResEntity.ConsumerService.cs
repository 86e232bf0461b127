using System;
using Learun.Util;

namespace TALBEREN.Application.ToolEntity
{
    public partial class ResEntity
    {
        /// <summary>
        /// 异常结果：记录日志，返回业务参数异常
        /// </summary>
        public ResEntity Error(Exception ex, string methodName)
        {
            Code = EnumCode.Error业务参数异常;
            Msg = ex.Message;
            Utils.WriteLog("WARN", methodName, ex.Message);
            return this;
        }
    }

    public partial class ResEntity<T>
    {
        /// <summary>
        /// 记录总数
        /// </summary>
        public int RecordCount { get; set; }

        /// <summary>
        /// 异常结果：记录日志，返回业务参数异常
        /// </summary>
        public ResEntity<T> Error(Exception ex, string methodName)
        {
            Code = EnumCode.Error业务参数异常;
            Msg = ex.Message;
            Utils.WriteLog("WARN", methodName, ex.Message);
            return this;
        }
    }

    public partial class ResValueEntity<T>
    {
        /// <summary>
        /// 异常结果：记录日志，返回业务参数异常
        /// </summary>
        public ResValueEntity<T> Error(Exception ex, string methodName)
        {
            Code = EnumCode.Error业务参数异常;
            Msg = ex.Message;
            Utils.WriteLog("WARN", methodName, ex.Message);
            return this;
        }
    }
}
