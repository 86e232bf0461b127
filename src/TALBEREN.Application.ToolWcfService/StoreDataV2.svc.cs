/*
 * Builds the home-page gold price response for the verified caller. The call verifies the caller
 * into the client field, loads retail prices for the customer's price mode and filters them, with
 * extra filtering for the simple role. It then works out each price from the base gold prices and
 * merges or reshapes certain pairs, and returns the result as the first group. A second, optional
 * group lists recycling service prices, taken from the customer's category-4 add-price list and
 * kept only where the shop search settings enable them.
 */
#pragma warning disable 1591

namespace TALBEREN.Application.ToolWcfService
{
    using TALBEREN.Application.ToolEntity;
    using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
    using TALBEREN.Application.ToolService.WisdomStoreWcfService;
    using TALBEREN.Application.ToolWcfService.Common.Help;
    using Learun.Util;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.ServiceModel;
    using TALBEREN.Application.ToolService;
    using Learun.Util.Common;

    /// <summary>
    /// 提供零售数据，类型：全部共6张表
    /// </summary>
    public partial class StoreDataV2 : IStoreDataV2
    {

        #region 首页
        /// <summary>
        /// 首页-获取金价
        /// </summary>
        public ResListEntity<List<RealTimeGoldPriceRes>> GetRealTimeGoldPrice()
        {
            ResListEntity<List<RealTimeGoldPriceRes>> response = new ResListEntity<List<RealTimeGoldPriceRes>>();
            // The verification result goes into the class's client field, which the later helper
            // calls and customer id lookups read. On failure the error is copied into the response
            // and nothing else runs.
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.成功)
            {
                response.Error(client);
                return response;
            }
            // Timing starts only after verification succeeds, so a rejected call carries no
            // Costtime.
            var watch = CommonHelper.TimerStart();
            try
            {
                response.Data = new List<RealTimeGoldPriceRes>();
                List<string> goldTypeIdList = new List<string>() { "317be886-9185-4d69-91f2-eb27de00bd44", //投2350
                    "ab71decb-957c-472f-a16a-99bc3a07b641", //42二共口12350 
                    "61ebcd3f-1d85-4272-8c08-44293e6098c1", //42一共口12350
                    "d53bd4f9-04ca-441d-aaea-6e675f5eec3e", //42幸福工厂料12350
                    "3eeb217f-6024-4f9f-8fb7-1bdb46172c47", //10042万足铂工厂料12350数据
                    "76cb8774-8ae3-4b96-94fc-a2be142ac1eb", //384二共口
                };
                //足铂6
                List<string> fsq = new List<string>();
                fsq.Add("482b8931-0f1a-43a9-9aa0-b4e295a1878a");
                // Mode is null when the customer has no mode record, and it is passed on
                // unchanged.
                string mode = priceMechanismCenter.GetMode(client.Data.CustomerId)?.ShopGoldPriceV2SetId;
                // Only entries with PriceNameMark 1 are kept, and any with PriceAddMode 2 are
                // dropped.
                var list = priceMechanismCenter.GetRealTimeGoldPrice(mode, goldTypeIdList).Where(n => n.PriceNameMark == 1).Where(n => n.PriceAddMode != 2).ToList();
                //判断是否是简版
                bool isSimple = new ZJCommonInfo(client).GetCustomerRoleMark(new ReqCustomerRole() { ChannelId = "Four9ToThree9Mark" }).Data.ToBool();
                // When the role flag is true, this removes the second id of goldTypeIdList. For
                // the gold type id tested here, it keeps only the fourth and fifth ids of
                // goldTypeIdList. When the flag is false, the list passes through unchanged.
                list = list.WhereIF(isSimple, n => n.PriceAddId != "ab71decb-957c-472f-a16a-99bc3a07b641").WhereIF(isSimple, n => n.GoldTypeId != "93ba8aac-5f13-4d3c-8e41-448189de4f12" || n.PriceAddId == "3eeb217f-6024-4f9f-8fb7-1bdb46172c47"
                             || n.PriceAddId == "d53bd4f9-04ca-441d-aaea-6e675f5eec3e").ToList();
                var basePrice = new ZJCommonInfo(client).GetBaseGoldPrice().Data;

                foreach (var item in list)
                {
                    // The base price is matched by GoldName against the item's GoldTypePriceBase.
                    var price = basePrice.Where(n => n.GoldName == item.GoldTypePriceBase).Select(n => n.Price).FirstOrDefault();
                    // Category 1 adds the unit to the base, for example base 400 plus unit 12
                    // gives 412. Any other category uses the unit as the whole price.
                    if (item.GoldPriceCategory == 1)//底价+
                    {
                        item.GoldPrice = (decimal)price + item.GoldPriceUnit;
                    }
                    else
                    {
                        item.GoldPrice = item.GoldPriceUnit;
                    }
                }

                //现金价
                var xjj = list.Where(n => n.PriceAddId == "3eeb217f-6024-4f9f-8fb7-1bdb46172c47").Where(n => n.GoldTypeId == "482b8931-0f1a-43a9-9aa0-b4e295a1878a").FirstOrDefault();
                //幸福足铂
                var xfzb = list.Where(n => n.PriceAddId == "d53bd4f9-04ca-441d-aaea-6e675f5eec3e").Where(n => n.GoldTypeId == "482b8931-0f1a-43a9-9aa0-b4e295a1878a").FirstOrDefault();
                // When the fifth-id and fourth-id entries for the same gold type both exist with
                // equal prices, one combined entry is appended and both originals are removed.
                // Unequal or missing entries stay as they are.
                if (xjj != null && xfzb != null)
                {
                    if (xjj?.GoldPrice == xfzb?.GoldPrice)
                    {
                        list.Add(new RealTimeGoldPriceOutput() { PriceAddName = "足铂999", GoldPrice = xjj?.GoldPrice ?? default(decimal) });
                        list.Remove(xjj);
                        list.Remove(xfzb);
                    }
                }


                //更新现金价
                var xjjList = list.Where(n => n.PriceAddId == "3eeb217f-6024-4f9f-8fb7-1bdb46172c47").Where(n => n.GoldTypeId != "482b8931-0f1a-43a9-9aa0-b4e295a1878a").ToList();
                // This runs only when there is exactly one fifth-id entry for other gold types.
                // That entry is copied into a new object with GoldTypeId cleared and put at the
                // end in its place. With zero or several entries nothing changes.
                if (xjjList.Count == 1)
                {
                    var item = xjjList.FirstOrDefault();
                    var newItem = new RealTimeGoldPriceOutput();
                    CommonMethod.Mapper<RealTimeGoldPriceOutput, RealTimeGoldPriceOutput>(item, ref newItem);
                    newItem.GoldTypeId = null;
                    list.Remove(item);
                    list.Add(newItem);
                }
                //工艺金条和不分类投2350
                var ygItem = list.Where(n => n.PriceAddId == "d53bd4f9-04ca-441d-aaea-6e675f5eec3e").Where(n => n.GoldTypeId == "757a4843-cb4e-4790-ad3e-df9bc762fce9").FirstOrDefault();
                var tjItem = list.Where(n => n.PriceAddId == "d53bd4f9-04ca-441d-aaea-6e675f5eec3e").Where(n => n.GoldTypeId == "93ba8aac-5f13-4d3c-8e41-448189de4f12").FirstOrDefault();
                // This is the same merge for two gold types under the fourth id: equal prices
                // collapse into one appended entry.
                if (ygItem != null && tjItem != null)
                {
                    if (ygItem?.GoldPrice == tjItem?.GoldPrice)
                    {
                        list.Add(new RealTimeGoldPriceOutput() { PriceAddName = "工艺金条", GoldPrice = ygItem?.GoldPrice ?? default(decimal) });
                        list.Remove(ygItem);
                        list.Remove(tjItem);
                    }
                }

                // All filtered and merged retail entries form the first group, with sort code 1.
                response.Data.Add(new RealTimeGoldPriceRes()
                {
                    Title = "零售金价",
                    Icon = "icon-qiandaizi-xianxing",
                    SortCode = 1,
                    Datas = list
                });

                // Shop settings are looked up by the customer id, which is null if client.Data is
                // null.
                var fuwuList = new DataCenter().GetShopSearchSetting(new { CustomerId = client.Data?.CustomerId }.ToJson());
                var priceListRes = new ZJDataInfoV2(client).GetCustomerPriceAddList(new ReqPriceAddModel() { CategoryId = 4 }, client);
                if (priceListRes.Code == EnumCode.成功 && priceListRes.Data != null)
                {
                    // Only category-4 settings with both GoldPriceMark and PriceAddMark set to 1
                    // qualify.
                    var oneHunder = fuwuList.Where(t => t.CategoryId == 4 && t.GoldPriceMark == 1 && t.PriceAddMark == 1).ToList();
                    var alist = priceListRes.Data.ClientAddPriceList;
                    if (alist.IsNotEmptyList())
                    {
                        List<RealTimeGoldPriceOutput> addPriceList = new List<RealTimeGoldPriceOutput>();
                        foreach (var item in alist)
                        {
                            // Add-prices without a qualifying setting of the same PriceAddId are
                            // skipped.
                            if (oneHunder.Where(t => t.PriceAddId == item.PriceAddId).Count() == 0)
                            {
                                continue;
                            }
                            // Only add-price categories 1 and 3 go on.
                            if (item.AddPriceCategory != 1 && item.AddPriceCategory != 3)
                            {
                                continue;
                            }
                            // Category 1 takes UnitASalePrice, and any other category takes
                            // GoldPriceUnitB. The value is rounded to two places away from zero,
                            // for example 12.3456 becomes 12.35.
                            RealTimeGoldPriceOutput add = new RealTimeGoldPriceOutput()
                            {
                                PriceAddName = item.PriceAddName,
                                GoldPrice = Math.Round((item.GoldPriceCategory == 1 ? item.UnitASalePrice : item.GoldPriceUnitB).ToDouble(), 2, MidpointRounding.AwayFromZero).ToDecimal(),
                            };
                            addPriceList.Add(add);
                        }
                        // The recycling group is added only when at least one entry passed, so a
                        // response may hold just the retail group.
                        if (addPriceList.IsNotEmptyList())
                        {
                            response.Data.Add(new RealTimeGoldPriceRes()
                            {
                                Title = "回收服务",
                                Icon = "icon-new_Transaction",
                                SortCode = 2,
                                Datas = addPriceList
                            });
                        }
                    }
                }

                response.Msg = "操作成功";
                response.Costtime = CommonHelper.TimerEnd(watch);
                return response;
            }
            catch (Exception ex)
            {
                // Exceptions go back up to the caller, and no error response is built here.
                throw ex;
            }
        }
        #endregion
    }
}

#pragma warning restore 1591
