/*
 * Two order endpoints that share one flow: verify the request header into the shared `client`
 * field, resolve the current user with `TjCommon.GetUser`, do the work, and report any failure
 * through `res.Code` and `res.Msg` instead of throwing. `GetClerkOrderEntry` first checks that the
 * caller is a clerk. It then sends a signed request to `dataService.GetOrderEntry` and enriches
 * the returned order with the local express state, product details, a wait-payment override and
 * phone masking. `AddCartToc` decides which employee the cart belongs to, loads products by
 * barcode and by product id, and converts them into cart rows that are saved in one batch. Both
 * catch exceptions and return them in `res`, with the request JSON appended.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolService.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common;
using TALBEREN.Application.ToolWcfService.Common.Help;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Cache.Base;
using Learun.Cache.Factory;
using Learun.Util;
using Learun.Util.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using zbs = zbs_Client_References.ICyteVexOrderApiServiceReference;

namespace TALBEREN.Application.ToolWcfService
{
    /// <summary>
    /// 订单相关接口
    /// </summary>
    public partial class StoreOrderV2 : IStoreOrderV2
    {
        #region 供外部调用
        /// <summary>
        /// OpenId和PlusOrderId二选一，外部二维码传PlusOrderId
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity<ResPlusOrderEntry> GetClerkOrderEntry(ReqPlusOrderEntry data)
        {
            ResEntity<ResPlusOrderEntry> res = new ResEntity<ResPlusOrderEntry>();
            //验证Header,拿到账号信息
            client = new VerificationHelp().Verification();
            // When header verification fails, the verifier's own code and message are returned as
            // they are, and no timing is recorded.
            if (client.Code != EnumCode.成功)
            {
                res.Error(client);

                return res;
            }
            if (data.IsEmpty())
            {
                client.Code = EnumCode.失败;
                client.Msg = "参数不能为空";
                res.Error(client);

                return res;
            }
            // The timer starts only after header and null validation, so those early rejections
            // carry no `Costtime`.
            var time_start = CommonHelper.TimerStart();
            try
            {
                // At least one of `UniqueId` or `OrderId` must be present; when both are empty the
                // timing is still recorded before returning.
                if (data.UniqueId.IsEmpty() && data.OrderId.IsEmpty())
                {
                    res.Msg = "请求参数异常！";
                    res.Costtime = CommonHelper.TimerEnd(time_start);
                    res.Code = EnumCode.失败;

                    TimerHelper.Add(client.Method, CommonHelper.TimerEnd(time_start), data.ToJson());
                    return res;
                }
                ClientEntity userInfo = TjCommon.GetUser(client);
                //判断当前用户是否是导购
                bool isClerk = new ClientCustomerClerkBLL().GetWcfPageList(null, new { UniqueId = data.UniqueId, CustomerId = userInfo.CustomerId }.ToJson()).FirstOrDefault().IsEmpty();
                // `isClerk` is true when the lookup by `UniqueId` and `CustomerId` finds no
                // record, so true means the caller is rejected. This return skips
                // `TimerHelper.Add`.
                if (isClerk)
                {
                    res.Code = EnumCode.失败;
                    res.Msg = "用户非顾问，无法获取订单列表!";
                    res.Costtime = CommonHelper.TimerEnd(time_start);
                    return res;
                }
                zbs.ReqWinGetPlusOrderEntry reqBody = new zbs.ReqWinGetPlusOrderEntry();
                if (data.IsNotEmpty())
                {
                    // `Mapper` copies matching fields from the request onto `reqBody`; the
                    // identity fields set below then overwrite whatever was copied.
                    Learun.Util.Common.CommonMethod.Mapper(data, ref reqBody);
                }

                reqBody.UserId = userInfo.CustomerId;
                reqBody.Device = (int)Learun.Util.Device.WX;
                reqBody.OnlineMark = userInfo.Token;

                // `Time` and `VerId` must be assigned before `Sign`, because the signature is
                // computed from `Time`, `Device`, `UserId`, `VerId` and `OnlineMark`. Changing any
                // of them after signing makes the signature stale.
                reqBody.Time = TjCommon.Gettime("0", 6);
                reqBody.VerId = "1";
                reqBody.Sign = ValidateHelper.GetOutSign(reqBody.Time, reqBody.Device, reqBody.UserId, reqBody.VerId, reqBody.OnlineMark);
                var resData = dataService.GetOrderEntry(reqBody);
                // The remote code and message are passed through whether or not the call
                // succeeded.
                res.Code = (EnumCode)resData.Code;
                res.Msg = resData.Msg;
                if (resData.Code == (int)EnumCode.成功 && resData.Data.IsNotEmpty())
                {
                    //商品数据
                    ZJDataInfoV2 StockService = new ZJDataInfoV2(client);
                    //获取订单明细中的商品列表
                    List<string> ProductIds = resData.Data.OrderEntry.Select(a => a.GoodsId).Distinct().ToList();
                    // The local order record is read by the same `OrderId`; when one exists, its
                    // express state replaces the remote value.
                    var orderInfo = storeClientOrderTocIBLL.GetEntity(reqBody.OrderId);
                    if (orderInfo.IsNotEmpty())
                    {
                        if (orderInfo.ExpressState != resData.Data.ExpressState)
                        {
                            resData.Data.ExpressState = orderInfo.ExpressState.ToInt();
                        }
                    }
                    // The product ids are distinct, so each product is fetched once even if it
                    // appears on several order lines.
                    List<SearchProductMainModel> res_ProInfo = StockService.GetSearchProductMainModels(new ProductSearch { ProductId = ProductIds });
                    //数据转成
                    res.Data = OwnDataConvertV2.GetResOrderEntry2(resData.Data, null, res_ProInfo, client);

                    // When the customer's `WxPayMark` role flag is true, an order with
                    // `OrderState` 1 and `PaymentState` other than 3 is relabelled as waiting for
                    // payment. Because this runs after conversion, it overrides the state the
                    // converter set.
                    if (new ZJCommonInfo(client).GetCustomerRoleMark(new ReqCustomerRole { ChannelId = "WxPayMark" }).Data.ToBool() && res.Data.OrderState == 1 && res.Data.PaymentState != 3)
                    {
                        res.Data.OrderStateKey = "WaitPayment";
                        res.Data.OrderStateName = " 待付款";
                    }
                    //如果是点单转赠的情况，手机号需要打码

                    var clerkInfo = new ClientCustomerClerkBLL().GetCustomerClerkByOpenId(new List<string> { data.UniqueId }).FirstOrDefault();
                    // The consumer phone is masked only when the clerk has non-empty `Attributes`
                    // lacking `ShowConsumerPhoneMark` and the number is longer than 3 characters.
                    // For example, `13812345678` becomes `138****5678`, and `12345` becomes
                    // `123****` because nothing follows position 7.
                    if (clerkInfo != null && !clerkInfo.Attributes.IsEmpty() && !clerkInfo.Attributes.Contains("ShowConsumerPhoneMark") && res.Data.ClerkConsumerModel.Mobile.IsNotEmpty() && res.Data.ClerkConsumerModel.Mobile.Length > 3) res.Data.ClerkConsumerModel.Mobile = res.Data.ClerkConsumerModel.Mobile.Substring(0, 3) + "****" + (res.Data.ClerkConsumerModel.Mobile.Length > 7 ? res.Data.ClerkConsumerModel.Mobile.Substring(7) : "");
                }
                else
                {
                    // On remote failure `Data` is cleared, but the remote code and message stay on
                    // `res`.
                    res.Data = null;
                }
                Utils.WriteLog($"used {res.Costtime}\t {MethodBase.GetCurrentMethod().Name} ");
            }
            catch (Exception ex)
            {
                // The exception path returns without setting `Costtime` or recording timing; the
                // request JSON is added to the message for diagnosis.
                res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
                return res;
            }
            // Timing is recorded for both the successful and the remote-failure paths.
            res.Costtime = CommonHelper.TimerEnd(time_start);
            TimerHelper.Add(client.Method, CommonHelper.TimerEnd(time_start), data.ToJson());
            return res;
        }
        /// <summary>
        /// 临时接口（部分调用没有传customertype的情况）
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity<List<string>> AddCartToc(ReqAddStoreCart data)
        {
            ResEntity<List<string>> res = new ResEntity<List<string>>().Create();
            //验证Header,拿到账号信息
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.成功)
            {
                res.Error(client);
                return res;
            }
            var time_start = CommonHelper.TimerStart();
            try
            {
                // The request is rejected only when both `Barcodes` and `GoodsList` are empty;
                // either one alone is enough to proceed.
                if (!data.Barcodes.IsNotEmptyList() && !data.GoodsList.IsNotEmptyList())
                {
                    res.Code = EnumCode.失败;
                    res.Msg = "商品数组不能为空。";
                    return res;
                }

                ClientEntity userInfo = TjCommon.GetUser(client);
                // The logged-in user's `UserId` becomes the parent employee id on the request.
                data.ParentCustomerEmployeeId = userInfo.UserId;
                // The cart owner defaults to the machine id, or an empty string when there is no
                // machine. When a `UniqueId` is given, it is replaced by the clerk linked to this
                // customer, and a missing link fails the request.
                var CustomerEmployeeId = userInfo.Machine?.MachineId ?? "";
                if (data.UniqueId.IsNotEmpty())
                {
                    var consumer = ((ClientCustomerClerkConsumerLinkIBLL)new ClientCustomerClerkConsumerLinkBLL()).GetWcfPageList(null, new { CustomerId = userInfo.CustomerId, ClerkOpenId = data.UniqueId }.ToJson()).FirstOrDefault();

                    if (consumer.IsEmpty())
                    {
                        res.Code = EnumCode.失败;
                        res.Msg = "请先关联专属顾问！";
                        return res;
                    }

                    CustomerEmployeeId = consumer?.CustomerClerkId;
                }


                data.CustomerEmployeeId = CustomerEmployeeId;
                data.UserId = userInfo.CustomerId;
                data.UserName = userInfo.UserName;

                //用户信息
                var accountInfo = dataCenter.GetAccountInfo(userInfo.CustomerId, userInfo.CustomerEnCode);
                // The account info is used only as an existence check; the result is not read
                // further.
                if (accountInfo == null)
                {
                    res.Code = EnumCode.失败;
                    res.Msg = "客户信息获取失败";
                    return res;
                }

                List<StockEntity> res_Stock = new List<StockEntity>();

                // Stock is looked up only by barcode, so with no barcodes `goodsNos` is empty and
                // the first product search gets an empty list.
                if (data.Barcodes.IsNotEmptyList())
                {

                    res_Stock = dataCenter.GetProductStockList(new ReqProductStockList
                    {
                        Barcodes = data.Barcodes.ToList()
                    }).ToList();
                }

                List<string> goodsNos = res_Stock.Select(x => x.GoodsNo).ToList();
                List<ResProductList> res_Data = dataCenter.GetProductList(null, new ProductSearch
                {
                    GoodsNos = goodsNos
                }).ToList();

                List<ResProductList> res_Data2 = new List<ResProductList>();//主推商品信息


                //传过来的GoodsList不为空  且数量大于0

                List<string> ProductIds = new List<string>();
                // Products named in `GoodsList` are appended to `res_Data` and also kept in
                // `res_Data2`, which is later used to find the main-push entry for each item by
                // `GoodsNo`.
                if (data.GoodsList != null && data.GoodsList.Count() > 0)
                {
                    ProductIds = data.GoodsList.Select(x => x.ProductId).ToList();
                    res_Data2 = dataCenter.GetProductList(null, new ProductSearch
                    {

                        ProductId = ProductIds
                    }).ToList();
                    foreach (var item in res_Data2)
                    {
                        res_Data.Add(item);
                    }

                }
                // Since every `res_Data2` item is also added to `res_Data`, this rejects the
                // request exactly when no product was found by either route.
                if (res_Data.Count() <= 0 && res_Data2.Count <= 0)
                {

                    res.Code = EnumCode.失败;
                    res.Msg = "此组商品已下架，请重新选择！";
                    return res;
                }

                ClientCartShopIBLL CartShopService = new ClientCartShopBLL();
                var carDatas = CartShopService.GetCartList(userInfo.UserId, CustomerEmployeeId, null, data?.UniqueId).Where(x => ProductIds.Contains(x.GoodsId)).ToList();
                ///获取库存扩展信息
                var res_Expansion = dataCenter.GetStockExpansionList(res_Stock.Select(x => x.StockId).ToList());
                ZJDataInfoV2 StockService = new ZJDataInfoV2(client);
                var resStockList = StockService.ProductStockListV2(new ReqProductStockList { Barcodes = data.Barcodes?.ToList() ?? new List<string>() });
                var msg = "添加失败";
                // When the conversion yields no rows, the converter's out message becomes the
                // response message.
                List<CartShopEntity> saveData = OwnDataConvertV2.AddCartConvertV2(data, resStockList?.Data, res_Data, res_Expansion, out msg, 8);
                if (saveData == null || (saveData != null && saveData.Count() <= 0))
                {
                    res.Code = EnumCode.失败;
                    res.Msg = msg;
                    return res;
                }
                int length = 0;
                var carSaveDatas = new List<CartShopEntity>();
                var resId = new List<string>();
                if (data.GoodsList != null && data.GoodsList.Count() > 0)
                {
                    // The cart is re-read and filtered to the requested product ids; its barcodes
                    // are used to detect duplicates.
                    var CartDatas = CartShopService.GetCartList(userInfo.UserId, CustomerEmployeeId, null, data?.UniqueId).Where(x => ProductIds.Contains(x.GoodsId));
                    List<string> BarCodes = CartDatas.Select(t => t.Barcode).ToList();
                    foreach (var item in saveData)
                    {

                        // An item whose barcode is already in the cart fails the whole request,
                        // unless its barcode equals its `GoodsNo`. Nothing is saved when this
                        // happens, even for items checked earlier.
                        if (BarCodes.Contains(item.Barcode) && item.Barcode != item.GoodsNo)
                        {
                            res.Code = EnumCode.失败;
                            res.Msg = "不能重复添加";
                            return res;
                        }
                        //判断是否是主推商品，如果是主推商品并且是虚拟库存  直接累计数量不转单
                        var curredata = res_Data2.Where(t => t.GoodsNo == item.GoodsNo).FirstOrDefault();

                        var curreCartdata = CartDatas.Where(x => x.GoodsId == item.GoodsId).FirstOrDefault();

                        // If the cart already holds this `GoodsId` and the product uses virtual
                        // stock, the existing row's quantity is increased instead of adding a row.
                        // For example, 2 in the cart plus 3 requested gives 5. Otherwise the new
                        // row is stamped with the `UniqueId` and the resolved employee id.
                        if (curreCartdata != null && curredata.StockShowModel == (int)StockType.虚拟库存)
                        {
                            curreCartdata.Quantity = curreCartdata.Quantity + item.Quantity;
                            carSaveDatas.Add(curreCartdata);
                        }
                        else
                        {
                            item.UniqueId = data?.UniqueId ?? "";
                            item.CustomerEmployeeId = CustomerEmployeeId;
                            carSaveDatas.Add(item);
                        }
                        length++;//记录商品数量，以免就一个不会成功

                    }

                    //批量保存添加购物车的信息（新方法）
                    if (carSaveDatas.Count() > 0)
                    {
                        // The batch save returns the ids of the saved rows, and these become the
                        // response data.
                        resId = CartShopService.SaveFormBatch(carSaveDatas);
                    }

                }

                // Success requires at least one returned id; in that case only the message and
                // data are set, and the code is left as created.
                if (resId != null && resId.Count() > 0)
                {
                    res.Msg = "添加成功！";
                    res.Data = resId;
                }
                else
                {
                    res.Code = EnumCode.失败;
                    res.Msg = "添加失败";
                }
            }
            catch (Exception e)
            {
                // The exception message is returned together with the request JSON, and nothing
                // further is attempted.
                res.Error(new Exception(e.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
                return res;
            }
            return res;
        }
        #endregion
    }
}
