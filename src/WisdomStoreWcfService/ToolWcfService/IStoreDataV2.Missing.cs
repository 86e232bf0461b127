using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using System.Collections.Generic;
using System.ComponentModel;
using System.ServiceModel;
using System.ServiceModel.Web;

namespace TALBEREN.Application.ToolWcfService
{
    /// <summary>
    /// StoreDataV2 的各部分实现了、契约却未列出的操作
    /// </summary>
    public partial interface IStoreDataV2
    {
        /// <summary>
        /// 浏览商品历史新增接口
        /// </summary>
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json), OperationContract]
        [Description("浏览商品历史新增接口")]
        ResListEntity<List<ResStoreProductList>> GetBrowseProductData1(ReqBrowseProduct data);

        /// <summary>
        /// 系统加价机制列表
        /// </summary>
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json), OperationContract]
        [Description("系统加价机制列表")]
        ResListEntity<List<ResCommonPriceAddEntity>> GetResCommonPriceAddList(ReqPriceAddModel data);

        /// <summary>
        /// 系统加价机制子集列表
        /// </summary>
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json), OperationContract]
        [Description("系统加价机制子集列表")]
        ResListEntity<List<ResCommonPriceSonAddEntity>> GetResCommonPriceSonAddList(ReqPriceAddModel data);
    }
}
