/*
 * Builds the product detail sent to clients. It fills the given product with watermarked image
 * URLs, a computed selling price and display flags. If the request asks for it and the product is
 * flagged, 999.9 purity text is shortened to 999 first. Each image URL joins the aliossUrl config
 * base, the stored path, an OssImage size suffix and a text watermark carrying the goods number,
 * and a few fixed pictures are added by category and price mechanism. Prices come from the
 * customer's cached price mechanism, a fallback purity base and the gold price list, passed
 * through PriceMechanismUtil in two steps, then rounded and blanked by mechanism, cost and stock
 * rules.
 */
using TALBEREN.Application.ToolEntity.AliOss;
using Dapper;
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolService.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Util;
using Learun.Util.Common;
using Senparc.CO2NET;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using Tasks = System.Threading.Tasks;
using OssImage = TALBEREN.Application.ToolEntity.AliOss.OssImage;

namespace TALBEREN.Application.ToolWcfService
{
    public static partial class OwnDataConvertV2
    {
        /// <summary>
        /// 处理产品信息
        /// </summary>
        /// <returns></returns>
        public static ResProduct ResProduct(ResProduct Product, List<ImageAlbumsEntity> ImageAlbumsList, List<ResGetGoldPrice> winGoldPriceList, List<ClientAddPriceModel> ClientAddPriceList, ClientCustomerMainEntity customer = null, SearchExpendModel expendModel = null)
        {
            // PriceMechanismUtil is built with null here, and both pricing steps below go through
            // this one instance.
            var pmUtil = new PriceMechanismUtil(null);
            var model = new ResProduct();
            // Purity text is shortened only when both the request flag and the product's own
            // Four9ToThree9Mark (1) are set; for example a title 足金999.9手镯 becomes 足金999手镯. The
            // same request flag is passed to the price mechanism lookup further down.
            if (expendModel != null && expendModel.Four9ToThree9Mark)
            {
                if (Product.Four9ToThree9Mark == 1)
                {
                    Product.Title = Product.Title.Replace("足金999.9", "足金999");
                    // TagsStr goes through ?. and stays null when null; Title and GoldTypeName are
                    // used without a null check.
                    Product.TagsStr = Product.TagsStr?.Replace("999.9", "999");
                    Product.GoldTypeName = Product.GoldTypeName.Replace("999.9", "999");
                }
            }
            #region 处理产品水印
            // From here model holds the product's values, including the purity text replaced
            // above, and every later write lands in what is returned.
            model = Product;
            #region 生产编号
            // With no customer the code is 0.
            int code = customer?.CustomerIntId ?? 0;
            Str.GetProductCode(code, Product.ProductIntId);//生产编号
                                                                         //中文变成base64方法 方便作为水印放在图片上
            var NewText = Str.Base64Encode(Encoding.UTF8, "NO：" + Product.GoodsNo).Replace('/', '_').Replace('+', '-');
            #endregion
            // One watermark suffix is shared by the cover and every album image; it puts the text
            // at offset 20,20 with size 14.
            var water = "/watermark,type_d3F5LXplbmhlaQ,size_14,text_" + NewText + ",y_20,x_20";
            //添加产品封面图,面图首图水印
            model.CoverPicture = Config.GetValue("aliossUrl") + Product.CoverPicture + OssImage.i1000 + water;
            // Both dates go through Convert.ToDateTime and come back as strings from
            // CommonMethod.DateToString.
            model.CreateDate = CommonMethod.DateToString(Convert.ToDateTime(Product.CreateDate));
            model.GoldTypeItemName = Product.GoldTypeItemName;
            model.InternalGoodsNo = Product.InternalGoodsNo;
            model.ModifyDate = CommonMethod.DateToString(Convert.ToDateTime(Product.ModifyDate));
            //查看单个产品详情
            //区分大小图返回到前端
            //转换多个产品图路径
            var plusPictures = new List<PlusPictures>();
            // Album images keep the order of ImageAlbumsList, and the fixed pictures below are
            // appended after them in the order of the checks.
            foreach (var item in ImageAlbumsList)
            {
                var pic = new PlusPictures();
                pic.Picture = Config.GetValue("aliossUrl") + item.OriginalPath + OssImage.i800 + water;
                pic.Thumbnail = Config.GetValue("aliossUrl") + item.OriginalPath + OssImage.i500 + water;
                plusPictures.Add(pic);
            }
            // The product's CategoryItemId is upper-cased before the comparison, so its letter
            // case does not matter. The 5D price mechanism skips this picture.
            if (Product.CategoryItemId.ToUpper() == EnumCategoryItemId.CategoryItemIdLFSZ && Product.PriceMechanismId != EnumPriceMechanism.PriceMechanism5D)
            {
                var pic = new PlusPictures()
                {
                    Picture = "https://img.goldshop.example/Common/ProductDetail/longfengsz_20220711110635.jpg" + OssImage.i800,
                    Thumbnail = "https://img.goldshop.example/Common/ProductDetail/longfengsz_20220711110635.jpg" + OssImage.i800,
                };
                plusPictures.Add(pic);
            }
            // Needs both the SZ category and 贵妃 in the title, which has already been shortened if
            // that applied.
            if (Product.CategoryId == EnumCategoryId.GoldTypeIdSZ && Product.Title.Contains("贵妃"))
            {
                var pic = new PlusPictures()
                {
                    Picture = "https://img.goldshop.example/Common/temp/guifeizuo_20240124101022.jpg" + OssImage.i800,
                    Thumbnail = "https://img.goldshop.example/Common/temp/guifeizuo_20240124101022.jpg" + OssImage.i800,
                };
                plusPictures.Add(pic);
            }
            // Unlike the two fixed pictures above, this one has no size suffix. None of the fixed
            // pictures carries the watermark.
            if (Product.PriceMechanismId == EnumPriceMechanism.PriceMechanismLDXL)
            {
                var pic = new PlusPictures()
                {
                    Picture = "https://img.goldshop.example/Common/ProductDetail/luodian_20240403092237.jpg",
                    Thumbnail = "https://img.goldshop.example/Common/ProductDetail/luodian_20240403092237.jpg",
                };
                plusPictures.Add(pic);
            }
            model.Pictures = plusPictures;
            #endregion

            //2023-10-12 V2新增基础数据缓存
            var diclistdc = new DataCenterV2();
            //2023-04-10 直接从缓存读取客户的价格机制
            var userPriceMechanismCacheList = diclistdc.GetAllPriceMechanismDetails(customer?.CustomerId);
            //2023-10-12 V2通用素女足金价格加价信息
            var commonV2GoldTypePriceAddList = diclistdc.GetCommonV2GoldTypePriceAdd();
            //获取价格机制信息 黄金加价信息
            var userPriceMechanismCache = pmUtil.GetPriceMechanismDetails(userPriceMechanismCacheList, model.PriceAddId, model.GoldTypeId, expendModel != null && expendModel.Four9ToThree9Mark);
            //2023-10-12 V2赋值默认素金成色基准价
            userPriceMechanismCache.GoldTypePriceBase = userPriceMechanismCache.GoldTypePriceBase ?? commonV2GoldTypePriceAddList.Where(n => n.GoldTypeId == model.GoldTypeId)?.FirstOrDefault()?.GoldTypePriceBase;
            //重新获取平台昨日收盘黄金基准价：今日开盘金价
            var basePrice = OwnDataConvert.GetBasePrice(winGoldPriceList, userPriceMechanismCache.GoldTypePriceBase);
            model.SaleFeePrice = model.MinSaleFeePrice;
            //2023-10-12 新增V2素金成色价格添加
            //主料成本（客户自己的克重*当前客户平台实时金价）+价格机制加价：加磨具字段
            model.CostPrice = pmUtil.PlatformPriceAdd<ResProduct>(basePrice, model, model.SellPrice.ToString(), model.MinGoldWeight, model.MinSaleOtherFeePrice);
            //价格机制价格加价转精品售价
            //2023-10-12 V2新增素女足金类型价格添加
            var dataResult = pmUtil.GetSellingPrice<ResProduct>(basePrice, model.CostPrice.ToString(), model, model.MinGoldWeight, model.MinSaleOtherFeePrice, userPriceMechanismCache);
            var goldPrice = dataResult.goldPrice;
            var sellPrice = dataResult.sellPrice;
            var priceRecord = dataResult.accessoryFeePrice;
            double sametal = dataResult.saleOtherFeePrice;

            // Rounding is away from zero. A computed sell price of 1234.5 becomes "1235" in whole
            // yuan, and 12.125 becomes 12.13 in the two-decimal fields.
            model.GoldPrice = Math.Round(goldPrice, 2, MidpointRounding.AwayFromZero);//金价   ---- 值让前段没有作用
            model.SellPrice = Math.Round(sellPrice.ToDouble(), 0, MidpointRounding.AwayFromZero).ToString();//售价  ---- 就是结果值
            model.MinSaleOtherFeePrice = Math.Round(sametal, 2, MidpointRounding.AwayFromZero);//总加价
            model.AccessoryFeePrice = Math.Round(priceRecord, 0, MidpointRounding.AwayFromZero);//素身价_元/克（加价比例）
            model.ProcessFeeName = "精品工费";
            // Fee fields are cleared after rounding in three cases: fees are off (FeeOpenMark 0),
            // PriceAddMode is 2, or PriceAddMode is 3 and the group weight reaches the product
            // weight. For example, a group weight of 10 g clears them for an 8 g product but keeps
            // them for 12 g. This runs before the weights are zeroed below, so the real
            // MinGoldWeight is compared.
            if (userPriceMechanismCache?.FeeOpenMark == 0 || userPriceMechanismCache.PriceAddMode == 2 || (userPriceMechanismCache.PriceAddMode == 3 && userPriceMechanismCache.GroupGoldWeight.Value.ToDouble() >= model.MinGoldWeight))
            {
                model.MinSaleOtherFeePrice = 0.0;//总加价
                model.AccessoryFeePrice = 0.0;
                model.ProcessFeeName = "";
            }
            // When the mechanism's GoldWeightShopMark is 0, both weights are sent as 0 instead of
            // the real weight.
            if (userPriceMechanismCache != null && userPriceMechanismCache.GoldWeightShopMark == 0)//0：产品详情；1：商铺产品列表；2：商铺首页产品列表
            {
                model.MinGoldWeight = 0;//克重
                model.MaxGoldWeight = 0;//克重
            }
            // A cost of zero or less gives a selling price of "0", whatever GetSellingPrice
            // returned.
            if (model.CostPrice <= 0)//成本价=0 售价=0
            {
                model.SellPrice = "0";  //售价
            }
            #region 行业标签
            // Null tags become empty, then trailing commas are dropped: "A,B,," gives "A,B".
            var temptagsStr = model.TagsStr == null ? "" : model.TagsStr;
            model.TagsStr = temptagsStr.TrimEnd(',');
            var tgaNameList = new List<string>();
            // Tag names come from the price mechanism, the category item and the cleaned tag
            // string, and are collected into tgaNameList.
            ConvertMethod.ConvTagStrList(ref tgaNameList, Product.PriceMechanismId, Product.CategoryItemId, model.TagsStr);
            // 标签对象
            List<NormalTag> tagsV2 = new List<NormalTag>();
            // Tags is set only when at least one name was found; otherwise it keeps the product's
            // value.
            if (tgaNameList.IsNotEmptyList())
            {
                //根据标签名称转成对象
                TjCommon.GetTagNames(tgaNameList.ToList(), tagsV2);
                model.Tags = tagsV2;
            }
            #endregion
            //价格机制简称赋值：素金系和首饰：显示   贵金属：不显示
            model.PriceMechanismMark = ConvertMethod.GetPriceMechanismMark(model.PriceMechanismId);
            model.PriceMechanismType = ConvertMethod.GetPriceMechanismType(model.PriceMechanismId);
            //是否有货标记   素金系和贵金属：true   首饰：false
            model.NoStockMark = ConvertMethod.GetNoStockMark(model.PriceMechanismId);
            // The final NoStockMark is the product's StockShowModel. PriceMechanismMark is that
            // value when it is 1 and 0 otherwise.
            model.NoStockMark = Product.StockShowModel;//new添加：提货模式显示库存，1:自提模式显示库存
            model.PriceMechanismMark = Product.StockShowModel;//new添加：
            if (Product.StockShowModel != 1)
            {
                model.PriceMechanismMark = 0;//new添加：提货模式显示库存，1:自提模式显示库存
            }
            //产品详情
            if (!Product.Content.IsEmpty())
            {
                // Content is HTML-decoded only when non-empty; otherwise it keeps the product's
                // value.
                model.Content = WebHelper.HtmlDecode(Product.Content);
            }
            model.VideoUrl = Product.VideoUrl;
            //库存为0显示补货
            if (model.StockQuantity == 0)
            {
                // Zero stock replaces the price with the 补货中 label. This comes after the zero-cost
                // rule, so the label wins over "0".
                model.SellPrice = "补货中";
            }
            if (model.OrderCount == 0)
            {
                model.OrderCount = Str.GetNumOne().ToInt();
            }
            model.OrderCount = Product.OrderCount;
            return model;
        }
    }
}
