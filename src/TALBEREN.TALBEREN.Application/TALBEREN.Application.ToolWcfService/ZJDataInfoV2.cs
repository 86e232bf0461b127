/*
 * Resets one customer's price-markup setup to a common markup template, scoped to the customer
 * resolved from the request client. The customer record is found by its own id or by the template
 * id. The template's header and shop-search settings are copied onto it, and batch lines are
 * rebuilt from the template's child rows and sorted into four lists by markup category.
 * OwnDataConvert.TransAddPriceBatchList reconciles those lists with the batches already stored,
 * everything is saved in one call, and then the customer's cache entries are cleared. It relies on
 * the instance fields client, dataService and redisCache.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolService.WisdomStoreWcfService;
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
    public partial class ZJDataInfoV2
    {
        /// <summary>
        /// 保存客户加价新增/修改数据
        /// </summary>
        /// <param name="data">加价数据对象</param>
        /// <returns></returns>
        public ResEntity ResetCustomerAddPrice(ReqPriceAddModel data, RequestHead<ClientEntity> Client = null)
        {
            // Every failure path sets Code to Fail; the success path only sets Msg and keeps the
            // code that Create() produced.
            var res = new ResEntity().Create();
            #region 多方式登录用户传comCode

            // This assigns the instance field, so a passed client stays in effect for later calls
            // on the same object; GetUser below reads that field.
            if (Client != null) this.client = Client;

            #endregion
            try
            {
                StoreClientAddPriceBLL bll = new StoreClientAddPriceBLL();
                StoreClientAddPriceBatchBLL batchbll = new StoreClientAddPriceBatchBLL();
                StoreCommonPriceAddBLL pricebll = new StoreCommonPriceAddBLL();
                StoreCommonPriceSonAddBLL sonbll = new StoreCommonPriceSonAddBLL();

                ClientAddPriceEntity clientAddPriceEntity = new ClientAddPriceEntity();
                ClientShopSearchEntity ClientShopSearchEntity = new ClientShopSearchEntity();

                // The user's CustomerId scopes every lookup below, and its CustomerEnCode and
                // CustomerId form the cache keys cleared at the end.
                var user = TjCommon.GetUser(client);
                ClientAddPriceModel AddPrice = new ClientAddPriceModel();
                List<AddPriceBatchModel> AddPriceBatchList = new List<AddPriceBatchModel>();//金价
                List<AddPriceBatchModel> AddPriceBatchList2 = new List<AddPriceBatchModel>();//工费
                List<AddPriceBatchModel> AddPriceBatchList11 = new List<AddPriceBatchModel>();//K金价
                List<AddPriceBatchModel> AddPriceBatchList12 = new List<AddPriceBatchModel>();//K成色

                #region 处理数据

                // At least one id is required; with both empty nothing can be resolved.
                if (data.PriceAddId.IsEmpty() && data.ClientAddPriceId.IsEmpty())
                {
                    res.Msg = "参数不能为空！";
                    res.Code = Learun.Util.EnumCode.Fail;
                    return res;
                }

                // The result is filtered again by CustomerId, so a record owned by another
                // customer counts as missing. A found record's PriceAddId replaces whatever
                // PriceAddId the caller sent.
                if (data.ClientAddPriceId.IsNotEmpty())
                {
                    clientAddPriceEntity = bll.GetList(new { CustomerId = user.CustomerId, ClientAddPriceId = data.ClientAddPriceId }.ToJson())
                        .FirstOrDefault(t => t.CustomerId == user.CustomerId);
                    if (clientAddPriceEntity == null)
                    {
                        res.Msg = "数据不存在！";
                        res.Code = Learun.Util.EnumCode.Fail;
                        return res;
                    }
                    data.PriceAddId = clientAddPriceEntity?.PriceAddId;
                }

                if (data.PriceAddId.IsNotEmpty())
                {
                    #region 客户加价

                    // When only the template id is given, the customer's existing record for that
                    // template is reused, so it is updated rather than duplicated. If none exists,
                    // a blank entity with an empty ClientAddPriceId stands for a new record.
                    if (data.ClientAddPriceId.IsEmpty())
                    {
                        clientAddPriceEntity = bll.GetList(new { CustomerId = user.CustomerId, PriceAddId = data.PriceAddId }.ToJson()).FirstOrDefault();
                        data.ClientAddPriceId = clientAddPriceEntity?.ClientAddPriceId;

                        if (clientAddPriceEntity == null)
                        {
                            clientAddPriceEntity = new ClientAddPriceEntity();
                        }
                    }
                    // If no template matches PriceAddId, the dereferences below throw and the
                    // outer catch reports the error.
                    var commonPriceAddEntity = GetCommonPriceAdds(null, null, null).FirstOrDefault(t => t.PriceAddId == data.PriceAddId);

                    // The template is copied into AddPrice and its defaults are then forced.
                    // Mapping AddPrice onto the customer entity afterwards makes those values
                    // overwrite the customer's stored header fields.
                    CommonMethod.Mapper(commonPriceAddEntity, ref AddPrice);

                    AddPrice.AddPriceModel = commonPriceAddEntity.DefaultModel;
                    AddPrice.AddPriceCategory = commonPriceAddEntity.DefaultCateogry;
                    AddPrice.GoldPriceCategory = commonPriceAddEntity.GoldPriceCategory ?? 1;
                    AddPrice.CustomerId = user.CustomerId;
                    AddPrice.GroupGoldWeight = 0;
                    AddPrice.AccessoryAddPrice = 2;
                    CommonMethod.Mapper(AddPrice, ref clientAddPriceEntity);
                    clientAddPriceEntity.CustomMark = 2;

                    // This is null when the customer has no shop-search setting for this template,
                    // which selects the else branch below.
                    ClientShopSearchEntity = new StoreClientShopSearchBLL().GetWcfList(new { CustomerId = user.CustomerId, PriceAddId = data.PriceAddId }.ToJson()).FirstOrDefault();


                    #endregion
                }

                // This reads the common shop-search setting for the template, whichever way
                // PriceAddId was obtained.
                var shopSearchSetting = dataService.GetCommShopSearchSetting()?.FirstOrDefault(t => t.PriceAddId == data.PriceAddId);

                // The customer's own row id is saved before the overwrite and restored after it,
                // so the save updates that row. An empty common GoldWeightJson is written as an
                // empty string.
                if (ClientShopSearchEntity.IsNotEmpty())
                {
                    string Id = ClientShopSearchEntity.CustomerShopSearchId;
                    CommonMethod.Mapper(shopSearchSetting, ref ClientShopSearchEntity);
                    if (shopSearchSetting.GoldWeightJson.IsEmpty())
                    {
                        ClientShopSearchEntity.GoldWeightJson = "";
                    }

                    ClientShopSearchEntity.CustomerShopSearchId = Id;
                }
                else
                {
                    // A new setting gets an empty CustomerShopSearchId.
                    ClientShopSearchEntity = new ClientShopSearchEntity();
                    CommonMethod.Mapper(shopSearchSetting, ref ClientShopSearchEntity);
                    ClientShopSearchEntity.CustomerShopSearchId = "";
                }


                ClientShopSearchEntity.PriceAddMark = 1;
                ClientShopSearchEntity.CustomerId = user.CustomerId;



                #region 子类
                // Template child rows are ordered by SortCode, so every batch list keeps the
                // template's order.
                List<CommonPriceSonAddEntity> priceSonAddList = sonbll
                    .GetList(new { PriceAddId = data.PriceAddId }.ToJson())
                    .OrderBy(t => t.SortCode)
                    .ToList();


                if (priceSonAddList.IsNotEmptyList())
                {
                    foreach (var item in priceSonAddList)
                    {
                        var AddPriceBatch = new AddPriceBatchModel();
                        CommonMethod.Mapper(item, ref AddPriceBatch);
                        // Batches are linked only when the customer record already exists; for a
                        // new record the id is left empty here.
                        if (data.ClientAddPriceId.IsNotEmpty())
                        {
                            AddPriceBatch.ClientAddPriceId = data.ClientAddPriceId;
                        }

                        // Under model 2, categories 1, 2, 11 and 12 each go to their own list, and
                        // any other category falls to the final else and joins the first list.
                        // Under model 1, only rows matching the header's category are kept. For
                        // example, with a header category of 2, a category 1 row is skipped and a
                        // category 2 row goes to AddPriceBatchList. Under any other model, every
                        // row goes to the first list.
                        if (clientAddPriceEntity.AddPriceModel == 2 && AddPriceBatch.AddPriceCategory == 1)
                        {
                            AddPriceBatchList.Add(AddPriceBatch);
                        }
                        else if (clientAddPriceEntity.AddPriceModel == 2 && AddPriceBatch.AddPriceCategory == 2)
                        {
                            AddPriceBatchList2.Add(AddPriceBatch);
                        }
                        else if (clientAddPriceEntity.AddPriceModel == 2 && AddPriceBatch.AddPriceCategory == 11)
                        {
                            AddPriceBatchList11.Add(AddPriceBatch);
                        }
                        else if (clientAddPriceEntity.AddPriceModel == 2 && AddPriceBatch.AddPriceCategory == 12)
                        {
                            AddPriceBatchList12.Add(AddPriceBatch);
                        }
                        else if (clientAddPriceEntity.AddPriceModel == 1 && (AddPriceBatch.AddPriceCategory != clientAddPriceEntity.AddPriceCategory))
                        {
                            continue;
                        }
                        else
                        {
                            AddPriceBatchList.Add(AddPriceBatch);
                        }

                    }
                }

                AddPrice.AddPriceBatchList = AddPriceBatchList;
                AddPrice.AddPriceBatchList2 = AddPriceBatchList2;
                AddPrice.AddPriceBatchList11 = AddPriceBatchList11;
                AddPrice.AddPriceBatchList12 = AddPriceBatchList12;

                #region 保存加价数据
                //实物加价批次们
                List<EditAddPriceModel> entityList = new List<EditAddPriceModel>();
                List<ClientAddPriceBatchEntity> _AddPriceBatchList = new List<ClientAddPriceBatchEntity>();
                List<ClientAddPriceBatchEntity> DelAddPriceBatchList = new List<ClientAddPriceBatchEntity>();
                List<ClientAddPriceBatchEntity> ExistAddPriceBatchList = new List<ClientAddPriceBatchEntity>();
                //已有的批次明细
                if (clientAddPriceEntity.ClientAddPriceId.IsNotEmpty())
                {

                    ExistAddPriceBatchList = batchbll
                        .GetList(new { ClientAddPriceId = clientAddPriceEntity.ClientAddPriceId }.ToJson())
                        .OrderBy(t => t.SortCode).ToList();
                }

                // All four calls compare against the same existing batches and append to the same
                // save and delete lists, so the call order fixes the order of _AddPriceBatchList.
                try
                {
                    OwnDataConvert.TransAddPriceBatchList(AddPrice.AddPriceBatchList, clientAddPriceEntity, ExistAddPriceBatchList, ref _AddPriceBatchList, ref DelAddPriceBatchList, user);
                    OwnDataConvert.TransAddPriceBatchList(AddPrice.AddPriceBatchList2, clientAddPriceEntity, ExistAddPriceBatchList, ref _AddPriceBatchList, ref DelAddPriceBatchList, user);
                    OwnDataConvert.TransAddPriceBatchList(AddPrice.AddPriceBatchList11, clientAddPriceEntity, ExistAddPriceBatchList, ref _AddPriceBatchList, ref DelAddPriceBatchList, user);
                    OwnDataConvert.TransAddPriceBatchList(AddPrice.AddPriceBatchList12, clientAddPriceEntity, ExistAddPriceBatchList, ref _AddPriceBatchList, ref DelAddPriceBatchList, user);
                }
                catch (Exception ex)
                {
                    // A conversion failure returns the exception message directly, without the
                    // request-data wrapping the outer catch adds.
                    res.Code = Learun.Util.EnumCode.Fail;
                    res.Msg = ex.Message;
                    return res;
                }
                // Header, batches, shop-search setting and deletions travel together in a single
                // model, so SaveAddPriceBatchModel receives them in one call.
                entityList.Add(new EditAddPriceModel()
                {
                    AddPriceEntity = clientAddPriceEntity,
                    AddPriceBatchList = _AddPriceBatchList,
                    ShopSearchEntity = ClientShopSearchEntity,
                    DelAddPriceBatchList = DelAddPriceBatchList
                });

                bll.SaveAddPriceBatchModel(entityList);
                #endregion

                // These keys are removed only after the save, so the next reads rebuild from
                // stored data. Each key string must match exactly the one its reader writes,
                // including the fixed suffixes.
                redisCache.RemoveCache("ToolWcfService_ZJDataInfoV2_AddPriceModel_" + user.CustomerEnCode);
                redisCache.RemoveCache("ToolWcfService_ZJDataInfoV2_GetShopSearchSetting_:" + user.CustomerId);
                redisCache.RemoveCache("ToolWcfService_ZJDataInfoV2_GetClientAddPrices_:" + user.CustomerId);
                redisCache.RemoveCache("ToolWcfService_ZJDataInfoV2_GetClientAddPriceBatches_:" + user.CustomerId);
                redisCache.RemoveCache("ToolWcfService_ZJDataInfoV2_GetPriceAddRelationList_" + user.CustomerId);
                redisCache.RemoveCache("ToolWcfService_ZJCommonInfo_GetGoldPriceList_" + user.CustomerId + "_3");
                redisCache.RemoveCache("ToolWcfService_ZJCommonInfo_GetRetailGoldPriceModel_" + user.CustomerEnCode + "_1");
                redisCache.RemoveCache("ToolWcfService_ZJDataInfoV2_GetIndexGeneralCategoryModel_" + user.CustomerEnCode + "_2_2_42");

                redisCache.RemoveCache("ToolWcfService_ZJDataInfoV2_GetIndexGeneralCategoryModel_" + user.CustomerEnCode + "_1_2_43");

                res.Msg = "操作成功！";
                #endregion

                #endregion

            }
            catch (Exception ex)
            {
                // The error message has the serialized request appended and is recorded under this
                // method's name.
                res.Error(new Exception(ex.Message + ";ErrData:" + (data).ToJson()), System.Reflection.MethodBase.GetCurrentMethod().Name);
            }

            return res;
        }
    }
}
