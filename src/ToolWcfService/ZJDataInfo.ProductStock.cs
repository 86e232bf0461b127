/*
 * Answers two spot-stock queries for the calling customer: which gold-weight and size filters a
 * product style offers, and the list of stock items priced for that customer. Each public method
 * takes an optional request head that replaces the shared client field, so later helper calls such
 * as TjCommon.GetUser and GetShopSearchSetting work for that caller. Each method then loads the
 * product or stock rows through dataService. The gold-weight filter is offered or hidden by
 * matching the product's price-add id against the customer's add-price models and shop settings.
 * Failures are caught and passed to resEntity.Error together with the request serialized as JSON.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Description;
using System.ServiceModel.Web;
using System.Text.RegularExpressions;
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolService.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Cache.Base;
using Learun.Cache.Factory;
using Learun.Util;
using Learun.Util.Operat;
using Newtonsoft.Json;

namespace TALBEREN.Application.ToolWcfService
{
    public partial class ZJDataInfo
    {
        /// <summary>
        /// 现货条件信息
        /// </summary>
        /// <param name="data">商品款号</param>
        /// <returns></returns>
        public ResEntity<ResProductStockCondition> ProductStockCondition(ReqProductStockCondition data,
            RequestHead<ClientEntity> Client = null)
        {
            ResEntity<ResProductStockCondition> resEntity = new ResEntity<ResProductStockCondition>().Create();
            // The shared client field is overwritten here, so every later call in this method, and
            // later calls on the same instance, use this caller.
            if (Client != null) client = Client;
            try
            {
                if (!data.GoodsNo.IsNotEmpty())
                {
                    resEntity.Code = EnumCode.Error;
                    resEntity.Msg = "商品款号GoodsNo不能为空。";
                    return resEntity;
                }

                var user = TjCommon.GetUser(client);

                // The product is looked up for the caller's customer id, with the style number as
                // the only filter.
                var res = dataService.GetProductEntity(new ProductSearch
                {
                    CustomerId = user.CustomerId,
                    GoodsNos = data.GoodsNo.IsNotEmptyList() ? new List<string> { data.GoodsNo } : null
                });
                if (res.IsEmpty())
                {
                    resEntity.Code = EnumCode.False;
                    resEntity.Msg = "查无此商品信息，无现货条件！";
                    resEntity.Data = new ResProductStockCondition();
                    return resEntity;
                }

                var itemRes = new ResProductStockCondition();

                List<string> sizeStrs = new List<string>();

                // Both lists come from the request. The weight strings carry a trailing "g", which
                // is removed further down before the numbers are compared.
                var gToldWeightStrs = dataService.PlusProductStockGoldWeightStrs(data);
                var size = dataService.PlusProductStockSizeStrs(data);
                if (gToldWeightStrs.IsNotEmptyList())
                {
                    string comparePriceAddId = "";
                    // Tied-gold category products get their price-add id from the category, while
                    // other products get it from their gold type. Both use the product's price
                    // mechanism.
                    if (res.CategoryItemId.ToUpper() == EnumCategoryItemId.CategoryItemIdTZJT)
                    {
                        comparePriceAddId = OwnDataConvert.GetClientAddPriceId(res.PriceMechanismId, "",EnumCategoryItemId.CategoryItemIdTZJT);
                    }
                    else
                    {
                        comparePriceAddId = OwnDataConvert.GetClientAddPriceId(res.PriceMechanismId, res?.GoldTypeId, "");
                    }
                    // With no matching price-add id, GoldWeightStrs is left unset. GramFilterMark
                    // is still set below when there is more than one weight.
                    if(comparePriceAddId.IsNotEmpty())
                    {
                        var model = GetClientAddPriceModels().FirstOrDefault(t=>t.PriceAddId == comparePriceAddId);
                        var shopSetting = GetShopSearchSetting(client).FirstOrDefault(t => t.PriceAddId == comparePriceAddId);
                        // The largest stock weight decides the category 3 case. For example, "8g"
                        // and "12g" give 12.
                        var goldWeight = gToldWeightStrs.Select(t => t.Replace("g", "").ToDouble()).Max();
                        // Weight options are hidden in two cases. One is add-price category 1 or 2
                        // when the shop setting has GoldWeightShopMark 0. The other is category 3
                        // when the max weight is at or below GroupGoldWeight, or above it with
                        // shop mark 0. With GroupGoldWeight 10 and a max of 12, the list is hidden
                        // only if the shop mark is 0.
                        if (model != null && (model.AddPriceCategory == 1 || model.AddPriceCategory == 2)&& (shopSetting != null && shopSetting.GoldWeightShopMark == 0)
                             || ((model != null && model.AddPriceCategory == 3 &&(goldWeight <= model.GroupGoldWeight || (goldWeight > model.GroupGoldWeight && shopSetting != null && shopSetting.GoldWeightShopMark==0)))
                             ))
                        {
                            itemRes.GoldWeightStrs = null;
                        }
                        else
                        {
                            itemRes.GoldWeightStrs = gToldWeightStrs.ToArray();
                        }
                    }
                    // This does not depend on the hide decision above, so the gram filter can be
                    // flagged even when no weight strings are returned.
                    if (gToldWeightStrs.Count() > 1)
                    {
                        itemRes.GramFilterMark = 1;
                    }
                }

                var regex = new Regex("^\\d+$");
                // A unit containing "g" keeps only what remains after every "g" is removed, so a
                // plain "g" becomes empty. Any other unit is dropped completely.
                if (res.UnitName.IsNotEmpty() && res.UnitName.Contains("g"))
                {
                    res.UnitName = res.UnitName.Replace("g", "");
                }
                else
                {
                    res.UnitName = "";
                }
                if (size.IsNotEmptyList())
                {
                    foreach (var item in size)
                    {
                        if (!item.IsEmpty())
                        {
                            // An all-digit size only gets the unit appended. Other sizes first
                            // lose "#", "cm", "寸" and "g", so "17#" with an empty unit becomes
                            // "17".
                            if (regex.IsMatch(item.Trim()))
                            {
                                sizeStrs.Add($"{item}{res.UnitName}".Trim());
                            }
                            else
                            {
                                sizeStrs.Add($"{item.Replace("#", "").Replace("cm", "").Replace("寸", "").Replace("g", "")}{res.UnitName}".Trim());
                            }
                        }
                    }

                    itemRes.SizeStrs = sizeStrs.ToArray();
                }

                resEntity.Data = itemRes;
                resEntity.Msg = "获取成功";
            }
            catch (Exception ex)
            {
                // The request JSON is added to the error text so the failing input is recorded
                // along with the method name.
                resEntity.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()),
                    MethodInfo.GetCurrentMethod().Name);
            }

            return resEntity;
        }

        /// <summary>
        /// 现货条件信息
        /// </summary>
        /// <param name="data">商品款号</param>
        /// <returns></returns>
        public ResEntity<ResProductStockCondition> ProductStockConditionV2(ReqProductStockCondition data, RequestHead<ClientEntity> Client = null)
        {
            ResEntity<ResProductStockCondition> resEntity = new ResEntity<ResProductStockCondition>().Create();
            if (Client != null) client = Client;
            try
            {
                if (!data.GoodsNo.IsNotEmpty())
                {
                    resEntity.Code = EnumCode.Error;
                    resEntity.Msg = "商品款号GoodsNo不能为空。";
                    return resEntity;
                }

                var user = TjCommon.GetUser(client);

                // Same lookup as ProductStockCondition. When nothing is found, a False code with
                // an empty condition object is returned.
                var product = dataService.GetProductEntity(new ProductSearch
                {
                    CustomerId = user.CustomerId,
                    GoodsNos = data.GoodsNo.IsNotEmptyList() ? new List<string> { data.GoodsNo } : null
                });
                if (product.IsEmpty())
                {
                    resEntity.Code = EnumCode.False;
                    resEntity.Msg = "查无此商品信息，无现货条件！";
                    resEntity.Data = new ResProductStockCondition();
                    return resEntity;
                }
                // 指定的品类规则不能选择克重
                var productRule = new ActivityInfo(client).GetSpecialMainAndConfig(true).Item2;
                // Products listed in the special rule return the default response straight away,
                // with no Data set and no filters.
                if (productRule != null && productRule.Any(n => n.DataId == product.ProductId)) return resEntity;

                var itemRes = new ResProductStockCondition();

                List<string> sizeStrs = new List<string>();
                // Sizes and the gram count here come from the stock weight rows, not from the size
                // strings used by the first version.
                var stockGoldWeight=dataService.GetProductStockGoldWeights(data);
                var gToldWeightStrs = dataService.PlusProductStockGoldWeightStrs(data);
                var sizes = stockGoldWeight.Select(t=>t.SizeStr).Where(t => t.IsNotEmpty()).Distinct();
                // gramQty sums WeightQty across all stock rows. A total above 1 can open the
                // weight branch even when there are no weight strings.
                var gramQty= stockGoldWeight.Sum(t => t.WeightQty);
                if (gToldWeightStrs.IsNotEmptyList() || gramQty>1)
                {
                    string comparePriceAddId = "";
                    if (product.CategoryItemId.ToUpper() == EnumCategoryItemId.CategoryItemIdTZJT)
                    {
                        comparePriceAddId = OwnDataConvert.GetClientAddPriceId(product.PriceMechanismId, "", EnumCategoryItemId.CategoryItemIdTZJT);
                    }
                    else
                    {
                        comparePriceAddId = OwnDataConvert.GetClientAddPriceId(product.PriceMechanismId, product?.GoldTypeId, "");
                    }
                    if (comparePriceAddId.IsNotEmpty())
                    {
                        List<ClientAddPriceModel> clientAddPriceModels = new List<ClientAddPriceModel>();
                        // The key is per customer code, and ProductStockListV2 writes this same
                        // key, so a recent stock-list call fills this cache.
                        var cacheKey = $"ToolWcfService_ZJDataInfo_AddPriceModel_{user.CustomerEnCode}";
                        List<ClientAddPriceModel> cacheClient = redisCache.GetCache<List<ClientAddPriceModel>>(cacheKey);
                        if (cacheClient != null)
                        {
                            clientAddPriceModels = cacheClient;
                        }
                        else
                        {
                            // On a cache miss the rates are fetched without a gold price list.
                            // Only a non-empty result is cached, for DataExpireTime minutes.
                            clientAddPriceModels = GetCustomerPriceRate(null, null, client).Data?.ClientAddPriceList;
                            if (clientAddPriceModels.IsNotEmptyList())
                            {
                                redisCache.WriteCache(clientAddPriceModels, cacheKey,
                                    DateTime.Now.AddMinutes(DataExpireTime));
                            }
                        }
                        var model = clientAddPriceModels?.FirstOrDefault(t => t.PriceAddId == comparePriceAddId);
                        var shopSetting = GetShopSearchSetting(client).FirstOrDefault(t => t.PriceAddId == comparePriceAddId);
                        // Unlike the first version, the threshold compares the product's stored
                        // MaxGoldWeight rather than the largest stock weight.
                        var goldWeight = product.MaxGoldWeight.ToDouble();
                        // Same hide rule as ProductStockCondition. If it matches, both the weight
                        // list and GramFilterMark are withheld.
                        if (model != null && (model.AddPriceCategory == 1 || model.AddPriceCategory == 2) && (shopSetting != null && shopSetting.GoldWeightShopMark == 0)
                            || ((model != null && model.AddPriceCategory == 3 && (goldWeight <= model.GroupGoldWeight || (goldWeight > model.GroupGoldWeight && shopSetting != null && shopSetting.GoldWeightShopMark == 0)))
                        ))
                        {
                            itemRes.GoldWeightStrs = null;
                        }
                        else
                        {
                            if (gToldWeightStrs.IsNotEmptyList())
                            {
                                itemRes.GoldWeightStrs = gToldWeightStrs.ToArray();
                            }
                           
                            if (gramQty>1)
                            {
                                itemRes.GramFilterMark = 1;
                            }
                            
                        }
                    }
                }

                // Sizes are passed through as stored, after dropping empty ones and duplicates.
                // Units and symbols are not removed.
                if (sizes.IsNotEmptyList())
                {
                    itemRes.SizeStrs = sizes.ToArray();
                }

                resEntity.Data = itemRes;
                resEntity.Msg = "获取成功";
            }
            catch (Exception ex)
            {
                resEntity.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()),
                    MethodInfo.GetCurrentMethod().Name);
            }

            return resEntity;
        }


        /// <summary>
        /// 现货列表
        /// </summary>
        /// <returns></returns>
        public ResEntity<List<ResProductStockList>> ProductStockListV2(ReqProductStockList data, List<ResPlusCartList> resCartLists = null, RequestHead<ClientEntity> Client = null)
        {
            ResEntity<List<ResProductStockList>> resEntity = new ResEntity<List<ResProductStockList>>().Create();
            if (Client != null) client = Client;
            var stopwatch = CommonHelper.TimerStart();
            try
            {
                Utils.WriteLog($" Begin\t {new StackTrace().GetFrame(0).GetMethod().Name} 1");
                // Either a style number or at least one barcode is required. Barcodes alone are
                // enough when GoodsNo is empty.
                if (data.GoodsNo.IsEmpty())
                {
                    if (data.Barcodes == null || data.Barcodes.Count() == 0)
                    {
                        resEntity.Code = EnumCode.Error;
                        resEntity.Msg = "商品编号不能为空。";
                        return resEntity;
                    }
                }
                var user = TjCommon.GetUser(client);

                // A missing account record ends the request with an error after the request JSON
                // is logged.
                var accountInfo = dataService.GetAccountInfo(user.CustomerId);
                if (accountInfo == null)
                {
                    accountInfo = new ClientCustomerMainEntity();
                    accountInfo.PlusMark = 0;
                    LogCommon.GetRequestJson(2, OperationType.Query, $"ClientCustomerMainEntity_{new StackTrace().GetFrame(0).GetMethod().Name}", data.ToJson());

                    resEntity.Code = EnumCode.Error;
                    resEntity.Msg = "用户数据获取失败，请确认无误";
                    return resEntity;
                }
                // PlusMark is forced to 2 on the loaded account before it reaches the price
                // conversion, whatever value was stored.
                accountInfo.PlusMark = 2;
                var stockList = dataService.GetProductStockList(data).ToList();

                var productIds = new List<string>();
                // An empty stock result is still accepted when cart lines were passed in, so cart
                // items can be priced without matching stock.
                if (!stockList.IsNotEmptyList() && !resCartLists.IsNotEmptyList())
                {
                    resEntity.Msg = "查无匹配的产品库存！";
                    resEntity.Code = EnumCode.Error;
                    resEntity.Data = null;
                    return resEntity;
                }

                var goodsNos = stockList.Select(t => t.GoodsNo).Distinct().ToList();
                var goodsNos2 = resCartLists != null ? resCartLists.Select(t => t.GoodsId).ToList() : null;
                productIds = goodsNos2.IsNotEmptyList() ? goodsNos2 : new List<string>();
                // The page size is the larger of the style count and the cart product-id count, so
                // one page can hold every requested product. For example, 3 styles and 5 cart ids
                // give 5 rows.
                var productList = dataService.GetProductList(new Pagination() { page = 1, rows = goodsNos.Count() > productIds.Count() ? goodsNos.Count() : productIds.Count() }, new ProductSearch()
                {
                    ProductId = productIds,
                    GoodsNos = goodsNos,
                    Platform = 1
                }).ToList();
                // Expansion rows are fetched by the stock ids of the loaded rows, so the list is
                // empty when only cart lines were given.
                var stockExpansionLists = dataService.GetStockExpansionList(stockList.Select(x=>x.StockId).ToList());
                var goldPriceList = new ZJCommonInfo(client).GetBaseGoldPrice().Data;
                var clientAddPriceModels = new List<ClientAddPriceModel>();
                var cacheKey = $"ToolWcfService_ZJDataInfo_AddPriceModel_{user.CustomerEnCode}";
                // The rates are always fetched fresh using the current gold price, then cached
                // under the customer key that ProductStockConditionV2 reads.
                clientAddPriceModels = GetCustomerPriceRate(null, goldPriceList, client).Data?.ClientAddPriceList;
                if (clientAddPriceModels.IsNotEmptyList())
                {
                    redisCache.WriteCache(clientAddPriceModels, cacheKey, DateTime.Now.AddMinutes(DataExpireTime));
                }

                SearchExpendModel searchExpendModel = new SearchExpendModel();
                searchExpendModel.Four9ToThree9Mark = new ZJCommonInfo().GetCustomerRoleMark(new ReqCustomerRole() { ChannelId = "Four9ToThree9Mark" }).Data.ToBool();
                // The conversion combines stock, products, gold prices, add-price rates, the
                // account, expansions and cart lines into the response rows.
                var resVal = OwnDataConvert.ResProductStockListV2(stockList, productList, goldPriceList, clientAddPriceModels, accountInfo, stockExpansionLists, resCartLists);

                resEntity.Data = resVal;
                resEntity.RecordCount = resVal.Count();


                // The elapsed time from the stopwatch started at entry is logged with the method
                // name, paired with the Begin entry.
                var timers = CommonHelper.TimerEnd(stopwatch);
                Utils.WriteLog($"End\t\t {new StackTrace().GetFrame(0).GetMethod().Name} used {timers}");

                resEntity.RecordCount = resEntity.Data.Count();
                resEntity.Msg = "获取成功";
            }
            catch (Exception ex)
            {
                // The request JSON is added to the error text as in the other methods.
                resEntity.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodInfo.GetCurrentMethod().Name);
            }
            return resEntity;
        }
    }
}
