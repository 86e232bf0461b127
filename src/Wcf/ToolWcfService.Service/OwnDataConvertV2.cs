/*
 * Builds the priced stock rows returned to a customer from two sources: stock entities, and
 * catalog products that show stock through a cart entry. The customer's mark-up settings and the
 * shared gold-type mark-ups are loaded once and reused for every row. Each row is priced through
 * PriceMechanismUtil and rounded. Fees are cleared or described according to the mark-up mode.
 * Only rows whose selling price is non-zero and above cost are returned, stock rows first and then
 * product rows, in input order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Learun.Util;
using Learun.Util.Common;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Cache.Factory;
using TALBEREN.Application.ToolService.WisdomStoreWcfService;

namespace TALBEREN.Application.ToolWcfService
{
    public static partial class OwnDataConvertV2
    {
        /// <summary>
        /// Reads customer.CustomerId before any loop, so customer must not be null even when both
        /// lists are empty. resCartLists and expendModel are optional; without carts the second
        /// pass adds nothing.
        /// </summary>
        public static List<ResProductStockList> ResProductStockListV2(List<StockEntity> stockEntityList,
        List<ResProductList> productLists, List<ResGetGoldPrice> winGoldPriceList,
        List<ClientAddPriceModel> ClientAddPriceList, ClientCustomerMainEntity customer,
        IEnumerable<StockExpansionEntity> StockExpList, List<ResPlusCartList> resCartLists=null,SearchExpendModel expendModel=null)
        {
            // One util instance serves both passes and prices every row from the same mechanism
            // list loaded below.
            PriceMechanismUtil priceMechanismUtil = new PriceMechanismUtil(null);
            List<ResProductStockList> resProductStockLists = new List<ResProductStockList>();

            DataCenterV2 dataCenterV2 = new DataCenterV2();
            // Loaded once per call rather than per row; both loops look rows up in this list by
            // PriceAddId and GoldTypeId.
            var priceMechanismList = dataCenterV2.GetAllPriceMechanismDetails(customer.CustomerId); //获取客户下所有的加价设置
            var commonV2GoldTypePriceAddList = dataCenterV2.GetCommonV2GoldTypePriceAdd();//获取所有金种加价设置

            // First pass: one candidate row per stock entity.
            foreach (var item in stockEntityList)
            {
                var resProductStockModel = new ResProductStockList();

                CommonMethod.Mapper<ResProductStockList, StockEntity>(item, ref resProductStockModel);
                // Matches on GoodsNo and takes the first product; a stock item with no matching
                // product yields no row.
                var product = productLists.Where(t => t.GoodsNo == item.GoodsNo).FirstOrDefault();
                if (!product.IsEmpty())
                {
                    var allPriceMechanismModel = new AllPriceMechanismModel();
                    // The details are copied into a fresh model so later assignments change only
                    // this row's copy. The 999.9-to-999 flag defaults to false when no expendModel
                    // is given.
                    CopyProperties(priceMechanismUtil.GetPriceMechanismDetails(priceMechanismList,resProductStockModel.PriceAddId, resProductStockModel.GoldTypeId, expendModel?.Four9ToThree9Mark ?? false), allPriceMechanismModel);


                    // An empty mechanism means no mark-up applies to this price group and gold
                    // type, so the stock item is skipped.
                    if (!allPriceMechanismModel.IsEmpty())
                    {   
                        // The mechanism's own base wins; otherwise the first shared gold-type
                        // setting for the product's gold type is used. If neither exists, the base
                        // stays null.
                        allPriceMechanismModel.GoldTypePriceBase = allPriceMechanismModel.GoldTypePriceBase ?? commonV2GoldTypePriceAddList.Where(n => n.GoldTypeId == product.GoldTypeId).FirstOrDefault()?.GoldTypePriceBase;
                          
                         var basePrice = OwnDataConvert.GetBasePrice(winGoldPriceList, allPriceMechanismModel.GoldTypePriceBase);


                        // 获取系统销售价格
                        var sellPriceTuple = priceMechanismUtil.GetStockSellingPrice<ResProductStockList>(basePrice, resProductStockModel.SellPrice.ToString(), resProductStockModel, resProductStockModel.GoldWeight, resProductStockModel.SaleOtherFeePrice, allPriceMechanismModel, product.MinGoldWeight);
                        // The tuple carries, in order, the numeric sell price, the sell price as
                        // text, the per-gram fee and the per-piece fee.
                        var sellPrice = sellPriceTuple.Item1;
                        var sellPriceStr = sellPriceTuple.Item2;
                        var saleOtherFeePrice = sellPriceTuple.Item3;
                        var accessoryFeePrice = sellPriceTuple.Item4;

                        // Prices and per-gram fees round to two decimals and per-piece fees to
                        // whole units, halves away from zero: 12.345 becomes 12.35 and 7.5 becomes
                        // 8.
                        resProductStockModel.GoldPrice = Math.Round(sellPrice, 2, MidpointRounding.AwayFromZero);
                        resProductStockModel.SellPrice = sellPriceStr.ToDouble();
                        resProductStockModel.SaleOtherFeePrice = Math.Round(saleOtherFeePrice, 2, MidpointRounding.AwayFromZero);
                        resProductStockModel.AccessoryFeePrice = Math.Round(accessoryFeePrice, 0, MidpointRounding.AwayFromZero);
                        // Any value other than 1, including an unparsable one, is stored as 0.
                        resProductStockModel.MainStoneMark = product.MainStoneMark.ToInt() == 1 ? 1 : 0;

                        var costPriceStr = "精品工费";
                        // Requires GroupGoldWeight to hold a value. With MinGoldWeight 5, a group
                        // weight of 6 gives true and 4 gives false, which decides mode 3 below.
                        var goldWightmNarkMore = allPriceMechanismModel.GroupGoldWeight.Value.ToDouble() >= product.MinGoldWeight;
                        // Fees are dropped when fees are switched off, in mode 2, or in mode 3 at
                        // or above the minimum weight. The blank label then never reaches the fee
                        // text, because that text needs mode 1 or mode 3 below the minimum with
                        // fees on.
                        if (allPriceMechanismModel.FeeOpenMark == 0 || allPriceMechanismModel.PriceAddMode == 2 || (allPriceMechanismModel.PriceAddMode == 3 && goldWightmNarkMore))
                        {
                            resProductStockModel.SaleOtherFeePrice = 0;
                            resProductStockModel.AccessoryFeePrice = 0;
                            costPriceStr = "";
                        }

                        // Filter: rows priced at zero or not above cost are left out of the
                        // result.
                        if (resProductStockModel.SellPrice != 0 && resProductStockModel.CostPrice < resProductStockModel.SellPrice)
                        {
                            var goodsParameters = "";
                            // Keeps the true weight before the shown GoldWeight may be zeroed, so
                            // RealGoldWeight always has the stock item's weight.
                            resProductStockModel.RealGoldWeight = item.GoldWeight.ToDouble();
                            // GoldWeightShopMark 0 hides the weight: it is zeroed and left out of
                            // the description.
                            if (allPriceMechanismModel != null && allPriceMechanismModel.GoldWeightShopMark == 0)
                            {
                                resProductStockModel.GoldWeight = 0;
                            }
                            else
                            {
                                goodsParameters += $" ，金重：{item?.GoldWeight}g，";
                            }
                           
                            goodsParameters += item.InnerNumber.IsEmpty() ? "" : $"，NO编号：{item.InnerNumber}";

                            // Fee text is added only in mode 1, or mode 3 below the minimum
                            // weight, with fees on. The piece fee is added only if positive after
                            // rounding. Every other case zeroes both fees so hidden fees are never
                            // returned.
                            if ((allPriceMechanismModel != null && allPriceMechanismModel.PriceAddMode == 1 || ((allPriceMechanismModel?.PriceAddMode == 3 && !goldWightmNarkMore))) && allPriceMechanismModel.FeeOpenMark == 1)
                            {
                                goodsParameters += $"，{costPriceStr}：￥{resProductStockModel.SaleOtherFeePrice}/g";
                                if (resProductStockModel.AccessoryFeePrice > 0)
                                {
                                    goodsParameters += $"，件工费：￥{resProductStockModel.AccessoryFeePrice}/件";
                                }
                            }
                            else
                            {
                                resProductStockModel.SaleOtherFeePrice = 0;
                                resProductStockModel.AccessoryFeePrice = 0;
                            }

                            // Labels the row as fixed-price in mode 2 with weight hidden, or in
                            // mode 3 at or above the minimum weight.
                            if (allPriceMechanismModel != null && allPriceMechanismModel.PriceAddMode == 2 && allPriceMechanismModel.GoldWeightShopMark == 0 || allPriceMechanismModel?.PriceAddMode == 3 && goldWightmNarkMore)
                            {
                                goodsParameters += $"，一口价";
                            }

                            // Appends to whatever description the mapper copied from the stock
                            // entity.
                            resProductStockModel.GoodsParameters += goodsParameters;
                            resProductStockLists.Add(resProductStockModel);
                        }
                    }
                }


            }

            // Second pass: products shown through stock mode 1 that have a cart entry become extra
            // rows, even when the first pass already produced rows for the same goods.
            foreach (var product in productLists)
            {
                if (product.StockShowModel == 1 && resCartLists != null)
                {
                    // Matches the cart by product id and uses the first entry; its gold weight
                    // feeds the description below.
                    var carts = resCartLists.Where(t => t.GoodsId == product.ProductId).FirstOrDefault();
                    if (carts != null)
                    {
                        var resProductStockModel = new ResProductStockList();
                        CommonMethod.Mapper<ResProductStockList, ResProductList>(product, ref resProductStockModel);
                        var allPriceMechanismModel = new AllPriceMechanismModel();
                        CopyProperties(priceMechanismUtil.GetPriceMechanismDetails(priceMechanismList,resProductStockModel.PriceAddId, resProductStockModel.GoldTypeId, expendModel?.Four9ToThree9Mark ?? false), allPriceMechanismModel);

                        if (!allPriceMechanismModel.IsEmpty())
                        {
                            

                            allPriceMechanismModel.GoldTypePriceBase = allPriceMechanismModel.GoldTypePriceBase ?? commonV2GoldTypePriceAddList.Where(n => n.GoldTypeId == product.GoldTypeId).FirstOrDefault()?.GoldTypePriceBase;
                            var basePrice = OwnDataConvert.GetBasePrice(winGoldPriceList, allPriceMechanismModel.GoldTypePriceBase);

                            // 平台工费
                            resProductStockModel.CostPrice = priceMechanismUtil.PlatformPriceAdd<ResProductList>(basePrice, product, product.SellPrice.ToString(), product.MinGoldWeight, product.SaleOtherFeePrice);
                            if (product.ProductFixedPriceMark == 1)
                            {
                                resProductStockModel.CostPrice = product.CostPrice; 
                            }
                            // 获取系统销售价格
                            var sellPriceTuple = priceMechanismUtil.GetStockSellingPrice<ResProductStockList>(basePrice, resProductStockModel.SellPrice.ToString(), resProductStockModel, resProductStockModel.GoldWeight, resProductStockModel.SaleOtherFeePrice, allPriceMechanismModel, product.MinGoldWeight);
                            var sellPrice = sellPriceTuple.Item1;
                            var sellPriceStr = sellPriceTuple.Item2;
                            var saleOtherFeePrice = sellPriceTuple.Item3;
                            var accessoryFeePrice = sellPriceTuple.Item4;
                          
                            resProductStockModel.GoldPrice = Math.Round(sellPrice, 2, MidpointRounding.AwayFromZero);
                            resProductStockModel.SellPrice = sellPriceStr.ToDouble();
                            resProductStockModel.SaleOtherFeePrice = Math.Round(saleOtherFeePrice, 2, MidpointRounding.AwayFromZero);
                            resProductStockModel.AccessoryFeePrice = Math.Round(accessoryFeePrice, 0, MidpointRounding.AwayFromZero);
                            resProductStockModel.MainStoneMark = product.MainStoneMark.ToInt() == 1 ? 1 : 0;

                            var costPriceStr = "精品工费";
                            var goldWightmNarkMore = allPriceMechanismModel.GroupGoldWeight.Value.ToDouble() >= product.MinGoldWeight;
                            if (allPriceMechanismModel.FeeOpenMark == 0 || allPriceMechanismModel.PriceAddMode == 2 || (allPriceMechanismModel.PriceAddMode == 3 && goldWightmNarkMore))
                            {
                                resProductStockModel.SaleOtherFeePrice = 0;
                                resProductStockModel.AccessoryFeePrice = 0;
                                costPriceStr = "";
                            }

                            if (resProductStockModel.SellPrice != 0 && resProductStockModel.CostPrice < resProductStockModel.SellPrice)
                            {
                                var goodsParameters = "";

                                // Unlike the first pass, no RealGoldWeight is set here. The shown
                                // weight comes from the cart entry, not the product.
                                if (allPriceMechanismModel != null && allPriceMechanismModel.GoldWeightShopMark == 0)
                                {
                                    resProductStockModel.GoldWeight = 0;
                                }
                                else
                                {
                                    goodsParameters += $" ，金重：{carts?.GoldWeight}g，";
                                }

                                if ((allPriceMechanismModel != null && allPriceMechanismModel.PriceAddMode == 1 || ((allPriceMechanismModel?.PriceAddMode == 3 && !goldWightmNarkMore))) && allPriceMechanismModel.FeeOpenMark == 1)
                                {
                                    goodsParameters += $"，{costPriceStr}：￥{resProductStockModel.SaleOtherFeePrice}/g";
                                    if (resProductStockModel.AccessoryFeePrice > 0)
                                    {
                                        goodsParameters += $"，件工费：￥{resProductStockModel.AccessoryFeePrice}/件";
                                    }
                                }
                                else
                                {
                                    resProductStockModel.SaleOtherFeePrice = 0;
                                    resProductStockModel.AccessoryFeePrice = 0;
                                }

                                if (allPriceMechanismModel != null && allPriceMechanismModel.PriceAddMode == 2 && allPriceMechanismModel.GoldWeightShopMark == 0 || allPriceMechanismModel?.PriceAddMode == 3 && goldWightmNarkMore)
                                {
                                    goodsParameters += $"，一口价";
                                }

                                resProductStockModel.GoodsParameters += goodsParameters;

                                // Only this pass rewrites the purity text, and only when the
                                // caller asks for it and the product allows it. It runs after the
                                // description is complete so that the appended text is covered
                                // too.
                                if (expendModel != null && expendModel.Four9ToThree9Mark&&product.Four9ToThree9Mark==1)
                                {
                                    resProductStockModel.Title = resProductStockModel.Title.Replace("足金999.9", $"足金999");
                                    resProductStockModel.GoodsParameters = resProductStockModel.GoodsParameters.Replace("足金999.9", $"足金999");
                                }

                                resProductStockLists.Add(resProductStockModel);

                            }

                        }
                    }
                }

            }
            // Returns an empty list, never null, when nothing passes the filters.
            return resProductStockLists;
        }
    }
}
