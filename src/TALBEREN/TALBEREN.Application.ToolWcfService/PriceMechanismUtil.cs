/*
 * Works out selling prices for products and stock items from a price-add mechanism: the fold-gold
 * path, the rate-table path or the mode-3 switch between them, plus a simpler older path that
 * works on plain doubles. GetSellingPrice and GetStockSellingPrice read the mechanism's
 * PriceAddMode and pass to ProductPeiceAdd or ProductStockPeiceAdd, which adjust the gold price
 * and fees. They also pick multipliers from the mechanism's interval lists.
 * GetPriceMechanismDetails picks the mechanism to use from a preloaded list, and
 * GetCommonV2GoldTypePriceAdd reads a gold-type price-add row from the WSDataLink database.
 * PlatformPriceAdd computes a price from gold price, weight and fees.
 */
using Dapper;
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Cache.Base;
using Learun.Cache.Factory;
using Learun.DataBase.Repository;
using Learun.Util;
using Senparc.Weixin.Entities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TALBEREN.Application.ToolWcfService
{
    /// <summary>
    /// 广州价格机制工具
    /// </summary>
    public class PriceMechanismUtil
    {
        private RequestHead<ClientEntity> client { get; set; }

        /// <summary>
        /// The field is set only when a request head is passed, so a parameterless construction
        /// leaves client null.
        /// </summary>
        public PriceMechanismUtil(RequestHead<ClientEntity> Client = null)
        {
            if (Client != null)
            {
                client = Client;
            }
        }

        private static IStackCache redisCache = CacheFactory.StackCaChe();

        #region 获取对应价格

        /// <summary>
        /// 获取销售价格和手工费以及附加费用
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="goldPrice"></param>
        /// <param name="sellPrice"></param>
        /// <param name="product"></param>
        /// <param name="goldWeight"></param>
        /// <param name="saleOtherFeePrice"></param>
        /// <param name="priceMechanism"></param>
        /// <returns></returns>
        public (double goldPrice, string sellPrice, double saleOtherFeePrice, double accessoryFeePrice) GetSellingPrice<T>(double goldPrice, string sellPrice, T product, double goldWeight, double saleOtherFeePrice, AllPriceMechanismModel priceMechanism) where T : ProductModel
        {
            //折金模式
            if (priceMechanism != null && priceMechanism?.PriceAddMode != null)
            {
                // Modes 1 and 2 go straight through. Mode 3 compares product.MinGoldWeight with
                // GroupGoldWeight: with GroupGoldWeight "5", a MinGoldWeight of 3 takes the
                // rate-table path (2) and 8 takes the fold-gold path (1). If GroupGoldWeight does
                // not parse, the nullable comparison is false and mode 1 is used.
                switch (priceMechanism?.PriceAddMode)
                {
                    case 1:
                        return ProductPeiceAdd(priceMechanism?.PriceAddMode, goldPrice, product, sellPrice, goldWeight, saleOtherFeePrice, priceMechanism);
                    case 3:
                        {
                            if (product.MinGoldWeight <= priceMechanism.GroupGoldWeight.ToDoubleOrNull())
                            {
                                return ProductPeiceAdd(2, goldPrice, product, sellPrice, goldWeight, saleOtherFeePrice, priceMechanism);
                            }
                            else
                            {
                                return ProductPeiceAdd(1, goldPrice, product, sellPrice, goldWeight, saleOtherFeePrice, priceMechanism);
                            }
                        }
                    case 2:
                        return ProductPeiceAdd(priceMechanism?.PriceAddMode, goldPrice, product, sellPrice, goldWeight, saleOtherFeePrice, priceMechanism);
                }
            }
            // Reached with no mechanism, a null mode or a mode other than 1, 2 or 3. The inputs
            // come back unchanged, with the accessory fee read from the product.
            return (goldPrice, sellPrice, saleOtherFeePrice, product.AccessoryFeePrice);

        }

        /// <summary>
        /// 货棚获取销售价格和手工费以及附加费用
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="goldPrice"></param>
        /// <param name="sellPrice"></param>
        /// <param name="product"></param>
        /// <param name="goldWeight"></param>
        /// <param name="saleOtherFeePrice"></param>
        /// <param name="priceMechanism"></param>
        /// <returns></returns>
        public (double goldPrice, string sellPrice, double saleOtherFeePrice, double accessoryFeePrice) GetStockSellingPrice<T>(double goldPrice, string sellPrice, T product, double goldWeight, double saleOtherFeePrice, AllPriceMechanismModel priceMechanism, double minGoldWeight) where T : ResProductStockList
        {
            //折金模式
            if (priceMechanism != null && priceMechanism?.PriceAddMode != null)
            {
                // Same dispatch as GetSellingPrice, but mode 3 compares the caller's minGoldWeight
                // instead of a product field, and the work is done by ProductStockPeiceAdd.
                switch (priceMechanism?.PriceAddMode)
                {
                    case 1:
                        return ProductStockPeiceAdd(priceMechanism?.PriceAddMode, goldPrice, product, sellPrice, goldWeight, saleOtherFeePrice, priceMechanism);
                    case 3:
                        {
                            if (minGoldWeight <= priceMechanism.GroupGoldWeight.ToDoubleOrNull())
                            {
                                return ProductStockPeiceAdd(2, goldPrice, product, sellPrice, goldWeight, saleOtherFeePrice, priceMechanism);
                            }
                            else
                            {
                                return ProductStockPeiceAdd(1, goldPrice, product, sellPrice, goldWeight, saleOtherFeePrice, priceMechanism);
                            }
                        }
                    case 2:
                        return ProductStockPeiceAdd(priceMechanism?.PriceAddMode, goldPrice, product, sellPrice, goldWeight, saleOtherFeePrice, priceMechanism);
                }
            }
            return (goldPrice, sellPrice, saleOtherFeePrice, product.AccessoryFeePrice);
        }



        /// <summary>
        /// 旧版获取平台价格
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="goldPrice"></param>
        /// <param name="product"></param>
        /// <param name="goldWeight"></param>
        /// <param name="saleOtherFeePrice"></param>
        /// <returns></returns>
        public double PlatformPriceAdd<T>(double goldPrice, T product, string sellPrice, double goldWeight, double saleOtherFeePrice) where T : ProductModel
        {
            // For SellPriceType 1 the price is built from gold price and weight. For any other
            // type the incoming sellPrice string is used. The initial CostPrice is replaced in
            // both branches.
            double costPrice = product.CostPrice;
            if (product.SellPriceType == 1)//填金价
            {
                // Where a unit flag equals 2, that fee is added once. Otherwise it is added to the
                // gold price and multiplied by weight. Example: weight 3, gold 400, SaleFeePrice
                // 20 with unit 1, other fee 10 with unit 2, accessory 5 gives 3*(400+20)+10+5 =
                // 1275.
                if (product.SaleFeePriceUnit == 2 && product.SaleOtherFeePriceUnit == 2)//其他费用和工费都是按克计
                {
                    costPrice = (goldWeight * goldPrice) + product.SaleFeePrice + saleOtherFeePrice + product.AccessoryFeePrice;
                }
                else if (product.SaleFeePriceUnit != 2 && product.SaleOtherFeePriceUnit == 2)//工费不是按克计，其他费用是按克计
                {
                    costPrice = (goldWeight * (goldPrice + product.SaleFeePrice)) + saleOtherFeePrice + product.AccessoryFeePrice;
                }
                else if (product.SaleFeePriceUnit == 2 && product.SaleOtherFeePriceUnit != 2)//工费按克计，其他费用不是按克计
                {
                    costPrice = (goldWeight * (goldPrice + saleOtherFeePrice)) + product.SaleFeePrice + product.AccessoryFeePrice;
                }
                else
                {
                    costPrice = (goldWeight * (goldPrice + product.SaleFeePrice + saleOtherFeePrice)) + product.AccessoryFeePrice;
                }
                // A negative gold price forces the result to 0, whatever the fees.
                if (goldPrice < 0)
                {
                    costPrice = 0;
                }
            }
            else
            {
                // A sellPrice that does not parse as a number becomes 0.
                costPrice = sellPrice.ToDoubleOrNull().GetValueOrDefault();
            }
            // Rounds to two decimals, with halves away from zero, so 1275.125 becomes 1275.13.
            return Math.Round(costPrice, 2, MidpointRounding.AwayFromZero);
        }



        /// <summary>
        /// 重量定价与阶梯定价
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="product"></param>
        /// <returns></returns>
        public (double goldPrice, string sellPrice, double saleOtherFeePrice, double accessoryFeePrice) ProductPeiceAdd<T>(int? PriceAddMode, double goldPrice, T product, string sellPrice, double goldWeight, double saleOtherFeePrice, AllPriceMechanismModel priceMechanism) where T : ProductModel
        {
            // Starts from the product's accessory fee, so mode 2 and a null mode return it
            // unchanged.
            double accessoryFeePrice = product.AccessoryFeePrice;
            if (PriceAddMode != null)
            {
                switch (PriceAddMode)
                {
                    case 1:
                        {
                            // Category 1 adds GoldPriceUnitA to the gold price, with null adding
                            // 0. Category 2 replaces it with GoldPriceUnitB when that is set. Any
                            // other category leaves the gold price as passed.
                            if (priceMechanism.GoldPriceCategory == 1)
                            {
                                goldPrice = goldPrice + (double)priceMechanism.GoldPriceUnitA.GetValueOrDefault();
                            }
                            else if (priceMechanism.GoldPriceCategory == 2)
                            {
                                goldPrice = priceMechanism.GoldPriceUnitB == null ? goldPrice : (double)priceMechanism.GoldPriceUnitB.Value;
                            }
                            // Only labor intervals whose FeeCategoryMode matches the mechanism's
                            // are used for the fee lookups below.
                            List<PriceMechanismIntervalModel> laborList = priceMechanism.CostLaborList.Where(n => n.FeeCategoryMode == priceMechanism.FeeCategoryMode).ToList();
                            double? otherFeePrice = 0;
                            // From here saleOtherFeePrice holds the product's SaleFeePrice plus
                            // the passed other fee. This combined value is later added to the gold
                            // price and multiplied by weight, and it is returned as the tuple's
                            // saleOtherFeePrice.
                            saleOtherFeePrice = product.SaleFeePrice + saleOtherFeePrice;
                            if (priceMechanism.FeeCategoryMode == 1)//按克计
                            {
                                // Takes the first matching interval in list order and adds its
                                // AddValue, or 0 when there is none.
                                otherFeePrice = (double)(laborList.FirstOrDefault()?.AddValue ?? 0);
                                saleOtherFeePrice = saleOtherFeePrice + otherFeePrice.Value;

                            }
                            else if (priceMechanism.FeeCategoryMode == 3)//阶梯定价
                            {
                                // Finds the interval where StartValue <= fee < EndValue. A hit
                                // replaces the fee with that AddValue, and a miss adds 50.
                                // Example: a fee of 30 with interval [20,40) set to 35 becomes 35,
                                // and a fee of 45 with no interval becomes 95. Fee modes other
                                // than 1 and 3 keep the combined fee.
                                otherFeePrice = (double?)(laborList.Where(n => (double?)n.StartValue <= saleOtherFeePrice && (double?)n.EndValue > saleOtherFeePrice).FirstOrDefault()?.AddValue);
                                if (otherFeePrice == null)
                                {
                                    saleOtherFeePrice = saleOtherFeePrice + 50;
                                }
                                else
                                {
                                    saleOtherFeePrice = otherFeePrice.Value;
                                }
                            }
                            // The accessory base here includes the product's OtherFeePrice.
                            accessoryFeePrice = product.AccessoryFeePrice + product.OtherFeePrice;//附加价+其他工
                            // The multiplier comes from the accessory interval containing the
                            // base. Failing that, it is the AddValue of the interval with the
                            // highest EndValue, and failing that, 2. Example: with intervals
                            // [0,10)→3 and [10,20)→2.5, a base of 12 gives 30 and a base of 25
                            // falls to 2.5, giving 62.5.
                            var moreDecimal = priceMechanism.CostAccessoriesList.Where(n => (double?)n.StartValue <= accessoryFeePrice && (double?)n.EndValue > accessoryFeePrice).FirstOrDefault()?.AddValue ?? priceMechanism.CostAccessoriesList.OrderByDescending(n => n.EndValue).FirstOrDefault()?.AddValue;
                            accessoryFeePrice = accessoryFeePrice * (double)(moreDecimal ?? 2);//附加工倍数

                            // Example: fee 35, gold price 400, weight 3 and accessory 30 give
                            // (435*3)+30 = 1335, returned as a string.
                            sellPrice = (((saleOtherFeePrice + goldPrice) * goldWeight) + accessoryFeePrice).ToString();
                            break;
                        }
                    case 2:
                        {
                            // The rate interval is found from the incoming sellPrice. An
                            // unparsable price matches no interval, so the multiplier falls back
                            // to 2. The new price multiplies product.CostPrice, not the incoming
                            // sellPrice. Example: sellPrice "800" in [500,1000) at 1.8 with
                            // CostPrice 600 gives 1080.
                            var line = priceMechanism.CostRateList.Where(n => n.StartValue <= sellPrice.ToDecimalOrNull() && n.EndValue > sellPrice.ToDecimalOrNull()).FirstOrDefault();
                            double? moreDecimal = line?.AddValue.ToDoubleOrNull();
                            var moreDecimalval = moreDecimal == null ? 2 : moreDecimal;
                            sellPrice = (product.CostPrice * moreDecimalval.Value).ToString();
                            break;
                        }
                }
            }
            // goldPrice may have been adjusted in mode 1. saleOtherFeePrice and accessoryFeePrice
            // hold the values computed in mode 1 and the inputs otherwise.
            return (goldPrice, sellPrice, saleOtherFeePrice, accessoryFeePrice);
        }


        /// <summary>
        /// 货棚重量定价与阶梯定价
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="product"></param>
        /// <returns></returns>
        public (double goldPrice, string sellPrice, double saleOtherFeePrice, double accessoryFeePrice) ProductStockPeiceAdd<T>(int? PriceAddMode, double goldPrice, T product, string sellPrice, double goldWeight, double saleOtherFeePrice, AllPriceMechanismModel priceMechanism) where T : ResProductStockList
        {
            // Same steps as ProductPeiceAdd for stock items, with one difference in how the
            // accessory base is formed.
            double accessoryFeePrice = product.AccessoryFeePrice;
            if (PriceAddMode != null)
            {
                switch (PriceAddMode)
                {
                    case 1:
                        {
                            if (priceMechanism.GoldPriceCategory == 1)
                            {
                                goldPrice = goldPrice + (double)priceMechanism.GoldPriceUnitA.GetValueOrDefault();
                            }
                            else if (priceMechanism.GoldPriceCategory == 2)
                            {
                                goldPrice = priceMechanism.GoldPriceUnitB == null ? goldPrice : (double)priceMechanism.GoldPriceUnitB.Value;
                            }
                            List<PriceMechanismIntervalModel> laborList = priceMechanism.CostLaborList.Where(n => n.FeeCategoryMode == priceMechanism.FeeCategoryMode).ToList();
                            double? otherFeePrice = 0;
                            saleOtherFeePrice = product.SaleFeePrice + saleOtherFeePrice;
                            if (priceMechanism.FeeCategoryMode == 1)//按克计
                            {
                                otherFeePrice = (double)(laborList.FirstOrDefault()?.AddValue ?? 0);
                                saleOtherFeePrice = saleOtherFeePrice + otherFeePrice.Value;

                            }
                            else if (priceMechanism.FeeCategoryMode == 3)
                            {
                                otherFeePrice = (double?)(laborList.Where(n => (double?)n.StartValue <= saleOtherFeePrice && (double?)n.EndValue > saleOtherFeePrice).FirstOrDefault()?.AddValue);
                                if (otherFeePrice == null)
                                {
                                    saleOtherFeePrice = saleOtherFeePrice + 50;
                                }
                                else
                                {
                                    saleOtherFeePrice = otherFeePrice.Value;
                                }
                            }
                            // Unlike ProductPeiceAdd, the accessory base is the stock item's
                            // AccessoryFeePrice alone, with no OtherFeePrice added before the
                            // multiplier lookup.
                            var moreDecimal = priceMechanism.CostAccessoriesList.Where(n => (double?)n.StartValue <= accessoryFeePrice && (double?)n.EndValue > accessoryFeePrice).FirstOrDefault()?.AddValue ?? priceMechanism.CostAccessoriesList.OrderByDescending(n => n.EndValue).FirstOrDefault()?.AddValue;
                            accessoryFeePrice = accessoryFeePrice * (double)(moreDecimal ?? 2);//附加工倍数
                            sellPrice = (((saleOtherFeePrice + goldPrice) * goldWeight) + accessoryFeePrice).ToString();
                            break;
                        }
                    case 2:
                        {
                            // As in ProductPeiceAdd, the interval is looked up by the incoming
                            // sellPrice, and the stock item's CostPrice is what gets multiplied.
                            var line = priceMechanism.CostRateList.Where(n => n.StartValue <= sellPrice.ToDecimalOrNull() && n.EndValue > sellPrice.ToDecimalOrNull()).FirstOrDefault();
                            double? moreDecimal = line?.AddValue.ToDoubleOrNull();
                            var moreDecimalval = moreDecimal == null ? 2 : moreDecimal;
                            sellPrice = (product.CostPrice * moreDecimalval.Value).ToString();
                            break;
                        }
                }
            }
            return (goldPrice, sellPrice, saleOtherFeePrice, accessoryFeePrice);
        }
        #endregion

        #region 获取阶梯定价详细


        /// <summary>
        /// 获取阶梯定价详细
        /// </summary>

        /// <returns></returns>
        public AllPriceMechanismModel GetPriceMechanismDetails(List<AllPriceMechanismModel> list, string priceAddId, string goldTypeId, bool four9ToThree9Mark)
        {
            // The starting instance is replaced by FirstOrDefault in both branches, so the result
            // is null when nothing matches.
            AllPriceMechanismModel priceMechanism = new AllPriceMechanismModel();
            //货 棚分页缓存有方常数
            if (list.Where(n => n.PriceAddId.Equals(priceAddId, StringComparison.InvariantCultureIgnoreCase)).Count() == 1)
            {
                //是否是处理默认方案
                if (four9ToThree9Mark && priceAddId == "ab71decb-957c-472f-a16a-99bc3a07b641")
                {
                    // When exactly one entry has this id and the flag is set, one fixed id is
                    // swapped for another before the lookup. The swapped id is not recounted, so
                    // the result depends only on whether it is in the list.
                    priceAddId = "317be886-9185-4d69-91f2-eb27de00bd44";
                }
                // With a single entry for the id, that entry is returned whatever its gold type.
                priceMechanism = list.Where(n => n.PriceAddId.Equals(priceAddId, StringComparison.InvariantCultureIgnoreCase)).FirstOrDefault();
            }
            else
            {
                //是否是处理默认方案
                if (four9ToThree9Mark && (priceAddId != "3eeb217f-6024-4f9f-8fb7-1bdb46172c47" && priceAddId != "d53bd4f9-04ca-441d-aaea-6e675f5eec3e") && goldTypeId == "93ba8aac-5f13-4d3c-8e41-448189de4f12")
                {
                    // With several entries for the id, a set flag swaps the gold type id unless
                    // priceAddId is one of the two excluded ids.
                    goldTypeId = "757a4843-cb4e-4790-ad3e-df9bc762fce9";
                }

                // The price-add id is compared ignoring case, but the gold type id must match
                // exactly.
                priceMechanism = list.Where(n => n.PriceAddId.Equals(priceAddId, StringComparison.InvariantCultureIgnoreCase) && n.GoldTypeId == goldTypeId).FirstOrDefault();
            }
            return priceMechanism;
        }



        /// <summary>
        /// 获取阶梯定价详细
        /// </summary>

        /// <returns></returns>
        public AllPriceMechanismList GetPriceMechanismDetails(List<AllPriceMechanismList> list, string priceAddId, string goldTypeId, bool four9ToThree9Mark)
        {
            // Same selection rules as the AllPriceMechanismModel overload, applied to
            // AllPriceMechanismList entries.
            AllPriceMechanismList priceMechanism = new AllPriceMechanismList();
            //货 棚分页缓存有方常数
            if (list.Where(n => n.PriceAddId.Equals(priceAddId, StringComparison.InvariantCultureIgnoreCase)).Count() == 1)
            {
                if (four9ToThree9Mark && priceAddId == "ab71decb-957c-472f-a16a-99bc3a07b641")
                {
                    priceAddId = "317be886-9185-4d69-91f2-eb27de00bd44";
                }
                priceMechanism = list.Where(n => n.PriceAddId.Equals(priceAddId, StringComparison.InvariantCultureIgnoreCase)).FirstOrDefault();
            }
            else
            {
                //是否是处理默认方案
                if (four9ToThree9Mark && (priceAddId != "3eeb217f-6024-4f9f-8fb7-1bdb46172c47" && priceAddId != "d53bd4f9-04ca-441d-aaea-6e675f5eec3e") && goldTypeId == "93ba8aac-5f13-4d3c-8e41-448189de4f12")
                {
                    goldTypeId = "757a4843-cb4e-4790-ad3e-df9bc762fce9";
                }

                priceMechanism = list.Where(n => n.PriceAddId.Equals(priceAddId, StringComparison.InvariantCultureIgnoreCase) && n.GoldTypeId == goldTypeId).FirstOrDefault();
            }
            return priceMechanism;
        }
        #endregion


        #region 旧模式



        /// <summary>
        /// 获取销售价格和手工费以及附加费用
        /// @param priceAddMode 			1:重量定价 2:工艺费阶梯定价
        //  @param goldWeight key="goldWeight"
        //  @param sellCost key="sellCost" 商品成本价
        /// </summary>
        /// <returns></returns>
        public (double goldPrice, double sellPrice, double saleOtherFeePrice, double accessoryFeePrice) GetSellingPrice(double goldPrice, double goldWeight, double sellPrice, double saleFeePrice, double saleOtherFeePrice, double otherFeePrice, double accessoryFeePrice, AllPriceMechanismModel priceMechanism)
        {
            //折金模式
            if (priceMechanism != null && priceMechanism?.PriceAddMode != null)
            {
                // In mode 3 the older path compares the item's own goldWeight, not a minimum
                // weight, with GroupGoldWeight. A weight equal to the boundary takes mode 2.
                switch (priceMechanism?.PriceAddMode)
                {
                    case 1://折金模式
                        return ProductPeiceAdd(priceMechanism?.PriceAddMode, goldPrice, goldWeight, sellPrice, saleFeePrice, saleOtherFeePrice, otherFeePrice, accessoryFeePrice, priceMechanism);
                    case 3:  //折金模式并且当不大于分界重量，则直接用常数定价模式
                        if (goldWeight <= priceMechanism.GroupGoldWeight.ToDoubleOrNull())
                        {
                            return ProductPeiceAdd(2, goldPrice, goldWeight, sellPrice, saleFeePrice, saleOtherFeePrice, otherFeePrice, accessoryFeePrice, priceMechanism);
                        }
                        else
                        {
                            return ProductPeiceAdd(1, goldPrice, goldWeight, sellPrice, saleFeePrice, saleOtherFeePrice, otherFeePrice, accessoryFeePrice, priceMechanism);
                        }
                    case 2:
                        return ProductPeiceAdd(priceMechanism?.PriceAddMode, goldPrice, goldWeight, sellPrice, saleFeePrice, saleOtherFeePrice, otherFeePrice, accessoryFeePrice, priceMechanism);
                }
            }
            // Without a usable mechanism or a known mode, every value passed in is returned
            // unchanged.
            return (goldPrice, sellPrice, saleOtherFeePrice, accessoryFeePrice);
        }


        /// <summary>
        ///  2.根据金价和工费计算售价
        ///         

        /// </summary>
        /// <param name="sellPrice">原售价</param>
        /// <param name="sellPriceType">售价类型 1填价模式 2涨价模式</param>
        /// <param name="saleFeePriceUnit">工费单位是否按克计 1否 2是</param>
        /// <param name="saleOtherFeePriceUnit">其他费用单位是否按克计 1否 2是</param>
        /// <param name="goldNetPrice">黄金价格减去提前预警底价</param>
        /// <param name="goldWeight">克重</param>
        /// <param name="saleFeePrice">工费</param>
        /// <param name="saleOtherFeePrice">其他费用</param>
        public double PlatformPriceAdd(double goldPrice, double sellPrice, int sellPriceType, int saleFeePriceUnit, int saleOtherFeePriceUnit, double goldWeight, double saleFeePrice, double saleOtherFeePrice)
        {
            // The result starts as the incoming sellPrice and is returned as is unless
            // sellPriceType is 1. This path has no accessory fee, no negative-gold guard and no
            // rounding.
            double costPrice = sellPrice;
            if (sellPriceType == 1)//填金价
            {
                // A unit flag of 2 adds that fee once. Otherwise the fee joins the gold price
                // before multiplying by weight. Example: weight 2, gold 400, saleFeePrice 15 with
                // unit 1, other fee 5 with unit 2 gives 2*415+5 = 835.
                if (saleFeePriceUnit == 2 && saleOtherFeePriceUnit == 2)//其他费用和工费都是按克计
                {
                    costPrice = (goldWeight * goldPrice) + saleFeePrice + saleOtherFeePrice;
                }
                else if (saleFeePriceUnit != 2 && saleOtherFeePriceUnit == 2)//工费不是按克计，其他费用是按克计
                {
                    costPrice = (goldWeight * (goldPrice + saleFeePrice)) + saleOtherFeePrice;
                }
                else if (saleFeePriceUnit == 2 && saleOtherFeePriceUnit != 2)//工费按克计，其他费用不是按克计
                {
                    costPrice = (goldWeight * (goldPrice + saleOtherFeePrice)) + saleFeePrice;
                }
                else
                {
                    costPrice = (goldWeight * (goldPrice + saleFeePrice + saleOtherFeePrice));
                }
            }
            return costPrice;
        }




        /// <summary>
        /// 折金模式价格计算
        /// @param priceAddMode 			1:重量定价 2:工艺费阶梯定价
        //  @param goldWeight key="goldWeight"
        //  @param costPrice key="costPrice" 商品成本价
        /// </summary>
        /// <returns></returns>
        public (double goldPrice, double sellPrice, double saleOtherFeePrice, double accessoryFeePrice) ProductPeiceAdd(int? PriceAddMode, double goldPrice, double goldWeight, double sellPrice, double saleFeePrice, double saleOtherFeePrice, double otherFeePrice, double accessoryFeePrice, AllPriceMechanismModel priceMechanism)
        {
            // Follows the same fold-gold steps as the generic ProductPeiceAdd on plain doubles.
            // Only goldPrice and sellPrice in the returned tuple reflect the calculation.
            if (PriceAddMode != null)
            {
                switch (PriceAddMode)
                {
                    case 1:
                        {
                            if (priceMechanism.GoldPriceCategory == 1)
                            {
                                goldPrice = goldPrice + (double)priceMechanism.GoldPriceUnitA.GetValueOrDefault();
                            }
                            else if (priceMechanism.GoldPriceCategory == 2)
                            {
                                goldPrice = priceMechanism.GoldPriceUnitB == null ? goldPrice : (double)priceMechanism.GoldPriceUnitB.Value;
                            }
                            List<PriceMechanismIntervalModel> laborList = priceMechanism.CostLaborList.Where(n => n.FeeCategoryMode == priceMechanism.FeeCategoryMode).ToList();
                            double? laborFeePrice = 0;
                            // The combined fee is kept in a local, so the caller's
                            // saleOtherFeePrice comes back unchanged in the tuple.
                            double otherAddPrice = saleFeePrice + saleOtherFeePrice;
                            if (priceMechanism.FeeCategoryMode == 1)//按克计
                            {
                                laborFeePrice = (double)(laborList.FirstOrDefault()?.AddValue ?? 0);
                                otherAddPrice = otherAddPrice + laborFeePrice.Value;

                            }
                            else if (priceMechanism.FeeCategoryMode == 3)
                            {
                                // As in the generic method, a hit in [StartValue, EndValue)
                                // replaces the fee and a miss adds 50.
                                laborFeePrice = (double?)(laborList.Where(n => (double?)n.StartValue <= otherAddPrice && (double?)n.EndValue > otherAddPrice).FirstOrDefault()?.AddValue);
                                if (laborFeePrice == null)
                                {
                                    otherAddPrice = otherAddPrice + 50;
                                }
                                else
                                {
                                    otherAddPrice = laborFeePrice.Value;
                                }
                            }
                            // The accessory total is local too, so the tuple returns the caller's
                            // accessoryFeePrice, not this multiplied value.
                            double otherAccessoryFeePrice = accessoryFeePrice + otherFeePrice;//附加价+其他工
                            var moreDecimal = priceMechanism.CostAccessoriesList.Where(n => (double?)n.StartValue <= otherAccessoryFeePrice && (double?)n.EndValue > otherAccessoryFeePrice).FirstOrDefault()?.AddValue ?? priceMechanism.CostAccessoriesList.OrderByDescending(n => n.EndValue).FirstOrDefault()?.AddValue;
                            otherAccessoryFeePrice = otherAccessoryFeePrice * (double)(moreDecimal ?? 2);//附加工倍数
                            sellPrice = ((otherAddPrice + goldPrice) * goldWeight) + otherAccessoryFeePrice;
                            break;
                        }
                    case 2:
                        {
                            // Here the incoming sellPrice picks the rate and is itself multiplied.
                            // Example: 800 in [500,1000) at 1.8 gives 1440, and a price in no
                            // interval is doubled.
                            var line = priceMechanism.CostRateList.Where(n => n.StartValue <= sellPrice.ToDecimalOrNull() && n.EndValue > sellPrice.ToDecimalOrNull()).FirstOrDefault();
                            double? moreDecimal = line?.AddValue.ToDoubleOrNull();
                            var moreDecimalval = moreDecimal == null ? 2 : moreDecimal;
                            sellPrice = sellPrice * moreDecimalval.Value;
                            break;
                        }
                }
            }
            return (goldPrice, sellPrice, saleOtherFeePrice, accessoryFeePrice);
        }
        #endregion

        /// <summary>
        /// 获取客户加价方案对应的金类加价
        /// </summary>
        /// <param name="clientAddPriceGoldId"></param>
        /// <param name="goldTypeId"></param>
        /// <returns></returns>
        public CommonV2GoldTypePriceAddEntity GetCommonV2GoldTypePriceAdd(string clientAddPriceGoldId, string goldTypeId = null)
        {
            // The {0} slot sits in the ON clause of the last left join. The goldTypeId value
            // itself is never sent; only whether it is empty decides whether the join also
            // requires b.GoldTypeId = t.GoldTypeId. clientAddPriceGoldId is passed as a parameter.
            string sql = @"select b.* from TalberenZJ_ClientV2AddPriceGolds t
                        left join TalberenZJ_ClientV2AddPriceMain a on a.ClientAddPriceId = t.ClientAddPriceId
                        left join TalberenZJ_CommonV2GoldTypePriceAdd b on b.PriceAddId = a.PriceAddId {0}
                        where ClientAddPriceGoldId = @clientAddPriceGoldId";
            CommonV2GoldTypePriceAddEntity entity = new CommonV2GoldTypePriceAddEntity();
            if (goldTypeId.IsEmpty())
            {
                // FirstOrDefault returns null when no price-add-gold row matches. Because of the
                // left joins, a matching row can still carry no price-add columns.
                entity = new RepositoryFactory().BaseRepository("WSDataLink").FindList<CommonV2GoldTypePriceAddEntity>(string.Format(sql, ""), new { clientAddPriceGoldId }).FirstOrDefault();
            }
            else
            {
                entity = new RepositoryFactory().BaseRepository("WSDataLink").FindList<CommonV2GoldTypePriceAddEntity>(string.Format(sql, " and b.GoldTypeId = t.GoldTypeId"), new { clientAddPriceGoldId }).FirstOrDefault();
            }
            return entity;
        }
    }
}
