/*
 * An exception that carries an EnumCode next to its message, so an API layer can report a specific
 * result code.
 */
using Learun.Util;
using System;

namespace TALBEREN.Application.ToolEntity
{
    /// <summary>
    /// 带返回码的接口异常
    /// </summary>
    public class ExceptionApi : Exception
    {
        public EnumCode Code { get; private set; }

        public ExceptionApi(EnumCode code, string message) : base(message)
        {
            Code = code;
        }

        /// <summary>
        /// 生成接口异常（由调用方 throw）
        /// </summary>
        public static ExceptionApi ThrowException(EnumCode code, string message)
        {
            // The exception is only built and returned, not thrown. The caller must write throw
            // ExceptionApi.ThrowException(code, msg); calling it without throw does nothing.
            return new ExceptionApi(code, message);
        }
    }
}
