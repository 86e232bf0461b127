/*
 * Builds the list of price mark-up configurations for the customer tied to the request's client
 * and returns it wrapped in a ResEntity. Customer-specific mark-ups with CategoryId 3 come first.
 * They are followed by common mark-ups whose search settings carry no customer id. Each
 * configuration gets its batches split into four SortCode-ordered lists, a search setting (found
 * or defaulted), and a base gold price plus unit sale price. Gold prices come from the caller when
 * supplied, otherwise from ZJCommonInfo, and any exception turns into an error code with null
 * Data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Learun.Util;
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
namespace TALBEREN.Application.ToolWcfService;
public partial class ZJDataInfo
{
    /// <summary>
    /// Passing winGoldPrices lets a caller that already holds gold prices skip a fetch; Client,
    /// when given, replaces the header used to resolve the user.
    /// </summary>
    public ResEntity<ResCustomerPriceRate> GetCustomerPriceRate(StoreBaseEntity? data = null, List<ResGetGoldPrice>? winGoldPrices = null, RequestHead<ClientEntity>? Client = null)
    {
        var return_info = new ResEntity<ResCustomerPriceRate>().Create();
        if (Client != null)
        {
            // Overwrites the client member, so the user lookup and the ZJCommonInfo call below
            // both use the passed header.
            client = Client;
        }
        try
        {
            // When no user resolves or it has no CustomerId, the whole body is skipped and Data is
            // an empty ResCustomerPriceRate rather than null.
            var user = TjCommon.GetUser(client);
            var res = new ResCustomerPriceRate();
            var priceRateList = new List<ClientAddPriceModel>();
            var shopSearchSetting = GetShopSearchSetting();
            if (user != null && user.CustomerId.IsNotEmpty())
            {
                #region 用户的加价配置
                var list = GetClientAddPrices(new ReqPriceAddModel
                {
                    CustomerId = user.CustomerId
                });
                // Only records with CategoryId 3 become customer-specific configurations; other
                // categories from the same customer are ignored here.
                var listAddPrice = list.Where(t => t.CategoryId == 3);
                if (listAddPrice.IsNotEmptyList())
                {
                    var listIds = listAddPrice?.Select(x => x.ClientAddPriceId).ToList();
                    // All batches for every selected configuration are fetched in one call and
                    // then filtered per configuration below.
                    var batchs = GetClientAddPriceBatches(listIds).ToHashSet();
                    if (listAddPrice.IsNotEmptyList())
                    {
                        var priceModel = new ClientAddPriceModel();
                        var ld = new List<AddPriceBatchModel>();
                        var LLD = new List<AddPriceBatchModel>();
                        var QTBatch = new List<AddPriceBatchModel>();
                        var AllSaleBatch = new List<AddPriceBatchModel>();
                        foreach (var item in listAddPrice)
                        {
                            // Fresh lists per configuration are required; reusing them would make
                            // every configuration share and accumulate the same batch objects.
                            priceModel = new ClientAddPriceModel();
                            ld = new List<AddPriceBatchModel>();
                            LLD = new List<AddPriceBatchModel>();
                            QTBatch = new List<AddPriceBatchModel>();
                            AllSaleBatch = new List<AddPriceBatchModel>();
                            item.Mapper(out priceModel);
                            // Empty CustomMark and WorkFeeCategory fall back to 1.
                            priceModel.CustomMark = priceModel.CustomMark.IsEmpty() ? 1 : priceModel.CustomMark;
                            priceModel.WorkFeeCategory = priceModel.WorkFeeCategory.IsEmpty() ? 1 : priceModel.WorkFeeCategory;
                            // Batches belong to a customer configuration through ClientAddPriceId.
                            var itemBatch = batchs.Where(t => t.ClientAddPriceId == item.ClientAddPriceId).ToList();
                            if (itemBatch.IsNotEmptyList())
                            {
                                foreach (var items in itemBatch)
                                {
                                    var batch = new AddPriceBatchModel();
                                    items.Mapper(out batch);
                                    // Only AddPriceModel 2 splits batches by category. Any other
                                    // model puts every batch into the first list. Example: under
                                    // model 2 a batch with category 11 goes to QTBatch, while
                                    // category 5 falls through to ld.
                                    if (priceModel.AddPriceModel == 2)
                                    {
                                        if (batch.AddPriceCategory == 1)
                                        {
                                            ld.Add(batch);
                                        }
                                        else if (batch.AddPriceCategory == 2)
                                        {
                                            LLD.Add(batch);
                                        }
                                        else if (batch.AddPriceCategory == 11)
                                        {
                                            QTBatch.Add(batch);
                                        }
                                        else if (batch.AddPriceCategory == 12)
                                        {
                                            AllSaleBatch.Add(batch);
                                        }
                                        else
                                        {
                                            ld.Add(batch);
                                        }
                                    }
                                    else
                                    {
                                        ld.Add(batch);
                                    }
                                }
                            }
                            #region 批发加价详情
                            // Each list is ordered by SortCode before it is attached. The four
                            // lists map to AddPriceBatchList, 2, 11 and 12 after their categories.
                            priceModel.AddPriceBatchList = ld?.OrderBy(t => t.SortCode).ToList();
                            priceModel.AddPriceBatchList2 = LLD?.OrderBy(t => t.SortCode).ToList();
                            priceModel.AddPriceBatchList11 = QTBatch?.OrderBy(t => t.SortCode).ToList();
                            priceModel.AddPriceBatchList12 = AllSaleBatch?.OrderBy(t => t.SortCode).ToList();
                            #endregion

                            // The first search setting with the same PriceAddId wins.
                            priceModel.ShopSearchSetting = shopSearchSetting?.FirstOrDefault(t => t.PriceAddId == item.PriceAddId);
                            if (priceModel.ShopSearchSetting == null)
                            {
                                // For a customer configuration with no matching setting, the
                                // default is enabled but has PriceAddMark and GoldWeightMark 0,
                                // unlike the automatic defaults further down.
                                priceModel.ShopSearchSetting = new ShopSearchSetting
                                {
                                    CustomerId = user.CustomerId,
                                    PriceAddId = priceModel.PriceAddId,
                                    MinGoldWeight = 0M,
                                    MaxGoldWeight = 0M,
                                    EnabledMark = 1,
                                    PriceAddMark = 0,
                                    GoldWeightMark = 0,
                                    GoldWeightShopMark = 0
                                };
                            }
                            // A shared setting without a customer id is stamped with this user's
                            // id and an empty CustomerShopSearchId, so the returned setting always
                            // carries the customer.
                            if (priceModel.ShopSearchSetting.CustomerId.IsEmpty())
                            {
                                priceModel.ShopSearchSetting.CustomerId = user.CustomerId;
                                priceModel.ShopSearchSetting.CustomerShopSearchId = "";
                            }
                            // Customer configurations are appended first, in the order the mark-up
                            // query returned them.
                            priceRateList.Add(priceModel);
                        }
                    }

                }
                #endregion
                #region 自动赠送加价配置
                // Settings with an empty CustomerId name the common mark-ups that every customer
                // receives automatically. Their PriceAddIds select which common configurations are
                // added.
                var noadds = shopSearchSetting.Where(t => t.CustomerId.IsEmpty()).Select(t => t.PriceAddId).ToList();
                if (noadds.IsNotEmptyList())
                {
                    var newAddList = GetCommonPriceAdds(noadds);
                    var newParents = newAddList?.Select(x => x.PriceAddId).ToList();
                    var newPriceAdds = GetCommonPriceSonAdds(newParents).ToHashSet();
                    // If none of the common parents has any child entry, no automatic
                    // configuration is added at all, even when parents were found.
                    if (newPriceAdds.IsNotEmptyList())
                    {
                        var priceModel = new ClientAddPriceModel();
                        var ld = new List<AddPriceBatchModel>();
                        var LLD = new List<AddPriceBatchModel>();
                        var QTBatch = new List<AddPriceBatchModel>();
                        var AllSaleBatch = new List<AddPriceBatchModel>();
                        // Iteration runs over the parents, so once any child exists, a parent
                        // without children is still added with four empty batch lists.
                        foreach (var item in newAddList)
                        {
                            priceModel = new ClientAddPriceModel();
                            item.Mapper(out priceModel);
                            // The common mark-up's default model and category stand in for
                            // customer choices. GoldPriceCategory falls back to 1 when null,
                            // AccessoryAddPrice is fixed at 2 and GroupGoldWeight at 0.
                            priceModel.AddPriceModel = item.DefaultModel;
                            priceModel.AddPriceCategory = item.DefaultCateogry;
                            priceModel.GoldPriceCategory = item.GoldPriceCategory ?? 1;
                            priceModel.AccessoryAddPrice = 2;
                            priceModel.GroupGoldWeight = 0;
                            ld = new List<AddPriceBatchModel>();
                            LLD = new List<AddPriceBatchModel>();
                            QTBatch = new List<AddPriceBatchModel>();
                            AllSaleBatch = new List<AddPriceBatchModel>();
                            // Child entries link to their parent by PriceAddId rather than
                            // ClientAddPriceId.
                            var itemBatch = newPriceAdds.Where(t => t.PriceAddId == item.PriceAddId).ToList();
                            if (itemBatch.IsNotEmptyList())
                            {
                                foreach (var items in itemBatch)
                                {
                                    var batch = new AddPriceBatchModel();
                                    items.Mapper(out batch);
                                    // Same split as for customer configurations, driven by the
                                    // DefaultModel copied above.
                                    if (priceModel.AddPriceModel == 2)
                                    {
                                        if (batch.AddPriceCategory == 1)
                                        {
                                            ld.Add(batch);
                                        }
                                        else if (batch.AddPriceCategory == 2)
                                        {
                                            LLD.Add(batch);
                                        }
                                        else if (batch.AddPriceCategory == 11)
                                        {
                                            QTBatch.Add(batch);
                                        }
                                        else if (batch.AddPriceCategory == 12)
                                        {
                                            AllSaleBatch.Add(batch);
                                        }
                                        else
                                        {
                                            ld.Add(batch);
                                        }
                                    }
                                    else
                                    {
                                        ld.Add(batch);
                                    }
                                }
                            }
                            #region 批发加价详情
                            priceModel.AddPriceBatchList = ld?.OrderBy(t => t.SortCode).ToList();
                            priceModel.AddPriceBatchList2 = LLD?.OrderBy(t => t.SortCode).ToList();
                            priceModel.AddPriceBatchList11 = QTBatch?.OrderBy(t => t.SortCode).ToList();
                            priceModel.AddPriceBatchList12 = AllSaleBatch?.OrderBy(t => t.SortCode).ToList();
                            #endregion

                            priceModel.ShopSearchSetting = shopSearchSetting?.FirstOrDefault(t => t.PriceAddId == item.PriceAddId);
                            if (priceModel.ShopSearchSetting == null)
                            {
                                // Automatic defaults turn PriceAddMark and GoldWeightMark on (1)
                                // where the customer branch leaves them at 0.
                                priceModel.ShopSearchSetting = new ShopSearchSetting
                                {
                                    CustomerId = user.CustomerId,
                                    PriceAddId = priceModel.PriceAddId,
                                    MinGoldWeight = 0M,
                                    MaxGoldWeight = 0M,
                                    EnabledMark = 1,
                                    PriceAddMark = 1,
                                    GoldWeightMark = 1,
                                    GoldWeightShopMark = 0
                                };
                            }
                            if (priceModel.ShopSearchSetting.CustomerId.IsEmpty())
                            {
                                priceModel.ShopSearchSetting.CustomerId = user.CustomerId;
                                priceModel.ShopSearchSetting.CustomerShopSearchId = "";
                            }
                            // Automatic configurations follow all customer ones in the result
                            // list.
                            priceRateList.Add(priceModel);
                        }
                    }
                }
                #endregion
                #region 黄金价格
                var goldNewPrice = new List<ResGetGoldPrice>();
                // Gold prices are obtained once and shared by every configuration. The fetch goes
                // through ZJCommonInfo built from the current client.
                if (winGoldPrices == null)
                    goldNewPrice = new ZJCommonInfo(client).GetBaseGoldPrice().Data;
                else
                    goldNewPrice = winGoldPrices;
                foreach (var priceModel in priceRateList)
                {
                    // The gold entry is matched by the name GoldNameHeper.GetBaseGoldName returns
                    // for the configuration's PriceAddId, and the first match wins. With no match,
                    // BaseGoldPrice is null.
                    priceModel.BaseGoldPrice = goldNewPrice?.FirstOrDefault(t => t.GoldName == GoldNameHeper.GetBaseGoldName(priceModel.PriceAddId))?.Price.ToDecimal();
                    // Lifted decimal addition: GoldPriceUnitA 10 plus BaseGoldPrice 450 gives 460,
                    // but a null BaseGoldPrice makes UnitASalePrice null too.
                    priceModel.UnitASalePrice = priceModel.GoldPriceUnitA + priceModel.BaseGoldPrice;
                }
                #endregion
                // The list is attached only inside the user branch, so an unresolved user leaves
                // ClientAddPriceList at its default.
                res.ClientAddPriceList = priceRateList;
            }
            return_info.Data = res;
        }
        catch (Exception)
        {
            // Any failure in lookup, mapping or pricing is reported as ERRPARAM with a fixed
            // message. Data is nulled, so callers must check Code rather than expect partial
            // results.
            return_info.Code = EnumCode.ERRPARAM;
            return_info.Msg = "数据获取出错！";
            return_info.Data = null;
        }
        return return_info;
    }
}
