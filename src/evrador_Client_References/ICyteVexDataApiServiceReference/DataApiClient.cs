// Stand-in for evrador_Client_References.ICyteVexDataApiServiceReference (the ERP data API's WCF service reference):
// the same ERP data API as zbs_Client_References.ICyteVexDataApiServiceReference, so DataApiClient derives from that
// stand-in and hands every call to it, answering in this reference's result types.
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using System.Linq;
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
    /// ERP 数据接口客户端
    /// </summary>
    public partial class DataApiClient : zbs_Client_References.ICyteVexDataApiServiceReference.DataApiClient, IDataApi
    {
        /// <summary>
        /// 首页品类（按分组）
        /// </summary>
        public new WcfResultEntityOfArrayOfResWinIndexCategoryDataYSshX9Ua IndexCategoryData(WcfBaseEntity data)
        {
            // These methods are declared new, not override. A caller holding this object through
            // the base DataApiClient type reaches the base method and its result type; only a
            // reference typed as this class reaches this version. The base result is handed to
            // From, with this reference's generated envelope type as the target.
            return WcfResultEntity<zbs_Client_References.ICyteVexDataApiServiceReference.ResWinIndexCategoryData[]>.From<WcfResultEntityOfArrayOfResWinIndexCategoryDataYSshX9Ua>(base.IndexCategoryData(data));
        }

        /// <summary>
        /// 金特色品类
        /// </summary>
        public new WcfResultEntityOfArrayOfResWinClassificationListYSshX9Ua ClassificationList(WcfBaseEntity data)
        {
            // Follows the same pattern as IndexCategoryData for the classification list. Only the
            // envelope type changes; the element type stays the base reference's
            // ResWinClassificationList.
            return WcfResultEntity<zbs_Client_References.ICyteVexDataApiServiceReference.ResWinClassificationList[]>.From<WcfResultEntityOfArrayOfResWinClassificationListYSshX9Ua>(base.ClassificationList(data));
        }

        /// <summary>
        /// 商品列表条件
        /// </summary>
        public new WcfResultEntity<ResWinProductListCondition> ProductListCondition(ReqWinProductListCondition data)
        {
            // ResWinProductListCondition is an alias of the base reference's type, so the generic
            // argument and the target envelope carry the same payload type.
            return WcfResultEntity<ResWinProductListCondition>.From<WcfResultEntity<ResWinProductListCondition>>(base.ProductListCondition(data));
        }

        /// <summary>
        /// 商品列表条件（外部结构）
        /// </summary>
        public new WcfResultEntity<ResWinProductListConditionModel> ProductListConditionModel(ReqWinProductListCondition data)
        {
            // Same re-wrapping as ProductListCondition, using the same request type but the
            // aliased model result.
            return WcfResultEntity<ResWinProductListConditionModel>.From<WcfResultEntity<ResWinProductListConditionModel>>(base.ProductListConditionModel(data));
        }

        /// <summary>
        /// 帮助中心列表
        /// </summary>
        public new WcfResultEntity<ResWinHomeNewsList[]> GetHelpNewsList(ReqWinGetHelpNewsList data)
        {
            // The array element type is aliased from the base reference, so the envelope is the
            // only type that differs between the base call and this method.
            return WcfResultEntity<ResWinHomeNewsList[]>.From<WcfResultEntity<ResWinHomeNewsList[]>>(base.GetHelpNewsList(data));
        }

        /// <summary>
        /// 推荐产品
        /// </summary>
        public new WcfResultEntity<ResWinProductTop[]> ProductTopList(ReqWinProductTopList data)
        {
            // ResWinProductTop is not among the aliases, so the base items cannot go through From
            // and are rebuilt by hand below.
            var tops = base.ProductTopList(data);
            // Code, Msg and RecordCount are copied unchanged. Each item keeps only ProductId and
            // ProductCode, and no other field of the base item is carried over. A null Data stays
            // null through the ?. operator, while three base items, for example, become three new
            // items in the same order.
            return new WcfResultEntity<ResWinProductTop[]>
            {
                Code = tops.Code,
                Msg = tops.Msg,
                Data = tops.Data?.Select(t => new ResWinProductTop { ProductId = t.ProductId, ProductCode = t.ProductCode }).ToArray(),
                RecordCount = tops.RecordCount
            };
        }

        /// <summary>
        /// 现货列表
        /// </summary>
        public new WcfResultEntity<ResWinProductStockList[]> ProductStockList(ReqWinProductStockList data)
        {
            // Re-wraps the stock list through From like the other methods, keeping the aliased
            // element type.
            return WcfResultEntity<ResWinProductStockList[]>.From<WcfResultEntity<ResWinProductStockList[]>>(base.ProductStockList(data));
        }

        /// <summary>
        /// 镶嵌现货列表
        /// </summary>
        public new WcfResultEntity<ResWinInlayStock[]> GetInlayProductStockList(ReqWinProductStockList data)
        {
            // Re-wraps the inlay stock list the same way, reusing ProductStockList's
            // ReqWinProductStockList request type.
            return WcfResultEntity<ResWinInlayStock[]>.From<WcfResultEntity<ResWinInlayStock[]>>(base.GetInlayProductStockList(data));
        }
    }
}
