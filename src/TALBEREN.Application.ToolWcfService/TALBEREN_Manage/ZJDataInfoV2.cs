/*
 * Builds the markup settings a store customer sees for one price category, and supplies the shared
 * list of default markup types behind them. GetCustomerPriceAddList finds the customer from the
 * request head and fetches current base gold prices. With no customer it lists the default markup
 * types; otherwise it lists the customer's saved settings, then any default types the customer has
 * not configured. GetCommonPriceAdds serves those default types to both paths, from the web cache
 * or from the data layer. Both methods replace the instance's client field when a request head is
 * passed, so later calls on the same instance use it.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Cache.Base;
using Learun.Util;
using Learun.Util.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TALBEREN.Application.ToolWcfService
{
    /// <summary>
    /// 版 本 (v2)开发公共类库
    /// </summary>
    public partial class ZJDataInfoV2
    {
        #region 客户门店价格加价模块

        /// <summary>
        /// Returns the markup rows for one category, each with a base gold price and a derived
        /// per-gram sale price. Errors are caught and reported on the result, not thrown.
        /// </summary>
        public ResEntity<ResCustomerPriceRate> GetCustomerPriceAddList(ReqPriceAddModel data = null, RequestHead<ClientEntity> Client = null)
        {
            var result = new ResEntity<ResCustomerPriceRate>().Create();
            // Overwrites the shared client field, so TjCommon and ZJCommonInfo below act for this
            // request's caller.
            if (Client != null) { client = Client; }
            try
            {
                var user = TjCommon.GetUser(client);
                // A customer bound to the logged-in user wins over one supplied in the request;
                // the request value is used only when the user has none.
                var customerId = user.CustomerId.IsEmpty() ? data?.CustomerId : user?.CustomerId;
                // With no request body the category defaults to 3.
                if (data.IsEmpty())
                {
                    data = new ReqPriceAddModel();
                    data.CategoryId = 3;
                }
                // The resolved id is written back, so the data serialized in the catch shows the
                // id actually used.
                data.CustomerId = customerId;

                var ret = new ResCustomerPriceRate();
                List<ClientAddPriceModel> ClientAddPriceList = new List<ClientAddPriceModel>();
                List<ResGetGoldPrice> prices = null;
                var ToolLocalService = new ZJCommonInfo(client);
                prices = ToolLocalService.GetBaseGoldPrice().Data;
                var StoreClientAddPriceBll = new StoreClientAddPriceBLL();
                var StoreCommonPriceAddBLL = new StoreCommonPriceAddBLL();
                // When this role mark is set, entries of type PriceAddId9999 are skipped in every
                // loop below.
                var IsMark = ToolLocalService.GetCustomerRoleMark(new ReqCustomerRole() { ChannelId = "Four9ToThree9Mark" }).Data.ToBool();
                // Without a customer, only the default markup types are listed, each labelled as
                // not yet set.
                if (customerId.IsEmpty())
                {
                    var priceadds = GetCommonPriceAdds()
                       ?.Where(t => t.CategoryId == data.CategoryId)
                       ?.OrderBy(t => t.SortCode);
                    if (priceadds != null && priceadds.Count() > 0)
                    {
                        foreach (var item in priceadds)
                        {
                            if (IsMark && item.PriceAddId == EnumPriceAddId.PriceAddId9999)
                            {
                                continue;
                            }
                            var ClientAddPrice = new ClientAddPriceModel();
                            CommonMethod.Mapper<ClientAddPriceModel, CommonPriceAddEntity>(item, ref ClientAddPrice);
                            ClientAddPrice.AddPriceModel = item.DefaultModel;
                            ClientAddPrice.AddPriceCategory = item.DefaultCateogry;
                            // The base price is matched by the gold name derived from PriceAddId.
                            // When no price has that name, BaseGoldPrice stays null, and by
                            // nullable arithmetic so does UnitASalePrice.
                            ClientAddPrice.BaseGoldPrice = prices.FirstOrDefault(t => t.GoldName == GoldNameHeper.GetBaseGoldName(item.PriceAddId))?.Price.ToDecimal();
                            ClientAddPrice.UnitASalePrice = ClientAddPrice.BaseGoldPrice + ClientAddPrice.GoldPriceUnitA;
                            // Category 4 subtracts the per-gram amount instead of adding it. With
                            // base 400 and GoldPriceUnitA 15, category 3 gives 415 and category 4
                            // gives 385.
                            if (item.CategoryId == 4)
                            {
                                ClientAddPrice.UnitASalePrice = ClientAddPrice.BaseGoldPrice - ClientAddPrice.GoldPriceUnitA;
                            }
                            ClientAddPrice.CategoryId = item.CategoryId;
                            ClientAddPrice.DefaultValue = "请设置";
                            ClientAddPriceList.Add(ClientAddPrice);
                        }
                        ret.ClientAddPriceList = ClientAddPriceList.OrderBy(t => t.SortCode).ToList();
                    }
                    result.Data = ret;
                }
                else
                {
                    // Customer branch: the customer's saved settings for the category are mapped
                    // first, then the defaults it has not configured.
                    var clientAddPrice = GetClientAddPrices(new ReqPriceAddModel() { CustomerId = customerId })
                        .Where(t => t.CategoryId == data.CategoryId);
                    var CustomerPriceRate = new ClientAddPriceModel();
                    foreach (var item in clientAddPrice)
                    {
                        if (IsMark && item.PriceAddId == EnumPriceAddId.PriceAddId9999)
                        {
                            continue;
                        }
                        CommonMethod.Mapper<ClientAddPriceModel, ClientAddPriceEntity>(item, ref CustomerPriceRate);
                        CustomerPriceRate.BaseGoldPrice = prices.FirstOrDefault(t => t.GoldName == GoldNameHeper.GetBaseGoldName(item.PriceAddId))?.Price.ToDecimal();
                        CustomerPriceRate.UnitASalePrice = CustomerPriceRate.BaseGoldPrice + CustomerPriceRate.GoldPriceUnitA;
                        if (item.CategoryId == 4)
                        {
                            CustomerPriceRate.UnitASalePrice = CustomerPriceRate.BaseGoldPrice - CustomerPriceRate.GoldPriceUnitA;
                        }
                        // Sums up the setting. Fixed markup shows a per-gram price such as
                        // "￥415/g", taken from UnitASalePrice when the gold price follows the
                        // system price and from GoldPriceUnitB otherwise. Multiple markup and any
                        // other category show fixed labels.
                        CustomerPriceRate.DefaultValue = CustomerPriceRate.AddPriceCategory == (int)EnumPriceAdd.FixedPriceMarkup ? "￥" + (CustomerPriceRate.GoldPriceCategory == (int)EnumGoldPrice.SystemPrice ? CustomerPriceRate.UnitASalePrice : CustomerPriceRate.GoldPriceUnitB.ToDecimal()).ToString() + "/g" : CustomerPriceRate.AddPriceCategory == (int)EnumPriceAdd.MultipleMarkup ? "倍率加价" : "混合加价";
                        ClientAddPriceList.Add(CustomerPriceRate);
                        // A fresh object is needed after each add. Mapping into the same instance
                        // again would make every list entry one object, all showing the last row.
                        CustomerPriceRate = new ClientAddPriceModel();
                    }

                    // The PriceAddIds already configured are passed on as exclusions so no type
                    // appears twice. An empty list excludes nothing, so every default of the
                    // category is added.
                    var customerAddedBasicGold = new List<string>();
                    if (clientAddPrice.IsNotEmptyList())
                    {
                        customerAddedBasicGold = clientAddPrice?.Select(x => x.PriceAddId)?.ToList();
                    }
                    var priceadds = GetCommonPriceAdds(null, customerAddedBasicGold)
                  ?.Where(t => t.CategoryId == data.CategoryId)
                  ?.OrderBy(t => t.SortCode);
                    if (priceadds.IsNotEmptyList())
                    {
                        foreach (var item in priceadds)
                        {
                            if (IsMark && item.PriceAddId == EnumPriceAddId.PriceAddId9999)
                            {
                                continue;
                            }
                            CommonMethod.Mapper<ClientAddPriceModel, CommonPriceAddEntity>(item, ref CustomerPriceRate);
                            CustomerPriceRate.AddPriceModel = item.DefaultModel;
                            CustomerPriceRate.AddPriceCategory = item.DefaultCateogry;
                            // Defaults without their own gold price category fall back to
                            // following the system price.
                            CustomerPriceRate.GoldPriceCategory = item.GoldPriceCategory ?? (int)EnumGoldPrice.SystemPrice;
                            CustomerPriceRate.BaseGoldPrice = prices.FirstOrDefault(t => t.GoldName == GoldNameHeper.GetBaseGoldName(item.PriceAddId))?.Price.ToDecimal();
                            CustomerPriceRate.UnitASalePrice = CustomerPriceRate.BaseGoldPrice + CustomerPriceRate.GoldPriceUnitA;
                            if (item.CategoryId == 4)
                            {
                                CustomerPriceRate.UnitASalePrice = CustomerPriceRate.BaseGoldPrice - CustomerPriceRate.GoldPriceUnitA;
                            }
                            CustomerPriceRate.CategoryId = item.CategoryId;
                            CustomerPriceRate.DefaultValue = "请设置";
                            ClientAddPriceList.Add(CustomerPriceRate);
                            CustomerPriceRate = new ClientAddPriceModel();
                        }
                    }
                    // Saved and default rows are merged and ordered together by SortCode.
                    ret.ClientAddPriceList = ClientAddPriceList.OrderBy(t => t.SortCode).ToList();
                }
                result.Data = ret;
                // RecordCount is set in both branches and counts every row returned, saved and
                // default alike.
                result.RecordCount = ClientAddPriceList.Count();
            }
            catch (Exception ex)
            {
                // The request data is serialized into the message so the failing input is kept
                // with the error.
                result.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), System.Reflection.MethodInfo.GetCurrentMethod().Name);
            }
            return result;
        }

        /// <summary>
        /// 获取商品的最基本的5中加价类型
        /// </summary>
        /// <param name="PriceAddIds">只获取哪些类型(PriceAddId)的集合</param>
        /// <param name="NoPriceAddIds">不要获取哪些类型(PriceAddId)的集合</param>
        /// <param name="Client"></param>
        /// <returns></returns>
        public List<CommonPriceAddEntity> GetCommonPriceAdds(List<string> PriceAddIds = null, List<string> NoPriceAddIds = null, RequestHead<ClientEntity> Client = null)
        {
            List<CommonPriceAddEntity> CommonPriceAdds = new List<CommonPriceAddEntity>();
            if (Client != null) { client = Client; }
            try
            {
                #region 1.获取服务器缓存中的加价类型数据
                // One cache entry holds the full, unfiltered list, and filters are applied after
                // reading, so every caller shares it.
                var cacheKey = "ToolWcfService_ZJDataInfoV2_GetCommonPriceAdds";

                bool CanWeb = true;
                if (CanWeb)
                {
                    var data = webCache.GetCache<List<CommonPriceAddEntity>>(cacheKey);
                    if (data.IsNotEmptyList())
                    {
                        // An include list takes precedence: when both lists are given,
                        // NoPriceAddIds is ignored, here and after loading.
                        if (PriceAddIds.IsNotEmptyList())
                        {
                            return data.Where(t => PriceAddIds.Contains(t.PriceAddId)).ToList();
                        }
                        if (NoPriceAddIds.IsNotEmptyList())
                        {
                            return data.Where(t => !NoPriceAddIds.Contains(t.PriceAddId)).ToList();
                        }
                        return data;
                    }
                }

                #endregion
                #region 2.获取商品的最基本的5中加价类型的数据层面获取

                // Queries the markup types with an enabled mark of 1 through the data layer.
                IEnumerable<CommonPriceAddEntity> GetListIEnu = new StoreCommonPriceAddBLL().GetList(new EnabledMarkQuery<int>(1).ToJson() ?? "");
                CommonPriceAdds = GetListIEnu.ToList();
                #endregion
                // An empty load is not cached, so the next call queries the data layer again.
                if (CommonPriceAdds.IsNotEmptyList() && CanWeb)
                {
                    #region 3.写入服务器缓存
                    // The expiry is ZJCommonInfo.StaticDataExpireTime minutes from now.
                    webCache.WriteCache(CommonPriceAdds, cacheKey, System.DateTime.Now.AddMinutes(ZJCommonInfo.StaticDataExpireTime)); // 静态资料到期时间
                    #endregion
                }
                if (PriceAddIds.IsNotEmptyList())
                {
                    return CommonPriceAdds.Where(t => PriceAddIds.Contains(t.PriceAddId)).ToList();
                }
                if (NoPriceAddIds.IsNotEmptyList())
                {
                    return CommonPriceAdds.Where(t => !NoPriceAddIds.Contains(t.PriceAddId)).ToList();
                }
                return CommonPriceAdds;
            }
            catch (Exception ex)
            {
                // Any failure, from the cache or from data access, yields an empty list.
                // GetCustomerPriceAddList then adds no default rows.
                return new List<CommonPriceAddEntity>();
            }
        }
        #endregion
    }
}
