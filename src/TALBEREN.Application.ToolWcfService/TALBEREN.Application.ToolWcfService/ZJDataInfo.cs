/*
 * Looks up a product by a scanned barcode. The code is sent to the shared stock data service, and
 * when exactly one stock record comes back, its style number is passed to Product to fill in the
 * product id, style number and main stone mark. Static fields hold shared cache handles, service
 * clients, and expiry times read from config that default to 2 and 5. The stock service field
 * starts out null and must be assigned before SearchProductByCode is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TALBEREN.Application.ToolService.WisdomStoreWcfService;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolEntity;
using Learun.Util;
using Learun.Cache.Factory;
using Learun.Application.Base.SystemModule;
using Learun.Cache.Redis;
using Learun.Cache.Base;
using System.Collections;
using System.Web;
using Newtonsoft.Json;


using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using zbs_Client_References.IZhaoJinDataApiServiceReference;

namespace TALBEREN.Application.ToolWcfService
{
    public partial class ZJDataInfo
    {
        /// <summary>
        /// Redis缓存
        /// </summary>
        public static IStackCache redisCache = null;
        /// <summary>
        /// 本地缓存
        /// </summary>
        public static IStackCache webCache = null;
        /// <summary>
        /// 数据服务引用
        /// </summary>
        public static IDataApi dataClient = null;
        /// <summary>
        /// 现货数据服务引用
        /// </summary>
        public static DataCenter dataService = null;
        /// <summary>
        /// 常规数据缓存时间
        /// </summary>
        public static int DataExpireTime = Config.GetValue("DataExpireTime").ToIntOrNull() ?? 2;
        /// <summary>
        /// 大数据缓存时间
        /// </summary>
        public static int LongDataExpireTime = Config.GetValue("LongDataExpireTime").ToIntOrNull() ?? 5;
        /// <summary>
        /// 相册数据
        /// </summary>
        public static IEnumerable<ResProductAlbums> productAlbums = null;

        /// <summary>
        /// 相识产品数据
        /// </summary>
        public static IEnumerable<SearchProductMainModel> searchProducts = null;

        /// <summary>
        /// 客户端信息
        /// </summary>
        RequestHead<ClientEntity> client = null;


        /// <summary>
        /// 根据条码查询商品
        /// </summary>
        /// <param name="data">查询条件</param>
        /// <param name="Client">客户端</param>
        /// <returns></returns>
        public ResEntity<ResSearchProductModel> SearchProductByCode(ReqSearchProductByCodeModel data, RequestHead<ClientEntity> Client = null)
        {
            // A null Client leaves the field holding whatever caller an earlier call stored.
            if (Client != null)
            {
                client = Client;
            }
            ResEntity<ResSearchProductModel> result = new ResEntity<ResSearchProductModel>() { Data = new ResSearchProductModel() }.Create();
            // The barcode is wrapped in a single-item list because the stock query takes a batch
            // of barcodes.
            var SearchInventoryProductListresult = dataService.SearchProductStockList(new ReqProductStockList() { Barcodes = new List<string>() { data.SearchCode } });
            // Only a single match is accepted: zero records or two or more records both fall to
            // the "no data" error below.
            if (SearchInventoryProductListresult.IsNotEmptyList() && SearchInventoryProductListresult.Count() == 1)
            {
                var goodsNo = SearchInventoryProductListresult.FirstOrDefault().GoodsNo;
                // A stock record with no style number cannot be resolved to a product, so the call
                // stops with an error.
                if (goodsNo.IsEmpty())
                {
                    result.Code = EnumCode.error;
                    result.Msg = "款号不存在！";
                    return result;
                }
                // Product is called with a null client, so the product lookup does not receive
                // this caller's header.
                var productResultEntity = Product(new ReqStoreProduct() { GoodsNo = goodsNo }, null);
                // If Product fails or returns no data, the result goes back with its data fields
                // unfilled and no error set here.
                if (productResultEntity.Code == EnumCode.success && productResultEntity.Data.IsNotEmpty())
                {
                    result.Data.ProductId = productResultEntity.Data?.ProductId;
                    result.Data.GoodsNo = productResultEntity.Data?.GoodsNo;
                    // The mark is converted to an int to fit the response model's integer field.
                    result.Data.MainStoneMark = productResultEntity.Data.MainStoneMark.ToInt();
                }
            }
            else
            {
                result.Code = EnumCode.error;
                result.Msg = "暂无数据！";
                return result;
            }
            return result;
        }
    }
}
