/*
 * Builds the price-rate schemes for the logged-in user's customer. Customer schemes with
 * CategoryId 3 are added first, then common schemes whose shop search settings have no CustomerId.
 * Each scheme is copied into a ClientAddPriceModel. Its batch rows are split into four lists and
 * sorted by SortCode, and a matching shop search setting is attached or a default one is built. A
 * last pass sets the base gold price and the unit sale price on every model. Passing a Client
 * overwrites the instance's client field, which stays set for later calls.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Util;
using Learun.Util.Common;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.AccessControl;

namespace TALBEREN.Application.ToolWcfService
{
    /// <summary>
    /// 描 述：智客数据接口V2
    /// </summary>
    public partial class ZJDataInfoV2
    {
        /// <summary>
        /// 客户倍率方案
        /// </summary>
        /// <param name="data"></param>
        /// <param name="winGoldPrices">基础金价</param>
        /// <param name="Client"></param>
        /// <returns></returns>
        public ResEntity<ResCustomerPriceRate> GetCustomerPriceRate(StoreBaseEntity data = null, List<ResGetGoldPrice> winGoldPrices = null, RequestHead<ClientEntity> Client = null)
        {
            // Exceptions thrown inside the try block are not rethrown. The caller gets this result
            // back, either with Data filled or with an error code and null Data.
            var result = new ResEntity<ResCustomerPriceRate>().Create();
            // A passed request head replaces the shared client field and stays there after the
            // call. When Client is null, the value left by earlier code is used.
            if (Client != null)
            {
                client = Client;
            }
            try
            {
                // The user is resolved from the client field, so the assignment above has to run
                // first.
                var user = TjCommon.GetUser(client);
                var res = new ResCustomerPriceRate();
                var clientAddPriceList = new List<ClientAddPriceModel>();
                // The settings are loaded once. Both branches search them by PriceAddId, and the
                // common-scheme query below reads them again.
                var shopSettings = GetShopSearchSetting(null);
                //获取当前登录人的客户ID，如果不存在则获取通用的
                if (user != null && user.CustomerId.IsNotEmpty())
                {
                    // This runs only when there is a user with a CustomerId. Otherwise Data is an
                    // empty ResCustomerPriceRate whose ClientAddPriceList is never set.
                    var priceAdds = GetClientAddPrices(new ReqPriceAddModel { CustomerId = user.CustomerId });
                    // Only CategoryId 3 counts as a customer scheme here. Other categories from
                    // the same lookup are dropped.
                    var clientPriceAdds = priceAdds.Where(t => t.CategoryId == 3);
                    if (clientPriceAdds.IsNotEmptyList())
                    {
                        var baPriceIds = clientPriceAdds?.Select(x => x.ClientAddPriceId)?.ToList();
                        // Batches for all selected schemes are fetched in one call. They are then
                        // matched to each scheme by ClientAddPriceId.
                        var allAddPriceBatchs = GetClientAddPriceBatches(baPriceIds).ToHashSet();
                        //非商品部分
                        if (clientPriceAdds.IsNotEmptyList())
                        {
                            foreach (var item in clientPriceAdds)
                            {
                                var priceModel = new ClientAddPriceModel();
                                var addPriceBatchList = new List<AddPriceBatchModel>();
                                var addPriceBatchList2 = new List<AddPriceBatchModel>();
                                var addPriceBatchList11 = new List<AddPriceBatchModel>();
                                var addPriceBatchList12 = new List<AddPriceBatchModel>();

                                CommonMethod.Mapper(item, ref priceModel);
                                priceModel.CustomMark = priceModel.CustomMark.IsEmpty() ? 1 : priceModel.CustomMark; //兼容数据 字段增加默认值后，添加后的老数据会没有值
                                priceModel.WorkFeeCategory = priceModel.WorkFeeCategory.IsEmpty() ? 1 : priceModel.WorkFeeCategory;//兼容数据 字段增加默认值后，添加后的老数据会没有值

                                // A scheme with no matching batches is still added, with four
                                // empty lists.
                                var priceBachs = allAddPriceBatchs.Where(t => t.ClientAddPriceId == item.ClientAddPriceId)?.ToList();
                                if (priceBachs.IsNotEmptyList())
                                {
                                    foreach (var model in priceBachs)
                                    {
                                        var batchModel = new AddPriceBatchModel();
                                        CommonMethod.Mapper(model, ref batchModel);
                                        // Only AddPriceModel 2 splits batches by AddPriceCategory:
                                        // 2, 11 and 12 get their own lists, while 1 and any other
                                        // category go to AddPriceBatchList. Any other model puts
                                        // every batch in AddPriceBatchList. For example, under
                                        // model 2, batches with categories 1, 5 and 11 give two
                                        // rows in the first list and one in list 11.
                                        if (priceModel.AddPriceModel == 2)
                                        {
                                            if (batchModel.AddPriceCategory == 1)
                                            {
                                                addPriceBatchList.Add(batchModel);
                                            }
                                            else if (batchModel.AddPriceCategory == 2)
                                            {
                                                addPriceBatchList2.Add(batchModel);
                                            }
                                            else if (batchModel.AddPriceCategory == 11)
                                            {
                                                addPriceBatchList11.Add(batchModel);
                                            }
                                            else if (batchModel.AddPriceCategory == 12)
                                            {
                                                addPriceBatchList12.Add(batchModel);
                                            }
                                            else
                                            {
                                                addPriceBatchList.Add(batchModel);
                                            }
                                        }
                                        else
                                        {
                                            addPriceBatchList.Add(batchModel);
                                        }
                                    }
                                }
                                // Each list is ordered by SortCode on its own. OrderBy is stable,
                                // so rows with equal SortCode keep their fetch order.
                                priceModel.AddPriceBatchList = addPriceBatchList?.OrderBy(t => t.SortCode)?.ToList();
                                priceModel.AddPriceBatchList2 = addPriceBatchList2?.OrderBy(t => t.SortCode)?.ToList();
                                priceModel.AddPriceBatchList11 = addPriceBatchList11?.OrderBy(t => t.SortCode)?.ToList();
                                priceModel.AddPriceBatchList12 = addPriceBatchList12?.OrderBy(t => t.SortCode)?.ToList();
                                // This takes the first setting with the same PriceAddId. That
                                // setting may belong to this customer or be a common one with no
                                // CustomerId.
                                priceModel.ShopSearchSetting = shopSettings?.FirstOrDefault(t => t.PriceAddId == item.PriceAddId);
                                // If no setting matches, a default is built for this customer:
                                // enabled, zero weight bounds, and PriceAddMark and GoldWeightMark
                                // both 0.
                                if (priceModel.ShopSearchSetting== null)
                                {
                                    priceModel.ShopSearchSetting = new ShopSearchSetting()
                                    {
                                        CustomerId = user.CustomerId,
                                        PriceAddId = priceModel.PriceAddId,
                                        MinGoldWeight = 0,
                                        MaxGoldWeight = 0,
                                        EnabledMark = 1,
                                        PriceAddMark = 0,
                                        GoldWeightMark = 0,
                                        GoldWeightShopMark = 0
                                    };
                                }
                                // A common setting found above is stamped with this customer's id,
                                // and its CustomerShopSearchId is cleared. The change is made on
                                // the object returned from shopSettings.
                                if (priceModel.ShopSearchSetting.CustomerId.IsEmpty())
                                {
                                    priceModel.ShopSearchSetting.CustomerId = user.CustomerId;
                                    priceModel.ShopSearchSetting.CustomerShopSearchId = "";
                                }
                                clientAddPriceList.Add(priceModel);
                            }
                        }
                    }

                    //找出通用客户的单价
                    var comClientIds = shopSettings.Where(t => t.CustomerId.IsEmpty()).Select(t => t.PriceAddId).ToList();
                    if (comClientIds.IsNotEmptyList())
                    {
                        var comPriceAdds = GetCommonPriceAdds(comClientIds);
                        //常规定价方案部分 获取当前登录人的客户ID，如果不存在则获取通用的
                        var priceAddIds = comPriceAdds?.Select(x => x.PriceAddId)?.ToList();
                        // Child rows for all common schemes are fetched at once. They are then
                        // matched to each scheme by PriceAddId.
                        var allPriceSons = GetCommonPriceSonAdds(priceAddIds).ToHashSet();

                        // If no common scheme has any child rows, no common scheme is added at
                        // all. The customer branch, by contrast, keeps schemes that have no
                        // batches.
                        if (allPriceSons.IsNotEmptyList())
                        {
                            foreach (var item in comPriceAdds)
                            {
                                var priceModel = new ClientAddPriceModel();
                                CommonMethod.Mapper(item, ref priceModel);
                                // The common scheme's DefaultModel and DefaultCateogry fill
                                // AddPriceModel and AddPriceCategory. So a DefaultModel of 2 turns
                                // on the category split below.
                                priceModel.AddPriceModel = item.DefaultModel;
                                priceModel.AddPriceCategory = item.DefaultCateogry;
                                // A null GoldPriceCategory falls back to 1. AccessoryAddPrice and
                                // GroupGoldWeight always get 2 and 0 in this branch.
                                priceModel.GoldPriceCategory = item.GoldPriceCategory ?? 1;
                                priceModel.AccessoryAddPrice = 2;
                                priceModel.GroupGoldWeight = 0;
                                var addPriceBatchList = new List<AddPriceBatchModel>();
                                var addPriceBatchList2 = new List<AddPriceBatchModel>();
                                var addPriceBatchList11 = new List<AddPriceBatchModel>();
                                var addPriceBatchList12 = new List<AddPriceBatchModel>();

                                // A scheme with no rows of its own is still added with empty
                                // lists, as long as some other common scheme has rows.
                                var sons = allPriceSons.Where(t => t.PriceAddId == item.PriceAddId)?.ToList();

                                if (sons.IsNotEmptyList())
                                {
                                    foreach (var model in sons)
                                    {
                                        var batchModel = new AddPriceBatchModel();
                                        CommonMethod.Mapper(model, ref batchModel);
                                        // This is the same split as for customer batches, but it
                                        // is keyed on the default model taken from the common
                                        // scheme.
                                        if (priceModel.AddPriceModel == 2)
                                        {
                                            if (batchModel.AddPriceCategory == 1)
                                            {
                                                addPriceBatchList.Add(batchModel);
                                            }
                                            else if (batchModel.AddPriceCategory == 2)
                                            {
                                                addPriceBatchList2.Add(batchModel);
                                            }
                                            else if (batchModel.AddPriceCategory == 11)
                                            {
                                                addPriceBatchList11.Add(batchModel);
                                            }
                                            else if (batchModel.AddPriceCategory == 12)
                                            {
                                                addPriceBatchList12.Add(batchModel);
                                            }
                                            else
                                            {
                                                addPriceBatchList.Add(batchModel);
                                            }
                                        }
                                        else
                                        {
                                            addPriceBatchList.Add(batchModel);
                                        }
                                    }
                                }

                                priceModel.AddPriceBatchList = addPriceBatchList?.OrderBy(t => t.SortCode)?.ToList();
                                priceModel.AddPriceBatchList2 = addPriceBatchList2?.OrderBy(t => t.SortCode)?.ToList();
                                priceModel.AddPriceBatchList11 = addPriceBatchList11?.OrderBy(t => t.SortCode)?.ToList();
                                priceModel.AddPriceBatchList12 = addPriceBatchList12?.OrderBy(t => t.SortCode)?.ToList();

                                priceModel.ShopSearchSetting = shopSettings?.FirstOrDefault(t => t.PriceAddId == item.PriceAddId);
                                // The default built here sets PriceAddMark and GoldWeightMark to
                                // 1, while the customer branch's default sets both to 0.
                                // CustomerId is the current user's.
                                if (priceModel.ShopSearchSetting == null)
                                {
                                    priceModel.ShopSearchSetting = new ShopSearchSetting()
                                    {
                                        CustomerId = user.CustomerId,
                                        PriceAddId = priceModel.PriceAddId,
                                        MinGoldWeight = 0,
                                        MaxGoldWeight = 0,
                                        EnabledMark = 1,
                                        PriceAddMark = 1,
                                        GoldWeightMark = 1,
                                        GoldWeightShopMark = 0,
                                    };
                                }
                                // As in the customer branch, a setting without a CustomerId is
                                // stamped with this customer and its search id is cleared.
                                if (priceModel.ShopSearchSetting.CustomerId.IsEmpty()) 
                                {
                                    priceModel.ShopSearchSetting.CustomerId = user.CustomerId;
                                    priceModel.ShopSearchSetting.CustomerShopSearchId = "";
                                }
                                clientAddPriceList.Add(priceModel);
                            }
                        }
                    }

                    var getDefalutGold = new List<ResGetGoldPrice>();
                    // A caller that already holds gold prices can pass them in to skip this
                    // lookup. The lookup goes through ZJCommonInfo using the current client field.
                    if (winGoldPrices == null)
                    {
                        getDefalutGold = new ZJCommonInfo(client).GetBaseGoldPrice().Data;
                    }
                    else
                    {
                        getDefalutGold = winGoldPrices;
                    }

                    foreach (var priceModel in clientAddPriceList)
                    {
                        // The price is picked where GoldName equals the base gold name derived
                        // from the scheme's PriceAddId. With no match, or no price list,
                        // BaseGoldPrice is null.
                        priceModel.BaseGoldPrice = getDefalutGold?.FirstOrDefault(t => t.GoldName == GoldNameHeper.GetBaseGoldName(priceModel.PriceAddId))?.Price.ToDecimal();
                        // The sale price is the scheme's unit-A gold price plus the base price, so
                        // 15 + 450 gives 465. A null BaseGoldPrice makes the sum null.
                        priceModel.UnitASalePrice = priceModel.GoldPriceUnitA + priceModel.BaseGoldPrice;
                    }


                    // Customer schemes come first, then common ones, each in lookup order.
                    res.ClientAddPriceList = clientAddPriceList;
                }
                result.Data = res;
            }
            catch (Exception ex)
            {
                // Details from ex are not passed on. The caller sees only this fixed code and
                // message.
                result.Code = EnumCode.服务报错;
                result.Msg = "数据获取出错！";
                result.Data = null;
            }
            return result;
        }
    } 
    }
