/*
 * Looks up a product by a scanned barcode. The code is matched against stock records, and only a
 * single match goes on to a product lookup by its goods number. That lookup's id, goods number and
 * main-stone mark are copied into the response. No match, several matches, or a match without a
 * goods number returns code _1 with a message.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolService.WisdomStoreWcfService;
using Learun.Util;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TALBEREN.Application.ToolWcfService
{
    public partial class ZJDataInfoV2
    {
        /// <summary>
        ///     根据条码(款号/SKU)获取商品信息
        /// </summary>
        /// <param name="data"></param>
        /// <param name="Client">当前请求的客户端对象</param>
        /// <returns></returns>
        public ResEntity<ResSearchProductModel> SearchProductByCode(ReqSearchProductByCodeModel data, RequestHead<ClientEntity> Client = null)
        {
            // A non-null client replaces the shared client field for later calls on this instance;
            // with null, the earlier client stays.
            if (Client != null)
            {
                client = Client;
            }

            ResEntity<ResSearchProductModel> result = new ResEntity<ResSearchProductModel>().Create();
            var stockList = dataService.SearchProductStockList(new ReqProductStockList()
            {
                Barcodes = new List<string>() { data.SearchCode }
            });

            // Exactly one stock row is required, so two rows for the same barcode also fall to the
            // "no data" branch.
            if (stockList.IsNotEmptyList() && stockList.Count() == 1)
            {
                var goodno = stockList.FirstOrDefault().GoodsNo;

                if (goodno.IsEmpty())
                {
                    result.Code = EnumCode._1;
                    result.Msg = "款号不存在！";
                    return result;
                }

                var productRes = Product(new ReqStoreProduct()
                {
                    GoodsNo = goodno
                }, null);
                // If the product lookup fails or returns no data, the result is returned without
                // product fields and this method sets no error code or message.
                if (productRes.Code == EnumCode._0 && productRes.Data.IsNotEmpty())
                {
                    result.Data.ProductId = productRes.Data?.ProductId;
                    result.Data.GoodsNo = productRes.Data?.GoodsNo;
                    result.Data.MainStoneMark = productRes.Data.MainStoneMark.ToInt();
                }
            }
            else
            {
                result.Code = EnumCode._1;
                result.Msg = "暂无数据！";
                return result;
            }

            return result;
        }
    }
}
