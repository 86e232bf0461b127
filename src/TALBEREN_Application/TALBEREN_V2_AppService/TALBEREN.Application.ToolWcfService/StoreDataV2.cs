/*
 * Serves a customer's price-mechanism settings: it lists category subsets, reads and updates the
 * current price mode, restores a mode to the system defaults, and lists the operator's global gold
 * prices. Each method first verifies the caller and stores the outcome in the shared instance
 * field client. If that check fails, the method returns the error at once. Otherwise it times the
 * work, turns any exception into an error result with the method name, and records the elapsed
 * time in Costtime. The two writing methods clear a set of Redis keys in a finally block, so
 * cached categories and price details are rebuilt on the next read.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Cache.Base;
using Learun.Cache.Factory;
using Learun.DataBase.Repository;
using Learun.Util;
using Learun.Util.Common;
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolService;
using TALBEREN.Application.ToolService.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common.Help;
using System.Web;
using System.Web.UI;
using System.Security.Cryptography;
using System.Web.Hosting;
using System.ServiceModel;
using Newtonsoft.Json;
using System.Data.Common;

namespace TALBEREN.Application.ToolWcfService
{
    public partial class StoreDataV2 : IStoreDataV2
    {




        /// <summary>
        /// 获取品类子集接口
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public ResListEntity<List<CategorySubsetOutput>> GetCategorySubset(CategorySubsetInput input)
        {
            ResListEntity<List<CategorySubsetOutput>> result = new ResListEntity<List<CategorySubsetOutput>>();
            // client is an instance field, not a local; the customer id used later in this method
            // comes from it.
            client = new VerificationHelp().Verification2();
            if (client.Code != EnumCode.成功)
            {
                result.Error(client);
                return result;
            }
            var timer = CommonHelper.TimerStart();
            try
            {
                #region 授权校验
                // The role mark for the channel id "Four9ToThree9Mark" is turned into a boolean.
                // Only this flag decides whether the filter below is applied.
                bool isAuthorization = new ZJCommonInfo(client).GetCustomerRoleMark(new ReqCustomerRole() { ChannelId = "Four9ToThree9Mark" }, null).Data.ToBool();
                #endregion

                // WhereIF applies its predicate only when the condition is true. For an authorized
                // customer whose PriceAddId is neither of the two fixed ids, rows with the fixed
                // GoldTypeId are removed. In every other case the full list from
                // priceMechanismCenter is returned unchanged.
                var data = priceMechanismCenter.GetCategorySubset(input);

                //已授权的客户，显示4类金价
                result.Data = data
                    .WhereIF(isAuthorization && input.PriceAddId != "3eeb217f-6024-4f9f-8fb7-1bdb46172c47" && input.PriceAddId != "d53bd4f9-04ca-441d-aaea-6e675f5eec3e", n => n.GoldTypeId != "93ba8aac-5f13-4d3c-8e41-448189de4f12")//过滤饰品类型的商品
                    .ToList();
            }
            catch (Exception ex)
            {
                // Data is assigned only after filtering succeeds, so on an exception the caller
                // gets the error with no list.
                result.Error(ex, MethodBase.GetCurrentMethod().Name);
            }
            result.Costtime = CommonHelper.TimerEnd(timer);//方法耗时
            return result;
        }

        /// <summary>
        /// 查询价格【当前模式已修改】中的价格模式【大类】接口（推荐）
        /// </summary>
        /// <returns></returns>
        public ResEntity<PriceMechanismOutput> GetPriceMechanism(PriceMechanismInput input)
        {
            ResEntity<PriceMechanismOutput> result = new ResEntity<PriceMechanismOutput>();
            client = new VerificationHelp().Verification2();
            if (client.Code != EnumCode.成功)
            {
                result.Error(client);
                return result;
            }
            var timer = CommonHelper.TimerStart();
            try
            {
                result.Data = priceMechanismCenter.GetPriceMechanism(input);
                // Gold prices are loaded only when a mode was found.
                if (result.Data.IsNotEmpty())
                {
                    //加载金价，用于展示
                    var basePriceList = new ZJCommonInfo(client).GetBaseGoldPrice(null, null).Data;
                    // The base price is the first entry whose GoldName equals the mode's
                    // GoldTypePriceBase, and it is shown as BaseGoldPrice.
                    var basePriceObj = basePriceList.Where(n => n.GoldName == result.Data?.GoldTypePriceBase).Select(n => n.Price).FirstOrDefault();
                    result.Data.BaseGoldPrice = (decimal)basePriceObj;
                }
            }
            catch (Exception ex)
            {
                result.Error(ex, MethodBase.GetCurrentMethod().Name);
            }
            result.Costtime = CommonHelper.TimerEnd(timer);//方法耗时
            return result;
        }

        /// <summary>
        /// 修改价格模式【当前模式，仅修改默认、系统模式、用户自定义模式】（推荐）
        /// </summary>
        /// <returns></returns>
        public ResValueEntity<string> UpdatePriceMechanism(UpdatePriceMechanismInput input)
        {
            ResValueEntity<string> result = new ResValueEntity<string>();
            client = new VerificationHelp().Verification2();
            if (client.Code != EnumCode.成功)
            {
                result.Error(client);
                return result;
            }
            var timer = CommonHelper.TimerStart();
            try
            {
                #region 构建修改入参

                var clientAddPriceGoldEntity = new ClientV2AddPriceGoldsEntity();
                // Mapper copies the input's matching properties into the entity. The next lines
                // then override some of them before saving.
                CommonMethod.Mapper(input, ref clientAddPriceGoldEntity);
                // Every mode saved through this endpoint is marked as user defined, whatever the
                // input says.
                clientAddPriceGoldEntity.UserDefinedMark = 1;
                // In price-add mode 2 the fee switch is forced off, so FeeOpenMark from the input
                // is ignored.
                if (clientAddPriceGoldEntity.PriceAddMode == 2)
                {
                    clientAddPriceGoldEntity.FeeOpenMark = 0;
                }
                // Only gram-weight rows with both StartGold and EndGold are serialized. For
                // example, rows (0–5) and (5–null) store just the first row. An empty list is
                // stored as the JSON text "[]".
                clientAddPriceGoldEntity.GoldWeightJson = input.CostGramWeightList.IsNotEmpty() ? input.CostGramWeightList.Where(n => n.StartGold != null && n.EndGold != null).ToJson() : "[]";
                #region 构建区间值

                // The labor, rate and accessories intervals are merged into one list, and rows
                // missing EndValue or AddValue are dropped. Enumerable.Union throws on a null
                // list, so a missing list ends in the catch block.
                List<PriceMechanismIntervalModel> priceMechanismIntervalModels = input.CostLaborList
                    .Union(input.CostRateList)
                    .Union(input.CostAccessoriesList)
                    .Where(n => n.EndValue != null && n.AddValue != null)
                    .ToList();
                foreach (var item in priceMechanismIntervalModels)
                {
                    // Fee categories 1, 2 and 3 get fixed display nicknames. Any other category
                    // keeps the Nickname it arrived with.
                    switch (item.FeeCategoryId)
                    {
                        case 1:
                            item.Nickname = "精品工费";
                            break;
                        case 2:
                            item.Nickname = "件工费倍率";
                            break;
                        case 3:
                            item.Nickname = "售价倍率";
                            break;
                        default:
                            break;
                    }
                }
                //检查重复字段
                if (priceMechanismIntervalModels.GroupBy(x => new { x.ClientAddPriceGoldId, x.FeeCategoryId, x.FeeCategoryMode, x.StartValue }).Any(g => g.Count() > 1))
                {
                    // Two rows clash when they share ClientAddPriceGoldId, FeeCategoryId,
                    // FeeCategoryMode and StartValue. For example, two category-1 rows in the same
                    // mode both starting at 0 clash. Nothing is saved, but the finally block still
                    // clears the caches, and Costtime stays unset on this return.
                    result.Code = EnumCode.失败;
                    result.Msg = "区间数据重复";
                    return result;
                }
                #endregion

                // The entity and the filtered intervals are saved together, and the returned
                // string becomes Data.
                result.Data = priceMechanismCenter.UpdatePriceMechanism(clientAddPriceGoldEntity, priceMechanismIntervalModels);
                result.Msg = "操作成功！";
                #endregion
            }
            catch (Exception ex)
            {
                result.Error(ex, MethodBase.GetCurrentMethod().Name);
            }
            finally
            {
                #region 清理缓存

                // The mode is read again after the update to get its ShopGoldPriceV2SetId, which
                // is part of the category cache keys. When no mode is found, s is null and those
                // keys end at the separator.
                var s = priceMechanismCenter.GetMode(client.Data.CustomerId, false)?.ShopGoldPriceV2SetId;
                // Each key is a fixed prefix plus the customer id, the mode set id, or a constant.
                // This clears both the per-customer category and price-detail caches and the
                // shared mode lists.
                redisCache.RemoveCache("ToolWcfService_StoreDataV2_GetProductCategorys_:" + client.Data.CustomerId + "_" + s);
                redisCache.RemoveCache("ToolWcfService_PriceMechanismUtil_GetAllPriceMechanismList_:" + client.Data.CustomerId);
                redisCache.RemoveCache("ToolService_DataCenterV2_GetAllPriceMechanismDetails:" + client.Data.CustomerId);
                redisCache.RemoveCache("ToolService_DataCenterV3_GetAllPriceMechanismDetails:" + client.Data.CustomerId);

                //清空商品元数据缓存
                redisCache.RemoveCache("ToolWcfService_StoreDataV2_GetProductCategorysToC_:" + client.Data?.CustomerId);

                redisCache.RemoveCache("ToolWcfService_PriceMechanismCenter_GetProductCategorysToC:" + s);

                redisCache.RemoveCache("ToolWcfService_ZJDataInfoV2_GetClientAddPrices_:" + client.Data.CustomerId);

                // This key does not contain a customer id, so one update clears it for every
                // customer.
                redisCache.RemoveCache("ToolWcfService_PriceMechanismCenter_GetAllAddPriceGoldsAndSystem:0");

                #endregion
            }
            // The timer is read after the finally block, so the cache clearing counts toward
            // Costtime.
            result.Costtime = CommonHelper.TimerEnd(timer);//方法耗时
            return result;
        }

        /// <summary>
        /// 恢复默认值
        /// </summary>
        /// <returns></returns>
        public ResValueEntity<string> RestoreDefault(RestoreDefaultInput input)
        {
            ResValueEntity<string> result = new ResValueEntity<string>();
            // This endpoint uses Verification, while UpdatePriceMechanism uses Verification2.
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.成功)
            {
                result.Error(client);
                return result;
            }
            var timer = CommonHelper.TimerStart();
            try
            {
                // A system mode cannot be restored. When no mode exists for the id, the check is
                // skipped and the reference check below decides.
                var saveMode = priceMechanismCenter.GetAddPriceSaveById(input.AddPriceSaveId);
                if (saveMode != null)
                {
                    if (saveMode.SystemMark == 1)
                    {
                        result.Code = EnumCode.失败;
                        result.Data = null;
                        result.Msg = "系统模式，禁止恢复默认！";
                        return result;
                    }
                }
                var referenceMode = priceMechanismCenter.GetReferenceAddPriceSave(input.AddPriceSaveId);
                // A restore is allowed only when the mode references an existing system mode. That
                // system mode is passed on as the source of the defaults.
                if (referenceMode == null || referenceMode.SystemMark != 1)
                {
                    result.Code = EnumCode.失败;
                    result.Data = null;
                    result.Msg = "未引用系统模式，不可恢复默认设置！";
                    return result;
                }
                // RestoreDefault receives both the request and the referenced system mode; its
                // returned string becomes Data.
                result.Data = priceMechanismCenter.RestoreDefault(input, referenceMode);
                result.Msg = "操作成功！";
            }
            catch (Exception ex)
            {
                result.Error(ex, MethodBase.GetCurrentMethod().Name);
            }
            finally
            {
                #region 清理缓存

                // Unlike the update path, the category key here is built from
                // input.AddPriceSaveId, not from a fresh mode lookup.
                redisCache.RemoveCache("ToolWcfService_StoreDataV2_GetProductCategorys_:" + client.Data.CustomerId + "_" + input.AddPriceSaveId);
                redisCache.RemoveCache("ToolWcfService_PriceMechanismUtil_GetAllPriceMechanismList_:" + client.Data.CustomerId);
                redisCache.RemoveCache("ToolService_DataCenterV2_GetAllPriceMechanismDetails:" + client.Data.CustomerId);
                redisCache.RemoveCache("ToolService_DataCenterV3_GetAllPriceMechanismDetails:" + client.Data.CustomerId);
                // The account-info key uses the customer id, or EnCode when the customer id is
                // null.
                redisCache.RemoveCache("ToolWcfService_ZJDataInfo_GetAccountInfo_:" + (client.Data?.CustomerId ?? client.Data.EnCode));

                //清空商品元数据缓存
                redisCache.RemoveCache("ToolWcfService_StoreDataV2_GetProductCategorysToC_:" + client.Data?.CustomerId);

                // The ToC category cache is keyed by the restored mode's id, so it matches the key
                // built from input.AddPriceSaveId above.
                redisCache.RemoveCache("ToolWcfService_PriceMechanismCenter_GetProductCategorysToC:" + input.AddPriceSaveId);

                redisCache.RemoveCache("ToolWcfService_ZJDataInfoV2_GetClientAddPrices_:" + client.Data.CustomerId);

                // This shared key holds no customer id, so a restore clears it for every customer,
                // just as an update does.
                redisCache.RemoveCache("ToolWcfService_PriceMechanismCenter_GetAllAddPriceGoldsAndSystem:0");
                
                #endregion
            }
            result.Costtime = CommonHelper.TimerEnd(timer);//方法耗时
            return result;
        }

        /// <summary>
        /// 获取运营商全局金价
        /// </summary>
        /// <returns></returns>
        public ResListEntity<List<GlobalPriceModel>> GetGlobalGoldPrice()
        {
            ResListEntity<List<GlobalPriceModel>> result = new ResListEntity<List<GlobalPriceModel>>();
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.成功)
            {
                result.Error(client);
                return result;
            }
            var timer = CommonHelper.TimerStart();
            try
            {
                var jinjiaobj = new ZJCommonInfo(client).GetBaseGoldPrice(null, null).Data;
                // BasePD prices are removed before mapping and never reach the caller.
                jinjiaobj?.RemoveAll(t => t.GoldName == "BasePD");
                var list = new List<GlobalPriceModel>();
                foreach (var item in jinjiaobj)
                {
                    GlobalPriceModel globalPrice = new GlobalPriceModel();
                    globalPrice.PriceAddName = item.Title;
                    // The four known gold names get fixed display names, and any other name keeps
                    // its Title. Every branch copies GoldName and SortCode the same way.
                    if (item.GoldName == "BaseAU")
                    {
                        globalPrice.PriceAddName = "黄金全局金价";
                        globalPrice.GoldName = item.GoldName;
                        globalPrice.SortCode = item.SortCode;
                    }
                    else if (item.GoldName == "AU750")
                    {
                        globalPrice.PriceAddName = "K金全局金价";
                        globalPrice.GoldName = item.GoldName;
                        globalPrice.SortCode = item.SortCode;
                    }
                    else if (item.GoldName == "BasePT999")
                    {
                        globalPrice.PriceAddName = "铂金全局金价";
                        globalPrice.GoldName = item.GoldName;
                        globalPrice.SortCode= item.SortCode;
                    }
                    else if (item.GoldName == "BasePT")
                    {
                        globalPrice.PriceAddName = "铂金950全局金价";
                        globalPrice.GoldName = item.GoldName;
                        globalPrice.SortCode= item.SortCode;
                    }
                    else 
                    {
                        globalPrice.PriceAddName = item.Title;
                        globalPrice.GoldName= item.GoldName;
                        globalPrice.SortCode = item.SortCode;
                    }
                    // Every entry is tagged as price category 1, and its price is converted to
                    // decimal.
                    globalPrice.Price = item.Price.ToDecimal() ;
                    globalPrice.GoldPriceCategory = 1;
                    list.Add(globalPrice);
                }
                // Entries are sorted by SortCode in ascending order, not in the order of the
                // source list.
                result.Data = list.OrderBy(n =>n.SortCode).ToList();
            }
            catch (Exception ex)
            {
                result.Error(ex, MethodBase.GetCurrentMethod().Name);
            }
            result.Costtime = CommonHelper.TimerEnd(timer);//方法耗时
            return result;
        }
    }
}
