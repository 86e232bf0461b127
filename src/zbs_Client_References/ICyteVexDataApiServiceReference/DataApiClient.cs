// Stand-in for zbs_Client_References.ICyteVexDataApiServiceReference (the same ERP data API under another service
// reference name): its IDataApi and DataApiClient are those of evrador_Client_References.ICyteVexDataApiServiceReference.
using Learun.Util;

namespace zbs_Client_References.ICyteVexDataApiServiceReference
{
    /// <summary>
    /// ERP 数据接口
    /// </summary>
    public interface IDataApi : evrador_Client_References.ICyteVexDataApiServiceReference.IDataApi
    {
    }

    /// <summary>
    /// ERP 数据接口客户端
    /// </summary>
    public class DataApiClient : evrador_Client_References.ICyteVexDataApiServiceReference.DataApiClient, IDataApi
    {
    }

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
