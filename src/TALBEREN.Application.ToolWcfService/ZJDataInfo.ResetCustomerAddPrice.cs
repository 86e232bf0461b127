/*
 * Resets one customer's add-price setup to the shared defaults for one price-add entry, then saves
 * it. ResetCustomerAddPrice works out the price-add id and the client-add-price id from each other
 * and copies the common default entry onto the customer's record. It rebuilds the customer's
 * shop-search setting from the common setting and turns the common child entries into batch rows
 * grouped by category. Those rows go through OwnDataConvert.TransAddPriceBatchList against the
 * existing rows and are saved in one call. Last, it removes the customer's Redis cache keys, and
 * it reports errors in the returned ResEntity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Learun.Cache.Factory;
using Newtonsoft.Json;
using System.IO;
using Learun.Util;
using Learun.Util.Common;
using Newtonsoft.Json.Linq;
using Learun.Cache.Base;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolWcfService.Common;
using TALBEREN.Application.ToolService.WisdomStoreWcfService;

namespace TALBEREN.Application.ToolWcfService
{
    using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
    using System.Net.Http;
    using System.Web;

    public partial class ZJDataInfo
    {
        //-------------------------------编辑添加价格model------------------------------
        #region 编辑添加价格model
        public ResEntity ResetCustomerAddPrice(ReqPriceAddModel data, RequestHead<ClientEntity> Client = null)
        {
            // The success message is only set at the end, so any early return leaves it unset.
            ResEntity res = new ResEntity().Create();
            // A supplied Client replaces the instance field, which GetUser reads below. Without
            // it, the field's current value is used.
            if (Client != null)
            {
                client = Client;
            }
            try
            {
                StoreClientAddPriceBLL storeClientAddPriceBLL = new StoreClientAddPriceBLL();
                StoreClientAddPriceBatchBLL storeClientAddPriceBatchBLL = new StoreClientAddPriceBatchBLL();
                StoreCommonPriceAddBLL storeCommonPriceAddBLL = new StoreCommonPriceAddBLL();
                StoreCommonPriceSonAddBLL storeCommonPriceSonAddBLL = new StoreCommonPriceSonAddBLL();

                ClientAddPriceEntity clientAddPriceEntity = new ClientAddPriceEntity();
                ClientShopSearchEntity clientShopSearchEntity = new ClientShopSearchEntity();

                // This local shadows the field of the same name. From here on, client is the
                // resolved user, and its CustomerId and CustomerEnCode scope every lookup and
                // cache key.
                ClientEntity client = ToolWcfService.Common.TjCommon.GetUser(this.client);
                ClientAddPriceModel clientAddPriceModel = new ClientAddPriceModel();
                List<AddPriceBatchModel> addPriceBatchList = new List<AddPriceBatchModel>();
                // List2, List11 and List12 hold categories 2, 11 and 12 only. The first list takes
                // category 1 and any other category.
                List<AddPriceBatchModel> addPriceBatchList2 = new List<AddPriceBatchModel>();
                List<AddPriceBatchModel> addPriceBatchList11 = new List<AddPriceBatchModel>();
                List<AddPriceBatchModel> addPriceBatchList12 = new List<AddPriceBatchModel>();

                #region 数据校正
                // At least one of the two ids is needed. Each can be derived from the other.
                if (data.PriceAddId.IsEmpty() && data.ClientAddPriceId.IsEmpty())
                {
                    res.Msg = "参数不能为空！"; res.Code = EnumCode.异常; return res;
                }

                // The lookup is scoped to the current customer. If no record matches, PriceAddId
                // becomes null and the block below is skipped.
                if (data.ClientAddPriceId.IsNotEmpty())
                {
                    clientAddPriceEntity = storeClientAddPriceBLL.GetList(new { CustomerId = client.CustomerId, ClientAddPriceId = data.ClientAddPriceId }.ToJson()).FirstOrDefault();
                    data.PriceAddId = clientAddPriceEntity?.PriceAddId;
                }

                if (data.PriceAddId.IsNotEmpty())
                {
                    // When only PriceAddId was given, the customer's existing record is looked up.
                    // If there is none, an empty entity takes its place so the mapping below has a
                    // target.
                    if (data.ClientAddPriceId.IsEmpty())
                    {
                        clientAddPriceEntity = storeClientAddPriceBLL.GetList(new { CustomerId = client.CustomerId, PriceAddId = data.PriceAddId }.ToJson()).FirstOrDefault();
                        data.ClientAddPriceId = clientAddPriceEntity?.ClientAddPriceId;

                        if (clientAddPriceEntity == null)
                        {
                            clientAddPriceEntity = new ClientAddPriceEntity();
                        }
                    }

                    // The common default entry for this PriceAddId is the source of the reset
                    // values. If none matches, the dereference on the next line throws and the
                    // outer catch reports it.
                    var commonPriceAddEntity = GetCommonPriceAdds(null, null, null).FirstOrDefault(t => t.PriceAddId == data.PriceAddId);
                    commonPriceAddEntity.Mapper(ref clientAddPriceModel);
                    clientAddPriceModel.AddPriceModel = commonPriceAddEntity.DefaultModel;
                    clientAddPriceModel.AddPriceCategory = commonPriceAddEntity.DefaultCateogry;
                    // A null GoldPriceCategory falls back to 1. GroupGoldWeight and
                    // AccessoryAddPrice are forced to 0 and 2.
                    clientAddPriceModel.GoldPriceCategory = commonPriceAddEntity.GoldPriceCategory ?? 1;
                    clientAddPriceModel.CustomerId = client.CustomerId;
                    clientAddPriceModel.GroupGoldWeight = 0;
                    clientAddPriceModel.AccessoryAddPrice = 2;
                    clientAddPriceModel.Mapper(ref clientAddPriceEntity);
                    // CustomMark is set after the mapping, so the copy from the model cannot
                    // overwrite it.
                    clientAddPriceEntity.CustomMark = 2;

                    //获取顾客商品查询设置
                    clientShopSearchEntity = new StoreClientShopSearchBLL().GetWcfList(new { CustomerId = client.CustomerId, PriceAddId = data.PriceAddId }.ToJson()).FirstOrDefault();
                }

                //获取商品查询设置
                var cshsList = dataService.GetCommShopSearchSetting();
                // Picks the common shop-search setting for the same PriceAddId. The
                // null-conditional covers a null list but not a missing match.
                var shopSearchSetting = cshsList?.FirstOrDefault(t => t.PriceAddId == data.PriceAddId);

                if (clientShopSearchEntity.IsNotEmpty())
                {
                    // The existing id is saved before the mapping and restored after it, so the
                    // customer's own row keeps its identity.
                    var CustomerShopSearchId = clientShopSearchEntity.CustomerShopSearchId;
                    shopSearchSetting.Mapper(ref clientShopSearchEntity);
                    // An empty common GoldWeightJson clears the customer's value instead of
                    // leaving the old one in place.
                    if (shopSearchSetting.GoldWeightJson.IsEmpty()) clientShopSearchEntity.GoldWeightJson = "";
                    clientShopSearchEntity.CustomerShopSearchId = CustomerShopSearchId;
                }
                else
                {
                    clientShopSearchEntity = new ClientShopSearchEntity();
                    shopSearchSetting.Mapper(ref clientShopSearchEntity);
                    // An empty id marks the setting as not yet stored.
                    clientShopSearchEntity.CustomerShopSearchId = "";
                }
                // These two fields are set after the mapping, so the common setting cannot
                // override them.
                clientShopSearchEntity.PriceAddMark = 1;
                clientShopSearchEntity.CustomerId = client.CustomerId;
                #endregion

                //获取默认基价添加
                var commonPriceSonAdds = storeCommonPriceSonAddBLL.GetList(new { PriceAddId = data.PriceAddId }.ToJson()).OrderBy(t => t.SortCode).ToList();
                // The child entries were sorted by SortCode, so each category list keeps that
                // order.
                if (commonPriceSonAdds.IsNotEmptyList())
                {
                    foreach (var item in commonPriceSonAdds)
                    {
                        AddPriceBatchModel addPriceBatchModel = new AddPriceBatchModel();
                        item.Mapper(ref addPriceBatchModel);
                        // The client-add-price id is attached only when it is known. For a new
                        // record it stays as mapped.
                        if (data.ClientAddPriceId.IsNotEmpty())
                        {
                            addPriceBatchModel.ClientAddPriceId = data.ClientAddPriceId;
                        }
                        // Model 2 splits entries by category. For example, categories 1, 2, 5 and
                        // 11 give the first list 1 and 5, List2 gets 2, and List11 gets 11.
                        if (clientAddPriceEntity.AddPriceModel == 2)
                        {
                            #region 根据加价类型分组
                            if (addPriceBatchModel.AddPriceCategory == 1)
                            {
                                addPriceBatchList.Add(addPriceBatchModel);
                            }
                            else if (addPriceBatchModel.AddPriceCategory == 2)
                            {
                                addPriceBatchList2.Add(addPriceBatchModel);
                            }
                            else if (addPriceBatchModel.AddPriceCategory == 11)
                            {
                                addPriceBatchList11.Add(addPriceBatchModel);
                            }
                            else if (addPriceBatchModel.AddPriceCategory == 12)
                            {
                                addPriceBatchList12.Add(addPriceBatchModel);
                            }
                            else
                            {
                                addPriceBatchList.Add(addPriceBatchModel);
                            }
                            #endregion
                        }
                        else
                        {
                            // Under model 1, only entries whose category equals the record's
                            // category are kept. For example, with record category 2 and children
                            // 1 and 2, only 2 remains. Any other model keeps every entry in the
                            // first list.
                            if (clientAddPriceEntity.AddPriceModel == 1 && addPriceBatchModel.AddPriceCategory != clientAddPriceEntity.AddPriceCategory)
                            {
                                continue;
                            }
                            addPriceBatchList.Add(addPriceBatchModel);
                        }
                    }
                }
                // All four lists are assigned even when empty, so each later conversion call
                // receives a list.
                clientAddPriceModel.AddPriceBatchList = addPriceBatchList;
                clientAddPriceModel.AddPriceBatchList2 = addPriceBatchList2;
                clientAddPriceModel.AddPriceBatchList11 = addPriceBatchList11;
                clientAddPriceModel.AddPriceBatchList12 = addPriceBatchList12;

                //顾客添加价格编辑model
                List<EditAddPriceModel> editAddPriceModels = new List<EditAddPriceModel>();
                //保存数据
                var AddPriceBatchList = new List<ClientAddPriceBatchEntity>();
                var DelAddPriceBatchList = new List<ClientAddPriceBatchEntity>();
                var HistoryAddPriceBatchList = new List<ClientAddPriceBatchEntity>();
                // Existing batch rows exist only when the record already has an id. Otherwise the
                // history list stays empty.
                if (clientAddPriceEntity.ClientAddPriceId.IsNotEmpty())
                {
                    HistoryAddPriceBatchList = storeClientAddPriceBatchBLL.GetList(new { ClientAddPriceId = clientAddPriceEntity.ClientAddPriceId }.ToJson()).OrderBy(t => t.SortCode).ToList();
                }

                // Conversion errors return a failure code with the bare message, unlike the outer
                // catch, which adds the request data.
                try
                {
                    // The same history list and the same two output lists are passed to all four
                    // calls, so results pile up in category order 1, 2, 11, 12.
                    OwnDataConvert.TransAddPriceBatchList(clientAddPriceModel.AddPriceBatchList, clientAddPriceEntity, HistoryAddPriceBatchList, ref AddPriceBatchList, ref DelAddPriceBatchList, client);
                    OwnDataConvert.TransAddPriceBatchList(clientAddPriceModel.AddPriceBatchList2, clientAddPriceEntity, HistoryAddPriceBatchList, ref AddPriceBatchList, ref DelAddPriceBatchList, client);
                    OwnDataConvert.TransAddPriceBatchList(clientAddPriceModel.AddPriceBatchList11, clientAddPriceEntity, HistoryAddPriceBatchList, ref AddPriceBatchList, ref DelAddPriceBatchList, client);
                    OwnDataConvert.TransAddPriceBatchList(clientAddPriceModel.AddPriceBatchList12, clientAddPriceEntity, HistoryAddPriceBatchList, ref AddPriceBatchList, ref DelAddPriceBatchList, client);
                }
                catch (Exception ex)
                {
                    res.Code = EnumCode.失败;
                    res.Msg = ex.Message;
                    return res;
                }

                // The delete list handed to the save is every history row loaded above. The
                // record, the new rows and the shop-search setting travel together in one model.
                editAddPriceModels.Add(new EditAddPriceModel { AddPriceEntity = clientAddPriceEntity, AddPriceBatchList = AddPriceBatchList, ShopSearchEntity = clientShopSearchEntity, DelAddPriceBatchList = HistoryAddPriceBatchList });
                // One save call carries the whole model list.
                storeClientAddPriceBLL.SaveAddPriceBatchModel(editAddPriceModels);

                // Cache keys are removed only after the save succeeds, so later reads rebuild from
                // stored data. Some keys use CustomerEnCode and others CustomerId, with fixed
                // suffixes, and only an exactly matching key is removed.
                redisCache.RemoveCache($"ToolWcfService_ZJDataInfo_AddPriceModel_{client.CustomerEnCode}");
                redisCache.RemoveCache($"ToolWcfService_ZJDataInfo_GetShopSearchSetting_:{client.CustomerId}");
                redisCache.RemoveCache($"ToolWcfService_ZJDataInfo_GetClientAddPrices_:{client.CustomerId}");
                redisCache.RemoveCache($"ToolWcfService_ZJDataInfo_GetClientAddPriceBatches_:{client.CustomerId}");
                redisCache.RemoveCache($"ToolWcfService_ZJDataInfo_GetPriceAddRelationList_{client.CustomerId}");
                redisCache.RemoveCache($"ToolWcfService_ZJCommonInfo_GetGoldPriceList_{client.CustomerId}_3");
                redisCache.RemoveCache($"ToolWcfService_ZJCommonInfo_GetRetailGoldPriceModel_{client.CustomerEnCode}_1");
                redisCache.RemoveCache($"ToolWcfService_ZJDataInfo_GetIndexGeneralCategoryModel_{client.CustomerEnCode}_2_2_42");
                redisCache.RemoveCache($"ToolWcfService_ZJDataInfo_GetIndexGeneralCategoryModel_{client.CustomerEnCode}_1_2_43");

                // Reached only when the save and the cache removals finished without throwing.
                res.Msg = "操作成功！";
            }
            catch (Exception ex)
            {
                // Wraps the message with the serialized request and the method name, so the logged
                // error shows which input failed.
                res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
            // Every path that does not return early ends here with either the success message or
            // the recorded error.
            return res;
        }
        #endregion
    }
}
