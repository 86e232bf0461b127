/*
 * Builds a customer's consumer-facing product category tree from price-mechanism entries and stock
 * counts, and caches it in Redis per customer. The method first verifies the caller into the
 * shared client field, then serves the cached list or rebuilds it. Entries are grouped by
 * CategoryId. Each group and each entry gets a stock total and a JSON SearchParam. Groups with
 * CategoryId 4 or zero stock are left out.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolService.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common.Help;
using Learun.Cache.Base;
using Learun.Util;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using TALBEREN.Application.ToolService;
using Newtonsoft.Json;

namespace TALBEREN.Application.ToolWcfService
{
	public partial class StoreDataV2 : IStoreDataV2
	{



		/// <summary>
		/// Returns the category list on the response; Costtime is filled whether the data came from
		/// cache, a rebuild or a caught exception.
		/// </summary>
		public ResListEntity<List<ProductCategorysOutput>> GetProductCategorysToC()
		{
            ResListEntity<List<ProductCategorysOutput>> res = new ResListEntity<List<ProductCategorysOutput>>();
            // A failed verification returns at once with the error copied in, before any timing or
            // cache access.
            client = new VerificationHelp().Verification2();
            if (client.Code != EnumCode.成功)
            {
                res.Error(client);
                return res;
            }
            Stopwatch timer = CommonHelper.TimerStart();
            try
            {
                // The key is scoped by customer, so a customer id of C1 gives a key ending in
                // ":C1".
                string key = "ToolWcfService_StoreDataV2_GetProductCategorysToC_:" + client.Data.CustomerId;
                List<ProductCategorysOutput> cacheList = redisCache.GetCache<List<ProductCategorysOutput>>(key);
                // A cached empty list counts as a miss, so it is rebuilt instead of served.
                if (cacheList != null && cacheList.Count > 0)
                {
                    res.Data = cacheList;
                }
                else
                {
                    // 判断客户是否是四改三的客户
                    bool isFour9ToThree9Mark = new ZJCommonInfo(client).GetCustomerRoleMark(new ReqCustomerRole
                    {
                        ChannelId = "Four9ToThree9Mark"
                    }, null).Data.ToBool();
                    ProductSearch search = new ProductSearch()
                    {
                        CustomerId = client.Data?.CustomerId,
                        MainStoneMark = 2,
                    };
                    StoreBaseEntity storeBase = new StoreBaseEntity()
                    {
                        AppId = client.AppId,
                    };
                    // Stock counts are fetched once and reused for every group total and every
                    // entry total below.
                    var stockNums = new DataCenterV3().GetProductStockNums(search, storeBase);
                    var mode = this.priceMechanismCenter.GetMode(client.Data.CustomerId, false);
                    // Only entries with PriceNameMark 1 are kept; when the role-mark flag is true,
                    // one fixed PriceAddId is also excluded.
                    var list = priceMechanismCenter.GetProductCategorysToC(mode?.ShopGoldPriceV2SetId)
                        .Where(n => n.PriceNameMark == 1)
                        .WhereIF(isFour9ToThree9Mark, n => n.PriceAddId != "ab71decb-957c-472f-a16a-99bc3a07b641")
                        .ToList();
                    // In group 0, entries whose BuyCategoryName equals either of the two fixed
                    // names move to FixedList, and the rest stay in BuyCategoryList. Other groups
                    // keep every entry and get a null FixedList. Inventory matches PriceAddId
                    // without regard to case: a group with ids A and B and stock rows A:3, b:2 and
                    // C:5 gives 5. Only group 3 puts its id list into SearchParam.
                    res.Data = list?.GroupBy(n => n.CategoryId)
                        .Select(n => new ProductCategorysOutput()
                        {
                            CategoryId = n.Key,
                            CategoryName = n.Key == 0 ? "黄金产品" : n.Key == 1 ? "钻石首饰" : n.Key == 3 ? "综合" : n.Key == 4 ? "配套" : "",
                            BuyCategoryList = n.Key == 0 ? n.ToList()
                                .Where(m => m.BuyCategoryName != "摆件")
                                .Where(m => m.BuyCategoryName != "礼品")
                                .ToList() : n.ToList(),
                            FixedList = n.Key == 0 ? n.ToList()
                                .Where(m => m.BuyCategoryName == "摆件" || m.BuyCategoryName == "礼品")
                                .ToList() : null,
                            Inventory = stockNums.Where(m => n.ToList().Select(y => y.PriceAddId.ToUpper()).Contains(m.PriceAddId?.ToUpper())).Sum(m => m.Nums),
                            SearchParam = new { n.Key, IsDiff = n.Key == 3 ? n.ToList().Select(m => m.PriceAddId).ToList() : null }.ToJson()
                        })
                        .Where(n => n.CategoryId != 4)
                        .Where(n => n.Inventory > 0)
                        .ToList();
                    // Each entry's stock is summed separately, and its SearchParam targets that
                    // entry's single PriceAddId. GoldTypeItemId is null when GoldTypeIdMark is 1.
                    foreach (var item in res.Data)
                    {
                        if (item.BuyCategoryList.IsNotEmpty())
                        {
                            foreach (var buyCategory in item?.BuyCategoryList)
                            {
                                buyCategory.Inventory = stockNums.Where(m => buyCategory.PriceAddId.ToUpper() == m.PriceAddId?.ToUpper()).Sum(n => n.Nums);
                                buyCategory.SearchParam = new
                                {
                                    PriceAddId = new List<string> { buyCategory.PriceAddId },
                                    GoldTypeItemId = buyCategory.GoldTypeIdMark == 1 ? null : new List<string> { EnumSearchKey.GoldTypeItemId },
                                    CategoryId = item.CategoryId,
                                }.ToJson();

                                // One fixed PriceAddId gets JumpType 1 and DataType 3, in any
                                // category.
                                if (buyCategory.PriceAddId == "a72a9fa3-784a-4a15-b60f-7198bd514d96")
                                {
                                    buyCategory.JumpType = 1;
                                    buyCategory.DataType = 3;
                                }
                                // The rename applies only when this PriceAddId appears in category
                                // 3.
                                if (item.CategoryId == 3 && buyCategory.PriceAddId == "6ee8d471-0f21-4f6d-b040-4a16bfca85bf")
                                {
                                    buyCategory.BuyCategoryName = "爆款";
                                }
                            }
                        }

                        // FixedList entries get the same stock and SearchParam treatment, without
                        // the overrides above.
                        if (item.FixedList.IsNotEmpty())
                        {
                            foreach (var buyCategory in item?.FixedList)
                            {
                                buyCategory.Inventory = stockNums.Where(m => buyCategory.PriceAddId.ToUpper() == m.PriceAddId?.ToUpper()).Sum(n => n.Nums);
                                buyCategory.SearchParam = new
                                {
                                    PriceAddId = new List<string> { buyCategory.PriceAddId },
                                    GoldTypeItemId = buyCategory.GoldTypeIdMark == 1 ? null : new List<string> { EnumSearchKey.GoldTypeItemId },
                                    CategoryId = item.CategoryId,
                                }.ToJson();
                            }
                        }
                    }

                    // The expiry is LongDataExpireTime minutes from now; an empty result is still
                    // written but is rebuilt on the next read.
                    redisCache.WriteCache(res.Data, key, DateTime.Now.AddMinutes(ZJDataInfoV2.LongDataExpireTime));
                }
            }
            catch (Exception ex)
            {
                // Errors are recorded with the current method's name instead of being thrown.
                res.Error(ex, MethodBase.GetCurrentMethod().Name);
            }
            res.Costtime = CommonHelper.TimerEnd(timer);
            return res;
        }
	}
}
