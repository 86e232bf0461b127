// Stand-in for zbs_Client_References.ICyteVexOrderApiServiceReference (the ERP's order API service reference): its result
// code names, which are EnumCode's.
using Learun.Util;

namespace zbs_Client_References.ICyteVexOrderApiServiceReference
{
    /// <summary>
    /// 返回码
    /// </summary>
    public static class Code
    {
        public const EnumCode Success = EnumCode.Success;
        public const EnumCode 操作成功 = EnumCode.Success;
    }
}
