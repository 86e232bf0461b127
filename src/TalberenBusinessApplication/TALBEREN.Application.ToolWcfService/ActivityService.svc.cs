/*
 * Fetches products that match a search through ZJDataInfoV2's ProductList and turns each into a
 * CustomActivityProductModel. It requests only one page, and any non-zero response code gives an
 * empty list rather than an error.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolService;
using Learun.Util;
using System.Collections.Generic;
using System.ServiceModel;
using TALBEREN.Application.ToolEntity.Common;
using Pagination = TALBEREN.Application.ToolEntity.Common.Pagination;

namespace TALBEREN.Application.ToolWcfService
{
    public partial class ActivityService : IActivityService
    {


        /// <summary>
        /// 获取活动商品数据
        /// </summary>
        List<CustomActivityProductModel> GetCustomActivityProduct(ProductSearch productSearch)
        {
            List<CustomActivityProductModel> array = new List<CustomActivityProductModel>();
            // Page is fixed at 1 with 100 rows, so a search that matches 250 products returns only
            // the first 100.
            var goodlist = (new ZJDataInfoV2(client)).ProductList(new ReqProductList
            {
                Pagination = new Pagination
                {
                    Page = 1,
                    Rows = 100
                },
                ProductSearch = productSearch

            }, null, null, null);
            // Starting from an empty list lets a failed call (any Code other than 0) skip the loop
            // and return zero models.
            List<ResProductList> result = new List<ResProductList>();
            if (goodlist.Code == 0)
            {
                result = goodlist.Data;
            }
            foreach (ResProductList pRow in result)
            {
                // CostPrice takes the product's MaxCostPrice, so the highest cost price is
                // reported. The gold weights keep both ends of their range.
                array.Add(new CustomActivityProductModel
                {
                    ProductId = pRow.ProductId,
                    CoverPicture = pRow.CoverPicture,
                    Title = pRow.Title,
                    StockQuantity = pRow.StockQuantity,
                    CostPrice = pRow.MaxCostPrice,
                    SellPrice = pRow.SellPrice,
                    GoodsNo = pRow.GoodsNo,
                    MinGoldWeight = pRow.MinGoldWeight,
                    MaxGoldWeight = pRow.MaxGoldWeight
                });
            }
            return array;
        }
    }
}
