/*
 * Converts the shopping-cart data returned by the cart service into the client-facing cart list,
 * and builds the add-to-cart and pre-order requests. Each ResToCartList overload walks the cart
 * rows in order and checks each one against local product and stock lists. Every row comes back as
 * one result entry, either priced from the stock row or carrying an Error that explains why it
 * cannot be bought. AddCartConvert overwrites the prices of incoming goods with local values and
 * drops goods whose price is invalid. GetReqAddWinOrder turns the checked cart rows into the order
 * request's cart and id arrays.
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
using zbs_Client_References.ICyteVexCommonServiceReference;
using zbs_Client_References.ICyteVexOrderApiServiceReference;

namespace TALBEREN.Application.ToolWcfService
{
    public static partial class OwnDataConvert
    {
        /// <summary>
        /// Produces exactly one result per cart row, in input order, so callers can match results
        /// to rows by CartId. Device, shopSearchSettings and customer are not read here.
        /// </summary>
        public static List<ResPlusCartList> ResToCartList(List<ResWinCartList> ResWinCartList, List<ResProductList> productLists, List<ResProductStockList> productStockLists, int Device, List<ShopSearchSetting> shopSearchSettings, ClientCustomerMainEntity customer, List<SearchProductMainModel> searchProducts = null, SearchExpendModel expendModel = null)
        {
            List<ResPlusCartList> returnLIist = new List<ResPlusCartList>();
            ResPlusCartList returnModel = new ResPlusCartList();

            foreach (var item in ResWinCartList)
            {
                // A fresh instance per row is needed because each one is added to the list;
                // reusing one object would make every entry point to the same data.
                returnModel = new ResPlusCartList();//每个商品实例化

                CommonMethod.Mapper(item, ref returnModel);


                #region  获取tag

                // The tags set here from searchProducts are replaced further down when the product
                // has tags of its own, so these survive only when that later step adds none.
                if (searchProducts.IsNotEmptyList())
                {
                    var tempProduct = searchProducts.FirstOrDefault(t => t.ProductId == item.GoodsId);
                    if (tempProduct != null)
                    {
                        returnModel.Tags = TjCommon.GetTagNames(tempProduct.TagsStr);
                    }
                }

                #endregion

                // Copies the service error into a new Error so that the code and message survive
                // on the result even on the success path, where Code is 0.
                returnModel.Error = new Error() { Code = item.Error.Code, Msg = item.Error.Msg };

                #region 按商品款
                // The style is looked up by GoodsId; a null productLists is treated like a missing
                // style.
                var product = productLists != null ? productLists.Where(t => t.ProductId == item.GoodsId).FirstOrDefault() : null;
                #endregion

                // Any non-zero service code marks the row as failed. The input item's own Error
                // object has its Code forced to 1 before being copied, so the caller's data
                // changes too.
                if (item?.Error?.Code != 0)
                {
                    Error error = new Error();
                    WinError winError = item?.Error;
                    winError.Code = 1;
                    CommonMethod.Mapper(winError, ref error);
                    // ErrorLevel 4001 is added only when the style is also missing locally;
                    // otherwise the level stays as mapped from the service error.
                    if (product == null)
                    {
                        error.ErrorLevel = 4001;
                    }
                    returnModel.Error = error;
                    returnLIist.Add(returnModel);
                }
                else//获取数据成功
                {
                    if (product.IsNotEmpty())
                    {
                        // This rewrite is applied only when the caller asks for it and the style
                        // carries Four9ToThree9Mark 1. It changes the product object in
                        // productLists, so later rows sharing that style see the edited TagsStr.
                        if (expendModel != null && expendModel.Four9ToThree9Mark && product.Four9ToThree9Mark == 1)
                        {
                            product.TagsStr = product.TagsStr?.Replace("999.9,", "999,");
                        }

                        var tagList = new List<string>();
                        // Builds the tag list from the price mechanism, category and tag string,
                        // and the tag names are resolved only if that list ends up non-empty.
                        ConvertMethod.ConvTagStrList(ref tagList, product.PriceMechanismId, product.CategoryItemId, product.TagsStr, "");

                        List<NormalTag> normalTags = new List<NormalTag>();
                        if (tagList.IsNotEmptyList())
                        {
                            TjCommon.GetTagNames(tagList.ToList(), normalTags);
                            returnModel.Tags = normalTags;
                        }
                    }
                    else
                    {
                        #region 异常处理
                        // The style no longer exists locally, so the row is returned with level
                        // 4001 and a message naming GoodsNo, and stock is not checked.
                        Error error = new Error();
                        error.Code = 1;
                        error.ErrorLevel = 4001;
                        error.Msg = "此商品款号（" + item.GoodsNo + "）已失效，请重新选择";
                        error.CartId = item.CartId;

                        returnModel.Error = error;
                        returnLIist.Add(returnModel);
                        continue;
                        #endregion
                    }



                    #region 条码在库表的情况

                    // Once the style exists, the row's barcode must still be present in the stock
                    // list; a missing barcode or a null list both give level 4002 with a message
                    // naming the barcode.
                    var stockModel = productStockLists?.Find(t => t.Barcode == item.Barcode);
                    if (stockModel == null)
                    {
                        #region 异常处理
                        Error error = new Error();
                        error.Code = 1;
                        error.ErrorLevel = 4002;
                        error.Msg = "此条码号【" + item.Barcode + "】商品已销售，请重新选择";
                        error.Barcode = item.Barcode;
                        error.CartId = item.CartId;
                        returnModel.Error = error;
                        returnLIist.Add(returnModel);
                        continue;
                        #endregion
                    }
                    else if ((double)stockModel.CostPrice >= stockModel.SellPrice)//成本价大于销售价
                    {
                        #region 异常处理
                        Error error = new Error();
                        error.Code = 1;
                        error.ErrorLevel = 4001;
                        error.Msg = "此条码号【" + item.Barcode + "】产品维护中，请选择其他商品！";
                        error.Barcode = item.Barcode;
                        error.CartId = item.CartId;
                        returnModel.Error = error;
                        returnLIist.Add(returnModel);
                        continue;
                        #endregion
                    }

                    // Prices and marks come from the stock row rather than the cart row, so the
                    // client sees current local values.
                    returnModel.Title = stockModel?.Title;
                    returnModel.GoldWeight = stockModel.GoldWeight;
                    returnModel.Parameters = stockModel.GoodsParameters;
                    returnModel.GoldPrice = stockModel.GoldPrice;
                    returnModel.CostPrice = stockModel.CostPrice;
                    returnModel.SellPrice = stockModel.SellPrice;
                    returnModel.SaleOtherFeePrice = stockModel.SaleOtherFeePrice;
                    returnModel.AccessoryFeePrice = stockModel.AccessoryFeePrice;
                    returnModel.MainStoneMark = stockModel.MainStoneMark;
                    returnModel.Four9ToThree9Mark = stockModel.Four9ToThree9Mark;
                    // The special mark is derived from both the price mechanism and the stock
                    // row's own mark through GetSpecialMark.
                    returnModel.SpecialMark = stockModel.PriceMechanismId.GetSpecialMark(stockModel.SpecialMark);
                    returnModel.PriceMechanismId = stockModel.PriceMechanismId;
                    returnLIist.Add(returnModel);
                    #endregion
                }
            }
            return returnLIist;
        }
        /// <summary>
        /// Differs from the first overload in several ways. It sets no tags and no ErrorLevel. A
        /// barcode missing from regular stock is looked up in the inlay stock list before the row
        /// is rejected.
        /// </summary>
        public static List<ResPlusCartList> ResToCartList(List<ResWinCartList> ResWinCartList, List<ResProductList> productLists, List<ResProductStockList> productStockLists, List<ResInlayProductStock> inlayProductStocks = null, int Device = 6, List<ShopSearchSetting> shopSearchSettings = null, ClientCustomerMainEntity customer = null, ResGetWinAccountPLUSInfo plus = null)
        {
            List<ResPlusCartList> returnLIist = new List<ResPlusCartList>();
            ResPlusCartList returnModel = new ResPlusCartList();

            foreach (var item in ResWinCartList)
            {
                // A failed row returns only the error; the cart row's other fields are not mapped
                // onto the result.
                if (item?.Error?.Code != 0)
                {
                    returnModel = new ResPlusCartList();
                    Error error = new Error();
                    WinError winError = item?.Error;
                    winError.Code = 1;
                    CommonMethod.Mapper(winError, ref error);
                    returnModel.Error = error;
                    returnLIist.Add(returnModel);
                }
                else
                {
                    returnModel = new ResPlusCartList();//每个商品实例化

                    CommonMethod.Mapper(item, ref returnModel);

                    //本地库存判断
                    var stockModel = productStockLists?.Find(t => t.Barcode == item.Barcode);
                    // Regular stock is checked first, so a barcode found in both lists is always
                    // priced from regular stock.
                    if (stockModel == null)
                    {
                        //镶嵌品
                        var inlayStockModel = inlayProductStocks?.Find(t => t.Barcode == item.Barcode);
                        if (inlayStockModel == null)
                        {
                            #region 异常处理
                            Error error = new Error();
                            error.Code = 1;
                            error.Msg = "此条码号【" + item.Barcode + "】商品已销售，请重新选择";
                            error.Barcode = item.Barcode;
                            error.CartId = item.CartId;
                            returnModel.Error = error;
                            returnLIist.Add(returnModel);
                            continue;
                            #endregion
                        }
                        else if (inlayStockModel != null)
                        {
                            //镶嵌品
                            if ((double)item.CostPrice >= inlayStockModel.SellPrice)//成本价大于销售价
                            {
                                #region 异常处理
                                Error error = new Error();
                                error.Code = 1;
                                error.Msg = "此条码号【" + item.Barcode + "】产品维护中，请选择其他商品！";
                                error.Barcode = item.Barcode;
                                error.CartId = item.CartId;
                                returnModel.Error = error;
                                returnLIist.Add(returnModel);
                                continue;
                                #endregion
                            }

                            returnModel.Title = inlayStockModel?.Title;
                            returnModel.GoldWeight = inlayStockModel.GoldWeight;
                            returnModel.Parameters = inlayStockModel.GoodsParameters;
                            returnModel.SellPrice = inlayStockModel.SellPrice;
                            // Inlay items are always marked with MainStoneMark 1; GoldPrice,
                            // CostPrice and fee fields keep whatever was mapped from the cart row.
                            returnModel.MainStoneMark = 1;
                            returnLIist.Add(returnModel);
                        }
                    }
                    else if ((double)stockModel.CostPrice >= stockModel.SellPrice)//成本价大于销售价
                    {
                        #region 异常处理
                        Error error = new Error();
                        error.Code = 1;
                        error.Msg = "此条码号【" + item.Barcode + "】产品维护中，请选择其他商品！";
                        error.Barcode = item.Barcode;
                        error.CartId = item.CartId;
                        returnModel.Error = error;
                        returnLIist.Add(returnModel);
                        continue;
                        #endregion
                    }
                    else
                    {
                        // Unlike the first overload, this branch does not copy AccessoryFeePrice,
                        // Four9ToThree9Mark, SpecialMark or PriceMechanismId.
                        returnModel.Title = stockModel?.Title;
                        returnModel.GoldWeight = stockModel.GoldWeight;
                        returnModel.Parameters = stockModel.GoodsParameters;
                        returnModel.GoldPrice = stockModel.GoldPrice;
                        returnModel.CostPrice = stockModel.CostPrice;
                        returnModel.SellPrice = stockModel.SellPrice;
                        returnModel.SaleOtherFeePrice = stockModel.SaleOtherFeePrice;
                        returnModel.MainStoneMark = stockModel.MainStoneMark;
                        returnLIist.Add(returnModel);
                    }
                }
            }
            return returnLIist;
        }

        /// <summary>
        /// 将返回值赋值添加购物车使用
        /// </summary>
        /// <param name="data"></param>
        /// <param name="winProductStockLists"></param>
        /// <param name="winProductLists"></param>
        /// <returns></returns>
        public static List<WinGoods> AddCartConvert(this ReqAddWinCart data, List<ResProductStockList> winProductStockLists, List<ResProductList> winProductLists)
        {
            // The returned list holds only goods that passed the price checks, so it can be
            // shorter than data.GoodsList.
            List<WinGoods> returnList = new List<WinGoods>();
            foreach (var item in data.GoodsList)
            {
                var t = new WinGoods();
                // t now refers to the request's own item, so the price assignments below change
                // data.GoodsList in place.
                t = item;
                //条码
                if (!item.Barcode.IsEmpty())
                {
                    var withCode = item.Barcode;
                    var stockModel = winProductStockLists.Where(x => x.Barcode == withCode).FirstOrDefault();
                    // A barcode not found in stock is still added, keeping the prices it arrived
                    // with.
                    if (stockModel != null)
                    {
                        // A zero sell price, or a cost at or above the sell price, drops the item
                        // silently. For example, sell 0 is dropped, and cost 300 with sell 300 is
                        // dropped.
                        if (stockModel.SellPrice == 0 || stockModel.CostPrice >= stockModel.SellPrice)
                        {
                            continue;
                        }
                        t.SellPrice = stockModel.SellPrice;
                        t.GoldPrice = stockModel.GoldPrice;
                        t.SaleFeePrice = stockModel.SaleFeePrice;
                        t.SaleOtherFeePrice = stockModel.SaleOtherFeePrice;
                    }

                }
                else//款
                {
                    var productModel = winProductLists.Where(x => x.ProductId == item.ProductId).FirstOrDefault();
                    // In the style branch a missing style is dropped too, unlike the barcode
                    // branch, where an unknown barcode is kept.
                    if (productModel == null || productModel.SellPrice == 0 || productModel.CostPrice >= productModel.SellPrice)
                    {
                        continue;
                    }

                    if (productModel != null)
                    {
                        t.SellPrice = productModel.SellPrice;
                        t.GoldPrice = productModel.GoldPrice;
                        t.SaleFeePrice = productModel.SaleFeePrice;
                        t.SaleOtherFeePrice = productModel.SaleOtherFeePrice;    //销售工费
                    }
                }


                returnList.Add(t);
            };
            return returnList;
        }

        /// <summary>
        /// Fills the passed request and returns that same object, so the ref argument and the
        /// return value are the same instance.
        /// </summary>
        public static ReqAddWinOrder GetReqAddWinOrder(List<ResPlusCartList> ResWinCartList, ref ReqAddWinOrder reqAddWinOrder, RequestHead<ClientEntity> client = null)////生成预订单
        {
            // Looks up once per call whether the customer's role has the Four9ToThree9Mark
            // channel. This value decides whether the gold tag may be set.
            var IsFourThanReward = new ZJCommonInfo(client).GetCustomerRoleMark(new ReqCustomerRole() { ChannelId = "Four9ToThree9Mark" }).Data.ToBool();
            var isAddFourThan = false;
            List<WinCartNew> CartList = new List<WinCartNew>();
            List<string> CartIds = new List<string>();
            foreach (var item in ResWinCartList)
            {
                WinCartNew model = new WinCartNew();
                CommonMethod.Mapper(item, ref model);
                model.ProductId = item.GoodsId;
                CartList.Add(model);
                CartIds.Add(item.CartId);
                // The gold tag is written at most once, and only when the role flag is on and at
                // least one cart row carries Four9ToThree9Mark 1.
                if (IsFourThanReward && !isAddFourThan && item.Four9ToThree9Mark == 1)
                {
                    reqAddWinOrder.GoldTag = "[Four9ToThree9Mark]";
                    isAddFourThan = true;
                }
            }
            // CartList and CartIds are filled in the same loop, so index i of both arrays refers
            // to the same cart row.
            reqAddWinOrder.CartList = CartList.ToArray();
            reqAddWinOrder.CartIds = CartIds.ToArray();
            return reqAddWinOrder;
        }
    }
}
