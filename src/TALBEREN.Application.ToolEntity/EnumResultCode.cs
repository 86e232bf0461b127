using Learun.Util;

namespace TALBEREN.Application.ToolEntity
{
    /// <summary>
    /// 常用返回码
    /// </summary>
    public static class EnumResultCode
    {
        /// <summary>
        /// 成功
        /// </summary>
        public const EnumCode Succeed = EnumCode.Success;

        /// <summary>
        /// 自定义错误（返回信息见 Msg）
        /// </summary>
        public const EnumCode CustomError = EnumCode.Error;

        /// <summary>
        /// 协议错误（请求时间校验不通过）
        /// </summary>
        public const EnumCode AgreementError = EnumCode.INVALIDTIMEDIFFERENCE;

        /// <summary>
        /// 签名错误
        /// </summary>
        public const EnumCode SignError = EnumCode.GLOBALINVALIDSIGN;
    }
}
