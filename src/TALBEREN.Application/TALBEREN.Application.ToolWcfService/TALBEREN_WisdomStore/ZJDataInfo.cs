/*
 * Builds a customer's base-gold markup list for one request. It resolves the logged-in user, loads
 * that customer's markup records with category 3, and attaches each record's batch details split
 * by markup category. Each record then gets a shop search setting, either a matched one or a new
 * default, and finally its base gold price and unit-A sale price. A non-null Client replaces the
 * shared client field, which the user lookup and the gold-price lookup both read. Any exception
 * turns the response into a LogicError with null Data.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Cache.Factory;
using Learun.Util;
using Learun.Util.Common;
using Learun.Util.Operat;
using StackExchange.Redis;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.ServiceModel;

namespace TALBEREN.Application.ToolWcfService
{
    public partial class ZJDataInfo
    {
        /// <summary>
        /// 获取客户金价加点信息列表
        /// </summary>
        /// <param name="data">基础数据传输空实体</param>
        /// <param name="Client">基础客户端传输实体</param>
        /// <returns></returns>
        public ResEntity<ResCustomerPriceRate> GetCustomerPriceRatev2(StoreBaseEntity data = null, List<ResGetGoldPrice> winGoldPrices = null, RequestHead<ClientEntity> Client = null)
        {
            // If the user is missing or has no CustomerId, Data stays an empty
            // ResCustomerPriceRate whose ClientAddPriceList is never assigned.
            var res = new ResEntity<ResCustomerPriceRate>().Create();
            if (Client != null)
            {
                // This writes the instance's shared client field, so the change persists for later
                // calls on this object.
                client = Client;
            }
            //获取登录信息
            try
            {

                var user = TjCommon.GetUser(client);
                #region 获取数据

                var result = new ResCustomerPriceRate();
                var priceModels = new List<ClientAddPriceModel>(); // 加点模型归组

                // 商家搜索配置，默认要有一个配置，当客户加点搜索配置没有时取默认值
                var shopSearchSettings = GetShopSearchSetting();  // 只取公司默认配置

                if (user != null && user.CustomerId.IsNotEmpty())
                {
                    //客户金价模型
                    var request = new ReqPriceAddModel
                    {
                        CustomerId = user.CustomerId
                    };
                    var customerPrice = GetClientAddPrices(request);
                    // Only markup records with CategoryId 3 go on; records in other categories are
                    // ignored by this method.
                    var baseGoldPrice = customerPrice.Where(t => t.CategoryId == 3); // 只取基础金价
                    if (baseGoldPrice.IsNotEmptyList())
                    {
                        // 获取加点明细
                        var clientAddPriceIds = baseGoldPrice?.Select(x => x.ClientAddPriceId).ToList();
                        var priceBatches = GetClientAddPriceBatches(clientAddPriceIds).ToHashSet();

                        if (baseGoldPrice.IsNotEmptyList())
                        {
                            ClientAddPriceModel addPrice = new ClientAddPriceModel(); // 加点
                            List<AddPriceBatchModel> retailBatches = new List<AddPriceBatchModel>();  // 零售加点明细
                            List<AddPriceBatchModel> recycleBatches = new List<AddPriceBatchModel>(); // 回收加点明细
                            List<AddPriceBatchModel> wholesaleBatches = new List<AddPriceBatchModel>();  // 批发加点明细
                            List<AddPriceBatchModel> materialBatches = new List<AddPriceBatchModel>();   // 物料加点明细
                            foreach (var item in baseGoldPrice)
                            {
                                // Fresh model and lists on each pass keep one record's batches
                                // from piling into the next record's lists or sharing its model
                                // object.
                                addPrice = new ClientAddPriceModel(); // 加点
                                retailBatches = new List<AddPriceBatchModel>();  // 零售加点明细
                                recycleBatches = new List<AddPriceBatchModel>(); // 回收加点明细
                                wholesaleBatches = new List<AddPriceBatchModel>();  // 批发加点明细
                                materialBatches = new List<AddPriceBatchModel>();   // 物料加点明细
                                CommonMethod.Mapper<ClientAddPriceModel, ClientAddPriceEntity>(item, ref addPrice);
                                addPrice.CustomMark = addPrice.CustomMark.IsEmpty() ? 1 : addPrice.CustomMark; // 默认为1 不然订单货品没有黄金加点
                                // An empty WorkFeeCategory also falls back to 1.
                                addPrice.WorkFeeCategory = addPrice.WorkFeeCategory.IsEmpty() ? 1 : addPrice.WorkFeeCategory;

                                var itemBatches = priceBatches.Where(t => t.ClientAddPriceId == item.ClientAddPriceId).ToList();
                                if (itemBatches.IsNotEmptyList())
                                {
                                    foreach (var it in itemBatches)
                                    {
                                        var batch = new AddPriceBatchModel();
                                        CommonMethod.Mapper<AddPriceBatchModel, ClientAddPriceBatchEntity>(it, ref batch);
                                        // 根据当前模式和加点类型转换加点明细
                                        if (addPrice.AddPriceModel == 2)
                                        {
                                            // Only in markup mode 2 are batches split by category:
                                            // 1 retail, 2 recycle, 11 wholesale, 12 material, and
                                            // any other code goes to retail. For example, a
                                            // category-11 batch lands in AddPriceBatchList11 under
                                            // mode 2 but in AddPriceBatchList under any other
                                            // mode.
                                            if (batch.AddPriceCategory == 1) // 零售
                                                retailBatches.Add(batch);
                                            else if (batch.AddPriceCategory == 2) // 回收
                                                recycleBatches.Add(batch);
                                            else if (batch.AddPriceCategory == 11) // 批发
                                                wholesaleBatches.Add(batch);
                                            else if (batch.AddPriceCategory == 12) // 物料
                                                materialBatches.Add(batch);
                                            else
                                                retailBatches.Add(batch);
                                        }
                                        else
                                            retailBatches.Add(batch); // 都类型，正常加点就是统一按零售加点来
                                    }
                                }

                                // Each list is sorted ascending by SortCode; a category with no
                                // batches yields an empty list, not null.
                                addPrice.AddPriceBatchList = retailBatches?.OrderBy(t => t.SortCode).ToList();
                                addPrice.AddPriceBatchList2 = recycleBatches?.OrderBy(t => t.SortCode).ToList();
                                addPrice.AddPriceBatchList11 = wholesaleBatches?.OrderBy(t => t.SortCode).ToList();
                                addPrice.AddPriceBatchList12 = materialBatches?.OrderBy(t => t.SortCode).ToList();

                                // The setting is matched on PriceAddId, and the first match wins.
                                addPrice.ShopSearchSetting = shopSearchSettings?.FirstOrDefault(t => t.PriceAddId == item.PriceAddId);

                                // With no matching setting, a default is built with weight limits
                                // of 0 and the enabled, markup and gold-weight flags set to 1.
                                if (addPrice.ShopSearchSetting == null)
                                    addPrice.ShopSearchSetting = new ShopSearchSetting { CustomerId = user.CustomerId, PriceAddId = addPrice.PriceAddId, MinGoldWeight = 0, MaxGoldWeight = 0, EnabledMark = 1, PriceAddMark = 1, GoldWeightMark = 1, GoldWeightShopMark = 0 };
                                if (addPrice.ShopSearchSetting.CustomerId.IsEmpty())
                                {
                                    addPrice.ShopSearchSetting.CustomerId = user.CustomerId; // 有可能是赋默认配置的值，如果给前端配置页查到数据后要设置客户ID和ID为空
                                    addPrice.ShopSearchSetting.CustomerShopSearchId = "";
                                }
                                priceModels.Add(addPrice);
                            }
                        }
                    }


                    var goldPrices = new List<ResGetGoldPrice>();
                    // A caller can pass gold prices to skip the lookup; only null triggers it. A
                    // non-null empty list is used as given, so every BaseGoldPrice ends up null.
                    if (winGoldPrices == null)
                    {
                        ZJCommonInfo zj = new ZJCommonInfo(client);
                        goldPrices = zj.GetBaseGoldPrice().Data;
                    }
                    else
                    {
                        goldPrices = winGoldPrices;
                    }
                    foreach (var priceModel in priceModels)
                    {
                        // The price is matched by a gold name derived from PriceAddId; with no
                        // match, BaseGoldPrice is null.
                        priceModel.BaseGoldPrice = goldPrices?.FirstOrDefault(t => t.GoldName == GoldNameHeper.GetBaseGoldName(priceModel.PriceAddId))?.Price.ToDecimal();
                        // The sale price is the unit-A markup plus the base price, e.g. 5 + 400 =
                        // 405; a null BaseGoldPrice makes the sum null.
                        priceModel.UnitASalePrice = priceModel.GoldPriceUnitA + priceModel.BaseGoldPrice;
                    }
                    result.ClientAddPriceList = priceModels;
                }
                res.Data = result;
                #endregion


            }
            catch (Exception)
            {
                // Failures from the user, markup, batch or gold-price lookups all end here.
                res.Code = EnumCode.LogicError;
                res.Msg = "数据获取出错！";
                res.Data = null;
            }
            return res;
        }

    }
}
