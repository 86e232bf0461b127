// Stand-in for zbs_Client_References.ICyteVexDataApiServiceReference (the ERP's data API service reference): Code, the answer codes of its results (the ERP answers Learun's EnumCode).
using Learun.Util;

namespace zbs_Client_References.ICyteVexDataApiServiceReference
{
    /// <summary>
    /// 接口返回码
    /// </summary>
    public static partial class Code
    {
        public const EnumCode Successful = EnumCode.Success;
        public const EnumCode 请求成功 = EnumCode.Success;
        public const EnumCode Error = EnumCode.Error;
        public const EnumCode Success = EnumCode.Success;
        public const EnumCode SUCCESS = EnumCode.Success;
        public const EnumCode 成功 = EnumCode.Success;
        public const EnumCode Fail = EnumCode.Fail;
    }
}
