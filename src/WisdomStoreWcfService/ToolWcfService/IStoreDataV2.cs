/*
 * Declares the store data service contract: a partial interface whose operations are exposed over
 * WCF, covering gold pricing and markup settings, catalog categories, product and stock queries,
 * browse history, favorites, inlay products, and search by picture or code. Except DoWork, each
 * operation is a JSON POST with a wrapped request. The client's JSON body therefore names its
 * parameter, for example {"data": {...}} for an operation taking data, while the response comes
 * back as the bare serialized wrapper object. Results come back in ResEntity, ResListEntity or
 * ResValueEntity wrappers, and only GetAddPriceSave returns a Task. The using aliases make those
 * names resolve to the service-reference types.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using System.Collections.Generic;
using System.ComponentModel;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Threading.Tasks;
using zbs_Client_References.ICyteVexDataApiServiceReference;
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
    [ServiceContract(Name = "IStoreDataV2", Namespace = "api.store.example")]
    public partial interface IStoreDataV2
    {
        /// <summary>
        /// DoWork has no WebInvoke attribute, unlike every other operation here, so it declares
        /// none of the JSON formats or the wrapped request style. It takes no input and returns
        /// nothing to the caller. Since the interface is partial, its other declarations join this
        /// contract, but only the operations marked OperationContract become service operations.
        /// Changing a signature or the contract Name or Namespace changes what clients built
        /// against this contract must send.
        /// </summary>
        [OperationContract]
        void DoWork();


        #region 价格查询

        /// <summary>
        /// 获取金价模式列表
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("获取金价模式列表")]
        Task<ResListEntity<AddPriceSaveRes>> GetAddPriceSave();

        /// <summary>
        /// 获取金价设置品类列表
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("获取金价设置品类列表")]
        ResListEntity<List<ProductCategorysOutput>> GetProductCategorys(ProductCategorysInput data);

        /// <summary>
        /// 生成新的价格体系
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("生成新的价格体系")]
        ResValueEntity<string> GenerateAddPrice(GenerateAddPriceInput data);

        /// <summary>
        /// 修改自定义名称
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("修改自定义名称")]
        ResValueEntity<bool> UpdateSaveName(UpdateSaveNameInput data);

        /// <summary>
        /// 删除自定义价格体系
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("删除自定义价格体系")]
        ResValueEntity<bool> DeleteAddPriceSave(DeleteAddPriceSaveInput data);

        /// <summary>
        /// 获取品类子集列表
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("获取品类子集列表")]
        ResListEntity<List<CategorySubsetOutput>> GetCategorySubset(CategorySubsetInput data);

        /// <summary>
        /// 获取价格机制详情
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("获取价格机制详情")]
        ResEntity<PriceMechanismOutput> GetPriceMechanism(PriceMechanismInput data);

        /// <summary>
        /// 修改价格机制详情
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("修改价格机制详情")]
        ResValueEntity<string> UpdatePriceMechanism(UpdatePriceMechanismInput data);

        /// <summary>
        /// 恢复默认价格机制
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("恢复默认价格机制")]
        ResValueEntity<string> RestoreDefault(RestoreDefaultInput data);

        /// <summary>
        /// 获取全局金价设置
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("获取全局金价设置")]
        ResListEntity<List<GlobalPriceModel>> GetGlobalGoldPrice();

        /// <summary>
        /// 修改全局金价设置
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("修改全局金价设置")]
        ResValueEntity<bool> UpdateGlobalGoldPrice(UpdateGlobalGoldPriceInput data);

        /// <summary>
        /// 获取客户所有价格机制
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("获取客户所有价格机制")]
        ResListEntity<List<AllPriceMechanismList>> GetAll();

        /// <summary>
        /// 启用金价模式
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("启用金价模式")]
        ResValueEntity<bool> EnableMode(EnableModeInput data);

        /// <summary>
        /// 获取金价品类列表
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("获取金价品类列表")]
        ResListEntity<List<ProductCategorysOutput>> GetProductCategorysToC();

        /// <summary>
        /// 获取实时金价
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("获取实时金价")]
        ResListEntity<List<RealTimeGoldPriceRes>> GetRealTimeGoldPrice();

        /// <summary>
        /// 获取所有实时金价
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("获取所有实时金价")]
        ResListEntity<List<RealTimeGoldPriceRes>> GetAllRealTimeGoldPrice();
        #endregion 
        /// <summary>
        /// 获取款式品类集合
        /// </summary>
        /// <param name="data">实体</param>
        /// <returns></returns>
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json), OperationContract]
        [Description("获取款式品类集合")]
        ResEntity<List<ResIndexGeneralCategoryData>> GetGeneralCategoryList(ReqInlayCategory data);
        /// <summary>
        /// 获取款式品类
        /// </summary>
        /// <param name="data">实体</param>
        /// <returns></returns>
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json), OperationContract]
        [Description("获取款式品类")]
        ResEntity<ResIndexGeneralCategoryData> GetGeneralCategoryModel(ReqInlayCategory data);
        /// <summary>
        /// 产品模块入口
        /// </summary>
        /// <param name="data">实体</param>
        /// <returns></returns>
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json), OperationContract]
        [Description("产品模块入口")]
        ResEntity<List<ResInlayProductGenusModel>> GetGeneralIndexGenusList(ReqInlayCategory data);
        /// <summary>
        /// 获取首页产品品类
        /// </summary>
        /// <param name="data">实体</param>
        /// <returns></returns>
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json), OperationContract]
        [Description("获取首页产品品类")]
        ResListEntity<List<ResWinCategoryData>> GetCategory(WcfBaseEntity data);

        /// <summary>
        /// 获取首页款式品类列表
        /// </summary>
        /// <param name="data">实体</param>
        /// <returns></returns>
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json), OperationContract]
        [Description("获取首页款式品类列表")]
        ResListEntity<List<ResWinIndexCategoryData>> IndexCategoryData(WcfBaseEntity data);

        /// <summary>
        /// 获取首页产品金特色品类
        /// </summary>
        /// <param name="data">实体</param>
        /// <returns></returns>
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json), OperationContract]
        [Description("获取首页产品金特色品类")]
        ResListEntity<List<ResCategoryData>> GetClassificationList(WcfBaseEntity data);

        /// <summary>
        /// 获取首页产品金特色品类
        /// </summary>
        /// <param name="data">实体</param>
        /// <returns></returns>
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json), OperationContract]
        [Description("获取首页产品金特色品类")]
        ResListEntity<List<ResWinClassificationList>> ClassificationList(WcfBaseEntity data);
        /// <summary>
        /// 商品列表
        /// </summary>
        /// <param name="data">实体</param>
        /// <returns></returns>
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json), OperationContract]
        [Description("商品列表")]
        ResListEntity<List<ResProductList>> ProductList(ReqProductList data);
        /// <summary>
        /// 获取商品搜索条件
        /// </summary>
        /// <param name="data">实体</param>
        /// <returns></returns>
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json), OperationContract]
        [Description("获取商品搜索条件")]
        ResEntity<ResWinProductListCondition> ProductListCondition(ReqWinProductListCondition data);
        /// <summary>
        /// 获取商品搜索条件模型
        /// </summary>
        /// <param name="data">实体</param>
        /// <returns></returns>
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json), OperationContract]
        [Description("获取商品搜索条件模型")]
        ResEntity<ResWinProductListConditionModel> ProductListConditionModel2(ReqWinProductListCondition data);
        /// <summary>
        /// 获取商品搜索条件模型
        /// </summary>
        /// <param name="data">实体</param>
        /// <returns></returns>
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json), OperationContract]
        [Description("获取商品搜索条件模型")]
        ResEntity<ResProductListConditionModel> ProductListConditionModel(ReqProductListCondition data);
        /// <summary>
        /// 获取商品详细
        /// </summary>
        /// <param name="data">实体</param>
        /// <returns></returns>
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json), OperationContract]
        [Description("获取商品详细")]
        ResEntity<ResProduct> Product(ReqStoreProduct data);
        /// <summary>
        /// 获取商品现货列表
        /// </summary>
        /// <param name="data">实体</param>
        /// <returns></returns>
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json), OperationContract]
        [Description("获取商品现货列表")]
        ResListEntity<List<ResProductStockList>> ProductStockList(ReqProductStockList data);
        /// <summary>
        /// 获取商品现货列表
        /// </summary>
        /// <param name="data">实体</param>
        /// <returns></returns>
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json), OperationContract]
        [Description("获取商品现货列表")]
        ResEntity<List<ResProductStockList>> ProductStockListV2(ReqProductStockList data);
        /// <summary>
        /// 获取商品现货条件
        /// </summary>
        /// <param name="data">实体</param>
        /// <returns></returns>
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json), OperationContract]
        [Description("获取商品现货条件")]
        ResEntity<ResProductStockCondition> ProductStockCondition(ReqProductStockCondition data);
        /// <summary>
        /// 获取帮助中心列表
        /// </summary>
        /// <param name="data">实体</param>
        /// <returns></returns>
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json), OperationContract]
        [Description("获取帮助中心列表")]
        ResListEntity<List<ResWinHomeNewsList>> GetHelpNewsList(ReqWinGetHelpNewsList data);
        /// <summary>
        /// 根据条件返回查询数量
        /// </summary>
        /// <param name="data">实体</param>
        /// <returns></returns>
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json), OperationContract]
        [Description("根据条件返回查询数量")]
        ResEntity<ResProductListConditionNums> ProductListConditionNums(ReqProductListCondition data);
        /// <summary>
        /// 根据条件返回查询数量
        /// </summary>
        /// <param name="data">实体</param>
        /// <returns></returns>
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json), OperationContract]
        [Description("根据条件返回查询数量")]
        ResEntity<ResProductListConditionNums> InlayProductListConditionNums(ReqInlayProductListCondition data);
        /// <summary>
        /// 获取推荐商品
        /// </summary>
        /// <param name="data">实体</param>
        /// <returns></returns>
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json), OperationContract]
        [Description("获取推荐商品")]
        ResListEntity<List<ResProductList>> ProductTopList(ReqWinProductTopList data);
        /// <summary>
        /// 获取浏览历史合计
        /// </summary>
        /// <param name="data">实体</param>
        /// <returns></returns>
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json), OperationContract]
        [Description("获取浏览历史合计")]
        ResListEntity<List<ResBrowseModel>> GetBrowseProductModel(ReqBrowseProduct data);
        /// <summary>
        /// 雷达推送商品-日周月统计数据
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json), OperationContract]
        [Description("雷达推送商品-日周月统计数据")]
        ResListEntity<List<ResStoreProductList>> GetBrowseProductData(ReqBrowseProduct data);
        /// <summary>
        /// 获取访客历史记录
        /// </summary>
        /// <param name="data">实体</param>
        /// <returns></returns>
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json), OperationContract]
        [Description("获取访客历史记录")]
        ResListEntity<List<ResBrowseHistory>> GetBrowseHistory(ReqBrowseProduct data);
        /// <summary>
        /// 写入访客历史记录
        /// </summary>
        /// <param name="data">实体</param>
        /// <returns></returns>
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json), OperationContract]
        [Description("写入访客历史记录")]
        ResEntity SaveBrowseApiLog(ReqBrowseHistory data);
        /// <summary>
        /// 获取访问的历史记录
        /// </summary>
        /// <param name="data">实体</param>
        /// <returns></returns>
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json), OperationContract]
        [Description("获取访问的历史记录")]
        ResEntity<List<ResBrowseHistory>> GetVisitHistory(ReqVisitModel data);
        /// <summary>
        /// 款式扩展表
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json), OperationContract]
        [Description("款式扩展表")]
        ResListEntity<List<ResProductExpandMainEntity>> GetExpandPageList(ReqProductExpandEntity data);
        /// <summary>
        /// 倍率配置频道
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json), OperationContract]
        [Description("倍率配置频道")]
        ResListEntity<List<ResClientAddPriceEntity>> GetResAddPriceList(ReqPriceAddModel data);
        /// <summary>
        /// 倍率配置明细表
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json), OperationContract]
        [Description("倍率配置明细表")]
        ResListEntity<List<ResClientAddPriceBatchEntity>> GetResAddPriceBatchList(ReqPriceAddModel data);
        /// <summary>
        /// 获取加价机制列表
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json), OperationContract]
        [Description("获取加价机制列表")]
        ResEntity<ResCustomerPriceRate> GetCustomerPriceRate(StoreBaseEntity data);
        /// <summary>
        /// 获取账号价格加成机制列表
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json), OperationContract]
        [Description("获取账号价格加成机制列表")]
        ResEntity<ResCustomerPriceRate> GetCustomerPriceAddList(ReqPriceAddModel data);
        /// <summary>
        /// 获取账号加价 子集
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json), OperationContract]
        [Description("获取账号加价 子集")]
        ResEntity<ClientAddPriceModel> GetAddPriceBatchList(ReqPriceAddModel data);
        /// <summary>
        /// 获取价格机制对应的最大工费
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json), OperationContract]
        [Description("获取价格机制对应的最大工费")]
        ResValueEntity<double> GetMaxWorkFee(ReqPriceAddModel data);
        /// <summary>
        /// 修改账号参数 价格加成机制及子集
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json), OperationContract]
        [Description("修改账号参数 价格加成机制及子集")]
        ResEntity EditCustomerAddPrice(ReqEditAddPriceModel data);
        /// <summary>
        /// 重置价格加价机制
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json), OperationContract]
        [Description("重置价格加价机制")]
        ResEntity ResetCustomerAddPrice(ReqPriceAddModel data);
        /// <summary>
        /// 修改账号参数 价格回收价格机制
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json), OperationContract]
        [Description("修改账号参数 价格回收价格机制")]
        ResEntity EditReclaimAddPrice(ReqEditAddPriceModel data);
        /// <summary>
        /// 获取账号参数 全局设置
        /// </summary>
        /// <returns></returns>
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json), OperationContract]
        [Description("获取账号参数 全局设置")]
        ResEntity<ResGlobalPriceRate> GetGlobalPriceList();
        /// <summary>
        /// 修改账号全局料价
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json), OperationContract]
        [Description("修改账号全局料价")]
        ResEntity EditCustomerGlobalPrice(ReqEditGlobalPriceModel data);
        /// <summary>
        /// 获取商城款式品类数据
        /// </summary>
        /// <returns></returns>
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json), OperationContract]
        [Description("获取商城款式品类数据")]
        ResListEntity<List<ResStyleModel>> GetIndexCategoryList();
        /// <summary>
        /// 获取商城黄金品类数据
        /// </summary>
        /// <returns></returns>
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json), OperationContract]
        [Description("获取商城黄金品类数据")]
        ResListEntity<List<ResProductGenusModel>> GetIndexGenusList();
        /// <summary>
        /// 获取首页特色品类工艺列表
        /// </summary>
        /// <returns></returns>
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json), OperationContract]
        [Description("获取首页特色品类工艺列表")]
        ResEntity<List<ResCategoryData>> GetIndexSpecialList();
        /// <summary>
        /// 获取首页款式品类
        /// </summary>
        /// <returns></returns>
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json), OperationContract]
        [Description("获取首页款式品类")]
        ResEntity<List<ResCategoryData>> GetIndexCategoryDataList();
        /// <summary>
        /// 产品推荐配置集合
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json), OperationContract]
        [Description("产品推荐配置集合")]
        ResEntity<List<ResProductTopsModel>> GetProductTopsModelList(ReqProductTopsModel data);
        /// <summary>
        /// 推荐产品列表
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json), OperationContract]
        [Description("推荐产品列表")]
        ResEntity<List<ResProductList>> GetProductTopsList(ReqProductTopsModel data);
        /// <summary>
        /// 编辑收藏
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json), OperationContract]
        [Description("编辑收藏")]
        ResEntity EidtCustomerCollection(ReqUserCollection data);
        /// <summary>
        /// 移除收藏
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json), OperationContract]
        [Description("移除收藏")]
        ResEntity RemoveCustomerCollection(ReqUserCollection data);
        /// <summary>
        /// 获取收藏列表
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json), OperationContract]
        [Description("获取收藏列表")]
        ResEntity<List<ResProductList>> GetCollectProductList(ReqUserCollection data);
        /// <summary>
        /// 获取产品品类
        /// </summary>
        /// <param name="data">实体</param>
        /// <returns></returns>
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json), OperationContract]
        [Description("获取产品品类")]
        ResEntity<ResIndexGeneralCategoryData> GetIndexGeneralCategoryList(ReqInlayCategory data);
        /// <summary>
        /// 镶嵌产品列表
        /// </summary>
        /// <param name="data">实体</param>
        /// <returns></returns>
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json), OperationContract]
        [Description("镶嵌产品列表")]
        ResEntity<List<ResInlayProductList>> InlayProductList(ReqInlayProductList data);

        /// <summary>
        /// 镶嵌产品条件
        /// </summary>
        /// <param name="data">实体</param>
        /// <returns></returns>
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json), OperationContract]
        [Description("镶嵌产品条件")]
        ResEntity<ResProductListConditionModel> InlayProductConditionModel(ReqInlayProductCondition data);
        /// <summary>
        /// 获取商品现货列表
        /// </summary>
        /// <param name="data">实体</param>
        /// <returns></returns>
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json), OperationContract]
        [Description("获取商品现货列表")]
        ResEntity<List<ResInlayProductStock>> InlayProductStockList(ReqProductStockList data);
        /// <summary>
        /// 获取商品详细
        /// </summary>
        /// <param name="data">实体</param>
        /// <returns></returns>
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json), OperationContract]
        [Description("获取商品详细")]
        ResEntity<ResInlayProduct> InlayProduct(ReqStoreProduct data);

        /// <summary>
        /// 搜索图片根据图片
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json), OperationContract]
        [Description("搜索图片根据图片")]
        ResEntity<ResSearchProductByPic> SearchProductByPic(ReqSearchProductByPic data);

        /// <summary>
        /// 产品条码搜索
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json), OperationContract]
        [Description("产品条码搜索")]
        ResEntity<ResSearchProductModel> SearchProductByCode(ReqSearchProductByCodeModel data);
    }
}
