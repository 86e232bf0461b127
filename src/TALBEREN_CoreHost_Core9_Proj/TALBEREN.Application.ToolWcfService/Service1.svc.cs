/*
 * Edits, resets and reads a customer's price add-on configuration, which is built from an
 * add-price entity, a shop search (filter) entity and ordered price batches. EditCustomerAddPrice
 * verifies the caller and maps the request onto fresh entities. It fills defaults from the user,
 * enforces the gold weight range limit and the fixed-brand rule, then diffs the request batches
 * against stored ones into add and delete lists. For customers with a role flag it builds a
 * mirrored copy for a second price system. Both are saved in one call and then the affected Redis
 * keys are dropped. Every method first assigns the shared client field from verification, and the
 * reset and max-work-fee calls delegate to ZJDataInfoV2.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using TALBEREN.Application.ToolEntity;
using Learun.Cache.Base;
using Learun.Cache.Factory;
using TALBEREN.Application.ToolWcfService.Common;
using Learun.Util.Common;
using Learun.Util;
using Learun.Util.Operat;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using System.Web;
using TALBEREN.Application.ToolWcfService.Common.Help;
using System.IO;
using System.Linq.Expressions;
using System.Security.Policy;
using Learun.Cache.Redis;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Newtonsoft.Json;

namespace TALBEREN.Application.ToolWcfService
{
    /// <summary>
    /// 商城企业相关方法
    /// </summary>
    public partial class StoreDataV2 : IStoreDataV2
    {
        /// <summary>
        /// 指定客户编辑加价机制配置
        /// </summary>
        /// <returns></returns>
        public ResEntity EditCustomerAddPrice(ReqEditAddPriceModel data)
        {
            // Verification runs before the try block, so a failed check returns the verification
            // error as is, without the request JSON that the catch below adds.
            ResEntity res = new ResEntity().Create();
            client = new VerificationHelp().Verification2();
            if (client.Code != EnumCode._0)
            {
                res.Error(client);
                return res;
            }
            try
            {
                // A missing price system model ends the call with code 1 before any entity is
                // built or any storage is touched.
                if (data.ClientAddPriceModel == null)
                {
                    res.Code = EnumCode._1;
                    res.Msg = "价格体系不能为空！";
                    return res;
                }
                // The user supplies the CustomerId fallbacks below whenever the request leaves the
                // customer empty.
                var user = TjCommon.GetUser(client);
                var model = data.ClientAddPriceModel;
                //保存价格体系配置
                List<ClientAddPriceBatchEntity> adds = new List<ClientAddPriceBatchEntity>();
                // This list stays empty for a new price system, so the batch conversion below has
                // no stored batches to match against. It is filled only when ClientAddPriceId is
                // present.
                List<ClientAddPriceBatchEntity> clientAddPriceBatchEntities = new List<ClientAddPriceBatchEntity>();
                List<ClientAddPriceBatchEntity> dels = new List<ClientAddPriceBatchEntity>();//删除的批次设置
                StoreClientAddPriceBLL storeClientAddPriceBLL = new StoreClientAddPriceBLL();
                StoreClientAddPriceBatchBLL storeClientAddPriceBatchBLL = new StoreClientAddPriceBatchBLL();
                StoreCommonPriceAddBLL storeCommonPriceAddBLL = new StoreCommonPriceAddBLL();
                StoreCommonPriceSonAddBLL storeCommonPriceSonAddBLL = new StoreCommonPriceSonAddBLL();
                List<EditAddPriceModel> editAddPriceModels = new List<EditAddPriceModel>();
                ClientAddPriceEntity addPriceEntity = new ClientAddPriceEntity();
                ClientShopSearchEntity shopSearchEntity = new ClientShopSearchEntity();
                // CategoryId is set on the search entity before ShopSearchSetting is mapped onto
                // that same entity.
                if (model.CategoryId.IsNotEmpty())
                {
                    shopSearchEntity.CategoryId = model.CategoryId;
                }
                // Request fields are mapped onto new entities first. The checks that follow
                // replace only values the request left empty.
                model.Mapper(ref addPriceEntity);
                model.ShopSearchSetting.Mapper(ref shopSearchEntity);
                if (addPriceEntity.CustomerId.IsEmpty())
                {
                    addPriceEntity.CustomerId = user.CustomerId;
                }
                // An empty CustomMark or WorkFeeCategory becomes 1. CustomMark is forced to 1
                // again just before the model is queued, whatever arrives here.
                addPriceEntity.CustomMark = addPriceEntity.CustomMark.IsEmpty() ? 1 : addPriceEntity.CustomMark;//座机自定义价格
                addPriceEntity.WorkFeeCategory = addPriceEntity.WorkFeeCategory.IsEmpty() ? 1 : addPriceEntity.WorkFeeCategory;//工费取值类型（1.钻石销售工费 2.珠宝销售工费 3.镶嵌工厂工费）
                // The search row inherits the price system id and customer, so it is saved against
                // the same PriceAddId and CustomerId as the add-price entity.
                if (shopSearchEntity.PriceAddId.IsEmpty())
                {
                    shopSearchEntity.PriceAddId = addPriceEntity.PriceAddId;
                }
                if (shopSearchEntity.CustomerId.IsEmpty())
                {
                    shopSearchEntity.CustomerId = user.CustomerId;
                }

                // A non-empty gold weight list is limited to 5 ranges; 6 ranges returns code 1 and
                // nothing is saved. An accepted list is stored as JSON and
                // MinGoldWeight/MaxGoldWeight are zeroed. An empty or missing list stores an empty
                // JSON string.
                if (model.ShopSearchSetting.GoldWeightList.IsNotEmptyList())//金重区间超过5 - 不保存
                {
                    if (model.ShopSearchSetting.GoldWeightList.Count() > 5)
                    {
                        res.Code = EnumCode._1;
                        res.Msg = "最大只能配置 5条 金重区间！";
                        return res;
                    }
                    shopSearchEntity.MinGoldWeight = 0;
                    shopSearchEntity.MaxGoldWeight = 0;
                    shopSearchEntity.GoldWeightJson = model.ShopSearchSetting.GoldWeightList.ToJson();
                }
                else
                {
                    shopSearchEntity.GoldWeightJson = "";
                }


                addPriceEntity.Modify(user);
                //判断是不是固定品牌设置 - 不可编辑
                ShopSearchSetting dbShopSearch = new ShopSearchSetting();
                // dbShopSearch starts from the stored search row, if one exists for the given
                // CustomerShopSearchId, and then takes the request's values on top. The comparison
                // below therefore weighs the stored entity against the merged request.
                ClientShopSearchEntity dbEntity = new StoreClientShopSearchBLL().GetEntity(model?.ShopSearchSetting?.CustomerShopSearchId);
                if (dbEntity != null)
                {
                    dbEntity.Mapper(ref dbShopSearch);
                }
                model?.ShopSearchSetting?.Mapper(ref dbShopSearch);
                // When IsUserEditConfig returns true for this customer, type 2 and this
                // PriceAddId, the setting is treated as fixed. The request must match the stored
                // gold weight JSON and all five marks, otherwise code 1 is returned.
                if (new StoreGroupConfigBLL().IsUserEditConfig(client.Data.CustomerId, 2, model?.ShopSearchSetting?.PriceAddId))
                {
                    // With a non-empty list the serialized list must equal the stored JSON
                    // exactly. With no list, the stored JSON must be "" or "[]". If no stored row
                    // exists the result is false, so a fixed setting without a stored row is
                    // always rejected.
                    bool goldWeightIsNotChange = dbEntity != null && (dbShopSearch.GoldWeightList.IsNotEmptyList() ? dbEntity.GoldWeightJson == dbShopSearch.GoldWeightList.ToJson() : dbEntity.GoldWeightJson == "" || dbEntity.GoldWeightJson == "[]");//金重区间是不是一样的
                    if (goldWeightIsNotChange
                    && dbEntity.GoldWeightMark == dbShopSearch.GoldWeightMark
                        && dbEntity.GoldWeightShopMark == dbShopSearch.GoldWeightShopMark
                        && dbEntity.GoldPriceMark == dbShopSearch.GoldPriceMark
                        && dbEntity.FeePriceMark == dbShopSearch.FeePriceMark
                        && dbEntity.PriceAddMark == dbShopSearch.PriceAddMark
                        )
                    {
                        //设置一样    
                    }
                    else
                    {
                        res.Msg = "固定品牌设置，不可修改!";
                        res.Code = EnumCode._1;
                        return res;
                    }
                }


                if (addPriceEntity.ClientAddPriceId.IsEmpty())
                {

                    //获取平台价格体系后加载默认模式
                    CommonPriceAddEntity commonPriceAddEntity = storeCommonPriceAddBLL.GetList(new { PriceAddId = addPriceEntity.PriceAddId }.ToJson()).FirstOrDefault();
                    // A new customer price system (empty ClientAddPriceId) takes its default
                    // model, name, category and sort code from the first platform row with the
                    // same PriceAddId. If there is no such row, the null dereference lands in the
                    // outer catch. An existing one instead loads its stored batches ordered by
                    // SortCode.
                    addPriceEntity.AddPriceModel = commonPriceAddEntity.DefaultModel;
                    addPriceEntity.PriceAddName = commonPriceAddEntity.PriceAddName;
                    addPriceEntity.CategoryId = commonPriceAddEntity.CategoryId;
                    addPriceEntity.SortCode = commonPriceAddEntity.SortCode;
                }
                else
                {
                    //获取现有价格批次
                    clientAddPriceBatchEntities = storeClientAddPriceBatchBLL.GetList(new { ClientAddPriceId = addPriceEntity.ClientAddPriceId }.ToJson()).OrderBy(t => t.SortCode).ToList();//客户更新加价机制
                }

                // The four request batch lists are converted in turn against the same stored
                // batches. They accumulate into one shared adds and dels pair. A conversion
                // exception returns code 1 with just its message, not the wrapped error used by
                // the outer catch.
                try
                {
                    //保存基础批次
                    OwnDataConvert.TransAddPriceBatchList(model.AddPriceBatchList, addPriceEntity, clientAddPriceBatchEntities, ref adds, ref dels, user);
                    OwnDataConvert.TransAddPriceBatchList(model.AddPriceBatchList2, addPriceEntity, clientAddPriceBatchEntities, ref adds, ref dels, user);
                    OwnDataConvert.TransAddPriceBatchList(model.AddPriceBatchList11, addPriceEntity, clientAddPriceBatchEntities, ref adds, ref dels, user);
                    OwnDataConvert.TransAddPriceBatchList(model.AddPriceBatchList12, addPriceEntity, clientAddPriceBatchEntities, ref adds, ref dels, user);

                }
                catch (Exception ex)
                {
                    res.Code = EnumCode._1;
                    res.Msg = ex.Message;
                    return res;
                }


                //只允许自定义模式
                addPriceEntity.CustomMark = 1;
                // The first queued model is the customer's own price system. The mirrored model,
                // if built, is appended after it so both go to storage in the same save call.
                editAddPriceModels.Add(new EditAddPriceModel
                {
                    AddPriceEntity = addPriceEntity,
                    AddPriceBatchList = adds,
                    ShopSearchEntity = shopSearchEntity,
                    DelAddPriceBatchList = dels
                });


                //是否是1.4模拟1.9的客户
                if (new ZJCommonInfo(client).GetCustomerRoleMark(new ReqCustomerRole { ChannelId = "Four9ToThree9Mark" }).Data.ToBool() && model.PriceAddId == EnumPriceAddId.PriceAddId999)
                {

                    // This branch runs only for customers whose Four9ToThree9Mark role flag is
                    // true and who are editing PriceAddId999. It builds copies of both entities
                    // that are then redirected to PriceAddId9999.
                    ClientAddPriceEntity threeModel = new ClientAddPriceEntity();
                    ClientShopSearchEntity screen3Model = new ClientShopSearchEntity();
                    addPriceEntity.Mapper(ref threeModel);//复制数据
                    shopSearchEntity.Mapper(ref screen3Model);//复制数据
                    // The cached shop search setting for this customer is dropped before the
                    // PriceAddId9999 lookup, and the same key is dropped again after saving.
                    redisCache.RemoveCache("ToolWcfService_ZJDataInfo_GetShopSearchSetting_:" + user.CustomerId);
                    //1.9获取顾客加价机制基础数据
                    ResEntity<ClientAddPriceModel> res3ClientAddPrice = new ZJDataInfoV2(client).GetAddPriceBatchList(new ReqPriceAddModel { PriceAddId = EnumPriceAddId.PriceAddId9999 });//获取客户价格体系
                    // If the PriceAddId9999 lookup fails or returns no data, no mirror is built
                    // and only the primary model is saved, still reporting success.
                    if (res3ClientAddPrice.Code == EnumCode._0 && res3ClientAddPrice.Data.IsNotEmpty())
                    {
                        try
                        {
                            ClientAddPriceModel client3AddModel = res3ClientAddPrice.Data;
                            // Ids, name and sort code come from the second system, so the copy is
                            // saved against its rows rather than the primary's. The search copy
                            // keeps the existing CustomerShopSearchId, swaps the mechanism and
                            // gold type ids, and reuses the primary gold weight JSON.
                            threeModel.ClientAddPriceId = client3AddModel.ClientAddPriceId;
                            threeModel.PriceAddId = client3AddModel.PriceAddId;//替换1.9id
                            threeModel.PriceAddName = client3AddModel.PriceAddName;
                            threeModel.SortCode = client3AddModel.SortCode;
                            screen3Model.CustomerShopSearchId = client3AddModel.ShopSearchSetting?.CustomerShopSearchId;//筛选对应不改变,更新时看是否是同一筛选设置
                            screen3Model.PriceAddId = client3AddModel.PriceAddId;
                            screen3Model.PriceMechanismId = client3AddModel.ShopSearchSetting?.PriceMechanismId;//替换1.9id
                            screen3Model.GoldTypeId = client3AddModel.ShopSearchSetting?.GoldTypeId;//替换1.9id
                            screen3Model.GoldWeightJson = shopSearchEntity.GoldWeightJson;//完全金重设置相等


                            //批次修改值
                            List<ClientAddPriceBatchEntity> adds3 = new List<ClientAddPriceBatchEntity>();
                            // Separate batch lists keep the mirror's adds and deletes apart from
                            // the primary's. Each system is diffed against only its own stored
                            // batches.
                            List<ClientAddPriceBatchEntity> clientAddPriceBatchEntities3 = new List<ClientAddPriceBatchEntity>();
                            List<ClientAddPriceBatchEntity> dels3 = new List<ClientAddPriceBatchEntity>();//删除的批次设置

                            // Stored batches of the second system are loaded only when it already
                            // has a customer record. Otherwise every request batch is diffed
                            // against an empty list.
                            if (threeModel.ClientAddPriceId.IsNotEmpty())
                            {
                                //1.4 - 获取已经修改过的1.4价格加成机制
                                clientAddPriceBatchEntities3 = storeClientAddPriceBatchBLL.GetList(new { ClientAddPriceId = threeModel.ClientAddPriceId }.ToJson()).OrderBy(t => t.SortCode).ToList();//客户更新加价机制
                            }

                            //保存基础批次
                            OwnDataConvert.TransAddPriceBatchList(model.AddPriceBatchList, threeModel, clientAddPriceBatchEntities3, ref adds3, ref dels3, user);
                            // The same four request lists feed the mirror, so both systems end up
                            // with identical batch values under their own ids.
                            OwnDataConvert.TransAddPriceBatchList(model.AddPriceBatchList2, threeModel, clientAddPriceBatchEntities3, ref adds3, ref dels3, user);
                            OwnDataConvert.TransAddPriceBatchList(model.AddPriceBatchList11, threeModel, clientAddPriceBatchEntities3, ref adds3, ref dels3, user);
                            OwnDataConvert.TransAddPriceBatchList(model.AddPriceBatchList12, threeModel, clientAddPriceBatchEntities3, ref adds3, ref dels3, user);

                            threeModel.CustomMark = 1;//默认自定义模式
                            // CustomMark is already 1 on the copy, so both queued models carry the
                            // custom mode.
                            editAddPriceModels.Add(new EditAddPriceModel
                            {
                                AddPriceEntity = threeModel,
                                AddPriceBatchList = adds3,
                                ShopSearchEntity = screen3Model,
                                DelAddPriceBatchList = dels3
                            });
                        }
                        catch (Exception ex)
                        {
                            // 1.4 - 1.9 适配逻辑报错 - 1.9不适配啦
                            res.Code = EnumCode._1;
                            // A failure while building the mirror returns before the save, so the
                            // primary edit is not stored either.
                            res.Msg = ex.Message;
                            return res;
                        }
                    }


                }


                // One call persists every queued model: its add-price entity, search entity, new
                // or changed batches and deleted batches.
                storeClientAddPriceBLL.SaveAddPriceBatchModel(editAddPriceModels);


                // The full request JSON is logged after a successful save.
                Utils.Info("EditCustomerAddPrice", "修改价格加成机制及子集,Data:" + data.ToJson());

                // Cache removal happens only after the save succeeds. Some keys are built from
                // CustomerEnCode and others from CustomerId, so both identifiers must match the
                // ones used when the entries were written.
                redisCache.RemoveCache("ToolWcfService_ZJDataInfo_AddPriceModel_" + user.CustomerEnCode);//加价机制
                redisCache.RemoveCache("ToolWcfService_ZJDataInfo_GetShopSearchSetting_:" + user.CustomerId);//更新顾客最新配置
                redisCache.RemoveCache("ToolWcfService_ZJDataInfo_GetClientAddPrices_:" + user.CustomerId);
                redisCache.RemoveCache("ToolWcfService_ZJDataInfo_GetClientAddPriceBatches_:" + user.CustomerId);
                redisCache.RemoveCache("ToolWcfService_ZJDataInfo_GetPriceAddRelationList_" + user.CustomerId);//加价机制2


                // Gold price caches carry fixed suffixes "_3" and "_1" that are part of the key
                // and must match exactly.
                redisCache.RemoveCache("ToolWcfService_ZJCommonInfo_GetGoldPriceList_" + user.CustomerId + "_3");//金价基础数据格式
                redisCache.RemoveCache("ToolWcfService_ZJCommonInfo_GetRetailGoldPriceModel_" + user.CustomerEnCode + "_1");//零售金价基础数据格式
                //清除切换筛选源缓存
                redisCache.RemoveCache("ToolWcfService_ZJDataInfo_GetIndexGeneralCategoryModel_" + user.CustomerEnCode + "_2_2_42");
                // Two category model cache entries differ only in their suffix, and both are
                // dropped so switched filter sources are rebuilt.
                redisCache.RemoveCache("ToolWcfService_ZJDataInfo_GetIndexGeneralCategoryModel_" + user.CustomerEnCode + "_1_2_43");
                // Success is set last, so any exception above leaves the error state from the
                // catch instead.
                res.Msg = "修改成功";
                res.Code = EnumCode._0;
            }
            catch (Exception ex)
            {
                // The error message is extended with the serialized request and tagged with the
                // method name. The request is also logged as an Update operation.
                res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
                LogCommon.GetRequestJson(1, OperationType.Update, MethodBase.GetCurrentMethod().Name, data.ToJson());
            }
            return res;
        }

        /// <summary>
        /// 一键恢复用户价格体系
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity ResetCustomerAddPrice(ReqPriceAddModel data)
        {
            // Reset verifies the caller and then hands the whole request to ZJDataInfoV2,
            // replacing the local response object with the one returned.
            ResEntity res = new ResEntity().Create();
            client = new VerificationHelp().Verification2();
            if (client.Code != EnumCode._0)
            {
                res.Error(client);
                return res;
            }
            // The stopwatch starts after verification, so Costtime covers only the delegated
            // reset.
            Stopwatch stopwatch = CommonHelper.TimerStart();
            res = new ZJDataInfoV2(client).ResetCustomerAddPrice(data);
            res.Costtime = CommonHelper.TimerEnd(stopwatch);
            return res;
        }


        /// <summary>
        /// 统一编辑二手首饰加价机制/基础批次/批次子集
        /// </summary>
        /// <returns></returns>
        public ResEntity EditReclaimAddPrice(ReqEditAddPriceModel data)
        {
            // Unlike the other methods, the response is constructed without Create().
            ResEntity res = new ResEntity();
            client = new VerificationHelp().Verification2();
            if (client.Code != EnumCode._0)
            {
                res.Error(client);
                return res;
            }
            try
            {
                // This edit saves only the add-price entity and its search row; no batch lists are
                // converted or deleted.
                if (data.ClientAddPriceModel == null)
                {
                    res.Code = EnumCode._1;
                    res.Msg = "价格体系不能为空！";
                    return res;
                }
                var user = TjCommon.GetUser(client);
                var model = data.ClientAddPriceModel;
                //保存价格体系配置
                List<ClientAddPriceBatchEntity> adds = new List<ClientAddPriceBatchEntity>();
                List<ClientAddPriceBatchEntity> clientAddPriceBatchEntities = new List<ClientAddPriceBatchEntity>();
                List<ClientAddPriceBatchEntity> dels = new List<ClientAddPriceBatchEntity>();//删除的批次设置
                StoreClientAddPriceBLL storeClientAddPriceBLL = new StoreClientAddPriceBLL();
                StoreClientAddPriceBatchBLL storeClientAddPriceBatchBLL = new StoreClientAddPriceBatchBLL();
                StoreCommonPriceAddBLL storeCommonPriceAddBLL = new StoreCommonPriceAddBLL();
                StoreCommonPriceSonAddBLL storeCommonPriceSonAddBLL = new StoreCommonPriceSonAddBLL();
                List<EditAddPriceModel> editAddPriceModels = new List<EditAddPriceModel>();
                ClientAddPriceEntity addPriceEntity = new ClientAddPriceEntity();
                ClientShopSearchEntity shopSearchEntity = new ClientShopSearchEntity();
                // Mapping and default filling follow the same order as EditCustomerAddPrice,
                // except that CustomMark and WorkFeeCategory are left as mapped.
                if (model.CategoryId.IsNotEmpty())
                {
                    shopSearchEntity.CategoryId = model.CategoryId;
                }
                model.Mapper(ref addPriceEntity);
                model.ShopSearchSetting.Mapper(ref shopSearchEntity);
                if (addPriceEntity.CustomerId.IsEmpty())
                {
                    addPriceEntity.CustomerId = user.CustomerId;
                }
                if (shopSearchEntity.PriceAddId.IsEmpty())
                {
                    shopSearchEntity.PriceAddId = addPriceEntity.PriceAddId;
                }
                if (shopSearchEntity.CustomerId.IsEmpty())
                {
                    shopSearchEntity.CustomerId = user.CustomerId;
                }
                // Here ShopSearchSetting is checked for emptiness before its gold weight list is
                // read. The 5-range limit and JSON storage are the same as in the customer edit.
                if (model.ShopSearchSetting.IsNotEmpty() && model.ShopSearchSetting.GoldWeightList.IsNotEmptyList())//金重区间超过5 - 不保存
                {
                    if (model.ShopSearchSetting.GoldWeightList.Count() > 5)
                    {
                        res.Code = EnumCode._1;
                        res.Msg = "最大只能配置 5条 金重区间！";
                        return res;
                    }
                    shopSearchEntity.MinGoldWeight = 0;
                    shopSearchEntity.MaxGoldWeight = 0;
                    shopSearchEntity.GoldWeightJson = model.ShopSearchSetting.GoldWeightList.ToJson();
                }
                else
                {
                    shopSearchEntity.GoldWeightJson = "";
                }


                // No fixed-brand check and no mirroring apply in this path.
                addPriceEntity.Modify(user);
                // Only a new record gets its defaults from the platform row. An existing one is
                // saved with the mapped values and no stored batches are loaded.
                if (addPriceEntity.ClientAddPriceId.IsEmpty())
                {
                    //获取平台价格体系后加载默认模式
                    CommonPriceAddEntity commonPriceAddEntity = storeCommonPriceAddBLL.GetList(new { PriceAddId = addPriceEntity.PriceAddId }.ToJson()).FirstOrDefault();
                    addPriceEntity.AddPriceModel = commonPriceAddEntity.DefaultModel;
                    addPriceEntity.PriceAddName = commonPriceAddEntity.PriceAddName;
                    addPriceEntity.CategoryId = commonPriceAddEntity.CategoryId;
                    addPriceEntity.SortCode = commonPriceAddEntity.SortCode;
                }

                // The queued model has no add or delete batch lists, so the save call receives
                // only the two entities.
                editAddPriceModels.Add(new EditAddPriceModel
                {
                    AddPriceEntity = addPriceEntity,
                    ShopSearchEntity = shopSearchEntity
                });
                storeClientAddPriceBLL.SaveAddPriceBatchModel(editAddPriceModels);

                // These keys use the ZJDataInfoV2 prefix. The shop search setting is dropped under
                // both the ZJDataInfo and ZJDataInfoV2 prefixes.
                redisCache.RemoveCache("ToolWcfService_ZJDataInfoV2_AddPriceModel_" + user.CustomerEnCode);//加价机制
                redisCache.RemoveCache("ToolWcfService_ZJDataInfo_GetShopSearchSetting_:" + user.CustomerId);//更新顾客最新配置
                redisCache.RemoveCache("ToolWcfService_ZJDataInfoV2_GetShopSearchSetting_:" + user.CustomerId);//更新顾客最新配置
                redisCache.RemoveCache("ToolWcfService_ZJDataInfoV2_GetClientAddPrices_:" + user.CustomerId);
                redisCache.RemoveCache("ToolWcfService_ZJDataInfoV2_GetClientAddPriceBatches_:" + user.CustomerId);
                redisCache.RemoveCache("ToolWcfService_ZJDataInfoV2_GetPriceAddRelationList_" + user.CustomerId);//加价机制2


                redisCache.RemoveCache("ToolWcfService_ZJCommonInfo_GetGoldPriceList_" + user.CustomerId + "_3");//金价基础数据格式
                redisCache.RemoveCache("ToolWcfService_ZJCommonInfo_GetRetailGoldPriceModel_" + user.CustomerEnCode + "_1");//零售金价基础数据格式
                //清除切换筛选源缓存
                redisCache.RemoveCache("ToolWcfService_ZJDataInfo_GetIndexGeneralCategoryModel_" + user.CustomerEnCode + "_2_2_42");
                redisCache.RemoveCache("ToolWcfService_ZJDataInfo_GetIndexGeneralCategoryModel_" + user.CustomerEnCode + "_1_2_43");


                res.Msg = "修改成功";
                res.Code = EnumCode._0;
            }
            catch (Exception ex)
            {
                // Errors here are returned with the request JSON but are not written through
                // LogCommon as in the customer edit.
                res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            return res;
        }

        /// <summary>
        /// 获取系统允许的最大工费
        /// </summary>
        /// <returns></returns>
        public ResValueEntity<double> GetMaxWorkFee(ReqPriceAddModel data)
        {
            // The stopwatch starts before verification, but a failed verification returns without
            // setting Costtime.
            ResValueEntity<double> res = new ResValueEntity<double>().Create();
            Stopwatch stopwatch = CommonHelper.TimerStart();
            // This read uses Verification rather than Verification2, unlike the edit and reset
            // methods.
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode._0)
            {
                res.Error(client);
                return res;
            }
            // The value and status come entirely from ZJDataInfoV2. Only Costtime is added here,
            // and it includes the verification time.
            res = new ZJDataInfoV2(client).GetMaxWorkFee(data);
            res.Costtime = CommonHelper.TimerEnd(stopwatch);
            return res;

        }
    }
}
