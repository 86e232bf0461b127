using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Util;
using System.Collections.Generic;
using System.Linq;
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common;

namespace TALBEREN.Application.ToolWcfService
{
    /// <summary>
    /// 版 本：V2（CollectionService、ActivityService 用到的商品列表）
    /// 第一版的商品列表（e__C_..._ZJDataInfo_V2.cs）要整个商品体系（DataCenterV3 的商品查询、ZJCommonInfo、OwnDataConvertV2、
    /// ActivityInfo）才能编译，尚在构建之外；它加入构建时删去本部分。
    /// </summary>
    public partial class ZJDataInfoV2
    {
        /// <summary>
        /// 商品列表：门店（默认当前门店）的商品，按商品ID、关键字、最小库存筛选，分页排序（默认按 SortCode）
        /// </summary>
        public ResListEntity<List<ResProductList>> ProductList(ReqProductList data, RequestHead<ClientEntity> Client = null, object browseProduct = null, object reqProductTops = null)
        {
            var result = new ResListEntity<List<ResProductList>>().Create();
            if (Client != null)
            {
                client = Client;
            }
            if (data.ProductSearch == null)
            {
                result.Code = EnumCode.错误;
                result.Msg = "参数ProductSearch不能为null！";
                return result;
            }
            if (data.Pagination == null)
            {
                data.Pagination = new TALBEREN.Application.ToolEntity.Common.Pagination()
                {
                    Page = 1,
                    Rows = data.ProductSearch.ProductId.IsNotEmptyList() ? data.ProductSearch.ProductId.Count() : 20,
                };
            }
            if (data.Pagination.Sidx.IsEmpty())
            {
                data.Pagination.Sidx = "SortCode";
            }
            var pagination = ConvertObject.ComparePage(data.Pagination);
            var user = TjCommon.GetUser(client);
            var search = data.ProductSearch;
            result.Data = new StoreProductBLL().GetProductList(search.CustomerId ?? user.CustomerId, search.ProductId, pagination, search.SearchString, search.MinStockQuantity ?? 0)
                .Select(t => new ResProductList
                {
                    ProductId = t.ProductId,
                    GoodsNo = t.GoodsNo,
                    Title = t.Title,
                    CoverPicture = t.CoverPicture,
                    GoldWeight = t.GoldWeight,
                    SellPrice = t.SellPrice ?? 0,
                    SortCode = t.SortCode,
                    CreateDate = t.CreateDate,
                    MainStoneMark = t.MainStoneMark,
                    MaterialId = t.MaterialId,
                    StockQuantity = t.StockQuantity ?? 0,
                    MaxSellPeice = t.SellPrice ?? 0,
                    MaxCostPrice = t.CostPrice ?? 0,
                    MinGoldWeight = t.MinGoldWeight ?? t.GoldWeight ?? 0,
                    MaxGoldWeight = t.MaxGoldWeight ?? t.GoldWeight ?? 0
                }).ToList();
            result.RecordCount = pagination.records;
            result.Msg = result.Data.Count > 0 ? "获取成功" : "暂无数据";
            return result;
        }
    }
}
