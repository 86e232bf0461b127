// Stand-in for evrador_Client_References.ICyteVexCommonServiceReference (the ERP's common API service reference): Code, the answer codes of its results (the ERP answers Learun's EnumCode).
using Learun.Util;

namespace evrador_Client_References.ICyteVexCommonServiceReference
{
    /// <summary>
    /// 接口返回码
    /// </summary>
    public static class Code
    {
        public const EnumCode Sys_OK = EnumCode.Success;
        public const EnumCode Success = EnumCode.Success;
    }
}
