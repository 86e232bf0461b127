/*
 * Saves one customer's price markup configuration and returns the outcome as a ResEntity instead
 * of throwing. It checks the request, maps the price model and its shop search setting onto
 * entities owned by the current user, and refuses changes to locked settings. The four child batch
 * lists are split into rows to write and rows to delete. When the customer's Four9ToThree9Mark
 * role is on and the scheme is 999, a second entry is built from the customer's 9999 scheme. Both
 * entries are saved in one call, and then the customer's price and display caches are cleared.
 */
using Dapper;
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolService;
using TALBEREN.Application.ToolWcfService.Common;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Cache.Base;
using Learun.Cache.Factory;
using Learun.DataBase.Repository;
using Learun.Util;
using Learun.Util.Common;
using Learun.Util.Operat;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;

namespace TALBEREN.Application.ToolWcfService
{
    /// <summary>
    /// 数据处理类
    /// </summary>
    public partial class ZJDataInfoV2
    {
        /// <summary>
        ///编辑客户价格配置
        /// </summary>
        public ResEntity EditCustomerAddPrice(ReqEditAddPriceModel data, RequestHead<ClientEntity> Client = null)
        {
            // The result starts from Create(). Each early exit sets Code to Failed and a message,
            // and only the path that reaches the save and cache clearing sets Success.
            ResEntity res = new ResEntity().Create();
            // A non-null Client replaces the instance's client, which TjCommon.GetUser,
            // this.client.Data.CustomerId and ZJCommonInfo read later. A null argument keeps the
            // client the instance already holds.
            if (Client != null)
            {
                client = Client;
            }
            try
            {

                // A missing price system is rejected before any user lookup or database read
                // happens.
                if (data.ClientAddPriceModel == null)
                {
                    res.Code = EnumCode.Failed;
                    res.Msg = "价格体系不能为空！";
                    return res;
                }
                //获取用户信息
                var userInfo = TjCommon.GetUser(client);
                var amodel = data.ClientAddPriceModel;
                // oldon and onn are filled by reference from every TransAddPriceBatchList call
                // below. They are later saved as AddPriceBatchList and DelAddPriceBatchList.
                var oldon = new List<ClientAddPriceBatchEntity>();
                var onn = new List<ClientAddPriceBatchEntity>();
                //旧的子级配置    
                var oldPriceAddBatchIdList = new List<ClientAddPriceBatchEntity>();

                StoreClientAddPriceBLL bll = new StoreClientAddPriceBLL();
                StoreClientAddPriceBatchBLL bnll = new StoreClientAddPriceBatchBLL();
                StoreCommonPriceAddBLL commonpricebll = new StoreCommonPriceAddBLL();
                StoreCommonPriceSonAddBLL commonpricesonbll = new StoreCommonPriceSonAddBLL();
                List<EditAddPriceModel> EditAddPriceModelList = new List<EditAddPriceModel>();

                var an = new ClientAddPriceEntity();
                var shopSearchSetting = new ClientShopSearchEntity();
                // The price model's CategoryId is placed on the search setting before the
                // ShopSearchSetting mapping runs.
                if (amodel.CategoryId.IsNotEmpty())
                {
                    shopSearchSetting.CategoryId = amodel.CategoryId;
                }

                CommonMethod.Mapper<ClientAddPriceEntity, ClientAddPriceModel>(amodel, ref an);
                CommonMethod.Mapper(amodel.ShopSearchSetting, ref shopSearchSetting);
                // CustomerId always comes from the signed-in user, never from the request, so the
                // saved rows belong to the caller.
                an.CustomerId = userInfo.CustomerId;

                // If the search setting carries no scheme id, it falls back to the price model's
                // PriceAddId.
                if (shopSearchSetting.PriceAddId.IsEmpty())
                {
                    shopSearchSetting.PriceAddId = an.PriceAddId;
                }
                shopSearchSetting.CustomerId = userInfo.CustomerId;
                // More than 5 intervals are rejected. With 1 to 5 intervals, the single Min/Max
                // range is zeroed and the list is stored as JSON; for example, 3 intervals give
                // 0/0 and a 3-item JSON array. With no list, GoldWeightJson is set to an empty
                // string.
                if (amodel.ShopSearchSetting.GoldWeightList.IsNotEmptyList())
                {
                    if (amodel.ShopSearchSetting.GoldWeightList.Count() > 5)
                    {
                        res.Code = EnumCode.Failed;
                        res.Msg = $"最大只能配置 5条 金重区间！";
                        return res;
                    }
                    shopSearchSetting.MinGoldWeight = 0;
                    shopSearchSetting.MaxGoldWeight = 0;
                    shopSearchSetting.GoldWeightJson = amodel.ShopSearchSetting.GoldWeightList.ToJson();
                }
                else
                {
                    shopSearchSetting.GoldWeightJson = "";
                }
                CommonMethod.Modify(userInfo, ref an);
                ShopSearchSetting mss = new ShopSearchSetting();
                // mss first takes the stored search setting, if one is found, and the request's
                // ShopSearchSetting is then mapped over it. The lock check below compares this
                // merged view with the stored record.
                var modelArc = new StoreClientShopSearchBLL().GetEntity(amodel?.ShopSearchSetting?.CustomerShopSearchId);
                if (modelArc != null)
                {
                    CommonMethod.Mapper(modelArc, ref mss);
                }

                CommonMethod.Mapper(amodel?.ShopSearchSetting, ref mss);


                // When this group config check is true, the setting is locked. The edit goes
                // through only if the gold weight list and the five mark fields all equal the
                // stored ones.
                var modelGroupCode = new StoreGroupConfigBLL().IsUserEditConfig(this.client.Data.CustomerId, 2, amodel?.ShopSearchSetting?.PriceAddId); ;
                if (modelGroupCode)
                {
                    // If no stored record exists, this is false, so a locked edit fails. A stored
                    // value of "" or "[]" matches an empty request list, and a non-empty list must
                    // match the stored JSON string exactly.
                    var GoldWeightListBool = modelArc != null && (mss.GoldWeightList.IsNotEmptyList() ? modelArc.GoldWeightJson == mss.GoldWeightList.ToJson() : modelArc.GoldWeightJson == "" || modelArc.GoldWeightJson == "[]");
                    // The empty branch means the locked values are unchanged and the save may go
                    // ahead.
                    if (GoldWeightListBool && modelArc.GoldWeightMark == mss.GoldWeightMark && modelArc.GoldWeightShopMark == mss.GoldWeightShopMark && modelArc.GoldPriceMark == mss.GoldPriceMark && modelArc.FeePriceMark == mss.FeePriceMark && modelArc.PriceAddMark == mss.PriceAddMark)
                    {

                    }
                    else
                    {
                        res.Msg = "固定品牌设置，不可修改!";
                        res.Code = EnumCode.Failed;
                        return res;
                    }
                }
                // A new config copies its model, name, category and sort order from the first
                // common scheme with the same PriceAddId. An existing config loads its current
                // child rows in SortCode order, so the conversion can compare against them.
                if (an.ClientAddPriceId.IsEmpty())
                {
                    var mmodel = commonpricebll.GetList(new { PriceAddId = an.PriceAddId }.ToJson()).FirstOrDefault();
                    an.AddPriceModel = mmodel.DefaultModel;
                    an.PriceAddName = mmodel.PriceAddName;
                    an.CategoryId = mmodel.CategoryId;
                    an.SortCode = mmodel.SortCode;
                }
                else
                {
                    oldPriceAddBatchIdList = bnll.GetList(new { ClientAddPriceId = an.ClientAddPriceId }.ToJson()).OrderBy(t => t.SortCode).ToList();
                }
                // All four child lists feed the same two output lists. Any exception becomes a
                // Failed result with its message, before anything is saved.
                try
                {
                    //将子级数据化转化  
                    OwnDataConvert.TransAddPriceBatchList(amodel.AddPriceBatchList, an, oldPriceAddBatchIdList, ref oldon, ref onn, userInfo);
                    OwnDataConvert.TransAddPriceBatchList(amodel.AddPriceBatchList2, an, oldPriceAddBatchIdList, ref oldon, ref onn, userInfo);
                    OwnDataConvert.TransAddPriceBatchList(amodel.AddPriceBatchList11, an, oldPriceAddBatchIdList, ref oldon, ref onn, userInfo);
                    OwnDataConvert.TransAddPriceBatchList(amodel.AddPriceBatchList12, an, oldPriceAddBatchIdList, ref oldon, ref onn, userInfo);

                }
                catch (Exception mex)
                {

                    res.Code = EnumCode.Failed;
                    res.Msg = mex.Message;
                    return res;
                }

                // CustomMark is set to 1 on each entity that is saved, both here and on the mirror
                // entry.
                an.CustomMark = 1;
                // The main entry goes first in the list handed to the save.
                EditAddPriceModelList.Add(new EditAddPriceModel()
                {
                    AddPriceEntity = an,
                    AddPriceBatchList = oldon,
                    ShopSearchEntity = shopSearchSetting,
                    DelAddPriceBatchList = onn
                });

                //h9to3通道默认9999方案
                if (new ZJCommonInfo(client).GetCustomerRoleMark(new ReqCustomerRole() { ChannelId = "Four9ToThree9Mark" }).Data.ToBool() && amodel.PriceAddId == EnumPriceAddId.PriceAddId999)
                {
                    // The mirror entry starts as a copy of the main config and search setting. Its
                    // identity fields are then replaced with those of the customer's 9999 scheme.
                    var han = new ClientAddPriceEntity();
                    var hshopSearchSetting = new ClientShopSearchEntity();

                    CommonMethod.Mapper(an, ref han);
                    CommonMethod.Mapper(shopSearchSetting, ref hshopSearchSetting);
                    // This search-setting cache key is removed here, before the 9999 lookup, and
                    // again after saving.
                    redisCache.RemoveCache($"ToolWcfService_ZJDataInfoV2_GetShopSearchSetting_:{userInfo.CustomerId}");
                    var resDataT = this.GetAddPriceBatchList(new ReqPriceAddModel() { PriceAddId = EnumPriceAddId.PriceAddId9999 });
                    // If the 9999 lookup fails or returns no data, no mirror is built and only the
                    // main entry is saved.
                    if (resDataT.Code == EnumCode.Success && resDataT.Data.IsNotEmpty())
                    {
                        try
                        {
                            var ammodel = resDataT.Data;
                            han.ClientAddPriceId = ammodel.ClientAddPriceId;
                            han.PriceAddId = ammodel.PriceAddId;
                            han.PriceAddName = ammodel.PriceAddName;
                            han.CategoryId = ammodel.CategoryId;
                            han.SortCode = ammodel.SortCode;

                            hshopSearchSetting.CustomerShopSearchId = ammodel.ShopSearchSetting?.CustomerShopSearchId;
                            hshopSearchSetting.PriceAddId = ammodel.PriceAddId;
                            hshopSearchSetting.PriceMechanismId = ammodel.ShopSearchSetting?.PriceMechanismId;
                            hshopSearchSetting.GoldTypeId = ammodel.ShopSearchSetting?.GoldTypeId;
                            // The mirror keeps the gold weight intervals just derived from the
                            // request.
                            hshopSearchSetting.GoldWeightJson = shopSearchSetting.GoldWeightJson;

                            var honn = new List<ClientAddPriceBatchEntity>();
                            var holdPriceAddBatchIdList = new List<ClientAddPriceBatchEntity>();
                            var holdon = new List<ClientAddPriceBatchEntity>();

                            // Existing 9999 child rows are loaded only when that scheme already
                            // has a ClientAddPriceId; otherwise the comparison list stays empty.
                            if (han.ClientAddPriceId.IsNotEmpty())
                            {
                                //获取已有的子集编辑 
                                holdPriceAddBatchIdList = bnll.GetList(new { ClientAddPriceId = han.ClientAddPriceId }.ToJson()).OrderBy(t => t.SortCode).ToList();
                            }
                            // The mirror's child lists come from the 9999 scheme's own data
                            // (ammodel), not from the request, and are attached to han.
                            OwnDataConvert.TransAddPriceBatchList(amodel.AddPriceBatchList, han, holdPriceAddBatchIdList, ref honn, ref holdon, userInfo);
                            OwnDataConvert.TransAddPriceBatchList(amodel.AddPriceBatchList2, han, holdPriceAddBatchIdList, ref honn, ref holdon, userInfo);
                            OwnDataConvert.TransAddPriceBatchList(amodel.AddPriceBatchList11, han, holdPriceAddBatchIdList, ref honn, ref holdon, userInfo);
                            OwnDataConvert.TransAddPriceBatchList(amodel.AddPriceBatchList12, han, holdPriceAddBatchIdList, ref honn, ref holdon, userInfo);
                            han.CustomMark = 1;
                            EditAddPriceModelList.Add(new EditAddPriceModel()
                            {
                                AddPriceEntity = han,
                                AddPriceBatchList = honn,
                                ShopSearchEntity = hshopSearchSetting,
                                DelAddPriceBatchList = holdon
                            });
                        }
                        catch (Exception hex)
                        {

                            // A conversion error in the mirror stops the whole save, so the main
                            // entry is not written either.
                            res.Code = EnumCode.Failed;
                            res.Msg = hex.Message;
                            return res;
                        }
                    }
                }
                // One call saves every entry: one entry, or two when the mirror was built.
                bll.SaveAddPriceBatchModel(EditAddPriceModelList);
                Utils.Info("EditCustomerAddPrice", $"修改价格加成机制及子集,Data:{data.ToJson()}");

                //清空当前客户 价格缓存
                redisCache.RemoveCache($"ToolWcfService_ZJDataInfoV2_AddPriceModel_{userInfo.CustomerEnCode}");
                // Some keys use CustomerId and others use CustomerEnCode. Each must match the
                // exact format its reader uses, or stale values will survive the edit.
                redisCache.RemoveCache($"ToolWcfService_ZJDataInfoV2_GetShopSearchSetting_:{userInfo.CustomerId}");
                redisCache.RemoveCache($"ToolWcfService_ZJDataInfoV2_GetClientAddPrices_:{userInfo.CustomerId}");
                redisCache.RemoveCache($"ToolWcfService_ZJDataInfoV2_GetClientAddPriceBatches_:{userInfo.CustomerId}");
                //新增加的修改价格方案的缓存
                redisCache.RemoveCache($"ToolWcfService_ZJDataInfoV2_GetPriceAddRelationList_{userInfo.CustomerId}");
                // The suffixes on these keys are part of the cached key text and must be kept as
                // they are.
                redisCache.RemoveCache($"ToolWcfService_ZJCommonInfo_GetGoldPriceList_{userInfo.CustomerId}_3");
                redisCache.RemoveCache($"ToolWcfService_ZJCommonInfo_GetRetailGoldPriceModel_{userInfo.CustomerEnCode}_1");
                //清空前端租户展示缓存 
                redisCache.RemoveCache($"ToolWcfService_ZJDataInfoV2_GetIndexGeneralCategoryModel_{userInfo.CustomerEnCode}_2_2_42");
                // Both tenant display category caches are removed, so the front end rebuilds them
                // with the new prices.
                redisCache.RemoveCache($"ToolWcfService_ZJDataInfoV2_GetIndexGeneralCategoryModel_{userInfo.CustomerEnCode}_1_2_43");
                res.Msg = "修改成功";
                res.Code = EnumCode.Success;
            }
            catch (Exception ex)
            {
                // Any unexpected exception is recorded with the request JSON appended to its
                // message, then logged as an update operation. The method returns the result
                // rather than rethrowing.
                res.Error(new Exception($"{ex.Message};ErrData:{data.ToJson()}"), MethodBase.GetCurrentMethod().Name);
                LogCommon.GetRequestJson(1, OperationType.Update, MethodBase.GetCurrentMethod().Name, data.ToJson(), "");
            }
            return res;
        }

    }
}
