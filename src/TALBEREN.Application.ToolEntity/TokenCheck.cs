/*
 * Holds a token check outcome: result code, message and data of type T.
 */
using Learun.Util;

namespace TALBEREN.Application.ToolEntity
{
    /// <summary>
    /// Token校验结果
    /// </summary>
    public class TokenCheck<T>
    {
        public EnumCode Code { get; set; }

        public string Msg { get; set; }

        public T Data { get; set; }
    }
}
