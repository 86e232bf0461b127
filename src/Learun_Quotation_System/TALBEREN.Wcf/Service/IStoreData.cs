/*
 * Declares the store-side WCF service contract: product and inlay product lists and details, stock
 * lists, search filters and counts, home page categories, browse history, favourites, price markup
 * settings, and picture or barcode search. The contract's Namespace and Name fix the identity
 * clients bind to, so changing them breaks existing proxies. Every operation except DoWork is a
 * JSON POST with WrappedRequest, so the body is an object keyed by parameter name, e.g.
 * {"data":{...}}; renaming a parameter changes the wire format. Responses are returned bare inside
 * ResEntity, ResListEntity or ResValueEntity envelopes, and the aliases bind listed names to the
 * CyteVex reference namespace.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using System.Collections.Generic;
using System.ComponentModel;
using System.ServiceModel;
using System.ServiceModel.Web;
using zbs_Client_References.IZhaoJinDataApiServiceReference;
using ReqWinGetHelpNewsList = zbs_Client_References.ICyteVexDataApiServiceReference.ReqWinGetHelpNewsList;
using ReqWinProductListCondition = zbs_Client_References.ICyteVexDataApiServiceReference.ReqWinProductListCondition;
using ReqWinProductTopList = zbs_Client_References.ICyteVexDataApiServiceReference.ReqWinProductTopList;
using ResWinCategoryData = zbs_Client_References.ICyteVexDataApiServiceReference.ResWinCategoryData;
using ResWinClassificationList = zbs_Client_References.ICyteVexDataApiServiceReference.ResWinClassificationList;
using ResWinHomeNewsList = zbs_Client_References.ICyteVexDataApiServiceReference.ResWinHomeNewsList;
using ResWinIndexCategoryData = zbs_Client_References.ICyteVexDataApiServiceReference.ResWinIndexCategoryData;
using ResWinProductListCondition = zbs_Client_References.ICyteVexDataApiServiceReference.ResWinProductListCondition;
using ResWinProductListConditionModel = zbs_Client_References.ICyteVexDataApiServiceReference.ResWinProductListConditionModel;
using WcfBaseEntity = zbs_Client_References.ICyteVexDataApiServiceReference.WcfBaseEntity;

namespace TALBEREN.Application.ToolWcfService
{
    [ServiceContract(Namespace = "api.store.shop.example", Name = "IStoreData")]
    public partial interface IStoreData
    {
        /// <summary>
        /// DoWork is the only operation without WebInvoke, so it does not take the JSON,
        /// WrappedRequest and POST settings the other operations declare. It takes no argument and
        /// returns void, so callers receive no result envelope. Operations with no parameter, such
        /// as GetGlobalPriceList, still use the wrapped JSON request style, so their body is an
        /// object with no members.
        /// </summary>
        [OperationContract]
        void DoWork();
        /// <summary>
        /// 获取首页产品品类
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        [OperationContract, Description("获取首页产品品类"), WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        ResListEntity<List<ResWinCategoryData>> GetCategory(WcfBaseEntity data);
        /// <summary>
        /// 获取首页款式品类列表
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        [OperationContract, Description("获取首页款式品类列表"), WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        ResListEntity<List<ResWinIndexCategoryData>> IndexCategoryData(WcfBaseEntity data);
        /// <summary>
        /// 获取首页产品金特色品类
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        [OperationContract, Description("获取首页产品金特色品类"), WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        ResListEntity<List<ResCategoryData>> GetClassificationList(WcfBaseEntity data);
        /// <summary>
        /// 获取首页产品金特色品类
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        [OperationContract, Description("获取首页产品金特色品类"), WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        ResListEntity<List<ResWinClassificationList>> ClassificationList(WcfBaseEntity data);
        /// <summary>
        /// 商品列表
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        [OperationContract, Description("商品列表"), WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        ResListEntity<List<ResProductList>> ProductList(ReqProductList data);
        /// <summary>
        /// 获取商品搜索条件
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        [OperationContract, Description("获取商品搜索条件"), WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        ResEntity<ResWinProductListCondition> ProductListCondition(ReqWinProductListCondition data);
        /// <summary>
        /// 获取商品搜索条件模型
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        [OperationContract, Description("获取商品搜索条件模型"), WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        ResEntity<ResWinProductListConditionModel> ProductListConditionModel2(ReqWinProductListCondition data);
        /// <summary>
        /// 获取商品搜索条件模型
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        [OperationContract, Description("获取商品搜索条件模型"), WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        ResEntity<ResProductListConditionModel> ProductListConditionModel(ReqProductListCondition data);


        /// <summary>
        /// 获取商品详细
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        [OperationContract, Description("获取商品详细"), WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        ResEntity<ResProduct> Product(ReqStoreProduct data);
        /// <summary>
        /// 获取商品现货列表
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        [OperationContract, Description("获取商品现货列表"), WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        ResListEntity<List<ResProductStockList>> ProductStockList(ReqProductStockList data);

        /// <summary>
        /// 获取商品现货列表
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        [OperationContract, Description("获取商品现货列表"), WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        ResEntity<List<ResProductStockList>> ProductStockListV2(ReqProductStockList data);
        /// <summary>
        /// 获取商品现货条件
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        [OperationContract, Description("获取商品现货条件"), WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        ResEntity<ResProductStockCondition> ProductStockCondition(ReqProductStockCondition data);
        /// <summary>
        /// 获取帮助中心列表
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        [OperationContract, Description("获取帮助中心列表"), WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        ResListEntity<List<ResWinHomeNewsList>> GetHelpNewsList(ReqWinGetHelpNewsList data);
        /// <summary>
        /// 根据条件返回查询数量
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        [OperationContract, Description("根据条件返回查询数量"), WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        ResEntity<ResProductListConditionNums> ProductListConditionNums(ReqProductListCondition data);
        /// <summary>
        /// 根据条件返回查询数量
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        [OperationContract, Description("根据条件返回查询数量"), WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        ResEntity<ResProductListConditionNums> InlayProductListConditionNums(ReqInlayProductListCondition data);
        /// <summary>
        /// 获取推荐商品
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        [OperationContract, Description("获取推荐商品"), WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        ResListEntity<List<ResProductList>> ProductTopList(ReqWinProductTopList data);
        /// <summary>
        /// 获取浏览历史合计
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        [OperationContract, Description("获取浏览历史合计"), WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        ResListEntity<List<ResBrowseModel>> GetBrowseProductModel(ReqBrowseProduct data);
        /// <summary>
        /// 雷达推送商品-日周月统计数据
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        [OperationContract, Description("雷达推送商品-日周月统计数据"), WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        ResListEntity<List<ResStoreProductList>> GetBrowseProductData(ReqBrowseProduct data);
        /// <summary>
        /// 获取访客历史记录
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        [OperationContract, Description("获取访客历史记录"), WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        ResListEntity<List<ResBrowseHistory>> GetBrowseHistory(ReqBrowseProduct data);
        /// <summary>
        /// 写入访客历史记录
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        [OperationContract, Description("写入访客历史记录"), WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        ResEntity SaveBrowseApiLog(ReqBrowseHistory data);
        /// <summary>
        /// 获取访问的历史记录
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        [OperationContract, Description("获取访问的历史记录"), WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        ResEntity<List<ResBrowseHistory>> GetVisitHistory(ReqVisitModel data);
        /// <summary>
        /// 款式扩展表
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        [OperationContract, Description("款式扩展表"), WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        ResListEntity<List<ResProductExpandMainEntity>> GetExpandPageList(ReqProductExpandEntity data);

        /// <summary>
        /// 倍率配置频道
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        [OperationContract, Description("倍率配置频道"), WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        ResListEntity<List<ResClientAddPriceEntity>> GetResAddPriceList(ReqPriceAddModel data);

        /// <summary>
        /// 倍率配置明细表
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        [OperationContract, Description("倍率配置明细表"), WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        ResListEntity<List<ResClientAddPriceBatchEntity>> GetResAddPriceBatchList(ReqPriceAddModel data);
        /// <summary>
        /// 获取加价机制列表
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        [OperationContract, Description("获取加价机制列表"), WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        ResEntity<ResCustomerPriceRate> GetCustomerPriceRate(StoreBaseEntity data);

        /// <summary>
        /// 获取账号价格加成机制列表
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        [OperationContract, Description("获取账号价格加成机制列表"), WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        ResEntity<ResCustomerPriceRate> GetCustomerPriceAddList(ReqPriceAddModel data);

        /// <summary>
        /// 获取账号加价 子集
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        [OperationContract, Description("获取账号加价 子集"), WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        ResEntity<ClientAddPriceModel> GetAddPriceBatchList(ReqPriceAddModel data);

        /// <summary>
        /// 获取价格机制对应的最大工费
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        [OperationContract, Description("获取价格机制对应的最大工费"), WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        ResValueEntity<double> GetMaxWorkFee(ReqPriceAddModel data);

        /// <summary>
        /// 修改账号参数 价格加成机制及子集
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        [OperationContract, Description("修改账号参数 价格加成机制及子集"), WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        ResEntity EditCustomerAddPrice(ReqEditAddPriceModel data);

        /// <summary>
        /// 重置价格加价机制
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        [OperationContract, Description("重置价格加价机制"), WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        ResEntity ResetCustomerAddPrice(ReqPriceAddModel data);

        /// <summary>
        /// 修改账号参数 价格回收价格机制
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        [OperationContract, Description("修改账号参数 价格回收价格机制"), WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        ResEntity EditReclaimAddPrice(ReqEditAddPriceModel data);

        /// <summary>
        /// 获取账号参数 全局设置
        /// </summary>
        /// <returns></returns>
        [OperationContract, Description("获取账号参数 全局设置"), WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        ResEntity<ResGlobalPriceRate> GetGlobalPriceList();

        /// <summary>
        /// 修改账号全局料价
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        [OperationContract, Description("修改账号全局料价"), WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        ResEntity EditCustomerGlobalPrice(ReqEditGlobalPriceModel data);

        /// <summary>
        /// 获取商城款式品类数据
        /// </summary>
        /// <returns></returns>
        [OperationContract, Description("获取商城款式品类数据"), WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        ResListEntity<List<ResStyleModel>> GetIndexCategoryList();
        /// <summary>
        /// 获取商城黄金品类数据
        /// </summary>
        /// <returns></returns>
        [OperationContract, Description("获取商城黄金品类数据"), WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        ResListEntity<List<ResProductGenusModel>> GetIndexGenusList();
        /// <summary>
        /// 获取首页特色品类工艺列表
        /// </summary>
        /// <returns></returns>
        [OperationContract, Description("获取首页特色品类工艺列表"), WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        ResEntity<List<ResCategoryData>> GetIndexSpecialList();


        /// <summary>
        /// 获取首页款式品类
        /// </summary>
        /// <returns></returns>
        [OperationContract, Description("获取首页款式品类"), WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        ResEntity<List<ResCategoryData>> GetIndexCategoryDataList();
        
        /// <summary>
        /// 产品推荐配置集合
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        [OperationContract, Description("产品推荐配置集合"), WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        ResEntity<List<ResProductTopsModel>> GetProductTopsModelList(ReqProductTopsModel data);
        /// <summary>
        /// 推荐产品列表
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        [OperationContract, Description("推荐产品列表"), WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        ResEntity<List<ResProductList>> GetProductTopsList(ReqProductTopsModel data);


        /// <summary>
        /// 编辑收藏
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        [OperationContract, Description("编辑收藏"), WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        ResEntity EidtCustomerCollection(ReqUserCollection data);

        /// <summary>
        /// 移除收藏
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        [OperationContract, Description("移除收藏"), WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        ResEntity RemoveCustomerCollection(ReqUserCollection data);

        /// <summary>
        /// 获取收藏列表
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        [OperationContract, Description("获取收藏列表"), WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        ResEntity<List<ResProductList>> GetCollectProductList(ReqUserCollection data);


        /// <summary>
        /// 获取款式品类集合
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        [OperationContract, Description("获取款式品类集合"), WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        ResEntity<List<ResIndexGeneralCategoryData>> GetGeneralCategoryList(ReqInlayCategory data);
        /// <summary>
        /// 获取款式品类对象
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        [OperationContract, Description("获取款式品类对象"), WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        ResEntity<ResIndexGeneralCategoryData> GetGeneralCategoryModel(ReqInlayCategory data);
        /// <summary>
        /// 获取产品种属
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        [OperationContract, Description("获取产品种属"), WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        ResEntity<List<ResInlayProductGenusModel>> GetGeneralIndexGenusList(ReqInlayCategory data);
        /// <summary>
        /// 获取产品品类
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        [OperationContract, Description("获取产品品类"), WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        ResEntity<ResIndexGeneralCategoryData> GetIndexGeneralCategoryList(ReqInlayCategory data);
        /// <summary>
        /// 镶嵌产品列表
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        [OperationContract, Description("镶嵌产品列表"), WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        ResEntity<List<ResInlayProductList>> InlayProductList(ReqInlayProductList data);
        /// <summary>
        /// 镶嵌产品条件
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        [OperationContract, Description("镶嵌产品条件"), WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        ResEntity<ResProductListConditionModel> InlayProductConditionModel(ReqInlayProductCondition data);
        /// <summary>
        /// 获取商品现货列表
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        [OperationContract, Description("获取商品现货列表"), WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        ResEntity<List<ResInlayProductStock>> InlayProductStockList(ReqProductStockList data);
        /// <summary>
        /// 获取商品详细
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        [OperationContract, Description("获取商品详细"), WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        ResEntity<ResInlayProduct> InlayProduct(ReqStoreProduct data);
        /// <summary>
        /// 搜索图片根据图片
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        [OperationContract, Description("搜索图片根据图片"), WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        ResEntity<ResSearchProductByPic> SearchProductByPic(ReqSearchProductByPic data);

        /// <summary>
        /// 产品条码搜索
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        [OperationContract, Description("产品条码搜索"), WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        ResEntity<ResSearchProductModel> SearchProductByCode(ReqSearchProductByCodeModel data);
    }
}
