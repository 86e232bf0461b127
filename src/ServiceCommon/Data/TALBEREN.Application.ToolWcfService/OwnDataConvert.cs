/*
 * Converts store order and cart data into the shapes the client sees. GetResOrderEntry2 copies a
 * fetched order and its accept and certificate parts into a response. For each entry it may zero
 * the gold weight, based on the client's price-add settings, and may rewrite purity text and tags.
 * It also totals gold-bar weight before setting the order countdown and attaching the
 * clerk-consumer model. AddCartConvertV2 builds cart rows from a cart request: each item is
 * resolved by barcode against stock rows, or by product id against products, and gets prices, an
 * image link and a descriptive parameter string.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolService;
using TALBEREN.Application.ToolWcfService.Common;
using Learun.Util;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using System;
using System.Collections.Generic;
using System.Linq;
using Learun.Util.Common;
using System.Security.Cryptography;
using evrador_Client_References.ICyteVexOrderApiServiceReference;

namespace TALBEREN.Application.ToolWcfService
{
    /// <summary>
    /// 智慧门店WCF数据转换
    /// </summary>
    public static partial class OwnDataConvert
    {
        #region 订单明细转换

        /// <summary>
        /// 订单明细转换
        /// </summary>
        /// <param name="winGetPlusOrderEntry"></param>
        /// <param name="ClientAddPriceList"></param>
        /// <param name="searchProducts"></param>
        public static ResPlusOrderEntry GetResOrderEntry2(ResWinGetPlusOrderEntry winGetPlusOrderEntry, List<ClientAddPriceModel> ClientAddPriceList, List<SearchProductMainModel> searchProducts = null)
        {
            // The response is filled by mapping, so its top-level fields come straight from the
            // source order; nested parts and the entry list are built separately below.
            ResPlusOrderEntry resEntry = new ResPlusOrderEntry();
            List<PlusOrderEntry> entryList = new List<PlusOrderEntry>();
            CommonMethod.Mapper<ResPlusOrderEntry, ResWinGetPlusOrderEntry>(winGetPlusOrderEntry, ref resEntry);
            OutAccept accept = new OutAccept();
            CommonMethod.Mapper<OutAccept, WinOutAccept>(winGetPlusOrderEntry.Accept, ref accept);
            resEntry.Accept = accept;
            OutCertificate certificate = new OutCertificate();
            CommonMethod.Mapper<OutCertificate, WinOutCertificate>(winGetPlusOrderEntry.Certificate, ref certificate);
            resEntry.Certificate = certificate;
            // The order-level gold tag turns on the purity rewrite. A missing tag counts as off,
            // so no entry text is changed.
            bool four9ToThree9 = winGetPlusOrderEntry.GoldTag?.Contains("[Four9ToThree9Mark]") ?? false;
            // One instance is mapped into per entry and then replaced after it is added to the
            // list, so each list element is a distinct object.
            PlusOrderEntry orderEntry = new PlusOrderEntry();
            double goldBarWeight = 0d;
            foreach (var entity in winGetPlusOrderEntry.OrderEntry)
            {
                // Entries whose category is the TZJT item look up their price-add id by category
                // alone. All other entries look it up by gold type, so the same mechanism can map
                // to different settings.
                string comparePriceAddId = "";
                if (entity.CategoryItemId.ToUpper() == EnumCategoryItemId.CategoryItemIdTZJT)
                {
                    comparePriceAddId = GetClientAddPriceId(entity.PriceMechanismId, "", EnumCategoryItemId.CategoryItemIdTZJT);
                }
                else
                {
                    comparePriceAddId = GetClientAddPriceId(entity.PriceMechanismId, entity.GoldTypeId, "");
                }
                // Only the first client price-add row with a matching id is used. With no match,
                // the setting is null and the entry's gold weight is left unchanged.
                var setting = ClientAddPriceList.FirstOrDefault(t => t.PriceAddId == comparePriceAddId)?.ShopSearchSetting;
                // The weight is captured before any zeroing, so the gold-bar total below still
                // uses the original weight.
                double goldWeight = entity.GoldWeight.ToDouble();
                if (setting != null)
                {
                    // Example with GroupGoldWeight 10 and category 3: weight 8 is zeroed. Weight
                    // 12 is zeroed only when GoldWeightShopMark is 0. For categories 1 and 2 the
                    // weight is zeroed whenever the mark is 0, whatever the weight.
                    bool byCategory = (setting.AddPriceCategory == 1 || setting.AddPriceCategory == 2) && setting.GoldWeightShopMark == 0;
                    bool byGroup = setting.AddPriceCategory == 3 && (goldWeight <= setting.GroupGoldWeight || (goldWeight > setting.GroupGoldWeight && setting.GoldWeightShopMark == 0));
                    if (byCategory || byGroup)
                    {
                        entity.GoldWeight = 0d;
                    }
                }
                // The mapping runs after the zeroing, so the response entry carries the adjusted
                // weight.
                CommonMethod.Mapper<PlusOrderEntry, WinOutOrderEntry>(entity, ref orderEntry);
                if (searchProducts.IsNotEmptyList())
                {
                    // Products are matched on GoodsId. With no match, the entry keeps its mapped
                    // title, parameters and tags, and adds nothing to the gold-bar total.
                    var searchProduct = searchProducts.FirstOrDefault(t => t.ProductId == entity.GoodsId);
                    if (searchProduct != null)
                    {
                        // The rewrite needs both the order-level tag and the product's own mark.
                        // The title, the parameters and the tag string each have the longer purity
                        // text replaced by the shorter one.
                        if (four9ToThree9 && searchProduct.Four9ToThree9Mark == 1)
                        {
                            orderEntry.Title = orderEntry.Title.Replace("足金999.9", "足金999");
                            orderEntry.Parameters = orderEntry.Parameters.Replace("足金999.9", "足金999");
                            orderEntry.Tags = TjCommon.GetTagNames(searchProduct.TagsStr?.Replace("999.9,", "999,"));
                        }
                        else
                        {
                            orderEntry.Tags = TjCommon.GetTagNames(searchProduct.TagsStr);
                        }
                        // Only products in the gold-bar category add their pre-zeroing weight to
                        // the total passed on to the countdown.
                        if (searchProduct.CategoryId == EnumCategoryId.GoldTypeIdJT)
                        {
                            goldBarWeight += goldWeight;
                        }
                    }
                }
                orderEntry.SpecialMark = ConvertMethod.GetSpecialMark(entity.PriceMechanismId, null);
                entryList.Add(orderEntry);
                orderEntry = new PlusOrderEntry();
            }
            // The countdown is set only after all entries are scanned, because it takes the full
            // gold-bar weight.
            GetOrderCountdown(resEntry, goldBarWeight, null);
            resEntry.OrderEntry = entryList;
            // The clerk-consumer model is looked up only when the order carries an OpenId, which
            // is sent as a small JSON object.
            if (resEntry.OpenId.IsNotEmpty())
            {
                resEntry.ClerkConsumerModel = new ClientConsumerMainBLL().GetResClerkConsumerModel(new { resEntry.OpenId }.ToJson());
            }
            return resEntry;
        }
        #endregion

        #region 加购物车组织 - 处理金条精品商品逻辑

        /// <summary>
        /// 加购物车组织 - 处理金条精品商品逻辑
        /// </summary>
        /// <param name="data"></param>
        /// <param name="StockLists"></param>
        /// <param name="ProductLists"></param>
        /// <param name="Device"></param>
        public static List<CartShopEntity> AddCartConvertV2(this ReqAddStoreCart data, List<ResProductStockList> StockLists, List<ResProductList> ProductLists, IEnumerable<StockExpansionEntity> StockExpList, out string Msg, int Device = 8)
        {
            // The image suffix depends on the device code, which defaults to 8, and is appended to
            // every thumbnail URL built below.
            List<CartShopEntity> retList = new List<CartShopEntity>();
            string endImage = OssImage.GetOssImageByDevice(Device); ;
            Msg = "";
            #region 循环处理
            // Items with a barcode are single stocked pieces (quantity 1); items without one are
            // style products that use the requested quantity.
            foreach (var item in data.GoodsList)
            {
                CartShopEntity cartShop = new CartShopEntity();
                if (!item.Barcode.IsEmpty())
                {
                    string barcode = item.Barcode;
                    // The first stock row with this barcode is used.
                    var stock = StockLists.Where(x => x.Barcode == barcode).FirstOrDefault();
                    StockExpansionEntity stockexp = null;
                    if (stock == null)
                    {
                        // A missing stock row aborts the whole call with a null result, dropping
                        // rows already built. A missing product or a bad price only skips the
                        // item.
                        Msg = "库存异常，添加失败";
                        return null;
                    }
                    var product = ProductLists.Where(x => x.GoodsNo == stock.GoodsNo).FirstOrDefault();
                    // Items are skipped when the sell price is zero or the cost is not below it.
                    // For example, cost 100 with sell 100 is skipped.
                    if (product == null || stock.SellPrice==0 || product.CostPrice >= stock.SellPrice)
                    {
                        continue;
                    }
                    // Expansion data is sought only for main-stone products whose stock row is
                    // flagged as expanded and when an expansion list was supplied.
                    if (product.MainStoneMark == 1 && StockExpList != null && stock.ExpansionMark == 1)
                    {
                        stockexp = StockExpList.Where(x => x.StockId == stock.StockId).FirstOrDefault();
                    }
                    double cpl = stock.CostPrice;
                    cartShop.GoldPrice = stock.GoldPrice.ToDecimal();
                    cartShop.AddFeeName = "精品工费";

                    #region 格式化参数

                    cartShop.Barcode = barcode;
                    cartShop.AddFee = stock.SaleOtherFeePrice.ToDecimal();
                    cartShop.SellPrice = stock.SellPrice.ToDecimal();
                    cartShop.CostPrice = cpl.ToDecimal();
                    cartShop.DiscountedPrice = 0;
                    cartShop.CreateDate = DateTime.Now;
                    cartShop.CreateUserId = data.UserId;
                    cartShop.CustomerId = data.UserId;
                    cartShop.CreateUserName = data.UserName;
                    cartShop.EnabledMark = 1;
                    cartShop.PLUSGoldPrice = stock.GoldPrice.ToDecimal();
                    cartShop.GoldWeight = stock.GoldWeight.ToDecimal();
                    cartShop.GoodsId = product.ProductId;
                    // Any query string is cut off the cover picture path before the configured
                    // base URL and device suffix are added. For example, "a/b.jpg?x=1" becomes
                    // "a/b.jpg".
                    cartShop.GoodsImg = Config.GetValue("aliossUrl") + product.CoverPicture.Substring(0, product.CoverPicture.IndexOf('?') > -1 ? product.CoverPicture.IndexOf('?') : product.CoverPicture.Length) + endImage; //图片缩略图
                    cartShop.GoodsJson = product.ToJson();
                    cartShop.GoodsNo = stock.GoodsNo;
                    cartShop.Parameters = string.Format("{0}{1}（条码：{2}）{3}，金重：{4}g，", stock.MainStoneName, stock.GoldTypeName, stock.Barcode, stock.CategoryName, cartShop.GoldWeight);
                    // Size is added only when present, not "0", and not a weight value containing
                    // "g".
                    if (!stock.SizeStr.IsEmpty() && stock.SizeStr != "0" && !stock.SizeStr.Contains("g"))
                    {
                        cartShop.Parameters += "规格：" + stock.SizeStr + "，";
                    }
                    cartShop.Parameters += "NO编号：" + stock.InnerNumber;
                    //这里加上放到那个商品信息库存上
                    if (stockexp != null)
                    {
                        // When expansion data exists, the parameter string built above is replaced
                        // completely. It is rebuilt from stone, certificate, weight and size
                        // details, and each part is appended only when it holds a value.
                        cartShop.Parameters = stock.GoldTypeName + "(条码号：" + stock.Barcode + ")" + stock.CategoryName;
                        if (stockexp.MSNums > 0)
                        {
                            cartShop.Parameters += string.Format("，主石-{0}：{1}粒{2}ct  {3} {4}", stockexp.MSName, stockexp.MSNums, stockexp.MSWeight, stockexp.MSColor, stockexp.MSClea);
                        }
                        if (stockexp.FSNums > 0)
                        {
                            cartShop.Parameters += string.Format("，辅石-{0}：{1}粒{2}ct", stockexp.FSName, stockexp.FSNums, stockexp.FSWeight);
                        }
                        if (!stockexp.CertificateNo.IsEmpty())
                        {
                            cartShop.Parameters += "，证书NO：" + stockexp.CertificateNo;
                        }
                        if (stockexp.StockGoldWeight > 0)
                        {
                            cartShop.Parameters += string.Format("，金重：{0}g", stockexp.StockGoldWeight);
                        }
                        if (stockexp.AccessoryWeight > 0)
                        {
                            cartShop.Parameters += string.Format("，配件重：{0}g", stockexp.AccessoryWeight);
                        }
                        if (stockexp.StockTotalWeight != 0)
                        {
                            cartShop.Parameters += string.Format("，总重：{0}g", stockexp.StockTotalWeight);
                        }
                        // Size from the expansion is skipped when the stock's own size is a weight
                        // value.
                        if (!stockexp.StockSize.IsEmpty()&& !(stock.SizeStr?.Contains("g") ?? false))
                        {
                            cartShop.Parameters += "，尺寸：" + stockexp.StockSize;
                        }
                    }
                    cartShop.Quantity = 1;
                    cartShop.StockJson = stock.ToJson();
                    cartShop.Title = product.Title;
                    cartShop.CustomerEmployeeId = data.CustomerEmployeeId;
                    cartShop.CreateUserId = data.ParentCustomerEmployeeId;
                    #endregion
                    // Barcode items are added here and then skip the shared add at the end of the
                    // loop, so each is added once.
                    retList.Add(cartShop);
                    continue;
                }
                else
                {
                    // The first product and first stock row with the requested product id are
                    // used. The stock row only supplies the parameter text and may be absent.
                    var product = ProductLists.Where(x => x.ProductId == item.ProductId).FirstOrDefault();
                    var stock = StockLists.Where(x => x.ProductId == item.ProductId).FirstOrDefault();
                    if (product == null || product.SellPrice == 0 || product.CostPrice >= product.SellPrice)
                    {
                        continue;
                    }
                    // Only products with StockShowModel 1 can be added without a barcode. Others
                    // set the message and are skipped, and processing goes on.
                    if (product.StockShowModel != 1)
                    {
                        Msg = "非款式商品，添加失败";
                        continue;
                    }
                    #region 格式化参数

                    cartShop.Quantity = item.Quantity;
                    cartShop.AddFeeName = "精品工费";
                    // With no barcode, the goods number fills the barcode field.
                    cartShop.Barcode = product.GoodsNo;
                    cartShop.AddFee = product.SaleOtherFeePrice.ToDecimal();
                    cartShop.SellPrice = product.SellPrice.ToDecimal();
                    cartShop.CostPrice = product.CostPrice.ToDecimal();
                    cartShop.DiscountedPrice = 0;
                    cartShop.CreateDate = DateTime.Now;
                    cartShop.CreateUserId = data.UserId;
                    cartShop.CustomerId = data.UserId;
                    cartShop.CreateUserName = data.UserName;
                    cartShop.EnabledMark = 1;
                    // The displayed gold price is rounded to a whole number away from zero, so
                    // 452.5 becomes 453. The PLUS gold price keeps the unrounded value.
                    cartShop.GoldPrice = Math.Round(product.GoldPrice.ToDecimal(), 0, MidpointRounding.AwayFromZero);
                    cartShop.PLUSGoldPrice = product.GoldPrice.ToDecimal();
                    // The product's minimum gold weight stands in for a piece weight, since no
                    // single stock piece is chosen.
                    cartShop.GoldWeight = product.MinGoldWeight.ToDecimal();
                    cartShop.GoodsId = product.ProductId;
                    cartShop.GoodsImg = Config.GetValue("aliossUrl") + product.CoverPicture.Substring(0, product.CoverPicture.IndexOf('?') > -1 ? product.CoverPicture.IndexOf('?') : product.CoverPicture.Length) + endImage; //图片缩略图
                    cartShop.GoodsJson = product.ToJson();
                    cartShop.GoodsNo = product.GoodsNo;
                    cartShop.Parameters = stock?.GoodsParameters;
                    cartShop.StockJson = "";
                    cartShop.Title = product.Title;
                    #region 仅修改添加意向单(App) 的 唯一标识

                    cartShop.UniqueId = data.UniqueId;
                    cartShop.CustomerEmployeeId = data.CustomerEmployeeId;
                    #endregion

                    #endregion


                }

                // Only items from the product-id branch reach this add; skipped items never do.
                retList.Add(cartShop);
            }
            #endregion
            // Returns the built rows, which may be empty when every item was skipped.
            return retList;

        }
        #endregion

    }
}
