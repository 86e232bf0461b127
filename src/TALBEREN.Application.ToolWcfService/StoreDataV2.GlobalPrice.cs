/*
 * Reads and edits a customer's global gold price settings for the WCF store service. Both methods
 * first verify the caller with VerificationHelp and store the result in the shared client field,
 * then use it to build ZJCommonInfo and ZJDataInfoV2 helpers. GetGlobalPriceList turns base gold
 * prices into display rows. EditCustomerGlobalPrice takes such rows back and writes their unit
 * prices onto the customer's category-3 add-price records, then clears the Redis cache entries
 * derived from those records.
 */
namespace TALBEREN.Application.ToolWcfService
{
    using TALBEREN.Application.ToolEntity;
    using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
    using TALBEREN.Application.ToolWcfService.Common;
    using TALBEREN.Application.ToolWcfService.Common.Help;
    using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
    using Learun.Util;
    using Learun.Util.Common;
    using Learun.Util.Operat;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;

    public partial class StoreDataV2 : IStoreDataV2
    {
        /// <summary>
        /// Builds the global price list from base gold prices, with every row marked as category 1
        /// for both add price and gold price.
        /// </summary>
        public ResEntity<ResGlobalPriceRate> GetGlobalPriceList()
        {
            ResEntity<ResGlobalPriceRate> entity = new ResEntity<ResGlobalPriceRate>().Create<ResGlobalPriceRate>();
            // Verification must succeed before any data is read; a non-zero code is copied into
            // the response as an error and nothing else runs.
            this.client = new VerificationHelp().Verification();
            if (this.client.Code != EnumCode._0)
            {
                entity.Error(this.client);
                return entity;
            }
            try
            {
                ResGlobalPriceRate data = new ResGlobalPriceRate();
                // Both filter arguments are null, and only the Data list of the returned result is
                // used.
                List<ResGetGoldPrice> list = new ZJCommonInfo(this.client).GetBaseGoldPrice(null, null).Data;
                if (list != null)
                {
                    // The BasePD entry is dropped before mapping, so it never appears in the
                    // output.
                    list.RemoveAll(t => t.GoldName == "BasePD");
                }
                List<ClientGlobalPriceModel> globalPriceList = new List<ClientGlobalPriceModel>();
                foreach (ResGetGoldPrice goldPrice in list)
                {
                    ClientGlobalPriceModel item = new ClientGlobalPriceModel {
                        PriceAddName = goldPrice.Title
                    };
                    // The four known gold names get fixed display names; any other gold name keeps
                    // its source Title as the display name.
                    if (goldPrice.GoldName == "BaseAU")
                    {
                        item.PriceAddName = "黄金金价";
                        item.GoldName = "BaseAU";
                    }
                    else if (goldPrice.GoldName == "AU750")
                    {
                        item.PriceAddName = "K金金价";
                        item.GoldName = "AU750";
                    }
                    else if (goldPrice.GoldName == "BasePT")
                    {
                        item.PriceAddName = "铂金金价";
                        item.GoldName = "BasePT";
                    }
                    else if (goldPrice.GoldName == "BasePT999")
                    {
                        item.PriceAddName = "铂金999金价";
                        item.GoldName = goldPrice.GoldName;
                    }
                    else
                    {
                        item.PriceAddName = goldPrice.Title;
                        item.GoldName = goldPrice.GoldName;
                    }
                    // The source price goes through Extensions.ToDecimal and is stored as a
                    // nullable decimal.
                    item.Price = new decimal?(Extensions.ToDecimal(goldPrice.Price));
                    item.AddPriceCategory = 1;
                    item.GoldPriceCategory = 1;
                    globalPriceList.Add(item);
                }
                data.ClientGlobalPriceList = globalPriceList;
                entity.Data = data;
            }
            catch (Exception exception)
            {
                // Any exception is recorded on the response under this method's name, and Data
                // stays unset.
                entity.Error(exception, MethodBase.GetCurrentMethod().Name);
            }
            return entity;
        }

