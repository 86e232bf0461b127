/*
 * Declares the WCF contract for product browsing records and their analysis. It covers browse
 * records, browsed product details and history, client upload of a browse record, customer,
 * category and single-item statistics, and exports. Each operation except DoWork is a JSON POST
 * whose body wraps the single argument under its parameter name. List results come in
 * ResListEntity<List<T>>, the upload answers with a plain ResEntity, and the two exports answer
 * with ResValueEntity<string>. Most queries share the ReqBrowseProduct request type, so one filter
 * shape drives browsing, statistics and the analysis export.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using System.Collections.Generic;
using System.ComponentModel;
using System.ServiceModel;
using System.ServiceModel.Web;

namespace TALBEREN.Application.ToolWcfService
{
    /// <summary>
    /// The namespace matches ICustomerAdmin and IAppData. Changing Name or Namespace changes the
    /// contract identity that generated clients depend on.
    /// </summary>
    [ServiceContract(Name = "ICollectionService", Namespace = "api.store.example")]
    public interface ICollectionService
    {
        /// <summary>
        /// DoWork lacks WebInvoke, so it does not take the JSON wrapped-request settings given to
        /// the other operations. GetWalletDetailPath returns ResEntity&lt;object&gt;, so the
        /// contract does not fix its payload type, and clients cannot rely on a typed schema for
        /// it. GetValidOrderDetails and GetWalletDetailPath take their own request types rather
        /// than ReqBrowseProduct.
        /// </summary>
        [OperationContract]
        void DoWork();

        /// <summary>
        /// 商品浏览记录
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("商品浏览记录")]
        ResListEntity<List<ResBrowseModel>> GetBrowseProductModel(ReqBrowseProduct data);

        /// <summary>
        /// 浏览商品详情
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("浏览商品详情")]
        ResListEntity<List<ResStoreProductList>> GetBrowseProductData(ReqBrowseProduct data);

        /// <summary>
        /// 历史记录
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("历史记录")]
        ResListEntity<List<ResBrowseHistory>> GetBrowseHistory(ReqBrowseProduct data);

        /// <summary>
        /// 客户端上传商品浏览记录
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("客户端上传商品浏览记录")]
        ResEntity SaveCollectionLog(ReqCollectionModel data);

        /// <summary>
        /// 查看客户统计数据
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("查看客户统计数据")]
        ResListEntity<List<ResCustomerAnalysisModel>> CustomerInfoAnalysis(ReqBrowseProduct data);

        /// <summary>
        /// 品类统计
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("品类统计")]
        ResListEntity<List<ResCategoryAnalysisModel>> CategoryInfoAnalysis(ReqBrowseProduct data);

        /// <summary>
        /// 单品统计
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("单品统计")]
        ResListEntity<List<ResSingleItemAnalysisModel>> GetSingleItemAnalysis(ReqBrowseProduct data);

        /// <summary>
        /// 导出文件
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("导出文件")]
        ResValueEntity<string> GetAnalysisResultPath(ReqBrowseProduct data);

        /// <summary>
        /// 导出有效订单明细
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("导出有效订单明细")]
        ResValueEntity<string> GetValidOrderDetails(ReqValidOrderModel data);

        /// <summary>
        /// 获取流水实时明细
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("获取流水实时明细")]
        ResEntity<object> GetWalletDetailPath(ReqAccountModel data);
    }
}
