/*
 * Serves two service calls on the customer's global gold price setup. Both first run
 * VerificationHelp and keep its result in the shared client field, returning its error when the
 * code is not OK. Both turn any exception into an error result instead of throwing it. The read
 * call reshapes the base gold price list into client price rows, with fixed display names for four
 * gold codes. The edit call loads the customer's category-3 price-add entries and the matching
 * common templates, builds one batch of edited and new entries from the request rows, saves it in
 * one call and then clears the Redis keys that cache this customer's price data.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolService.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common;
using TALBEREN.Application.ToolWcfService.Common.Help;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Util;
using Learun.Util.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using Learun.Cache.Base;
using Learun.Cache.Factory;
using System.Dynamic;
using Learun.Util.Operat;
using Newtonsoft.Json;
using System.Data;

namespace TALBEREN.Application.ToolWcfService
{
    public partial class StoreData : IStoreData
    {
        /// <summary>
        /// 获取客户全局价格体系
        /// </summary>
        /// <returns></returns>
        public ResEntity<ResGlobalPriceRate> GetGlobalPriceList()
        {
            var result = new ResEntity<ResGlobalPriceRate>().Create();
            // The verification result is stored in the class-level client field, and the
            // ZJCommonInfo helper below is built from it, so this step has to run first.
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.OK)
            {
                result.Error(client);
                return result;
            }
            try
            {
                var data = new ResGlobalPriceRate();
                // Takes the Data of the base price response directly; the BasePD rows are dropped
                // from it before mapping.
                var list = new ZJCommonInfo(client).GetBaseGoldPrice().Data;
                //排除白银
                list?.RemoveAll(t => t.GoldName == "BasePD");

                var clientPriceList = new List<ClientGlobalPriceModel>();
                // If the base price call gave a null list, this loop throws and the catch below
                // turns that into an error result.
                foreach (var item in list)
                {
                    var gold = new ClientGlobalPriceModel();
                    gold.PriceAddName = item.Title;
                    // Four gold codes get fixed display names, and any other code keeps its Title
                    // and GoldName. For example, a row with GoldName AU750 comes out named K金金价
                    // with GoldName AU750.
                    if (item.GoldName == "BaseAU")
                    {
                        gold.PriceAddName = "黄金金价";
                        gold.GoldName = "BaseAU";
                    }
                    else if (item.GoldName == "AU750")
                    {
                        gold.PriceAddName = "K金金价";
                        gold.GoldName = "AU750";
                    }
                    else if (item.GoldName == "BasePT")
                    {
                        gold.PriceAddName = "铂金金价";
                        gold.GoldName = "BasePT";
                    }
                    else if (item.GoldName == "BasePT999")
                    {
                        gold.PriceAddName = "铂金999金价";
                        gold.GoldName = item.GoldName;
                    }
                    else
                    {
                        gold.PriceAddName = item.Title;
                        gold.GoldName = item.GoldName;
                    }
                    // Price is converted with ToDecimal, and every row gets category values of 1
                    // whatever the source row holds.
                    gold.Price = item.Price.ToDecimal();
                    gold.AddPriceCategory = 1;        //客户金价只作为价格系数运算
                    gold.GoldPriceCategory = 1;       //客户金价只作为价格系数运算
                    clientPriceList.Add(gold);
                }
                data.ClientGlobalPriceList = clientPriceList;
                result.Data = data;
            }
            catch (Exception ex)
            {
                result.Error(ex, MethodBase.GetCurrentMethod().Name);
            }
            return result;
        }

        /// <summary>
        /// 修改客户价格体系
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity EditCustomerGlobalPrice(ReqEditGlobalPriceModel data)
        {

            var result = new ResEntity().Create();
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.OK)
            {
                result.Error(client);
                return result;
            }
            try
            {
                // Only a null list is rejected here. An empty list passes, builds nothing, and
                // still reaches the save call and the cache clearing below.
                if (data.ClientGlobalPriceList == null)
                {
                    result.Code = EnumCode.Error;
                    result.Msg = "价格体系不能为空！";
                    return result;
                }
                // The current user supplies CustomerId for the lookups and new entries, and
                // CustomerEnCode for some of the cache keys.
                var user = TjCommon.GetUser(client);
                var clientAddList = new List<ClientAddPriceEntity>();
                var addEditList = new List<EditAddPriceModel>();
                var storeClientAddPriceBLL = new StoreClientAddPriceBLL();
                var storeClientAddPriceBatchBLL = new StoreClientAddPriceBatchBLL();
                var priceAddBLL = new StoreCommonPriceAddBLL();
                var commonSonPriceAddBLL = new StoreCommonPriceSonAddBLL();
                // Only entries with CategoryId 3 are considered, in both the edit path and the add
                // path.
                var clientAddPrices = storeClientAddPriceBLL.GetList(new { CustomerId = user?.CustomerId }.ToJson()).Where(t => t.CategoryId == 3).ToList();   //客户所有合金价格添加
                // Blank ids are dropped, so clientAddIds holds only ids that can match the
                // helper's id list.
                var clientAddIds = clientAddPrices.Select(x => x.PriceAddId)?.Where(t => t.IsNotEmpty()).ToList();

                var dataInfo = new ZJDataInfo(client);
                // The common templates are also limited to CategoryId 3 and ordered by SortCode;
                // their ids drive the add path.
                var commonPriceAdds = dataInfo.GetCommonPriceAdds(null, clientAddIds).Where(t => t.CategoryId == 3).OrderBy(t => t.SortCode).ToList();
                var commonPriceAddIds = commonPriceAdds.Select(t => t.PriceAddId).ToList();
                var commonSonPriceAdds = new List<CommonPriceSonAddEntity>();
                // Child rows are loaded once for all template ids, only when there are any, and
                // are filtered per id later.
                if (commonPriceAddIds.IsNotEmptyList())
                {
                    commonSonPriceAdds = new ZJDataInfo(client).GetCommonPriceSonAdds(commonPriceAddIds);
                }
                foreach (var node in data.ClientGlobalPriceList)
                {
                    //修改字段，才做价格体系判断
                    if (!node.GoldPriceUnitA.IsEmpty() || !node.GoldPriceUnitB.IsEmpty())
                    {
                        // GetPriceAddIdList maps the request row's gold name to the price-add ids
                        // it covers.
                        var priceAddIds = GoldNameHeper.GetPriceAddIdList(node.GoldName, true);
                        if (priceAddIds.Count() == 0)            //金价不存在基础价格表中,不走这条
                        {
                            continue;
                        }
                        //获取的clientPriceAddId不能为空
                        if (priceAddIds.IsNotEmptyList() && clientAddPrices.IsNotEmptyList())
                        {
                            foreach (var PriceAddId in priceAddIds)
                            {
                                // An id is edited only when it appears exactly in clientAddIds and
                                // the stored entry's upper-cased id equals it.
                                if (clientAddIds.Contains(PriceAddId))
                                {
                                    var priceAdd = clientAddPrices.FirstOrDefault(t => t.PriceAddId.ToUpper() == PriceAddId);
                                    //修改
                                    if (priceAdd.IsNotEmpty())
                                    {
                                        priceAdd.GoldPriceCategory = node.GoldPriceCategory;
                                        // Existing entries with AddPriceModel 1 and
                                        // AddPriceCategory 2 keep their category. For example,
                                        // with node.AddPriceCategory 1 such an entry stays at 2,
                                        // while any other entry takes 1.
                                        if (!(priceAdd.AddPriceModel == 1 && priceAdd.AddPriceCategory == 2))
                                        {
                                            priceAdd.AddPriceCategory = node.AddPriceCategory;
                                        }
                                        // The units are copied as sent, so a null unit in the
                                        // request overwrites the stored one. The edited entry is
                                        // queued with no batch list.
                                        priceAdd.GoldPriceUnitA = node.GoldPriceUnitA;
                                        priceAdd.GoldPriceUnitB = node.GoldPriceUnitB;
                                        priceAdd.CustomMark = 1;
                                        addEditList.Add(new EditAddPriceModel { AddPriceEntity = priceAdd });
                                    }
                                }
                            }
                        }
                        // resluteIds is the overlap of the template ids and this row's ids; the
                        // add loop below runs only when that overlap is not empty.
                        IEnumerable<string> resluteIds = commonPriceAddIds.Where(t => priceAddIds.Contains(t) && t.IsNotEmpty());
                        //新增 和 修改
                        if (commonPriceAddIds.IsNotEmptyList() && resluteIds.IsNotEmptyList())
                        {
                            // Each matching template becomes a new customer entry. An id with both
                            // an existing entry and a template is queued twice, once as edited and
                            // once as new.
                            foreach (var PriceAddId in commonPriceAddIds)
                            {
                                if (priceAddIds.Contains(PriceAddId))
                                {
                                    var addPrice = commonPriceAdds.FirstOrDefault(t => t.PriceAddId == PriceAddId);
                                    if (addPrice != null)
                                    {
                                        ClientAddPriceEntity clientAddOajb = new ClientAddPriceEntity();
                                        // Mapper copies the template's matching fields first. The
                                        // assignments after it then override the customer, model,
                                        // categories, units and defaults.
                                        CommonMethod.Mapper(addPrice, ref clientAddOajb);
                                        clientAddOajb.CustomerId = user.CustomerId;
                                        clientAddOajb.AddPriceModel = addPrice.DefaultModel;
                                        clientAddOajb.AddPriceCategory = node.AddPriceCategory;
                                        clientAddOajb.GoldPriceCategory = node.GoldPriceCategory;
                                        // Units fall back to the template only when the request
                                        // value is null, so an empty string is kept. For example,
                                        // with node A null and node B set, the entry gets the
                                        // template's A and the request's B.
                                        clientAddOajb.GoldPriceUnitA = node.GoldPriceUnitA == null ? addPrice.GoldPriceUnitA : node.GoldPriceUnitA;
                                        clientAddOajb.GoldPriceUnitB = node.GoldPriceUnitB == null ? addPrice.GoldPriceUnitB : node.GoldPriceUnitB;
                                        clientAddOajb.GroupGoldWeight = 0;
                                        // New entries always start with GroupGoldWeight 0 and
                                        // AccessoryAddPrice 2.
                                        clientAddOajb.AccessoryAddPrice = new decimal(2);
                                        // A template with DefaultModel 1 and DefaultCateogry 2
                                        // forces category 2 over the request value, which matches
                                        // the rule kept for existing entries above.
                                        if (addPrice.DefaultModel == 1 && addPrice.DefaultCateogry == 2)
                                        {
                                            clientAddOajb.AddPriceCategory = addPrice.DefaultCateogry;
                                        }
                                        clientAddOajb.AddPriceModel = addPrice.DefaultModel;
                                        clientAddOajb.SortCode = addPrice.SortCode;
                                        clientAddOajb.CustomMark = 1;

                                        // This template's child rows, in SortCode order, are
                                        // copied into batch entities that are saved together with
                                        // the new entry.
                                        var sonAdds = commonSonPriceAdds.Where(t => t.PriceAddId == PriceAddId).OrderBy(t => t.SortCode);
                                        var batchList = new List<ClientAddPriceBatchEntity>();
                                        if (sonAdds.IsNotEmptyList())
                                        {
                                            foreach (var item in sonAdds)
                                            {
                                                ClientAddPriceBatchEntity batch = new ClientAddPriceBatchEntity();
                                                CommonMethod.Mapper(item, ref batch);
                                                batchList.Add(batch);
                                            }
                                        }
                                        addEditList.Add(new EditAddPriceModel { AddPriceEntity = clientAddOajb, AddPriceBatchList = batchList });
                                    }
                                }
                            }
                        }
                    }

                }

                // All queued edits and additions go into one save call after every row has been
                // processed.
                storeClientAddPriceBLL.SaveAddPriceBatch(addEditList);
                // The cache keys are removed only after the save, so the next read rebuilds these
                // customer-specific caches from the saved data. Some keys use CustomerEnCode and
                // others use CustomerId.
                redisCache.RemoveCache($"ToolWcfService_ZJDataInfo_AddPriceModel_{user.CustomerEnCode}");
                redisCache.RemoveCache($"ToolWcfService_ZJDataInfo_GetShopSearchSetting_:{user.CustomerId}");
                redisCache.RemoveCache($"ToolWcfService_ZJDataInfo_GetClientAddPrices_:{user.CustomerId}");
                redisCache.RemoveCache($"ToolWcfService_ZJDataInfo_GetClientAddPriceBatches_:{user.CustomerId}");
                redisCache.RemoveCache($"ToolWcfService_ZJDataInfo_GetPriceAddRelationList_{user.CustomerId}");
                redisCache.RemoveCache($"ToolWcfService_ZJCommonInfo_GetGoldPriceList_{user.CustomerId}_3");
                redisCache.RemoveCache($"ToolWcfService_ZJCommonInfo_GetRetailGoldPriceModel_{user.CustomerEnCode}_1");
                redisCache.RemoveCache($"ToolWcfService_ZJDataInfo_GetIndexGeneralCategoryModel_{user.CustomerEnCode}_2_2_42");
                redisCache.RemoveCache($"ToolWcfService_ZJDataInfo_GetIndexGeneralCategoryModel_{user.CustomerEnCode}_1_2_43");
                result.Msg = "修改成功";
                result.Code = EnumCode.OK;
            }
            catch (Exception ex)
            {
                // The error message carries the serialized request, and the same JSON is logged as
                // an update operation.
                result.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
                LogCommon.GetRequestJson(1, OperationType.Update, MethodBase.GetCurrentMethod().Name, data.ToJson(), "");
            }
            return result;
        }
    }
}
