using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using System.Collections.Generic;
using System.ComponentModel;
using System.ServiceModel;
using System.ServiceModel.Web;

namespace TALBEREN.Application.ToolWcfService
{
    /// <summary>
    /// 智慧商城接口：类中实现而契约未列出的操作
    /// </summary>
    public partial interface IStoreData
    {
        /// <summary>
        /// 获取高浏览商品统计-最新版本
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        [OperationContract, Description("获取高浏览商品统计-最新版本"), WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        ResListEntity<List<ResStoreProductList>> GetBrowseProductData1(ReqBrowseProduct data);
        /// <summary>
        /// 获取客户价格评分列表
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        [OperationContract, Description("获取客户价格评分列表"), WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        ResListEntity<List<ResCommonPriceAddEntity>> GetResCommonPriceAddList(ReqPriceAddModel data);
        /// <summary>
        /// 获取客户价格评分列表
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        [OperationContract, Description("获取客户价格评分列表"), WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        ResListEntity<List<ResCommonPriceSonAddEntity>> GetResCommonPriceSonAddList(ReqPriceAddModel data);
    }
}
