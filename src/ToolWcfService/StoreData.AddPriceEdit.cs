/*
 * Handles the store's price-setting service calls: editing a customer's retail (C-end) price-add
 * scheme with its batch rows, editing the reclaim price scheme, resetting a scheme and reading the
 * maximum work fee. Each method first verifies the caller through VerificationHelp and stores the
 * result in the shared client field, which later steps read for the customer id. The two edit
 * methods map the request onto a ClientAddPriceEntity and a ClientShopSearchEntity and fill
 * missing ids from the current user. They then pass the result to
 * StoreClientAddPriceBLL.SaveAddPriceBatchModel in one list and drop the Redis entries keyed by
 * that customer's id or code. The reset and max-work-fee calls hand the request to ZJDataInfo and
 * set the elapsed time on the response.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common;
using TALBEREN.Application.ToolWcfService.Common.Help;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Cache.Base;
using Learun.Cache.Redis;
using Learun.Util;
using Learun.Util.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Senparc.CO2NET;
using Senparc.Weixin;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Web;
using Learun.Util.Operat;
using System.Reflection;

namespace TALBEREN.Application.ToolWcfService
{
    public partial class StoreData : IStoreData
    {
        /// <summary>
        /// 价格设置-修改 C端 价格体系
        /// </summary>
        /// <param name="data">请求对象</param>
        /// <returns></returns>
        public ResEntity EditCustomerAddPrice(TALBEREN.Application.ToolEntity.WisdomStoreWcfService.ReqEditAddPriceModel data)
        {
            ResEntity res = new ResEntity().Create();
            // Verification2 also overwrites the shared client field, so every later use of client
            // in this call sees this request's caller; a nonzero Code returns at once with the
            // verification error copied into the response.
            client = new VerificationHelp().Verification2();
            if (client.Code != 0)
            {
                res.Error(client);
                return res;
            }
            try
            {
                // A missing scheme is rejected before any lookup or save, so nothing is written
                // for such a request.
                if (data.ClientAddPriceModel == null)
                {
                    res.Code = EnumCode.Fail;
                    res.Msg = "价格体系不能为空！";
                    return res;
                }
                ClientEntity client_data = TjCommon.GetUser(client);
                TALBEREN.Application.ToolEntity.WisdomStoreWcfService.ClientAddPriceModel client_add_price = data.ClientAddPriceModel;
                List<ClientAddPriceBatchEntity> list_add_price_batch = new List<ClientAddPriceBatchEntity>();
                List<ClientAddPriceBatchEntity> of_batch_list = new List<ClientAddPriceBatchEntity>();
                List<ClientAddPriceBatchEntity> list_del_price_batch = new List<ClientAddPriceBatchEntity>();
                StoreClientAddPriceBLL bll = new StoreClientAddPriceBLL();
                StoreClientAddPriceBatchBLL batch_bll = new StoreClientAddPriceBatchBLL();
                StoreCommonPriceAddBLL common_bll = new StoreCommonPriceAddBLL();
                StoreCommonPriceSonAddBLL common_son_bll = new StoreCommonPriceSonAddBLL();
                List<EditAddPriceModel> list_save = new List<EditAddPriceModel>();
                ClientAddPriceEntity add_price_data = new ClientAddPriceEntity();
                ClientShopSearchEntity shop_search = new ClientShopSearchEntity();
                if (client_add_price.CategoryId.IsNotEmpty())
                {
                    shop_search.CategoryId = client_add_price.CategoryId;
                }
                CommonMethod.Mapper(client_add_price, ref add_price_data);
                CommonMethod.Mapper(client_add_price.ShopSearchSetting, ref shop_search);
                //添加固定值
                if (add_price_data.CustomerId.IsEmpty())
                {
                    add_price_data.CustomerId = client_data.CustomerId;
                }
                add_price_data.CustomMark = add_price_data.CustomMark.IsEmpty() ? 1 : add_price_data.CustomMark;
                add_price_data.WorkFeeCategory = add_price_data.WorkFeeCategory.IsEmpty() ? 1 : add_price_data.WorkFeeCategory;

                // The shop-search row follows the scheme's PriceAddId and the current customer
                // when the request's settings leave those ids empty.
                if (shop_search.PriceAddId.IsEmpty())
                {
                    shop_search.PriceAddId = add_price_data.PriceAddId;
                }
                if (shop_search.CustomerId.IsEmpty())
                {
                    shop_search.CustomerId = client_data.CustomerId;
                }
                // At most five gold-weight ranges are accepted, so a list of six fails here with
                // nothing saved. When ranges are given, the single Min/Max pair is zeroed and the
                // whole list is stored as JSON; with no ranges the JSON is set to an empty string.
                if (client_add_price.ShopSearchSetting.GoldWeightList.IsNotEmptyList())
                {
                    if (client_add_price.ShopSearchSetting.GoldWeightList.Count() > 5)
                    {
                        res.Code = EnumCode.Fail;
                        res.Msg = "最大只能配置 5条 金重区间！";
                        return res;

                    }
                    shop_search.MinGoldWeight = 0;
                    shop_search.MaxGoldWeight = 0;
                    shop_search.GoldWeightJson = client_add_price.ShopSearchSetting.GoldWeightList.ToJson();
                }
                else
                {
                    shop_search.GoldWeightJson = "";
                }
                CommonMethod.Modify(client_data, ref add_price_data);
                //新改判断如果修改的是固定调价
                ShopSearchSetting old_shop_search = new ShopSearchSetting();
                ClientShopSearchEntity old_shop_search_en = new StoreClientShopSearchBLL().GetEntity(client_add_price?.ShopSearchSetting?.CustomerShopSearchId);
                if (old_shop_search_en != null)
                {
                    CommonMethod.Mapper(old_shop_search_en, ref old_shop_search);
                }
                CommonMethod.Mapper(client_add_price?.ShopSearchSetting, ref old_shop_search);
                // When IsUserEditConfig returns true for this customer, the value 2 and the
                // request's PriceAddId, the edit passes only if a stored row exists and its
                // gold-weight JSON and the GoldWeightMark, GoldWeightShopMark, GoldPriceMark,
                // FeePriceMark and PriceAddMark flags all equal the request's. Otherwise the call
                // fails before anything is saved.
                if (new StoreGroupConfigBLL().IsUserEditConfig(client.Data.CustomerId, 2, client_add_price?.ShopSearchSetting?.PriceAddId))
                {
                    //如果不可修改
                    bool gold_weight_mark = old_shop_search_en != null && (old_shop_search.GoldWeightList.IsNotEmptyList() ? (old_shop_search_en.GoldWeightJson == old_shop_search.GoldWeightList.ToJson()) :
                    (old_shop_search_en.GoldWeightJson == "" || old_shop_search_en.GoldWeightJson == "[]"));
                    //获取备份的数据开始比对  如果不一样就提示 
                    if (old_shop_search_en != null && old_shop_search_en.GoldWeightMark == old_shop_search.GoldWeightMark
                        && gold_weight_mark
                         && old_shop_search_en.GoldWeightShopMark == old_shop_search.GoldWeightShopMark
                          && old_shop_search_en.GoldPriceMark == old_shop_search.GoldPriceMark
                           && old_shop_search_en.FeePriceMark == old_shop_search.FeePriceMark
                            && old_shop_search_en.PriceAddMark == old_shop_search.PriceAddMark)
                    {
                        
                    }
                    else {
                        res.Msg = "固定品牌设置，不可修改!";
                        res.Code = EnumCode.Fail;
                        return res;
                    }
                }

                // No ClientAddPriceId means a new record, so the model, name, category and sort
                // order are taken from the first common price-add row with the same PriceAddId. An
                // existing record instead loads its current batch rows ordered by SortCode so they
                // can be matched against the request.
                if (add_price_data.ClientAddPriceId.IsEmpty())
                {
                    var add_price_list = common_bll.GetList(new { PriceAddId = add_price_data.PriceAddId }.ToJson());
                    add_price_data.AddPriceModel = add_price_list.FirstOrDefault().DefaultModel;
                    add_price_data.PriceAddName = add_price_list.FirstOrDefault().PriceAddName;
                    add_price_data.CategoryId = add_price_list.FirstOrDefault().CategoryId;
                    add_price_data.SortCode = add_price_list.FirstOrDefault().SortCode;
                }
                else
                {
                    of_batch_list = batch_bll.GetList(new { ClientAddPriceId = add_price_data.ClientAddPriceId }.ToJson()).OrderBy(t => t.SortCode).ToList();
                }

                // The four request batch lists are converted in this order against the same
                // existing rows. Each call appends to the shared add and delete lists through ref,
                // so one combined set of adds and deletes results. A conversion exception returns
                // its message as a failure before the save.
                try
                {
                    OwnDataConvert.TransAddPriceBatchList(client_add_price.AddPriceBatchList, add_price_data, of_batch_list, ref list_add_price_batch, ref list_del_price_batch, client_data);
                    OwnDataConvert.TransAddPriceBatchList(client_add_price.AddPriceBatchList2, add_price_data, of_batch_list, ref list_add_price_batch, ref list_del_price_batch, client_data);
                    OwnDataConvert.TransAddPriceBatchList(client_add_price.AddPriceBatchList11, add_price_data, of_batch_list, ref list_add_price_batch, ref list_del_price_batch, client_data);
                    OwnDataConvert.TransAddPriceBatchList(client_add_price.AddPriceBatchList12, add_price_data, of_batch_list, ref list_add_price_batch, ref list_del_price_batch, client_data);
                }
                catch (Exception error)
                {
                    res.Code = EnumCode.Fail;
                    res.Msg = error.Message;
                    return res;
                }
                //必为自定义模式
                add_price_data.CustomMark = 1;
                list_save.Add(new EditAddPriceModel()
                {
                    AddPriceEntity = add_price_data,
                    AddPriceBatchList = list_add_price_batch,
                    ShopSearchEntity = shop_search,
                    DelAddPriceBatchList = list_del_price_batch
                });

                //同时修改加成固定值调价
                if (new ZJCommonInfo(client).GetCustomerRoleMark(new ReqCustomerRole()
                {
                    ChannelId = "Four9ToThree9Mark"
                }).Data.ToBool() && client_add_price.PriceAddId == EnumPriceAddId.PriceAddId999)
                {

                    // The second record starts as a copy of the edited record and shop-search row,
                    // and then takes over the identity fields of the PriceAddId9999 scheme.
                    ClientAddPriceEntity add_price_data_7 = new ClientAddPriceEntity();
                    ClientShopSearchEntity shop_search_7 = new ClientShopSearchEntity();

                    CommonMethod.Mapper(add_price_data, ref add_price_data_7);
                    CommonMethod.Mapper(shop_search, ref shop_search_7);

                    // The shop-search cache for this customer is removed before
                    // GetAddPriceBatchList runs, so the lookup does not read an entry cached under
                    // that key.
                    redisCache.RemoveCache("ToolWcfService_ZJDataInfo_GetShopSearchSetting_:" + client_data.CustomerId);
                    var res_7 = new ZJDataInfo(client).GetAddPriceBatchList(new ReqPriceAddModel()
                    {
                        PriceAddId = EnumPriceAddId.PriceAddId9999
                    });
                    // If the lookup fails or returns no data, no second record is queued and only
                    // the main scheme is saved, with no error reported.
                    if (res_7.Code == 0 && res_7.Data.IsNotEmpty())
                    {
                        try
                        {
                            TALBEREN.Application.ToolEntity.WisdomStoreWcfService.ClientAddPriceModel client_add_price_7 = res_7.Data;
                            add_price_data_7.ClientAddPriceId = client_add_price_7.ClientAddPriceId;
                            add_price_data_7.PriceAddId = client_add_price_7.PriceAddId;
                            add_price_data_7.PriceAddName = client_add_price_7.PriceAddName;
       
                            add_price_data_7.SortCode = client_add_price_7.SortCode;
                            
                            // Only the ids, price mechanism and gold type come from the existing
                            // PriceAddId9999 settings. The other shop-search values, including the
                            // gold-weight JSON set next, come from the edited record.
                            shop_search_7.CustomerShopSearchId = client_add_price_7.ShopSearchSetting?.CustomerShopSearchId;
                            shop_search_7.PriceAddId = client_add_price_7.PriceAddId;
                            shop_search_7.PriceMechanismId = client_add_price_7.ShopSearchSetting?.PriceMechanismId;
                            shop_search_7.GoldTypeId = client_add_price_7.ShopSearchSetting?.GoldTypeId;
                          
                            shop_search_7.GoldWeightJson = shop_search.GoldWeightJson;
                            List<ClientAddPriceBatchEntity> list_add_price_batch_7 = new List<ClientAddPriceBatchEntity>();
                            List<ClientAddPriceBatchEntity> of_batch_list_7 = new List<ClientAddPriceBatchEntity>();
                            List<ClientAddPriceBatchEntity> list_del_price_batch_7 = new List<ClientAddPriceBatchEntity>();
                            // Existing batch rows are loaded only when the PriceAddId9999 scheme
                            // already has a record, so for a new record every converted row ends
                            // up in the add list.
                            if (add_price_data_7.ClientAddPriceId.IsNotEmpty())
                            {
                                of_batch_list_7 = batch_bll.GetList(new { ClientAddPriceId = add_price_data_7.ClientAddPriceId }.ToJson()).OrderBy(t => t.SortCode).ToList();
                            }
                            // The same four request lists are replayed against the second record's
                            // own existing rows, giving it a separate add and delete set.
                            OwnDataConvert.TransAddPriceBatchList(client_add_price.AddPriceBatchList, add_price_data_7, of_batch_list_7, ref list_add_price_batch_7, ref list_del_price_batch_7, client_data);
                            OwnDataConvert.TransAddPriceBatchList(client_add_price.AddPriceBatchList2, add_price_data_7, of_batch_list_7, ref list_add_price_batch_7, ref list_del_price_batch_7, client_data);
                            OwnDataConvert.TransAddPriceBatchList(client_add_price.AddPriceBatchList11, add_price_data_7, of_batch_list_7, ref list_add_price_batch_7, ref list_del_price_batch_7, client_data);
                            OwnDataConvert.TransAddPriceBatchList(client_add_price.AddPriceBatchList12, add_price_data_7, of_batch_list_7, ref list_add_price_batch_7, ref list_del_price_batch_7, client_data);
                            add_price_data_7.CustomMark = 1;
                            list_save.Add(new EditAddPriceModel()
                            {
                                AddPriceEntity = add_price_data_7,
                                AddPriceBatchList = list_add_price_batch_7,
                                ShopSearchEntity = shop_search_7,
                                DelAddPriceBatchList = list_del_price_batch_7
                            });

                        }
                        catch (Exception error)
                        {
                            res.Code = EnumCode.Fail;
                            res.Msg = error.Message;
                            return res;
                        }

                    }
                }

                // Both queued records, when present, go to SaveAddPriceBatchModel in a single call
                // after every check and conversion has passed.
                bll.SaveAddPriceBatchModel(list_save);
                Utils.Info("EditCustomerAddPrice", $"修改价格加成机制及子集,Data:{data.ToJson()}");
               
                // These keys mix CustomerEnCode and CustomerId and carry fixed suffixes. Each one
                // is removed after the save, so cached price data for this customer is not served
                // after the edit.
                redisCache.RemoveCache("ToolWcfService_ZJDataInfo_AddPriceModel_" + client_data.CustomerEnCode);
                redisCache.RemoveCache("ToolWcfService_ZJDataInfo_GetShopSearchSetting_:" + client_data.CustomerId);
                redisCache.RemoveCache("ToolWcfService_ZJDataInfo_GetClientAddPrices_:" + client_data.CustomerId);
                redisCache.RemoveCache("ToolWcfService_ZJDataInfo_GetClientAddPriceBatches_:" + client_data.CustomerId);
                redisCache.RemoveCache("ToolWcfService_ZJDataInfo_GetPriceAddRelationList_" + client_data.CustomerId);
                redisCache.RemoveCache("ToolWcfService_ZJCommonInfo_GetGoldPriceList_" + client_data.CustomerId + "_3");
                redisCache.RemoveCache("ToolWcfService_ZJCommonInfo_GetRetailGoldPriceModel_" + client_data.CustomerEnCode + "_1");
                redisCache.RemoveCache("ToolWcfService_ZJDataInfo_GetIndexGeneralCategoryModel_" + client_data.CustomerEnCode + "_2_2_42");
                redisCache.RemoveCache("ToolWcfService_ZJDataInfo_GetIndexGeneralCategoryModel_" + client_data.CustomerEnCode + "_1_2_43");
                res.Msg = "修改成功";
                res.Code = 0;
            }
            catch (Exception error)
            {
                // The error message is extended with the request JSON, and the request is also
                // recorded through LogCommon as an Update operation under this method's name.
                res.Error(new Exception(error.Message + $";ErrData:{data.ToJson()}"), System.Reflection.MethodBase.GetCurrentMethod().Name);
                LogCommon.GetRequestJson(1, OperationType.Update, System.Reflection.MethodBase.GetCurrentMethod().Name, data.ToJson(), "");
            }
            return res;
        }



      

        /// <summary>
        /// 价格设置-重置价格体系
        /// </summary>
        /// <param name="data">请求对象</param>
        /// <returns></returns>
        public ResEntity ResetCustomerAddPrice( TALBEREN.Application.ToolEntity.WisdomStoreWcfService.ReqPriceAddModel data)
        {
            ResEntity res = new ResEntity().Create();
            // Verification2 refreshes the shared client field before ZJDataInfo is built from it.
            client = new VerificationHelp().Verification2();
            if (client.Code != 0)
            {
                res.Error(client);
                return res;
            }

            // The stopwatch starts after verification, so Costtime covers only the ZJDataInfo
            // reset. A failed verification returns with no Costtime set.
            Stopwatch stopwatch = CommonHelper.TimerStart();
            res = new ZJDataInfo(client).ResetCustomerAddPrice(data);
            res.Costtime = CommonHelper.TimerEnd(stopwatch);
            return res;
        }

        
        /// <summary>
        /// 价格设置-修改回收价格体系
        /// </summary>
        /// <param name="data">请求对象</param>
        /// <returns></returns>
        public ResEntity EditReclaimAddPrice(TALBEREN.Application.ToolEntity.WisdomStoreWcfService.ReqEditAddPriceModel data)
        {
            // The same flow as EditCustomerAddPrice, except that CustomMark and WorkFeeCategory
            // are not defaulted, there is no locked-configuration check, and no batch rows are
            // converted or saved.
            ResEntity res = new ResEntity();
            client = new VerificationHelp().Verification2();
            if (client.Code != 0)
            {
                res.Error(client);
                return res;
            }
            try
            {
                // A missing scheme is rejected before any mapping, lookup or save.
                if (data.ClientAddPriceModel == null)
                {
                    res.Code = EnumCode.Fail;
                    res.Msg = "价格体系不能为空！";
                    return res;
                }
                ClientEntity client_data = TjCommon.GetUser(client);
                TALBEREN.Application.ToolEntity.WisdomStoreWcfService.ClientAddPriceModel client_add_price = data.ClientAddPriceModel;
                List<ClientAddPriceBatchEntity> list_add_price_batch = new List<ClientAddPriceBatchEntity>();
                List<ClientAddPriceBatchEntity> of_batch_list = new List<ClientAddPriceBatchEntity>();
                List<ClientAddPriceBatchEntity> list_del_price_batch = new List<ClientAddPriceBatchEntity>();
                StoreClientAddPriceBLL bll = new StoreClientAddPriceBLL();
                StoreClientAddPriceBatchBLL batch_bll = new StoreClientAddPriceBatchBLL();
                StoreCommonPriceAddBLL common_bll = new StoreCommonPriceAddBLL();
                StoreCommonPriceSonAddBLL common_son_bll = new StoreCommonPriceSonAddBLL();
                List<EditAddPriceModel> list_save = new List<EditAddPriceModel>();
                ClientAddPriceEntity add_price_data = new ClientAddPriceEntity();
                ClientShopSearchEntity shop_search = new ClientShopSearchEntity();
                if (client_add_price.CategoryId.IsNotEmpty())
                {
                    shop_search.CategoryId = client_add_price.CategoryId;
                }
                CommonMethod.Mapper(client_add_price, ref add_price_data);
                CommonMethod.Mapper(client_add_price.ShopSearchSetting, ref shop_search);
                //添加固定值
                if (add_price_data.CustomerId.IsEmpty())
                {
                    add_price_data.CustomerId = client_data.CustomerId;
                }

                if (shop_search.PriceAddId.IsEmpty())
                {
                    shop_search.PriceAddId = add_price_data.PriceAddId;
                }
                if (shop_search.CustomerId.IsEmpty())
                {
                    shop_search.CustomerId = client_data.CustomerId;
                }
                // A missing ShopSearchSetting here goes to the else branch, which sets the
                // gold-weight JSON to an empty string. Otherwise the five-range limit and the
                // zeroed Min/Max pair apply as in the customer edit.
                if (client_add_price.ShopSearchSetting.IsNotEmpty()&&
                    client_add_price.ShopSearchSetting.GoldWeightList.IsNotEmptyList())
                {
                    if (client_add_price.ShopSearchSetting.GoldWeightList.Count() > 5)
                    {
                        res.Code = EnumCode.Fail;
                        res.Msg = "最大只能配置 5条 金重区间！";
                        return res;

                    }
                    shop_search.MinGoldWeight = 0;
                    shop_search.MaxGoldWeight = 0;
                    shop_search.GoldWeightJson = client_add_price.ShopSearchSetting.GoldWeightList.ToJson();
                }
                else
                {
                    shop_search.GoldWeightJson = "";
                }
                CommonMethod.Modify(client_data, ref add_price_data);

                // A new reclaim record takes its model, name, category and sort order from the
                // first common price-add row with the same PriceAddId; an existing record keeps
                // what the request mapped.
                if (add_price_data.ClientAddPriceId.IsEmpty())
                {
                    var add_price_list = common_bll.GetList(new { PriceAddId = add_price_data.PriceAddId }.ToJson());
                    add_price_data.AddPriceModel = add_price_list.FirstOrDefault().DefaultModel;
                    add_price_data.PriceAddName = add_price_list.FirstOrDefault().PriceAddName;
                    add_price_data.CategoryId = add_price_list.FirstOrDefault().CategoryId;
                    add_price_data.SortCode = add_price_list.FirstOrDefault().SortCode;
                }
                // Only the scheme entity and its shop-search row are queued; the batch and delete
                // lists stay unset, since this method converts no batch rows.
                list_save.Add(new EditAddPriceModel()
                {
                    AddPriceEntity = add_price_data,
                    ShopSearchEntity = shop_search,
                });


                
                bll.SaveAddPriceBatchModel(list_save);
                // The same customer-keyed cache entries as in the customer edit are removed after
                // the save.
                redisCache.RemoveCache("ToolWcfService_ZJDataInfo_AddPriceModel_" + client_data.CustomerEnCode);
                redisCache.RemoveCache("ToolWcfService_ZJDataInfo_GetShopSearchSetting_:" + client_data.CustomerId);
                redisCache.RemoveCache("ToolWcfService_ZJDataInfo_GetClientAddPrices_:" + client_data.CustomerId);
                redisCache.RemoveCache("ToolWcfService_ZJDataInfo_GetClientAddPriceBatches_:" + client_data.CustomerId);
                redisCache.RemoveCache("ToolWcfService_ZJDataInfo_GetPriceAddRelationList_" + client_data.CustomerId);
                redisCache.RemoveCache("ToolWcfService_ZJCommonInfo_GetGoldPriceList_" + client_data.CustomerId + "_3");
                redisCache.RemoveCache("ToolWcfService_ZJCommonInfo_GetRetailGoldPriceModel_" + client_data.CustomerEnCode + "_1");
                redisCache.RemoveCache("ToolWcfService_ZJDataInfo_GetIndexGeneralCategoryModel_" + client_data.CustomerEnCode + "_2_2_42");
                redisCache.RemoveCache("ToolWcfService_ZJDataInfo_GetIndexGeneralCategoryModel_" + client_data.CustomerEnCode + "_1_2_43");
                res.Msg = "修改成功";
                res.Code = 0;
            }
            catch (Exception error)
            {
                // Failures are returned with the request JSON added to the message. Unlike the
                // customer edit, no LogCommon record is written here.
                res.Error(new Exception(error.Message + $";ErrData:{data.ToJson()}"), System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
            return res;
        }

        /// <summary>
        /// 获取最大工费
        /// </summary>
        /// <param name="data">请求对象</param>
        /// <returns></returns>
        public ResValueEntity<double> GetMaxWorkFee(TALBEREN.Application.ToolEntity.WisdomStoreWcfService.ReqPriceAddModel data)
        {
            // Here the stopwatch starts before verification, so Costtime includes the verification
            // time. A failed verification returns before Costtime is set.
            ResValueEntity<double> res = new ResValueEntity<double>().Create();
            Stopwatch stopwatch = CommonHelper.TimerStart();
            // This call uses Verification rather than Verification2, and the result also replaces
            // the shared client field.
            client = new VerificationHelp().Verification();
            if (client.Code != 0)
            {
                res.Error(client);
                return res;
            }
            // ZJDataInfo computes the value; this method only replaces its own response with the
            // returned one and sets the elapsed time.
            res = new ZJDataInfo(client).GetMaxWorkFee(data);
            res.Costtime = CommonHelper.TimerEnd(stopwatch);
            return res;
        }
    }
}
