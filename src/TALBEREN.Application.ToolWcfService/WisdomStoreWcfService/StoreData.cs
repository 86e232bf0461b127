/*
 * Builds the price add-on ("预加设定") view for the calling customer, exposed through the IStoreData
 * service contract. After verifying the client, it picks one add-on header: the customer's own
 * record when one exists, otherwise a common template filled with defaults. It then loads the
 * header's batch rows, splits them into lists according to the header's pricing model, and works
 * out the base gold price and the unit sale price. Last, it attaches a shop search setting, found
 * first among the customer's settings, then among the common settings, else newly built.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolService.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common;
using TALBEREN.Application.ToolWcfService.Common.Help;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Util;
using Learun.Util.Common;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;

namespace TALBEREN.Application.ToolWcfService
{
    public partial class StoreData : IStoreData
    {
        #region 预加设定
        /// <summary>
        /// 预加设定
        /// </summary>
        /// <returns></returns>
        public ResEntity<ClientAddPriceModel> GetAddPriceBatchList(ReqPriceAddModel data)
        {
            ResEntity<ClientAddPriceModel> res = new ResEntity<ClientAddPriceModel>().Create();
            // The verification result is kept in the class member client because later steps read
            // it again: the gold price and shop-setting helpers and the brand-mark lookup all take
            // it. When verification fails, the method returns the error at once, before the timer
            // starts, so that reply carries no cost time.
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.Success)
            {
                res.Error(client); return res;
            }

            Stopwatch timer = CommonHelper.TimerStart();
            try
            {
                // The request is rejected only when neither id is given. Either one alone is
                // enough, because the branches below can reach a header through ClientAddPriceId
                // or through PriceAddId.
                if ((data?.PriceAddId).IsEmpty())
                {
                    if ((data?.ClientAddPriceId).IsEmpty())
                    {
                        res.Code = EnumCode.Fail;
                        res.Costtime = CommonHelper.TimerEnd(timer);
                        res.Msg = "加价机制不能为空";
                        return res;
                    }
                }
                // The user's CustomerId scopes every customer-specific lookup below and is stamped
                // on any template-derived model or default setting.
                ClientEntity user = TjCommon.GetUser(client);

                ClientAddPriceModel resModel = new ClientAddPriceModel();
                // Four buckets keyed by add-on category. List 2, list 11 and list 12 get rows only
                // under model 2. Under every other model, all kept rows go into the first list.
                List<AddPriceBatchModel> addPriceBatchList = new List<AddPriceBatchModel>();
                List<AddPriceBatchModel> addPriceBatchList2 = new List<AddPriceBatchModel>();
                List<AddPriceBatchModel> addPriceBatchList11 = new List<AddPriceBatchModel>();
                List<AddPriceBatchModel> addPriceBatchList12 = new List<AddPriceBatchModel>();
                StoreClientAddPriceBLL clientAddPriceBLL = new StoreClientAddPriceBLL();
                StoreClientAddPriceBatchBLL clientAddPriceBatchBLL = new StoreClientAddPriceBatchBLL();
                StoreCommonPriceAddBLL commonPriceAddBLL = new StoreCommonPriceAddBLL();
                StoreCommonPriceSonAddBLL commonPriceSonAddBLL = new StoreCommonPriceSonAddBLL();

                // Both reference lists are loaded up front, whichever branch runs. They are only
                // read after the header has been chosen.
                var baseGoldPriceList = new ZJCommonInfo(client).GetBaseGoldPrice(null, null);
                var shopSearchSettingList = new ZJDataInfo(client).GetShopSearchSetting(null);

                // A ClientAddPriceId takes precedence. The PriceAddId from the request is used
                // here only when the customer record is missing and the common template has to be
                // loaded.
                if (data.ClientAddPriceId.IsNotEmpty())
                {
                    var clientAddPriceEntity = clientAddPriceBLL.GetList(new
                    {
                        ClientAddPriceId = data.ClientAddPriceId,
                        CustomerId = user.CustomerId
                    }.ToJson()).FirstOrDefault();
                    // No customer record: the common template is copied and given defaults, with
                    // gold price category 1 when unset, accessory add-price 2 and group gold
                    // weight 0. The batch list below then stays empty, because this branch does
                    // not load the template's child rows.
                    if (clientAddPriceEntity == null)
                    {
                        var commonPriceAddEntity = commonPriceAddBLL.GetList(new
                        {
                            PriceAddId = data.PriceAddId
                        }.ToJson()).FirstOrDefault();
                        CommonMethod.Mapper(commonPriceAddEntity, ref resModel);
                        resModel.AddPriceModel = commonPriceAddEntity.DefaultModel;
                        resModel.AddPriceCategory = commonPriceAddEntity.DefaultCateogry;
                        resModel.GoldPriceCategory = commonPriceAddEntity.GoldPriceCategory ?? 1;
                        resModel.CustomerId = user.CustomerId;
                        resModel.GroupGoldWeight = 0;
                        resModel.AccessoryAddPrice = 2;
                    }
                    else
                    {
                        CommonMethod.Mapper(clientAddPriceEntity, ref resModel);
                        // For a customer record, an empty CustomMark or WorkFeeCategory becomes 1,
                        // so callers always get a concrete value for both.
                        resModel.CustomMark = resModel.CustomMark.IsEmpty() ? 1 : resModel.CustomMark;
                        resModel.WorkFeeCategory = resModel.WorkFeeCategory.IsEmpty() ? 1 : resModel.WorkFeeCategory;
                    }
                    // Batch rows come back sorted by SortCode, so each bucket keeps the stored
                    // order.
                    List<ClientAddPriceBatchEntity> clientAddPriceBatchListEntity = clientAddPriceEntity == null
                        ? new List<ClientAddPriceBatchEntity>()
                        : clientAddPriceBatchBLL.GetList(new
                        {
                            ClientAddPriceId = clientAddPriceEntity.ClientAddPriceId
                        }.ToJson()).OrderBy(t => t.SortCode).ToList();
                    if (clientAddPriceBatchListEntity.IsNotEmptyList())
                    {
                        AddPriceBatchModel model = new AddPriceBatchModel();
                        foreach (var item in clientAddPriceBatchListEntity)
                        {
                            // A new model is created for each row so that every list entry is a
                            // separate object. Reusing one instance would leave every entry
                            // showing the last row mapped.
                            model = new AddPriceBatchModel();
                            CommonMethod.Mapper(item, ref model);
                            //明料加法
                            if (clientAddPriceEntity.AddPriceModel == 2)
                            {
                                if (model.AddPriceCategory == 1)
                                {
                                    addPriceBatchList.Add(model);
                                }
                                else if (model.AddPriceCategory == 2)
                                {
                                    addPriceBatchList2.Add(model);
                                }
                                else if (model.AddPriceCategory == 11)
                                {
                                    addPriceBatchList11.Add(model);
                                }
                                else if (model.AddPriceCategory == 12)
                                {
                                    addPriceBatchList12.Add(model);
                                }
                                else
                                {
                                    addPriceBatchList.Add(model);
                                }
                            }
                            //IF基料
                            else if (clientAddPriceEntity.AddPriceModel == 1 && model.AddPriceCategory != clientAddPriceEntity.AddPriceCategory)
                            {
                                continue;
                            }
                            else
                            {
                                addPriceBatchList.Add(model);
                            }
                        }
                    }
                }
                else
                {
                    // Without a ClientAddPriceId, the customer's own record is looked up by
                    // PriceAddId plus CustomerId.
                    var clientAddPriceEntity = clientAddPriceBLL.GetList(new
                    {
                        PriceAddId = data.PriceAddId,
                        CustomerId = user.CustomerId
                    }.ToJson()).FirstOrDefault();
                    // The customer has no record of its own, so the common template supplies the
                    // header, with the same defaults as the first branch. Unlike the first branch,
                    // it also supplies the child rows, taken from the template's son entries.
                    if (clientAddPriceEntity == null)
                    {
                        var commonPriceAddEntity = commonPriceAddBLL.GetList(new
                        {
                            PriceAddId = data.PriceAddId
                        }.ToJson()).FirstOrDefault();
                        CommonMethod.Mapper(commonPriceAddEntity, ref resModel);
                        resModel.CustomerId = user.CustomerId;
                        resModel.AddPriceModel = commonPriceAddEntity.DefaultModel;
                        resModel.AddPriceCategory = commonPriceAddEntity.DefaultCateogry;
                        resModel.GoldPriceCategory = commonPriceAddEntity.GoldPriceCategory ?? 1;
                        resModel.AccessoryAddPrice = 2;
                        resModel.GroupGoldWeight = 0;
                        // The template's child rows are sorted by SortCode and go through the same
                        // bucketing, driven by the model that has just been set on resModel.
                        List<CommonPriceSonAddEntity> commonPriceSonAddList = commonPriceSonAddBLL.GetList(new { PriceAddId = data.PriceAddId }.ToJson())
                            .OrderBy(t => t.SortCode).ToList();
                        if (commonPriceSonAddList.IsNotEmptyList())
                        {
                            AddPriceBatchModel model = new AddPriceBatchModel();
                            foreach (var item in commonPriceSonAddList)
                            {
                                model = new AddPriceBatchModel();
                                CommonMethod.Mapper(item, ref model);
                                //明料加法
                                if (resModel.AddPriceModel == 2)
                                {
                                    if (model.AddPriceCategory == 1)
                                    {
                                        addPriceBatchList.Add(model);
                                    }
                                    else if (model.AddPriceCategory == 2)
                                    {
                                        addPriceBatchList2.Add(model);
                                    }
                                    else if (model.AddPriceCategory == 11)
                                    {
                                        addPriceBatchList11.Add(model);
                                    }
                                    else if (model.AddPriceCategory == 12)
                                    {
                                        addPriceBatchList12.Add(model);
                                    }
                                    else
                                    {
                                        addPriceBatchList.Add(model);
                                    }
                                }
                                //IF基料
                                else if (resModel.AddPriceModel == 1 && model.AddPriceCategory != resModel.AddPriceCategory)
                                {
                                    continue;
                                }
                                else
                                {
                                    addPriceBatchList.Add(model);
                                }
                            }
                        }
                    }
                    else
                    {
                        // The customer has its own record. It is mapped as-is, with no CustomMark
                        // or WorkFeeCategory defaulting, and its batch rows are fetched by the
                        // ClientAddPriceId just mapped onto resModel.
                        CommonMethod.Mapper(clientAddPriceEntity, ref resModel);
                        List<ClientAddPriceBatchEntity> clientAddPriceBatchListEntity = clientAddPriceBatchBLL.GetList(new { ClientAddPriceId = resModel.ClientAddPriceId }.ToJson()).OrderBy(t => t.SortCode).ToList();
                        if (clientAddPriceBatchListEntity.IsNotEmptyList())
                        {
                            AddPriceBatchModel model = new AddPriceBatchModel();
                            foreach (var item in clientAddPriceBatchListEntity)
                            {
                                model = new AddPriceBatchModel();
                                CommonMethod.Mapper(item, ref model);
                                //明料加法
                                if (clientAddPriceEntity.AddPriceModel == 2)
                                {
                                    if (model.AddPriceCategory == 1)
                                    {
                                        addPriceBatchList.Add(model);
                                    }
                                    else if (model.AddPriceCategory == 2)
                                    {
                                        addPriceBatchList2.Add(model);
                                    }
                                    else if (model.AddPriceCategory == 11)
                                    {
                                        addPriceBatchList11.Add(model);
                                    }
                                    else if (model.AddPriceCategory == 12)
                                    {
                                        addPriceBatchList12.Add(model);
                                    }
                                    else
                                    {
                                        addPriceBatchList.Add(model);
                                    }
                                }
                                //IF基料
                                else if (clientAddPriceEntity.AddPriceModel == 1 && model.AddPriceCategory != clientAddPriceEntity.AddPriceCategory)
                                {
                                    continue;
                                }
                                else
                                {
                                    addPriceBatchList.Add(model);
                                }
                            }
                        }
                    }
                }
                // The base gold price is matched by a gold name derived from the header's
                // PriceAddId. When no price carries that name, the ?. chain leaves BaseGoldPrice
                // unset.
                resModel.BaseGoldPrice = baseGoldPriceList.Data.FirstOrDefault(t => t.GoldName == GoldNameHeper.GetBaseGoldName(resModel.PriceAddId))?.Price.ToDecimal();
                // The unit sale price is normally the base price plus the per-unit add-on. For
                // example, a base of 400 and GoldPriceUnitA of 20 gives 420.
                resModel.UnitASalePrice = resModel.GoldPriceUnitA + resModel.BaseGoldPrice;
                if (resModel.CategoryId == 4)
                {
                    // Category 4 subtracts instead, so the same numbers give 400 − 20 = 380.
                    resModel.UnitASalePrice = resModel.BaseGoldPrice - resModel.GoldPriceUnitA;
                }
                // Each bucket is sorted by SortCode again before it is returned.
                resModel.AddPriceBatchList = addPriceBatchList?.OrderBy(t => t.SortCode).ToList();
                resModel.AddPriceBatchList2 = addPriceBatchList2?.OrderBy(t => t.SortCode).ToList();
                resModel.AddPriceBatchList11 = addPriceBatchList11?.OrderBy(t => t.SortCode).ToList();
                resModel.AddPriceBatchList12 = addPriceBatchList12?.OrderBy(t => t.SortCode).ToList();
                // The customer's settings are searched by PriceAddId, compared in upper case so
                // letter case does not matter. The request's PriceAddId is preferred; the header's
                // is used when the request has none.
                resModel.ShopSearchSetting = shopSearchSettingList.FirstOrDefault(t => t.PriceAddId.ToUpper() == (data.PriceAddId ?? resModel.PriceAddId)?.ToUpper());
                if (resModel.ShopSearchSetting == null)
                {
                    // Fallback order: customer settings, then the common settings from DataCenter,
                    // then a default built here. A setting is therefore always present for the
                    // steps below.
                    var commonShopSearchSettingList = new DataCenter().GetCommShopSearchSetting().ToList();
                    resModel.ShopSearchSetting = commonShopSearchSettingList.FirstOrDefault(t => t.PriceAddId.ToUpper() == (data.PriceAddId ?? resModel.PriceAddId)?.ToUpper());
                    if (resModel.ShopSearchSetting == null)
                    {
                        // In the built default only EnabledMark, FeePriceMark and GoldPriceMark
                        // are 1; PriceAddMark, GoldWeightMark and GoldWeightShopMark are 0. It
                        // starts with an empty gold-weight list.
                        resModel.ShopSearchSetting = new ShopSearchSetting()
                        {
                            CustomerId = user.CustomerId,
                            PriceAddId = resModel.PriceAddId,
                            GoldWeightList = new List<GoldWeightItem>(),
                            EnabledMark = 1,
                            PriceAddMark = 0,
                            GoldWeightMark = 0,
                            GoldWeightShopMark = 0,
                            FeePriceMark = 1,
                            GoldPriceMark = 1,
                        };
                    }
                }
                // An empty CustomerId marks a setting taken from the common list. It is assigned
                // to the current customer, and its CustomerShopSearchId is cleared so that it
                // carries no record id of its own.
                if (resModel.ShopSearchSetting.CustomerId.IsEmpty())
                {
                    resModel.ShopSearchSetting.CustomerId = user.CustomerId;
                    resModel.ShopSearchSetting.CustomerShopSearchId = "";
                }
                // The gold weights are stored as JSON. They are parsed into GoldWeightList when
                // present; otherwise the list is reset to empty, so callers never receive a stale
                // or missing list.
                if (resModel.ShopSearchSetting.GoldWeightJson.IsNotEmpty())
                {
                    resModel.ShopSearchSetting.GoldWeightList = resModel.ShopSearchSetting.GoldWeightJson.ToList<GoldWeightItem>();
                }
                else
                {
                    resModel.ShopSearchSetting.GoldWeightList = new List<GoldWeightItem>();
                }
                // BrandMark is taken from the group config check for this customer, with type
                // argument 2 and the setting's PriceAddId.
                resModel.ShopSearchSetting.BrandMark = new StoreGroupConfigBLL().IsUserEditConfig(client.Data.CustomerId, 2, resModel?.ShopSearchSetting?.PriceAddId);
                // res.Data is set only after every step has succeeded. On an exception it is left
                // as it was.
                res.Data = resModel;
            }
            catch (Exception ex)
            {
                // The error message has the serialized request appended and is tagged with this
                // method's name. The exception is not rethrown; the caller receives it in the
                // response.
                res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), System.Reflection.MethodBase.GetCurrentMethod().Name);
            }

            // The cost time is recorded for both the success path and the exception path. The
            // early validation return set its own cost time before leaving.
            res.Costtime = CommonHelper.TimerEnd(timer);
            return res;
        }
        #endregion
    }
}
