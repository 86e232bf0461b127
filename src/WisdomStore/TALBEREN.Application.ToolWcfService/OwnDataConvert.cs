/*
 * Filters priced category rows against price-mechanism and classification settings, and turns
 * submitted markup-interval batches into entities to insert and delete. Three
 * GetMatchingCategoryData overloads share one rule: a row is kept when exactly one setting for its
 * price mechanism, gold type or classification has PriceAddMark 1, or when its category is AUZZ.
 * TransAddPriceBatchList validates each batch, maps it onto a ClientAddPriceBatchEntity and fills
 * the caller's insert and delete lists by ref. AnalyzeAddPriceModelv2 picks one client markup
 * configuration and writes the fee or rate through ref parameters, using GetSaleFeePriceOrRate
 * when interval batches exist.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Util;
using Learun.Util.Common;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace TALBEREN.Application.ToolWcfService
{
    public static partial class OwnDataConvert
    {
        /// <summary>
        /// Non-generic overload for ResCategoryData and ShopSearchSetting; its logic matches the
        /// two generic overloads below line for line, so a rule change must be made in all three.
        /// </summary>
        public static List<ResCategoryData> GetMatchingCategoryData(List<ResCategoryData> sourceCategoryDatas, List<ShopSearchSetting> priceAddRelationModels)
        {
            List<ResCategoryData> res = new List<ResCategoryData>();
            try
            {
                foreach (var item in sourceCategoryDatas)
                {
                    // Rows below 200 are divided by 3 in place, before any filtering, so the
                    // caller's objects change even when the row is dropped: 150 becomes 50, while
                    // 200 stays 200.
                    if (item.CategoryValue < 200)
                    {
                        item.CategoryValue = item.CategoryValue / 3;
                    }
                    // First test: settings for the row's price mechanism. If this test adds
                    // nothing, control falls through to the classification test below.
                    if (item.PriceMechanismId.IsNotEmpty())
                    {
                        // Only the row's id is upper-cased, so settings match only if their
                        // PriceMechanismId is already stored in upper case.
                        var priceAddRelations = priceAddRelationModels.Where(t => t.PriceMechanismId == item.PriceMechanismId.ToUpper());
                        if (priceAddRelations == null) { continue; }
                        // Exactly one mechanism setting decides alone: mark 1 keeps the row, any
                        // other mark falls through. Zero matches, or two or more, go to the
                        // gold-type narrowing instead.
                        if (priceAddRelations.Count() == 1)
                        {
                            if (priceAddRelations.FirstOrDefault().PriceAddMark == 1)
                            {
                                res.Add(item);
                                continue;
                            }
                        }
                        else
                        {

                            //按分类查
                            var ClassificationRelations = priceAddRelations.Where(t => t.GoldTypeId == item.CategoryId.ToUpper());
                            // Among the mechanism settings, exactly one whose GoldTypeId equals
                            // the upper-cased CategoryId must exist and carry mark 1. If
                            // CategoryId is null here, ToUpper throws and the catch returns an
                            // empty list.
                            if (ClassificationRelations.Count() == 1)
                            {
                                if (ClassificationRelations.FirstOrDefault().PriceAddMark == 1)
                                {
                                    res.Add(item);
                                    continue;
                                }
                            }
                        }
                    }

                    // Second test, by classification, reached by every row not already kept above.
                    if (item.CategoryId.IsNotEmpty())
                    {
                        // AUZZ rows are kept with no settings lookup.
                        if (item.CategoryId == EnumClassification.AUZZ)
                        {
                            res.Add(item);
                            continue;
                        }
                        //幸运金直接不过滤逻辑

                        var priceAddRelations = priceAddRelationModels.Where(t => t.ClassificationId == item.CategoryId.ToUpper());

                        // Kept only when exactly one setting has this ClassificationId and its
                        // mark is 1. With no match or several matches the row is dropped.
                        if (priceAddRelations.IsNotEmptyList() && priceAddRelations.Count() == 1)
                        {
                            if (priceAddRelations.FirstOrDefault().PriceAddMark == 1)
                            {
                                res.Add(item);
                            }
                        };
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception in any row discards rows already kept: the message is logged and
                // an empty list returned.
                Utils.WriteLog("INFO", "GetMatchingCategoryData", $"价格机制匹配金特色；ErrMsg:={ex.Message}");
                return new List<ResCategoryData>();

            }
            return res;
        }
        /// <summary>
        /// 获取匹配的分类数据
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="sourceCategoryDatas"></param>
        /// <param name="priceAddRelationModels"></param>
        /// <returns></returns>
        public static List<T> GetMatchingCategoryData<T>(List<T> sourceCategoryDatas, List<PriceAddRelationModel> priceAddRelationModels) where T: ResGeneralCategoryData
        {
            // Same rule as the first overload, for any ResGeneralCategoryData subtype, matched
            // against PriceAddRelationModel settings instead of ShopSearchSetting.
            List<T> res = new List<T>();
            try
            {
                foreach (var item in sourceCategoryDatas)
                {
                    if (item.CategoryValue < 200)
                    {
                        item.CategoryValue = item.CategoryValue / 3;
                    }
                    if (item.PriceMechanismId.IsNotEmpty())
                    {
                        var priceAddRelations = priceAddRelationModels.Where(t => t.PriceMechanismId == item.PriceMechanismId.ToUpper());
                        if (priceAddRelations == null) { continue; }
                        if (priceAddRelations.Count() == 1)
                        {
                            if (priceAddRelations.FirstOrDefault().PriceAddMark == 1)
                            {
                                res.Add(item);
                                continue;
                            }
                        }
                        else
                        {
                            //按分类查
                            var ClassificationRelations = priceAddRelations.Where(t => t.GoldTypeId == item.CategoryId.ToUpper());
                            if (ClassificationRelations.Count() == 1)
                            {
                                if (ClassificationRelations.FirstOrDefault().PriceAddMark == 1)
                                {
                                    res.Add(item);
                                    continue;
                                }
                            }
                        }
                    }

                    if (item.CategoryId.IsNotEmpty())
                    {
                        if (item.CategoryId == EnumClassification.AUZZ)
                        {
                            res.Add(item);
                            continue;
                        }
                        //幸运金直接不过滤逻辑
                        var priceAddRelations = priceAddRelationModels.Where(t => t.ClassificationId == item.CategoryId.ToUpper());
                        if (priceAddRelations.IsNotEmptyList() && priceAddRelations.Count() == 1)
                        {
                            if (priceAddRelations.FirstOrDefault().PriceAddMark == 1)
                            {
                                res.Add(item);
                            }
                        };
                    }
                }
            }
            catch (Exception ex)
            {
                Utils.WriteLog("INFO", "GetMatchingCategoryData", $"价格机制匹配金特色；ErrMsg:={ex.Message}");
                return new List<T>();
            }
            return res;
        }
        /// <summary>
        /// 获取匹配的分类数据
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="sourceCategoryDatas"></param>
        /// <param name="priceAddRelationModels"></param>
        /// <returns></returns>
        public static List<T> GetMatchingCategoryData<T>(List<T> sourceCategoryDatas, List<ShopSearchSetting> priceAddRelationModels) where T : ResGeneralCategoryData
        {
            // Same rule again, for ResGeneralCategoryData subtypes matched against
            // ShopSearchSetting.
            List<T> res = new List<T>();
            try
            {
                foreach (var item in sourceCategoryDatas)
                {
                    if (item.CategoryValue < 200)
                    {
                        item.CategoryValue = item.CategoryValue / 3;
                    }
                    if (item.PriceMechanismId.IsNotEmpty())
                    {
                        var priceAddRelations = priceAddRelationModels.Where(t => t.PriceMechanismId == item.PriceMechanismId.ToUpper());
                        if (priceAddRelations == null) { continue; }
                        if (priceAddRelations.Count() == 1)
                        {
                            if (priceAddRelations.FirstOrDefault().PriceAddMark == 1)
                            {
                                res.Add(item);
                                continue;
                            }
                        }
                        else
                        {
                            //按分类查
                            var ClassificationRelations = priceAddRelations.Where(t => t.GoldTypeId == item.CategoryId.ToUpper());
                            if (ClassificationRelations.Count() == 1)
                            {
                                if (ClassificationRelations.FirstOrDefault().PriceAddMark == 1)
                                {
                                    res.Add(item);
                                    continue;
                                }
                            }
                        }
                    }

                    if (item.CategoryId.IsNotEmpty())
                    {
                        if (item.CategoryId == EnumClassification.AUZZ)
                        {
                            res.Add(item);
                            continue;
                        }
                        //幸运金直接不过滤逻辑
                        var priceAddRelations = priceAddRelationModels.Where(t => t.ClassificationId == item.CategoryId.ToUpper());
                        if (priceAddRelations.IsNotEmptyList() && priceAddRelations.Count() == 1)
                        {
                            if (priceAddRelations.FirstOrDefault().PriceAddMark == 1)
                            {
                                res.Add(item);
                            }
                        };
                    }
                }
            }
            catch (Exception ex)
            {
                Utils.WriteLog("INFO", "GetMatchingCategoryData", $"价格机制匹配金特色；ErrMsg:={ex.Message}");
                return new List<T>();
            }
            return res;
        }
        /// <summary>
        /// 转换加价批次信息
        /// </summary>
        /// <param name="AddPriceBatchList"></param>
        /// <param name="clientAddPrice"></param>
        /// <param name="oldAddPriceBatchEntities"></param>
        /// <param name="addPriceBatchEntities"></param>
        /// <param name="delPriceBatchEntities"></param>
        /// <param name="user"></param>
        public static void TransAddPriceBatchList(this List<AddPriceBatchModel> AddPriceBatchList, ClientAddPriceEntity clientAddPrice, List<ClientAddPriceBatchEntity> oldAddPriceBatchEntities, ref List<ClientAddPriceBatchEntity> addPriceBatchEntities, ref List<ClientAddPriceBatchEntity> delPriceBatchEntities, ClientEntity user = null)
        {
            // An empty or null batch list leaves both output lists untouched, so no existing
            // batches are queued for deletion either.
            try
            {
                if (AddPriceBatchList.IsNotEmptyList())
                {
                    // A non-empty ClientAddPriceId means the parent markup already exists, so old
                    // batches can be compared and removed; otherwise every batch is built as new.
                    if (clientAddPrice.ClientAddPriceId.IsNotEmpty())
                    {
                        int? AddPriceCategory = null;

                        // The category is read from the first submitted batch, but when the
                        // parent's AddPriceModel is 1 the parent's own category wins for every
                        // batch.
                        var data = AddPriceBatchList.FirstOrDefault();
                        AddPriceCategory = data.AddPriceCategory;
                        if (clientAddPrice.AddPriceModel == 1)
                        {
                            AddPriceCategory = clientAddPrice.AddPriceCategory;
                        }
                        // Only old batches in the chosen category are candidates for deletion. The
                        // query is deferred and runs when Except is enumerated after the loop.
                        var oldids = oldAddPriceBatchEntities.Where(t => t.AddPriceCategory == AddPriceCategory).Select(t => t.ClientAddPriceBatchId);
                        ClientAddPriceBatchEntity AddPriceBatchEntity = new ClientAddPriceBatchEntity();
                        // Each batch needs a value, a non-negative value and an end above its
                        // start, e.g. start 10 and end 10 fail. A failure throws after earlier
                        // batches were already added to addPriceBatchEntities.
                        foreach (var item in AddPriceBatchList)
                        {
                            if (item.AddPriceValue.IsEmpty())
                            {
                                throw new Exception("区间加价值不能为空！");
                            }
                            if (item.AddPriceValue < 0)
                            {
                                throw new Exception("区间加价值不能小于0！");
                            }
                            if (item.EndSearch <= item.StartSearch)
                            {
                                throw new Exception("区间结束值必须大于起始值！");
                            }
                            // The same entity object is filled here and replaced after the Add
                            // below, so each added entry is a separate instance.
                            item.Mapper(ref AddPriceBatchEntity);
                            // A batch belonging to another parent loses its id and is re-parented
                            // here, so it is stored as a new row under this markup.
                            if (item.ClientAddPriceId != clientAddPrice.ClientAddPriceId)
                            {
                                AddPriceBatchEntity.ClientAddPriceBatchId = "";
                                AddPriceBatchEntity.ClientAddPriceId = clientAddPrice.ClientAddPriceId;
                            }
                            // Categories 1 and 11 get a display name built from the sort code,
                            // e.g. SortCode 2 gives 精品工费2; other categories get an empty name.
                            if (AddPriceCategory == 1 || AddPriceCategory == 11)
                            {
                                AddPriceBatchEntity.PriceSonAddName = "精品工费" + AddPriceBatchEntity.SortCode;
                            }
                            else
                            {
                                AddPriceBatchEntity.PriceSonAddName = "";
                            }

                            addPriceBatchEntities.Add(AddPriceBatchEntity);
                            AddPriceBatchEntity = new ClientAddPriceBatchEntity();
                        }
                        // Old ids of the chosen category that are absent from the submitted ids
                        // are deleted: old A, B, C with submitted A, C queues B.
                        var ids = AddPriceBatchList.Select(t => t.ClientAddPriceBatchId);

                        //移除不存在的 物理批次 
                        var delAddPriceBatchIds = oldids.Except(ids);
                        delPriceBatchEntities.AddRange(oldAddPriceBatchEntities.Where(t => delAddPriceBatchIds.Contains(t.ClientAddPriceBatchId)));
                    }
                    else
                    {
                        // New parent: each batch is validated the same way, mapped onto a fresh
                        // entity and passed with the user to CommonMethod.Create before it is
                        // added.
                        foreach (var item in AddPriceBatchList)
                        {
                            if (item.AddPriceValue.IsEmpty())
                            {
                                throw new Exception("区间加价值不能为空！");
                            }
                            if (item.AddPriceValue < 0)
                            {
                                throw new Exception("区间加价值不能小于0！");
                            }
                            if (item.EndSearch <= item.StartSearch)
                            {
                                throw new Exception("区间结束值必须大于起始值！");
                            }
                            ClientAddPriceBatchEntity AddPriceBatchEntity = new ClientAddPriceBatchEntity();
                            item.Mapper(ref AddPriceBatchEntity);
                            CommonMethod.Create(user, ref AddPriceBatchEntity, false);
                            // Unlike the branch above, the category here is read from each mapped
                            // entity rather than one shared value.
                            if (AddPriceBatchEntity.AddPriceCategory == 1 || AddPriceBatchEntity.AddPriceCategory == 11)
                            {
                                AddPriceBatchEntity.PriceSonAddName = "精品工费" + AddPriceBatchEntity.SortCode;
                            }
                            else
                            {
                                AddPriceBatchEntity.PriceSonAddName = "";
                            }
                            addPriceBatchEntities.Add(AddPriceBatchEntity);
                        }
                    }



                }
            }
            catch (Exception ex)
            {
                // Exceptions, including the validation messages, reach the caller.
                throw ex;
            }
        }




        /// <summary>
        /// Fills the ref outputs from the first configuration whose PriceAddId equals
        /// ComparePriceAddId. If none matches, every ref output keeps the value the caller passed
        /// in.
        /// </summary>
        public static void AnalyzeAddPriceModelv2(List<ClientAddPriceModel> ClientAddPriceList, string ComparePriceAddId, double CostPrice, double baseSaleFeePrice, double baseSaleOtherFeePrice
       , ref double BaseFee, ref double MallSaleFeePrice, ref double Rate, ref string ProcessFeeName)
        {
            ClientAddPriceModel clientAddPrice = ClientAddPriceList.FirstOrDefault(t => t.PriceAddId == ComparePriceAddId);
            bool IsMulti = false;
            // Category 1 sets a fee: the two base fees plus 50 by default, e.g. 100 and 20 give
            // 170, replaced by the interval lookup on their sum when batches exist. The overload
            // used here also sets ProcessFeeName.
            if (clientAddPrice != null && clientAddPrice.AddPriceModel == 1 && clientAddPrice.AddPriceCategory == 1)
            {
                MallSaleFeePrice = baseSaleFeePrice + baseSaleOtherFeePrice + 50;
                if (clientAddPrice.AddPriceBatchList.IsNotEmptyList())
                {
                    ProcessFeeName = "精品工费";
                    MallSaleFeePrice = GetSaleFeePriceOrRate(baseSaleFeePrice + baseSaleOtherFeePrice, clientAddPrice.AddPriceBatchList, ref ProcessFeeName, ref IsMulti);
                }
            }
            // Category 2 sets a rate: 2 by default, or the interval lookup on CostPrice from
            // AddPriceBatchList when batches exist.
            if (clientAddPrice != null && clientAddPrice.AddPriceModel == 1 && (clientAddPrice.AddPriceCategory == 2))
            {
                Rate = 2;
                if (clientAddPrice.AddPriceBatchList.IsNotEmptyList())
                {
                    Rate = GetSaleFeePriceOrRate(CostPrice, clientAddPrice.AddPriceBatchList);
                }
            }

            // Fee handling matches the AddPriceModel 1 case; the two models differ only in which
            // batch list feeds the category 2 rate.
            if (clientAddPrice != null && clientAddPrice.AddPriceModel != 1 && (clientAddPrice.AddPriceCategory == 1))
            {
                MallSaleFeePrice = baseSaleFeePrice + baseSaleOtherFeePrice+50;
                if (clientAddPrice.AddPriceBatchList.IsNotEmptyList())
                {
                    ProcessFeeName = "精品工费";
                    MallSaleFeePrice = GetSaleFeePriceOrRate(baseSaleFeePrice + baseSaleOtherFeePrice, clientAddPrice.AddPriceBatchList, ref ProcessFeeName, ref IsMulti);
                }
            }
            // Default rate 2 again. The emptiness check reads AddPriceBatchList, but the lookup
            // below reads AddPriceBatchList2.
            if (clientAddPrice != null && clientAddPrice.AddPriceModel != 1 && (clientAddPrice.AddPriceCategory == 2))
            {
                Rate = 2;
                if (clientAddPrice.AddPriceBatchList.IsNotEmptyList())
                {
                    Rate = GetSaleFeePriceOrRate(CostPrice, clientAddPrice.AddPriceBatchList2);
                }
            }
        }
    }
}
