// Stand-in for evrador_Client_References.ICyteVexDataApiServiceReference (the ERP data API's WCF service reference):
// IDataApi, the members of the ERP data API that the product calls.
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using ReqWinGetHelpNewsList = zbs_Client_References.ICyteVexDataApiServiceReference.ReqWinGetHelpNewsList;
using ReqWinProductListCondition = zbs_Client_References.ICyteVexDataApiServiceReference.ReqWinProductListCondition;
using ReqWinProductStockList = zbs_Client_References.ICyteVexDataApiServiceReference.ReqWinProductStockList;
using ReqWinProductTopList = zbs_Client_References.ICyteVexDataApiServiceReference.ReqWinProductTopList;
using ResWinHomeNewsList = zbs_Client_References.ICyteVexDataApiServiceReference.ResWinHomeNewsList;
using ResWinInlayStock = zbs_Client_References.ICyteVexDataApiServiceReference.ResWinInlayStock;
using ResWinProductListCondition = zbs_Client_References.ICyteVexDataApiServiceReference.ResWinProductListCondition;
using ResWinProductListConditionModel = zbs_Client_References.ICyteVexDataApiServiceReference.ResWinProductListConditionModel;
using ResWinProductStockList = zbs_Client_References.ICyteVexDataApiServiceReference.ResWinProductStockList;
using WcfBaseEntity = zbs_Client_References.ICyteVexDataApiServiceReference.WcfBaseEntity;

namespace evrador_Client_References.ICyteVexDataApiServiceReference
{
    /// <summary>
    /// ERP 数据接口
    /// </summary>
    public interface IDataApi
    {
        /// <summary>
        /// 首页品类（按分组）
        /// </summary>
        WcfResultEntityOfArrayOfResWinIndexCategoryDataYSshX9Ua IndexCategoryData(WcfBaseEntity data);
        /// <summary>
        /// 金特色品类
        /// </summary>
        WcfResultEntityOfArrayOfResWinClassificationListYSshX9Ua ClassificationList(WcfBaseEntity data);
        /// <summary>
        /// 商品列表条件
        /// </summary>
        WcfResultEntity<ResWinProductListCondition> ProductListCondition(ReqWinProductListCondition data);
        /// <summary>
        /// 商品列表条件（外部结构）
        /// </summary>
        WcfResultEntity<ResWinProductListConditionModel> ProductListConditionModel(ReqWinProductListCondition data);
        /// <summary>
        /// 帮助中心列表
        /// </summary>
        WcfResultEntity<ResWinHomeNewsList[]> GetHelpNewsList(ReqWinGetHelpNewsList data);
        /// <summary>
        /// 推荐产品
        /// </summary>
        WcfResultEntity<ResWinProductTop[]> ProductTopList(ReqWinProductTopList data);
        /// <summary>
        /// 现货列表
        /// </summary>
        WcfResultEntity<ResWinProductStockList[]> ProductStockList(ReqWinProductStockList data);
        /// <summary>
        /// 镶嵌现货列表
        /// </summary>
        WcfResultEntity<ResWinInlayStock[]> GetInlayProductStockList(ReqWinProductStockList data);
    }
}
