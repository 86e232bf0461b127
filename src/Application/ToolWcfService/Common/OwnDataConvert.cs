/*
 * Turns a stored product into the client-facing product detail model: purity text can be
 * rewritten, image URLs get a goods-number watermark, fixed images are appended by category, the
 * price comes from gold prices and client add-price rules, and tags and display flags are filled
 * in. Pricing runs in stages. A base metal price is chosen by price mechanism, and GetPrice gives
 * a total. AnalyzeAddPriceModel then reads the matching add-price rule into several ref locals,
 * and GetMallSellPrice runs once for the minimum gold weight and once for the maximum.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Util;
using Learun.Util.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using EnumPlusMark = TALBEREN.Application.ToolEntity.WisdomStoreWcfService.EnumPlusMark;


namespace TALBEREN.Application.ToolWcfService
{
    /// <summary>
    ///  数据转换
    /// </summary>
    public static partial class OwnDataConvert
    {
        /// <summary>
        /// 商品末班数据转换
        /// </summary>
        /// <param name="Product"></param>
        /// <param name="ImageAlbumsList"></param>
        /// <param name="winGoldPriceList"></param>
        /// <param name="ClientAddPriceList"></param>
        /// <param name="customer"></param>
        /// <param name="expendModel"></param>
        /// <returns></returns>
        public static ResProduct ResProduct(ResProduct Product, List<ImageAlbumsEntity> ImageAlbumsList, List<ResGetGoldPrice> winGoldPriceList, List<ClientAddPriceModel> ClientAddPriceList, ClientCustomerMainEntity customer = null, SearchExpendModel expendModel = null)
        {
            ResProduct result = new ResProduct();


            // The purity rewrite needs both the request flag and the product's own
            // Four9ToThree9Mark of 1, e.g. "足金999.9" becomes "足金999". Only TagsStr is guarded
            // against null here; Title and GoldTypeName are not.
            if (expendModel != null && expendModel.Four9ToThree9Mark)
            {
                if (Product.Four9ToThree9Mark == 1)
                {
                    Product.Title = Product.Title.Replace("足金999.9", "足金999");
                    Product.TagsStr = Product.TagsStr?.Replace("999.9", "999");
                    Product.GoldTypeName = Product.GoldTypeName.Replace("999.9", "999");
                }
            }

            result = Product;
            if (customer != null)
                Str.GetProductCode(customer.CustomerIntId ?? 0, Product.ProductIntId);

            // The goods number is Base64-encoded, then '/' becomes '_' and '+' becomes '-' so the
            // text can sit inside the image-processing path segment; '=' padding is left as is.
            string watermarkTextBase64 = Str.Base64Encode(System.Text.Encoding.UTF8, "NO：" + Product.GoodsNo).Replace('/', '_').Replace('+', '-');
            string watermarkItem = "/watermark,type_d3F5LXplbmhlaQ,size_14,text_" + watermarkTextBase64 + ",y_20,x_20";
            // Cover URL is the configured OSS host, the stored path, the 1000 size suffix and the
            // watermark.
            result.CoverPicture = Config.GetValue("aliossUrl") + Product.CoverPicture + OssImage.i1000 + watermarkItem;

            result.CreateDate = CommonMethod.DateToString(Convert.ToDateTime(Product.CreateDate));
            result.GoldTypeItemName = Product.GoldTypeItemName;
            result.InternalGoodsNo = Product.InternalGoodsNo;
            result.ModifyDate = CommonMethod.DateToString(Convert.ToDateTime(Product.ModifyDate));
            List<PlusPictures> ImageAlbumsListNew = new List<PlusPictures>();
            // Each album image gets an 800 picture and a 500 thumbnail with the same watermark as
            // the cover; an empty album list leaves only the fixed images below.
            foreach (var item in ImageAlbumsList)
            {
                PlusPictures newItem = new PlusPictures();
                newItem.Picture = Config.GetValue("aliossUrl") + item.OriginalPath + OssImage.i800 + watermarkItem;
                newItem.Thumbnail = Config.GetValue("aliossUrl") + item.OriginalPath + OssImage.i500 + watermarkItem;
                ImageAlbumsListNew.Add(newItem);

            }

            // 长凤首饰添加镶嵌款长图
            if (Product.CategoryItemId.ToUpper() == EnumCategoryItemId.CategoryItemIdLFSZ && Product.PriceMechanismId != EnumPriceMechanism.PriceMechanism5D)
            {
                PlusPictures newItem = new PlusPictures
                {
                    Picture = "https://img.shop.example/Common/ProductDetail/longfengsz_20220711110635.jpg" + OssImage.i800,
                    Thumbnail = "https://img.shop.example/Common/ProductDetail/longfengsz_20220711110635.jpg" + OssImage.i800
                };
                ImageAlbumsListNew.Add(newItem);
            }

            if (Product.CategoryId == EnumCategoryId.GoldTypeIdSZ && Product.Title.Contains("贵妃"))
            {
                PlusPictures newItem = new PlusPictures
                {
                    Picture = "https://img.shop.example/Common/temp/guifeizuo_20240124101022.jpg" + OssImage.i800,
                    Thumbnail = "https://img.shop.example/Common/temp/guifeizuo_20240124101022.jpg" + OssImage.i800
                };
                ImageAlbumsListNew.Add(newItem);
            }


            // Unlike the two images above, this one has no size suffix.
            if (Product.PriceMechanismId == EnumPriceMechanism.PriceMechanismLDXL)
            {
                PlusPictures newItem = new PlusPictures
                {
                    Picture = "https://img.shop.example/Common/ProductDetail/luodian_20240403092237.jpg",
                    Thumbnail = "https://img.shop.example/Common/ProductDetail/luodian_20240403092237.jpg"
                };
                ImageAlbumsListNew.Add(newItem);
            }

            result.Pictures = ImageAlbumsListNew;

            // Key defaults to BaseAU; the checks below override it for PT950/PT950B, PT999 and
            // AU750 mechanisms.
            var basePrice = GetBasePrice(winGoldPriceList, "BaseAU");
            if (Product.PriceMechanismId == EnumPriceMechanism.PriceMechanismPT950 || Product.PriceMechanismId == EnumPriceMechanism.PriceMechanismPT950B)
            {
                basePrice = GetBasePrice(winGoldPriceList, "BasePT");
            }
            if (Product.PriceMechanismId == EnumPriceMechanism.PriceMechanismPT999)
            {
                basePrice = GetBasePrice(winGoldPriceList, "BasePT999");
            }
            if (Product.PriceMechanismId == EnumPriceMechanism.AU750PriceMechanism)
            {
                basePrice = GetBasePrice(winGoldPriceList, "AU750");
            }
            double vipGoldPrice = basePrice;
            double fAccessoryLaborPrice = Product.MinSaleFeePrice.ToDouble();//配件工费
            double vipOtherFeePrice = Product.MinSaleOtherFeePrice.ToDouble();
            double OtherFeePrice = Product.OtherFeePrice.ToDouble();


            double fAccessoryFeePrice = Product.AccessoryFeePrice.ToDouble() + OtherFeePrice;//配件
            // fAccessoryLaborPrice is passed by ref, so its value after GetPrice is what
            // AnalyzeAddPriceModel receives.
            double totalPrice = GetPrice(EnumPlusMark.Mall, Product.MinGoldWeight, ref fAccessoryLaborPrice, vipOtherFeePrice, vipGoldPrice, Product.PriceMechanismId, Product.SellPrice.ToDouble(), fAccessoryFeePrice, Product.SaleFeePriceUnit.ToInt(), Product.SaleOtherFeePriceUnit.ToInt());

            string comparePriceAddId = "";
            // The TZJT category looks up its add-price rule by category with an empty gold type;
            // every other product looks it up by gold type with an empty category.
            if (Product.CategoryItemId.ToUpper() == EnumCategoryItemId.CategoryItemIdTZJT)
            {
                comparePriceAddId = GetClientAddPriceId(Product.PriceMechanismId, "", EnumCategoryItemId.CategoryItemIdTZJT);
            }
            else
            {
                comparePriceAddId = GetClientAddPriceId(Product.PriceMechanismId, Product.GoldTypeId, "");
            }
            // Null when no rule matches, which is why later reads of it use ?. operators.
            var clientAddPrice = ClientAddPriceList.FirstOrDefault(t => t.PriceAddId == comparePriceAddId);

            double laborContractCostTotal = 0;
            double otherLaborContractCostTotal = 0;
            double minSaleOtherFeePrice = 0;
            // Starts at 2 and may be replaced by AnalyzeAddPriceModel before both sell price calls
            // use it.
            double ser = 2;
            string processFeeName = "";
            bool isIncludeWholesaleMark = false;
            AnalyzeAddPriceModel(ClientAddPriceList, comparePriceAddId, totalPrice, fAccessoryLaborPrice, vipOtherFeePrice, ref laborContractCostTotal, ref otherLaborContractCostTotal, ref ser, ref processFeeName, ref isIncludeWholesaleMark, Product.MinGoldWeight);


            // With StockShowModel 1 the accessory fee is left out of both sell prices.
            if (Product.StockShowModel == 1)
            {
                fAccessoryFeePrice = 0;
            }

            // vipGoldPrice goes in both by value and by ref, so the max-weight call gets whatever
            // the min-weight call left in it. minSaleOtherFeePrice ends with the value from the
            // second call.
            double minSellPrice = GetMallSellPrice(Product.MinGoldWeight, otherLaborContractCostTotal, fAccessoryFeePrice, vipGoldPrice, totalPrice, ser, ref vipGoldPrice, ref minSaleOtherFeePrice, clientAddPrice);
            double maxSellPrice = GetMallSellPrice(Product.MaxGoldWeight, otherLaborContractCostTotal, fAccessoryFeePrice, vipGoldPrice, totalPrice, ser, ref vipGoldPrice, ref minSaleOtherFeePrice, clientAddPrice);

            var shopSearchSetting = clientAddPrice?.ShopSearchSetting;
            // Weights are hidden for categories 1 or 2 when GoldWeightShopMark is 0. Category 3
            // hides them when MaxGoldWeight is at most GroupGoldWeight, or above it with the mark
            // at 0. For example, a group weight of 10 and a max of 8 hide them whatever the mark.
            // If no rule matched, every comparison is false, so the direct GroupGoldWeight read is
            // not reached and weights stay.
            if (((clientAddPrice?.AddPriceCategory == 1 || clientAddPrice?.AddPriceCategory == 2) && shopSearchSetting?.GoldWeightShopMark == 0)
                || (clientAddPrice?.AddPriceCategory == 3 && (Product.MaxGoldWeight <= clientAddPrice.GroupGoldWeight || (Product.MaxGoldWeight > clientAddPrice.GroupGoldWeight && shopSearchSetting?.GoldWeightShopMark == 0))))
            {
                result.MinGoldWeight = 0;
                result.MaxGoldWeight = 0;
            }
            // A missing setting compares unequal to 0, so the cost is kept.
            if (shopSearchSetting?.FeePriceMark == 0)
            {
                otherLaborContractCostTotal = 0;
            }

            result.MinSaleFeePrice = 0;
            result.AccessoryFeePrice = minSaleOtherFeePrice;
            result.MinSaleOtherFeePrice = otherLaborContractCostTotal;
            result.GoldPrice = vipGoldPrice;
            result.ProcessFeeName = processFeeName;


            // Only the minimum price is shown, in default double formatting.
            result.SellPrice = $"{minSellPrice}";
            if (minSellPrice == maxSellPrice)
            {
                result.SellPrice = $"{minSellPrice}";
            }
            // A null tag string becomes empty before trailing commas are trimmed, e.g. "a,b,,"
            // becomes "a,b".
            string tagsStr = result.TagsStr == null ? "" : result.TagsStr;

            result.TagsStr = tagsStr.TrimEnd(',');


            List<string> TagStrList = new List<string>();

            ConvertMethod.ConvTagStrList(ref TagStrList, Product.PriceMechanismId, Product.CategoryItemId, result.TagsStr, "");
            List<NormalTag> normalTagList = new List<NormalTag>();
            // Tags is assigned only when the converted list has entries; otherwise it keeps its
            // previous value.
            if (TagStrList.IsNotEmptyList())
            {

                TjCommon.GetTagNames(TagStrList.ToList(), normalTagList);
                result.Tags = normalTagList;

            }

            result.PriceMechanismMark = ConvertMethod.GetPriceMechanismMark(result.PriceMechanismId);
            result.PriceMechanismType = ConvertMethod.GetPriceMechanismType(result.PriceMechanismId);
            result.NoStockMark = ConvertMethod.GetNoStockMark(result.PriceMechanismId);

            // Both marks end up taken from StockShowModel. The check below then keeps
            // PriceMechanismMark at 1 only when StockShowModel is 1, and sets it to 0 otherwise.
            result.NoStockMark = Product.StockShowModel;
            result.PriceMechanismMark = Product.StockShowModel;
            // 处理特殊价格机制
            result.SpecialMark = ConvertMethod.GetSpecialMark(Product.PriceMechanismId, Product.SpecialMark);

            if (Product.StockShowModel != 1)
            {
                result.PriceMechanismMark = 0;
            }
            // Stored content is HTML-encoded and is decoded only when present.
            if (!Product.Content.IsEmpty())
            {
                result.Content = WebHelper.HtmlDecode(Product.Content);
            }
            result.VideoUrl = Product.VideoUrl;

            // Zero stock replaces the price text with the restocking label "补货中".
            if (result.StockQuantity == 0)
            {
                result.SellPrice = "补货中";
            }
            if (result.OrderCount == 0)
            {
                result.OrderCount = Str.GetNumOne().ToInt();
            }
            // The final count is the product's order count times 14, e.g. 3 orders display as 42.
            result.OrderCount = Product.OrderCount * 14.ToInt();

            return result;
        }
    }
}
