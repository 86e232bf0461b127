/*
 * Handles two clerk-facing store operations: reading one order's entries for a clerk, and adding
 * goods to a customer's cart. Both methods first run VerificationHelp into the shared client field
 * and stop if its Code is non-zero, because the later helpers (TjCommon.GetUser, ZJDataInfo,
 * ZJCommonInfo) all read that same client. GetClerkOrderEntry signs a request to the remote order
 * service and enriches the reply with local prices, products and order state. AddCartToc resolves
 * the employee the cart belongs to, builds cart rows through OwnDataConvert, merges them with
 * existing rows and saves them in one batch.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common;
using TALBEREN.Application.ToolWcfService.Common.Help;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Util;
using Learun.Util.Common;
using zbs_Client_References.ICyteVexOrderApiServiceReference;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.ServiceModel;
using System.Linq;

namespace TALBEREN.Application.ToolWcfService
{
    /// <summary>
    /// 智能库-订单--取代智能库 
    /// 描 述：智能库订单
    /// </summary>
    public partial class StoreOrder : IStoreOrder
    {
        /// <summary>
        /// 获取订单列表
        /// </summary>
        /// <param name="data">请求参数</param>
        /// <returns></returns>
        public ResEntity<ResPlusOrderEntry> GetClerkOrderEntry(ReqPlusOrderEntry data)
        {
            ResEntity<ResPlusOrderEntry> result = new ResEntity<ResPlusOrderEntry>();
            // Verification replaces the shared client on every call, so the user resolved below
            // always belongs to the current caller.
            client = new VerificationHelp().Verification();
            if (client.Code != 0)
            {
                result.Error(client);
                return result;
            }
            if (data.IsEmpty())
            {
                client.Code = EnumCode.参数错误;
                client.Msg = "参数不能为空";
                result.Error(client);
                return result;
            }
            Stopwatch stopwatch = CommonHelper.TimerStart();
            try
            {
                // At least one of UniqueId or OrderId must be present; Costtime is set here
                // because this path returns before the common timing at the end.
                if (data.UniqueId.IsEmpty() && data.OrderId.IsEmpty())
                {
                    result.Msg = "请求参数异常！";
                    result.Costtime = CommonHelper.TimerEnd(stopwatch);
                    result.Code = EnumCode.参数错误;
                    return result;
                }
                var userInfo = TjCommon.GetUser(client);

                // The caller counts as a clerk only if a clerk record exists for this UniqueId
                // under the current customer; the first match is used.
                var clerkModel = new ClientCustomerClerkBLL().GetWcfPageList(null, new { UniqueId = data.UniqueId, CustomerId = userInfo.CustomerId }.ToJson()).FirstOrDefault();
                if (clerkModel.IsEmpty())
                {
                    result.Code = EnumCode.参数错误;
                    result.Msg = "用户非顾问，无法获取订单列表!";
                    result.Costtime = CommonHelper.TimerEnd(stopwatch);
                    return result;
                }
                ReqWinGetPlusOrderEntry request = new ReqWinGetPlusOrderEntry();
                if (data.IsNotEmpty())
                {
                    data.Mapper(ref request);
                }
                request.UserId = userInfo.CustomerId;
                request.Device = 34;
                request.OnlineMark = userInfo.Token;
                request.Time = TjCommon.Gettime("0");
                request.VerId = "1";
                // The signature is computed from Time, Device, UserId, VerId and OnlineMark, so
                // all five must be assigned before this line.
                request.Sign = ValidateHelper.GetOutSign(request.Time, request.Device, request.UserId, request.VerId, request.OnlineMark);
                var output = dataService.GetOrderEntry(request);
                result.Code = output.Code;
                result.Msg = output.Msg;
                if (output.Code == Code.操作成功 && output.Data.IsNotEmpty())
                {
                    ZJDataInfo zJInfo = new ZJDataInfo(client);

                    var conPrice = zJInfo.GetClientAddPriceModels(client);
                    // Duplicate goods ids are removed so each product is fetched once for pricing
                    // and product details.
                    List<string> productIds = output.Data.OrderEntry.Select(a => a.GoodsId).Distinct().ToList();

                    var order = storeClientOrderTocIBLL.GetEntity(request.OrderId);
                    if (order.IsNotEmpty())
                    {
                        // When the local order record exists, its ExpressState overrides the one
                        // returned by the remote service.
                        if (order.ExpressState != output.Data.ExpressState)
                        {
                            output.Data.ExpressState = order.ExpressState.ToInt();
                        }
                    }

                    var search = new ProductSearch
                    {
                        ProductId = productIds
                    };
                    var shoMod = zJInfo.GetSearchProductMainModels(search);
                    result.Data = OwnDataConvert.GetResOrderEntry2(output.Data, conPrice, shoMod);
                    // With the WxPayMark role enabled, an order whose OrderState is 1 and whose
                    // PaymentState is not 3 is relabelled as waiting for payment.
                    if (new ZJCommonInfo(client).GetCustomerRoleMark(new ReqCustomerRole { ChannelId = "WxPayMark" }).Data.ToBool() && result.Data.OrderState == 1 && result.Data.PaymentState != 3)
                    {
                        result.Data.OrderStateKey = "WaitPayment";
                        result.Data.OrderStateName = " 待付款";
                    }

                    var clerk = new ClientCustomerClerkBLL().GetCustomerClerkByOpenId(new List<string> { data.UniqueId }).FirstOrDefault();
                    if (clerk != null && !clerk.Attributes.IsEmpty())
                    {
                        // The consumer's mobile is masked unless the clerk's Attributes contain
                        // ShowConsumerPhoneMark; a clerk with empty Attributes skips this block
                        // and sees the number unmasked.
                        if (!clerk.Attributes.Contains("ShowConsumerPhoneMark"))
                        {
                            if (result.Data.ClerkConsumerModel.Mobile.IsNotEmpty() && result.Data.ClerkConsumerModel.Mobile.Length > 3)
                            {
                                // Keeps the first three characters and anything from index 7 on,
                                // e.g. 13812345678 becomes 138****5678, 12345678 becomes 123****8,
                                // and 12345 becomes 123**** with no tail.
                                result.Data.ClerkConsumerModel.Mobile = result.Data.ClerkConsumerModel.Mobile.Substring(0, 3) + "****" + (result.Data.ClerkConsumerModel.Mobile.Length > 7 ? result.Data.ClerkConsumerModel.Mobile.Substring(7) : "");
                            }
                        }
                    }

                }
                else
                {
                    result.Data = null;
                }
                Utils.WriteLog("used " + result.Costtime + "\t " + System.Reflection.MethodBase.GetCurrentMethod().Name + " ", false);
            }
            catch (Exception ex)
            {
                // The serialized request is appended to the exception message so the failing input
                // shows up in the error.
                result.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
            result.Costtime = CommonHelper.TimerEnd(stopwatch);
            return result;
        }

        /// <summary>
        /// 添加购物车
        /// </summary>
        /// <param name="data">请求参数FromToken:1,MaxPrice: 49999.99,</param>
        /// <returns></returns>
        public ResEntity<List<string>> AddCartToc(ReqAddStoreCart data)
        {
            ResEntity<List<string>> result = new ResEntity<List<string>>().Create();
            client = new VerificationHelp().Verification();
            if (client.Code != 0)
            {
                result.Error(client);
                return result;
            }
            Stopwatch stopwatch = CommonHelper.TimerStart();
            try
            {
                // Both Barcodes and GoodsList must be non-empty; either one missing rejects the
                // request.
                if (!data.Barcodes.IsNotEmptyList() || !data.GoodsList.IsNotEmptyList())
                {
                    result.Code = EnumCode.参数错误;
                    result.Msg = "商品数组不能为空。";
                    return result;
                }
                var user = TjCommon.GetUser(client);
                data.ParentCustomerEmployeeId = user.UserId;
                // The cart owner defaults to the user's machine id, or an empty string when there
                // is no machine.
                var customerEmployeeId = user.Machine?.MachineId ?? "";
                if (data.UniqueId.IsNotEmpty())
                {
                    var mclerk = new ClientCustomerClerkConsumerLinkBLL().GetWcfPageList(null, new { CustomerId = user.CustomerId, UniqueId = data.UniqueId }.ToJson()).FirstOrDefault();
                    if (mclerk.IsEmpty())
                    {
                        result.Code = EnumCode.参数错误;
                        result.Msg = "请先关联专属顾问！";
                        return result;
                    }
                    // When a UniqueId is given, the cart is kept under that consumer's linked
                    // clerk instead of the machine, and a missing link stops the request.
                    customerEmployeeId = mclerk?.CustomerClerkId;
                }
                data.CustomerEmployeeId = customerEmployeeId;
                data.UserId = user.CustomerId;
                data.UserName = user.UserName;
                // Account info must load for the customer id and code; a null result ends the
                // request.
                ClientCustomerMainEntity info = dataCenter.GetAccountInfo(user.CustomerId, user.CustomerEnCode);
                if (info == null)
                {
                    result.Code = EnumCode.参数错误;
                    result.Msg = "客户信息获取失败";
                    return result;
                }
                List<StockEntity> stock = new List<StockEntity>();
                if (data.Barcodes.IsNotEmptyList())
                {
                    stock = dataCenter.GetProductStockList(new ReqProductStockList()
                    {
                        Barcodes = data.Barcodes.ToList()
                    }).ToList();
                }
                // Products are collected in two ways: by goods numbers taken from the barcode
                // stock lookup, and by the product ids in GoodsList, which are appended below.
                var goodsNos = stock.Select(x => x.GoodsNo).ToList();
                var product = dataCenter.GetProductList(null, new ProductSearch() { GoodsNos = goodsNos }).ToList();
                List<ResProductList> productList2 = new List<ResProductList>();
               
                List<string> ProductIds = new List<string>();
                if (data.GoodsList != null && data.GoodsList.Count() > 0)
                {                   
                    ProductIds = data.GoodsList.Select(x => x.ProductId).ToList();
                    productList2 = dataCenter.GetProductList(null, new ProductSearch() { ProductId = ProductIds }).ToList();
                    foreach (var item in productList2)
                    {
                        product.Add(item);
                    }
                }

                // Fails only when neither lookup returned any product.
                if (product.Count() <= 0 && productList2.Count <= 0)
                {
                    result.Code = EnumCode.参数错误;
                    result.Msg = "此组商品已下架，请重新选择！";
                    return result;
                }
                var addCartRepository = new ClientCartShopBLL();
                var cartList = addCartRepository.GetCartList(user.UserId, customerEmployeeId, null, data?.UniqueId).Where(x => ProductIds.Contains(x.GoodsId)).ToList();

                var stockIds = stock.Select(x => x.StockId).ToList();
                var stockExpansion = dataCenter.GetStockExpansionList(stockIds);
                ZJDataInfo zjclient = new ZJDataInfo(client);
                var settingSearch = zjclient.GetShopSearchSetting(null);
                // This second stock lookup by barcode is the one passed to the converter, together
                // with the products and the stock expansion data.
                var iinfo = zjclient.ProductStockListV2(new ReqProductStockList()
                {
                    Barcodes = data.Barcodes.ToList()
                });
                string message = "添加失败";
                // The converter reports its own failure reason through message, and that reason is
                // returned to the caller when no cart rows come back.
                var shopCartModel = OwnDataConvert.AddCartConvertV2(data, iinfo?.Data, product, stockExpansion, out message);
                if (shopCartModel == null || (shopCartModel != null && shopCartModel.Count() <= 0))
                {
                    result.Code = EnumCode.参数错误;
                    result.Msg = message;
                    return result;
                }
                int i = 0;                
                List<CartShopEntity> clist = new List<CartShopEntity>();
                List<string> getData = new List<string>();
                if (data.GoodsList != null && data.GoodsList.Count() > 0)
                {
                    // The existing cart is read again, limited to the requested product ids, so
                    // incoming rows can be compared with what is already in it.
                    var cartList2 = addCartRepository.GetCartList(user.UserId, customerEmployeeId, null, data?.UniqueId).Where(x => ProductIds.Contains(x.GoodsId));
                    List<string> Barcodes = cartList2.Select(t => t.Barcode).ToList();

                    foreach (var item in shopCartModel)
                    {
                        // A barcode already in the cart rejects the whole request and nothing is
                        // saved, unless that barcode equals the item's goods number.
                        if (Barcodes.Contains(item.Barcode) && item.Barcode != item.GoodsNo)
                        {
                            result.Code = EnumCode.参数错误;
                            result.Msg = "不能重复添加";
                            return result;
                        }
                        //对比，是不是购物车里面有

                        var productProt = productList2.Where(t => t.GoodsNo == item.GoodsNo).FirstOrDefault();

                        var fuck = cartList2.Where(x => x.GoodsId == item.GoodsId).FirstOrDefault();

                        // An existing row for the same goods id is reused and its quantity
                        // increased only when the product's StockShowModel is 1; for example 2
                        // already in the cart plus 3 added saves the row with 5.
                        if (fuck != null && productProt.StockShowModel == 1)
                        {
                            fuck.Quantity = fuck.Quantity + item.Quantity;
                            clist.Add(fuck);
                        }
                        else
                        {
                            // A new row is tied to the consumer's UniqueId (empty if none) and to
                            // the resolved employee, so the later GetCartList calls filtered by
                            // these values find it.
                            item.UniqueId = data?.UniqueId ?? "";
                            item.CustomerEmployeeId = customerEmployeeId;
                            clist.Add(item);
                        }
                        i++;
                    }

                    if (clist.Count() > 0)
                    {
                        // All merged and new rows are saved in one batch; the strings returned
                        // become the response data, and an empty list is reported as a failure.
                        getData = addCartRepository.SaveFormBatch(clist);
                    }
                }
                if (getData != null && getData.Count() > 0)
                {
                    result.Msg = "添加成功！";
                    result.Data = getData;
                }
                else
                {
                    result.Code = EnumCode.参数错误;
                    result.Msg = "添加失败";
                }

            }
            catch (Exception ex)
            {
                result.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
            return result;
        }

    }
}
