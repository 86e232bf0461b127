/*
 * Two static converters turn product and cart data into response lists. ResToCartListV2 matches
 * each cart entry to a product by GoodsId and to a stock row by Barcode. It emits either an
 * error-flagged model or one priced from stock, with tags and a certificate price. When the stock
 * cost is not positive, it falls back to the cart row's own stored values. ResInlayProductList
 * changes each incoming product in place: it resolves a client add-price id, may drop the product,
 * and may recompute SellPrice through AnalyzeAddPriceModel and GetMallSellPrice. It then builds
 * tags, the cover picture URL and OrderCountMode from cached configuration.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Cache.Base;
using Learun.Cache.Factory;
using Learun.Loger;
using Learun.Util;
using Learun.Util.Common;
using Learun.Util.Operat;

namespace TALBEREN.Application.ToolWcfService
{
    /// <summary>
    /// 自研业务 转化
    /// </summary>
    public static partial class OwnDataConvert
    {
        /// <summary>
        /// 商城--购物车转换并检查失效(V2,废弃buyType)
        /// </summary>
        /// <param name="CartList"></param>
        /// <param name="Device">ios;android;web;unknown;h5;weapps(微信小程序);wechat(微信浏览器);alipay(支付宝小程序);alipayweb(支付宝web)
        /// 商品图片类型：ios的图片格式webp(此类型无boot参数做boot优化了，但是可以转其他格式做boot优化，所以传进来统一处理)  
        /// wechat wap 图片格式webp 
        /// web 图片格式wepb 
        ///  alipay 图片格式png   
        /// weapps 图片格式jpg 
        /// android 图片格式webp 
        /// alipayweb 图片格式jpg 有boot参数
        /// /// </param>
        /// <param name="winGoldPriceList"></param>
        /// <param name="ClientAddPriceList"></param>
        /// <param name="customerPlus"></param>
        /// <returns></returns>
        public static List<ResPlusCartList> ResToCartListV2(IEnumerable<CartShopEntity> CartList, List<ResProductStockList> StockList, int Device, CertificateEntity Certificate, IEnumerable<ResProductList> ProductList, List<CertificateAlbumsProductEntity> certPriceList, IEnumerable<StockExpansionEntity> StockExpList, List<ResGetGoldPrice> winGoldPriceList, List<ShopSearchSetting> shopSearchSettings, List<ClientAddPriceModel> ClientAddPriceList, CustomerPlusEntity customerPlus)
        {
            // Fixed multiplier used only for the per-piece certificate price, so that price equals
            // CertificatePrice times 1.
            int ftc = 1;

            List<ResPlusCartList> resPlusCartLists = new List<ResPlusCartList>();

            // Every cart entry adds exactly one model to the result, either through one of the
            // early error branches or at the end of the loop.
            foreach (var item in CartList)
            {
                ResPlusCartList model = new ResPlusCartList();
                // FirstOrDefault yields null when no product carries this GoodsId; the check below
                // turns that into the invalid-product error.
                ResProductList product = ProductList.Where(x => x.ProductId == item.GoodsId).FirstOrDefault();// 通过ProductId 获取 带价格机制的商品基本信息
                var error = new Error();
                // IsError stays true while the row is usable and is set to false only when the
                // stock cost is not positive.
                bool IsError = true;
                error.Code = 0;
                error.Msg = "";
                var goodsJson = item.GoodsJson.ToObject<ResProductList>();// 购物车带价格信息
                // A null StockList makes stock null, so every found product then takes the
                // sold-out branch.
                var stock = StockList?.Find(t => t.Barcode == item.Barcode);

                if (product.IsNotEmpty())
                {
                    List<string> normalStrTags = new List<string>();
                    // ConvTagStrList fills normalStrTags by ref from the price mechanism, category
                    // and tag string; Tags stays unset when nothing is produced.
                    ConvertMethod.ConvTagStrList(ref normalStrTags, product.PriceMechanismId, product.CategoryItemId, product.TagsStr);
                    List<NormalTag> normalTags = new List<NormalTag>(); // 标志集合
                    if (normalStrTags.IsNotEmptyList())
                    {
                        Common.TjCommon.GetTagNames(normalStrTags.ToList(), normalTags);
                        model.Tags = normalTags;
                    }

                }
                else
                {
                    // ErrorLevel 4001 marks an invalid or maintained product, and 4002 a sold
                    // barcode; the first failing check decides the message.
                    error.Code = 1;
                    error.ErrorLevel = 4001;
                    error.Msg = $"此商品款号（{item.GoodsNo}）已失效，请重新选择";
                    error.CartId = item.CartId;
                    model.Error = error;
                    resPlusCartLists.Add(model);
                    continue;
                }

                // Runs only after the product was found, so the product check takes precedence
                // over the stock check.
                if (stock == null)// 非当前价格机制下的商品
                {
                    error.Code = 1;
                    error.ErrorLevel = 4002;
                    error.Msg = $"此条码号【{item.Barcode}】商品已销售，请重新选择";
                    error.Barcode = item.Barcode;
                    error.CartId = item.CartId;
                    model.Error = error;
                    resPlusCartLists.Add(model);
                    continue;
                }

                // Rejects any row whose cost is not below its sell price, e.g. cost 500 and sell
                // 500 gives the maintenance error.
                if (stock.CostPrice >= stock.SellPrice)
                {
                    error.Code = 1;
                    error.ErrorLevel = 4001;
                    error.Msg = $"此条码号【{item.Barcode}】产品维护中，请选择其他商品！";
                    error.Barcode = item.Barcode;
                    error.CartId = item.CartId;
                    model.Error = error;
                    resPlusCartLists.Add(model);
                    continue;
                }

                double CostPrice = stock.CostPrice; // 供货价
                double GoldPrice =stock.GoldPrice; // 本期克价 用于显示金价

                //根据价格机制获取关联加价设置 --是否管理同价机制
                 if (product.CategoryItemId.ToUpper() == EnumCategoryItemId.CategoryItemIdTZJT)
                { // 特种精品 

                    // Special-category products pass the category id and an empty gold type, while
                    // others pass the gold type and an empty category.
                    GetClientAddPriceId(product.PriceMechanismId, "", EnumCategoryItemId.CategoryItemIdTZJT);
                }
                else
                {
                    GetClientAddPriceId(product.PriceMechanismId, product.GoldTypeId, "");

                }


                // Actual gold weight from stock, used only for per-gram certificate pricing below.
                double realGoldWeight = stock.RealGoldWeight;
                model.GoldWeight = stock.GoldWeight; //克重
                model.Parameters = stock.GoodsParameters;
                model.GoldPrice = GoldPrice; // 本期克价
                model.CostPrice = CostPrice; // 供应价==成本价
                model.SellPrice = stock.SellPrice;
                model.SaleOtherFeePrice = stock.SaleOtherFeePrice;
                // An empty AddFeeName falls back to the default fee label.
                model.ProcessFeeName = item.AddFeeName.IsEmpty() ? "精品工费" : item.AddFeeName;
                model.CartId = item.CartId;
                model.CreateDate = item.CreateDate.DateToString();
                model.Barcode = item.Barcode;
                model.GoodsId = item.GoodsId;
                model.GoodsImg = item.GoodsImg;
                model.GoodsNo = stock.GoodsNo;

                // Defaults keep certificate price and category at 0 when the list is null or holds
                // no entry for this product.
                decimal certPrice = 0;
                model.CertificatePice = 0;
                model.CertificateCategoryId = 0;
                if (certPriceList != null)
                {
                    CertificateAlbumsProductEntity entity = certPriceList.Where(x => x.ProductId == product.ProductId).FirstOrDefault();
                    if (entity != null)
                    {
                        // GoldMark 1 prices per gram and rounds up, e.g. 2.5 × 3.1 g = 7.75 → 8
                        // with category 1; any other mark uses the flat price with category 2.
                        if (entity.GoldMark == 1)
                        {
                            certPrice = Math.Ceiling(entity.CertificatePrice.Value * realGoldWeight.ToDecimal()); 
                            model.CertificateCategoryId = 1; // 按克重
                        }
                        else
                        {
                            certPrice = ftc * entity.CertificatePrice.Value;
                            model.CertificateCategoryId = 2;
                        }
                        // CertificateId takes the entity's category id, while
                        // CertificateCategoryId holds the 1/2 pricing mode set above.
                        model.CertificateId = entity.CertificateCategoryId;
                    }
                }
                model.CertificatePice = certPrice.ToDouble();
                model.PriceMechanismMark = ConvertMethod.GetPriceMechanismMark(product.PriceMechanismId);
                model.NoStockMark = ConvertMethod.GetNoStockMark(product.PriceMechanismId);
                model.SpecialMark = ConvertMethod.GetSpecialMark(product.PriceMechanismId, product.SpecialMark);

                // For a valid row the error still has Code 0 and an empty message; the same object
                // is updated if the cost check below fails.
                model.Error = error;

                // Hidden stock display (any StockShowModel other than 1) forces PriceMechanismMark
                // to 0.
                if (product.StockShowModel != 1)
                {
                    model.PriceMechanismMark = 0;//如果库存隐形那就不显示库存
                }
                model.StockQuantity = product.StockQuantity;
                // A null quantity becomes 0.
                model.Quantity = item.Quantity == null ? 0 : int.Parse(item.Quantity.Value.ToString());
                model.Title = product.Title;

                // Reachable despite the earlier check when cost is zero or negative and sell is
                // higher, e.g. cost 0 and sell 100.
                if (model.CostPrice <= 0)
                {
                    error.Code = 1;
                    error.ErrorLevel = 4002;
                    error.Barcode = item.Barcode;
                    error.Msg = $"此条码号【{item.Barcode}】商品已销售，请重新选择";
                    error.CartId = item.CartId;
                    model.Error = error;
                    IsError = false;
                }

                // Overwrites the stock-based fields with the cart row's stored values. Rounding is
                // AwayFromZero: DiscountedPrice and GoldWeight to 2 places, GoldPrice and Fee to
                // 1, SellPrice to whole units (12.5 → 13). Tags and marks from the product are
                // kept, and the certificate price is reset to 0.
                if (!IsError) // 购物车数据不正常
                {
                    model.Barcode = item.Barcode;
                    model.CartId = item.CartId;
                    model.CostPrice = item.CostPrice == null ? 0 : double.Parse(item.CostPrice.Value.ToString());
                    model.CreateDate = item.CreateDate.DateToString();
                    model.DiscountedPrice = item.DiscountedPrice == null ? 0 : double.Parse(Math.Round(item.DiscountedPrice.Value, 2, MidpointRounding.AwayFromZero).ToString());
                    model.GoldPrice = item.GoldPrice == null ? 0 : double.Parse(Math.Round(item.GoldPrice.Value, 1, MidpointRounding.AwayFromZero).ToString());
                    model.GoldWeight = item.GoldWeight == null ? 0 : double.Parse(Math.Round(item.GoldWeight.Value, 2, MidpointRounding.AwayFromZero).ToString());
                    model.GoodsId = item.GoodsId;
                    model.GoodsImg = item.GoodsImg;
                    model.GoodsNo = item.GoodsNo;
                    model.Parameters = item.Parameters;
                    model.Quantity = item.Quantity == null ? 0 : item.Quantity.Value;
                    model.SaleFeePrice = item.Fee == null ? 0 : double.Parse(Math.Round(item.Fee.Value, 1, MidpointRounding.AwayFromZero).ToString());
                    model.ProcessFeeName = item.AddFeeName.IsEmpty() ? "精品工费" : item.AddFeeName;
                    model.SellPrice = item.SellPrice == null ? 0 : double.Parse(Math.Round(item.SellPrice.Value, 0, MidpointRounding.AwayFromZero).ToString());
                    model.Title = item.Title;
                    model.CertificatePice = 0;
                }


                // Valid rows and cost-fallback rows are both added here; the latter still carry
                // Code 1.
                resPlusCartLists.Add(model);//只获取本期价格机制下商品
            }

            return resPlusCartLists;
        }


        /// <summary>
        /// 内嵌商品参数检查(内嵌 仅仅使用计算方式及范围，过期及供货价（不为0）)
        /// </summary>
        /// <param name="Products"></param>
        /// <param name="Device"></param>
        /// <param name="winGoldPriceList"></param>
        /// <param name="ClientAddPriceList"></param>
        /// <param name="customer"></param>
        /// OrderCountMode==13（G计算公式）
        /// <returns></returns>
        public static List<ResInlayProductList> ResInlayProductList(List<ResInlayProductList> Products, int Device, List<ResGetGoldPrice> winGoldPriceList, List<ClientAddPriceModel> ClientAddPriceList,
            ClientCustomerMainEntity customer,SearchExpendModel expendModel=null)
        {
            #region 获取所需参数
            List<ResInlayProductList> resProductList = new List<ResInlayProductList>();
            // 0 when the customer or its PlusMark is null; value 2 selects the enterprise branch
            // below.
            int customerPlusMark = customer == null ? 0 : customer.PlusMark == null ? 0 : (int)customer.PlusMark;//用户类型 企业plus2
            // Device-specific suffix appended to the cover picture URL further down.
            string ossType = OssImage.GetOssImageByDevice(Device);
            // Shared across iterations but reassigned for every product before it is read.
            string comparePriceAddId = "";



            // 获取配置参数
            List<ResConfigDetailModel> _SelfScmCode = new ZJCommonInfo(null).GetCommonConfigDetail("SelfScmCodes");
            // 水贝通
            List<PlusTag> _SelfScmCode_SBT = _SelfScmCode?.Select(t => new PlusTag { TagId = t.ParameterValue, TagName = t.ParameterName }).ToList();

            // 获取配置参数
            List<ResConfigDetailModel> _OwnScmCode = new ZJCommonInfo(null).GetCommonConfigDetail("OwnScmCodes");
            // 自有款号---非水贝通
            List<PlusTag> _OwnScmCode_Normal = _OwnScmCode?.Select(t => new PlusTag { TagId = t.ParameterValue, TagName = t.ParameterName }).ToList();

            #endregion

            // Items are changed in place, so the caller's objects carry the edits, including
            // dropped ones. Only products with a non-empty add-price id that are not skipped reach
            // the result.
            foreach (var item in Products)
            {
                // The rewrite needs both the request flag and the product flag; Title is rewritten
                // directly, TagsStr only when not null.
                if (expendModel != null && expendModel.Four9ToThree9Mark && item.Four9ToThree9Mark == 1)
                {
                    item.Title = item.Title.Replace("足金999.9", "足金999");
                    item.TagsStr = item.TagsStr?.Replace("999.9", "999");
                }
                string hasStockMark = item.GoodsNo;
                if (customerPlusMark == 2)//企业PLUS(内部plus)
                {
                    var productCode=Str.GetProductCode(customer.CustomerIntId ?? 0, item.ProductIntId);
                }

                // URL-safe Base64 of "NO：" plus the goods number: '/' becomes '_' and '+' becomes
                // '-'.
                string enWater = Str.Base64Encode(Encoding.UTF8, "NO：" + hasStockMark).Replace('/', '_').Replace('+','-');

                ResInlayProductList model = new ResInlayProductList();
                // model then refers to the same object as item, so the new instance created above
                // is not kept.
                model = item;

                double minPrice = 0;
                // Starts at the incoming sell price and is passed by ref to GetMallSellPrice,
                // which may change it.
                double realCostPrice = item.SellPrice;

                //根据价格机制获取关联加价设置 --是否管理同价机制
                    comparePriceAddId = GetClientAddPriceId(item.PriceMechanismId, item.GoldTypeId, "");

                // A product whose mechanism yields no add-price id is neither priced nor added to
                // the result.
                if (!comparePriceAddId.IsEmpty())
                {
                    // Null when no setting matches; later reads use null-conditional access or the
                    // null check before the price is written.
                    ClientAddPriceModel clientAddPriceModel = ClientAddPriceList.FirstOrDefault(t => t.PriceAddId == comparePriceAddId);
                    #region 需要修改的参数
                    double retailGwWlPrice = 0; // 零售 克到克价（运费）
                    double retailOhterFironPrice = 0; // 零售 克到克以外的综合费用（工费）
                    double backSellingPrice = item.SellPrice;
                    realCostPrice = item.SellPrice;
                    #endregion

                    #region 是否 需要计算原价等状态 无库存、一口价、规格展示
                    // Default rate of 2, which AnalyzeAddPriceModel may overwrite through ref.
                    double sellChangeRate = 2;
                    string remark = "";


                    // With visible stock, add-price categories 3 and 1 drop the product entirely.
                    if (item.StockShowModel == 1)
                    {
                        if (clientAddPriceModel?.AddPriceCategory == 3)
                        {
                            continue;//一口价比例隐形那就直接淘汰
                        }
                        if (clientAddPriceModel?.AddPriceCategory == 1)
                        {
                            continue;// 隐  规格展示
                        }
                    }
                    #endregion

                    #region 解析自动调价计算方式

                    bool goldWeightRange = false; // 克重区间


                    // Fills the retail fees, change rate, remark and the goldWeightRange flag by
                    // ref from the matching add-price setting.
                    AnalyzeAddPriceModel(ClientAddPriceList, comparePriceAddId, item.SellPrice, (double)item.SaleOtherFeePrice, 0, ref retailGwWlPrice, ref retailOhterFironPrice, ref sellChangeRate, ref remark, ref goldWeightRange, 0);

                    #endregion
                    // Only when goldWeightRange is set is SellPrice recomputed; otherwise the
                    // product keeps its incoming price.
                    if (goldWeightRange) // 按照克重区间计算运费
                    {

                        // 根据运费 计算最小售价 
                        double MallSellPrice = GetMallSellPrice(0, retailOhterFironPrice, 0, 0, item.SellPrice, sellChangeRate, ref realCostPrice, ref minPrice, clientAddPriceModel);
                         
                        #region 判断库存情况， ==null 传过来的数据库存就等于0
                        if (goldWeightRange)
                        {

                            // If the computed price is 0 or not below the original, it is
                            // recomputed from the computed price and falls back to realCostPrice
                            // when still 0. Otherwise the original is kept, e.g. sell 1000 and
                            // computed 1200 → recompute, but computed 800 → keep 1000.
                            if (MallSellPrice == 0 || item.SellPrice <= MallSellPrice) // 如果计算出来的零售价格比安全价格还小 则用默认的零售价格进行参考 (售价大于原价-_SgtSafetyPrice(默认300))
                            {
                                MallSellPrice = GetMallSellPrice(0, retailOhterFironPrice, 0, 0, MallSellPrice, sellChangeRate, ref realCostPrice, ref minPrice, clientAddPriceModel);
                                MallSellPrice = MallSellPrice == 0 ? realCostPrice : MallSellPrice;
                            }
                            else
                            {
                                MallSellPrice = backSellingPrice;
                            }

                            if (goldWeightRange) // 如果使用克重区间的加价幅度
                            {

                                if (clientAddPriceModel != null)
                                {

                                    // Matches categories 1 or 2 with GoldWeightShopMark 0, or
                                    // category 3 where max weight is within the group weight or
                                    // exceeds it with a setting whose mark is 0. For such
                                    // products, those with a main stone then show weight 0.
                                    if ((clientAddPriceModel.AddPriceCategory == 1 || clientAddPriceModel.AddPriceCategory == 2) &&(clientAddPriceModel.ShopSearchSetting?.GoldWeightShopMark ==0)
                                        || clientAddPriceModel.AddPriceCategory ==3 && ((item?.MaxGoldWeight <= clientAddPriceModel.GroupGoldWeight || (clientAddPriceModel.ShopSearchSetting != null && (item?.MaxGoldWeight > clientAddPriceModel.GroupGoldWeight && clientAddPriceModel.ShopSearchSetting?.GoldWeightShopMark == 0)))))
                                    {
                                        if (item.MainStoneMark.ToBool()) // 如果该商品有主石则克重显示为0
                                        {
                                            item.MinGoldWeight = 0;
                                            item.MaxGoldWeight = 0;
                                        }
                                    }
                                    
                                    // 根据 系统设置-加价设置-（副石/链条)分克工费-计费方式  0=不单独计算 1=单独计算  2=订制计算
                                    if (clientAddPriceModel.ShopSearchSetting?.FeePriceMark == 0)
                                    {
                                        retailOhterFironPrice = 0;
                                    }

                                    // A positive BaotouRange is added on top, e.g. 1000 + 50 =
                                    // 1050.
                                    if (expendModel != null && expendModel.BaotouRange > 0)
                                    {
                                        MallSellPrice = MallSellPrice + expendModel.BaotouRange;
                                    }
                                    // SellPrice is written only when an add-price setting was
                                    // found.
                                    item.SellPrice = MallSellPrice;

                                }
                            }
                        }
                        #endregion
                    }



                    #region 数据整理

                    // Null or empty tags become "", and trailing commas are trimmed, e.g. "a,b,,"
                    // → "a,b".
                    item.TagsStr = item.TagsStr.IsEmpty()?"" : item.TagsStr;
                    item.TagsStr = item.TagsStr.TrimEnd(',');//返回带有结尾字符被移除了的原始字符串
                    List<string> normalStrTags = new List<string>();
                    ConvertMethod.ConvTagStrList(ref normalStrTags, item.PriceMechanismId, "", item.TagsStr);
                    List<NormalTag> normalTags = new List<NormalTag>(); // 标志集合
                    if (normalStrTags.IsNotEmptyList())
                    {
                        Common.TjCommon.GetTagNames(normalStrTags.ToList(), normalTags);
                        item.Tags = normalTags;
                    }

                    // Drops any query string and wraps the path with the configured aliossUrl and
                    // the device suffix, e.g. "img/a.jpg?x=1" → aliossUrl + "img/a.jpg" + suffix.
                    item.CoverPicture = Config.GetValue("aliossUrl") + item.CoverPicture.Substring(0, item.CoverPicture.IndexOf('?')>-1? item.CoverPicture.IndexOf('?'):item.CoverPicture.Length) + ossType;

                    item.PriceMechanismMark = ConvertMethod.GetPriceMechanismMark(item.PriceMechanismId);
                    item.PriceMechanismType = ConvertMethod.GetPriceMechanismType(item.PriceMechanismId);
                    item.NoStockMark = ConvertMethod.GetNoStockMark(item.PriceMechanismId);
                    item.SpecialMark = ConvertMethod.GetSpecialMark(item.PriceMechanismId, item.SpecialMark);

                    item.StockNums = item.StockNums;

                    models_ClientPublicConfig _models_ClientPublicConfig = null;
                    models_CustomerPublicDetails _models_CustomerPublicDetails = null;
                    // Cached customer details take precedence over client config; if both caches
                    // are empty, OrderCountMode is left unchanged.
                    _models_ClientPublicConfig = (models_ClientPublicConfig)CacheFactory.CaChe().GetCache<models_ClientPublicConfig>(CacheKeyName.ClientPublicConfig);
                    _models_CustomerPublicDetails = (models_CustomerPublicDetails)CacheFactory.CaChe().GetCache<models_CustomerPublicDetails>(CacheKeyName.CustomerPublicDetails);
                    if (_models_CustomerPublicDetails != null)
                    {
                        item.OrderCountMode = _models_CustomerPublicDetails.OrderCountMode;
                    }else if (_models_ClientPublicConfig != null)
                    {
                        item.OrderCountMode = _models_ClientPublicConfig.OrderCountMode;
                    }
                    // Mode 13 replaces a zero OrderCount with GetNumOne(1) and then multiplies by
                    // 14, e.g. 3 → 42.
                    if (item.OrderCountMode == 13) 
                    {
                        if (item.OrderCount == 0)
                        {
                            item.OrderCount = Str.GetNumOne(1).ToInt();
                        }
                        item.OrderCount = item.OrderCount * (14).ToInt();
                    }

                    // Reached only by products that passed the add-price and visibility checks.
                    resProductList.Add(item);
                    #endregion
                }
            }
            // Holds the same objects as the input, in input order, minus the dropped products.
            return resProductList;
        }

    }
}
