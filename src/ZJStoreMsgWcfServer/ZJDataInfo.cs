/*
 * Builds the list of per-customer price add-on entries for one category, combining a customer's
 * own settings with shared defaults, and loads the shared defaults through a web cache.
 * GetCustomerPriceAddList resolves the customer, then either maps every shared entry (no customer)
 * or maps the customer's saved entries and fills the gaps with shared entries they have not set.
 * Each entry gets a base gold price looked up by name and a derived unit sale price. The shared
 * defaults come from GetCommonPriceAdds, which reads the cache first and then the database. Both
 * methods may replace the instance's client field, which later calls in the same instance then
 * use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using TALBEREN.Application.ToolEntity;
using System.Data;
using Learun.Util;
using System.Security.Cryptography;
using System.Net.Sockets;
using TALBEREN.Application.ToolWcfService.Common;
using System.Reflection;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Dapper;
using System.ComponentModel;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

namespace TALBEREN.Application.ToolWcfService
{
    public partial class ZJDataInfo
    {
        /// <summary>
        /// 获取客户价格加料列表
        /// </summary>
        public ResEntity<ResCustomerPriceRate> GetCustomerPriceAddList(ReqPriceAddModel data = null, RequestHead<ClientEntity> Client = null)
        {
            // The response is created up front so the catch block can record an error on it and
            // the single return at the end hands back either data or that error.
            var resData = new ResEntity<ResCustomerPriceRate>().Create();
            if (Client != null)
            {
                this.client = Client;
            }
            try
            {
                var user = Common.TjCommon.GetUser(client);
                // A customer id on the logged-in user takes precedence over one sent in the
                // request, so a logged-in caller only gets their own list.
                var reqCustomerId = !user.CustomerId.IsEmpty() ? user?.CustomerId : data?.CustomerId;
                if (data.IsEmpty())
                {
                    data = new ReqPriceAddModel();
                    // With no request model, the list defaults to category 3.
                    data.CategoryId = 3;
                }
                // Overwrites whatever CustomerId the caller sent with the resolved one, so later
                // steps and the error text use the effective id.
                data.CustomerId = reqCustomerId;
                var resModel = new ResCustomerPriceRate();
                var ClientPriceAddList = new List<ClientAddPriceModel>();

                #region 存储数据
                List<ResGetGoldPrice> fourNineGolds = null;
                var customerService = new ZJCommonInfo(client);
                fourNineGolds = customerService.GetBaseGoldPrice().Data;
                var commonClientAddPriceBll = new StoreClientAddPriceBLL();
                var commonPriceAddBll = new StoreCommonPriceAddBLL();
                var ReqCustomerRole = new ReqCustomerRole() { ChannelId = "Four9ToThree9Mark" };
                // The role mark for this channel decides whether entries with PriceAddId9999 are
                // dropped in all three loops below.
                var GetCustomerRoleMark = customerService.GetCustomerRoleMark(ReqCustomerRole).Data.ToBool();
                #endregion
                //客户未登录
                if (reqCustomerId.IsEmpty())
                {
                    // With no customer, every enabled shared entry of the category is shown as an
                    // unset default.
                    var defaultList = GetCommonPriceAdds().Where(t => t.CategoryId == data.CategoryId).OrderBy(t => t.SortCode);
                    if (defaultList != null && defaultList.Count() > 0)
                    {

                        foreach (var item in defaultList)
                        {
                            //隐藏无印刷评估
                            if (GetCustomerRoleMark == true && item.PriceAddId == EnumPriceAddId.PriceAddId9999)
                            {
                                continue;
                            }
                            var model = new ClientAddPriceModel();
                            Learun.Util.Common.CommonMethod.Mapper(item, ref model);
                            model.AddPriceModel = item.DefaultModel;
                            model.AddPriceCategory = item.DefaultCateogry;
                            // The base gold price is matched by the gold name derived from the
                            // entry's PriceAddId; if no price has that name, BaseGoldPrice stays
                            // null and so does the sum below.
                            model.BaseGoldPrice = fourNineGolds.FirstOrDefault(t => t.GoldName == GoldNameHeper.GetBaseGoldName(item.PriceAddId))?.Price.ToDecimal();
                            // Sale price is base plus the per-unit add-on, e.g. base 500 and
                            // GoldPriceUnitA 20 gives 520.
                            model.UnitASalePrice = model.BaseGoldPrice + model.GoldPriceUnitA;
                            if (item.CategoryId == 4)
                            {
                                // Category 4 subtracts the add-on instead, so the same numbers
                                // give 480.
                                model.UnitASalePrice = model.BaseGoldPrice - model.GoldPriceUnitA;
                            }
                            model.CategoryId = item.CategoryId;
                            model.DefaultValue = "请设置";
                            ClientPriceAddList.Add(model);
                        }
                        resModel.ClientAddPriceList = ClientPriceAddList.OrderBy(t=>t.SortCode).ToList();
                    }
                    resData.Data = resModel;
                    resData.RecordCount = ClientPriceAddList.Count();
                    return resData;
                }
                // Takes the customer's saved add-on settings, limited to the requested category.
                var exceptAddPrice = GetClientAddPrices(new ReqPriceAddModel() { CustomerId = reqCustomerId }).Where(t => t.CategoryId == data.CategoryId);
                //客户-选择添加模式-默认加价
                var model1 = new ClientAddPriceModel();
                foreach (var item in exceptAddPrice)
                {
                    //隐藏无印刷评估
                    if (GetCustomerRoleMark == true && item.PriceAddId == EnumPriceAddId.PriceAddId9999)
                    {
                        continue;
                    }
                    Learun.Util.Common.CommonMethod.Mapper(item, ref model1);
                    model1.BaseGoldPrice = fourNineGolds.FirstOrDefault(t => t.GoldName == GoldNameHeper.GetBaseGoldName(item.PriceAddId))?.Price.ToDecimal();
                    model1.UnitASalePrice = model1.BaseGoldPrice + model1.GoldPriceUnitA;
                    if (item.CategoryId == 4)
                    {
                        model1.UnitASalePrice = model1.BaseGoldPrice - model1.GoldPriceUnitA;
                    }
                    // Builds the display text: for add-on category 1 it is "￥" plus the price per
                    // gram, using UnitASalePrice when GoldPriceCategory is 1 and GoldPriceUnitB
                    // otherwise; category 2 and any other value each map to a fixed label.
                    model1.DefaultValue = model1.AddPriceCategory == 1 ? "￥" + (model1.GoldPriceCategory == 1 ? model1.UnitASalePrice : model1.GoldPriceUnitB.ToDecimal()) + "/g" : model1.AddPriceCategory == 2 ? "倍率加价" : "混合加价";
                    ClientPriceAddList.Add(model1);
                    // Gives the next iteration its own instance rather than reusing the one
                    // already placed in the list.
                    model1 = new ClientAddPriceModel();
                }

                #region 补充-在通用列表c端没配置

                List<string> existIds = new List<string>();
                if (exceptAddPrice.IsNotEmptyList())
                {
                    // Ids the customer has already configured, used to keep their shared defaults
                    // from appearing a second time.
                    existIds = exceptAddPrice?.Select(x => x.PriceAddId).ToList();
                }
                // If the customer has no saved entries, existIds is empty and every shared entry
                // of the category is added.
                var defaultList1 = GetCommonPriceAdds(null, existIds).Where(t => t.CategoryId == data.CategoryId).OrderBy(t => t.SortCode);
                if (defaultList1.IsNotEmptyList())
                {
                    foreach (var item in defaultList1)
                    {
                        //隐藏无印刷评估
                        if (GetCustomerRoleMark == true && item.PriceAddId == EnumPriceAddId.PriceAddId9999)
                        {
                            continue;
                        }
                        Learun.Util.Common.CommonMethod.Mapper(item, ref model1);
                        model1.AddPriceModel = item.DefaultModel;
                        model1.AddPriceCategory = item.DefaultCateogry;
                        //默认是4.9克汇总
                        model1.GoldPriceCategory = item.GoldPriceCategory ?? 1;
                        model1.BaseGoldPrice = fourNineGolds.FirstOrDefault(t => t.GoldName == GoldNameHeper.GetBaseGoldName(item.PriceAddId))?.Price.ToDecimal();
                        model1.UnitASalePrice = model1.BaseGoldPrice + model1.GoldPriceUnitA;
                        if (item.CategoryId == 4)
                        {
                            model1.UnitASalePrice = model1.BaseGoldPrice - model1.GoldPriceUnitA;
                        }
                        model1.CategoryId = item.CategoryId;
                        model1.DefaultValue = "请设置";
                        ClientPriceAddList.Add(model1);
                        model1 = new ClientAddPriceModel();
                    }
                }
                // Sorting by SortCode interleaves customer entries and filled-in defaults into one
                // ordered list.
                resModel.ClientAddPriceList = ClientPriceAddList.OrderBy(t => t.SortCode).ToList();
                #endregion

                resData.Data = resModel;
                resData.RecordCount = ClientPriceAddList.Count();
            }
            catch (Exception ex)
            {
                // The request model is serialized into the error message to make the failing input
                // visible.
                resData.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            return resData;
        }

        /// <summary>
        /// 获取通用价格加项
        /// </summary>
        public List<Learun.Application.TwoDevelopment.TALBEREN_WisdomStore.CommonPriceAddEntity> GetCommonPriceAdds(List<string> PriceAddIds = null, List<string> NoPriceAddIds = null, RequestHead<ClientEntity> Client = null)
        {
            // Returns the enabled shared add-on entries, optionally narrowed to given ids or to
            // everything except given ids.
            var resData = new List<Learun.Application.TwoDevelopment.TALBEREN_WisdomStore.CommonPriceAddEntity>();
            if (Client != null)
            {
                this.client = Client;
            }
            try
            {
                // One key holds the full unfiltered list; the id filters are applied after
                // reading, so every caller shares one cache entry.
                string cacheKey = "ToolWcfService_ZJDataInfo_GetCommonPriceAdds";
                bool needCache = true;

                #region 缓存获取
                if (needCache)
                {
                    var cacheData = webCache.GetCache<List<Learun.Application.TwoDevelopment.TALBEREN_WisdomStore.CommonPriceAddEntity>>(cacheKey);
                    // A missing or empty cached list counts as a miss and falls through to the
                    // database.
                    if (cacheData.IsNotEmptyList())
                    {
                        // When PriceAddIds is supplied, NoPriceAddIds is ignored.
                        if (PriceAddIds.IsNotEmptyList())
                        {
                            return cacheData.Where(t => PriceAddIds.Contains(t.PriceAddId)).ToList();
                        }
                        if (NoPriceAddIds.IsNotEmptyList())
                        {
                            return cacheData.Where(t => !NoPriceAddIds.Contains(t.PriceAddId)).ToList();
                        }
                        return cacheData;
                    }
                }
                #endregion
                StoreCommonPriceAddBLL storeCommonPriceAddBLL = new StoreCommonPriceAddBLL();
                // The condition is serialized to JSON and passed to the BLL query as its filter.
                var condition = new
                {
                    disabledMark = 1
                };

                resData = storeCommonPriceAddBLL.GetList(condition.ToJson() ?? "").ToList();
                #region 添加缓存
                // Only a non-empty result is cached, so an empty table is queried again on every
                // call.
                if (resData.IsNotEmptyList() && needCache)
                {
                    // Entries expire after ZJCommonInfo.StaticDataExpireTime minutes.
                    webCache.WriteCache(resData, cacheKey, DateTime.Now.AddMinutes(ZJCommonInfo.StaticDataExpireTime));
                }
                #endregion
                if (PriceAddIds.IsNotEmptyList())
                {
                    return resData.Where(t => PriceAddIds.Contains(t.PriceAddId)).ToList();
                }
                if (NoPriceAddIds.IsNotEmptyList())
                {
                    return resData.Where(t => !NoPriceAddIds.Contains(t.PriceAddId)).ToList();
                }
                return resData;
            }
            catch (Exception)
            {
                // Any failure, from the cache or the query, yields an empty list, which callers
                // cannot tell apart from there being no entries.
                return new List<Learun.Application.TwoDevelopment.TALBEREN_WisdomStore.CommonPriceAddEntity>();
            }
        }
    }
}
