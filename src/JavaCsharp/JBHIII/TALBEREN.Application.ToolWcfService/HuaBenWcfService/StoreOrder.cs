/*
 * Exposes the store PAD cart operations as a WCF service whose faults carry exception details:
 * adding goods to a cart and editing a cart. Each call first verifies the caller. It then builds a
 * request from the verified user's identity, a fixed device and version, a time value and a
 * signature over those fields, and forwards it to the order API client. Adding goods also checks
 * the 999-item cart limit, loads product and stock data from ZJDataInfo, and converts the goods
 * before forwarding. Every result carries the remote code, message and elapsed time; exceptions
 * are caught and recorded together with the request as JSON.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolService.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common;
using TALBEREN.Application.ToolWcfService.Common.Help;
using zbs_Client_References.ICyteVexOrderApiServiceReference;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Util;
using Learun.Util.Common;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using WeChatThirdPartyService.WXPayment;

namespace TALBEREN.Application.ToolWcfService
{
    [System.ServiceModel.ServiceBehavior(IncludeExceptionDetailInFaults = true)]
    public partial class StoreOrder : IStoreOrder
    {
        /// <summary>
        /// Holds the verification result of the calling client. AddCart verifies only while this is
        /// null and reuses the stored result afterwards, while EditCart overwrites it on every
        /// call.
        /// </summary>
        private RequestHead<ClientEntity> client = null;
        /// <summary>
        /// Recreates the order API client when it is null or its WCF channel is Faulted, since a
        /// faulted channel cannot be used again; the data center and BLL objects are created only
        /// when null.
        /// </summary>
        public StoreOrder()
        {
            if (null == dataService || (dataService as System.ServiceModel.ICommunicationObject)?.State == System.ServiceModel.CommunicationState.Faulted)
            {
                dataService = new OrderApiClient();
            }
            if (null == dataCenter)
            {
                dataCenter = new DataCenter();
            }
            if (null == storeClientOrderTocIBLL)
            {
                storeClientOrderTocIBLL =new StoreClientOrderTocBLL();
            }

        }
        private IWXPayment _WXPayment = new WXPaymentService();
        public void DoWork()
        {
        }

        #region  8.0
        /// <summary>
        ///   8.0门店收银PAD商城购物车加购物车services
        /// </summary>
        /// <returns></returns>
        public ResListEntity<List<string>> AddCart(ReqAddStoreCart data)
        {
            var returnEntity = new ResListEntity<List<string>>().Create();
            if (client == null) client = new VerificationHelp().Verification();
            //验证客户端合法
            if (client.Code != 0)
            {
                // A failed verification ends the call before timing starts or any remote work is
                // done.
                returnEntity.Error(client);
                return returnEntity;
            }
            Stopwatch stopwatch = CommonHelper.TimerStart();
            try
            {
                ReqAddWinCart req = new ReqAddWinCart();
                // Machine id is read null-tolerantly, but CustomerId, UserId and Token are read
                // directly from the returned user.
                var model = TjCommon.GetUser(client);
                req.UserId = model.CustomerId;
                req.ParentCustomerEmployeeId = model.UserId;
                req.CustomerEmployeeId = model?.Machine?.MachineId;
                req.Device = 34; //默认处理为34
                req.OnlineMark = model.Token;
                req.Time = TjCommon.Gettime("0", 6);
                req.VerId = "1";//默认
                // The signature covers Time, Device, UserId, VerId and OnlineMark, so those fields
                // must all be set before this line.
                req.Sign = ValidateHelper.GetOutSign(req.Time, req.Device, req.UserId, req.VerId, req.OnlineMark);
                if (data != null)
                {
                    // Copies the caller's fields into req; the goods are then converted to
                    // WinGoods by a JSON round trip because the two item types differ.
                    data.Mapper(ref req);
                    req.GoodsList = data.GoodsList.ToJson().ToList<WinGoods>().ToArray();
                }
                // A single request with more than 999 goods is rejected, e.g. 1000 items fails
                // here before any remote lookup.
                if (data.GoodsList.IsNotEmptyList() && data.GoodsList.Count > 999)
                {
                    returnEntity.Data = null;
                    returnEntity.Code = EnumCode.导购未支持校验;
                    returnEntity.Msg = "您的购物车内的产品数量已超出，请删除部分商品或清空失效商品再加购！!";
                    return returnEntity;
                }
                 var winService_t = new ZJOrderInfo(client);
                // Reads how many items the cart with this UniqueId already holds. The combined
                // check runs only if that query succeeds with a positive count: 990 existing plus
                // 10 new gives 1000 > 999 and is rejected, while 989 plus 10 passes. A failed
                // count query skips the check.
                var num_t = winService_t.GetCartNums(new ReqPlusCartList { UniqueId = data.UniqueId });
                if (num_t.Code == 0 && num_t.Data.ToInt() > 0)
                {
                    if (num_t.Data.ToInt() + data.GoodsList.Count > 999)
                    {
                        returnEntity.Msg = "您的购物车内的产品数量已超出，请删除部分商品或清空失效商品再加购!";
                        returnEntity.Data = null;
                        returnEntity.Code = EnumCode.导购未支持校验;
                        return returnEntity;
                    }
                }

                // An empty goods list is rejected only after the size checks, so the count query
                // above still runs for it.
                if (req?.GoodsList == null || req.GoodsList.Length == 0)
                {
                    returnEntity.Data = null;
                    returnEntity.Code = EnumCode.导购未支持校验;
                    returnEntity.Msg = "请选择要加入购物车的产品";
                    return returnEntity;
                }
                Utils.WriteLog(" Begin\t " + MethodBase.GetCurrentMethod().Name + " 1");
                // 查询产品基础信息
                List<string> productIds = req?.GoodsList?.Select(t => t.ProductId).ToList();
                ReqProductList ReqProductList_T = new ReqProductList()
                {
                    ProductSearch = new ProductSearch { ProductId = productIds, Platform = 1 }
                };
                var asynccenter_t = new ZJDataInfo(client);
                req.Mapper(ref ReqProductList_T);
                var productResEntityList = asynccenter_t.ProductList(ReqProductList_T);
                // A non-normal code from the product query is passed through unchanged, while an
                // empty product list gets a generic retry message.
                if (productResEntityList.Code != EnumCode.正常)
                {
                    returnEntity.Data = null;
                    returnEntity.Code = productResEntityList.Code;
                    returnEntity.Msg = productResEntityList.Msg;
                    return returnEntity;
                }
                if (!productResEntityList.Data.IsNotEmptyList())
                {
                    returnEntity.Data = null;
                    returnEntity.Code = EnumCode.导购未支持校验;
                    returnEntity.Msg = "产品异常，请稍后重试";
                    return returnEntity;
                }

                // The barcodes are kept on req and also drive the stock query together with the
                // caller's GoodsNo.
                var Barcodes = req?.GoodsList?.Select(t => t.Barcode).ToArray();

                req.Barcodes = Barcodes;
                // 查询产品库存集合

                ReqProductStockList resProductStockList_T = new ReqProductStockList()
                {
                    Barcodes = Barcodes.ToList(),
                    GoodsNo = data.GoodsNo
                };
                req.Mapper(ref resProductStockList_T);
                var ProductStockListCall = asynccenter_t.ProductStockList(resProductStockList_T, null);
                if (ProductStockListCall.Code != EnumCode.正常)
                {
                    returnEntity.Data = null;
                    returnEntity.Code = ProductStockListCall.Code;
                    returnEntity.Msg = ProductStockListCall.Msg;
                    return returnEntity;
                }
                // As with products, an empty stock list stops the add with its own retry message.
                if (!ProductStockListCall.Data.IsNotEmptyList())
                {
                    returnEntity.Data = null;
                    returnEntity.Code = EnumCode.导购未支持校验;
                    returnEntity.Msg = "产品库存异常，请稍后重试";
                    return returnEntity;
                }
                // Builds the final goods from the request, the stock rows and the product rows;
                // these replace req.GoodsList, so the remote AddCart receives the converted goods
                // rather than the caller's items.
                var goodsList = OwnDataConvert.AddCartConvert(req, ProductStockListCall.Data, productResEntityList.Data);
                req.GoodsList = goodsList.ToArray();
                var result = dataService.AddCart(req);
                returnEntity.Data = null;
                // Data is returned only for code 0, while the code (cast to EnumCode) and message
                // are passed through in every case.
                if (result.Code == 0)
                {
                    returnEntity.Data = result.Data?.ToList();
                }
                returnEntity.Code = (EnumCode)result.Code;
                returnEntity.Msg = result.Msg;
                returnEntity.Costtime = CommonHelper.TimerEnd(stopwatch);
                Utils.WriteLog("used " + returnEntity.Costtime + "\t " + MethodBase.GetCurrentMethod().Name + " ");

            }
            catch (Exception ex)
            {
                // The exception message is extended with the request data as JSON so the failing
                // input appears alongside the error.
                returnEntity.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            return returnEntity;
        }

        /// <summary>
        /// 编辑购物车
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResValueEntity<string> EditCart(ReqEditWinCart data)
        {
            var returnEntity = new ResValueEntity<string>().Create();
            // Unlike AddCart, the client is verified again on every call here.
            client = new VerificationHelp().Verification();
            //验证客户端合法
            if (client.Code != 0)
            {
                returnEntity.Error(client);
                return returnEntity;
            }
            Utils.WriteLog(" Begin\t " + MethodBase.GetCurrentMethod().Name + " 1");
            Stopwatch stopwatch = CommonHelper.TimerStart();
            try
            {
                ReqEditWinCart req = new ReqEditWinCart();
                if (data != null)
                {
                    // The caller's object is used directly rather than copied, so the identity and
                    // signature fields below are written onto that same object.
                    req = data;
                }

                var model = TjCommon.GetUser(client);
                req.UserId = model.CustomerId;
                req.ParentCustomerEmployeeId = model.UserId;
                req.CustomerEmployeeId = model?.Machine?.MachineId;
                req.Device = 34; //默认处理为34
                req.OnlineMark = model.Token;
                req.Time = TjCommon.Gettime("0", 6);
                req.VerId = "1";//默认
                req.Sign = ValidateHelper.GetOutSign(req.Time, req.Device, req.UserId, req.VerId, req.OnlineMark);
                // Edits are forwarded with no product, stock or cart-size checks.
                var result = dataService.EditCart(req);
                returnEntity.Data = null;
                if (result.Code == 0)
                {
                    returnEntity.Data = result.Data;
                }
                // As in AddCart, Data is filled only on code 0, while the code and message always
                // come from the remote result.
                returnEntity.Code = (EnumCode)result.Code;
                returnEntity.Msg = result.Msg;
                returnEntity.Costtime = CommonHelper.TimerEnd(stopwatch);
                Utils.WriteLog("used " + returnEntity.Costtime + "\t " + MethodBase.GetCurrentMethod().Name + " ");

            }
            catch (Exception ex)
            {
                returnEntity.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            return returnEntity;
        }

       
        #endregion
    }
}
