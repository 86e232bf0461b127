/*
 * Turns inlaid-product records into client-facing results, with image links, tags and sale prices
 * worked out from gold prices and per-client markup rules. ResInlayProduct builds one product
 * detail: it may rewrite purity text, maps fields, adds watermarked picture links, picks a base
 * metal price by price mechanism and prices the min and max gold weight through
 * AnalyzeAddPriceModel and GetMallSellPrice. ResInlayProductStockList builds one list from two
 * sources: first the stock rows that match a product, then one cart-based row for each product
 * that shows its stock through the cart. Both methods run each row through the same markup lookup
 * and drop rows whose sale price is zero or not above cost.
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
using System.Text;
using evrador_Client_References.ICyteVexDataApiServiceReference;
using ResWinCartList = zbs_Client_References.ICyteVexOrderApiServiceReference.ResWinCartList;
using ResWinInlayStock = zbs_Client_References.ICyteVexDataApiServiceReference.ResWinInlayStock;

namespace TALBEREN.Application.ToolWcfService
{
    public static partial class OwnDataConvert
    {
        /// <summary>
        /// 镶嵌商品 商品转换
        /// </summary>
        /// <param name="Product"></param>
        /// <param name="ImageAlbumsList"></param>
        /// <param name="winGoldPriceList"></param>
        /// <param name="ClientAddPriceList"></param>
        /// <param name="customer"></param>
        /// <param name="expendModel"></param>
        /// <returns></returns>
        public static ResInlayProduct ResInlayProduct(ResProduct Product, List<ImageAlbumsEntity> ImageAlbumsList, List<ResGetGoldPrice> winGoldPriceList, List<ClientAddPriceModel> ClientAddPriceList, ClientCustomerMainEntity customer, SearchExpendModel expendModel = null)
        {
            ResInlayProduct resProductDTO = new ResInlayProduct();

            //是4个9转3个9
            if (expendModel != null && expendModel.Four9ToThree9Mark && Product.Four9ToThree9Mark == 1)
            {
                // Title and GoldTypeName must be non-null when this rewrite applies; only TagsStr
                // is null-guarded. The caller's Product object itself is changed.
                Product.Title = Product.Title.Replace("足金999.9", "足金999");
                Product.TagsStr = Product.TagsStr?.Replace("999.9", "999");
                Product.GoldTypeName = Product.GoldTypeName.Replace("999.9", "999");
            }

            // Mapping runs after the purity rewrite, so the DTO copies the rewritten text.
            CommonMethod.Mapper(Product, ref resProductDTO);

            //二维码
            Str.GetProductCode(customer.CustomerIntId ?? 0, Product.ProductIntId);

            //Base64.
            string waterBaseBase64 = Str.Base64Encode(System.Text.Encoding.UTF8, ("NO：" + Product.GoodsNo)).Replace('/','_').Replace('+','-');

            //水印.
            string waterBase = $"/watermark,type_d3F5LXplbmhlaQ,size_14,text_{waterBaseBase64},y_20,x_20";

            //封面.
            resProductDTO.CoverPicture = Config.GetValue("aliossUrl") + Product.CoverPicture + OssImage.i1000 + waterBase;
            // CreateDate is converted with Convert.ToDateTime before formatting, so it must be a
            // value that conversion accepts.
            resProductDTO.CreateDate = CommonMethod.DateToString(Convert.ToDateTime(Product.CreateDate));

            //图集.
            List<PlusPictures> PlusPicturesList = new List<PlusPictures>();
            // Each album image gets two links from the same source path, a larger Picture and a
            // smaller Thumbnail, both with the same goods-number watermark as the cover.
            foreach (var item in ImageAlbumsList)
            {
                PlusPictures PlusPictures = new PlusPictures();
                PlusPictures.Picture = Config.GetValue("aliossUrl") + item.OriginalPath + OssImage.i800 + waterBase;
                PlusPictures.Thumbnail = Config.GetValue("aliossUrl") + item.OriginalPath + OssImage.i500 + waterBase;
                PlusPicturesList.Add(PlusPictures);
            }
            resProductDTO.Pictures = PlusPicturesList;

            //克重价格.
            //获取基础金价
            double basePrice = GetBasePrice(winGoldPriceList, "BaseAU");

            //PT950.
            if (Product.PriceMechanismId == EnumPriceMechanism.PriceMechanismPT950 || Product.PriceMechanismId == EnumPriceMechanism.PriceMechanismPT950B)
            {
                // BaseAU is the default. Each mechanism check only replaces it, and
                // PriceMechanismId has one value, so at most one override applies.
                basePrice = GetBasePrice(winGoldPriceList, "BasePT");
            }

            //PT999.
            if (Product.PriceMechanismId == EnumPriceMechanism.PriceMechanismPT999)
            {
                basePrice = GetBasePrice(winGoldPriceList, "BasePT999");
            }

            //AU750.
            if (Product.PriceMechanismId == EnumPriceMechanism.AU750PriceMechanism)
            {
                basePrice = GetBasePrice(winGoldPriceList, "AU750");
            }

            // The same variable is passed both by value and by ref to GetMallSellPrice. Whatever
            // the min-weight call leaves in it is the gold price the max-weight call receives.
            double sjGoldPrice = basePrice;
            //成本.
            double costPrice = Product.CostPrice;
            resProductDTO.CostPrice = costPrice;

            //加价.
            string comparePriceAddId = GetClientAddPriceId(Product.PriceMechanismId, Product.GoldTypeId, "");

            // This may be null when no markup rule has the matching id. The hide checks below test
            // for null before reading it.
            ClientAddPriceModel addPriceEntity = ClientAddPriceList.FirstOrDefault(t => t.PriceAddId == comparePriceAddId);

            double otherFeePrice = 0;
            double saleOtherFeePrice = 0;
            double piece = 0;
            // Both fee values start at 0 and musicPacks starts at 2. AnalyzeAddPriceModel may
            // overwrite them by ref before the price calls read them.
            double musicPacks = 2;
            string ProcessFeeName = "";
            bool addOk = false;

            AnalyzeAddPriceModel(ClientAddPriceList, comparePriceAddId, costPrice, 0, 0, ref otherFeePrice, ref saleOtherFeePrice, ref musicPacks, ref ProcessFeeName, ref addOk, Product.MinGoldWeight);

            // Min and max prices use the same fee, cost and markup rule and differ only in the
            // gold weight passed in, MinGoldWeight or MaxGoldWeight.
            double minSellPrice = GetMallSellPrice(Product.MinGoldWeight, saleOtherFeePrice, 0, sjGoldPrice, costPrice, musicPacks, ref sjGoldPrice, ref piece, addPriceEntity);
            double maxSellPrice = GetMallSellPrice(Product.MaxGoldWeight, saleOtherFeePrice, 0, sjGoldPrice, costPrice, musicPacks, ref sjGoldPrice, ref piece, addPriceEntity);

            var ShopSearchSetting = addPriceEntity?.ShopSearchSetting;

            // 1,单品价格 需要隐藏最小克重，最大克重
            if (addPriceEntity != null && (addPriceEntity.AddPriceCategory == 1 || addPriceEntity.AddPriceCategory == 2)
                 && ShopSearchSetting != null && ShopSearchSetting.GoldWeightShopMark == 0 || //不展示克重
                 addPriceEntity != null && addPriceEntity.AddPriceCategory == 3 && (Product?.MaxGoldWeight <= addPriceEntity.GroupGoldWeight || (Product?.MaxGoldWeight > addPriceEntity.GroupGoldWeight && ShopSearchSetting != null && ShopSearchSetting.GoldWeightShopMark == 0)))
            {
                //隐藏密厂镶嵌主石 最大最小克重
                if (!Product.MainStoneMark.ToBool())
                {
                    // Reached in two cases, because && binds tighter than ||. In the first, the
                    // rule is category 1 or 2 and its shop setting has GoldWeightShopMark 0. In
                    // the second, the rule is category 3 and either MaxGoldWeight is at most
                    // GroupGoldWeight or the setting hides weight. Example: category 3,
                    // GroupGoldWeight 5, MaxGoldWeight 4 hides the weights whatever the setting
                    // says. Products with MainStoneMark true keep their weights.
                    resProductDTO.MinGoldWeight = 0;
                    resProductDTO.MaxGoldWeight = 0;
                }
            }

            //加工费隐藏
            if (ShopSearchSetting?.FeePriceMark == 0)
            {
                saleOtherFeePrice = 0;
            }

            resProductDTO.ProcessFeeName = ProcessFeeName;
            resProductDTO.SellPrice = $"{minSellPrice}";
            if (minSellPrice == maxSellPrice)
            {
                resProductDTO.SellPrice = $"{minSellPrice}";
            }

            string tagsStr = resProductDTO.TagsStr.IsEmpty() ? "" : resProductDTO.TagsStr;
            // A null or empty tag string becomes "". Trailing commas are trimmed, so "a,b,,"
            // becomes "a,b".
            resProductDTO.TagsStr = tagsStr.TrimEnd(',');

            List<string> TagsList = new List<string>();

            // TagsList is filled by ref from the price mechanism, the tag string and the tag-album
            // string.
            ConvertMethod.ConvTagStrList(ref TagsList, Product.PriceMechanismId, "", resProductDTO.TagsStr, resProductDTO.TagAlbumsStr);

            List<NormalTag> TagNames = new List<NormalTag>();
            // Tags is assigned only when at least one tag was produced. Otherwise the DTO keeps
            // whatever the mapping gave it.
            if (TagsList.IsNotEmptyList())
            {
                TjCommon.GetTagNames(TagsList, TagNames);
                resProductDTO.Tags = TagNames;
            }

            //售价计算
            resProductDTO.PriceMechanismMark = ConvertMethod.GetPriceMechanismMark(resProductDTO.PriceMechanismId);//0：固定金价，1：浮动金价
            resProductDTO.SpecialMark = ConvertMethod.GetSpecialMark(Product.PriceMechanismId, Product.SpecialMark);//0,热卖，1：秒杀，2：预售

            //浮动金价展示输入金价
            if (Product.StockShowModel != 1)
            {
                // Only products with StockShowModel 1 keep the mark computed above. Every other
                // display model is forced to 0.
                resProductDTO.PriceMechanismMark = 0;
            }

            if (!Product.Content.IsEmpty())
            {
                // Stored content is HTML-encoded and is decoded before it is returned.
                resProductDTO.Content = Learun.Util.WebHelper.HtmlDecode(Product.Content);
            }

            resProductDTO.VideoUrl = Product.VideoUrl;

            if (resProductDTO.StockQuantity == 0)
            {
                // With zero stock, the price text is replaced by a restocking label, so SellPrice
                // is not always numeric.
                resProductDTO.SellPrice = "补货中";
            }

            if (resProductDTO.OrderCount == 0)
            {
                resProductDTO.OrderCount = (Str.GetNumOne(1)).ToInt();
            }

            // The final order count is always the product's OrderCount times 14, for example 3
            // becomes 42.
            resProductDTO.OrderCount = Product.OrderCount * 14.ToInt();

            return resProductDTO;
        }

        /// <summary>
        /// 镶嵌商品 库存列表转换
        /// </summary>
        /// <param name="stockEntityList"></param>
        /// <param name="productLists"></param>
        /// <param name="ClientAddPriceList"></param>
        /// <param name="resWinCarts"></param>
        /// <param name="expendModel"></param>
        /// <returns></returns>
        public static List<ResInlayProductStock> ResInlayProductStockList(List<ResWinInlayStock> stockEntityList, List<ResInlayProductList> productLists, List<ClientAddPriceModel> ClientAddPriceList, List<ResWinCartList> resWinCarts = null, SearchExpendModel expendModel = null)
        {
            // Stock-derived rows are added first, then cart-derived rows, so the order of results
            // follows that.
            List<ResInlayProductStock> resInlayProductStocks = new List<ResInlayProductStock>();

            // This variable is shared by both loops and is reassigned before each use.
            string comparePriceAddId = "";

            //库存必须在商品 归商品所有
            ResInlayProductStock resProductStock = new ResInlayProductStock();
            // One instance is reused across iterations. It is replaced only after it has been
            // added, so rows that get skipped leave it to be overwritten by the next Mapper call.
            foreach (var item in stockEntityList)
            {
                CommonMethod.Mapper(item, ref resProductStock);

                // Stock rows whose ProductId matches no product produce no result.
                ResInlayProductList product = productLists.Where(t => t.ProductId == item.ProductId).FirstOrDefault();

                if (product.IsEmpty() == false)
                {
                    //是4个9转3个9
                    if (expendModel != null && expendModel.Four9ToThree9Mark && product.Four9ToThree9Mark == 1)
                    {
                        product.Title = product.Title.Replace("足金999.9", "足金999");
                        product.TagsStr = product.TagsStr?.Replace("999.9", "999 ");
                    }

                    // The displayed title is the product title with a space appended, not the
                    // stock row's own mapped title.
                    resProductStock.Title = product.Title + " ";

                    double goldSellPrice = 0;
                    // The stock row's SalePrice is used as the cost input to the markup
                    // calculation.
                    double costPrice = item.SalePrice.ToDouble();//售价.

                    comparePriceAddId = GetClientAddPriceId(product?.PriceMechanismId, product?.GoldTypeId, "");
                    // With no markup-rule id, the row is dropped, because nothing adds it.
                    if (comparePriceAddId.IsEmpty() == false)
                    {
                        ClientAddPriceModel addPriceEntity = ClientAddPriceList.FirstOrDefault(t => t.PriceAddId == comparePriceAddId);

                        double otherFeePrice = 0;
                        double saleOtherFeePrice = 0;
                        double piece = 0;
                        double musicPacks = 2;
                        string ProcessFeeName = "";
                        bool addOk = false;

                        //性质密厂过滤
                        if (product.StockShowModel == 1 && (addPriceEntity?.AddPriceCategory == 3 || addPriceEntity?.AddPriceCategory == 1))
                        {
                            continue;
                        }

                        // Weight 0 is passed, so the markup is analysed on cost alone for a stock
                        // row.
                        AnalyzeAddPriceModel(ClientAddPriceList, comparePriceAddId, costPrice, 0, 0, ref otherFeePrice, ref saleOtherFeePrice, ref musicPacks, ref ProcessFeeName, ref addOk, 0);

                        if (addOk)
                        {
                            // goldSellPrice goes in as 0 and is updated by ref. Its resulting
                            // value is what GoldPrice stores below.
                            var sellPrice = GetMallSellPrice(0, saleOtherFeePrice, 0, goldSellPrice, costPrice, musicPacks, ref goldSellPrice, ref piece, addPriceEntity);

                            // A row is kept only when the price is non-zero and above cost. With
                            // cost 1000, a sell price of 1000 drops the row and 1200 keeps it.
                            if (sellPrice == 0 || costPrice >= sellPrice)
                            {

                            }
                            else
                            {
                                if (addOk)
                                {
                                    // The parameter text starts with gold type, category and an
                                    // optional barcode. Separate segments follow for gold and
                                    // total weight, main stone (weight falls back to 0, then
                                    // count, colour, clarity), side stone, size, and finally the
                                    // certificate number.
                                    resProductStock.GoodsParameters = product.GoldTypeName + product.CategoryName + (item.Barcode.IsNotEmpty() ? $"(条码{item.Barcode})" : "") +
                                             "\n".SplicingLastChar("金重：".SplicingLastChar(item.StockGoldWeight.ToString()).SplicingLastChar("g ") + "总重：".SplicingLastChar(item.StockTotalWeight).SplicingLastChar("g")) +
                                             "\n".SplicingLastChar("主石：".SplicingLastChar((item.MSWeight.IsNotEmpty() ? item.MSWeight : 0).SplicingLastChar("ct").SplicingLastChar("/".SplicingLastChar(item.MSNums) + " ") + item.Color.SplicingLastChar("色 ")) + item.Clarity.SplicingLastChar("净度")) +
                                             "\n".SplicingLastChar("副石：".SplicingLastChar(item.FSWeight.SplicingLastChar("ct").SplicingLastChar("/".SplicingLastChar(item.FSNums))) ?? "") +
                                             "\n".SplicingLastChar("尺寸：".SplicingLastChar(item.StockSize.SplicingLastChar("# ")) ?? "") +
                                             "证书号：".SplicingLastChar(item.CertificateNo);

                                    // Gold price and sale fee are set only on stock-derived rows.
                                    // Cart-derived rows below leave them unset.
                                    resProductStock.GoldPrice = goldSellPrice;
                                    resProductStock.SellPrice = sellPrice;
                                    resProductStock.SaleOtherFeePrice = saleOtherFeePrice;
                                    resProductStock.PriceMechanismId = product.PriceMechanismId;
                                    resProductStock.MainStoneMark = product.MainStoneMark;
                                    resProductStock.SpecialMark = ConvertMethod.GetSpecialMark(product.PriceMechanismId, product.SpecialMark);//0,热卖，1：秒杀，2：预售  

                                    resInlayProductStocks.Add(resProductStock);
                                    // A fresh instance is needed here so the row just added is not
                                    // overwritten by the next Mapper call.
                                    resProductStock = new ResInlayProductStock();
                                }
                            }
                        }
                    }
                }
            }

            //展示库存 购物车展示
            foreach (var product in productLists)
            {
                // Cart rows are built only for products with StockShowModel 1, and only when a
                // cart list was supplied.
                if (product.StockShowModel == 1 && resWinCarts != null)
                {
                    // Only the first cart entry for the product is used.
                    var item = resWinCarts?.FirstOrDefault(t => t.GoodsId == product.ProductId);

                    //克价成本
                    if (item != null)
                    {
                        // Cart rows are built from a fresh instance and are not mapped from a
                        // stock row.
                        resProductStock = new ResInlayProductStock();

                        double goldSellPrice = 0;
                        // The cart entry's CostPrice is the cost input, with 0 when it is absent.
                        double costPrice = item?.CostPrice ?? 0;//售价.
                        comparePriceAddId = GetClientAddPriceId(product?.PriceMechanismId, product?.GoldTypeId, "");
                        if (comparePriceAddId.IsEmpty() == false)
                        {
                            ClientAddPriceModel addPriceEntity = ClientAddPriceList.FirstOrDefault(t => t.PriceAddId == comparePriceAddId);

                            double otherFeePrice = 0;
                            double saleOtherFeePrice = 0;
                            double piece = 0;
                            double musicPacks = 2;
                            string ProcessFeeName = "";
                            bool addOk = false;

                            //性质密厂过滤
                            if (product.StockShowModel == 1 && (addPriceEntity?.AddPriceCategory == 3 || addPriceEntity?.AddPriceCategory == 1))
                            {
                                // StockShowModel is already 1 in this loop, so any product whose
                                // rule is category 1 or 3 gets no cart row.
                                continue;
                            }

                            // Unlike the stock loop, the product's MinGoldWeight is passed to the
                            // markup analysis.
                            AnalyzeAddPriceModel(ClientAddPriceList, comparePriceAddId, costPrice, 0, 0, ref otherFeePrice, ref saleOtherFeePrice, ref musicPacks, ref ProcessFeeName, ref addOk, product.MinGoldWeight);

                            if (addOk)
                            {
                                // The cart entry's gold weight drives the sale price, with 0 when
                                // it is absent.
                                var sellPrice = GetMallSellPrice(item?.GoldWeight ?? 0, saleOtherFeePrice, 0, goldSellPrice, costPrice, musicPacks, ref goldSellPrice, ref piece, addPriceEntity);

                                // Same keep rule as the stock loop: a non-zero price that is above
                                // cost.
                                if (sellPrice == 0 || costPrice >= sellPrice)
                                {

                                }
                                else
                                {
                                    if (addOk)
                                    {
                                        // Cart rows carry only gold type and category, with no
                                        // weights, stones or certificate.
                                        resProductStock.GoodsParameters = product.GoldTypeName + product.CategoryName;

                                        if (expendModel != null && expendModel.Four9ToThree9Mark && product.Four9ToThree9Mark == 1)
                                        {
                                            // Purity text is rewritten here on the output row
                                            // itself, not on the product as the stock loop does.
                                            resProductStock.Title = resProductStock.Title?.Replace("足金999.9", "足金999");
                                            resProductStock.GoodsParameters = resProductStock.GoodsParameters.Replace("足金999.9", "足金999");
                                        }

                                        resProductStock.SellPrice = sellPrice;
                                        resProductStock.PriceMechanismId = product.PriceMechanismId;
                                        resProductStock.SpecialMark = ConvertMethod.GetSpecialMark(product.PriceMechanismId, product.SpecialMark);//0,热卖，1：秒杀，2：预售  

                                        resInlayProductStocks.Add(resProductStock);


                                    }
                                }
                            }
                        }
                           
                    }                    
                }
            }

            // A product can appear both as stock rows and as one cart row in the returned list.
            return resInlayProductStocks;
        }
    }
}
