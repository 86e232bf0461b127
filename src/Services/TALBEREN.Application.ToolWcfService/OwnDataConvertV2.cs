/*
 * Converts product lists, a single product's details and inlay stock rows into client-facing
 * models priced by the customer's price mechanisms. Each public method loads every price mechanism
 * detail for the customer through DataCenterV2, picks one per product by PriceAddId and
 * GoldTypeId, and gets the selling price from PriceMechanismUtil.GetSellingPrice. List and stock
 * entries are dropped when no mechanism matches, the price is zero or it does not exceed the cost.
 * When the request's Four9ToThree9Mark is true and the product's mark is 1, "999.9" purity text
 * becomes "999". Image URLs join the aliossUrl setting, a size suffix and, on most images, a
 * watermark carrying the goods number.
 */
using TALBEREN.Application.ToolEntity.AliOss;
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolService.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Util;
using Learun.Util.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using zbs_Client_References.ICyteVexDataApiServiceReference;
using zbs_Client_References.ICyteVexOrderApiServiceReference;
using ResWinCartList = zbs_Client_References.ICyteVexOrderApiServiceReference.ResWinCartList;
using ResWinInlayStock = zbs_Client_References.ICyteVexDataApiServiceReference.ResWinInlayStock;
using OssImage = TALBEREN.Application.ToolEntity.AliOss.OssImage;

