/*
 * Serves four consumer-facing order endpoints: a paged order list with clerk-consumer details, a
 * single order's detail, a pre-settlement discount quote and a lighter order list. Every method
 * first runs VerificationHelp and stores the result in client, returning early with that error if
 * it failed. The two list methods and the detail method copy the caller's request into a ReqWin*
 * request and fill in identity fields from TjCommon.GetUser. They then sign the request with
 * ValidateHelper.GetOutSign, call dataService and convert its reply through OwnDataConvertV2.
 * These three catch exceptions and return them as errors that carry the request serialized as
 * JSON.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.ServiceModel.Web;
using zbs_Client_References.ICyteVexOrderApiServiceReference;
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.Common;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolService.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common;
using TALBEREN.Application.ToolWcfService.Common.Help;
using Learun.Util;
using Learun.Util.Common;
using Learun.Util.Operat;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Pagination = zbs_Client_References.ICyteVexOrderApiServiceReference.Pagination;

namespace TALBEREN.Application.ToolWcfService
{
    /// <summary>
    /// 订单相关
    /// </summary> 
    public partial class StoreOrderV2 : IStoreOrderV2
    {
        /// <summary>
        /// 获取用户订单列表(个人管理模块订单列表)
        /// </summary>
        /// <param name="data">ReqPlusOrderList对象</param>
        /// <returns>ResPlusOrderListArray对象</returns>
        public ResEntity<List<ResPlusOrderList>> GetOrderListToc(ReqPlusOrderList data)
        {
            ResEntity<List<ResPlusOrderList>> res = new ResEntity<List<ResPlusOrderList>>().Create();
            // client is assigned here and then read by TjCommon.GetUser and the ZJ helper objects
            // below, so verification has to run before any of them.
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.Success)
            {
                res.Error(client);
                return res;
            }
            var timerStart = CommonHelper.TimerStart();
            try
            {
                ReqWinGetPlusOrderList D = new ReqWinGetPlusOrderList();
                //数据转换
                if (data.IsNotEmpty())
                {
                    // Mapper copies matching top-level fields into D; the nested filter and paging
                    // objects are mapped separately below into new instances of the
                    // service-reference types WinOrderSearch and Pagination.
                    CommonMethod.Mapper(data, ref D);
                }
                //订单筛选条件
                if (data.OrderSearch.IsNotEmpty())
                {
                    WinOrderSearch OrderSearch = new WinOrderSearch();
                    CommonMethod.Mapper(data.OrderSearch, ref OrderSearch);
                    D.OrderSearch = OrderSearch;
                }
                //分页
                if (data.Pagination.IsNotEmpty())
                {
                    Pagination pagination = new Pagination();
                    CommonMethod.Mapper(data.Pagination, ref pagination);
                    D.Pagination = pagination;
                }
                // These assignments come after the mapping, so they overwrite any UserId, Device,
                // OnlineMark, Time or VerId that the caller sent.
                var user = TjCommon.GetUser(client);
                D.UserId = user.CustomerId;// -- 用户ID 
                D.Device = 34; // 设备类型
                D.OnlineMark = user.Token;// -- 请求验证 
                D.Time = TjCommon.Gettime("0", 6); // -- 时间戳
                D.VerId = "1";
                // The employee filter is set even when the caller sent no filter, by creating an
                // empty WinOrderSearch; CustomerEmployeeId becomes null when the user has no
                // Machine.
                var orderSearch = D.OrderSearch ?? new WinOrderSearch();
                orderSearch.CustomerEmployeeId = user?.Machine?.MachineId;
                D.OrderSearch = orderSearch;
                // Without caller paging, the request asks for page 1 with 10 rows, newest
                // CreateDate first.
                if (D.Pagination == null)
                {
                    var Pagination = new Pagination
                    {
                        Page = 1,
                        Rows = 10,
                        Sidx = "CreateDate",
                        Sord = "Desc"
                    };
                    D.Pagination = Pagination;
                }
                // The signature covers Time, Device, UserId, VerId and OnlineMark, so it is
                // computed only after all five are final; changing any of them afterwards would
                // leave it out of step with the request.
                D.Sign = ValidateHelper.GetOutSign(D.Time, D.Device, D.UserId, D.VerId, D.OnlineMark); //-- 验证签名
                var result = dataService.GetOrderList(D);

                List<ResPlusOrderList> productSearch = new List<ResPlusOrderList>();
                // A non-zero Code or an empty page falls through to an empty list; the response
                // still reports success because res is not marked as an error here.
                if (result.Code == 0 && result.Data.IsNotEmptyList())
                {
                    // 老订单方式
                    var ids = result.Data.Select(t => t.OrderId).ToList();
                    // All order ids on the page are sent in one GetResClerkConsumerList call; a
                    // null reply leaves ResClerkConsumerModelList null, and the conversion
                    // receives that.
                    ZJOrderInfoV2 zJOrderInfo = new ZJOrderInfoV2(client);
                    ReqClerkConsumerModel clerk = new ReqClerkConsumerModel();
                    clerk.ShopOrderIds = ids;
                    var ResClerkConsumerModelList = zJOrderInfo.GetResClerkConsumerList(clerk, client)?.Data;
                    productSearch = OwnDataConvertV2.GetResOrderList2(result.Data.ToList(), null, clerkConsumerModels: ResClerkConsumerModelList, Client: client);
                }
                //返回数据
                res.Data = productSearch;
                // When the service gives no total, the size of the converted page is used: for
                // example, a page of 10 orders with an empty RecordCount reports 10.
                res.RecordCount = result.RecordCount.IsEmpty() ? productSearch.Count() : result.RecordCount;//记录总数
                res.Costtime = CommonHelper.TimerEnd(timerStart);
                Utils.WriteLog("used " + res.Costtime + "\t " + MethodBase.GetCurrentMethod().Name + " ");
            }
            catch (Exception e)
            {
                // The caller's request is appended to the exception message so the failing input
                // appears in the error.
                res.Error(new Exception(e.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            return res;
        }

        /// <summary>
        /// 获取订单详情(根据配送方式调对应方法)
        /// </summary>
        /// <param name="data">订单详情请求实体</param>
        /// <returns>订单详情返回实体</returns>
        public ResEntity<ResPlusOrderEntry> GetOrderEntryToc(ReqPlusOrderEntry data)
        {
            ResEntity<ResPlusOrderEntry> res = new ResEntity<ResPlusOrderEntry>();
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.Success)
            {
                res.Error(client);
                return res;
            }
            // An empty request is rejected before any service call, reusing client to carry the
            // error code and message.
            if (data.IsEmpty())
            {
                client.Code = EnumCode.Error;
                client.Msg = "参数不能为空";
                res.Error(client);
                return res;
            }
            var timerStart = CommonHelper.TimerStart();
            try
            {
                ReqWinGetPlusOrderEntry D = new ReqWinGetPlusOrderEntry();
                //数据转换
                if (data.IsNotEmpty())
                {
                    CommonMethod.Mapper(data, ref D);
                }
                var user = TjCommon.GetUser(client);
                D.UserId = user.CustomerId;// -- 用户ID 
                D.Device = 34;
                D.OnlineMark = user.Token;// -- 请求验证 
                D.Time = TjCommon.Gettime("0", 6); // -- 时间戳
                D.VerId = "1";
                D.Sign = ValidateHelper.GetOutSign(D.Time, D.Device, D.UserId, D.VerId, D.OnlineMark); //-- 验证签名
                var result = dataService.GetOrderEntry(D);
                // Code and Msg are copied from the service before the success check, so a service
                // failure reaches the caller with its own code while Data is set to null below.
                res.Code = result.Code;
                res.Msg = result.Msg;
                if (result.Code == 0 && result.Data.IsNotEmpty())
                {
                    // 老订单方式
                    var goodsIds = result.Data.OrderEntry.Select(a => a.GoodsId).Distinct().ToList();

                    // When the locally stored record for this order has a different ExpressState,
                    // that value replaces the one from the service before conversion.
                    var cod = storeClientOrderTocIBLL.GetEntity(D.OrderId);
                    if (cod.IsNotEmpty())
                    {
                        if (cod.ExpressState != result.Data.ExpressState)
                        {
                            result.Data.ExpressState = cod.ExpressState.ToInt();
                        }
                    }
                    // Goods ids are made distinct so that each product is requested once even if
                    // several order lines share it.
                    var productSearch = new ZJDataInfoV2(client).GetSearchProductMainModels(new ProductSearch() { ProductId = goodsIds });
                    res.Data = OwnDataConvertV2.GetResOrderEntry2(result.Data, null, searchProducts: productSearch, Client: client);
                    #region 开启微信，线上支付方式处理
                    // When the customer's WxPayMark role flag is true, OrderState is 1 and
                    // PaymentState is not 3, the order is relabelled as WaitPayment before it is
                    // returned.
                    if (new ZJCommonInfo(client).GetCustomerRoleMark(new ReqCustomerRole() { ChannelId = "WxPayMark" }).Data.ToBool() && res.Data.OrderState == 1 && res.Data.PaymentState != 3)
                    {
                        res.Data.OrderStateKey = "WaitPayment";
                        res.Data.OrderStateName = " 待付款";
                    }
                    #endregion
                    // The clerk is looked up by the request's UniqueId; only the first match is
                    // used, and no match skips the masking below.
                    var customerClerkEntity = new ClientCustomerClerkBLL().GetCustomerClerkByOpenId(new List<string>() { data.UniqueId }).FirstOrDefault();
                    //店员可见门店消费者手机号
                    if (customerClerkEntity != null && !customerClerkEntity.Attributes.IsEmpty() && !customerClerkEntity.Attributes.Contains("ShowConsumerPhoneMark"))
                    {
                        if (res.Data.ClerkConsumerModel.Mobile.IsNotEmpty() && res.Data.ClerkConsumerModel.Mobile.Length > 3)
                        {
                            // The first three characters are kept, followed by four asterisks and
                            // then everything from index 7 on: "12345678901" becomes
                            // "123****8901", and "12345" becomes "123****".
                            res.Data.ClerkConsumerModel.Mobile = res.Data.ClerkConsumerModel.Mobile.Substring(0, 3) + "****" + (res.Data.ClerkConsumerModel.Mobile.Length > 7 ? res.Data.ClerkConsumerModel.Mobile.Substring(7) : "");
                        }
                    }
                }
                else
                {
                    res.Data = null;
                }
                //返回数据
                Utils.WriteLog("used " + res.Costtime + "\t " + MethodBase.GetCurrentMethod().Name + " ");
            }
            catch (Exception e)
            {
                res.Error(new Exception(e.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            // Costtime is set after the try/catch, so the caller gets it on both the success and
            // the exception path.
            res.Costtime = CommonHelper.TimerEnd(timerStart);
            return res;
        }

        #region 订单相关
        /// <summary>
        /// 订单预结算
        /// </summary>
        /// <param name="data">订单相关信息</param>
        /// <returns></returns>
        public ResEntity<ResOptionalCouponModel> PreSettlementDiscount(ReqAddStoreOrder data)
        {
            ResEntity<ResOptionalCouponModel> res = new ResEntity<ResOptionalCouponModel>().Create();
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.Success)
            {
                res.Error(client);
                return res;
            }
            var timerStart = CommonHelper.TimerStart();
            // The whole calculation is done by ZJOrderInfoV2, and its result replaces res; the
            // object created at the start is returned only when verification fails.
            res = new ZJOrderInfoV2(client).PreSettlementDiscount(data);
            res.Costtime = CommonHelper.TimerEnd(timerStart);
            return res;
        }
        #endregion

        /// <summary>
        /// 获取用户订单列表(个人管理模块订单列表)--- 消费者金额查询
        /// </summary>
        /// <param name="data">ReqPlusOrderList对象</param>
        /// <returns>ResPlusOrderListArray对象</returns>
        public ResEntity<List<ResPlusOrderList>> GetConsumerOrderListToc(ReqPlusOrderList data)
        {
            ResEntity<List<ResPlusOrderList>> res = new ResEntity<List<ResPlusOrderList>>().Create();
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.Success)
            {
                res.Error(client);
                return res;
            }
            var timerStart = CommonHelper.TimerStart();
            try
            {
                // The request is built exactly as in GetOrderListToc, including the forced
                // CustomerEmployeeId filter and the default paging.
                ReqWinGetPlusOrderList D = new ReqWinGetPlusOrderList();
                //数据转换
                if (data.IsNotEmpty())
                {
                    CommonMethod.Mapper(data, ref D);
                }
                //订单筛选条件
                if (data.OrderSearch.IsNotEmpty())
                {
                    WinOrderSearch OrderSearch = new WinOrderSearch();
                    CommonMethod.Mapper(data.OrderSearch, ref OrderSearch);
                    D.OrderSearch = OrderSearch;
                }
                //分页
                if (data.Pagination.IsNotEmpty())
                {
                    Pagination pagination = new Pagination();
                    CommonMethod.Mapper(data.Pagination, ref pagination);
                    D.Pagination = pagination;
                }
                var user = TjCommon.GetUser(client);
                D.UserId = user.CustomerId;// -- 用户ID 
                D.Device = 34; // 设备类型
                D.OnlineMark = user.Token;// -- 请求验证 
                D.Time = TjCommon.Gettime("0", 6); // -- 时间戳
                D.VerId = "1";
                var orderSearch = D.OrderSearch ?? new WinOrderSearch();
                orderSearch.CustomerEmployeeId = user?.Machine?.MachineId;
                D.OrderSearch = orderSearch;
                if (D.Pagination == null)
                {
                    var Pagination = new Pagination
                    {
                        Page = 1,
                        Rows = 10,
                        Sidx = "CreateDate",
                        Sord = "Desc"
                    };
                    D.Pagination = Pagination;
                }
                // As in the other list, the signature is computed last, over the final identity
                // fields.
                D.Sign = ValidateHelper.GetOutSign(D.Time, D.Device, D.UserId, D.VerId, D.OnlineMark); //-- 验证签名
                var result = dataService.GetOrderList(D);

                List<ResPlusOrderList> productSearch = new List<ResPlusOrderList>();
                if (result.Code == 0 && result.Data.IsNotEmptyList())
                {
                    // Unlike GetOrderListToc, no clerk-consumer records are fetched, so the
                    // conversion receives no clerkConsumerModels.
                    productSearch = OwnDataConvertV2.GetResOrderList2(result.Data.ToList(), null, Client: client);
                }
                //返回数据
                res.Data = productSearch;
                // The same fallback applies: an empty RecordCount is replaced by the number of
                // converted orders.
                res.RecordCount = result.RecordCount.IsEmpty() ? productSearch.Count() : result.RecordCount;//记录总数
                res.Costtime = CommonHelper.TimerEnd(timerStart);
                Utils.WriteLog("used " + res.Costtime + "\t " + MethodBase.GetCurrentMethod().Name + " ");
            }
            catch (Exception e)
            {
                // Errors carry the request as JSON, the same as in the other list method.
                res.Error(new Exception(e.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            return res;
        }

    }
}
