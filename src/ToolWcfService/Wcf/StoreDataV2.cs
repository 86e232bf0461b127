/*
 * Builds the markup-mechanism view for the calling customer. After client verification, it
 * resolves either the customer's own markup record or the shared template record, maps it into a
 * ClientAddPriceModel, and splits its batch rows into up to four lists by category. It then adds
 * the base gold price and a derived unit sale price from the current gold price list. Finally it
 * attaches a shop search setting taken from the customer's settings, then the common settings,
 * then built-in defaults. Results and failures are returned in a ResEntity whose Code, Msg and
 * Costtime carry the status, with caught exceptions reported alongside the serialized request.
 */
using TALBEREN.Application.ToolService.WisdomStoreWcfService;
using TALBEREN.Application.ToolService;
using System;
using System.Collections.Generic;
using System.Linq;
using TALBEREN.Application.ToolEntity;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Util;
using System.ServiceModel;
using Learun.Cache.Factory;
using Learun.Util.Common;
using TALBEREN.Application.ToolWcfService.Common.Help;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common;
using Dapper;
using System.Net.Http;
using Newtonsoft.Json;

namespace TALBEREN.Application.ToolWcfService
{
    /// <summary>
    /// 智慧商铺2.0数据服务
    /// </summary>
    public partial class StoreDataV2 : IStoreDataV2
    {
        /// <summary>
        /// 加价机制批发界面(金料名称进行转换after)
        /// </summary>
        /// <returns></returns>
        public ResEntity<ClientAddPriceModel> GetAddPriceBatchList(ReqPriceAddModel data)
        {
            // The response wrapper is created first so that verification failures and validation
            // failures can both be written into it and returned.
            var obj = new ResEntity<ClientAddPriceModel>().Create();

            #region Client参数验证
            VerificationHelp verificationHelp = new VerificationHelp();
            var re = verificationHelp.Verification();
            // The verified client is kept on the instance because the later calls
            // (TjCommon.GetUser, ZJCommonInfo, ZJDataInfoV2, and the BrandMark lookup via
            // client.Data) all read it. If verification fails, the method returns before the
            // stopwatch starts, so Costtime is left unset on that path.
            this.client = re;
            if (re.Code != EnumCode.正常)
            {
                obj.Error(re);
                return obj;
            }
            #endregion
            System.Diagnostics.Stopwatch watch = CommonHelper.TimerStart();
            try
            {
                // The request is rejected only when both identifiers are missing, or when data
                // itself is null. For example, an empty PriceAddId with ClientAddPriceId "x"
                // passes, and so does a PriceAddId with no ClientAddPriceId.
                if (data?.PriceAddId.IsEmpty() ?? true)
                {
                    if (data?.ClientAddPriceId?.IsEmpty() ?? true)
                    {
                        obj.Code = EnumCode.失败;
                        obj.Costtime = CommonHelper.TimerEnd(watch);
                        obj.Msg = "加价机制不能为空";
                        return obj;
                    }
                }
                var user = TjCommon.GetUser(client);

                ClientAddPriceModel dataModel = new ClientAddPriceModel();
                var addList = new List<AddPriceBatchModel>();
                var addList2 = new List<AddPriceBatchModel>();
                var addList11 = new List<AddPriceBatchModel>();
                var addList12 = new List<AddPriceBatchModel>();

                StoreClientAddPriceBLL storeClientAddPriceBLL = new StoreClientAddPriceBLL();
                var storeClientAddPriceBatchBLL = new StoreClientAddPriceBatchBLL();
                var storeCommonPriceAddBLL = new StoreCommonPriceAddBLL();
                var storeCommonPriceSonAddBLL = new StoreCommonPriceSonAddBLL();


                // The full base gold price list is fetched once here and searched by gold name
                // later, when BaseGoldPrice is set.
                var gold = new ZJCommonInfo(client).GetBaseGoldPrice(null).Data;



                #region 金店模糊搜索
                // The customer's shop search settings are loaded up front and matched against the
                // resolved PriceAddId near the end.
                var shopSearchSetting = new ZJDataInfoV2(client).GetShopSearchSetting(null);
                #endregion

                // When a ClientAddPriceId is supplied, it takes priority over PriceAddId for
                // choosing the customer record. The else branch instead looks the customer record
                // up by PriceAddId.
                if (data.ClientAddPriceId.IsNotEmpty())
                {
                    // Filters are passed as the JSON of an anonymous object. CustomerId restricts
                    // the match to the current user's own records.
                    var clientAddPriceData = storeClientAddPriceBLL.GetList(new { ClientAddPriceId = data.ClientAddPriceId, CustomerId = user.CustomerId }.ToJson()).FirstOrDefault();

                    if (clientAddPriceData == null)
                    {
                        // With no customer record, the model falls back to the shared template
                        // found by the request's PriceAddId. Its DefaultModel and DefaultCateogry
                        // become the model's AddPriceModel and AddPriceCategory.
                        var clientAddPriceSonData = storeCommonPriceAddBLL.GetList(new { PriceAddId = data.PriceAddId }.ToJson()).FirstOrDefault();
                        CommonMethod.Mapper(clientAddPriceSonData, ref dataModel);
                        dataModel.AddPriceModel = clientAddPriceSonData.DefaultModel;
                        dataModel.AddPriceCategory = clientAddPriceSonData.DefaultCateogry;
                        dataModel.GoldPriceCategory = clientAddPriceSonData.GoldPriceCategory ?? 1;
                        dataModel.CustomerId = user.CustomerId;
                        // Template-derived models start with GroupGoldWeight 0 and
                        // AccessoryAddPrice 2, and GoldPriceCategory defaults to 1 when the
                        // template has none.
                        dataModel.GroupGoldWeight = 0;
                        dataModel.AccessoryAddPrice = 2;
                    }
                    else
                    {
                        CommonMethod.Mapper(clientAddPriceData, ref dataModel);
                        // For a customer record, an empty CustomMark or WorkFeeCategory is
                        // normalised to 1. The template path does not apply these two defaults.
                        dataModel.CustomMark = dataModel.CustomMark.IsEmpty() ? 1 : dataModel.CustomMark;
                        dataModel.WorkFeeCategory = dataModel.WorkFeeCategory.IsEmpty() ? 1 : dataModel.WorkFeeCategory;
                    }
                    // Batch rows are loaded by the requested ClientAddPriceId and sorted by
                    // SortCode, but they are only used when the customer record itself was found.
                    var storeClientAddPriceBatchList = storeClientAddPriceBatchBLL.GetList(new { ClientAddPriceId = data.ClientAddPriceId }.ToJson()).OrderBy(t => t.SortCode).ToList();
                    if (clientAddPriceData != null && storeClientAddPriceBatchList.IsNotEmptyList())
                    {
                        var batchData = new AddPriceBatchModel();
                        //加价方式模式:1、(=1)为元克足金加；2、（=2）为克重加
                        foreach (var item in storeClientAddPriceBatchList)
                        {
                            batchData = new AddPriceBatchModel();
                            CommonMethod.Mapper(item, ref batchData);
                            // In mode 2, rows are split by category: 1 goes to addList, 2 to
                            // addList2, 11 to addList11, and 12 to addList12. Any other category
                            // reaches the final Add below, so for example categories [1,2,11,5]
                            // give addList rows 1 and 5.
                            if (clientAddPriceData.AddPriceModel == 2)
                            {
                                //户模式合并
                                if (batchData.AddPriceCategory == 1)
                                {
                                    addList.Add(batchData);
                                    continue;
                                }
                                else if (batchData.AddPriceCategory == 2)
                                {
                                    addList2.Add(batchData);
                                    continue;
                                }
                                else if (batchData.AddPriceCategory == 11)
                                {
                                    addList11.Add(batchData);
                                    continue;
                                }
                                else if (batchData.AddPriceCategory == 12)
                                {
                                    addList12.Add(batchData);
                                    continue;
                                }

                            }
                            else if (clientAddPriceData.AddPriceModel == 1)
                            {
                                // In mode 1, only rows whose category equals the record's
                                // AddPriceCategory are kept. With record category 2 and rows
                                // [1,2,2], addList ends with the two category-2 rows. For any
                                // other mode value, every row is added to addList.
                                if (batchData.AddPriceCategory != clientAddPriceData.AddPriceCategory)
                                {
                                    continue;
                                }
                            }
                            addList.Add(batchData);
                        }
                    }
                    
                }
                else
                {
                    // Without a ClientAddPriceId, the customer's own record is looked up by
                    // PriceAddId. If none exists, the template and its child rows are used
                    // instead.
                    var storeClientAddPriceData = storeClientAddPriceBLL.GetList(new { PriceAddId = data.PriceAddId,CustomerId=user.CustomerId }.ToJson()).FirstOrDefault();
                    if (storeClientAddPriceData == null)
                    {
                        var priceAddData = storeCommonPriceAddBLL.GetList(new { PriceAddId = data.PriceAddId }.ToJson()).FirstOrDefault();
                        CommonMethod.Mapper(priceAddData, ref dataModel);
                        dataModel.CustomerId = user.CustomerId;
                        dataModel.AddPriceModel = priceAddData.DefaultModel;
                        dataModel.AddPriceCategory = priceAddData.DefaultCateogry;
                        dataModel.GoldPriceCategory = priceAddData.GoldPriceCategory ?? 1;
                        dataModel.AccessoryAddPrice = 2;
                        dataModel.GroupGoldWeight = 0;

                        // The template's child rows are grouped with the same mode-1 and mode-2
                        // rules as customer batches. Here the mode and category come from the
                        // defaults just copied onto dataModel.
                        var sonStoreCommonPriceAddData = storeCommonPriceSonAddBLL.GetList(new { PriceAddId = data.PriceAddId }.ToJson()).OrderBy(t=>t.SortCode).ToList();
                        if (sonStoreCommonPriceAddData.IsNotEmptyList())
                        {
                            var addBatchData = new AddPriceBatchModel();
                            //加价方式模式:1、(=1)为元克足金加；2、（=2）为克重加
                            foreach (var item in sonStoreCommonPriceAddData)
                            {
                                addBatchData = new AddPriceBatchModel();
                                CommonMethod.Mapper(item, ref addBatchData);
                                if (dataModel.AddPriceModel == 2)
                                {
                                    //户模式合并
                                    if (addBatchData.AddPriceCategory == 1)
                                    {
                                        addList.Add(addBatchData);
                                        continue;
                                    }
                                    else if (addBatchData.AddPriceCategory == 2)
                                    {
                                        addList2.Add(addBatchData);
                                        continue;
                                    }
                                    else if (addBatchData.AddPriceCategory == 11)
                                    {
                                        addList11.Add(addBatchData);
                                        continue;
                                    }
                                    else if (addBatchData.AddPriceCategory == 12)
                                    {
                                        addList12.Add(addBatchData);
                                        continue;
                                    }

                                }
                                else if (dataModel.AddPriceModel == 1)
                                {
                                    if (addBatchData.AddPriceCategory != dataModel.AddPriceCategory)
                                    {
                                        continue;
                                    }
                                }
                                addList.Add(addBatchData);
                            }
                        }
                    }
                    else
                    {
                        CommonMethod.Mapper(storeClientAddPriceData, ref dataModel);
                        // Batches are fetched by the mapped record's own ClientAddPriceId, since
                        // the request supplied only a PriceAddId.
                        var clientSonDataList = storeClientAddPriceBatchBLL.GetList(new { ClientAddPriceId = dataModel.ClientAddPriceId }.ToJson()).OrderBy(t => t.SortCode).ToList();

                        if (clientSonDataList.IsNotEmptyList())
                        {
                            var addBatchData1 = new AddPriceBatchModel();
                            //加价方式模式:1、(=1)为元克足金加；2、（=2）为克重加
                            foreach (var item in clientSonDataList)
                            {
                                addBatchData1 = new AddPriceBatchModel();
                                CommonMethod.Mapper(item, ref addBatchData1);
                                // The same grouping rules apply, keyed on the customer record's
                                // AddPriceModel and AddPriceCategory.
                                if (storeClientAddPriceData.AddPriceModel == 2)
                                {
                                    //户模式合并
                                    if (addBatchData1.AddPriceCategory == 1)
                                    {
                                        addList.Add(addBatchData1);
                                        continue;
                                    }
                                    else if (addBatchData1.AddPriceCategory == 2)
                                    {
                                        addList2.Add(addBatchData1);
                                        continue;
                                    }
                                    else if (addBatchData1.AddPriceCategory == 11)
                                    {
                                        addList11.Add(addBatchData1);
                                        continue;
                                    }
                                    else if (addBatchData1.AddPriceCategory == 12)
                                    {
                                        addList12.Add(addBatchData1);
                                        continue;
                                    }

                                }
                                else if (storeClientAddPriceData.AddPriceModel == 1)
                                {
                                    if (addBatchData1.AddPriceCategory != storeClientAddPriceData.AddPriceCategory)
                                    {
                                        continue;
                                    }
                                }
                                addList.Add(addBatchData1);
                            }
                        }
                    }


                }
                // The gold name for the base price is derived from PriceAddId. If no entry in the
                // gold list has that name, BaseGoldPrice is null, and the lifted arithmetic below
                // then makes UnitASalePrice null too.
                dataModel.BaseGoldPrice = gold.FirstOrDefault(t => t.GoldName == GoldNameHeper.GetBaseGoldName(dataModel.PriceAddId))?.Price.ToDecimal();
                // By default, unit A adds to the base price: base 500 with GoldPriceUnitA 20 gives
                // 520.
                dataModel.UnitASalePrice = dataModel.GoldPriceUnitA + dataModel.BaseGoldPrice ;
                if (dataModel.CategoryId == 4)
                {
                    // For CategoryId 4, unit A is subtracted instead, so the same numbers give
                    // 480.
                    dataModel.UnitASalePrice = dataModel.BaseGoldPrice - dataModel.GoldPriceUnitA;
                }
                // Each group is returned ordered by SortCode, whichever source its rows came from.
                dataModel.AddPriceBatchList = addList?.OrderBy(t => t.SortCode).ToList();
                dataModel.AddPriceBatchList2 = addList2?.OrderBy(t => t.SortCode).ToList();
                dataModel.AddPriceBatchList11 = addList11?.OrderBy(t => t.SortCode).ToList();
                dataModel.AddPriceBatchList12 = addList12?.OrderBy(t => t.SortCode).ToList();

                // The request's PriceAddId wins over the model's. Because ?? only replaces null,
                // an empty string from the request is kept as is.
                var searchPriceAddId = data.PriceAddId ?? dataModel.PriceAddId;
                // Settings are matched on PriceAddId ignoring case. A customer-specific setting is
                // preferred over a common one.
                dataModel.ShopSearchSetting = shopSearchSetting.FirstOrDefault(t => string.Equals(t.PriceAddId, searchPriceAddId, StringComparison.OrdinalIgnoreCase));
                if (dataModel.ShopSearchSetting == null)
                {
                    // The common settings are consulted only when the customer has no matching
                    // setting.
                    List<ShopSearchSetting> commShopSearchSetting = new ToolService.WisdomStoreWcfService.DataCenter().GetCommShopSearchSetting().ToList();
                    dataModel.ShopSearchSetting = commShopSearchSetting.FirstOrDefault(t => string.Equals(t.PriceAddId, searchPriceAddId, StringComparison.OrdinalIgnoreCase));
                    
                    if (dataModel.ShopSearchSetting == null)
                    {
                        // When no setting exists anywhere, defaults are built with fee and gold
                        // price marks on and the markup and gold weight marks off.
                        dataModel.ShopSearchSetting = new ShopSearchSetting()
                        {
                            CustomerId = user.CustomerId,
                            PriceAddId = dataModel.PriceAddId,
                            GoldWeightList = new List<GoldWeightItem>(),
                            EnabledMark = 1,
                            PriceAddMark = 0,
                            GoldWeightMark = 0,
                            GoldWeightShopMark = 0,
                            FeePriceMark = 1,
                            GoldPriceMark = 1
                        };
                    }
                }
                // A setting without a CustomerId, such as one taken from the common list, is
                // stamped with the current customer, and its CustomerShopSearchId is blanked.
                if (dataModel.ShopSearchSetting.CustomerId.IsEmpty())
                {
                    dataModel.ShopSearchSetting.CustomerId = user.CustomerId;
                    dataModel.ShopSearchSetting.CustomerShopSearchId = "";
                }

                
                // GoldWeightList is always rebuilt from GoldWeightJson, or set to an empty list
                // when that JSON is empty. Any list already on the setting is therefore replaced.
                if (dataModel.ShopSearchSetting.GoldWeightJson.IsNotEmpty())
                    dataModel.ShopSearchSetting.GoldWeightList = dataModel.ShopSearchSetting.GoldWeightJson.ToList<GoldWeightItem>();
                else
                    dataModel.ShopSearchSetting.GoldWeightList = new List<GoldWeightItem>();

                // BrandMark comes from the group config check for category 2 and the setting's
                // PriceAddId. The customer id here is read from client.Data rather than from the
                // resolved user.
                dataModel.ShopSearchSetting.BrandMark = new Learun.Application.TwoDevelopment.TALBEREN_WisdomStore.StoreGroupConfigBLL().IsUserEditConfig(client.Data.CustomerId, 2, dataModel?.ShopSearchSetting?.PriceAddId);
                obj.Data = dataModel;
            }
            catch (Exception ex)
            {
                // The error message has the serialized request appended, and the current method's
                // name is passed along with it for the error record.
                obj.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
            // Costtime is set on both the success and the exception paths before returning.
            obj.Costtime = CommonHelper.TimerEnd(watch);
            return obj;
        }
    }
}
