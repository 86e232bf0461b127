// Stand-in for zbs_Client_References.ICyteVexDataApiServiceReference (the ERP's data API service reference): IDataApi, its service contract.
namespace zbs_Client_References.ICyteVexDataApiServiceReference
{
    /// <summary>
    /// ERP数据接口
    /// </summary>
    public partial interface IDataApi
    {
        /// <summary>
        /// 首页品类数据
        /// </summary>
        WcfResultEntityOf<ResWinIndexCategoryData[]> IndexCategoryData(WcfBaseEntity data);

        /// <summary>
        /// 分类列表
        /// </summary>
        WcfResultEntityOf<ResWinClassificationList[]> ClassificationList(WcfBaseEntity data);

        /// <summary>
        /// 推荐商品
        /// </summary>
        WcfResultExtendEntityOfArrayOfResWinProductListYSshX9Ua ProductTopList(ReqWinProductTopList data);

        /// <summary>
        /// 帮助中心列表
        /// </summary>
        WcfResultExtendEntityOfArrayOfResWinHomeNewsListYSshX9Ua GetHelpNewsList(ReqWinGetHelpNewsList data);

        /// <summary>
        /// 商品搜索条件
        /// </summary>
        WcfResultEntityOf<ResWinProductListCondition> ProductListCondition(ReqWinProductListCondition data);

        /// <summary>
        /// 商品搜索所有条件
        /// </summary>
        WcfResultEntityOf<ResWinProductListConditionModel> ProductListConditionModel(ReqWinProductListCondition data);

        /// <summary>
        /// 镶嵌饰品库存列表
        /// </summary>
        WcfResultEntityOf<ResWinInlayStock[]> GetInlayProductStockList(ReqWinProductStockList data);

        /// <summary>
        /// 商品库存列表
        /// </summary>
        WcfResultEntityOf<ResWinProductStockList[]> ProductStockList(ReqWinProductStockList data);
    }
}
