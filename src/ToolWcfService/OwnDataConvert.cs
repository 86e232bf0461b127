/*
 * Builds the priced list of stock rows a client sees. Each stock entity is matched to its product
 * by GoodsNo and given a base metal price and a cost. It is then priced through the client's
 * add-price rule, found by GetClientAddPriceId and resolved by AnalyzeAddPriceModel and
 * GetMallSellPrice. A row is kept only if its sell price is nonzero and above cost, and it gets a
 * memo of weight, fees and a fixed-price mark. A second pass prices by-id products from matching
 * cart entries, and the working variables are shared by both loops and reset before each rule
 * analysis.
 */
using Newtonsoft.Json;
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.ServiceModel;
using System.Web;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Util;
using Learun.Util.Common;
using EnumPlusMark = TALBEREN.Application.ToolEntity.WisdomStoreWcfService.EnumPlusMark;

namespace TALBEREN.Application.ToolWcfService
{
    public static partial class OwnDataConvert
    {
        /// <summary>
        /// Returns a new list with the kept stock rows first, in stock order, then the cart rows in
        /// product order. When resCartLists is left null the second pass adds nothing, and if no
        /// row passes the price checks the list is empty.
        /// </summary>
        public static List<ResProductStockList> ResProductStockListV2(List<StockEntity> stockEntityList, List<ResProductList> productLists, List<ResGetGoldPrice> winGoldPriceList, List<ClientAddPriceModel> ClientAddPriceList, ClientCustomerMainEntity customer, IEnumerable<StockExpansionEntity> StockExpList, List<ResPlusCartList> resCartLists = null)
        {
            List<ResProductStockList> resOwnStockList = new List<ResProductStockList>();

            // An empty rule id means no add-price rule applies to the product, and the row is then
            // dropped without being priced.
            string comparePriceAddId = "";
            ResProductStockList resOwnStock;
            ResProductList product;
            //批发商金重下限
            double salePrice, wholesalerWeight, factoryWeight, AccessoryFeePrice, baseSaleeGoldPrice, goldPrice, costPrice;
            ClientAddPriceModel customerAddPrice;
            // Scratch outputs filled through ref by AnalyzeAddPriceModel and GetMallSellPrice.
            // They are reset before every analysis call, so one row's rule results do not carry
            // over into the next row.
            double ourSaleOtherGoldPrice = 0, ourSaleNowOtherFeePrice = 0, feeOtherPrice = 0, feePriceUnit = 2;
            string feeMemo = "";
            bool isEffective = false;
            string memo;


            foreach (var item in stockEntityList)
            {
                resOwnStock = new ResProductStockList();
                CommonMethod.Mapper<ResProductStockList, StockEntity>(item, ref resOwnStock);
                // Takes the first product with the same GoodsNo. A stock item whose product
                // IsEmpty reports as empty is skipped and never reaches the output.
                product = productLists.Where(t => t.GoodsNo == item.GoodsNo).FirstOrDefault();
                if (!product.IsEmpty())
                {
                    // The sale fee and the per-gram other fee come from the stock item. The
                    // accessory fee adds the product's AccessoryFeePrice to its OtherFeePrice.
                    salePrice = item.SaleFeePrice.ToDouble();
                    wholesalerWeight = item.SaleOtherFeePrice.ToDouble();
                    factoryWeight = product.OtherFeePrice.ToDouble();//厂商收购价
                    AccessoryFeePrice = product.AccessoryFeePrice.ToDouble() + factoryWeight;
                    // Picks the base price key from the price mechanism, with BaseAU as the
                    // default. For example, PT950 or PT950B uses BasePT, PT999 uses BasePT999 and
                    // AU750 uses AU750; the mechanism ids differ, so at most one override applies.
                    baseSaleeGoldPrice = GetBasePrice(winGoldPriceList, "BaseAU");
                    if (product?.PriceMechanismId == EnumPriceMechanism.PriceMechanismPT950 || product?.PriceMechanismId == EnumPriceMechanism.PriceMechanismPT950B)
                    { baseSaleeGoldPrice = GetBasePrice(winGoldPriceList, "BasePT"); }
                    if (product.PriceMechanismId == EnumPriceMechanism.PriceMechanismPT999)
                    { baseSaleeGoldPrice = GetBasePrice(winGoldPriceList, "BasePT999"); }
                    if (product.PriceMechanismId == EnumPriceMechanism.AU750PriceMechanism)
                    { baseSaleeGoldPrice = GetBasePrice(winGoldPriceList, "AU750"); }

                    goldPrice = baseSaleeGoldPrice;
                    costPrice = 0;


                    // Products whose mechanism maps to the ZP gold type mark take their product
                    // SellPrice as cost directly. All others get a cost from GetPrice, which
                    // receives salePrice by ref, so any adjusted value is what
                    // AnalyzeAddPriceModel sees afterwards.
                    if (product != null && ConvertMethod.GetPriceMechanismMark(product.PriceMechanismId.ToUpper()) == (int)EnumGoldTypeMark.GoldTypeIdZP)
                    {
                        costPrice = product.SellPrice;
                    }
                    else
                    {
                        costPrice = GetPrice(EnumPlusMark.PlusMarkIsWholesaler, product.MinGoldWeight, ref salePrice, wholesalerWeight, goldPrice, product.PriceMechanismId, product.SellPrice.ToDouble(), AccessoryFeePrice, product.SaleFeePriceUnit.ToInt(), product.SaleOtherFeePriceUnit.ToInt());
                    }

                    // The category id is upper-cased before the compare. The TZJT category looks
                    // up its rule by mechanism and category only, with an empty gold type, while
                    // every other category uses mechanism plus GoldTypeId.
                    if(product.CategoryItemId.ToUpper() == EnumCategoryItemId.CategoryItemIdTZJT)
                    {
                        comparePriceAddId = GetClientAddPriceId(product.PriceMechanismId, "", EnumCategoryItemId.CategoryItemIdTZJT);
                    }
                    else
                    {
                        comparePriceAddId = GetClientAddPriceId(product.PriceMechanismId, product.GoldTypeId);
                    }
                    if (!comparePriceAddId.IsEmpty())
                    {
                        // The first rule with that PriceAddId, or null if the client has none. The
                        // null-conditional checks below cover the null case.
                        customerAddPrice = ClientAddPriceList.FirstOrDefault(t => t.PriceAddId == comparePriceAddId);
                        // Products shown by id are left out entirely when the client's rule prices
                        // by weight or is the no-weight category.
                        if (product.StockShowModel == (int)StockShowModelEnume.StockShowModelById)
                        {
                            
                            if (customerAddPrice?.AddPriceCategory == (int)ClientAddPriceCategory.AddPriceCategoryByWeightPrice) continue;
                            if (customerAddPrice?.AddPriceCategory == (int)ClientAddPriceCategory.AddPriceCategoryByNoWeightPrice) continue;
                        }
                        ourSaleOtherGoldPrice = 0;
                        ourSaleNowOtherFeePrice = 0;
                        feeOtherPrice = 0;
                        feePriceUnit = (int)EnumFeePriceUnit.FeePriceUnitWeiKuanChenBen;
                        feeMemo = "";
                        isEffective = false;
                        // AnalyzeAddPriceModel fills the per-gram fee, its unit, the fee label and
                        // isEffective. Only an effective rule lets the item go on to be priced.
                        AnalyzeAddPriceModel(ClientAddPriceList, comparePriceAddId, costPrice, salePrice, wholesalerWeight, ref ourSaleOtherGoldPrice, ref ourSaleNowOtherFeePrice, ref feePriceUnit, ref feeMemo, ref isEffective, 0);
                        if (isEffective)
                        {
                            // Zeroing the accessory fee for by-id products does not reach later
                            // items, because AccessoryFeePrice is recomputed at the top of each
                            // iteration.
                            if (product.StockShowModel == (int)StockShowModelEnume.StockShowModelById)
                            { AccessoryFeePrice = 0; }
                            // goldPrice is passed both as a value and by ref, so whatever
                            // GetMallSellPrice writes back is stored as the row's GoldPrice.
                            // feeOtherPrice likewise comes back as the per-piece accessory fee
                            // used in the memo.
                            var ourSellPrice = GetMallSellPrice(item.GoldWeight.ToDouble(), ourSaleNowOtherFeePrice, AccessoryFeePrice, goldPrice, costPrice, feePriceUnit, ref goldPrice, ref feeOtherPrice, customerAddPrice);
                            // A sell price of zero, or one not above cost, drops the item. Only
                            // items that give a positive margin reach the output.
                            if (ourSellPrice != 0 && costPrice<ourSellPrice)
                            {
                                if (isEffective)
                                {
                                    ShopSearchSetting searchSetting = customerAddPrice?.ShopSearchSetting;
                                    memo = "";
                                    // RealGoldWeight keeps the true weight so the checks below can
                                    // still use it after GoldWeight may be zeroed.
                                    resOwnStock.RealGoldWeight = item.GoldWeight.ToDouble();
                                    // Decides when the weight is hidden. For example, a no-weight
                                    // rule with GroupGoldWeight 5 hides a 4g piece. It also hides
                                    // a 6g piece when the shop setting says NotShowGoldWeight, and
                                    // any zero-weight piece is hidden; otherwise the grams go into
                                    // the memo.
                                    if ((customerAddPrice != null && customerAddPrice.AddPriceCategory == (int)ClientAddPriceCategory.AddPriceCategoryByWeightPrice ||
                                         customerAddPrice != null && customerAddPrice.AddPriceCategory == (int)ClientAddPriceCategory.AddPriceCategoryByPrice) && searchSetting?.GoldWeightShopMark == (int)GoldWeightShopMark.NotShowGoldWeight ||
                                        (customerAddPrice != null && (customerAddPrice.AddPriceCategory == (int)ClientAddPriceCategory.AddPriceCategoryByNoWeightPrice && (resOwnStock.RealGoldWeight <= customerAddPrice.GroupGoldWeight ||
                                                                                                                      resOwnStock.RealGoldWeight > customerAddPrice.GroupGoldWeight && searchSetting?.GoldWeightShopMark == (int)GoldWeightShopMark.NotShowGoldWeight)))
                                        || resOwnStock.RealGoldWeight == 0)
                                    {
                                        resOwnStock.GoldWeight = 0;
                                    }
                                    else
                                    {
                                        memo += $" 金重：{item.GoldWeight}g";
                                    }
                                    // The inner number is appended only when present.
                                    memo += item.InnerNumber.IsEmpty() ? "" : $"，NO编号：{item.InnerNumber}";
                                    // Compares against resOwnStock.GoldWeight, which the hide step
                                    // may already have set to 0. A hidden weight therefore never
                                    // shows the per-gram fee under a no-weight rule.
                                    if ((customerAddPrice != null && customerAddPrice.AddPriceCategory == (int)ClientAddPriceCategory.AddPriceCategoryByWeightPrice) ||
                                        (customerAddPrice != null && customerAddPrice.AddPriceCategory == (int)ClientAddPriceCategory.AddPriceCategoryByNoWeightPrice && customerAddPrice.GroupGoldWeight < resOwnStock.GoldWeight))
                                    {

                                        memo += $"，{feeMemo}：￥{ourSaleNowOtherFeePrice}/g";
                                        if (feeOtherPrice > 0)
                                        {
                                            memo += $"，配件费：￥{feeOtherPrice}/件";
                                        }
                                    }
                                    else
                                    {
                                        // Rows without a per-gram fee in the memo have the fee
                                        // cleared.
                                        ourSaleNowOtherFeePrice = 0;
                                    }

                                    // Fixed-price mark: price-category rules with hidden weight,
                                    // or no-weight rules at or under the group weight. For
                                    // example, 4g with GroupGoldWeight 5 gets the mark.
                                    if (customerAddPrice != null && customerAddPrice.AddPriceCategory == (int)ClientAddPriceCategory.AddPriceCategoryByPrice && searchSetting?.GoldWeightShopMark == (int)GoldWeightShopMark.NotShowGoldWeight ||
                                        (customerAddPrice != null && customerAddPrice.AddPriceCategory == (int)ClientAddPriceCategory.AddPriceCategoryByNoWeightPrice && resOwnStock.RealGoldWeight <= customerAddPrice.GroupGoldWeight))
                                    {
                                        memo += "，一口价";
                                    }
                                    resOwnStock.StatusMark = item.StatusMark.ToInt();
                                    resOwnStock.CategoryName = item.CategoryName;
                                    resOwnStock.MainStoneName = item.MainStoneName;
                                    resOwnStock.GoldTypeName = item.GoldTypeName;
                                    resOwnStock.ExpansionMark = item.ExpansionMark;
                                    // The memo is appended to the GoodsParameters copied over from
                                    // the stock entity by the mapper.
                                    resOwnStock.GoodsParameters = resOwnStock.GoodsParameters + memo;
                                    resOwnStock.CostPrice = costPrice;
                                    resOwnStock.GoldPrice = goldPrice;
                                    resOwnStock.SellPrice = ourSellPrice;
                                    resOwnStock.AccessoryFeePrice = feeOtherPrice;
                                    resOwnStock.AccessoryFeePrice = AccessoryFeePrice;
                                    resOwnStock.PriceMechanismId = product.PriceMechanismId;
                                    resOwnStock.GoldTypeId = product.GoldTypeId;
                                    resOwnStock.MainStoneMark = product.MainStoneMark.ToInt();
                                    // The special mark is derived from both the mechanism and the
                                    // product's own SpecialMark.
                                    resOwnStock.SpecialMark = ConvertMethod.GetSpecialMark(product.PriceMechanismId, product.SpecialMark);
                                    resOwnStockList.Add(resOwnStock);
                                }
                            }
                        }
                    }
                }
            }

            // Second pass: by-id products are priced from the first cart entry whose GoodsId
            // equals the ProductId. This only runs when a cart list was supplied.
            foreach (var productItem in productLists)
            {
                if (productItem.StockShowModel == (int)StockShowModelEnume.StockShowModelById && resCartLists != null)
                {
                    var cartModel = resCartLists.FirstOrDefault(t => t.GoodsId == productItem.ProductId);
                    if (cartModel != null)
                    {
                        ResProductStockList hasCartModel = new ResProductStockList();
                        // The cart entry, not a stock entity, supplies the mapped fields, the
                        // fees, the weight and the cost.
                        CommonMethod.Mapper<ResProductStockList, ResPlusCartList>(cartModel, ref hasCartModel);
                        salePrice = cartModel.SaleFeePrice.ToDouble();
                        wholesalerWeight = cartModel.SaleOtherFeePrice.ToDouble();
                        factoryWeight = productItem.OtherFeePrice.ToDouble();//厂商收购价
                        AccessoryFeePrice = productItem.AccessoryFeePrice.ToDouble() + factoryWeight;
                        baseSaleeGoldPrice = GetBasePrice(winGoldPriceList, "BaseAU");
                        if (productItem?.PriceMechanismId == EnumPriceMechanism.PriceMechanismPT950 || productItem?.PriceMechanismId == EnumPriceMechanism.PriceMechanismPT950B)
                        { baseSaleeGoldPrice = GetBasePrice(winGoldPriceList, "BasePT"); }
                        if (productItem.PriceMechanismId == EnumPriceMechanism.PriceMechanismPT999)
                        { baseSaleeGoldPrice = GetBasePrice(winGoldPriceList, "BasePT999"); }
                        if (productItem.PriceMechanismId == EnumPriceMechanism.AU750PriceMechanism)
                        { baseSaleeGoldPrice = GetBasePrice(winGoldPriceList, "AU750"); }

                        goldPrice = baseSaleeGoldPrice;
                        costPrice = cartModel?.CostPrice ?? 0;
                        if (!cartModel.CostPrice.IsEmpty())
                        {
                            costPrice = cartModel.CostPrice;
                        }
                        if (productItem.CategoryItemId.ToUpper() == EnumCategoryItemId.CategoryItemIdTZJT)
                        {
                            comparePriceAddId = GetClientAddPriceId(productItem?.PriceMechanismId, "", EnumCategoryItemId.CategoryItemIdTZJT);
                        }
                        else
                        {
                            comparePriceAddId = GetClientAddPriceId(productItem?.PriceMechanismId, productItem?.GoldTypeId);
                        }
                        if (!comparePriceAddId.IsEmpty())
                        {
                            customerAddPrice = ClientAddPriceList.FirstOrDefault(t => t.PriceAddId == comparePriceAddId);

                            ourSaleOtherGoldPrice = 0;
                            ourSaleNowOtherFeePrice = 0;
                            feeOtherPrice = 0;
                            feePriceUnit = (int)EnumFeePriceUnit.FeePriceUnitWeiKuanChenBen;
                            feeMemo = "";
                            isEffective = false;
                            // This check always holds here because of the outer filter, so any
                            // weight-priced or no-weight rule skips the product.
                            if (productItem.StockShowModel == (int)StockShowModelEnume.StockShowModelById)
                            {
                                //非上架规则情况按ID且是金重固定件则不上架
                                if (customerAddPrice?.AddPriceCategory == (int)ClientAddPriceCategory.AddPriceCategoryByWeightPrice) continue;
                                //非上架规则情况连尾数固定价格不上架
                                if (customerAddPrice?.AddPriceCategory == (int)ClientAddPriceCategory.AddPriceCategoryByNoWeightPrice) continue;
                            }
                            // The same rule analysis as the stock pass, fed with the cart's fees
                            // and cost.
                            AnalyzeAddPriceModel(ClientAddPriceList, comparePriceAddId, costPrice, salePrice, wholesalerWeight, ref ourSaleOtherGoldPrice, ref ourSaleNowOtherFeePrice, ref feePriceUnit, ref feeMemo, ref isEffective, 0);
                            if (isEffective)
                            {

                                // This condition also always holds here, so cart rows are priced
                                // with an accessory fee of 0.
                                if (productItem.StockShowModel == (int)StockShowModelEnume.StockShowModelById)
                                { AccessoryFeePrice = 0; }
                                //加价率之后的价格
                                var ourSellPrice = GetMallSellPrice(cartModel?.GoldWeight ?? 0, ourSaleNowOtherFeePrice, AccessoryFeePrice, goldPrice, costPrice, feePriceUnit, ref goldPrice, ref feeOtherPrice, customerAddPrice);
                                // The same margin check as the stock pass: the sell price must be
                                // nonzero and above the cart cost.
                                if (ourSellPrice != 0 && costPrice < ourSellPrice)
                                {
                                    if (isEffective)
                                    {
                                        ShopSearchSetting searchSetting = customerAddPrice?.ShopSearchSetting;
                                        memo = "";
                                        // The hide rules match the stock pass but read
                                        // cartModel.GoldWeight. Unlike the first loop, the fee and
                                        // fixed-price checks below still see the true weight after
                                        // hasCartModel.GoldWeight is zeroed.
                                        if ((customerAddPrice != null && customerAddPrice.AddPriceCategory == (int)ClientAddPriceCategory.AddPriceCategoryByWeightPrice ||
                                             customerAddPrice != null && customerAddPrice.AddPriceCategory == (int)ClientAddPriceCategory.AddPriceCategoryByPrice) && searchSetting?.GoldWeightShopMark == (int)GoldWeightShopMark.NotShowGoldWeight ||
                                            (customerAddPrice != null && customerAddPrice.AddPriceCategory == (int)ClientAddPriceCategory.AddPriceCategoryByNoWeightPrice && (cartModel?.GoldWeight <= customerAddPrice.GroupGoldWeight ||
                                                                                                                      cartModel?.GoldWeight > customerAddPrice.GroupGoldWeight && searchSetting?.GoldWeightShopMark == (int)GoldWeightShopMark.NotShowGoldWeight)) ||
                                            cartModel?.GoldWeight == 0)
                                        {
                                            hasCartModel.GoldWeight = 0;
                                        }
                                        else
                                        {
                                            memo += $" ，金重：{cartModel?.GoldWeight}g，";
                                        }
                                        if (customerAddPrice != null && customerAddPrice.AddPriceCategory == (int)ClientAddPriceCategory.AddPriceCategoryByWeightPrice ||
                                            customerAddPrice != null && customerAddPrice.AddPriceCategory == (int)ClientAddPriceCategory.AddPriceCategoryByNoWeightPrice && customerAddPrice.GroupGoldWeight < (cartModel?.GoldWeight))
                                        {
                                            memo += $"，{feeMemo}：￥{ourSaleNowOtherFeePrice}/g";
                                            if (feeOtherPrice > 0)
                                            {
                                                memo += $"，配件费：￥{feeOtherPrice}/件";
                                            }
                                        }
                                        else
                                        {
                                            ourSaleNowOtherFeePrice = 0;
                                        }

                                        if (customerAddPrice != null && customerAddPrice.AddPriceCategory == (int)ClientAddPriceCategory.AddPriceCategoryByPrice && searchSetting?.GoldWeightShopMark == (int)GoldWeightShopMark.NotShowGoldWeight ||
                                            (customerAddPrice != null && customerAddPrice.AddPriceCategory == (int)ClientAddPriceCategory.AddPriceCategoryByNoWeightPrice && cartModel?.GoldWeight <= customerAddPrice.GroupGoldWeight))
                                        {
                                            memo += "，一口价";
                                        }
                                        hasCartModel.GoodsParameters = hasCartModel.GoodsParameters + memo;
                                        hasCartModel.CostPrice = costPrice;
                                        hasCartModel.GoldPrice = goldPrice;
                                        hasCartModel.SellPrice = ourSellPrice;
                                        // Cart rows store the final per-gram fee, which is 0 when
                                        // the fee was cleared above.
                                        hasCartModel.SaleOtherFeePrice = ourSaleNowOtherFeePrice;
                                        hasCartModel.PriceMechanismId = productItem.PriceMechanismId;
                                        hasCartModel.GoldTypeId = productItem.GoldTypeId;
                                        hasCartModel.SpecialMark = ConvertMethod.GetSpecialMark(productItem.PriceMechanismId, productItem.SpecialMark);
                                        resOwnStockList.Add(hasCartModel);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // The stock rows are followed by the cart rows, all priced for this client's rules.
            return resOwnStockList;
        }
    }
}
