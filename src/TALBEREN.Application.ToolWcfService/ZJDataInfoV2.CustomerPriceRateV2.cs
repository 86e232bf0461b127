/*
 * Builds a customer's gold markup settings. It resolves the caller's client, loads the customer's
 * add-price rules with CategoryId 3, and attaches each rule's batches sorted by SortCode. It also
 * gives each rule a business-scope setting and fills its base gold price and unit sale price. The
 * Client argument overwrites the instance's client field, which both TjCommon.GetUser and the
 * ZJCommonInfo price lookup then read. Any exception inside the try block is turned into an error
 * result with null Data instead of being thrown.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Util;
using Learun.Util.Common;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TALBEREN.Application.ToolWcfService
{
    /// <summary>
    /// 新的一版基础数据接口
    /// </summary>
    public partial class ZJDataInfoV2
    {

        #region 会员金料加价
        /// <summary>
        /// All arguments are optional. Passing winGoldPrices skips the gold price fetch, and
        /// passing Client replaces the stored client before the user lookup.
        /// </summary>
        public ResEntity<ResCustomerPriceRate> GetCustomerPriceRatev2(StoreBaseEntity data = null, List<ResGetGoldPrice> winGoldPrices = null, RequestHead<ClientEntity> Client = null)
        {
            ResEntity<ResCustomerPriceRate> result = new ResEntity<ResCustomerPriceRate>().Create();

            // The replacement is kept on the instance, so later calls that omit Client reuse it.
            if (Client != null)
            {
                this.client = Client;
            }
            try
            {
                ClientEntity cliententity = TjCommon.GetUser(client);
                ResCustomerPriceRate model = new ResCustomerPriceRate();
                List<ClientAddPriceModel> clientAddPriceList = new List<ClientAddPriceModel>();
                //营业范围开关
                List<ShopSearchSetting> shopSearchSetting = GetShopSearchSetting();
                // With no user or an empty CustomerId, the result is still a success, carrying an
                // empty model whose ClientAddPriceList is never assigned.
                if (cliententity != null && cliententity.CustomerId.IsNotEmpty())
                {
                    List<ClientAddPriceEntity> ClientAddPrices = this.GetClientAddPrices(new ReqPriceAddModel() { CustomerId = cliententity.CustomerId });
                    // This deferred query is filtered again each time it is enumerated. That
                    // happens at both emptiness checks, at the id projection and in the loop.
                    var GoldBrokerage = ClientAddPrices.Where(t => t.CategoryId == 3);
                    if (GoldBrokerage.IsNotEmptyList())
                    {
                        var ids = GoldBrokerage?.Select(x => x.ClientAddPriceId).ToList();
                        // Batches for every matching rule are fetched in one call and then split
                        // per rule in memory.
                        var clientAddPriceBatches = GetClientAddPriceBatches(ids).ToHashSet();
                        if (GoldBrokerage.IsNotEmptyList())
                        {
                            ClientAddPriceModel clientAddPriceModel = new ClientAddPriceModel();
                            List<AddPriceBatchModel> addPriceBatchList2 = new List<AddPriceBatchModel>();
                            List<AddPriceBatchModel> addPriceBatchList = new List<AddPriceBatchModel>();
                            List<AddPriceBatchModel> addPriceBatchList11 = new List<AddPriceBatchModel>();
                            List<AddPriceBatchModel> addPriceBatchList12 = new List<AddPriceBatchModel>();
                            foreach (var item in GoldBrokerage)
                            {
                                // Fresh lists are made for each rule so that batches from one rule
                                // never appear in another rule's lists.
                                clientAddPriceModel = new ClientAddPriceModel();
                                addPriceBatchList2 = new List<AddPriceBatchModel>();
                                addPriceBatchList = new List<AddPriceBatchModel>();
                                addPriceBatchList11 = new List<AddPriceBatchModel>();
                                addPriceBatchList12 = new List<AddPriceBatchModel>();
                                CommonMethod.Mapper(item, ref clientAddPriceModel);
                                // An empty CustomMark or WorkFeeCategory defaults to 1.
                                clientAddPriceModel.CustomMark = clientAddPriceModel.CustomMark.IsEmpty() ? 1 : clientAddPriceModel.CustomMark;
                                clientAddPriceModel.WorkFeeCategory = clientAddPriceModel.WorkFeeCategory.IsEmpty() ? 1 : clientAddPriceModel.WorkFeeCategory;
                                var ClientAddPriceBatchs = clientAddPriceBatches.Where(t => t.ClientAddPriceId == item.ClientAddPriceId).ToList();
                                if (ClientAddPriceBatchs.IsNotEmptyList())
                                {
                                    foreach (var clientAddPriceBatch in ClientAddPriceBatchs)
                                    {
                                        AddPriceBatchModel priceBatchModel = new AddPriceBatchModel();
                                        CommonMethod.Mapper(clientAddPriceBatch, ref priceBatchModel);
                                        // Only AddPriceModel 2 splits batches. Categories 1 and 2
                                        // go to the main list and list 2, while 11 and 12 go to
                                        // their own lists. Any other category, or any batch under
                                        // another model, falls through to the main list. For
                                        // example, a category 2 batch under model 1 lands in
                                        // AddPriceBatchList.
                                        if (clientAddPriceModel.AddPriceModel == 2)
                                        {
                                            if (priceBatchModel.AddPriceCategory == 1)
                                            {
                                                addPriceBatchList.Add(priceBatchModel);
                                                continue;
                                            }
                                            else if (priceBatchModel.AddPriceCategory == 2)
                                            {
                                                addPriceBatchList2.Add(priceBatchModel);
                                                continue;
                                            }
                                            else if (priceBatchModel.AddPriceCategory == 11)
                                            {
                                                addPriceBatchList11.Add(priceBatchModel);
                                                continue;
                                            }
                                            else if (priceBatchModel.AddPriceCategory == 12)
                                            {
                                                addPriceBatchList12.Add(priceBatchModel);
                                                continue;
                                            }
                                        }
                                        addPriceBatchList.Add(priceBatchModel);
                                    }

                                }
                                // OrderBy is stable, so batches with equal SortCode keep the order
                                // in which they were fetched.
                                clientAddPriceModel.AddPriceBatchList = addPriceBatchList?.OrderBy(t => t.SortCode).ToList();
                                clientAddPriceModel.AddPriceBatchList2 = addPriceBatchList2?.OrderBy(t => t.SortCode).ToList();//工费
                                clientAddPriceModel.AddPriceBatchList11 = addPriceBatchList11?.OrderBy(t => t.SortCode).ToList();//铂金
                                clientAddPriceModel.AddPriceBatchList12 = addPriceBatchList12?.OrderBy(t => t.SortCode).ToList();//钻石
                                // The setting is matched on the source entity's PriceAddId, and
                                // the first match wins.
                                clientAddPriceModel.ShopSearchSetting = shopSearchSetting?.FirstOrDefault(t => t.PriceAddId == item.PriceAddId);
                                if (clientAddPriceModel.ShopSearchSetting == null)
                                {
                                    // With no matching setting, a default is used. It is enabled,
                                    // has a 0 to 0 gold weight range, turns price-add and
                                    // gold-weight marks on and turns the shop mark off.
                                    clientAddPriceModel.ShopSearchSetting = new ShopSearchSetting() { CustomerId = cliententity.CustomerId, PriceAddId = clientAddPriceModel.PriceAddId, MinGoldWeight = 0, MaxGoldWeight = 0, EnabledMark = 1, PriceAddMark = 1, GoldWeightMark = 1, GoldWeightShopMark = 0 };
                                }
                                // A matched setting without a CustomerId is changed in place
                                // inside shopSearchSetting. It is stamped with this customer, and
                                // its id is cleared to "".
                                if (clientAddPriceModel.ShopSearchSetting.CustomerId.IsEmpty())
                                {
                                    clientAddPriceModel.ShopSearchSetting.CustomerId = cliententity.CustomerId;
                                    clientAddPriceModel.ShopSearchSetting.CustomerShopSearchId = "";
                                }
                                clientAddPriceList.Add(clientAddPriceModel);
                            }

                        }
                    }
                    //获取金价
                    List<ResGetGoldPrice> goldPrice = new List<ResGetGoldPrice>();
                    if (winGoldPrices == null)
                    {
                        // If the fetched Data is null, the null-conditional lookup below leaves
                        // every BaseGoldPrice null.
                        goldPrice = (new ZJCommonInfo(this.client).GetBaseGoldPrice(null, null)).Data;
                    }
                    else
                    {
                        goldPrice = winGoldPrices;
                    }
                    //重新整理数据
                    foreach (var priceModel in clientAddPriceList)
                    {
                        //黄金基价
                        priceModel.BaseGoldPrice = goldPrice?.FirstOrDefault(t => t.GoldName == GoldNameHeper.GetBaseGoldName(priceModel.PriceAddId))?.Price.ToDecimal();
                        //银销售单位价
                        priceModel.UnitASalePrice = priceModel.GoldPriceUnitA + priceModel.BaseGoldPrice;
                    }
                    // Each BaseGoldPrice is the price whose GoldName equals the name GoldNameHeper
                    // derives from the rule's PriceAddId. UnitASalePrice adds GoldPriceUnitA to
                    // that nullable value, so it is null when no name matches. For example, 5 plus
                    // a base of 400 gives 405.
                    model.ClientAddPriceList = clientAddPriceList;

                }
                result.Data = model;
            }
            catch (Exception e)
            {
                // Exception details are discarded. Callers see only the error code and a fixed
                // message.
                result.Code = EnumCode.ERROR;
                result.Msg = "数据获取出错！";
                result.Data = null;
            }
            return result;
        }
        #endregion
    }
}
