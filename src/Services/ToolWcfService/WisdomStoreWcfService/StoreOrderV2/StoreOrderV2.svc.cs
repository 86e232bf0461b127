/*
 * Adds goods to and edits a store shopping cart by forwarding signed requests to an external order
 * API client. Each call first verifies the caller, then fills the request with the caller's
 * identity, a timestamp and a signature. AddCart also enforces a 999-item cart limit, looks up
 * product and stock data, and rebuilds the goods list before sending it. EditCart passes the
 * caller's request through with identity fields overwritten. The API client and two helper objects
 * are static and shared by every instance, and the constructor creates them lazily.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolWcfService.Common;
using TALBEREN.Application.ToolWcfService.Common.Help;
using Learun.Application.Base.SystemModule;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Util;
using Learun.Util.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using WeChatThirdPartyService.WXPayment;
using Learun.Cache.Redis;
using Learun.Loger;
using TALBEREN.Application.ToolService.WisdomStoreWcfService;

namespace TALBEREN.Application.ToolWcfService
{
    [System.ServiceModel.ServiceBehavior(IncludeExceptionDetailInFaults = true)]
    public partial class StoreOrderV2 : IStoreOrderV2
    {
        /// <summary>
        /// Cached verification result for this instance. AddCart verifies only while this is null,
        /// whereas EditCart verifies again on each call and replaces the value.
        /// </summary>
        RequestHead<ClientEntity> client;
        /// <summary>
        /// Shared by all service instances, so the first constructor to run creates it and later
        /// instances reuse it.
        /// </summary>
        public static evrador_Client_References.ICyteVexOrderApiServiceReference.IOrderApi dataService;

        public static DataCenter dataCenter;

        public static StoreClientOrderTocIBLL storeClientOrderTocIBLL;

        public void DoWork()
        {
        }

        public StoreOrderV2()
        {
            // A faulted WCF channel cannot be used again, so the proxy is rebuilt when it is
            // missing or in the Faulted state and is kept in any other state.
            if (dataService == null || (dataService as System.ServiceModel.ICommunicationObject)?.State == System.ServiceModel.CommunicationState.Faulted)
            {
                dataService = new evrador_Client_References.ICyteVexOrderApiServiceReference.OrderApiClient();
            }

            if (dataCenter == null)
            {
                dataCenter = new DataCenter();
            }

            if (storeClientOrderTocIBLL == null)
            {
                storeClientOrderTocIBLL = new StoreClientOrderTocBLL();
            }
        }

        WeChatThirdPartyService.WXPayment.IWXPayment _WXPayment = new WXPaymentService();

        public ResListEntity<List<string>> AddCart(ToolEntity.WisdomStoreWcfService.ReqAddStoreCart data)
        {
            ResListEntity<List<string>> res = new ResListEntity<List<string>>().Create();
            // Verification runs once per instance, and later AddCart calls on the same instance
            // reuse the cached result.
            if (client == null)
            {
                client = new VerificationHelp().Verification();

            }
            // On failed verification the verification result is copied into the response, and no
            // downstream service is called.
            if (client.Code != EnumCode.Success)
            {
                res.Error(client);
                return res;
            }
            var stopwatch = CommonHelper.TimerStart();
            try
            {
                evrador_Client_References.ICyteVexOrderApiServiceReference.ReqAddWinCart model = new evrador_Client_References.ICyteVexOrderApiServiceReference.ReqAddWinCart();

                // Identity mapping: CustomerId becomes UserId, the user's UserId becomes
                // ParentCustomerEmployeeId, and the machine id becomes CustomerEmployeeId, which
                // is null when there is no machine.
                var zjUserInfo = TjCommon.GetUser(client);
                model.UserId = zjUserInfo.CustomerId;
                model.ParentCustomerEmployeeId = zjUserInfo.UserId;
                model.CustomerEmployeeId = zjUserInfo?.Machine?.MachineId;
                model.Device = 34;
                model.OnlineMark = zjUserInfo.Token;
                model.Time = TjCommon.Gettime("0", 6);
                model.VerId = "1";
                // Time, Device, UserId, VerId and OnlineMark feed the signature, so all of them
                // must be assigned before this line.
                model.Sign = ValidateHelper.GetOutSign(model.Time, model.Device, model.UserId, model.VerId, model.OnlineMark);//生成签名
                if (data != null)
                {
                    // Mapper copies matching fields from the incoming data onto the proxy model.
                    // The goods list is then converted to the proxy's WinGoods type by a JSON
                    // round trip.
                    data.Mapper(ref model);
                    model.GoodsList = data.GoodsList.ToJson().ToList<evrador_Client_References.ICyteVexOrderApiServiceReference.WinGoods>().ToArray();
                }
                // Rejects a single request carrying more than 999 goods. For example, 1000 goods
                // fail here.
                if (data.GoodsList.IsNotEmptyList() && data.GoodsList.Count > 999)
                {
                    res.Data = null;
                    res.Code = EnumCode.Error;
                    res.Msg = "您的购物车内的产品数量已超出，请删除部分商品或清空失效商品再加购！!";
                    return res;
                }

                var obj = new ZJOrderInfoV2(client);

                // Reads how many items are already in the cart for this UniqueId.
                var nums = obj.GetCartNums(new ToolEntity.WisdomStoreWcfService.ReqPlusCartList() { UniqueId = data.UniqueId }, null);

                // The combined check runs only when the count lookup succeeds and the count is
                // positive. For example, 990 in the cart plus 10 new gives 1000, which is
                // rejected, while 989 plus 10 gives 999, which passes.
                if (nums.Code == EnumCode.Success && nums.Data.ToInt() > 0 && nums.Data.ToInt() + data.GoodsList.Count > 999)
                {
                    res.Msg = "您的购物车内的产品数量已超出，请删除部分商品或清空失效商品再加购!";
                    res.Data = null;
                    res.Code = EnumCode.Error;
                    return res;
                }
                // A request whose goods list is empty after mapping is rejected before any product
                // lookup.
                if (model?.GoodsList == null || model.GoodsList.Length == 0)
                {
                    res.Data = null;
                    res.Code = EnumCode.Error;
                    res.Msg = "请选择要加入购物车的产品";
                    return res;
                }

                Utils.WriteLog(" Begin\t " + MethodBase.GetCurrentMethod().Name + " 1", false);
                // Product details are fetched for the requested product ids, with Platform fixed
                // at 1.
                var productIds = model?.GoodsList?.Select(t => t.ProductId).ToList();
                var reqProductList = new ToolEntity.WisdomStoreWcfService.ReqProductList() { ProductSearch = new ToolEntity.WisdomStoreWcfService.ProductSearch() { ProductId = productIds, Platform = 1 } };
                var dataObj = new ZJDataInfoV2(client);

                // Copies matching model fields into the product request before the lookup.
                model.Mapper(ref reqProductList);
                var reqProductData = dataObj.ProductList(reqProductList, null, null, null);
                // A failing product lookup passes its own code and message back to the caller
                // unchanged.
                if (reqProductData.Code != EnumCode.Success)
                {
                    res.Data = null;
                    res.Code = reqProductData.Code;
                    res.Msg = reqProductData.Msg;
                    return res;
                }

                if (!reqProductData.Data.IsNotEmptyList())
                {
                    res.Data = null;
                    res.Code = EnumCode.Error;
                    res.Msg = "产品异常，请稍后重试";
                    return res;
                }
                // The barcode of each goods item is kept on the model and used, together with
                // GoodsNo, to query stock.
                var barcodes = model?.GoodsList?.Select(t => t.Barcode).ToArray();

                model.Barcodes = barcodes;
                var reqProductStockList = new ToolEntity.WisdomStoreWcfService.ReqProductStockList() { Barcodes = barcodes.ToList(), GoodsNo = data.GoodsNo };

                model.Mapper(ref reqProductStockList);

                var productStockList = dataObj.ProductStockList(reqProductStockList, null, null);
                if (productStockList.Code != EnumCode.Success)
                {
                    res.Data = null;
                    res.Code = productStockList.Code;
                    res.Msg = productStockList.Msg;
                    return res;
                }
                if (!productStockList.Data.IsNotEmptyList())
                {
                    res.Data = null;
                    res.Code = EnumCode.Error;
                    res.Msg = "产品库存异常，请稍后重试";
                    return res;
                }

                // The goods list sent to the order API is rebuilt from the model, the stock data
                // and the product data, replacing the list the caller supplied.
                var latestGoodsList = OwnDataConvert.AddCartConvert(model, productStockList.Data, reqProductData.Data);
                model.GoodsList = latestGoodsList.ToArray();
                var result = dataService.AddCart(model);

                res.Data = null;
                // Data is returned only on success, while the code and message from the order API
                // are always passed through. Costtime is measured from the stopwatch started
                // before the try block.
                if (result.Code == evrador_Client_References.ICyteVexOrderApiServiceReference.Code.Success)
                {
                    res.Data = result.Data?.ToList();
                }
                res.Code = result.Code;
                res.Msg = result.Msg;
                res.Costtime = CommonHelper.TimerEnd(stopwatch);
                Utils.WriteLog("used " + res.Costtime + "\t " + MethodBase.GetCurrentMethod().Name + " ", false);
            }
            catch (Exception ex)
            {
                // The exception message is combined with the request serialized as JSON before it
                // goes into the error response.
                res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            return res;
        }

        public ResValueEntity<string> EditCart(evrador_Client_References.ICyteVexOrderApiServiceReference.ReqEditWinCart data)
        {
            ResValueEntity<string> res = new ResValueEntity<string>().Create();
            // Unlike AddCart, EditCart verifies on every call and overwrites the cached client.
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.Success)
            {
                res.Error(client);
                return res;
            }
            Utils.WriteLog(" Begin\t " + MethodBase.GetCurrentMethod().Name + " 1", false);
            var stopwatch = CommonHelper.TimerStart();
            try
            {
                evrador_Client_References.ICyteVexOrderApiServiceReference.ReqEditWinCart model = new evrador_Client_References.ICyteVexOrderApiServiceReference.ReqEditWinCart();

                // The caller's request object is used as the model itself, so its identity and
                // signature fields are overwritten below. When the request is null, an empty model
                // is sent with only those fields set.
                if (data != null)
                {
                    model = data;
                }
                //set userId
                var zjUserInfo = TjCommon.GetUser(client);
                model.UserId = zjUserInfo.CustomerId;
                model.ParentCustomerEmployeeId = zjUserInfo.UserId;
                model.CustomerEmployeeId = zjUserInfo?.Machine?.MachineId;
                model.Device = 34;
                model.OnlineMark = zjUserInfo.Token;
                model.Time = TjCommon.Gettime("0", 6);
                model.VerId = "1";
                model.Sign = ValidateHelper.GetOutSign(model.Time, model.Device, model.UserId, model.VerId, model.OnlineMark);//生成签名

                // The edit is sent without the cart-limit, product or stock checks that AddCart
                // performs.
                var result = dataService.EditCart(model);
                res.Data = null;
                // As in AddCart, Data is set only on success, while the code and message are
                // always copied from the result.
                if (result.Code == evrador_Client_References.ICyteVexOrderApiServiceReference.Code.Success)
                {
                    res.Data = result.Data;
                }
                res.Code = result.Code;
                res.Msg = result.Msg;
                res.Costtime = CommonHelper.TimerEnd(stopwatch);
                Utils.WriteLog("used " + res.Costtime + "\t " + MethodBase.GetCurrentMethod().Name + " ", false);
            }
            catch (Exception ex)
            {
                // The error response includes the original request serialized as JSON.
                res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            return res;
        }
    }
}
