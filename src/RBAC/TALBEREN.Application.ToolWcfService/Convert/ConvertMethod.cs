/*
 * Builds shopping-cart records from an add-to-cart request and turns stored cart records back into
 * app cart rows, checking each against current product and stock lists that the caller loads
 * beforehand. AddCartConvertV2 extends the add request: for each requested item it picks either a
 * barcode-level stock item or a style-level product, skips anything unsellable, and fills a
 * CartShopEntity with prices, an image URL and a descriptive text, reporting failure through the
 * out Msg. ResToCartListV2 matches each stored cart entry to live product and stock data and
 * produces exactly one response row per entry. That row either carries an error or is priced from
 * the stock record, plus any certificate fee. The two methods do not call each other.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.AliOss;
using OssImage = TALBEREN.Application.ToolEntity.AliOss.OssImage;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Util;
using Learun.Util.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TALBEREN.Application.ToolWcfService
{
    /// <summary>
    /// 接口转化专用（接口内一些结果转化）
    /// </summary>
    public static partial class OwnDataConvertV2
    {
        /// <summary>
        /// 购物车转化
        /// </summary>
        /// <param name="data">请求内容</param>
        /// <param name="StockLists">商品</param>
        /// <param name="ProductLists">商品详情</param>
        /// <param name="StockExpList">扩展库存信息</param>
        /// <returns></returns>
        public static List<CartShopEntity> AddCartConvertV2(this ReqAddStoreCart data, List<ResProductStockList> StockLists, List<ResProductList> ProductLists, IEnumerable<StockExpansionEntity> StockExpList, out string Msg, int Device = 8)
        {
            // The image suffix depends only on Device, so it is looked up once here and reused for
            // every item.
            var list = new List<CartShopEntity>();
            string imagecategory = OssImage.GetOssImageByDevice(Device);
            // Msg starts empty, and a later item never clears a message set by an earlier one.
            Msg = "";
            foreach (var item in data.GoodsList)
            {
                var obj = new CartShopEntity();
                // A non-empty barcode selects a specific stock piece. Otherwise the item is
                // handled as a style product, matched by ProductId with a caller-supplied
                // quantity.
                if (!item.Barcode.IsEmpty())
                {
                    var barcode = item.Barcode;
                    // If several stock rows share a barcode, only the first is used.
                    var stock = StockLists.Where(x => x.Barcode == barcode).FirstOrDefault();
                    StockExpansionEntity mTopStockExpansionEntity = null;
                    if (stock == null)
                    {
                        // A single unknown barcode aborts the whole call with a null result,
                        // discarding items already built. This differs from the other checks,
                        // which only skip the item.
                        Msg = "库存异常，添加失败";
                        return null;
                    }
                    var product = ProductLists.Where(x => x.GoodsNo == stock.GoodsNo).FirstOrDefault();
                    // Items that cannot be sold at a profit are skipped silently. For example,
                    // cost 500 with sell 500 is dropped, as is any sell price of 0.
                    if (product == null || stock.SellPrice == 0 || product.CostPrice >= stock.SellPrice)
                    {
                        continue;
                    }

                    // Extended stone data is looked up only when the product is flagged for a main
                    // stone, the stock row is flagged as expanded, and a list was supplied.
                    // Otherwise mTopStockExpansionEntity stays null and the plain description
                    // below is kept.
                    if (product.MainStoneMark == 1 && StockExpList != null)
                    {
                        if (stock.ExpansionMark == 1)
                        {
                            mTopStockExpansionEntity = StockExpList.Where(x => x.StockId == stock.StockId).FirstOrDefault();
                        }
                    }
                    var costPrice = stock.CostPrice;
                    var goldPrice = stock.GoldPrice.ToDecimal();
                    var saleFeePrice = stock.SaleOtherFeePrice;

                    obj.GoldPrice = goldPrice;
                    obj.AddFeeName = "精品工费";
                    obj.Barcode = barcode;
                    obj.AddFee = saleFeePrice.ToDecimal();
                    obj.SellPrice = stock.SellPrice.ToDecimal();
                    obj.CostPrice = costPrice.ToDecimal();
                    obj.DiscountedPrice = 0;
                    obj.CreateDate = DateTime.Now;
                    obj.CreateUserId = data.UserId;
                    obj.CustomerId = data.UserId;
                    obj.CreateUserName = data.UserName;
                    obj.EnabledMark = 1;
                    obj.PLUSGoldPrice = stock.GoldPrice.ToDecimal();
                    obj.GoldWeight = stock.GoldWeight.ToDecimal();
                    obj.GoodsId = product.ProductId;
                    // Cuts any query string from the cover path, keeps the part before '?', then
                    // prefixes the configured base URL and appends the device suffix. For example,
                    // "a/b.jpg?v=2" becomes base + "a/b.jpg" + suffix.
                    obj.GoodsImg = Config.GetValue("aliossUrl") + product.CoverPicture.Substring(0, product.CoverPicture.IndexOf('?') > -1 ? product.CoverPicture.IndexOf('?') : product.CoverPicture.Length) + imagecategory;
                    obj.GoodsJson = product.ToJson();
                    obj.GoodsNo = stock.GoodsNo;
                    // The default description joins stone, gold type, barcode, category and gold
                    // weight, and is extended by the size and number appended below.
                    obj.Parameters = $"{stock.MainStoneName}{stock.GoldTypeName}（条码：{stock.Barcode}）{stock.CategoryName}，金重：{obj.GoldWeight}g，";
                    // A size is shown only when it is present, is not "0", and contains no "g".
                    // This keeps weight-style values out of the size text.
                    if (!stock.SizeStr.IsEmpty() && stock.SizeStr != "0" && !stock.SizeStr.Contains("g"))
                    {
                        obj.Parameters += "规格：" + stock.SizeStr + "，";
                    }
                    obj.Parameters += "NO编号：" + stock.InnerNumber;
                    if (mTopStockExpansionEntity != null)
                    {
                        // When extended stone data exists, the description built above is replaced
                        // entirely. It is rebuilt from gold type, barcode and category, and then
                        // gets only the stone, certificate, weight and size parts whose values are
                        // set.
                        obj.Parameters = stock.GoldTypeName + "(条码号：" + stock.Barcode + ")" + stock.CategoryName;
                        if (mTopStockExpansionEntity.MSNums > 0)
                        {
                            obj.Parameters += $"，主石-{mTopStockExpansionEntity.MSName}：{mTopStockExpansionEntity.MSNums}粒{mTopStockExpansionEntity.MSWeight}ct  {mTopStockExpansionEntity.MSColor} {mTopStockExpansionEntity.MSClea}";
                        }
                        if (mTopStockExpansionEntity.FSNums > 0)
                        {
                            obj.Parameters += $"，辅石-{mTopStockExpansionEntity.FSName}：{mTopStockExpansionEntity.FSNums}粒{mTopStockExpansionEntity.FSWeight}ct";
                        }
                        if (!mTopStockExpansionEntity.CertificateNo.IsEmpty())
                        {
                            obj.Parameters += "，证书NO：" + mTopStockExpansionEntity.CertificateNo;
                        }
                        if (mTopStockExpansionEntity.StockGoldWeight > 0)
                        {
                            obj.Parameters += $"，金重：{mTopStockExpansionEntity.StockGoldWeight}g";
                        }
                        if (mTopStockExpansionEntity.AccessoryWeight > 0)
                        {
                            obj.Parameters += $"，配件重：{mTopStockExpansionEntity.AccessoryWeight}g";
                        }
                        // Total weight is shown for any non-zero value, unlike the two weights
                        // above, which must be positive.
                        if (mTopStockExpansionEntity.StockTotalWeight != 0)
                        {
                            obj.Parameters += $"，总重：{mTopStockExpansionEntity.StockTotalWeight}g";
                        }
                        // A null SizeStr counts as not containing "g", so the stock size is still
                        // appended in that case.
                        if (!mTopStockExpansionEntity.StockSize.IsEmpty() && !(stock.SizeStr?.Contains("g") ?? false))
                        {
                            obj.Parameters += "，尺寸：" + mTopStockExpansionEntity.StockSize;
                        }
                    }
                    // A barcode item is a single physical piece, so its quantity is fixed at 1,
                    // whatever the request says.
                    obj.Quantity = 1;
                    obj.StockJson = stock.ToJson();
                    obj.Title = product.Title;
                    obj.CustomerEmployeeId = data.CustomerEmployeeId;
                    // This replaces the CreateUserId set earlier in this branch, so barcode items
                    // end up with ParentCustomerEmployeeId as creator.
                    obj.CreateUserId = data.ParentCustomerEmployeeId;
                    list.Add(obj);
                    // The item is added here and the loop continues, so the shared Add at the end
                    // of the loop body runs only for style items.
                    continue;
                }
                else
                {
                    var product = ProductLists.Where(x => x.ProductId == item.ProductId).FirstOrDefault();
                    // The stock row is used only for its parameter text. When no stock row shares
                    // the ProductId, Parameters becomes null.
                    var stock = StockLists.Where(x => x.ProductId == item.ProductId).FirstOrDefault();
                    if (product == null || product.SellPrice == 0 || product.CostPrice >= product.SellPrice)
                    {
                        continue;
                    }
                    // Products not shown as styles are rejected here. The message is recorded, but
                    // the loop goes on with the remaining items and still returns a list.
                    if (product.StockShowModel != 1)
                    {
                        Msg = "非款式商品，添加失败";
                        continue;
                    }
                    var saleFeePrice = product.SaleOtherFeePrice;
                    obj.Quantity = item.Quantity;
                    obj.AddFeeName = "精品工费";
                    obj.Barcode = product.GoodsNo;
                    obj.AddFee = saleFeePrice.ToDecimal();
                    obj.SellPrice = product.SellPrice.ToDecimal();
                    obj.CostPrice = product.CostPrice.ToDecimal();
                    obj.DiscountedPrice = 0;
                    obj.CreateDate = DateTime.Now;
                    obj.CreateUserId = data.UserId;
                    obj.CustomerId = data.UserId;
                    obj.CreateUserName = data.UserName;
                    obj.EnabledMark = 1;
                    // The displayed gold price is rounded to a whole number away from zero, for
                    // example 512.5 to 513. PLUSGoldPrice keeps the unrounded value.
                    obj.GoldPrice = Math.Round(product.GoldPrice.ToDecimal(), 0, MidpointRounding.AwayFromZero);
                    obj.PLUSGoldPrice = product.GoldPrice.ToDecimal();
                    // Without a specific piece, the style's minimum gold weight stands in as the
                    // item's gold weight.
                    obj.GoldWeight = product.MinGoldWeight.ToDecimal();
                    obj.GoodsId = product.ProductId;
                    obj.GoodsImg = Config.GetValue("aliossUrl") + product.CoverPicture.Substring(0, product.CoverPicture.IndexOf('?') > -1 ? product.CoverPicture.IndexOf('?') : product.CoverPicture.Length) + imagecategory;
                    obj.GoodsJson = product.ToJson();
                    obj.GoodsNo = product.GoodsNo;
                    obj.Parameters = stock?.GoodsParameters;
                    // Style items have no single stock row, so the stock JSON stays empty.
                    // UniqueId is set only on this path.
                    obj.StockJson = "";
                    obj.Title = product.Title;
                    obj.UniqueId = data.UniqueId;
                    obj.CustomerEmployeeId = data.CustomerEmployeeId;
                }
                list.Add(obj);
            }
            return list;
        }

        /// <summary>
        /// 返回app购物车
        /// </summary>
        /// <param name="CartList"></param>
        /// <returns></returns>
        public static List<ResPlusCartList> ResToCartListV2(IEnumerable<CartShopEntity> CartList, List<ResProductStockList> StockList
            , int Device, CertificateEntity Certificate, IEnumerable<ResProductList> ProductList
            , List<CertificateAlbumsProductEntity> certPriceList, IEnumerable<StockExpansionEntity> StockExpList, List<ResGetGoldPrice> winGoldPriceList
            , List<ShopSearchSetting> shopSearchSettings, List<ClientAddPriceModel> ClientAddPriceList, CustomerPlusEntity customerPlus)
        {
            // Kept at 1, so a certificate priced without gold weight is charged as a flat per-item
            // fee.
            int certificateSelectW = 1;//证书工费固定是客户的金重
            List<ResPlusCartList> list = new List<ResPlusCartList>();
            foreach (CartShopEntity item in CartList)
            {
                ResPlusCartList Resitem = new ResPlusCartList();
                // Looks up the live product by the cart's GoodsId. A product that has since
                // disappeared produces an error row instead of a priced one.
                ResProductList Productitem = ProductList.Where(x => x.ProductId == item.GoodsId).FirstOrDefault();
                Error Errors = new Error();
                bool IsEQ = true;
                Errors.Code = 0;
                Errors.Msg = "";
                item.GoodsJson.ToObject<ResProductList>();
                // A null StockList leaves Stockitem1 null, so the item is reported as sold below.
                ResProductStockList Stockitem1 = StockList?.Find(t => t.Barcode == item.Barcode);
                if (Productitem.IsNotEmpty())
                {
                    var tags = new List<string>();
                    // Fills tags by reference from the price mechanism, category and tag string.
                    // Tags stays unset on the row when nothing is produced.
                    ConvertMethod.ConvTagStrList(ref tags, Productitem.PriceMechanismId, Productitem.CategoryItemId, Productitem.TagsStr, "");
                    List<NormalTag> tgslist = new List<NormalTag>();
                    if (tags.IsNotEmptyList())
                    {
                        Common.TjCommon.GetTagNames(tags.ToList(), tgslist);
                        Resitem.Tags = tgslist;
                    }
                }
                else
                {
                    // This error row carries the CartId but no Barcode or prices, so the client
                    // can only identify the entry by its cart id.
                    Errors.Code = 1;
                    Errors.ErrorLevel = (int)ErrorLevelEnum.StockTitleOut;
                    Errors.Msg = "此商品款号（" + item.GoodsNo + "）已失效，请重新选择";
                    Errors.CartId = item.CartId;
                    Resitem.Error = Errors;
                    list.Add(Resitem);
                    continue;
                }

                // A barcode that no longer matches live stock is reported as sold, and the row
                // again holds only error data.
                if (Stockitem1 == null)
                {
                    Errors.Code = 1;
                    Errors.ErrorLevel = (int)ErrorLevelEnum.StockEnabledMark;
                    Errors.Msg = "此条码号【" + item.Barcode + "】商品已销售，请重新选择";
                    Errors.Barcode = item.Barcode;
                    Errors.CartId = item.CartId;
                    Resitem.Error = Errors;
                    list.Add(Resitem);
                    continue;
                }
                else if (Stockitem1.CostPrice >= Stockitem1.SellPrice)
                {
                    // Stock whose cost is at or above its sell price is reported as under
                    // maintenance rather than priced.
                    Errors.Code = 1;
                    Errors.ErrorLevel = (int)ErrorLevelEnum.StockTitleOut;
                    Errors.Msg = "此条码号【" + item.Barcode + "】产品维护中，请选择其他商品！";
                    Errors.Barcode = item.Barcode;
                    Errors.CartId = item.CartId;
                    Resitem.Error = Errors;
                    list.Add(Resitem);
                    continue;
                }

                if (IsEQ)
                {
                    var CostPrice = Stockitem1.CostPrice;
                    var GoldPrice = Stockitem1.GoldPrice;
                    // Category ids are compared in upper case, so a lower-case id in product data
                    // still matches the constant.
                    if (Productitem.CategoryItemId.ToUpper() == EnumCategoryItemId.CategoryItemIdTZJT)
                    {
                        GetClientAddPriceId(Productitem.PriceMechanismId, "", CategoryItemId: EnumCategoryItemId.CategoryItemIdTZJT);
                    }
                    else
                    {
                        GetClientAddPriceId(Productitem.PriceMechanismId, Productitem.GoldTypeId);
                    }
                    // The certificate fee is based on RealGoldWeight, while the row displays the
                    // stock's GoldWeight. The two can differ.
                    var GoldWeight = Stockitem1.RealGoldWeight;
                    Resitem.GoldWeight = Stockitem1.GoldWeight;
                    Resitem.Parameters = Stockitem1.GoodsParameters;
                    Resitem.GoldPrice = GoldPrice;
                    Resitem.CostPrice = CostPrice;
                    Resitem.SellPrice = Stockitem1.SellPrice;
                    Resitem.SaleOtherFeePrice = Stockitem1.SaleOtherFeePrice;
                    Resitem.ProcessFeeName = item.AddFeeName.IsEmpty() ? "精品工费" : item.AddFeeName;
                    Resitem.CartId = item.CartId;
                    Resitem.CreateDate = item.CreateDate.DateToString();
                    Resitem.Barcode = item.Barcode;
                    Resitem.GoodsId = item.GoodsId;
                    Resitem.GoodsImg = item.GoodsImg;
                    Resitem.GoodsNo = Stockitem1.GoodsNo;

                    decimal certPrice = 0;
                    Resitem.CertificatePice = 0;
                    Resitem.CertificateCategoryId = 0;
                    if (certPriceList != null)
                    {
                        // Only the first certificate price entry for the product is used.
                        var oCert = (from x in certPriceList
                                     where x.ProductId == Productitem.ProductId
                                     select x).FirstOrDefault();

                        if (oCert != null)
                        {
                            if (oCert.GoldMark == 1)//按金重计算
                            {
                                // A weight-based fee is the rate times the real gold weight,
                                // rounded up to a whole unit. For example, 12 × 3.45 = 41.4
                                // becomes 42. CertificateCategoryId 1 marks this case.
                                certPrice = Math.Ceiling((decimal)oCert.CertificatePrice * (decimal)GoldWeight.ToDecimal());
                                Resitem.CertificateCategoryId = 1;
                            }
                            else
                            {
                                // With certificateSelectW at 1, this is simply the listed
                                // certificate price. CertificateCategoryId 2 marks this case.
                                certPrice = certificateSelectW * (decimal)oCert.CertificatePrice;
                                Resitem.CertificateCategoryId = 2;
                            }

                            Resitem.CertificateId = oCert.CertificateCategoryId;

                        }
                    }

                    // With no list or no matching entry, the certificate fee stays 0.
                    Resitem.CertificatePice = certPrice.ToDouble();

                    //是否支持价格
                    Resitem.PriceMechanismMark = ConvertMethod.GetPriceMechanismMark(Productitem.PriceMechanismId);
                    //是否下架商品  
                    Resitem.NoStockMark = ConvertMethod.GetNoStockMark(Productitem.PriceMechanismId);
                    //是否特价商品
                    Resitem.SpecialMark = ConvertMethod.GetSpecialMark(Productitem.PriceMechanismId, Productitem.SpecialMark);
                    // The row shares this Errors object, so the cost check below updates the row's
                    // error in place.
                    Resitem.Error = Errors;

                    //当商品展示不是款式时，不显示商品价格
                    if (Productitem.StockShowModel != 1)
                    {
                        // Non-style products are shown with price support switched off, whatever
                        // the price mechanism says.
                        Resitem.PriceMechanismMark = 0;
                    }

                    Resitem.StockQuantity = Productitem.StockQuantity;
                    // A missing cart quantity becomes 0. Otherwise the stored value is converted
                    // through its text form.
                    Resitem.Quantity = item.Quantity == null ? 0 : int.Parse(item.Quantity.Value.ToString());
                    Resitem.Title = Productitem.Title;

                    // A non-positive live cost is treated as sold. Clearing IsEQ makes the block
                    // below overwrite the live values with the values stored in the cart.
                    if (Resitem.CostPrice <= 0)
                    {
                        Errors.Code = 1;
                        Errors.ErrorLevel = (int)ErrorLevelEnum.StockEnabledMark;
                        Errors.Barcode = item.Barcode;
                        Errors.Msg = "此条码号【" + item.Barcode + "】商品已销售，请重新选择";
                        Errors.CartId = item.CartId;
                        Resitem.Error = Errors;
                        IsEQ = false;
                    }
                }

                if (!IsEQ)
                {
                    Resitem.Barcode = item.Barcode;
                    Resitem.CartId = item.CartId;
                    // The fallback shows cart-time values with fixed rounding, all away from zero:
                    // discount and gold weight to 2 places, gold price and fee to 1 place, sell
                    // price to a whole number. Any missing value becomes 0.
                    Resitem.CostPrice = item.CostPrice == null ? 0 : double.Parse(item.CostPrice.Value.ToString());
                    Resitem.CreateDate = item.CreateDate.DateToString();
                    Resitem.DiscountedPrice = item.DiscountedPrice == null ? 0 : double.Parse(Math.Round(item.DiscountedPrice.Value, 2, MidpointRounding.AwayFromZero).ToString());
                    Resitem.GoldPrice = item.GoldPrice == null ? 0 : double.Parse(Math.Round(item.GoldPrice.Value, 1, MidpointRounding.AwayFromZero).ToString());
                    Resitem.GoldWeight = item.GoldWeight == null ? 0 : double.Parse(Math.Round(item.GoldWeight.Value, 2, MidpointRounding.AwayFromZero).ToString());
                    Resitem.GoodsId = item.GoodsId;
                    Resitem.GoodsImg = item.GoodsImg;
                    Resitem.GoodsNo = item.GoodsNo;
                    Resitem.Parameters = item.Parameters;
                    Resitem.Quantity = item.Quantity == null ? 0 : item.Quantity.Value;
                    Resitem.SaleFeePrice = item.Fee == null ? 0 : double.Parse(Math.Round(item.Fee.Value, 1, MidpointRounding.AwayFromZero).ToString());
                    Resitem.ProcessFeeName = item.AddFeeName.IsEmpty() ? "精品工费" : item.AddFeeName;
                    // For example, a stored sell price of 1234.5 is shown as 1235.
                    Resitem.SellPrice = item.SellPrice == null ? 0 : double.Parse(Math.Round(item.SellPrice.Value, 0, MidpointRounding.AwayFromZero).ToString());
                    Resitem.Title = item.Title;
                    // Fallback rows never carry a certificate fee, even if one was computed above.
                    Resitem.CertificatePice = 0;
                }
                // Each cart entry has been added exactly once by this point, either as an error
                // row earlier or as a priced or fallback row here.
                list.Add(Resitem);
            }
            return list;
        }
    }
}