namespace TALBEREN.Application.ToolWcfService
{
    public static partial class OwnDataConvertV2
    {
        /// <summary>
        /// 商品列表转换
        /// </summary>
        public static List<ResInlayProductList> ResInlayProductList(this List<ResInlayProductList> Products, int Device, List<ResGetGoldPrice> winGoldPriceList, List<ClientAddPriceModel> ClientAddPriceList, ClientCustomerMainEntity customer, SearchExpendModel expendModel = null)
        {
            PriceMechanismUtil util = new PriceMechanismUtil(null);
            List<ResInlayProductList> list = new List<ResInlayProductList>();
            // Falls back to 0 when there is no customer or no PlusMark.
            int plusMark = (customer != null && customer.PlusMark.HasValue) ? customer.PlusMark.Value : 0;
            string ossImageByDevice = OssImage.GetOssImageByDevice(Device);
            List<ResConfigDetailModel> commonConfigDetail = new ZJCommonInfo(null).GetCommonConfigDetail("SelfScmCodes");
            commonConfigDetail?.Select(t => new PlusTag
            {
                TagId = t.ParameterValue,
                TagName = t.ParameterName
            }).ToList();
            List<ResConfigDetailModel> commonConfigDetail2 = new ZJCommonInfo(null).GetCommonConfigDetail("OwnScmCodes");
            commonConfigDetail2?.Select(t => new PlusTag
            {
                TagId = t.ParameterValue,
                TagName = t.ParameterName
            }).ToList();
            // Passing customer?.CustomerId lets a null customer through here, unlike the detail
            // method, which dereferences customer directly.
            List<AllPriceMechanismModel> priceMechanismList = new DataCenterV2().GetAllPriceMechanismDetails(customer?.CustomerId);
            foreach (ResInlayProductList Product in Products)
            {
                // The purity text is rewritten only when both the request flag and the product's
                // own mark are set; Title must be non-null, while a null TagsStr is tolerated.
                if (expendModel?.Four9ToThree9Mark == true && Product.Four9ToThree9Mark == 1)
                {
                    Product.Title = Product.Title.Replace("足金999.9", "足金999");
                    Product.TagsStr = Product.TagsStr?.Replace("999.9", "999");
                }
                string productCode = Product.GoodsNo;
                if (plusMark == 2)
                {
                    Str.GetProductCode(customer.CustomerIntId ?? 0, Product.ProductIntId);
                }
                // The UTF-8 text "NO：" plus the goods number is Base64-encoded, and '/' and '+'
                // are swapped for '_' and '-' so the value fits the comma-separated watermark
                // parameter.
                string code = Str.Base64Encode(Encoding.UTF8, ("NO：" + Product.GoodsNo)).Replace('/', '_').Replace('+', '-');
                string text = "/watermark,type_d3F5LXplbmhlaQ,size_26,text_" + code + ",y_20,x_20";
                ResInlayProductList resInlayProductList = new ResInlayProductList();
                // This assigns the input object itself, so every entry in the returned list is an
                // input product modified in place.
                resInlayProductList = Product;
                // The last argument asks for the mechanism matching the 999 conversion when the
                // request has it enabled; products with no matching mechanism are left out of the
                // result entirely.
                AllPriceMechanismModel priceMechanismDetails = util.GetPriceMechanismDetails(priceMechanismList, Product.PriceAddId, Product.GoldTypeId, expendModel?.Four9ToThree9Mark == true);
                if (!priceMechanismDetails.IsEmpty())
                {
                    // The base gold price is looked up from the supplied gold price list by the
                    // mechanism's GoldTypePriceBase.
                    double basePrice = OwnDataConvert.GetBasePrice(winGoldPriceList, priceMechanismDetails.GoldTypePriceBase);
                    resInlayProductList.CostPrice = util.PlatformPriceAdd(basePrice, Product.SellPrice, Product.SellPriceType, 0, 0, Product.MinGoldWeight, 0.0, 0.0);
                    (double, double, double, double) sellingPrice = util.GetSellingPrice(basePrice, Product.MinGoldWeight, Product.SellPrice, 0.0, 0.0, 0.0, 0.0, priceMechanismDetails);
                    // Item2 of the returned tuple is the selling price used for display.
                    double item = sellingPrice.Item2;
                    // AwayFromZero rounds 1234.5 to 1235, where the default banker's rounding
                    // would give 1234.
                    resInlayProductList.SellPrice = Math.Round(item, 0, MidpointRounding.AwayFromZero);
                    // Only items priced above cost are kept: a cost of 1200 against a price of
                    // 1235 passes, while 1235 against 1235 or a price of 0 drops the item.
                    if (!(resInlayProductList.SellPrice == 0.0) && !(resInlayProductList.CostPrice >= resInlayProductList.SellPrice))
                    {
                        // A GoldWeightShopMark of 0 hides the weight range by zeroing both bounds.
                        if (priceMechanismDetails != null && priceMechanismDetails.GoldWeightShopMark == 0)
                        {
                            resInlayProductList.MinGoldWeight = 0.0;
                            resInlayProductList.MaxGoldWeight = 0.0;
                        }
                        string tagsStr = resInlayProductList.TagsStr.IsEmpty() ? "" : resInlayProductList.TagsStr;
                        // TrimEnd removes every trailing comma, so "a,b,," becomes "a,b".
                        resInlayProductList.TagsStr = tagsStr.TrimEnd(',');
                        List<string> tagStrList = new List<string>();
                        ConvertMethod.ConvTagStrList(ref tagStrList, Product.PriceMechanismId, "", resInlayProductList.TagsStr, "");
                        List<NormalTag> list2 = new List<NormalTag>();
                        // Tags are replaced only when the tag string list has entries; otherwise
                        // the product keeps its existing Tags.
                        if (tagStrList.IsNotEmptyList())
                        {
                            TjCommon.GetTagNames(tagStrList, list2);
                            resInlayProductList.Tags = list2;
                        }
                        // Any query string on the stored cover path is cut off before the
                        // device-specific suffix is appended, so "img/1.jpg?x=1" becomes
                        // "img/1.jpg" plus the suffix; a non-null CoverPicture is expected.
                        resInlayProductList.CoverPicture = Config.GetValue("aliossUrl") + Product.CoverPicture.Substring(0, (Product.CoverPicture.IndexOf('?') > -1) ? Product.CoverPicture.IndexOf('?') : Product.CoverPicture.Length) + ossImageByDevice;
                        resInlayProductList.StockNums = Product.StockNums;
                        if (resInlayProductList.OrderCount == 0)
                        {
                            resInlayProductList.OrderCount = Str.GetNumOne(1).ToInt();
                        }
                        resInlayProductList.OrderCount = Product.OrderCount;
                        list.Add(resInlayProductList);
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// 商品详情转换
        /// </summary>
        public static ResInlayProduct ResInlayProduct(ResProduct Product, List<ImageAlbumsEntity> ImageAlbumsList, List<ResGetGoldPrice> winGoldPriceList, List<ClientAddPriceModel> ClientAddPriceList, ClientCustomerMainEntity customer, SearchExpendModel expendModel = null)
        {
            PriceMechanismUtil util = new PriceMechanismUtil(null);
            ResInlayProduct resInlayProduct = new ResInlayProduct();
            // Unlike the list method, this also rewrites GoldTypeName, and it changes the caller's
            // Product before it is mapped.
            if (expendModel?.Four9ToThree9Mark == true && Product.Four9ToThree9Mark == 1)
            {
                Product.Title = Product.Title.Replace("足金999.9", "足金999");
                Product.TagsStr = Product.TagsStr?.Replace("999.9", "999");
                Product.GoldTypeName = Product.GoldTypeName.Replace("999.9", "999");
            }
            // Mapper copies the source fields into the new detail model, which later steps then
            // override.
            CommonMethod.Mapper(Product, ref resInlayProduct);
            string text = Product.GoodsNo;
            // Customer must be non-null here and again when loading price mechanisms below.
            string productCode = Str.GetProductCode(customer.CustomerIntId ?? 0, Product.ProductIntId);
            string code = Str.Base64Encode(Encoding.UTF8, ("NO：" + Product.GoodsNo)).Replace('/', '_').Replace('+', '-');
            string watermarkSuffix = "/watermark,type_d3F5LXplbmhlaQ,size_14,text_" + code + ",y_20,x_20";
            // The detail cover uses the 1000 size and a smaller watermark than list covers, and it
            // keeps the stored path without stripping any query string.
            resInlayProduct.CoverPicture = Config.GetValue("aliossUrl") + Product.CoverPicture + OssImage.i1000 + watermarkSuffix;
            resInlayProduct.CreateDate = CommonMethod.DateToString(Convert.ToDateTime(Product.CreateDate));
            List<PlusPictures> list = new List<PlusPictures>();
            // Each album image gets an 800-size picture and a 500-size thumbnail, both with the
            // same watermark.
            foreach (ImageAlbumsEntity item in ImageAlbumsList)
            {
                PlusPictures item2 = new PlusPictures
                {
                    Picture = Config.GetValue("aliossUrl") + item.OriginalPath + OssImage.i800 + watermarkSuffix,
                    Thumbnail = Config.GetValue("aliossUrl") + item.OriginalPath + OssImage.i500 + watermarkSuffix
                };
                list.Add(item2);
            }
            resInlayProduct.Pictures = list;
            List<AllPriceMechanismModel> priceMechanismList = new DataCenterV2().GetAllPriceMechanismDetails(customer.CustomerId);
            AllPriceMechanismModel priceMechanismDetails = util.GetPriceMechanismDetails(priceMechanismList, Product.PriceAddId, Product.GoldTypeId, expendModel?.Four9ToThree9Mark == true);
            // A product with no matching price mechanism yields null instead of a model, so
            // callers must handle null.
            if (priceMechanismDetails.IsEmpty())
            {
                return null;
            }
            double basePrice = OwnDataConvert.GetBasePrice(winGoldPriceList, priceMechanismDetails.GoldTypePriceBase);
            // This PlatformPriceAdd overload takes the whole product instead of separate
            // sell-price type arguments.
            resInlayProduct.CostPrice = util.PlatformPriceAdd(basePrice, Product, Product.SellPrice, Product.MinGoldWeight, 0.0);
            (double, double, double, double) sellingPrice = util.GetSellingPrice(basePrice, Product.MinGoldWeight, Product.SellPrice.ToDouble(), 0.0, 0.0, 0.0, 0.0, priceMechanismDetails);
            double item3 = sellingPrice.Item2;
            // The detail model holds SellPrice as a string so that it can later be replaced with
            // text.
            resInlayProduct.SellPrice = Math.Round(item3, 0, MidpointRounding.AwayFromZero).ToString();
            string tagsStr = resInlayProduct.TagsStr.IsEmpty() ? "" : resInlayProduct.TagsStr;
            resInlayProduct.TagsStr = tagsStr.TrimEnd(',');
            List<string> tagStrList = new List<string>();
            // Unlike the list method, TagAlbumsStr is also passed in, so album tags contribute to
            // the tag names.
            ConvertMethod.ConvTagStrList(ref tagStrList, Product.PriceMechanismId, "", resInlayProduct.TagsStr, resInlayProduct.TagAlbumsStr);
            List<NormalTag> list2 = new List<NormalTag>();
            if (tagStrList.IsNotEmptyList())
            {
                TjCommon.GetTagNames(tagStrList, list2);
                resInlayProduct.Tags = list2;
            }
            resInlayProduct.PriceMechanismMark = ConvertMethod.GetPriceMechanismMark(resInlayProduct.PriceMechanismId);
            // The price mechanism mark is only shown when StockShowModel is 1; any other model
            // forces it to 0.
            if (Product.StockShowModel != 1)
            {
                resInlayProduct.PriceMechanismMark = 0;
            }
            // HTML-decoding is skipped for empty content, which keeps whatever Mapper copied.
            if (!Product.Content.IsEmpty())
            {
                resInlayProduct.Content = WebHelper.HtmlDecode(Product.Content);
            }
            resInlayProduct.VideoUrl = Product.VideoUrl;
            // With no stock, the numeric price is replaced by a placeholder text.
            if (resInlayProduct.StockQuantity == 0)
            {
                resInlayProduct.SellPrice = "补货中";
            }
            if (resInlayProduct.OrderCount == 0)
            {
                resInlayProduct.OrderCount = Str.GetNumOne(1).ToInt();
            }
            // The displayed order count is the source count multiplied by 14, so 3 orders show as
            // 42.
            resInlayProduct.OrderCount = Product.OrderCount * 14.ToInt();
            return resInlayProduct;
        }

        /// <summary>
        /// 镶嵌商品库存转换V2
        /// </summary>
        public static List<ResInlayProductStock> ResInlayProductStockList(List<ResWinInlayStock> stockEntityList, List<ResInlayProductList> productLists, List<ClientAddPriceModel> ClientAddPriceList, List<ResWinCartList> resWinCarts = null, SearchExpendModel expendModel = null)
        {
            PriceMechanismUtil util = new PriceMechanismUtil(null);
            List<ResInlayProductStock> list = new List<ResInlayProductStock>();
            // One instance is reused across iterations and replaced only after it is added, so
            // data from a skipped stock row is mapped over by the next row.
            ResInlayProductStock resInlayProductStock = new ResInlayProductStock();
            // Price mechanisms are keyed by the customer id carried in the search model, which may
            // be null.
            List<AllPriceMechanismModel> priceMechanismList = new DataCenterV2().GetAllPriceMechanismDetails(expendModel?.CustomerId);
            foreach (ResWinInlayStock item in stockEntityList)
            {
                CommonMethod.Mapper(item, ref resInlayProductStock);
                // Each stock row is matched to its product by ProductId; rows without a product
                // are skipped.
                ResInlayProductList resInlayProductList = productLists.Where((ResInlayProductList t) => t.ProductId == item.ProductId).FirstOrDefault();
                if (resInlayProductList.IsEmpty())
                {
                    continue;
                }
                if (expendModel?.Four9ToThree9Mark == true && resInlayProductList.Four9ToThree9Mark == 1)
                {
                    resInlayProductList.Title = resInlayProductList.Title.Replace("足金999.9", "足金999");
                    resInlayProductList.TagsStr = resInlayProductList.TagsStr?.Replace("999.9", "999 ");
                }
                resInlayProductStock.Title = resInlayProductList.Title + " ";
                // The gold price stays 0 for stock rows, so the selling price comes from the
                // stock's SalePrice and the mechanism alone.
                double goldPrice = 0.0;
                AllPriceMechanismModel priceMechanismDetails = util.GetPriceMechanismDetails(priceMechanismList, resInlayProductList.PriceAddId, resInlayProductList.GoldTypeId, expendModel?.Four9ToThree9Mark == true);
                if (priceMechanismDetails.IsEmpty())
                {
                    continue;
                }
                double salePrice = item.SalePrice.ToDouble();
                (double, double, double, double) sellingPrice = util.GetSellingPrice(goldPrice, 0.0, salePrice, 0.0, 0.0, 0.0, 0.0, priceMechanismDetails);
                double item2 = sellingPrice.Item2;
                double item3 = sellingPrice.Item3;
                resInlayProductStock.SellPrice = Math.Round(item2, 0, MidpointRounding.AwayFromZero);
                resInlayProductStock.GoldPrice = goldPrice;
                // Item3 of the tuple is the other fee, kept to two decimals, for example 12.345
                // becomes 12.35.
                resInlayProductStock.SaleOtherFeePrice = Math.Round(item3, 2, MidpointRounding.AwayFromZero);
                resInlayProductStock.MainStoneMark = resInlayProductList.MainStoneMark;
                // For products with StockShowModel 1, mechanisms with PriceAddMode 3 or 1 exclude
                // the stock row; a null PriceAddMode does not match 1 because HasValue is also
                // checked.
                if (resInlayProductList.StockShowModel == 1 && priceMechanismDetails.PriceAddMode == 3)
                {
                    continue;
                }
                if (resInlayProductList.StockShowModel == 1)
                {
                    int? priceAddMode = priceMechanismDetails.PriceAddMode;
                    if ((priceAddMode.GetValueOrDefault() == 1) && priceAddMode.HasValue)
                    {
                        continue;
                    }
                }
                // As with list products, a stock row is kept only when its rounded price is
                // non-zero and above the stock's own SalePrice.
                if (!(resInlayProductStock.SellPrice == 0.0) && !(salePrice >= resInlayProductStock.SellPrice))
                {
                    if (priceMechanismDetails != null && priceMechanismDetails.GoldWeightShopMark == 0)
                    {
                        resInlayProductStock.GoldWeight = 0.0;
                    }
                    // The parameter text starts with gold type, category and an optional barcode,
                    // then adds newline-led segments for gold and total weight, main stone (an
                    // empty MSWeight becomes 0), side stone, size and certificate number, each
                    // built by CommonHelper.SplicingLastChar.
                    resInlayProductStock.GoodsParameters = resInlayProductList.GoldTypeName + resInlayProductList.CategoryName + (item.Barcode.IsNotEmpty() ? ("(条码" + item.Barcode + ")") : "") + CommonHelper.SplicingLastChar("\n", CommonHelper.SplicingLastChar(CommonHelper.SplicingLastChar("金重：", item.StockGoldWeight.ToString()), "g ") + CommonHelper.SplicingLastChar(CommonHelper.SplicingLastChar("总重：", item.StockTotalWeight), "g")) + CommonHelper.SplicingLastChar("\n", CommonHelper.SplicingLastChar("主石：", CommonHelper.SplicingLastChar(CommonHelper.SplicingLastChar(item.MSWeight.IsNotEmpty() ? item.MSWeight : 0.0m, "ct"), CommonHelper.SplicingLastChar("/", item.MSNums) + " ") + CommonHelper.SplicingLastChar(item.Color, "色 ")) + CommonHelper.SplicingLastChar(item.Clarity, "净度")) + CommonHelper.SplicingLastChar("\n", (CommonHelper.SplicingLastChar("副石：", CommonHelper.SplicingLastChar(CommonHelper.SplicingLastChar(item.FSWeight, "ct"), CommonHelper.SplicingLastChar("/", item.FSNums))) ?? "")) + CommonHelper.SplicingLastChar("\n", (CommonHelper.SplicingLastChar("尺寸：", CommonHelper.SplicingLastChar(item.StockSize, "# ")) ?? "")) + CommonHelper.SplicingLastChar("证书号：", item.CertificateNo);
                    list.Add(resInlayProductStock);
                    resInlayProductStock = new ResInlayProductStock();
                }
            }
            // A second pass adds one cart-based entry per product with StockShowModel 1 when a
            // cart list is supplied, matching cart lines by GoodsId against ProductId.
            foreach (ResInlayProductList product in productLists)
            {
                if (product.StockShowModel != 1 || resWinCarts == null)
                {
                    continue;
                }
                ResWinCartList product2 = resWinCarts.Where((ResWinCartList t) => t.GoodsId == product.ProductId).FirstOrDefault();
                if (product2 == null)
                {
                    continue;
                }
                resInlayProductStock = new ResInlayProductStock();
                double stockGoldPrice = 0.0;
                AllPriceMechanismModel priceMechanismDetails2 = util.GetPriceMechanismDetails(priceMechanismList, product.PriceAddId, product.GoldTypeId, expendModel?.Four9ToThree9Mark == true);
                if (!priceMechanismDetails2.IsEmpty())
                {
                    // The cart line's CostPrice serves as the base for pricing these entries.
                    double costPrice = product2?.CostPrice ?? 0.0;
                    (double, double, double, double) sellingPrice2 = util.GetSellingPrice(stockGoldPrice, 0.0, costPrice, 0.0, 0.0, 0.0, 0.0, priceMechanismDetails2);
                    double item4 = sellingPrice2.Item2;
                    double item5 = sellingPrice2.Item3;
                    resInlayProductStock.SellPrice = Math.Round(item4, 0, MidpointRounding.AwayFromZero);
                    resInlayProductStock.GoldPrice = stockGoldPrice;
                    resInlayProductStock.SaleOtherFeePrice = Math.Round(item5, 2, MidpointRounding.AwayFromZero);
                    resInlayProductStock.MainStoneMark = product.MainStoneMark;
                    // StockShowModel is always 1 here because of the earlier filter, so this skips
                    // mechanisms whose PriceAddMode is 3 or 1; a null mode counts as 0 and is not
                    // skipped.
                    if ((product.StockShowModel == 1 && (priceMechanismDetails2.PriceAddMode.GetValueOrDefault() == 3)) || (product.StockShowModel == 1 && (priceMechanismDetails2.PriceAddMode.GetValueOrDefault() == 1)))
                    {
                        continue;
                    }
                    if (!(resInlayProductStock.SellPrice == 0.0) && !(costPrice >= resInlayProductStock.SellPrice))
                    {
                        if (priceMechanismDetails2 != null && priceMechanismDetails2.GoldWeightShopMark == 0)
                        {
                            resInlayProductStock.GoldWeight = 0.0;
                        }
                        if (!(resInlayProductStock.SellPrice == 0.0) && !(costPrice >= resInlayProductStock.SellPrice))
                        {
                            // Cart-based entries carry only gold type and category, with no stock
                            // details.
                            resInlayProductStock.GoodsParameters = product.GoldTypeName + product.CategoryName;
                            if (expendModel?.Four9ToThree9Mark == true && product.Four9ToThree9Mark == 1)
                            {
                                // Title is not set on these fresh instances, so the
                                // null-conditional call keeps the rewrite from throwing.
                                resInlayProductStock.Title = resInlayProductStock.Title?.Replace("足金999.9", "足金999");
                                resInlayProductStock.GoodsParameters = resInlayProductStock.GoodsParameters.Replace("足金999.9", "足金999");
                            }
                            list.Add(resInlayProductStock);
                        }
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Returns the "Rate" setting for the AU and JTJJ price mechanisms and the "ARate" setting
        /// for any other id.
        /// </summary>
        private static double GetRate(String PriceMechanismId)
        {
            double result = Config.GetValue("Rate").ToDouble();
            return PriceMechanismId == EnumPriceMechanism.AUPriceMechanism || PriceMechanismId == EnumPriceMechanism.PriceMechanismJTJJ ? (double)result : Config.GetValue("ARate").ToDouble();
        }
    }
}
