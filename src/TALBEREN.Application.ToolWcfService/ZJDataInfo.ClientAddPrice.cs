/*
 * Builds a customer's markup ("add price") configuration and lists the customer's own pricing
 * records. GetAddPriceBatchList picks the customer's saved record, or else the shared template,
 * and copies it into one result model. It then sorts the saved batch rows into buckets by
 * category, adds the base gold price and attaches a shop search setting with fallbacks.
 * GetClientAddPriceModels returns the customer's list from the Redis cache, or builds it through
 * GetCustomerPriceRate and caches it. Both methods replace the shared client field when a request
 * head is passed, so later calls on the same instance use that client.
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
    public partial class ZJDataInfo
    {
        /// <summary>
        /// GetAddPriceBatchList
        /// </summary>
        /// <returns></returns>
        public ResEntity<ClientAddPriceModel> GetAddPriceBatchList(ReqPriceAddModel data, RequestHead<ClientEntity> Client = null)
        {
            var res = new ResEntity<ClientAddPriceModel>().Create();
            // Replacing the instance field lets an explicit caller context override the one the
            // instance was built with; it stays in effect for later calls on this object.
            if (Client!=null) {
                client = Client;
            }
            try
            {
                // The request is rejected only when both identifiers are empty; either one alone
                // is enough to find a configuration.
                if ((data?.PriceAddId).IsEmpty())
                {
                    if ((data?.ClientAddPriceId).IsEmpty())
                    {
                        res.Code = Learun.Util.EnumCode.提示;
                        res.Msg = "加价机制不能为空";
                        return res;
                    }
                }
                // Every customer-specific lookup below filters on this user's CustomerId.
                ClientEntity user = TjCommon.GetUser(client);
                ClientAddPriceModel resAddPriceModel = new ClientAddPriceModel();
                // The four buckets hold batch rows by category. Only split mode (AddPriceModel 2)
                // fills list2, list11 and list12; every other kept row goes to list.
                List<AddPriceBatchModel> list = new List<AddPriceBatchModel>();
                List<AddPriceBatchModel> list2 = new List<AddPriceBatchModel>();
                List<AddPriceBatchModel> list11 = new List<AddPriceBatchModel>();
                List<AddPriceBatchModel> list12 = new List<AddPriceBatchModel>();
                StoreClientAddPriceBLL priceBLL = new StoreClientAddPriceBLL();
                StoreClientAddPriceBatchBLL priceBatchBLL = new StoreClientAddPriceBatchBLL();
                StoreCommonPriceAddBLL priceAddBLL = new StoreCommonPriceAddBLL();
                StoreCommonPriceSonAddBLL priceSonAddBLL = new StoreCommonPriceSonAddBLL();
                // The base gold prices and the customer's shop search settings are read before
                // branching because both are needed after either branch.
                List<ResGetGoldPrice> baseGoldPriceList = new ZJCommonInfo(client).GetBaseGoldPrice().Data;
                List<ShopSearchSetting> ShopSearchSettingList = GetShopSearchSetting();
                // Lookup by ClientAddPriceId takes precedence when it is supplied, even if
                // PriceAddId is also present.
                if (data.ClientAddPriceId.IsNotEmpty())
                {
                    // The customer filter means a ClientAddPriceId belonging to another customer
                    // matches nothing and falls through to the template path.
                    ClientAddPriceEntity Entity2 = priceBLL.GetList(new { ClientAddPriceId = data.ClientAddPriceId, CustomerId = user.CustomerId}.ToJson()).FirstOrDefault();
                    if (Entity2 == null)
                    {
                        // The template is found through data.PriceAddId, not the client id. Its
                        // default mode and category become the current ones, and the gold price
                        // category defaults to 1 when unset. Group gold weight starts at 0 and
                        // accessory markup at 2.
                        CommonPriceAddEntity CommonEntity2 = priceAddBLL.GetList(new { PriceAddId = data.PriceAddId}.ToJson()).FirstOrDefault();
                        CommonMethod.Mapper<ClientAddPriceModel, CommonPriceAddEntity>(CommonEntity2, ref resAddPriceModel);
                        resAddPriceModel.AddPriceModel = CommonEntity2.DefaultModel;
                        resAddPriceModel.AddPriceCategory = CommonEntity2.DefaultCateogry;
                        resAddPriceModel.GoldPriceCategory = CommonEntity2.GoldPriceCategory ?? 1;
                        resAddPriceModel.CustomerId = user.CustomerId;
                        resAddPriceModel.GroupGoldWeight = 0.0;
                        resAddPriceModel.AccessoryAddPrice = 2.0M;
                        resAddPriceModel.CategoryId = CommonEntity2.CategoryId;
                    }
                    else
                    {
                        CommonMethod.Mapper<ClientAddPriceModel, ClientAddPriceEntity>(Entity2, ref resAddPriceModel);
                    }
                    // Template defaults have no batch rows, so the batch query runs only for a
                    // saved customer record, ordered by SortCode.
                    List<ClientAddPriceBatchEntity> priceBatchEntities = (Entity2 == null) ? new List<ClientAddPriceBatchEntity>() : priceBatchBLL.GetList(new { ClientAddPriceId = data.ClientAddPriceId}.ToJson()).OrderBy((ClientAddPriceBatchEntity t) => t.SortCode).ToList();
                    if (priceBatchEntities.IsNotEmptyList())
                    {
                        AddPriceBatchModel model = new AddPriceBatchModel();
                        foreach (ClientAddPriceBatchEntity item in priceBatchEntities)
                        {
                            model = new AddPriceBatchModel();
                            CommonMethod.Mapper<AddPriceBatchModel, ClientAddPriceBatchEntity>(item, ref model);
                            // In split mode each row goes to the bucket for its category. For
                            // example, a category-11 row lands in list11. A row with any other
                            // category, such as 5, skips these checks and reaches the final add,
                            // because the mode is not 1.
                            if (Entity2.AddPriceModel == 2)
                            {
                                if (model.AddPriceCategory == 1)
                                {
                                    list.Add(model);
                                    continue;
                                }

                                if (model.AddPriceCategory == 2)
                                {
                                    list2.Add(model);
                                    continue;
                                }

                                if (model.AddPriceCategory == 11)
                                {
                                    list11.Add(model);
                                    continue;
                                }

                                if (model.AddPriceCategory == 12)
                                {
                                    list12.Add(model);
                                    continue;
                                }
                            }

                            // In single mode only rows matching the record's chosen category are
                            // kept. If the record's category is 1, a category-2 row is dropped.
                            // Modes other than 1 and 2 keep every row in list.
                            if (Entity2.AddPriceModel == 1 && model.AddPriceCategory != Entity2.AddPriceCategory)
                            {
                                continue;
                            }

                            list.Add(model);
                        }
                    }
                }
                else
                {
                    // Without a ClientAddPriceId, the customer's record is located by the markup
                    // definition id instead.
                    ClientAddPriceEntity Entity = priceBLL.GetList(new { PriceAddId = data.PriceAddId, CustomerId = user.CustomerId}.ToJson()).FirstOrDefault();
                    if (Entity == null)
                    {
                        CommonPriceAddEntity CommonEntity = priceAddBLL.GetList(new { PriceAddId = data.PriceAddId}.ToJson()).FirstOrDefault();
                        // The template defaults match those of the ClientAddPriceId branch, so a
                        // change to one should be mirrored in the other.
                        CommonMethod.Mapper<ClientAddPriceModel, CommonPriceAddEntity>(CommonEntity, ref resAddPriceModel);
                        resAddPriceModel.AddPriceModel = CommonEntity.DefaultModel;
                        resAddPriceModel.AddPriceCategory = CommonEntity.DefaultCateogry;
                        resAddPriceModel.GoldPriceCategory = CommonEntity.GoldPriceCategory ?? 1;
                        resAddPriceModel.CustomerId = user.CustomerId;
                        resAddPriceModel.GroupGoldWeight = 0.0;
                        resAddPriceModel.AccessoryAddPrice = 2.0M;
                        resAddPriceModel.CategoryId = CommonEntity.CategoryId;
                    }
                    else
                    {
                        CommonMethod.Mapper<ClientAddPriceModel, ClientAddPriceEntity>(Entity, ref resAddPriceModel);
                        // Batches are fetched by the ClientAddPriceId just copied from the found
                        // record, since the request did not carry one.
                        List<ClientAddPriceBatchEntity> priceBatchEntities2 = priceBatchBLL.GetList(new { ClientAddPriceId = resAddPriceModel.ClientAddPriceId}.ToJson()).OrderBy((ClientAddPriceBatchEntity t) => t.SortCode).ToList();
                        if (priceBatchEntities2.IsNotEmptyList())
                        {
                            AddPriceBatchModel model2 = new AddPriceBatchModel();
                            foreach (ClientAddPriceBatchEntity item2 in priceBatchEntities2)
                            {
                                model2 = new AddPriceBatchModel();
                                CommonMethod.Mapper<AddPriceBatchModel, ClientAddPriceBatchEntity>(item2, ref model2);
                                // The bucketing rules here are the same as in the ClientAddPriceId
                                // branch above.
                                if (Entity.AddPriceModel == 2)
                                {
                                    if (model2.AddPriceCategory == 1)
                                    {
                                        list.Add(model2);
                                        continue;
                                    }

                                    if (model2.AddPriceCategory == 2)
                                    {
                                        list2.Add(model2);
                                        continue;
                                    }

                                    if (model2.AddPriceCategory == 11)
                                    {
                                        list11.Add(model2);
                                        continue;
                                    }

                                    if (model2.AddPriceCategory == 12)
                                    {
                                        list12.Add(model2);
                                        continue;
                                    }
                                }

                                if (Entity.AddPriceModel == 1 && model2.AddPriceCategory != Entity.AddPriceCategory)
                                {
                                    continue;
                                }

                                list.Add(model2);
                            }
                        }
                    }
                }

                // The gold name is derived from PriceAddId and matched against the base price
                // list. The null-conditional leaves BaseGoldPrice unset when no price matches that
                // name.
                resAddPriceModel.BaseGoldPrice = baseGoldPriceList.FirstOrDefault((ResGetGoldPrice t) => t.GoldName == GoldNameHeper.GetBaseGoldName(resAddPriceModel.PriceAddId))?.Price.ToDecimal();
                // The unit A sale price is the stored unit A markup plus the base gold price
                // looked up just above.
                resAddPriceModel.UnitASalePrice = resAddPriceModel.GoldPriceUnitA + resAddPriceModel.BaseGoldPrice;
                // Each bucket is ordered by SortCode again. Row order within a bucket then does
                // not depend on the order of the database query.
                resAddPriceModel.AddPriceBatchList = ((list != null) ? list.OrderBy((AddPriceBatchModel t) => t.SortCode).ToList() : null);
                resAddPriceModel.AddPriceBatchList2 = ((list2 != null) ? list2.OrderBy((AddPriceBatchModel t) => t.SortCode).ToList() : null);
                resAddPriceModel.AddPriceBatchList11 = ((list11 != null) ? list11.OrderBy((AddPriceBatchModel t) => t.SortCode).ToList() : null);
                resAddPriceModel.AddPriceBatchList12 = ((list12 != null) ? list12.OrderBy((AddPriceBatchModel t) => t.SortCode).ToList() : null);
                // The shop search setting is resolved in order: the customer's own setting for
                // this PriceAddId, then the common setting, then a built-in default.
                resAddPriceModel.ShopSearchSetting = ShopSearchSettingList.FirstOrDefault((ShopSearchSetting t) => t.PriceAddId == resAddPriceModel.PriceAddId);
                if (resAddPriceModel.ShopSearchSetting == null)
                {
                    ShopSearchSetting settingEntity = dataService.GetCommShopSearchSetting().FirstOrDefault((ShopSearchSetting t) => t.PriceAddId == resAddPriceModel.PriceAddId);
                    if (settingEntity.IsNotEmpty())
                    {
                        // The common setting is stamped with this customer's id, and its
                        // CustomerShopSearchId is blanked, so it no longer carries an id of its
                        // own.
                        settingEntity.CustomerId = user.CustomerId;
                        settingEntity.CustomerShopSearchId = "";
                        resAddPriceModel.ShopSearchSetting = settingEntity;
                    }
                    else
                    {
                        // The built-in default is enabled and has every mark flag off and an empty
                        // gold weight list.
                        resAddPriceModel.ShopSearchSetting = new ShopSearchSetting
                        {
                            CustomerId = user.CustomerId,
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

                // A customer-level setting saved without a CustomerId is completed the same way as
                // a copied common setting.
                if (resAddPriceModel.ShopSearchSetting.CustomerId.IsEmpty())
                {
                    resAddPriceModel.ShopSearchSetting.CustomerId = user.CustomerId;
                    resAddPriceModel.ShopSearchSetting.CustomerShopSearchId = "";
                }

                // GoldWeightList is always rebuilt from GoldWeightJson, or set to an empty list.
                // Whatever list the setting carried before is therefore replaced.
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
            catch (Exception e)
            {
                // The serialized request is appended to the message, so the logged error shows
                // which input failed; res is returned in its error state.
                res.Error(new Exception(e.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            return res;
        }
        /// <summary>
        /// GetClientAddPriceModels
        /// </summary>
        /// <returns></returns>
        public List<ClientAddPriceModel> GetClientAddPriceModels(RequestHead<ClientEntity> Client = null)
        {
            if (Client!=null) {
                client = Client;
            }
            List<ClientAddPriceModel> res = new List<ClientAddPriceModel>();
            try
            {
                var user = TjCommon.GetUser(client);
                // The cache key is per customer code, so each customer has one cached list.
                string cacheKey = "ToolWcfService_ZJDataInfo_AddPriceModel_" + user.CustomerEnCode;
                List<ClientAddPriceModel> cacheList = redisCache.GetCache<List<ClientAddPriceModel>>(cacheKey);
                // A cached list is returned as-is, without checking it against current gold
                // prices, until the entry expires.
                if (cacheList!=null) {
                    res = cacheList;
                }
                else {
                    ZJCommonInfo zJCommonInfo = new ZJCommonInfo(client);
                    List<ResGetGoldPrice> baseGoldPriceList = zJCommonInfo.GetBaseGoldPrice().Data;
                    // Passing null as the first argument asks GetCustomerPriceRate for the
                    // customer's price rates without a specific selector, and only its
                    // ClientAddPriceList is kept.
                    res = GetCustomerPriceRate(null, baseGoldPriceList, client).Data?.ClientAddPriceList;
                    if (res.IsNotEmptyList()) {
                        // Only non-empty results are cached, so an empty answer is recomputed on
                        // the next call. Entries expire DataExpireTime minutes after writing.
                        redisCache.WriteCache(res, cacheKey, DateTime.Now.AddMinutes(DataExpireTime));
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are only logged here, and the caller receives whatever res held when
                // the exception occurred.
                Utils.Info(ex.Message, "GetClientAddPriceModels");
            }
            return res;
        }
    }
}
