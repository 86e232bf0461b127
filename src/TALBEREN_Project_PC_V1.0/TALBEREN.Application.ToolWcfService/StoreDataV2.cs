/*
 * Service endpoints for a customer's price systems: saving per-gold prices into a price set,
 * listing all price mechanisms, and enabling a chosen set. Each method first verifies the caller
 * into the shared client field, returns at once on failure, then times the work and reports errors
 * through the result object. The save and enable methods route their writes through the shared
 * priceMechanismCenter field. Both then drop a group of Redis keys, built from the customer id and
 * set id, in a finally block, so cached price reads are rebuilt after a change.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolService.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common;
using TALBEREN.Application.ToolWcfService.Common.Help;
using Learun.Application.Base.SystemModule;
using Learun.Application.TwoDevelopment;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Cache.Base;
using Learun.Util;
using Learun.Util.Common;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;

namespace TALBEREN.Application.ToolWcfService
{
    public partial class StoreDataV2 : IStoreDataV2
    {
        /// <summary>
        /// 地区金价价格保存
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public ResValueEntity<bool> UpdateGlobalGoldPrice(UpdateGlobalGoldPriceInput input)
        {
            var res = new ResValueEntity<bool>();
            // The verified client is stored on a field that the finally block reads; a failed
            // check returns before the try, so no caches are cleared in that case.
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.SUCCESS)
            {
                res.Error(client);
                return res;
            }
            var sw = CommonHelper.TimerStart();
            try
            {
                // Only entries with a positive price for their own category are kept. For example,
                // category 1 with UnitA 0 is dropped, while category 2 with UnitB 5 is kept.
                var parameters = input.ClientGlobalPrices.Where(n => (n.GoldPriceCategory == 1 && n.GoldPriceUnitA > 0) || (n.GoldPriceCategory == 2 && n.GoldPriceUnitB > 0)).ToList();

                // Rows already stored for the customer's price set, matched to each input entry by
                // GoldTypePriceBase.
                var gComposeIdDatas = priceMechanismCenter.GetAllAddPriceGolds(input.AddPriceSaveId);
                // The rows under this fixed id are the default template that the customer's rows
                // are compared against.
                var DefaultId = "44D56AB5-9F3B-44E5-832B-8090FEDC4221";
                var gComposeIdDatasDefaultId = priceMechanismCenter.GetAllAddPriceGolds(DefaultId);

                // Main rows of the price set, used to look up the ClientAddPriceId for newly added
                // rows.
                var mainDatas = priceMechanismCenter.GetAddPriceMainList(input.AddPriceSaveId);
                foreach (var parameter in parameters)
                {
                    #region 保存自定义 价格设置
                    var parUpdataPriceMainList = new List<ClientV2AddPriceGoldsEntity>();
                    // The deferred query is enumerated again by Count() and Any() below, each time
                    // against the loaded list.
                    var customerList = gComposeIdDatas.Where(n => n.GoldTypePriceBase == parameter.GoldName);
                    foreach (var item in customerList)
                    {
                        var addPriceGolds = new ClientV2AddPriceGoldsEntity();
                        // Each stored row is copied, and then only the category and the positive
                        // unit prices are overwritten. A zero unit keeps the stored value.
                        CommonMethod.Mapper(item, ref addPriceGolds);

                        addPriceGolds.GoldPriceCategory = parameter.GoldPriceCategory;
                        if (parameter.GoldPriceUnitA > 0)
                            addPriceGolds.GoldPriceUnitA = parameter.GoldPriceUnitA;
                        if (parameter.GoldPriceUnitB > 0)
                            addPriceGolds.GoldPriceUnitB = parameter.GoldPriceUnitB;
                        parUpdataPriceMainList.Add(addPriceGolds);
                    }
                    #endregion

                    #region 保存系统 所有为设置的 默认添加
                    var systemPriceMainList = gComposeIdDatasDefaultId.Where(n => n.GoldTypePriceBase == parameter.GoldName);
                    var parAddPriceGoldList = new List<ClientV2AddPriceGoldsEntity>();

                    // Missing rows are only searched for when the two counts differ; equal counts
                    // add nothing for this gold name.
                    if (customerList.Count() != systemPriceMainList.Count())
                    {
                        // A default row counts as present when a customer row has the same
                        // PriceAddId and the same emptiness of GoldTypeId. For example, 3 customer
                        // rows against 5 defaults yields the 2 unmatched defaults.
                        var addList = systemPriceMainList.Where(n => !(customerList.Any(m => m.PriceAddId == n.PriceAddId && m.GoldTypeId.IsEmpty() == n.GoldTypeId.IsEmpty())));
                        foreach (var addPriceGolds in addList)
                        {
                            // New rows get fixed mode and mark values. ClientAddPriceId is null
                            // when no main row has that PriceAddId.
                            var entity = new ClientV2AddPriceGoldsEntity
                            {
                                AccessoryCategoryMode = 2,
                                ClientAddPriceId = mainDatas.Where(n => n.PriceAddId == addPriceGolds.PriceAddId).FirstOrDefault()?.ClientAddPriceId,
                                GoldTypeId = addPriceGolds.GoldTypeId,
                                PriceAddMode = 1,
                                FeeCategoryMode = 3,
                                FeeOpenMark = 1,
                                GoldPriceShopMark = 1,
                                GoldWeightMark = 0,
                                GoldWeightShopMark = 1,
                                GroupGoldWeight = 0,
                                PriceNameMark = 0,
                                GoldPriceCategory = parameter.GoldPriceCategory,
                            };
                            if (parameter.GoldPriceUnitA > 0)
                                entity.GoldPriceUnitA = parameter.GoldPriceUnitA;
                            if (parameter.GoldPriceUnitB > 0)
                                entity.GoldPriceUnitB = parameter.GoldPriceUnitB;

                            parAddPriceGoldList.Add(entity);
                        }
                    }
                    #endregion

                    // Updates and additions are saved once per input entry, so entries processed
                    // before an exception have already been sent.
                    priceMechanismCenter.UpdateGlobalGoldPrice(parUpdataPriceMainList, parAddPriceGoldList);
                }
                res.Data = true;
                res.Msg = "操作成功！";

            }
            catch (Exception ex)
            {
                // Any exception ends the loop, and the result reports false even if some entries
                // were already saved.
                res.Data = false;
                res.Error(ex, System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
            finally
            {
                //清空缓存
                redisCache.RemoveCache("ToolWcfService_StoreDataV2_GetProductCategorys_:" + client.Data.CustomerId + "_" + input.AddPriceSaveId);
                // The keys are removed whether or not the save succeeded. The last key uses a
                // fixed suffix of 0 instead of a customer id.
                redisCache.RemoveCache("ToolWcfService_PriceMechanismUtil_GetAllPriceMechanismList_:" + client.Data.CustomerId);
                redisCache.RemoveCache("ToolService_DataCenterV2_GetAllPriceMechanismDetails:" + client.Data.CustomerId);
                redisCache.RemoveCache("ToolService_DataCenterV3_GetAllPriceMechanismDetails:" + client.Data.CustomerId);
                redisCache.RemoveCache("ToolWcfService_StoreDataV2_GetProductCategorysToC_:" + client.Data?.CustomerId);
                redisCache.RemoveCache("ToolWcfService_PriceMechanismCenter_GetProductCategorysToC:" + input.AddPriceSaveId);
                redisCache.RemoveCache("ToolWcfService_ZJDataInfoV2_GetClientAddPrices_:" + client.Data.CustomerId);
                redisCache.RemoveCache("ToolWcfService_PriceMechanismCenter_GetAllAddPriceGoldsAndSystem:" + 0);



            }
            // The timing also covers the cache removals in finally.
            res.Costtime = CommonHelper.TimerEnd(sw);
            return res;
        }
        /// <summary>
        /// Returns every price mechanism for the verified customer, read through DataCenterV3.
        /// </summary>
        public ResListEntity<List<AllPriceMechanismList>> GetAll()
        {
            var res = new ResListEntity<List<AllPriceMechanismList>>();
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.SUCCESS)
            {
                res.Error(client);
                return res;
            }
            var sw = CommonHelper.TimerStart();
            try
            {
                res.Data = new DataCenterV3().GetAllPriceMechanismList(client.Data.CustomerId);
                res.Msg = "操作成功！";
            }
            catch (Exception ex)
            {
                res.Error(ex, System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
            res.Costtime = CommonHelper.TimerEnd(sw);
            return res;
        }

        /// <summary>
        /// 启用选择的价格体系
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public ResValueEntity<bool> EnableMode(EnableModeInput input)
        {
            var res = new ResValueEntity<bool>();
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.SUCCESS)
            {
                res.Error(client);
                return res;
            }
            var sw = CommonHelper.TimerStart();
            try
            {
                // Reads the customer role mark for channel Four9ToThree9Mark and passes it to the
                // completeness check as a bool.
                var zjInfo = new ZJCommonInfo(client);
                var model = new ReqCustomerRole()
                {
                    ChannelId = "Four9ToThree9Mark"
                };
                var isRFChange = Extensions.ToBool(zjInfo.GetCustomerRoleMark(model).Data);
                // An incomplete set is refused with FAIL; returning from inside the try still runs
                // the finally cache clearing.
                if (!priceMechanismCenter.IsCompleteSetup(input.AddPriceSaveId, isRFChange))
                {
                    res.Code = EnumCode.FAIL;
                    res.Data = false;
                    res.Msg = "价格体系未设置完整，禁止启用！";
                    return res;
                }
                // The result is whatever EnableMode reports for this customer and set id.
                res.Data = priceMechanismCenter.EnableMode(client.Data.CustomerId, input.AddPriceSaveId);

                res.Msg = "操作成功";
            }
            catch (Exception ex)
            {
                res.Error(ex, System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
            finally
            {
                //清除门店缓存
                var modelnew = priceMechanismCenter.GetMode(client.Data.CustomerId, false);
                // The set id comes from the mode read after enabling, so the store keys target the
                // newly active set. It is null when no mode is returned.
                var PriceGpId = modelnew?.ShopGoldPriceV2SetId;
                redisCache.RemoveCache("ToolWcfService_StoreDataV2_GetProductCategorys_:" + client.Data.CustomerId + "_" + PriceGpId); //门店

                redisCache.RemoveCache("ToolWcfService_PriceMechanismUtil_GetAllPriceMechanismList_:" + client.Data.CustomerId);//门店 总金价
                redisCache.RemoveCache("ToolService_DataCenterV3_GetAllPriceMechanismDetails:" + client.Data.CustomerId);
                redisCache.RemoveCache("ToolService_DataCenterV2_GetAllPriceMechanismDetails:" + client.Data.CustomerId);
                // This key uses CustomerId, or EnCode when CustomerId is null.
                redisCache.RemoveCache("ToolWcfService_ZJDataInfo_GetAccountInfo_:" + (client.Data?.CustomerId ?? client.Data.EnCode));
                redisCache.RemoveCache("ToolWcfService_StoreDataV2_GetProductCategorysToC_:" + client.Data?.CustomerId);
                redisCache.RemoveCache("ToolWcfService_PriceMechanismCenter_GetProductCategorysToC:" + PriceGpId);
                redisCache.RemoveCache("ToolWcfService_PriceMechanismCenter_GetMode:" + client.Data?.CustomerId);
            }
            // Elapsed time is recorded on every path except verification failure and the early
            // return for an incomplete set.
            res.Costtime = CommonHelper.TimerEnd(sw);
            return res;
        }
    }
}
