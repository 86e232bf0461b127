/*
 * Builds the list of stock entries shown to a customer, each with a computed selling price and a
 * text of goods parameters. Two passes fill one result list: the first walks the warehouse stock
 * records and matches each to its product, and the second adds entries from cart rows for products
 * whose StockShowModel is 1. Both passes share one pipeline: pick a base metal price by price
 * mechanism, find the customer's add-price rule id, let AnalyzeAddPriceModel decide whether the
 * rule applies, price the item with GetMallSellPrice, then build the display text. Entries are
 * dropped whenever a rule is missing, a price is zero or the price does not exceed cost.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Util;
using Learun.Util.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using evrador_Client_References.ICyteVexDataApiServiceReference;
using ResWinCartList = zbs_Client_References.ICyteVexOrderApiServiceReference.ResWinCartList;
using ResWinProductStockList = zbs_Client_References.ICyteVexDataApiServiceReference.ResWinProductStockList;
using StockExpandModel = zbs_Client_References.ICyteVexDataApiServiceReference.StockExpandModel;

namespace TALBEREN.Application.ToolWcfService
{
    public static partial class OwnDataConvert
    {
        /// <summary>
        /// Returns the priced entries in two runs: stock-record entries in stockEntityList order,
        /// then cart entries in productLists order. The optional arguments may be null. A null
        /// resWinCarts skips the second pass. A null expendModel turns off the title replacement. A
        /// null limitProducts means no product counts as limited.
        /// </summary>
        public static List<ResProductStockList> ResProductStockList(List<ResWinProductStockList> stockEntityList,
            List<ResProductList> productLists, List<ResGetGoldPrice> winGoldPriceList, List<ClientAddPriceModel> ClientAddPriceList, ClientCustomerMainEntity customer, List<ResWinCartList> resWinCarts = null, SearchExpendModel expendModel = null, List<LimitProductsEntity> limitProducts = null)
        {
           
            // Collects the priced entries. Nothing is removed once added, so each skip in the
            // loops below simply leaves an item out.
            List<ResProductStockList> stockList = new List<ResProductStockList>();
            // Shared by both loops and reassigned per item. The TZJT test and its negation are
            // complementary, so every item that reaches them sets a fresh id before it is checked.
            var comparePriceAddId = string.Empty;
            foreach (var item in stockEntityList)
            {
                ResProductStockList stockItem = new ResProductStockList();
                // Copies the matching fields of the stock record into the new entry. The pricing
                // and text fields are overwritten or appended to further down.
                CommonMethod.Mapper(item, ref stockItem);

                // Takes the first product with the same ProductId. Stock records with no matching
                // product fall through the if and are never added.
                var product = productLists.Where(t => t.ProductId == item.ProductId).FirstOrDefault();
                if (!product.IsEmpty())
                {
                   
                    // The replacement runs only when the caller asked for it and the product is
                    // flagged. It changes the product's Title as well as the mapped parameters
                    // text, so the title set just below already carries the shorter wording.
                    if (expendModel?.Four9ToThree9Mark == true && product.Four9ToThree9Mark == 1)
                    {
                        product.Title = product.Title.Replace("足金999.9", "足金999");
                        stockItem.GoodsParameters = stockItem?.GoodsParameters?.Replace("足金999.9", "足金999");
                    }

                    stockItem.Four9ToThree9Mark = product.Four9ToThree9Mark;
                    stockItem.Title = $"{product.Title} ";
                    //分批加价
                    double cushTotal = item.SaleFeePrice.ToDouble();
                    double othSaleFeePrice = item.SaleOtherFeePrice.ToDouble();
                    double otherFeePrice = product.OtherFeePrice.ToDouble();
                    double costPrice = product.AccessoryFeePrice.ToDouble() + otherFeePrice;
                    //金价
                    var goldPrice = GetBasePrice(winGoldPriceList, "BaseAU");
                    // The base gold price is the default. The PT950 and PT950B, PT999 and AU750
                    // mechanisms each replace it with their own metal price from the same gold
                    // price list.
                    if (product?.PriceMechanismId == EnumPriceMechanism.PriceMechanismPT950 || product?.PriceMechanismId == EnumPriceMechanism.PriceMechanismPT950B)
                    {
                        goldPrice = GetBasePrice(winGoldPriceList, "BasePT");
                    }
                    if (product.PriceMechanismId == EnumPriceMechanism.PriceMechanismPT999)
                    {
                        goldPrice = GetBasePrice(winGoldPriceList, "BasePT999");
                    }
                    if (product.PriceMechanismId == EnumPriceMechanism.AU750PriceMechanism)
                    {
                        goldPrice = GetBasePrice(winGoldPriceList, "AU750");
                    }

                    // The cost that the sell price is compared with has three possible sources,
                    // and later ones win. It starts as the stock record's CostPrice, then becomes
                    // the product's SellPrice when the mechanism mark is 1, then becomes the
                    // expand model's SalePrice for main-stone products that carry one.
                    double costed = item.CostPrice;
                    if (product != null && ConvertMethod.GetPriceMechanismMark(product.PriceMechanismId.ToUpper()) == 1)
                    {
                        costed = product.SellPrice;
                    }
                    // Stays null unless the main-stone branch below sets it. Later, null selects
                    // the plain gold-weight text and non-null selects the stone description text.
                    StockExpandModel stockExpand = null;
                    stockItem.ProductId = product.ProductId;
                    if (product.MainStoneMark == 1 && item.ExpandModel.IsNotEmpty())
                    {
                        stockExpand = item.ExpandModel;
                        costed = stockExpand.SalePrice.ToDouble();
                    }

                    //分类加价，如果是镶嵌类
                    if (product?.CategoryItemId.ToUpper() == EnumCategoryItemId.CategoryItemIdTZJT)
                    {
                        // Items in the TZJT category look up their rule by category with an empty
                        // gold type. All other items look it up by gold type alone.
                        comparePriceAddId = GetClientAddPriceId(product.PriceMechanismId, "", EnumCategoryItemId.CategoryItemIdTZJT);
                    }
                    if (product?.CategoryItemId.ToUpper() != EnumCategoryItemId.CategoryItemIdTZJT)
                    {
                        //按成色加价
                        comparePriceAddId = GetClientAddPriceId(product.PriceMechanismId, product?.GoldTypeId);
                    }

                    //如果找不到，跳过
                    if (comparePriceAddId.IsEmpty())
                    {
                        continue;
                    }
                    // Can be null if no rule in the customer list has this id. The
                    // null-conditional checks below then evaluate to false instead of throwing.
                    var addPriceModel = ClientAddPriceList.Where(t => t.PriceAddId == comparePriceAddId).FirstOrDefault();
                    //如果找到的话，是否展示商家库存
                    if (product.StockShowModel == 1)
                    {
                        //如果是金重加价 必须遵守 商城库存加价
                        if (addPriceModel?.AddPriceCategory == 3) continue;

                        //如果是款号加价 必须遵守商城库存加价
                        if (addPriceModel?.AddPriceCategory == 1) continue;
                    }

                    //前端不需要，但是为了保障价格准确性。
                    //重新匹配其他费
                    //如果客户配置了其他费自定义为0，则不加
                    double otherFee = 0;
                    // Defaults used before AnalyzeAddPriceModel fills them in by ref.
                    // minGoldWeight starts at 2 and baseGoldPrice starts at the chosen metal
                    // price.
                    double otherFeeSaleTotal = 0;
                    double accessoryFee = 0;
                    double baseGoldPrice = goldPrice;
                    double minGoldWeight = 2;
                    string discript = "";
                    bool needAnalyzeAdd = false;
                    // Decides through the ref flag whether the rule applies, and fills in the
                    // per-gram fee total, the minimum gold weight and the fee label. The last
                    // argument here is the item's own gold weight.
                    AnalyzeAddPriceModel(ClientAddPriceList, comparePriceAddId, costed, cushTotal, othSaleFeePrice, ref otherFee, ref otherFeeSaleTotal, ref minGoldWeight, ref discript, ref needAnalyzeAdd, item.GoldWeight);

                    //符合条件
                    if (needAnalyzeAdd)
                    {
                        // For merchant stock the product's accessory and other fees are left out
                        // of the price. Such items have already been narrowed to rule categories
                        // other than 1 and 3.
                        if (product.StockShowModel == 1)
                        {
                            //商家库存需要遵守商家加价
                            costPrice = 0;
                        }
                        
                        // Computes the selling price. It can also change baseGoldPrice and
                        // accessoryFee by ref, and both are written to the entry afterwards.
                        double price = GetMallSellPrice(item.GoldWeight, otherFeeSaleTotal, costPrice, baseGoldPrice, costed, minGoldWeight, ref baseGoldPrice, ref accessoryFee, addPriceModel);
                        // A zero price drops the item silently.
                        if (price != 0)
                        {
                            //卖价和成本价相等，则不在平台展示
                            if (costed >= price)
                            {
                                continue;
                            }

                            if (needAnalyzeAdd)
                            {
                                // Without stone data, the text is built by appending weight,
                                // number, fee and fixed-price notes to the mapped parameters.
                                if (stockExpand.IsEmpty())
                                {
                                    // A product on the limit list always has its weight hidden,
                                    // gets no fee note and is marked as fixed price.
                                    var limitProductExists = limitProducts?.Any(n => n.DataId == product.ProductId) == true;
                                    var shopSearchSetting = addPriceModel?.ShopSearchSetting;
                                    var goldWeightGrupShopParams = "";
                                    // The && operators bind before ||. Weight is hidden for
                                    // category 1 or 2 when the shop setting turns weight display
                                    // off. For category 3 it is hidden when the weight is at or
                                    // under GroupGoldWeight, or above it with display off. It is
                                    // also hidden for zero weight or a limited product.
                                    if ((addPriceModel?.AddPriceCategory == 1 || addPriceModel?.AddPriceCategory == 2) && shopSearchSetting?.GoldWeightShopMark == 0
                                        || addPriceModel?.AddPriceCategory == 3 && item.GoldWeight <= addPriceModel.GroupGoldWeight
                                        || addPriceModel?.AddPriceCategory == 3 && item.GoldWeight > addPriceModel.GroupGoldWeight && shopSearchSetting?.GoldWeightShopMark == 0
                                        || item.GoldWeight == 0 || limitProductExists)
                                    {
                                        // Zeroing the entry's weight also affects the fee test
                                        // below, because that test compares GroupGoldWeight with
                                        // this entry value rather than the record's.
                                        stockItem.GoldWeight = 0;
                                    }
                                    else
                                    {
                                        // For example, with category 3, GroupGoldWeight 5, a
                                        // weight of 8 and weight display on, this appends the 8g
                                        // weight. The fee test below then sees 5 < 8.
                                        goldWeightGrupShopParams += $" ，金重：{item.GoldWeight}g";
                                    }
                                    goldWeightGrupShopParams += item.InnerNumber.IsEmpty() ? "" : $"，NO编号：{item.InnerNumber}";

                                    // Fees are shown for category 1, or for category 3 above the
                                    // group weight, when the fee mark is 1 and the product is not
                                    // limited. In the earlier example with a weight of 4, the
                                    // weight was zeroed, so 5 < 0 fails and this falls to the else
                                    // branch.
                                    if ((addPriceModel?.AddPriceCategory == 1 || addPriceModel?.AddPriceCategory == 3 && addPriceModel.GroupGoldWeight < stockItem.GoldWeight)
                                        && shopSearchSetting?.FeePriceMark == 1 && !limitProductExists)
                                    {
                                        goldWeightGrupShopParams += $"，{discript}：￥{otherFeeSaleTotal}/g";
                                        if (accessoryFee > 0)
                                        {
                                            goldWeightGrupShopParams += $"，配件费：￥{accessoryFee}/件";
                                        }
                                    }
                                    else
                                    {
                                        // Clearing the fees here keeps the stored
                                        // SaleOtherFeePrice and AccessoryFeePrice in line with the
                                        // text, which shows no fees in this case.
                                        otherFeeSaleTotal = 0;
                                        accessoryFee = 0;
                                    }

                                    // Marks a fixed price for category 2 with weight display off,
                                    // for category 3 at or under the group weight, or for any
                                    // limited product. The earlier weight-4 example ends here with
                                    // the fixed-price note.
                                    if (addPriceModel?.AddPriceCategory == 2 && shopSearchSetting?.GoldWeightShopMark == 0
                                        || addPriceModel?.AddPriceCategory == 3 && item.GoldWeight <= addPriceModel.GroupGoldWeight
                                        || limitProductExists)
                                    {
                                        goldWeightGrupShopParams += "，一口价";
                                    }
                                    stockItem.GoodsParameters += goldWeightGrupShopParams;
                                }
                                else
                                {
                                    // Stone-set items replace the mapped parameters entirely with
                                    // a multi-line description: style number, gold type, category,
                                    // optional barcode, then weight, stone, size and certificate
                                    // pieces joined through CommonHelper.SplicingLastChar.
                                    stockItem.GoodsParameters = $"款号({product.GoodsNo})" + product.GoldTypeName + product.CategoryName + (item.Barcode.IsNotEmpty() ? $"(条码{item.Barcode})" : string.Empty)
                                    + CommonHelper.SplicingLastChar("\n", CommonHelper.SplicingLastChar(CommonHelper.SplicingLastChar("金重：", stockExpand.StockGoldWeight.ToString()), "g ") + CommonHelper.SplicingLastChar(CommonHelper.SplicingLastChar("总重：", stockExpand.StockTotalWeight), "g"))
                                    + CommonHelper.SplicingLastChar("\n", CommonHelper.SplicingLastChar("主石：", CommonHelper.SplicingLastChar(CommonHelper.SplicingLastChar(stockExpand.MSWeight, "ct"), CommonHelper.SplicingLastChar("/", stockExpand.MSNums) + " ") + CommonHelper.SplicingLastChar(stockExpand.MSColor, "色 ")) + CommonHelper.SplicingLastChar(stockExpand.MSClea, "净度"))
                                    + CommonHelper.SplicingLastChar("\n", CommonHelper.SplicingLastChar("副石：", CommonHelper.SplicingLastChar(CommonHelper.SplicingLastChar(stockExpand.FSWeight, "ct"), CommonHelper.SplicingLastChar("/", stockExpand.FSNums))) ?? "")
                                    + CommonHelper.SplicingLastChar("\n", CommonHelper.SplicingLastChar("尺寸：", CommonHelper.SplicingLastChar(stockExpand.StockSize, "# ")) ?? "")
                                    + CommonHelper.SplicingLastChar("证书号：", stockExpand.CertificateNo);
                                }

                                // Writes the computed figures and product identifiers back to the
                                // entry. The entry is added only after every skip check has
                                // passed.
                                stockItem.CostPrice = costed;
                                stockItem.GoldPrice = baseGoldPrice;
                                stockItem.SellPrice = price;
                                stockItem.SaleOtherFeePrice = otherFeeSaleTotal;
                                stockItem.AccessoryFeePrice = accessoryFee;
                                stockItem.PriceMechanismId = product.PriceMechanismId;
                                stockItem.GoldTypeId = product.GoldTypeId;
                                stockItem.MainStoneMark = product.MainStoneMark.ToInt();
                                stockItem.SpecialMark = ConvertMethod.GetSpecialMark(product.PriceMechanismId, product.SpecialMark);
                                stockList.Add(stockItem);
                            }
                            
                        }
                    }
                }
            }
            // The second pass prices cart rows. It runs per product, and only for merchant-stock
            // products when cart rows were passed in.
            foreach (var product in productLists)
            {
                if (product.StockShowModel == 1 && resWinCarts != null)
                {
                    // Only the first cart row with this product's id is used. Products with no
                    // such row add nothing.
                    ResWinCartList resWinCartList = resWinCarts.FirstOrDefault(t => t.GoodsId == product.ProductId);
                    if (resWinCartList is not null)
                    {
                        ResProductStockList stockItem = new ResProductStockList();
                        CommonMethod.Mapper(resWinCartList, ref stockItem);
                        stockItem.ProductId = product.ProductId;
                        stockItem.Four9ToThree9Mark = product.Four9ToThree9Mark;
                        stockItem.Title = $"{product.Title} ";

                        //分批加价
                        double cushTotal = resWinCartList.SaleFeePrice.ToDouble();
                        double othSaleFeePrice = resWinCartList.SaleOtherFeePrice.ToDouble();
                        double otherFeePrice = product.OtherFeePrice.ToDouble();
                        double costPrice = product.AccessoryFeePrice.ToDouble() + otherFeePrice;
                        //金价
                        var goldPrice = GetBasePrice(winGoldPriceList, "BaseAU");
                        if (product?.PriceMechanismId == EnumPriceMechanism.PriceMechanismPT950 || product?.PriceMechanismId == EnumPriceMechanism.PriceMechanismPT950B)
                        {
                            goldPrice = GetBasePrice(winGoldPriceList, "BasePT");
                        }
                        if (product.PriceMechanismId == EnumPriceMechanism.PriceMechanismPT999)
                        {
                            goldPrice = GetBasePrice(winGoldPriceList, "BasePT999");
                        }
                        if (product.PriceMechanismId == EnumPriceMechanism.AU750PriceMechanism)
                        {
                            goldPrice = GetBasePrice(winGoldPriceList, "AU750");
                        }
                        
                        var baseGoldPrice = goldPrice;
                        // Cost comes from the cart row alone. None of the first pass's overrides
                        // for SellPrice or stone data apply here.
                        var costed = resWinCartList?.CostPrice ?? 0d;
                        if (!resWinCartList.CostPrice.IsEmpty())
                        {
                            costed = resWinCartList.CostPrice;
                        }

                        //分类加价，如果是镶嵌类
                        if (product?.CategoryItemId.ToUpper() == EnumCategoryItemId.CategoryItemIdTZJT)
                        {
                            comparePriceAddId = GetClientAddPriceId(product.PriceMechanismId, "", EnumCategoryItemId.CategoryItemIdTZJT);
                        }
                        if (product?.CategoryItemId.ToUpper() != EnumCategoryItemId.CategoryItemIdTZJT)
                        {
                            //按成色加价
                            comparePriceAddId = GetClientAddPriceId(product.PriceMechanismId, product?.GoldTypeId);
                        }

                        //如果找不到，跳过
                        if (comparePriceAddId.IsEmpty())
                        {
                            continue;
                        }
                        var addPriceModel = ClientAddPriceList.Where(t => t.PriceAddId == comparePriceAddId).FirstOrDefault();
                        //如果找到的话，是否展示商家库存
                        if (product.StockShowModel == 1)
                        {
                            //如果是金重加价 必须遵守 商城库存加价
                            if (addPriceModel?.AddPriceCategory == 3) continue;

                            //如果是款号加价 必须遵守商城库存加价
                            if (addPriceModel?.AddPriceCategory == 1) continue;
                        }

                        //前端不需要，但是为了保障价格准确性。
                        //重新匹配其他费
                        //如果客户配置了其他费自定义为0，则不加
                        double otherFee = 0;
                        double otherFeeSaleTotal = 0;
                        double accessoryFee = 0;
                        double minGoldWeight = 2;
                        string discript = "";
                        bool needAnalyzeAdd = false;
                        // Unlike the first pass, the final argument is the product's MinGoldWeight
                        // rather than a record's gold weight.
                        AnalyzeAddPriceModel(ClientAddPriceList, comparePriceAddId, costed, cushTotal, othSaleFeePrice, ref otherFee, ref otherFeeSaleTotal, ref minGoldWeight, ref discript, ref needAnalyzeAdd, product.MinGoldWeight);

                        //符合条件
                        if (needAnalyzeAdd)
                        {
                            // Always true in this loop, so costPrice is always zeroed before
                            // pricing cart items.
                            if (product.StockShowModel == 1)
                            {
                                //商家库存需要遵守商家加价
                                costPrice = 0;
                            }

                            // A missing cart weight is priced as 0. The same zero-price and
                            // at-or-below-cost drops apply as in the first pass.
                            double price = GetMallSellPrice(resWinCartList?.GoldWeight ?? 0d, otherFeeSaleTotal, costPrice, baseGoldPrice, costed, minGoldWeight, ref baseGoldPrice, ref accessoryFee, addPriceModel);
                            if (price != 0)
                            {
                                //卖价和成本价相等，则不在平台展示
                                if (costed >= price)
                                {
                                    continue;
                                }

                                if (needAnalyzeAdd)
                                {
                                    var limitProductExists = limitProducts?.Any(n => n.DataId == product.ProductId) == true;
                                    var shopSearchSetting = addPriceModel?.ShopSearchSetting;
                                    var goldWeightGrupShopParams = "";
                                    // Same weight-hiding rules as the first pass, applied to the
                                    // cart row's weight. This pass never adds an inner-number note
                                    // and never builds a stone description.
                                    if ((addPriceModel?.AddPriceCategory == 1 || addPriceModel?.AddPriceCategory == 2) && shopSearchSetting?.GoldWeightShopMark == 0
                                        || addPriceModel?.AddPriceCategory == 3 && resWinCartList?.GoldWeight <= addPriceModel.GroupGoldWeight
                                        || addPriceModel?.AddPriceCategory == 3 && resWinCartList?.GoldWeight > addPriceModel.GroupGoldWeight && shopSearchSetting?.GoldWeightShopMark == 0
                                        || resWinCartList?.GoldWeight == 0 || limitProductExists)
                                    {
                                        stockItem.GoldWeight = 0;
                                    }
                                    else
                                    {
                                        goldWeightGrupShopParams += $" ，金重：{resWinCartList?.GoldWeight}g，";
                                    }

                                    if ((addPriceModel?.AddPriceCategory == 1 || addPriceModel?.AddPriceCategory == 3 && addPriceModel.GroupGoldWeight < stockItem.GoldWeight)
                                        && shopSearchSetting?.FeePriceMark == 1 && !limitProductExists)
                                    {
                                        goldWeightGrupShopParams += $"，{discript}：￥{otherFeeSaleTotal}/g";
                                        if (accessoryFee > 0)
                                        {
                                            goldWeightGrupShopParams += $"，配件费：￥{accessoryFee}/件";
                                        }
                                    }
                                    else
                                    {
                                        otherFeeSaleTotal = 0;
                                        accessoryFee = 0;
                                    }

                                    if (addPriceModel?.AddPriceCategory == 2 && shopSearchSetting?.GoldWeightShopMark == 0
                                        || addPriceModel?.AddPriceCategory == 3 && resWinCartList?.GoldWeight <= addPriceModel.GroupGoldWeight
                                        || limitProductExists)
                                    {
                                        goldWeightGrupShopParams += "，一口价";
                                    }

                                    // Here the title and parameters are shortened on the entry
                                    // itself, before the price text is appended, so the appended
                                    // fee and weight notes are left unchanged.
                                    if (expendModel?.Four9ToThree9Mark == true && product.Four9ToThree9Mark == 1)
                                    {
                                        stockItem.Title = stockItem.Title?.Replace("足金999.9", "足金999");
                                        stockItem.GoodsParameters = stockItem.GoodsParameters?.Replace("足金999.9", "足金999");
                                    }
                                    stockItem.GoodsParameters += goldWeightGrupShopParams;
                                    stockItem.CostPrice = costed;
                                    stockItem.GoldPrice = baseGoldPrice;
                                    stockItem.SellPrice = price;
                                    stockItem.SaleOtherFeePrice = otherFeeSaleTotal;
                                    stockItem.AccessoryFeePrice = accessoryFee;
                                    stockItem.PriceMechanismId = product.PriceMechanismId;
                                    stockItem.GoldTypeId = product.GoldTypeId;
                                    stockItem.MainStoneMark = product.MainStoneMark.ToInt();
                                    stockItem.SpecialMark = ConvertMethod.GetSpecialMark(product.PriceMechanismId, product.SpecialMark);
                                    stockList.Add(stockItem);
                                }

                            }
                        }
                    }
                }
            }
            // Entries from both passes come back together. Nothing removes a product that yields
            // an entry in both passes.
            return stockList;
        }
    }
}
