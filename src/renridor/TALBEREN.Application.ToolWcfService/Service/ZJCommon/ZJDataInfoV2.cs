/*
 * Assembles one customer's price-markup configuration and lists the markups available to a
 * customer. GetAddPriceBatchList resolves the mechanism from the customer's own record (looked up
 * by ClientAddPriceId or by PriceAddId) or, failing that, from the shared template. It then sorts
 * the customer's batch rows into four lists by markup category and attaches the base gold price
 * and a shop search setting with layered fallbacks. GetClientAddPriceModels returns the customer's
 * mechanism list from Redis, computing it through GetCustomerPriceRate on a miss. Both methods
 * overwrite the instance's client field when a request head is passed, so later calls on the same
 * instance without one reuse it.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolService.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Cache.Base;
using Learun.Util;
using Learun.Util.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace TALBEREN.Application.ToolWcfService
{
    public partial class ZJDataInfoV2
    {
        /// <summary>
        /// 客户加价机制接口
        /// </summary>
        /// <param name="data"></param>
        /// <param name="Client">客户信息</param>
        /// <returns></returns>
        public ResEntity<ClientAddPriceModel> GetAddPriceBatchList(ReqPriceAddModel data, RequestHead<ClientEntity> Client = default)
        {
            //客户信息
            if (Client != default(RequestHead<ClientEntity>))
            {
                // A passed request head replaces the stored one for this and later calls; with
                // none, the head already on the instance is used.
                this.client = Client;
            }
            // Validation failures and caught exceptions are both reported through this envelope
            // rather than thrown to the caller.
            var res = new ResEntity<ClientAddPriceModel>().Create();
            try
            {
                //加价机制必填
                if ((data?.PriceAddId).IsEmpty() && (data?.ClientAddPriceId).IsEmpty())
                {
                    // Only one of the two ids is needed; ClientAddPriceId decides the lookup
                    // branch when it is present.
                    res.Code = EnumCode.失败;
                    res.Msg = "加价机制不能为空";
                    return res;
                }
                
                // The resolved user supplies CustomerId, which scopes the customer record lookups
                // and is stamped onto defaults and fallback settings below.
                var client=TjCommon.GetUser(this.client);

                //最终数据结果
                ClientAddPriceModel resAddPriceModel = new ClientAddPriceModel();
                //单个加价列表
                List<AddPriceBatchModel> priceLis = new List<AddPriceBatchModel>();

                //金料加价列表
                List<AddPriceBatchModel> priceLis2 = new List<AddPriceBatchModel>();
                //运费加价加价列表
                List<AddPriceBatchModel> priceLis11 = new List<AddPriceBatchModel>();
                //运费不加价加价列表
                List<AddPriceBatchModel> priceLis12 = new List<AddPriceBatchModel>();

                var appPriceBll = new StoreClientAddPriceBLL();
                var appPriceBatchBll = new StoreClientAddPriceBatchBLL();
                var commonPriceAddBll = new StoreCommonPriceAddBLL();
                var commonSonPriceBatchBll = new StoreCommonPriceSonAddBLL();
                //金价
                var priceListRes = new ZJCommonInfo(this.client).GetBaseGoldPrice();
                // Current gold price rows; the base price for the resolved mechanism is picked
                // from them near the end.
                var priceList = priceListRes.Data;
                // Customer-specific shop search settings, matched by PriceAddId once the mechanism
                // is resolved.
                var shopSearch = GetShopSearchSetting();

                if (data.ClientAddPriceId.IsNotEmpty())
                {
                    // The customer's record is looked up by its own id and restricted to the
                    // calling customer, so an id belonging to another customer finds nothing.
                    var addList = appPriceBll.GetList(new { ClientAddPriceId = data.ClientAddPriceId, CustomerId = client.CustomerId }.ToJson()).FirstOrDefault();
                    if (addList == null)
                    {
                        // With no customer record, the shared template for data.PriceAddId fills
                        // the result, and the defaults below stand in for customer fields: gold
                        // price category 1 when the template has none, group gold weight 0 and
                        // accessory markup 2.
                        var addTypeList = commonPriceAddBll.GetList(new { PriceAddId = data.PriceAddId }.ToJson()).FirstOrDefault();
                        CommonMethod.Mapper<ClientAddPriceModel, CommonPriceAddEntity>(addTypeList, ref resAddPriceModel);
                        resAddPriceModel.AddPriceModel = addTypeList.DefaultModel;
                        resAddPriceModel.AddPriceCategory = addTypeList.DefaultCateogry;
                        resAddPriceModel.GoldPriceCategory = addTypeList.GoldPriceCategory ?? 1;
                        resAddPriceModel.CustomerId = client.CustomerId;
                        resAddPriceModel.GroupGoldWeight = 0;
                        resAddPriceModel.AccessoryAddPrice = 2;
                        resAddPriceModel.CategoryId = addTypeList.CategoryId;
                    }
                    else
                    {
                        CommonMethod.Mapper<ClientAddPriceModel, ClientAddPriceEntity>(addList, ref resAddPriceModel);
                    }
                    // Batch rows exist only for a customer record; a template-based result ends
                    // with four empty lists.
                    var addBatchList = addList != null
                        ? appPriceBatchBll.GetList(new { ClientAddPriceId = addList.ClientAddPriceId }.ToJson()).OrderBy(t => t.SortCode).ToList()
                        : new List<ClientAddPriceBatchEntity>();
                    if (addBatchList.IsNotEmptyList())
                    {
                        AddPriceBatchModel batch = new AddPriceBatchModel();
                        foreach (var item in addBatchList)
                        {
                            // A fresh model per row keeps the entries stored in the lists
                            // distinct.
                            batch = new AddPriceBatchModel();
                            CommonMethod.Mapper<AddPriceBatchModel, ClientAddPriceBatchEntity>(item, ref batch);
                            // Routing by model: under 整体, 原料 rows and any category not matched
                            // below go to the main list, while 金料, 运费金料加价 and 运费金料不加价 rows go to
                            // lists 2, 11 and 12. Under 加价部分 only rows whose category equals the
                            // record's AddPriceCategory are kept, in the main list. Any other
                            // model keeps every row in the main list. For example, an 整体 record
                            // with rows 原料, 金料 and 运费金料加价 yields one row each in
                            // AddPriceBatchList, AddPriceBatchList2 and AddPriceBatchList11.
                            if (
                                (addList.AddPriceModel == (int)CommonPriceAddModelEnum.整体 && batch.AddPriceCategory == (int)CommonPriceAddCateogryEnum.原料)
                                || (addList.AddPriceModel == (int)CommonPriceAddModelEnum.加价部分 && batch.AddPriceCategory == addList.AddPriceCategory)
                               )
                            {
                                priceLis.Add(batch);
                                continue;
                            }
                            if (addList.AddPriceModel == (int)CommonPriceAddModelEnum.整体 && batch.AddPriceCategory == (int)CommonPriceAddCateogryEnum.金料)
                            {
                                priceLis2.Add(batch);
                                continue;
                            }
                            if (addList.AddPriceModel == (int)CommonPriceAddModelEnum.整体 && batch.AddPriceCategory == (int)CommonPriceAddCateogryEnum.运费金料加价)
                            {
                                priceLis11.Add(batch);
                                continue;
                            }
                            if (addList.AddPriceModel == (int)CommonPriceAddModelEnum.整体 && batch.AddPriceCategory == (int)CommonPriceAddCateogryEnum.运费金料不加价)
                            {
                                priceLis12.Add(batch);
                                continue;
                            }
                            // Rows of a 加价部分 mechanism outside its selected category are dropped
                            // instead of falling through to the main list.
                            if (addList.AddPriceModel == (int)CommonPriceAddModelEnum.加价部分)
                            {
                                continue;
                            }
                            priceLis.Add(batch);
                            continue;
                        }
                    }
                }
                else
                {
                    // Same resolution keyed by PriceAddId: the customer's record for that
                    // mechanism, else the shared template with the same defaults.
                    var addList = appPriceBll.GetList(new { PriceAddId = data.PriceAddId, CustomerId = client.CustomerId }.ToJson()).FirstOrDefault();
                    if (addList == null)
                    {
                        var addTypeList = commonPriceAddBll.GetList(new { PriceAddId = data.PriceAddId }.ToJson()).FirstOrDefault();
                        CommonMethod.Mapper<ClientAddPriceModel, CommonPriceAddEntity>(addTypeList, ref resAddPriceModel);
                        resAddPriceModel.AddPriceModel = addTypeList.DefaultModel;
                        resAddPriceModel.AddPriceCategory = addTypeList.DefaultCateogry;
                        resAddPriceModel.GoldPriceCategory = addTypeList.GoldPriceCategory ?? 1;
                        resAddPriceModel.CustomerId = client.CustomerId;
                        resAddPriceModel.GroupGoldWeight = 0;
                        resAddPriceModel.AccessoryAddPrice = 2;
                        resAddPriceModel.CategoryId = addTypeList.CategoryId;
                    }
                    else
                    {
                        CommonMethod.Mapper<ClientAddPriceModel, ClientAddPriceEntity>(addList, ref resAddPriceModel);
                        // Batches are loaded with the id taken from the mapped result and routed
                        // by the same rules as in the ClientAddPriceId branch.
                        var addBatchList = appPriceBatchBll.GetList(new { ClientAddPriceId = resAddPriceModel.ClientAddPriceId }.ToJson()).OrderBy(t => t.SortCode).ToList();
                        if (addBatchList.IsNotEmptyList())
                        {
                            AddPriceBatchModel batch = new AddPriceBatchModel();
                            foreach (var item in addBatchList)
                            {
                                batch = new AddPriceBatchModel();
                                CommonMethod.Mapper<AddPriceBatchModel, ClientAddPriceBatchEntity>(item, ref batch);
                                if (
                                    (addList.AddPriceModel == (int)CommonPriceAddModelEnum.整体 && batch.AddPriceCategory == (int)CommonPriceAddCateogryEnum.原料)
                                    || (addList.AddPriceModel == (int)CommonPriceAddModelEnum.加价部分 && batch.AddPriceCategory == addList.AddPriceCategory)
                                   )
                                {
                                    priceLis.Add(batch);
                                    continue;
                                }
                                if (addList.AddPriceModel == (int)CommonPriceAddModelEnum.整体 && batch.AddPriceCategory == (int)CommonPriceAddCateogryEnum.金料)
                                {
                                    priceLis2.Add(batch);
                                    continue;
                                }
                                if (addList.AddPriceModel == (int)CommonPriceAddModelEnum.整体 && batch.AddPriceCategory == (int)CommonPriceAddCateogryEnum.运费金料加价)
                                {
                                    priceLis11.Add(batch);
                                    continue;
                                }
                                if (addList.AddPriceModel == (int)CommonPriceAddModelEnum.整体 && batch.AddPriceCategory == (int)CommonPriceAddCateogryEnum.运费金料不加价)
                                {
                                    priceLis12.Add(batch);
                                    continue;
                                }
                                if (addList.AddPriceModel == (int)CommonPriceAddModelEnum.加价部分)
                                {
                                    continue;
                                }
                                priceLis.Add(batch);
                                continue;
                            }
                        }
                    }
                }
                // The base price is taken from the gold price row whose name GoldNameHeper maps
                // from the mechanism's PriceAddId; with no matching row it stays null.
                resAddPriceModel.BaseGoldPrice = priceList.FirstOrDefault(t => t.GoldName == GoldNameHeper.GetBaseGoldName(resAddPriceModel.PriceAddId))?.Price.ToDecimal();
                // Unit A sale price is the mechanism's unit A gold price plus the base price, e.g.
                // 20 + 450 = 470; a null base price makes the sum null.
                resAddPriceModel.UnitASalePrice = resAddPriceModel.GoldPriceUnitA + resAddPriceModel.BaseGoldPrice;
                // Each list is sorted by SortCode after routing.
                resAddPriceModel.AddPriceBatchList = priceLis != null ? priceLis.OrderBy(t => t.SortCode).ToList() : null;
                resAddPriceModel.AddPriceBatchList2 = priceLis2 != null ? priceLis2.OrderBy(t => t.SortCode).ToList() : null;

                resAddPriceModel.AddPriceBatchList11 = priceLis11 != null ? priceLis11.OrderBy(t => t.SortCode).ToList() : null;
                resAddPriceModel.AddPriceBatchList12 = priceLis12 != null ? priceLis12.OrderBy(t => t.SortCode).ToList() : null;

                // Setting resolution order: the customer's own setting for this mechanism, else
                // the common setting re-stamped as this customer's with an empty
                // CustomerShopSearchId, else a new enabled setting with every mark at 0 and no
                // gold weights.
                resAddPriceModel.ShopSearchSetting = shopSearch.FirstOrDefault(t => t.PriceAddId == resAddPriceModel.PriceAddId);
                if (resAddPriceModel.ShopSearchSetting == null)
                {
                    var shopSearchComm = dataService.GetCommShopSearchSetting().FirstOrDefault(t => t.PriceAddId == resAddPriceModel.PriceAddId);
                    if (shopSearchComm.IsNotEmpty())
                    {
                        shopSearchComm.CustomerId = client.CustomerId;
                        shopSearchComm.CustomerShopSearchId = "";
                        resAddPriceModel.ShopSearchSetting = shopSearchComm;
                    }
                    else
                    {
                        resAddPriceModel.ShopSearchSetting = new ShopSearchSetting()
                        {
                            CustomerId = client.CustomerId,
                            PriceAddId = resAddPriceModel.PriceAddId,
                            GoldWeightList = new List<GoldWeightItem>(),
                            EnabledMark = 1,
                            PriceAddMark = 0,
                            GoldWeightMark = 0,
                            GoldWeightShopMark = 0,
                            FeePriceMark = 0,
                            GoldPriceMark = 0
                        };
                    }

                }
                // A resolved setting that carries no CustomerId is claimed for this customer in
                // the same way, with an empty CustomerShopSearchId.
                if(resAddPriceModel.ShopSearchSetting.CustomerId.IsEmpty())
                {
                    resAddPriceModel.ShopSearchSetting.CustomerId = client.CustomerId;
                    resAddPriceModel.ShopSearchSetting.CustomerShopSearchId = "";
                }
                // GoldWeightList is rebuilt from the stored JSON on each call and is an empty
                // list, not null, when no JSON is stored.
                if (resAddPriceModel.ShopSearchSetting.GoldWeightJson.IsNotEmpty())
                {
                    resAddPriceModel.ShopSearchSetting.GoldWeightList = resAddPriceModel.ShopSearchSetting.GoldWeightJson.ToList<GoldWeightItem>();
                }
                else
                {
                    resAddPriceModel.ShopSearchSetting.GoldWeightList = new List<GoldWeightItem>();
                }

                res.Data = resAddPriceModel;
            }
            catch (Exception ex)
            {
                // The serialized request is appended to the error message so the failing input is
                // logged with it.
                res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            return res;
        }
        /// <summary>
        /// 获取客户可用的加价机制列表
        /// </summary>
        /// <returns></returns>
        public List<ClientAddPriceModel> GetClientAddPriceModels(RequestHead<ClientEntity> Client = default)
        {
            //客户信息
            if (Client != default(RequestHead<ClientEntity>))
            {
                // Same request-head rule as in GetAddPriceBatchList.
                this.client = Client;
            }
            List<ClientAddPriceModel> priceLis = new List<ClientAddPriceModel>();
            try
            {
                var client = TjCommon.GetUser(this.client);
                // The cache key is per customer: the fixed prefix joined to the customer's code by
                // an underscore.
                string basePrefix = "ToolWcfService_ZJDataInfoV2_AddPriceModel";
                string modelPrefix = basePrefix + "_" + client.CustomerEnCode;
                //缓存加价机制
                var addPriceModelLisTemp = redisCache.GetCache<List<ClientAddPriceModel>>(modelPrefix);
                // A cache hit is returned as is, without fetching gold prices.
                if (addPriceModelLisTemp != null)
                {
                    priceLis = addPriceModelLisTemp;
                }
                else
                {
                    var priceListRes = new ZJCommonInfo(this.client).GetBaseGoldPrice();
                    var priceList = priceListRes.Data;
                    // On a miss the list comes from GetCustomerPriceRate with the current gold
                    // prices; it is null when that call returns no Data.
                    priceLis = GetCustomerPriceRate(null, priceList, this.client).Data?.ClientAddPriceList;
                    //缓存加价机制
                    if (priceLis.IsNotEmptyList())
                    {
                        // Only a non-empty list is cached, for DataExpireTime minutes, so an empty
                        // or null result is recomputed on every call.
                        redisCache.WriteCache(priceLis, modelPrefix, DateTime.Now.AddMinutes(DataExpireTime));
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are logged and swallowed; the caller gets whatever priceLis held, the
                // initial empty list if the failure came before assignment.
                Utils.Info(ex.Message, ("GetClientAddPriceModels"));
            }
            return priceLis;
        }
    }
}
