/*
 * Builds the product list returned to the client. For each product it picks a base metal price
 * from the gold price list by pricing mechanism, derives cost prices at the minimum and maximum
 * gold weight, and looks up the customer's add-price rule. Through AnalyzeAddPriceModel and
 * GetMallSellPrice it then computes mall sell prices before filling in fee strings, tags, the
 * cover image address and the order count. The input products are edited in place, and those same
 * objects are added to the output. A product appears in the result only when an add-price id is
 * found, that rule yields an add fee, and the mall price is non-zero and above the cost price; all
 * other products are dropped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Learun.Util;

using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using EnumPlusMark = TALBEREN.Application.ToolEntity.WisdomStoreWcfService.EnumPlusMark;

namespace TALBEREN.Application.ToolWcfService
{
    /// <summary>
    /// 转化后台数据为前端请求内容
    /// </summary>
    public static partial class OwnDataConvert
    {
        /// <summary>
        /// 批量转换成Boss商品(列表用)
        /// </summary>
        /// <returns></returns>
        public static List<TALBEREN.Application.ToolEntity.WisdomStoreWcfService.ResProductList> ResProductList(List<TALBEREN.Application.ToolEntity.WisdomStoreWcfService.ResProductList> Products, int Device, List<ResGetGoldPrice> winGoldPriceList, List<ClientAddPriceModel> ClientAddPriceList, Learun.Application.TwoDevelopment.TALBEREN_WisdomStore.ClientCustomerMainEntity customer, SearchExpendModel expendModel = null)
        {
            var resProductList = new List<TALBEREN.Application.ToolEntity.WisdomStoreWcfService.ResProductList>();
            // A null customer or a null mark gives 0.
            var PlusMark = (int)(customer?.PlusMark ?? 0);
            // Suffix appended to every cover image address, chosen once per call by device.
            var productImgURLHeader = OssImage.GetOssImageByDevice(Device);
            string comparePriceAddId = "";

            foreach (var product in Products)
            {
                // When the caller asks for it, flagged products have their title and tags
                // rewritten before any pricing; a null TagsStr stays null.
                if (expendModel != null && expendModel.Four9ToThree9Mark && product.Four9ToThree9Mark == 1)
                {
                    product.Title = product.Title.Replace("足金999.9", "足金999");
                    product.TagsStr = product.TagsStr?.Replace("999.9", "999");
                }
                if (PlusMark == (int)EnumPlusMark.PlusMarkPPS)
                {
                    Str.GetProductCode(customer.CustomerIntId ?? 0, product.ProductIntId);
                }
                // Base price defaults to the entry keyed BaseAU; the mechanism checks below
                // replace it with the BasePT, BasePT999 or AU750 entry, and a product matching
                // none of them keeps the BaseAU price.
                var basePrice = GetBasePrice(winGoldPriceList, "BaseAU");
                if (product.PriceMechanismId == EnumPriceMechanism.PriceMechanismPT950 || product.PriceMechanismId == EnumPriceMechanism.PriceMechanismPT950B)
                {
                    basePrice = GetBasePrice(winGoldPriceList, "BasePT");
                }
                if (product.PriceMechanismId == EnumPriceMechanism.PriceMechanismPT999)
                {
                    basePrice = GetBasePrice(winGoldPriceList, "BasePT999");
                }
                //AU750K黄金
                if (product.PriceMechanismId == EnumPriceMechanism.AU750PriceMechanism)
                {
                    basePrice = GetBasePrice(winGoldPriceList, "AU750");
                }
                var mockGoldPrice = basePrice;
                var mockSalePrice = Extensions.ToDouble(product.SaleFeePrice);
                var mockSaleOtherPrice = product.SaleOtherFeePrice.ToDouble();
                var otherPrice = product.OtherFeePrice.ToDouble();
                // Other fees are folded into the accessory amount, which is what both GetPrice and
                // GetMallSellPrice receive.
                var mockAccessoryPrice = product.AccessoryFeePrice.ToDouble() + otherPrice;

                var resProduct = new TALBEREN.Application.ToolEntity.WisdomStoreWcfService.ResProductList();
                // resProduct now refers to the input product object itself, so every write through
                // resProduct also changes what product reads afterwards.
                resProduct = product;
                resProduct.PriceMechanismMark = ConvertMethod.GetPriceMechanismMark(resProduct.PriceMechanismId);
                resProduct.PriceMechanismType = ConvertMethod.GetPriceMechanismType(resProduct.PriceMechanismId);
                var realCostPrice = product.CostPrice;

                var maxRealCostPrice = product.CostPrice;
                // Cost prices are recomputed at the minimum and maximum gold weight when no stored
                // cost exists, or when the mechanism mark is not 1 and a minimum weight is set;
                // otherwise both stay at the stored CostPrice.
                if (product.CostPrice == 0 || (resProduct.PriceMechanismMark != 1 && product.MinGoldWeight > 0))
                {
                    #region 计算起购量价格
                    realCostPrice = GetPrice(EnumPlusMark.SpecialCustomer, product.MinGoldWeight, ref mockSalePrice, mockSaleOtherPrice, mockGoldPrice, product.PriceMechanismId, product.SellPrice, mockAccessoryPrice, product.SaleFeePriceUnit.ToInt(), product.SaleOtherFeePriceUnit.ToInt());

                    // mockSalePrice is passed by ref, so any change the minimum-weight call makes
                    // to it is used by this maximum-weight call and by the later SaleFeePrice
                    // assignment.
                    maxRealCostPrice = GetPrice(EnumPlusMark.SpecialCustomer, product.MaxGoldWeight, ref mockSalePrice, mockSaleOtherPrice, mockGoldPrice, product.PriceMechanismId, product.SellPrice, mockAccessoryPrice, product.SaleFeePriceUnit.ToInt(), product.SaleOtherFeePriceUnit.ToInt());

                    #endregion 计算起购量价格
                }
                // Mark 1 products always show their SellPrice as cost, even after the
                // recalculation above, while the maximum cost keeps its own value.
                if (resProduct.PriceMechanismMark == 1)
                {
                    realCostPrice = product.SellPrice;
                }
                resProduct.CostPrice = realCostPrice;
                // Keeps the maximum no lower than the minimum, e.g. a minimum of 300 and a
                // computed maximum of 250 give MaxCostPrice 300.
                resProduct.MaxCostPrice = maxRealCostPrice < realCostPrice ? realCostPrice : maxRealCostPrice;

                #region 格式化金重输出
                // TZJT category products look up their add-price rule by mechanism and category;
                // all other products by mechanism and gold type.
                if (product.CategoryItemId.ToUpper() == EnumCategoryItemId.CategoryItemIdTZJT)
                {
                    comparePriceAddId = GetClientAddPriceId(product.PriceMechanismId, "", EnumCategoryItemId.CategoryItemIdTZJT);
                }
                else
                {
                    comparePriceAddId = GetClientAddPriceId(product.PriceMechanismId, product?.GoldTypeId, "");
                }
                // With no rule id the product is skipped and not added to the result.
                if (!comparePriceAddId.IsEmpty())
                {
                    // May be null when no rule carries this id; later checks use null-conditional
                    // access for that case.
                    var clientAddPriceModel = ClientAddPriceList.FirstOrDefault(t => t.PriceAddId == comparePriceAddId);

                    double addFee = 0;
                    double addOtherFee = 0;
                    double accessoryFee = 0;
                    // Defaults handed to AnalyzeAddPriceModel by ref; goldAddUnit stays 2 unless
                    // the rule analysis changes it.
                    double goldAddUnit = 2;
                    string fixMarkOut = "";
                    bool hasAddFee = false;

                    //库存详情单品不叠加金重加价
                    if (resProduct.StockShowModel == 1)
                    {
                        // For stock-detail items, rules of category 1 or 3 drop the product from
                        // the list altogether.
                        if (clientAddPriceModel?.AddPriceCategory == 3)
                        {
                            continue;
                        }
                        if (clientAddPriceModel?.AddPriceCategory == 1)
                        {
                            continue;
                        }
                    }
                    AnalyzeAddPriceModel(ClientAddPriceList, comparePriceAddId, realCostPrice, mockSalePrice, mockSaleOtherPrice, ref addFee, ref addOtherFee, ref goldAddUnit, ref fixMarkOut, ref hasAddFee, product.MinGoldWeight);
                    if (hasAddFee)
                    {
                        if (resProduct.StockShowModel == 1)
                        {
                            // Stock-detail items get no accessory amount in the mall price.
                            mockAccessoryPrice = 0;
                        }
                        //计算商城价格, 必须重新推导成本价
                        var sellPrice = GetMallSellPrice(product.MinGoldWeight,
                        addOtherFee, mockAccessoryPrice, mockGoldPrice,
                        realCostPrice, goldAddUnit, ref mockGoldPrice, ref accessoryFee, clientAddPriceModel);
                        // The minimum-weight call may update mockGoldPrice and accessoryFee by
                        // ref, so this maximum-weight call starts from those updated values.
                        var maxSellPrice = GetMallSellPrice(product.MaxGoldWeight,
                        addOtherFee, mockAccessoryPrice, mockGoldPrice,
                        maxRealCostPrice, goldAddUnit, ref mockGoldPrice, ref accessoryFee, clientAddPriceModel);

                        // Only a non-zero mall price above cost keeps the product, e.g. cost 500
                        // with a mall price of 520 passes, while 0 or 480 drops it.
                        if (sellPrice != 0 && realCostPrice < sellPrice)
                        {
                            if (hasAddFee)
                            {
                                var sHopSearchSetting = clientAddPriceModel?.ShopSearchSetting;
                                // Weights are cleared for display when the shop setting hides gold
                                // weight for rule categories 1 or 2, or, for category 3, when the
                                // maximum weight is within the group weight or the setting hides
                                // it.
                                if (((clientAddPriceModel?.AddPriceCategory == 1 || clientAddPriceModel?.AddPriceCategory == 2) && sHopSearchSetting?.GoldWeightShopMark == 0) || (clientAddPriceModel?.AddPriceCategory == 3 && (product?.MaxGoldWeight <= clientAddPriceModel.GroupGoldWeight || (product?.MaxGoldWeight > clientAddPriceModel.GroupGoldWeight && sHopSearchSetting?.GoldWeightShopMark == 0))))
                                {
                                    resProduct.MinGoldWeight = 0;
                                    resProduct.MaxGoldWeight = 0;
                                }
                                // A FeePriceMark of 0 hides the extra fee, which also causes the
                                // fee strings below to be rebuilt.
                                if (sHopSearchSetting?.FeePriceMark == 0)
                                {
                                    addOtherFee = 0;
                                }
                                resProduct.SaleFeePrice = mockSalePrice;
                                resProduct.SaleOtherFeePrice = addOtherFee;
                                resProduct.AccessoryFeePrice = accessoryFee;
                                resProduct.SellPrice = sellPrice;
                                resProduct.MaxSellPeice = maxSellPrice;
                                resProduct.GoldPrice = mockGoldPrice;
                                // Because product is resProduct, these calls read the SaleFeePrice
                                // just set from mockSalePrice and an extra fee of 0.
                                if (resProduct.SaleOtherFeePrice == 0)
                                {
                                    resProduct.FeeStr = ConvertMethod.GetFeeStr(product.PriceMechanismId, product.SaleFeePrice.ToDouble(), PlusMark, 0, product.SaleFeePriceUnit);
                                    resProduct.AddFeeStr = ConvertMethod.GetAddFeeStr(product.PriceMechanismId, product.SaleOtherFeePrice.ToDouble(), PlusMark, 0, product.SaleOtherFeePriceUnit);
                                }

                                var tagsStr = resProduct.TagsStr == null ? "" : resProduct.TagsStr;
                                // Trailing commas are removed before the tag string is converted
                                // into the tag list.
                                resProduct.TagsStr = tagsStr.TrimEnd(',');
                                var tagsList = new List<string>();
                                ConvertMethod.ConvTagStrList(ref tagsList, product.PriceMechanismId, product.CategoryItemId, resProduct.TagsStr);
                                var normailsTags = new List<NormalTag>();
                                // Tags are replaced only when at least one tag code results;
                                // otherwise the existing Tags value stays.
                                if (tagsList.IsNotEmptyList())
                                {
                                    Common.TjCommon.GetTagNames(tagsList.ToList(), normailsTags);
                                    resProduct.Tags = normailsTags;
                                }
                                // Drops any query string after '?', then prefixes the configured
                                // aliossUrl and appends the device suffix, e.g. 'p/1.jpg?v=2'
                                // becomes aliossUrl + 'p/1.jpg' + suffix.
                                resProduct.CoverPicture = Config.GetValue("aliossUrl") + product.CoverPicture.Substring(0, product.CoverPicture.IndexOf('?') > -1 ? product.CoverPicture.IndexOf('?') : product.CoverPicture.Length) + productImgURLHeader;
                                resProduct.NoStockMark = ConvertMethod.GetNoStockMark(resProduct.PriceMechanismId);
                                resProduct.SpecialMark = ConvertMethod.GetSpecialMark(product.PriceMechanismId, product.SpecialMark);
                                resProduct.CssStyle = ConvertMethod.GetStyleMark(resProduct.PriceMechanismId);
                                if (resProduct.OrderCount == 0)
                                {
                                    resProduct.OrderCount = Str.GetNumOne(1).ToInt();
                                }
                                // product and resProduct are the same object, so this multiplies
                                // the count left by the step above, including the value set when
                                // it was 0.
                                resProduct.OrderCount = product.OrderCount * 14.ToInt();
                                resProductList.Add(resProduct);
                            }
                        }
                    }
                }
                #endregion
            }
            // Output keeps input order but holds only the products that passed every check.
            return resProductList;
        }
    }
}
