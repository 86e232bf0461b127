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
        /// <summary>
        /// 推荐商品（本服务引用的返回类型）
        /// </summary>
        new WcfResultExtendEntityOfArrayOfResWinProductListYSshX9Ua ProductTopList(ReqWinProductTopList data);
        /// <summary>
        /// 帮助文章（本服务引用的返回类型）
        /// </summary>
        new WcfResultExtendEntityOfArrayOfResWinHomeNewsListYSshX9Ua GetHelpNewsList(ReqWinGetHelpNewsList data);
    }

    /// <summary>
    /// ERP 数据接口客户端
    /// </summary>
    public class DataApiClient : evrador_Client_References.ICyteVexDataApiServiceReference.DataApiClient, IDataApi
    {
        /// <summary>
        /// 推荐商品（本服务引用的返回类型）
        /// </summary>
        public new WcfResultExtendEntityOfArrayOfResWinProductListYSshX9Ua ProductTopList(ReqWinProductTopList data)
        {
            var r = base.ProductTopList(data);
            return new WcfResultExtendEntityOfArrayOfResWinProductListYSshX9Ua { Code = r.Code, Msg = r.Msg, RecordCount = r.RecordCount, Data = r.Data == null ? null : r.Data.ToJson().ToObject<ResWinProductList[]>() };
        }

        /// <summary>
        /// 帮助文章（本服务引用的返回类型）
        /// </summary>
        public new WcfResultExtendEntityOfArrayOfResWinHomeNewsListYSshX9Ua GetHelpNewsList(ReqWinGetHelpNewsList data)
        {
            var r = base.GetHelpNewsList(data);
            return new WcfResultExtendEntityOfArrayOfResWinHomeNewsListYSshX9Ua { Code = r.Code, Msg = r.Msg, RecordCount = r.RecordCount, Data = r.Data };
        }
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
