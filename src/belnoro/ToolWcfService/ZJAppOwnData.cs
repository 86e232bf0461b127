/*
 * Answers stock queries for one customer and goods number and shapes the results for the caller.
 * The two condition methods look up the product, gather the gold weights and sizes that have
 * stock, and choose whether to return the weight list based on the price-add rule and the shop's
 * search setting. ProductStockListV2 loads matching stock rows, product records, stock expansions
 * and the base gold price, then passes them all to one converter. GetMaxWorkFee returns the fee of
 * the highest-fee product. Each method first replaces the shared client field when a request head
 * is given and then resolves the customer through TjCommon.GetUser. Exceptions are caught and
 * returned as an error result that carries the request JSON.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolService;
using TALBEREN.Application.ToolService.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Cache.Factory;
using Learun.DataBase.Repository;
using Learun.Util;
using Learun.Util.Operat;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.Text.RegularExpressions;
namespace TALBEREN.Application.ToolWcfService
{
    /// <summary>
    /// 智金服务
    /// </summary>
    public partial class ZJDataInfoV2
    {
        #region 获取有现货条件-重量现货
        /// <summary>
        /// 获取有现货条件-重量现货
        /// </summary>
        /// <param name="data"></param>
        /// <param name="Client"></param>
        /// <returns></returns>
        public ResEntity<ResProductStockCondition> ProductStockCondition(ReqProductStockCondition data, RequestHead<ClientEntity> Client = null)
        {
            var result = new ResEntity<ResProductStockCondition>().Create();
            if (Client != null)
            {
                // Replaces the shared client field so that later calls such as TjCommon.GetUser
                // and ShopSearchSettingHelper(client) use this caller's head. When Client is null,
                // the field keeps whatever value this instance already had.
                client = Client;
            }
            try
            {
                #region 参数判空
                // A null or empty goods number returns an Error before any lookup. This is also
                // why the ternary on the next lookup always builds a one-item list.
                if (string.IsNullOrEmpty(data.GoodsNo))
                {
                    result.Code = EnumCode.Error;
                    result.Msg = "商品款号GoodsNo不能为空。";
                    return result;
                }
                #endregion
                var tClientEntity = TjCommon.GetUser(client);

                ResProduct product = myCache.DataService.GetProductEntity(new ProductSearch() { CustomerId = tClientEntity.CustomerId, GoodsNos = string.IsNullOrEmpty(data.GoodsNo) ? null : new List<string> { data.GoodsNo } });

                // A missing product still returns an empty ResProductStockCondition, not null
                // Data, alongside the Error code.
                if (product.IsEmpty())
                {
                    result.Code = EnumCode.Error;
                    result.Msg = "查无此商品信息，无现货条件！";
                    result.Data = new ResProductStockCondition();
                    return result;
                }

                //重量现货
                ResProductStockCondition model = new ResProductStockCondition();
                List<string> strs = new List<string>();
                // Both queries use the same request. The weight strings look like "3.5g", and the
                // size strings are the raw stock size labels.
                IEnumerable<string> goldWeightStrs = dataService.PlusProductStockGoldWeightStrs(data);
                IEnumerable<string> sizeStrs = dataService.PlusProductStockSizeStrs(data);
                if (goldWeightStrs.IsNotEmptyList())
                {
                    string comparePriceAddId = "";
                    // The price-add id used for comparison depends on the category. For the TZJT
                    // category it is the first client add-price entry with Mark 1 for the
                    // product's price mechanism. For other categories it comes from the
                    // price-mechanism output for the product's gold type.
                    if (product.CategoryItemId.ToUpper() == EnumCategoryItemId.CategoryItemIdTZJT)
                    {
                        comparePriceAddId = myCache.DataService.GetClientAddPriceList(new Learun.Application.TwoDevelopment.TALBEREN_WisdomStore.ClientAddPriceEntity() { CategoryItemId = EnumCategoryItemId.CategoryItemIdTZJT, PriceMechanismId = product.PriceMechanismId, Mark = 1 }).FirstOrDefault()?.PriceAddId;
                    }
                    else
                    {
                        comparePriceAddId = new UpdatePriceMechanismInput() { PriceMechanismId = product.PriceMechanismId, GoldTypeId = product.GoldTypeId, Mark = 1 }.GetUpdatePriceMechanismOutput()?.PriceAddId;
                    }

                    // With no price-add id, GoldWeightStrs stays at the model's default, but the
                    // GramFilterMark check below still runs.
                    if (comparePriceAddId.IsNotEmpty())
                    {
                        ClientAddPriceModel clientAddPriceModel = new ClientAddPriceHelper(null).GetClientAddPriceModels(null).FirstOrDefault(t => t.PriceAddId == comparePriceAddId);
                        ShopSearchSetting shopSearchSetting = new ShopSearchSettingHelper(client).GetShopSearchSetting(client).FirstOrDefault(t => t.PriceAddId == comparePriceAddId);
                        // Strips every "g" before parsing, so "3g" and "4.2g" give a maximum of
                        // 4.2.
                        double maxGoldWeight = goldWeightStrs.Max(t => t.Replace("g", "").ToDouble());
                        // There are three outcomes. Pricing by K or by G without a blocking shop
                        // setting leaves GoldWeightStrs untouched. Pricing by K and G clears the
                        // list when the maximum is at or below GroupGoldWeight, or above it with a
                        // blocking setting. For example, with GroupGoldWeight 5, a maximum of 4.2
                        // gives null. A maximum of 6 with no setting falls through to the else
                        // branch, which returns the whole list.
                        if ((clientAddPriceModel?.AddPriceCategory == (int)Add_Price_Category.AddPriceByK ||
                            clientAddPriceModel?.AddPriceCategory == (int)Add_Price_Category.AddPriceByG) &&
                            (shopSearchSetting == null || shopSearchSetting.GoldWeightShopMark != (int)GoldWeightShopMark.FuncBlock))
                        {
                        }
                        else if (clientAddPriceModel?.AddPriceCategory == (int)Add_Price_Category.AddPriceByKAndG &&
                            ((maxGoldWeight <= clientAddPriceModel.GroupGoldWeight.GetValueOrDefault() || (maxGoldWeight > clientAddPriceModel.GroupGoldWeight.GetValueOrDefault() && shopSearchSetting != null && shopSearchSetting.GoldWeightShopMark == (int)GoldWeightShopMark.FuncBlock))))
                        {
                            model.GoldWeightStrs = null;
                        }
                        else
                        {
                            model.GoldWeightStrs = goldWeightStrs.ToArray();
                        }

                    }
                    // This check is independent of the pricing checks: two or more weight strings
                    // always set the gram filter mark, even when GoldWeightStrs was cleared above.
                    if (goldWeightStrs.Count() > 1)
                    {
                        model.GramFilterMark = (int)GramFilterMark.FuncBlock;
                    }
                }

                // Matches sizes made only of digits, checked after trimming.
                var rg = new Regex("^\\d+$");
                // Normalises the unit that is appended to each size. A name containing "g" loses
                // every "g", so "g" becomes empty. Any other name, including an empty one, is
                // blanked, so no unit is appended. This changes the product object returned by the
                // lookup.
                if (product.UnitName.IsNotEmpty() && product.UnitName.Contains("g"))
                {
                    product.UnitName = product.UnitName.Replace("g", "");
                }
                else
                {
                    product.UnitName = "";
                }
                //镶口大小
                if (sizeStrs.IsNotEmptyList())
                {
                    foreach (var item in sizeStrs)
                    {
                        if (!item.IsEmpty())
                        {
                            // A purely numeric size such as "16" keeps its original text plus the
                            // unit. Any other size has "#", "cm", "寸" and "g" removed first, so
                            // "16#" becomes "16" followed by the unit.
                            if (rg.IsMatch(item.Trim()))
                            {
                                strs.Add(item + product.UnitName.Trim());
                            }
                            else
                            {
                                strs.Add(item.Replace("#", "").Replace("cm", "").Replace("寸", "").Replace("g", "") + product.UnitName.Trim());
                            }
                        }
                    }
                    // SizeStrs is set only when there are size strings, so an empty stock leaves
                    // it at the model's default.
                    model.SizeStrs = strs.ToArray();
                }
                result.Data = model;
                result.Msg = "获取成功";
            }
            catch (Exception ex)
            {
                // Wraps the message with the request JSON and the method name and returns at once,
                // so no success message is set.
                result.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
                return result;
            }
            return result;
        }
        #endregion

        #region 获取有现货条件-存在寸重可分
        /// <summary>
        /// 获取有现货条件-存在寸重可分
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity<ResProductStockCondition> ProductStockConditionV2(ReqProductStockCondition data, RequestHead<ClientEntity> Client = null)
        {
            var result = new ResEntity<ResProductStockCondition>().Create();
            if (Client != null)
            {
                client = Client;
            }
            try
            {
                #region 参数判空
                if (string.IsNullOrEmpty(data.GoodsNo))
                {
                    result.Code = EnumCode.Error;
                    result.Msg = "商品款号GoodsNo不能为空。";
                    return result;
                }
                #endregion
                var tClientEntity = TjCommon.GetUser(client);

                // Unlike the first method, this reads the product through dataService rather than
                // the cached data service.
                ResProduct product = dataService.GetProductEntity(new ProductSearch() { CustomerId = tClientEntity.CustomerId, GoodsNos = string.IsNullOrEmpty(data.GoodsNo) ? null : new List<string> { data.GoodsNo } });

                if (product.IsEmpty())
                {
                    result.Code = EnumCode.Error;
                    result.Msg = "查无此商品信息，无现货条件！";
                    result.Data = new ResProductStockCondition();
                    return result;
                }

                // Item2 of the special activity result is the list of limited products. A match on
                // ProductId returns the result as Create() built it, without setting Data or Msg
                // here.
                List<LimitProductsEntity> limitProductsEntities = new ActivityInfo(client).GetSpecialMainAndConfig(true).Item2;
                //第一个条件：存在特供产品，同时用户进入原始链接则直接返回空
                if (limitProductsEntities != null && limitProductsEntities.Any(n => n.DataId == product.ProductId)) return result;

                //重量现货
                ResProductStockCondition model = new ResProductStockCondition();
                List<string> strs = new List<string>();
                // Sizes and the quantity total come from these stock records. The weight strings
                // are still fetched separately to decide whether weights can be split.
                var dataResStocks = dataService.GetProductStockGoldWeights(data);
                IEnumerable<string> goldWeightStrs = dataService.PlusProductStockGoldWeightStrs(data);//目的是为了区分是否克重可分

                // Keeps distinct, non-empty sizes exactly as stored, with no unit appended or
                // cleanup, unlike the first method.
                IEnumerable<string> sizeStrs = dataResStocks.Select(t => t.SizeStr).Where(t => t.IsNotEmpty()).Distinct();
                // Despite its name, this is the sum of WeightQty across the stock records, not a
                // weight string.
                var totalGoldWeightStr = dataResStocks.Sum(t => t.WeightQty);
                // The branch is entered when weight strings exist or the total quantity exceeds 1.
                // For example, two records with WeightQty 1 each give 2.
                if (goldWeightStrs.IsNotEmptyList() || totalGoldWeightStr > 1)//重量可分
                {
                    // The role mark for channel "Four9ToThree9Mark" is passed to the
                    // price-mechanism lookup. The lookup uses the product's PriceAddId and
                    // GoldTypeId against all price-mechanism models.
                    bool IsSystemCustomerRole = new ZJCommonInfo(client).GetCustomerRoleMark(new ReqCustomerRole() { ChannelId = "Four9ToThree9Mark" }).Data.ToBool();
                    var clientPriceMechanism = myCache.DataService.GetAllPriceMechanismDetails(tClientEntity.CustomerId);
                    var updatePriceMechanismInput =
                          new PriceMechanismUtil(null).GetPriceMechanismDetails(PriceMechanismHelper.AllPriceMechanismModels, product.PriceAddId, product.GoldTypeId, IsSystemCustomerRole);
                    if (updatePriceMechanismInput.IsNotEmpty())
                    {
                        // The maximum weight comes from the product's MaxGoldWeight, not from the
                        // weight strings as in the first method.
                        double maxGoldWeight = product.MaxGoldWeight.ToDouble();
                        // This uses the same three-way rule as the first method, but with the
                        // price-mechanism details' PriceAddMode, GroupGoldWeight and
                        // GoldWeightShopMark. The gram filter mark is set only in the final
                        // branch.
                        if ((updatePriceMechanismInput?.PriceAddMode == (int)Add_Price_Category.AddPriceByK ||
                            updatePriceMechanismInput?.PriceAddMode == (int)Add_Price_Category.AddPriceByG) &&
                            (updatePriceMechanismInput == null || updatePriceMechanismInput.GoldWeightShopMark != (int)GoldWeightShopMark.FuncBlock))
                        {
                        }
                        else if (updatePriceMechanismInput?.PriceAddMode == (int)Add_Price_Category.AddPriceByKAndG &&
                            (maxGoldWeight <= updatePriceMechanismInput.GroupGoldWeight.ToDouble() || (maxGoldWeight > updatePriceMechanismInput.GroupGoldWeight.ToDouble() && updatePriceMechanismInput != null && updatePriceMechanismInput.GoldWeightShopMark == (int)GoldWeightShopMark.FuncBlock)))
                        {
                            model.GoldWeightStrs = null;
                        }
                        else
                        {
                            // Each field is set on its own. For example, no weight strings with a
                            // total quantity of 3 returns no weight list but still sets
                            // GramFilterMark.
                            if (goldWeightStrs.IsNotEmptyList())
                                model.GoldWeightStrs = goldWeightStrs.ToArray();
                            if (totalGoldWeightStr > 1)
                            {
                                model.GramFilterMark = (int)GramFilterMark.FuncBlock;
                            }
                        }

                    }
                }
                //镶口大小
                if (sizeStrs.IsNotEmptyList())
                {
                    model.SizeStrs = sizeStrs.ToArray();
                }

                result.Data = model;
                result.Msg = "获取成功";
            }
            catch (Exception ex)
            {
                result.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
                return result;
            }
            return result;
        }
        #endregion


        #region 获取智金产品库存列表
        /// <summary>
        /// 获取智金产品库存列表
        /// </summary>
        /// <param name="data"></param>
        /// <param name="resCartLists">传入这里用来标记是否数量 Qty是否为0</param>
        /// <returns></returns>
        public ResEntity<List<ResProductStockList>> ProductStockListV2(ReqProductStockList data, List<ResPlusCartList> resCartLists = null, RequestHead<ClientEntity> Client = null)
        {
            var result = new ResEntity<List<ResProductStockList>>().Create();
            if (Client != null)
            {
                client = Client;
            }
            // The timer starts before the try block, and the elapsed time is logged just before
            // the success message.
            Stopwatch sw1 = CommonHelper.TimerStart();
            try
            {
                Utils.WriteLog(" Begin\t " + new System.Diagnostics.StackTrace().GetFrame(0).GetMethod().Name + " 1", false);

                // The request must carry either a goods number or at least one barcode.
                if (data.GoodsNo.IsEmpty())
                {
                    if (data.Barcodes == null || data.Barcodes.Count() == 0)
                    {
                        result.Code = EnumCode.Error;
                        result.Msg = "商品编号不能为空。";
                        return result;
                    }
                }

                ClientEntity tClientEntity = TjCommon.GetUser(client);

                ClientCustomerMainEntity model = dataService.GetAccountInfo(tClientEntity.CustomerId);
                // A missing account logs the request JSON and returns an Error. The placeholder
                // model built here is not used afterwards.
                if (model == null)
                {
                    model = new ClientCustomerMainEntity() { PlusMark = 0 };
                    LogCommon.GetRequestJson(2, OperationType.Visit, "ClientCustomerMainEntity_" + new System.Diagnostics.StackTrace().GetFrame(0).GetMethod().Name, data.ToJson(), "");

                    result.Code = EnumCode.Error;
                    result.Msg = "用户数据获取失败，请确认无误";
                    return result;
                }
                // This overrides whatever PlusMark the stored account had before the model is
                // passed to the converter.
                model.PlusMark = (int)PlusMark_Status.PlusMark_Astrict;//限制智金才能购买
                //1、先找出满足条件的可用库存。2、找出对应的商品资料。 3、找出可用库存的扩展信息。
                #region 1
                List<StockEntity> list = dataService.GetProductStockList(data).ToList().ToList(); //从仓库中找出的数据
                List<string> productIds = new List<string>();
                #region 检查是否为空
                // Fails only when there are no stock rows and no cart lines. When cart lines exist
                // without stock, the method continues so the converter can still mark those items.
                if (!list.IsNotEmptyList() && !resCartLists.IsNotEmptyList())
                {
                    result.Msg = "查无匹配的产品库存！";
                    result.Code = EnumCode.Error;
                    result.Data = null;
                    return result;
                }
                // Holds the distinct goods numbers that actually have stock rows.
                List<string> noHave = list.Select(t => t.GoodsNo).Distinct().ToList(); //仓库中有的数据得到款号
                // Product ids come from the cart's GoodsId values. Without a cart this is an empty
                // list.
                productIds = resCartLists != null ? resCartLists.Select(t => t.GoodsId).ToList() : new List<string>(); //智金中的款号
                productIds = productIds.IsNotEmptyList() ? productIds : new List<string>(); //如果为空则直接创建
                #endregion

                //获取所有对应的产品信息
                List<ResProductList> products = dataService.GetProductList(new Pagination() { page = 1, rows = noHave.Count() > productIds.Count() ? noHave.Count() : productIds.Count() }, new ProductSearch() { ProductId = productIds, GoodsNos = noHave, Platform = (int)Platform.Platform_Customer }).ToList();

                // Loads the extension records for exactly the stock rows found above.
                IEnumerable<StockExpansionEntity> stockExpansions = dataService.GetStockExpansionList(list.Select(x => x.StockId).ToList());

                // The gold price is fetched with the current client, while the role mark below is
                // fetched with a null client.
                List<ResGetGoldPrice> resGetGoldPriceModel = new ZJCommonInfo(client).GetBaseGoldPrice(null).Data;
                var exModel = new SearchExpendModel();
                exModel.Four9ToThree9Mark = new ZJCommonInfo(null).GetCustomerRoleMark(new ReqCustomerRole() { ChannelId = "Four9ToThree9Mark" }).Data.ToBool();

                // The converter receives the stock rows, products, gold prices, account,
                // expansions, cart lines and role flag together, with null in the fourth position.
                List<ResProductStockList> _list = OwnDataConvertV2.ResProductStockListV2(list, products, resGetGoldPriceModel, null, model, stockExpansions, resCartLists, exModel);
                #endregion
                result.Data = _list;
                result.RecordCount = _list.Count();
                var sw2 = CommonHelper.TimerEnd(sw1);
                Utils.WriteLog("End\t\t " + new System.Diagnostics.StackTrace().GetFrame(0).GetMethod().Name + " used " + sw2, false);
                // This sets the same count as before, taken from the converted list.
                result.RecordCount = result.Data.Count();
                result.Msg = "获取成功";
            }
            catch (Exception ex)
            {
                // Unlike the condition methods, the catch does not return, so control reaches the
                // shared return with the error already applied.
                result.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            return result;
        }

        #endregion
        #region 获取产品对应的最大工费

        /// <summary>
        /// Passes the optional request, possibly null, to GetMaxFeeProduct and returns that
        /// product's OtherFeePrice. A null product throws inside the try, and the exception is
        /// turned into an error result carrying the request JSON.
        /// </summary>
        public ResValueEntity<double> GetMaxWorkFee(ReqPriceAddModel data = null, RequestHead<ClientEntity> Client = null)
        {
            var result = new ResValueEntity<double>().Create();
            if (Client != null)
            {
                client = Client;
            }
            try
            {
                ClientEntity clientEntity = TjCommon.GetUser(client);

                ResProduct model = dataService.GetMaxFeeProduct(data);
                // Only OtherFeePrice is read from the returned product, so no other fields of the
                // model affect the result.
                result.Data = model.OtherFeePrice;
            }
            catch (Exception ex)
            {
                result.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            return result;
        }
        #endregion
    }
}
