/*
 * Declares the WCF contract for home-page catalogue data. It covers product genus types, home
 * categories, basic category items, the inlay, shape and type category list in two versions, and
 * the surcharge list. Every operation other than DoWork is a JSON POST with its argument wrapped
 * under the parameter name. GetIndexCategoryList and GetCategoryList take no argument, and the
 * rest take a single request object.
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
    /// Shares its namespace string with ICustomerAdmin and ICollectionService. Name and Namespace
    /// together form the identity that generated clients bind to.
    /// </summary>
    [ServiceContract(Name = "IAppData", Namespace = "api.store.example")]
    public interface IAppData
    {
        /// <summary>
        /// DoWork carries no WebInvoke, so it keeps the web behavior's defaults instead of the JSON
        /// settings given below. GetGeneralCategoryList and GetGeneralCategoryListV2 have the same
        /// request and result types, so both stay callable side by side and a client picks one by
        /// method name. The envelopes differ: GetIndexCategoryList uses ResListEntity, while the
        /// other list results use ResEntity&lt;List&lt;T&gt;&gt;.
        /// </summary>
        [OperationContract]
        void DoWork();

        /// <summary>
        /// 50.v3获取首页-类型（主钻/单主钻/配石/单配石）
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("50.v3获取首页-类型（主钻/单主钻/配石/单配石）")]
        ResEntity<ResProductGenusModel> GetMallGenuModel(StoreBaseEntity data);

        /// <summary>
        /// 49.v3获取首页-分类（AB）
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("49.v3获取首页-分类（AB）")]
        ResListEntity<List<ResStyleModel>> GetIndexCategoryList();

        /// <summary>
        /// 49.1获取品类基础数据项
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("49.1获取品类基础数据项")]
        ResEntity<List<ResCategoryData>> GetCategoryList();

        /// <summary>
        /// 49.2新获取首页-品类-镶嵌/形状/类型
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("49.2新获取首页-品类-镶嵌/形状/类型")]
        ResEntity<List<ResIndexGeneralCategoryData>> GetGeneralCategoryList(ReqInlayCategory data);

        /// <summary>
        /// 49.2V2新获取首页-品类-镶嵌/形状/类型
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("49.2V2新获取首页-品类-镶嵌/形状/类型")]
        ResEntity<List<ResIndexGeneralCategoryData>> GetGeneralCategoryListV2(ReqInlayCategory data);

        /// <summary>
        /// 49.3获取附加费列表（IOS版）
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("49.3获取附加费列表（IOS版）")]
        ResEntity<List<SuperClientAddPriceModel>> GetPriceAddList(ReqPriceAddModel data);
    }
}
