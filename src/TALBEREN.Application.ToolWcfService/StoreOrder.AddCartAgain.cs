/*
 * Puts the products of a past, inactive order back into the calling user's cart. Every order
 * entry's Barcode is checked against store stock one by one, and entries whose GoodsNo equals
 * their Barcode are also handled by product id with their ordered quantity. Stock, product data
 * and the current cart come through ZJDataInfo and ZJOrderInfo, which use the client field set by
 * verification. Lines new to the cart go to dataService.AddCart, lines already there go to
 * dataService.EditCart with raised quantities, and sold-out items only change the message.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common;
using TALBEREN.Application.ToolWcfService.Common.Help;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using evrador_Client_References.ICyteVexOrderApiServiceReference;
using util = TALBEREN.Application.ToolWcfService.Common.TjCommon;

namespace TALBEREN.Application.ToolWcfService
{
    public partial class StoreOrder : IStoreOrder
    {
        /// <summary>
        /// 再次加购
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity AddCartAgain(ReqPlusOrderEntry data)
        {
            ResEntity result = new ResEntity();
            // Verification fills the instance's client field, which GetUser and the ZJOrderInfo
            // and ZJDataInfo services below all use, so it must run before them.
            client = new VerificationHelp().Verification();
            // An empty order id is rejected before the try block, so this path never reaches the
            // exception logging.
            if (data.OrderId.IsEmpty())
            {
                result.Code = EnumCode.读取数据有误;
                result.Msg = "定单号不能为空！";
                return result;
            }
            try
            {
                ClientEntity user = util.GetUser(client);
                // The order is looked up by its id together with the user's CustomerId and the
                // request's UniqueId.
                var model_order = storeClientOrderTocIBLL.GetOrder(data.OrderId, user.CustomerId, data.UniqueId);
                if (model_order == null)
                {
                    result.Code = EnumCode.读取数据有误;
                    result.Msg = "未能查询到该定单！";
                    return result;
                }
                // Only orders whose EnabledMark is not 1 may be bought again.
                if (model_order != null && model_order.EnabledMark == 1)
                {
                    result.Code = EnumCode.读取数据有误;
                    result.Msg = "有效定单不能重购！";
                    return result;
                }
                // 取出定单产品列表
                var model_orderentrylist = new StoreClientOrderEntryTocBLL().GetOrderEntryForOrderId(new List<string>() { data.OrderId });
                // 全部产品条码
                var barcodes = model_orderentrylist.Select(x => x.Barcode).ToList();
                // 不带条码产品
                var productIds = model_orderentrylist.Where(x => x.GoodsNo == x.Barcode).Select(y => y.GoodsId).ToList();
                if (!barcodes.IsNotEmptyList())
                {
                    result.Code = EnumCode.读取数据有误;
                    result.Msg = "未能查询到相关产品！";
                    return result;
                }
                // More than 999 such products is refused outright, before the cart is read.
                if (productIds.IsNotEmptyList() && productIds.Count > 999)
                {
                    result.Code = EnumCode.读取数据有误;
                    result.Msg = "您的购物车内的产品数量已超出，请删除部分商品或清空失效商品再加购!";
                    return result;
                }
                //查询当前购物车中的商品数量是否超出限制
                var carsrv = new ZJOrderInfo(client);
                var cartnum = carsrv.GetCartNums(new ReqPlusCartList
                {
                    UniqueId = data.UniqueId
                });
                // The cart limit is checked only when the count call succeeds and the cart is not
                // empty. For example, 990 in the cart plus 10 barcodes makes 1000, which is over
                // 999 and refused. A failed count call skips the check.
                if (cartnum.Code == EnumCode.OK && cartnum.Data.ToInt() > 0)
                {
                    if (cartnum.Data.ToInt() + barcodes.Count > 999)
                    {
                        result.Msg = "您的购物车内的产品数量已超出，请删除部分商品或清空失效商品再加购!";
                        result.Code = EnumCode.读取数据有误;
                        return result;
                    }
                }
                List<GoodModels> goodlist = new List<GoodModels>();
                // Each entry whose GoodsId is among productIds becomes a GoodModels with its
                // ordered quantity, so two entries of the same product give two items.
                foreach (var item in model_orderentrylist)
                {
                    if (productIds.Contains(item.GoodsId))
                    {
                        GoodModels model = new GoodModels()
                        {
                            ProductId = item.GoodsId,
                            Quantity = item.Quantity.ToInt(),
                        };
                        goodlist.Add(model);
                    }
                }
                var srvdata = new ZJDataInfo(client);
                //查询产品库存及其他数据
                var res_storestock = srvdata.ProductStockList(new ReqProductStockList
                {
                    Barcodes = barcodes
                });
                if (res_storestock.Code != EnumCode.OK || !res_storestock.Data.IsNotEmptyList())
                {
                    result.Code = EnumCode.读取数据有误;
                    result.Msg = "未能查询到相关产品！";
                    return result;
                }
                //开始加入购物车
                var StoreStock = res_storestock.Data.ToList();
                // Product data is queried by the stock rows' GoodsNo together with the order's
                // barcodes, so products with no stock row can still be found by GoodsNo.
                var AllBarcodes = StoreStock.Select(x => x.GoodsNo).ToList();
                AllBarcodes.AddRange(barcodes);
                if (!AllBarcodes.IsNotEmptyList())
                {
                    result.Code = EnumCode.读取数据有误;
                    result.Msg = "未能查询到相关产品！";
                    return result;
                }
                //查询有库存产品的基础资料
                var res_product = srvdata.ProductListTmp(new ReqProductList
                {
                    ProductSearch = new ProductSearch
                    {
                        GoodsNos = AllBarcodes
                    }
                });
                // A failed product query passes its own code and message through.
                if (res_product.Code != EnumCode.OK)
                {
                    result.Code = res_product.Code;
                    result.Msg = res_product.Msg;
                    return result;
                }
                if (!res_product.Data.IsNotEmptyList())
                {
                    result.Code = EnumCode.读取数据有误;
                    result.Msg = "此组商品已下架或售出，请重新选择！";
                    return result;
                }
                var productlist = res_product.Data;
                //查询用户购物车
                List<ResPlusCartList> ShopCarlList = new List<ResPlusCartList>();
                // If the cart query fails or is empty, the list stays empty and every item below
                // counts as not yet in the cart.
                var res_shopcar = carsrv.GetCartList(new ReqPlusCartList
                {
                    UserId = user.CustomerId,
                    UniqueId = data.UniqueId
                });
                if (res_shopcar.Code == EnumCode.OK && res_shopcar.Data.IsNotEmptyList())
                {
                    ShopCarlList = res_shopcar.Data.ToList();
                }

                #region 下单数据
                var detaillist = new List<WinGoods>();
                var windetailnewlist = new List<WinCartNew>();
                //已售产品
                var GiftList = new List<string>();
                string errMes = "";
                // One WinGoods is filled per added line and replaced by a fresh instance right
                // after Add, so each list entry is a separate object.
                WinGoods detail = new WinGoods();
                //购物车中已有的条码
                var cartBarcodes = ShopCarlList.Select(t => t.Barcode);
                var existBarcodes = new List<string>();
                // Each barcode gets exactly one outcome. With no stock row it is counted as sold.
                // If it is already in the cart, it is only noted. A stock row priced above its
                // cost becomes a new line of quantity 1. Any other row (sell price 0, or cost at
                // or above sell) is dropped without a message. For example, cost 1000 and sell
                // 1200 is added, while cost 1200 and sell 1200 is dropped.
                foreach (var item in barcodes)
                {
                    var Gift_model = StoreStock.FirstOrDefault(t => t.Barcode == item);
                    if (Gift_model.IsEmpty())
                    {
                        errMes += "库存" + item + "已售，添加失败";
                        GiftList.Add(item);
                    }
                    else if (cartBarcodes.Contains(item))
                    {
                        existBarcodes.Add(item);
                    }
                    else if (Gift_model.SellPrice != 0 && !(Gift_model.CostPrice >= Gift_model.SellPrice))
                    {
                        detail.Barcode = item;
                        detail.SellPrice = Gift_model.SellPrice;
                        detail.GoldPrice = Gift_model.GoldPrice;
                        detail.SaleFeePrice = Gift_model.SaleFeePrice;
                        detail.SaleOtherFeePrice = Gift_model.SaleOtherFeePrice;
                        detail.Quantity = 1;
                        detail.ProductId = Gift_model.ProductId;
                        detaillist.Add(detail);
                        detail = new WinGoods();
                    }
                }

                var shopcarserivce = new ClientCartShopBLL();
                // Items by product id are matched to product data by ProductId. A missing one is
                // counted as sold, and the same price rule as above drops the rest that fail it.
                foreach (var item in goodlist)
                {
                    var prolist_model = productlist.Where(x => x.ProductId == item.ProductId).FirstOrDefault();
                    if (prolist_model == null)
                    {
                        GiftList.Add(item.ProductId);
                        continue;
                    }
                    if (!(prolist_model.SellPrice != 0 && !(prolist_model.CostPrice >= prolist_model.SellPrice)))
                    {
                        continue;
                    }
                    //判断是购物车表有此产品，
                    var car_model = ShopCarlList.Where(t => t.GoodsId == item.ProductId).FirstOrDefault();
                    // A product already in the cart gets its quantity raised but capped at stock:
                    // 3 in the cart plus 4 ordered with 5 in stock gives 5, while 3 plus 1 gives
                    // 4. The edit carries the cart row's id and the current prices.
                    if (car_model.IsNotEmpty())
                    {
                        if (car_model.Quantity + item.Quantity > prolist_model.StockQuantity)
                        {
                            car_model.Quantity = prolist_model.StockQuantity;
                        }
                        else
                        {
                            car_model.Quantity += item.Quantity;
                        }
                        WinCartNew detailnew = new WinCartNew
                        {
                            CartId = car_model.CartId,
                            Quantity = car_model.Quantity,
                            ProductId = car_model.GoodsId,
                            Barcode = car_model.GoodsNo,
                            SellPrice = prolist_model.SellPrice,
                            GoldPrice = prolist_model.GoldPrice,
                            SaleFeePrice = prolist_model.SaleFeePrice,
                            SaleOtherFeePrice = prolist_model.SaleOtherFeePrice
                        };
                        windetailnewlist.Add(detailnew);
                    }
                    else
                    {
                        detail.ProductId = item.ProductId;
                        // A product not yet in the cart takes the barcode of its first order entry
                        // and the ordered quantity.
                        detail.Barcode = model_orderentrylist.First(x => x.GoodsId == item.ProductId).Barcode;
                        detail.Quantity = item.Quantity;
                        detail.SellPrice = prolist_model.SellPrice;
                        detail.GoldPrice = prolist_model.GoldPrice;
                        detail.SaleFeePrice = prolist_model.SaleFeePrice;
                        detail.SaleOtherFeePrice = prolist_model.SaleOtherFeePrice;
                        detaillist.Add(detail);
                        detail = new WinGoods();
                    }
                }
                #endregion
                //产品都已在购物车或已售出时，不再添加
                if (existBarcodes.IsNotEmptyList() && barcodes.IsNotEmptyList() && !detaillist.IsNotEmptyList() && !windetailnewlist.IsNotEmptyList())
                {
                    if (existBarcodes.Count == barcodes.Count || existBarcodes.Count + GiftList.Count == barcodes.Count)
                    {
                        if (existBarcodes.Count == barcodes.Count)
                        {
                            result.Msg = "已存在，请勿重复添加!";
                            result.Code = EnumCode.读取数据有误;
                        }
                        else if (GiftList.IsNotEmptyList())
                        {
                            result.Msg = "添加成功，\n部分产品已售出，请重新选购！";
                        }
                        return result;
                    }
                }
                //添加
                ReqAddWinCart reqmodelins = new ReqAddWinCart();
                // Time, Device, UserId, VerId and OnlineMark are set before Sign because
                // GetOutSign is computed from them; changing any of them after signing would leave
                // Sign out of step.
                if (detaillist.IsNotEmptyList())
                {
                    reqmodelins.UserId = user.CustomerId;
                    reqmodelins.ParentCustomerEmployeeId = user.UserId;
                    // When the user has no Machine, CustomerEmployeeId is null.
                    reqmodelins.CustomerEmployeeId = user?.Machine?.MachineId;
                    reqmodelins.Device = 34;
                    reqmodelins.OnlineMark = user.Token;
                    reqmodelins.Time = util.Gettime("0", 6);
                    reqmodelins.VerId = "1";
                    reqmodelins.Sign = ValidateHelper.GetOutSign(reqmodelins.Time, reqmodelins.Device, reqmodelins.UserId,
                          reqmodelins.VerId, reqmodelins.OnlineMark);
                    reqmodelins.UniqueId = data.UniqueId;
                    reqmodelins.GoodsList = detaillist.ToArray();
                    reqmodelins.Barcodes = detaillist.Select(t => t.Barcode).ToArray();
                    // A failed add returns at once, so the edits below are not sent.
                    var resAddCart = dataService.AddCart(reqmodelins);
                    if (resAddCart.Code != EnumCode.OK)
                    {
                        result.Code = resAddCart.Code;
                        result.Msg = resAddCart.Msg;
                        return result;
                    }
                }
                //修改
                if (windetailnewlist.IsNotEmptyList())
                {
                    //修改购物车
                    var resAdd = new ReqEditWinCart();
                    resAdd.UserId = user.CustomerId;
                    resAdd.ParentCustomerEmployeeId = user.UserId;
                    resAdd.CustomerEmployeeId = user?.Machine?.MachineId;
                    resAdd.Device = 34;
                    resAdd.OnlineMark = user.Token;
                    resAdd.Time = util.Gettime("0", 6);
                    resAdd.VerId = "1";
                    resAdd.Sign = ValidateHelper.GetOutSign(resAdd.Time, resAdd.Device, resAdd.UserId,
                           resAdd.VerId, resAdd.OnlineMark);
                    // Edits are signed the same way as the add and carry only the changed cart
                    // rows.
                    resAdd.CartList = windetailnewlist.ToArray();
                    var resEditCart = dataService.EditCart(resAdd);
                    if (resEditCart.Code != EnumCode.OK)
                    {
                        result.Code = resEditCart.Code;
                        result.Msg = resEditCart.Msg;
                        return result;
                    }
                }
                // The success message is replaced by the partly-sold one when any item was sold or
                // not found.
                result.Msg = "添加成功！";
                // 有已售产品
                if (GiftList.IsNotEmptyList())
                {
                    result.Msg = "添加成功，\n部分产品已售出，请重新选购！";
                }
            }
            catch (Exception ex)
            {
                // Any exception is recorded with its message, the request serialised to JSON and
                // the method name, and the result is still returned.
                result.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            return result;
        }
    }
}
