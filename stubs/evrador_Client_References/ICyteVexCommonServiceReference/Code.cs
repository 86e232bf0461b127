// Stand-in for evrador_Client_References.ICyteVexCommonServiceReference (the ERP's common WCF service reference): Code, its answer codes.
using Learun.Util;

namespace evrador_Client_References.ICyteVexCommonServiceReference
{
    /// <summary>
    /// 接口返回码
    /// </summary>
    public static partial class Code
    {
        /// <summary>
        /// 成功
        /// </summary>
        public const EnumCode Sys_OK = EnumCode.Success;

        /// <summary>
        /// 无数据
        /// </summary>
        public const EnumCode Sys_NoData = EnumCode.Fail;
    }
}
