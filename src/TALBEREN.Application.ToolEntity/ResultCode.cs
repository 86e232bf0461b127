using Learun.Util;

namespace TALBEREN.Application.ToolEntity
{
    /// <summary>
    /// 接口返回码（EnumCode 的常用名）
    /// </summary>
    public static class ResultCode
    {
        /// <summary>
        /// 成功
        /// </summary>
        public const EnumCode Success = EnumCode.Success;

        /// <summary>
        /// 失败
        /// </summary>
        public const EnumCode Failed = EnumCode.Fail;
    }
}
