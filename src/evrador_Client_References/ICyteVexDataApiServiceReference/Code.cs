// Stand-in for evrador_Client_References.ICyteVexDataApiServiceReference (the ERP data API's WCF service reference):
// Code, the result code of its answers. It sits beside the product, not in stubs/, because the ERP answers carry the
// product's own result codes (EnumCode) and data contracts (TALBEREN.Application.ToolEntity.*), which stubs/ cannot see.
using Learun.Util;

namespace evrador_Client_References.ICyteVexDataApiServiceReference
{
    /// <summary>
    /// 接口返回码
    /// </summary>
    public static class Code
    {
        /// <summary>
        /// 成功
        /// </summary>
        public const EnumCode Success = EnumCode.Success;
        /// <summary>
        /// 成功
        /// </summary>
        public const EnumCode SUCCESS = EnumCode.Success;
        /// <summary>
        /// 成功
        /// </summary>
        public const EnumCode 成功 = EnumCode.Success;
        /// <summary>
        /// 失败
        /// </summary>
        public const EnumCode Fail = EnumCode.Fail;
    }
}
