/*
 * Re-adds the products of a store order that is no longer active to the caller's cart.
 * AddCartAgain first verifies the caller into the class-level client field, then loads the order,
 * its lines, stock and product data, and the current cart, checking a 999-item cart limit along
 * the way. Each order line is sorted into one of four groups: new cart items, quantity edits of
 * existing cart rows, lines already in the cart, or sold-out entries. It then sends at most one
 * signed add request and one signed edit request through the class-level dataService.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolService;
using TALBEREN.Application.ToolWcfService.Common;
using TALBEREN.Application.ToolWcfService.Common.Help;
using Learun.Application.Base.SystemModule;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using evrador_Client_References.ICyteVexOrderApiServiceReference;

namespace TALBEREN.Application.ToolWcfService
{
    ///<summary>
    ///自有店订单2.0 使用
    ///</summary>
    public partial class StoreOrderV2 : IStoreOrderV2
    {

        #region 订单

        #endregion

        #region 加购
        /// <summary>
        /// 再次加购
        /// </summary>
        /// <returns></returns>
        public ResEntity AddCartAgain(ReqPlusOrderEntry data)
        {
            // res is returned on every path; success paths set only Msg, so Code keeps whatever a
            // new ResEntity holds unless a failure branch assigns it.
            ResEntity res = new ResEntity();

            // The verified client is stored in a class-level field that GetUser and the ZJ helper
            // constructors below read, so this must run first.
            client = new VerificationHelp().Verification();

            // Checked outside the try block, so an empty order id fails before any user or order
            // lookup.
            if (data.OrderId.IsEmpty())
            {
                res.Code = EnumCode.Fail;
                res.Msg = "定单号不能为空！";
                return res;
            }

            try
            {
                ClientEntity user = TjCommon.GetUser(client); //用户信息

                // The order is looked up by id together with the customer and UniqueId, so an
                // order id belonging to someone else returns null.
                var orderEntity = storeClientOrderTocIBLL.GetOrder(data.OrderId, user.CustomerId, data.UniqueId);
                if (orderEntity == null)
                {
                    res.Code = EnumCode.Fail;
                    res.Msg = "未能查询到该定单！";
                    return res;
                }

                // Only an order whose EnabledMark is not 1 can be re-added; an active order is
                // rejected.
                if (orderEntity?.EnabledMark == 1)
                {
                    res.Code = EnumCode.Fail;
                    res.Msg = "有效定单不能重购！";
                    return res;
                }

                var ordereEntries = new StoreClientOrderEntryTocBLL().GetOrderEntryForOrderId(new List<string> { data.OrderId });
                // barctmp holds every line's barcode and drives the first pass, the stock query
                // and the cart limit. goodsIdtmp keeps GoodsIds only from lines whose GoodsNo
                // equals their Barcode, and those products are handled in the second pass.
                var barctmp = ordereEntries.Select(x => x.Barcode).ToList();
                var goodsIdtmp = ordereEntries.Where(x => x.GoodsNo == x.Barcode).Select(y => y.GoodsId).ToList();
                if (!barctmp.IsNotEmptyList())
                {
                    res.Code = EnumCode.Fail;
                    res.Msg = "未能查询到相关产品！";
                    return res;
                }

                if (goodsIdtmp.IsNotEmptyList() && goodsIdtmp.Count > 999)
                {
                    res.Code = EnumCode.Fail;
                    res.Msg = "您的购物车内的产品数量已超出，请删除部分商品或清空失效商品再加购!";
                    return res;
                }


                var olist = new List<GoodModels>(); //相关商品数量
                ZJOrderInfoV2 zJOrderInfoV2 = new ZJOrderInfoV2(client);

                var cntres = zJOrderInfoV2.GetCartNums(new ReqPlusCartList() { UniqueId = data.UniqueId });
                // The current cart count plus the number of order barcodes may be at most 999; for
                // example, 990 in the cart plus 10 barcodes gives 1000 and is refused. The check
                // is skipped if the count call fails or returns 0.
                if (cntres.Code == EnumCode.Ok && cntres.Data.ToInt() > 0 && cntres.Data.ToInt() + barctmp.Count > 999)
                {
                    res.Msg = "您的购物车内的产品数量已超出，请删除部分商品或清空失效商品再加购!";
                    res.Code = EnumCode.Fail;
                    return res;
                }

                // olist gets one entry per order line whose GoodsId is in goodsIdtmp, carrying the
                // ordered quantity rather than 1.
                foreach (var fso in ordereEntries)
                {
                    if (goodsIdtmp.Contains(fso.GoodsId))
                    {
                        var tmp = new GoodModels() { ProductId = fso.GoodsId, Quantity = fso.Quantity.ToInt() };
                        olist.Add(tmp);

                    }

                }


                ZJDataInfoV2 zJDataInfoV2 = new ZJDataInfoV2(client);

                // Stock records matched by barcode supply the prices for the first pass and decide
                // which barcodes count as sold out.
                var productStockList = zJDataInfoV2.ProductStockList(new ReqProductStockList() { Barcodes = barctmp });

                if (productStockList.Code != EnumCode.Ok || !productStockList.Data.IsNotEmptyList())
                {
                    res.Code = EnumCode.Fail;
                    res.Msg = "未能查询到相关产品！";
                    return res;
                }
                var productStocks = productStockList.Data.ToList();
                // The product query combines the stock GoodsNos with the raw order barcodes, so a
                // product can be matched by either.
                var stockList = productStocks.Select(x => x.GoodsNo).ToList();
                stockList.AddRange(barctmp);

                if (!stockList.IsNotEmptyList())
                {
                    res.Code = EnumCode.Fail;
                    res.Msg = "未能查询到相关产品！";
                    return res;
                }


                var productList = zJDataInfoV2.ProductListTmp(new ReqProductList()
                {
                    ProductSearch = new ProductSearch()
                    {
                        GoodsNos = stockList
                    }
                });

                if (productList.Code != EnumCode.Ok)
                {
                    res.Code = productList.Code;
                    res.Msg = productList.Msg;
                    return res;
                }
                if (!productList.Data.IsNotEmptyList())
                {
                    res.Code = EnumCode.Fail;
                    res.Msg = "此组商品已下架或售出，请重新选择！";
                    return res;
                }

                var productdata = productList.Data;
                List<ResPlusCartList> cartd = new List<ResPlusCartList>();
                // Existing cart rows for this customer and UniqueId; if the call fails or returns
                // nothing, cartd stays empty and every item is treated as new.
                var addModelList = zJOrderInfoV2.GetCartList(new ReqPlusCartList() { UserId = user.CustomerId, UniqueId = data.UniqueId });
                if (addModelList.Code == EnumCode.Ok && addModelList.Data.IsNotEmptyList())
                {
                    cartd = addModelList.Data.ToList();
                }

                List<WinGoods> wslist = new List<WinGoods>();//更新的商品
                var pCartList = new List<string>();//购物车里已有的商品
                List<WinCartNew> wlist = new List<WinCartNew>();//更新数量的商品
                List<string> soldOutList = new List<string>();//已经卖出的商品
                string soldOutListStr = "";//已经卖出的商品

                // One WinGoods instance is filled, added, then replaced with a fresh one; reusing
                // it would overwrite the object already placed in wslist.
                WinGoods itemWinGoods = new WinGoods();
                // cartBarcodes is a deferred query over cartd, evaluated again on each Contains
                // call.
                var cartBarcodes = cartd.Select(t => t.Barcode);
                foreach (var item in barctmp)
                {
                    // First pass, per barcode: a barcode with no stock record is sold out, and one
                    // already in the cart goes to pCartList and is left unchanged; any other
                    // barcode becomes a new item with quantity 1 and the stock record's prices.
                    var itemTemp = productStocks.Find(t => t.Barcode == item);
                    if (itemTemp.IsEmpty())
                    {
                        soldOutListStr += "库存" + item + "已售，添加失败";
                        soldOutList.Add(item);
                        continue;
                    }
                    if (cartBarcodes.Contains(item))
                    {
                        pCartList.Add(item);
                        continue;//不做处理
                    }

                    //最后 检查署不存在的商品 组新加商品

                    if (itemTemp.SellPrice != 0 && !(itemTemp.CostPrice >= itemTemp.SellPrice))
                    {
                        // Added only when SellPrice is non-zero and CostPrice is below it; cost 80
                        // and sell 100 passes, while cost 100 and sell 100 is skipped without
                        // being counted as sold out.
                        itemWinGoods.Barcode = item;
                        itemWinGoods.SellPrice = itemTemp.SellPrice;
                        itemWinGoods.GoldPrice = itemTemp.GoldPrice;
                        itemWinGoods.SaleFeePrice = itemTemp.SaleFeePrice;
                        itemWinGoods.SaleOtherFeePrice = itemTemp.SaleOtherFeePrice;
                        itemWinGoods.Quantity = 1;
                        itemWinGoods.ProductId = itemTemp.ProductId;

                        wslist.Add(itemWinGoods);
                        itemWinGoods = new WinGoods();
                    }
                }

                var cshopServer = new ClientCartShopBLL();

                //组商品
                foreach (var item in olist)
                {
                    // Second pass, per product in olist, priced from the product list rather than
                    // from stock; a product missing from that list is counted as sold out by its
                    // ProductId.
                    var _productInfo = productdata.Where(x => x.ProductId == item.ProductId)?.FirstOrDefault();
                    if (_productInfo == null)//空产品 问题产品
                    {
                        soldOutList.Add(item.ProductId);
                        continue;
                    }
                    if (_productInfo.SellPrice != 0 && !(_productInfo.CostPrice >= _productInfo.SellPrice))
                    {
                        // Same price rule as the first pass; a product failing it is neither added
                        // nor counted as sold out.
                        var cartTmp = cartd.FirstOrDefault(t => t.GoodsId == item.ProductId);
                        if (cartTmp.IsNotEmpty())
                        {//购物车里有
                            // The cart row's quantity becomes its own quantity plus the ordered
                            // quantity, capped at StockQuantity. For example, 3 in the cart plus 2
                            // ordered gives 4 when stock is 4, and 5 when stock is 10. cartTmp is
                            // changed in place and an edit entry is queued.
                            if (cartTmp.Quantity + item.Quantity > _productInfo.StockQuantity)
                            {
                                cartTmp.Quantity = _productInfo.StockQuantity;
                            }
                            else
                            {
                                cartTmp.Quantity += item.Quantity;
                            }
                            //edit cart
                            WinCartNew wsWin = new WinCartNew()
                            {
                                CartId = cartTmp.CartId,
                                Quantity = cartTmp.Quantity,
                                ProductId = cartTmp.GoodsId,
                                Barcode = cartTmp.GoodsNo,
                                SellPrice = _productInfo.SellPrice,
                                GoldPrice = _productInfo.GoldPrice,
                                SaleFeePrice = _productInfo.SaleFeePrice,
                                SaleOtherFeePrice = _productInfo.SaleOtherFeePrice
                            };
                            wlist.Add(wsWin);
                        }
                        else
                        {
                            itemWinGoods.ProductId = item.ProductId;
                            // The new item takes the barcode of the first order line with this
                            // GoodsId, or null if there is none.
                            itemWinGoods.Barcode = ordereEntries.FirstOrDefault(x => x.GoodsId == item.ProductId)?.Barcode;
                            itemWinGoods.Quantity = item.Quantity;
                            itemWinGoods.SellPrice = _productInfo.SellPrice;
                            itemWinGoods.GoldPrice = _productInfo.GoldPrice;
                            itemWinGoods.SaleFeePrice = _productInfo.SaleFeePrice;
                            itemWinGoods.SaleOtherFeePrice = _productInfo.SaleOtherFeePrice;
                            wslist.Add(itemWinGoods);
                            itemWinGoods = new WinGoods();
                        }
                    }
                }

                // Runs only when nothing is to be added or edited and some barcodes are already in
                // the cart. With 5 barcodes all in the cart, it returns the duplicate failure.
                // With 3 in the cart and 2 sold out, it returns the partial-sold message without
                // calling the cart service. soldOutList may also hold product ids from the second
                // pass, so they count toward the sum. Any other case falls through to the success
                // message.
                if (pCartList.IsNotEmptyList() && barctmp.IsNotEmptyList() && !wlist.IsNotEmptyList() && !wslist.IsNotEmptyList())
                {
                    if (pCartList.Count == barctmp.Count || (pCartList.Count + soldOutList.Count) == barctmp.Count())
                    {
                        if (pCartList.Count == barctmp.Count)
                        {
                            res.Msg = "已存在，请勿重复添加!";
                            res.Code = EnumCode.Fail;
                        }
                        else if (soldOutList.IsNotEmptyList())
                        {
                            res.Msg = "添加成功，\n部分产品已售出，请重新选购！";
                        }
                        return res;
                    }
                }

                //添加到购物车上
                ReqAddWinCart reqHot = new ReqAddWinCart();
                // The add request is sent only when there are new items.
                if (wslist.IsNotEmptyList())
                {
                    reqHot.UserId = user.CustomerId;
                    reqHot.ParentCustomerEmployeeId = user.UserId;
                    reqHot.CustomerEmployeeId = user?.Machine?.MachineId;
                    reqHot.Device = 34;
                    reqHot.OnlineMark = user.Token;
                    reqHot.Time = TjCommon.Gettime();
                    reqHot.VerId = "1";
                    // The signature is built from Time, Device, UserId, VerId and OnlineMark, so
                    // it must be computed after all five are assigned.
                    reqHot.Sign = ValidateHelper.GetOutSign(reqHot.Time, reqHot.Device, reqHot.UserId, reqHot.VerId, reqHot.OnlineMark);
                    reqHot.UniqueId = data.UniqueId;
                    reqHot.GoodsList = wslist.ToArray();
                    // Barcodes comes from the same wslist, so it lines up index by index with
                    // GoodsList.
                    reqHot.Barcodes = wslist.Select(t => t.Barcode).ToArray();
                    var resAddCart = dataService.AddCart(reqHot);
                    // The add runs before the edit, so if the add succeeds and the edit fails, the
                    // added items stay in the cart while the response carries the edit failure.
                    if (resAddCart.Code != EnumCode.Ok)
                    {
                        res.Code = resAddCart.Code;
                        res.Msg = resAddCart.Msg;
                        return res;
                    }

                }


                if (wlist.IsNotEmptyList())
                {
                    // The edit request carries the capped quantities from the second pass, with
                    // the same identity and signing fields as the add request.
                    ReqEditWinCart reqEditWin = new ReqEditWinCart() { CartList = wlist.ToArray() };

                    reqEditWin.UserId = user.CustomerId;
                    reqEditWin.ParentCustomerEmployeeId = user.UserId;
                    reqEditWin.CustomerEmployeeId = user?.Machine?.MachineId;
                    reqEditWin.Device = 34;
                    reqEditWin.OnlineMark = user.Token;
                    reqEditWin.Time = TjCommon.Gettime();
                    reqEditWin.VerId = "1";
                    reqEditWin.Sign = ValidateHelper.GetOutSign(reqEditWin.Time, reqEditWin.Device, reqEditWin.UserId, reqEditWin.VerId, reqEditWin.OnlineMark);
                    var resEditCart = dataService.EditCart(reqEditWin);
                    if (resEditCart.Code != EnumCode.Ok)
                    {
                        res.Code = resEditCart.Code;
                        res.Msg = resEditCart.Msg;
                        return res;
                    }
                }
                // On success only Msg is set; the partial message is used when any barcode or
                // product was sold out or missing.
                res.Msg = "添加成功！";
                if (soldOutList.IsNotEmptyList()) //添加部分卖出的产品成功
                {
                    res.Msg = "添加成功，\n部分产品已售出，请重新选购！";
                }
            }
            catch (Exception ex)
            {
                // Any exception goes through res.Error with the original message, the serialized
                // request and the method name; cart changes already made are not reverted.
                res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), System.Reflection.MethodBase.GetCurrentMethod().Name);
            }


            return res;
        }
        #endregion
    }



}