        /// <summary>
        /// Saves the submitted unit prices onto the customer's category-3 add-price records.
        /// Existing customer records are updated in place, and new records are built from the
        /// common templates. Everything is written in one SaveAddPriceBatch call.
        /// </summary>
        public ResEntity EditCustomerGlobalPrice(ReqEditGlobalPriceModel data)
        {
            ResEntity entity = new ResEntity().Create();
            this.client = new VerificationHelp().Verification();
            if (this.client.Code != EnumCode._0)
            {
                entity.Error(this.client);
                return entity;
            }
            try
            {
                // A null list is rejected with code _1 before the user or any price data is
                // loaded.
                if (data.ClientGlobalPriceList == null)
                {
                    entity.Code = EnumCode._1;
                    entity.Msg = "价格体系不能为空！";
                    return entity;
                }
                ClientEntity user = TjCommon.GetUser(this.client);
                List<EditAddPriceModel> addPriceModels = new List<EditAddPriceModel>();
                StoreClientAddPriceBLL bll = new StoreClientAddPriceBLL();
                // Only the customer's records with CategoryId 3 take part. Their non-empty
                // PriceAddId values are used below both to fetch common templates and to check for
                // existing rows.
                List<ClientAddPriceEntity> customerPriceAdds = bll.GetList(Extensions.ToJson(new { CustomerId = user?.CustomerId })).Where<ClientAddPriceEntity>(t => t.CategoryId == 3 ).ToList<ClientAddPriceEntity>();
                List<string> customerAddIds = customerPriceAdds.Select<ClientAddPriceEntity, string>(x => x.PriceAddId).Where<string>(t => Extensions.IsNotEmpty(t)).ToList<string>();
                ZJDataInfoV2 infoV2 = new ZJDataInfoV2(this.client);
                // Common templates are also limited to category 3 and sorted by SortCode, so any
                // new records are built in that order.
                List<CommonPriceAddEntity> commonPriceAdds = infoV2.GetCommonPriceAdds(null, customerAddIds, null).Where<CommonPriceAddEntity>(t => t.CategoryId == 3).OrderBy(t => t.SortCode).ToList<CommonPriceAddEntity>();
                List<string> commonPriceAddIds = commonPriceAdds.Select<CommonPriceAddEntity, string>(t => t.PriceAddId).ToList<string>();
                List<CommonPriceSonAddEntity> commonPriceSonAdds = new List<CommonPriceSonAddEntity>();
                // Child rows are fetched only when there are template ids; otherwise the child
                // list stays empty and no batch rows are made.
                if (commonPriceAddIds.IsNotEmptyList<string>())
                {
                    commonPriceSonAdds = new ZJDataInfoV2(this.client).GetCommonPriceSonAdds(commonPriceAddIds, null);
                }
                foreach (ClientGlobalPriceModel priceModel in data.ClientGlobalPriceList)
                {
                    // A row is skipped unless at least one of its two unit prices is non-empty.
                    if (!Extensions.IsEmpty(priceModel.GoldPriceUnitA) || !Extensions.IsEmpty(priceModel.GoldPriceUnitB))
                    {
                        // GoldNameHeper maps the submitted gold name to the add-price ids it
                        // covers; an empty result skips the row.
                        List<string> priceAddList = GoldNameHeper.GetPriceAddIdList(priceModel.GoldName, true);
                        if (priceAddList.Count<string>() != 0)
                        {
                            if (priceAddList.IsNotEmptyList<string>() && customerPriceAdds.IsNotEmptyList<ClientAddPriceEntity>())
                            {
                                foreach (string priceId in priceAddList)
                                {
                                    if (customerAddIds.Contains(priceId))
                                    {
                                        // The Contains check above uses an exact match, but this
                                        // lookup compares the upper-cased stored id with priceId.
                                        // If no stored id matches in upper case, t stays empty and
                                        // the id is skipped.
                                        ClientAddPriceEntity t = customerPriceAdds.FirstOrDefault<ClientAddPriceEntity>(x => x.PriceAddId.ToUpper() == priceId);
                                        if (Extensions.IsNotEmpty(t))
                                        {
                                            t.GoldPriceCategory = priceModel.GoldPriceCategory;
                                            int? addPriceModel = t.AddPriceModel;
                                            // A record with AddPriceModel 1 and AddPriceCategory 2
                                            // keeps category 2. For example, if the request sends
                                            // category 1 to such a record, it still stays at 2.
                                            // Every other combination takes the submitted
                                            // category.
                                            if (!((((addPriceModel.GetValueOrDefault() == 1) && addPriceModel.HasValue) && ((addPriceModel = t.AddPriceCategory).GetValueOrDefault() == 2)) && addPriceModel.HasValue))
                                            {
                                                t.AddPriceCategory = priceModel.AddPriceCategory;
                                            }
                                            t.GoldPriceUnitA = priceModel.GoldPriceUnitA;
                                            t.GoldPriceUnitB = priceModel.GoldPriceUnitB;
                                            // CustomMark 1 is set on every record this method
                                            // touches, whether updated or newly built.
                                            t.CustomMark = 1;
                                            addPriceModels.Add(new EditAddPriceModel { AddPriceEntity = t });
                                        }
                                    }
                                }
                            }
                            // This is used only as a non-empty test: the template loop runs only
                            // if at least one template id is among the ids mapped from this gold
                            // name.
                            IEnumerable<string> enumerable = commonPriceAddIds.Where<string>(t => priceAddList.Contains(t) && Extensions.IsNotEmpty(t));
                            if (commonPriceAddIds.IsNotEmptyList<string>() && enumerable.IsNotEmptyList<string>())
                            {
                                foreach (string priceId in commonPriceAddIds)
                                {
                                    if (priceAddList.Contains(priceId))
                                    {
                                        CommonPriceAddEntity x = commonPriceAdds.FirstOrDefault<CommonPriceAddEntity>(t => t.PriceAddId == priceId);
                                        if (x != null)
                                        {
                                            ClientAddPriceEntity cappEntity = new ClientAddPriceEntity();
                                            // The template's fields are mapped onto a new client
                                            // record, and the customer-specific fields are then
                                            // overwritten below.
                                            CommonMethod.Mapper<ClientAddPriceEntity, CommonPriceAddEntity>(x, ref cappEntity);
                                            cappEntity.CustomerId = user.CustomerId;
                                            cappEntity.AddPriceModel = x.DefaultModel;
                                            cappEntity.AddPriceCategory = priceModel.AddPriceCategory;
                                            cappEntity.GoldPriceCategory = priceModel.GoldPriceCategory;
                                            // New records start with a group gold weight of 0 and
                                            // an accessory add price of 2.
                                            cappEntity.GroupGoldWeight = new decimal?(decimal.Zero);
                                            cappEntity.AccessoryAddPrice = new decimal?(new decimal(2));
                                            int? defaultModel = x.DefaultModel;
                                            // This mirrors the rule for existing records: a
                                            // template with DefaultModel 1 and DefaultCateogry 2
                                            // forces category 2, overriding the submitted
                                            // category.
                                            if ((((defaultModel.GetValueOrDefault() == 1) && defaultModel.HasValue) && ((defaultModel = x.DefaultCateogry).GetValueOrDefault() == 2)) && defaultModel.HasValue)
                                            {
                                                cappEntity.AddPriceCategory = x.DefaultCateogry;
                                            }
                                            // A null unit in the request falls back to the
                                            // template's unit. An empty but non-null value is
                                            // copied as is, because the outer check only needs one
                                            // of the two units to be non-empty.
                                            cappEntity.GoldPriceUnitA = (priceModel.GoldPriceUnitA != null) ? priceModel.GoldPriceUnitA : x.GoldPriceUnitA;
                                            cappEntity.GoldPriceUnitB = (priceModel.GoldPriceUnitB != null) ? priceModel.GoldPriceUnitB : x.GoldPriceUnitB;
                                            cappEntity.AddPriceModel = x.DefaultModel;
                                            cappEntity.SortCode = x.SortCode;
                                            cappEntity.CustomMark = 1;
                                            // The template's child rows, in SortCode order, become
                                            // the batch rows saved with the new record.
                                            List<CommonPriceSonAddEntity> listSon = commonPriceSonAdds.Where<CommonPriceSonAddEntity>(t => t.PriceAddId == priceId).OrderBy(t => t.SortCode).ToList<CommonPriceSonAddEntity>();
                                            List<ClientAddPriceBatchEntity> cappBatch = new List<ClientAddPriceBatchEntity>();
                                            if (listSon.IsNotEmptyList<CommonPriceSonAddEntity>())
                                            {
                                                foreach (CommonPriceSonAddEntity son in listSon)
                                                {
                                                    ClientAddPriceBatchEntity item = new ClientAddPriceBatchEntity();
                                                    CommonMethod.Mapper<ClientAddPriceBatchEntity, CommonPriceSonAddEntity>(son, ref item);
                                                    cappBatch.Add(item);
                                                }
                                            }
                                            addPriceModels.Add(new EditAddPriceModel {
                                                AddPriceEntity = cappEntity,
                                                AddPriceBatchList = cappBatch
                                            });
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // Updated and new records are saved together. If this call throws, the cache
                // clearing below is skipped and the catch block reports the error.
                bll.SaveAddPriceBatch(addPriceModels);
                // Cached reads built from this customer's price data are cleared after the save,
                // so later reads load the new values. The keys use CustomerEnCode or CustomerId
                // with the same suffixes the readers use.
                redisCache.RemoveCache("ToolWcfService_ZJDataInfo_AddPriceModel_" + user.CustomerEnCode);
                redisCache.RemoveCache("ToolWcfService_ZJDataInfo_GetShopSearchSetting_:" + user.CustomerId);
                redisCache.RemoveCache("ToolWcfService_ZJDataInfo_GetClientAddPrices_:" + user.CustomerId);
                redisCache.RemoveCache("ToolWcfService_ZJDataInfo_GetClientAddPriceBatches_:" + user.CustomerId);
                redisCache.RemoveCache("ToolWcfService_ZJDataInfo_GetPriceAddRelationList_" + user.CustomerId);
                redisCache.RemoveCache("ToolWcfService_ZJCommonInfo_GetGoldPriceList_" + user.CustomerId + "_3");
                redisCache.RemoveCache("ToolWcfService_ZJCommonInfo_GetRetailGoldPriceModel_" + user.CustomerEnCode + "_1");
                redisCache.RemoveCache("ToolWcfService_ZJDataInfo_GetIndexGeneralCategoryModel_" + user.CustomerEnCode + "_2_2_42");
                redisCache.RemoveCache("ToolWcfService_ZJDataInfo_GetIndexGeneralCategoryModel_" + user.CustomerEnCode + "_1_2_43");
                entity.Msg = "修改成功";
                entity.Code = EnumCode._0;
            }
            catch (Exception exception)
            {
                // The error message includes the request serialised as JSON, and the request is
                // also passed to LogCommon as an update operation.
                entity.Error(new Exception(exception.Message + ";ErrData:" + Extensions.ToJson(data)), MethodBase.GetCurrentMethod().Name);
                LogCommon.GetRequestJson(1, OperationType.UpDate, MethodBase.GetCurrentMethod().Name, Extensions.ToJson(data), "");
            }
            return entity;
        }
    }
}
