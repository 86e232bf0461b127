using Learun.Util;
using System;

namespace TALBEREN.Application.ToolEntity
{
    /// <summary>
    /// 接口返回结果：耗时与异常
    /// </summary>
    public partial class ResListEntity<T>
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
        public ResListEntity<T> Error(Exception ex, string methodName)
        {
            Code = EnumCode.Exception;
            Msg = ex.Message;
            Utils.WriteLog("ERROR", methodName, ex.ToString());
            return this;
        }

        /// <summary>
        /// 记录异常（方法名取自异常）
        /// </summary>
        public ResListEntity<T> Error(Exception ex)
        {
            return Error(ex, ex.TargetSite?.Name ?? "");
        }

        /// <summary>
        /// 列表结果作为对象结果
        /// </summary>
        public static implicit operator ResEntity<T>(ResListEntity<T> list)
        {
            return list == null ? null : new ResEntity<T> { Code = list.Code, Msg = list.Msg, Data = list.Data, RecordCount = list.RecordCount, Costtime = list.Costtime };
        }
    }
}
