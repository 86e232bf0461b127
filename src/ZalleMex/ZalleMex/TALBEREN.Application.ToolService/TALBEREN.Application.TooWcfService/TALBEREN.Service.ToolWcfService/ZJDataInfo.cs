/*
 * Updates one customer's price addition setup from a request model and reports the outcome in a
 * ResEntity. It checks the request, maps it onto an addition record and a shop-search record, and
 * may reject changed search settings for a locked configuration. It then turns four submitted
 * batch lists into rows to save and rows to delete. When a role flag is set and the target is the
 * 999 addition, it builds a second copy aimed at the 9999 addition. It saves everything in one
 * call and then clears this customer's cached lookups.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Cache.Base;
using Learun.Util;
using Learun.Util.Common;
using Learun.Util.Operat;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace TALBEREN.Application.ToolWcfService
{
    public partial class ZJDataInfo
    {
        /// <summary>
        /// 修改客户加成机制
        /// </summary>
        /// <param name="data">请求实体</param>
        /// <param name="Client">实体对象</param>
        /// <returns></returns>
        public ResEntity EditCustomerAddPrice(ReqEditAddPriceModel data, RequestHead<ClientEntity> Client = null)
        {
            // The result is created first so every early return below hands back this same object
            // with its own Code and Msg.
            ResEntity resEntity = new ResEntity().Create();
            if (Client != null)
            {
                // A passed-in client replaces the shared client field for this instance. The later
                // GetUser, IsUserEditConfig and ZJCommonInfo calls all read that field, not the
                // parameter.
                client = Client;
            }
            try
            {
                // Without a ClientAddPriceModel there is nothing to map, so the method fails
                // before any lookup or write.
                if (data.ClientAddPriceModel == null)
                {
                    resEntity.Code = EnumCode.fail;
                    resEntity.Msg = "价格体系不能为空！";
                    return resEntity;
                }
                // Resolves the calling customer. Its CustomerId and CustomerEnCode are stamped on
                // the records and used in every cache key cleared at the end.
                ClientEntity clientEntity = TjCommon.GetUser(client);
                ClientAddPriceModel clientAddPriceModel = data.ClientAddPriceModel;
                List<ClientAddPriceBatchEntity> addPriceBatchList = new List<ClientAddPriceBatchEntity>();
                List<ClientAddPriceBatchEntity> addPriceBatchEntity = new List<ClientAddPriceBatchEntity>();
                List<ClientAddPriceBatchEntity> delAddPriceBatchList = new List<ClientAddPriceBatchEntity>();
                StoreClientAddPriceBLL storeAddPriceBLL = new StoreClientAddPriceBLL();
                StoreClientAddPriceBatchBLL storeClientAddPriceBatchBll = new StoreClientAddPriceBatchBLL();
                StoreCommonPriceAddBLL storeCommonPriceAddBll = new StoreCommonPriceAddBLL();
                StoreCommonPriceSonAddBLL storeCommonPriceSonAddBll = new StoreCommonPriceSonAddBLL();
                List<EditAddPriceModel> editAddPriceModelList = new List<EditAddPriceModel>();
                ClientAddPriceEntity clientAddPriceEntity = new ClientAddPriceEntity();
                ClientShopSearchEntity clientShopSearchEntity = new ClientShopSearchEntity();
                if (clientAddPriceModel.CategoryId.IsNotEmpty())
                {
                    clientShopSearchEntity.CategoryId = clientAddPriceModel.CategoryId;
                }
                /*商品关系&&加成关系共用字段*/
                clientAddPriceModel.Mapper(ref clientAddPriceEntity);
                clientAddPriceModel.ShopSearchSetting.Mapper(ref clientShopSearchEntity);
                clientAddPriceEntity.CustomerId = clientEntity.CustomerId;

                // If the search settings carry no PriceAddId, the addition record's PriceAddId is
                // used, so both records point at the same addition.
                if (clientShopSearchEntity.PriceAddId.IsEmpty())
                {
                    clientShopSearchEntity.PriceAddId = clientAddPriceEntity.PriceAddId;
                }

                clientShopSearchEntity.CustomerId = clientEntity.CustomerId;
                /*商品关系&&加成关系共用字段 end*/

                #region  减重区间验重+判空处理
                if (clientAddPriceModel.ShopSearchSetting.GoldWeightList.IsNotEmptyList())
                {
                    // At most five ranges are accepted: a list of 5 passes and a list of 6 returns
                    // a failure with nothing saved.
                    if (clientAddPriceModel.ShopSearchSetting.GoldWeightList.Count() > 5)
                    {
                        resEntity.Code = EnumCode.fail;
                        resEntity.Msg = "最大只能配置 5条 金重区间！";
                        return resEntity;
                    }
                    //这里做判空处理
                    clientShopSearchEntity.MinGoldWeight = 0;
                    clientShopSearchEntity.MaxGoldWeight = 0;
                    clientShopSearchEntity.GoldWeightJson = clientAddPriceModel.ShopSearchSetting.GoldWeightList.ToJson();
                }
                else
                {
                    // No ranges stores an empty string. The lock check below treats both "" and
                    // "[]" as an empty list.
                    clientShopSearchEntity.GoldWeightJson = "";
                }
                #endregion

                // Runs after both Mapper calls, so anything it sets on the addition record is not
                // overwritten by the mapping.
                clientEntity.Modify(ref clientAddPriceEntity);

                #region  品牌设置可否更改判断
                ShopSearchSetting cSearchEntity2 = new ShopSearchSetting();
                // Loads the stored search settings by the submitted CustomerShopSearchId. The
                // null-conditional operators let a missing settings object pass a null id instead
                // of throwing here.
                ClientShopSearchEntity dSearchEntity1 = new StoreClientShopSearchBLL().GetEntity(clientAddPriceModel?.ShopSearchSetting?.CustomerShopSearchId);
                if (dSearchEntity1 != null)
                {
                    dSearchEntity1.Mapper(ref cSearchEntity2);
                }
                // cSearchEntity2 is first filled from the stored record and then mapped from the
                // request. The comparison below is therefore between the stored values and this
                // merged copy.
                clientAddPriceModel.ShopSearchSetting.Mapper(ref cSearchEntity2);
                // When this group-config check returns true for the customer and PriceAddId, the
                // submitted gold settings must equal the stored ones, or the edit is refused.
                if (new StoreGroupConfigBLL().IsUserEditConfig(client.Data.CustomerId, 2, clientAddPriceModel?.ShopSearchSetting?.PriceAddId))
                {
                    // With a non-empty new list, the stored JSON must equal the new list's JSON
                    // exactly. With an empty list, the stored JSON must be "" or "[]". If no
                    // stored record exists, this is false, so a locked configuration with no
                    // stored settings is always refused.
                    bool goldWeightSame = dSearchEntity1 != null && (cSearchEntity2.GoldWeightList.IsNotEmptyList() ? (dSearchEntity1.GoldWeightJson == cSearchEntity2.GoldWeightList.ToJson()) : (dSearchEntity1.GoldWeightJson == "" || dSearchEntity1.GoldWeightJson == "[]"));
                    if (!(goldWeightSame
                        && dSearchEntity1.GoldWeightMark == cSearchEntity2.GoldWeightMark
                        && dSearchEntity1.GoldWeightShopMark == cSearchEntity2.GoldWeightShopMark
                        && dSearchEntity1.GoldPriceMark == cSearchEntity2.GoldPriceMark
                        && dSearchEntity1.FeePriceMark == cSearchEntity2.FeePriceMark
                        && dSearchEntity1.PriceAddMark == cSearchEntity2.PriceAddMark))
                    {
                        resEntity.Msg = "固定品牌设置，不可修改!";
                        resEntity.Code = EnumCode.fail;
                        return resEntity;
                    }
                }
                #endregion

                /*明细数据*/
                if (clientAddPriceEntity.ClientAddPriceId.IsEmpty())
                {
                    // A new record (no ClientAddPriceId) takes its model, name, category and sort
                    // order from the common addition template with the same PriceAddId.
                    CommonPriceAddEntity priceAddEntity = storeCommonPriceAddBll.GetList(new { PriceAddId = clientAddPriceEntity.PriceAddId }.ToJson()).FirstOrDefault();
                    clientAddPriceEntity.AddPriceModel = priceAddEntity.DefaultModel;
                    clientAddPriceEntity.PriceAddName = priceAddEntity.PriceAddName;
                    clientAddPriceEntity.CategoryId = priceAddEntity.CategoryId;
                    clientAddPriceEntity.SortCode = priceAddEntity.SortCode;
                }
                else
                {
                    // An existing record loads its saved batches, ordered by SortCode, as the
                    // reference list for the conversions below.
                    addPriceBatchEntity = storeClientAddPriceBatchBll.GetList(new { ClientAddPriceId = clientAddPriceEntity.ClientAddPriceId }.ToJson()).OrderBy(t => t.SortCode).ToList();
                }
                // Conversion errors return only the exception message. They skip the outer
                // handler's ErrData suffix and request logging.
                try
                {
                    // All four submitted lists go through the same converter against the same
                    // existing batches. They accumulate into one save list and one delete list, by
                    // reference.
                    OwnDataConvert.TransAddPriceBatchList(clientAddPriceModel.AddPriceBatchList, clientAddPriceEntity, addPriceBatchEntity, ref addPriceBatchList, ref delAddPriceBatchList, clientEntity);
                    OwnDataConvert.TransAddPriceBatchList(clientAddPriceModel.AddPriceBatchList2, clientAddPriceEntity, addPriceBatchEntity, ref addPriceBatchList, ref delAddPriceBatchList, clientEntity);
                    OwnDataConvert.TransAddPriceBatchList(clientAddPriceModel.AddPriceBatchList11, clientAddPriceEntity, addPriceBatchEntity, ref addPriceBatchList, ref delAddPriceBatchList, clientEntity);
                    OwnDataConvert.TransAddPriceBatchList(clientAddPriceModel.AddPriceBatchList12, clientAddPriceEntity, addPriceBatchEntity, ref addPriceBatchList, ref delAddPriceBatchList, clientEntity);
                }
                catch (Exception ex)
                {
                    resEntity.Code = EnumCode.fail;
                    resEntity.Msg = ex.Message;
                    return resEntity;
                }
                // CustomMark is set to 1 on every saved addition record, including the mirrored
                // one below.
                clientAddPriceEntity.CustomMark = 1;
                editAddPriceModelList.Add(new EditAddPriceModel()
                {
                    AddPriceEntity = clientAddPriceEntity,
                    AddPriceBatchList = addPriceBatchList,
                    ShopSearchEntity = clientShopSearchEntity,
                    DelAddPriceBatchList = delAddPriceBatchList
                });
                //门店一期上线 修改 4.9 切换 3.9 同步更新3.9的4.9覆盖加成机制
                var clientRole = new ZJCommonInfo(client).GetCustomerRoleMark(new ReqCustomerRole()
                {
                    ChannelId = "Four9ToThree9Mark"
                }, null).Data;
                // The mirror is built only when the Four9ToThree9Mark role flag is true and the
                // request targets the 999 addition. Any other PriceAddId saves a single entry.
                if (clientRole.ToBool() && clientAddPriceModel.PriceAddId == EnumPriceAddId.PriceAddId999)
                {
                    ClientAddPriceEntity clientAddPriceDataEntity = new ClientAddPriceEntity();
                    ClientShopSearchEntity clientShopSearchDataEntity = new ClientShopSearchEntity();
                    // The mirror starts as a mapped copy of the records just prepared, then takes
                    // its identity from the 9999 addition.
                    clientAddPriceEntity.Mapper(ref clientAddPriceDataEntity);
                    clientShopSearchEntity.Mapper(ref clientShopSearchDataEntity);
                    // This customer's shop-search cache entry is cleared before the 9999 lookup
                    // below and again after saving.
                    redisCache.RemoveCache("ToolWcfService_ZJDataInfo_GetShopSearchSetting_:" + clientEntity.CustomerId);
                    ResEntity<ClientAddPriceModel> resPeiAdd = this.GetAddPriceBatchList(new ReqPriceAddModel()
                    {
                        PriceAddId = EnumPriceAddId.PriceAddId9999
                    }, null);
                    //调取加成机制
                    if (resPeiAdd.Code == EnumCode.success && resPeiAdd.Data.IsNotEmpty())
                    {
                        try
                        {
                            ClientAddPriceModel resAdd = resPeiAdd.Data;
                            // Copying ClientAddPriceId, PriceAddId, name, category and sort order
                            // from the 9999 record makes the mirror target that record rather than
                            // the 999 one.
                            clientAddPriceDataEntity.ClientAddPriceId = resAdd.ClientAddPriceId;
                            clientAddPriceDataEntity.PriceAddId = resAdd.PriceAddId;
                            clientAddPriceDataEntity.PriceAddName = resAdd.PriceAddName;
                            clientAddPriceDataEntity.CategoryId = resAdd.CategoryId;
                            clientAddPriceDataEntity.SortCode = resAdd.SortCode;

                            clientShopSearchDataEntity.CustomerShopSearchId = resAdd.ShopSearchSetting?.CustomerShopSearchId;
                            clientShopSearchDataEntity.PriceAddId = resAdd.PriceAddId;
                            clientShopSearchDataEntity.PriceMechanismId = resAdd.ShopSearchSetting?.PriceMechanismId;
                            clientShopSearchDataEntity.GoldTypeId = resAdd.ShopSearchSetting?.GoldTypeId;
                            // The gold weight JSON is taken from the 999 settings prepared above,
                            // so both search records get the same ranges.
                            clientShopSearchDataEntity.GoldWeightJson = clientShopSearchEntity.GoldWeightJson;

                            List<ClientAddPriceBatchEntity> addPriceBatchListEntity = new List<ClientAddPriceBatchEntity>();

                            List<ClientAddPriceBatchEntity> addPriceBatchEntityList = new List<ClientAddPriceBatchEntity>();
                            List<ClientAddPriceBatchEntity> delAddPriceBatchListEntity = new List<ClientAddPriceBatchEntity>();

                            // With no ClientAddPriceId on the 9999 side, the reference list stays
                            // empty for the conversions.
                            if (clientAddPriceDataEntity.ClientAddPriceId.IsNotEmpty())
                            {
                                addPriceBatchEntityList = storeClientAddPriceBatchBll.GetList(new { ClientAddPriceId = clientAddPriceDataEntity.ClientAddPriceId }.ToJson()).OrderBy(t => t.SortCode).ToList();
                            }
                            // The same four submitted lists are converted again, this time against
                            // the 9999 record and its own saved batches.
                            OwnDataConvert.TransAddPriceBatchList(clientAddPriceModel.AddPriceBatchList, clientAddPriceDataEntity, addPriceBatchEntityList, ref addPriceBatchListEntity, ref delAddPriceBatchListEntity, clientEntity);
                            OwnDataConvert.TransAddPriceBatchList(clientAddPriceModel.AddPriceBatchList2, clientAddPriceDataEntity, addPriceBatchEntityList, ref addPriceBatchListEntity, ref delAddPriceBatchListEntity, clientEntity);
                            OwnDataConvert.TransAddPriceBatchList(clientAddPriceModel.AddPriceBatchList11, clientAddPriceDataEntity, addPriceBatchEntityList, ref addPriceBatchListEntity, ref delAddPriceBatchListEntity, clientEntity);
                            OwnDataConvert.TransAddPriceBatchList(clientAddPriceModel.AddPriceBatchList12, clientAddPriceDataEntity, addPriceBatchEntityList, ref addPriceBatchListEntity, ref delAddPriceBatchListEntity, clientEntity);
                            clientAddPriceDataEntity.CustomMark = 1;
                            editAddPriceModelList.Add(new EditAddPriceModel()
                            {
                                AddPriceEntity = clientAddPriceDataEntity,
                                AddPriceBatchList = addPriceBatchListEntity,
                                ShopSearchEntity = clientShopSearchDataEntity,
                                DelAddPriceBatchList = delAddPriceBatchListEntity
                            });
                        }
                        catch (Exception ex)
                        {
                            resEntity.Code = EnumCode.fail;
                            resEntity.Msg = ex.Message;
                            return resEntity;
                        }
                    }
                }
                // A single call saves the list, which holds either one entry or two entries (999
                // plus its 9999 mirror).
                storeAddPriceBLL.SaveAddPriceBatchModel(editAddPriceModelList);
                Learun.Util.Utils.Info(MethodBase.GetCurrentMethod().Name, "修改价格加成机制及子集,Data:" + data.ToJson());
                // Cache entries are removed only after a successful save. Some keys use CustomerId
                // and others CustomerEnCode, matching how each entry is keyed.
                redisCache.RemoveCache("ToolWcfService_ZJDataInfo_AddPriceModel_" + clientEntity.CustomerEnCode);
                redisCache.RemoveCache("ToolWcfService_ZJDataInfo_GetShopSearchSetting_:" + clientEntity.CustomerId);
                redisCache.RemoveCache("ToolWcfService_ZJDataInfo_GetClientAddPrices_:" + clientEntity.CustomerId);
                redisCache.RemoveCache("ToolWcfService_ZJDataInfo_GetClientAddPriceBatches_:" + clientEntity.CustomerId);
                redisCache.RemoveCache("ToolWcfService_ZJDataInfo_GetPriceAddRelationList_" + clientEntity.CustomerId);
                redisCache.RemoveCache("ToolWcfService_ZJCommonInfo_GetGoldPriceList_" + clientEntity.CustomerId + "_3");
                redisCache.RemoveCache("ToolWcfService_ZJCommonInfo_GetRetailGoldPriceModel_" + clientEntity.CustomerEnCode + "_1");
                redisCache.RemoveCache($"ToolWcfService_ZJDataInfo_GetIndexGeneralCategoryModel_{clientEntity.CustomerEnCode}_2_2_42");
                redisCache.RemoveCache($"ToolWcfService_ZJDataInfo_GetIndexGeneralCategoryModel_{clientEntity.CustomerEnCode}_1_2_43");
                resEntity.Msg = "修改成功";
                resEntity.Code = EnumCode.success;
            }
            catch (Exception ex)
            {
                // Any other exception is recorded with the request JSON appended to its message,
                // and the failed update is logged with the same JSON.
                resEntity.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson())
                    , MethodBase.GetCurrentMethod().Name);
                LogCommon.GetRequestJson(1, OperationType.Update, MethodBase.GetCurrentMethod().Name, data.ToJson(), "");
            }
            return resEntity;
        }
    }
}
