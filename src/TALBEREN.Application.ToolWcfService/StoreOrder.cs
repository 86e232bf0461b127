/*
 * Implements the store-mode order operations of the service: listing orders, fetching one order's
 * detail, and computing the best coupon before settlement. Each public method first calls
 * VerificationHelp().Verification() and stores the result in the shared client field, then returns
 * that error at once if its code is not a success. Once verified, the list and detail methods map
 * the caller's request onto the remote order API's request type, stamp user id, device, token,
 * time and version onto it, and sign those values with ValidateHelper.GetOutSign. They call
 * dataService and reshape the reply with OwnDataConvert, adding price-markup models and clerk or
 * product data. Every method also records elapsed time in Costtime.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Util;
using Learun.Util.Common;
using zbs_Client_References.ICyteVexOrderApiServiceReference;
using TALBEREN.Application.ToolWcfService.Common.Help;
using System.ServiceModel;
using Pagination = zbs_Client_References.ICyteVexOrderApiServiceReference.Pagination;

namespace TALBEREN.Application.ToolWcfService
{
    /// <summary>
    /// Description:门店模式-订单处理
    /// </summary>
    public partial class StoreOrder : IStoreOrder
    {
        /// <summary>
        /// 订单列表
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity<List<ResPlusOrderList>> GetOrderListToc(ReqPlusOrderList data)
        {
            //To封装返回结果
            ResEntity<List<ResPlusOrderList>> res = new ResEntity<List<ResPlusOrderList>>().Create();
            // The verification result is kept in the client field because later helpers such as
            // TjCommon.GetUser, ZJDataInfo and ZJOrderInfo take it as their context.
            client = new VerificationHelp().Verification();
            //若返回码错误，直接输出结果
            if (!client.Code.IsSuccess())
            {
                res.Error(client);
                return res;
            }
            // The stopwatch starts only after verification passes, so a rejected call carries no
            // Costtime.
            var sw = CommonHelper.TimerStart();
            try
            {
                var ParaData = new ReqWinGetPlusOrderList();
                //转换请求参数
                if (data.IsNotEmpty())
                {
                    // The top-level fields are copied first; the nested search and paging objects
                    // are then rebuilt as the service's own WinOrderSearch and Pagination types.
                    CommonMethod.Mapper(data, ref ParaData);
                }
                //查询条件实体类转化
                if (data.OrderSearch.IsNotEmpty())
                {
                    WinOrderSearch OrderSearch = new WinOrderSearch();
                    CommonMethod.Mapper(data.OrderSearch, ref OrderSearch);
                    ParaData.OrderSearch = OrderSearch;
                }
                //分页参数
                if (data.Pagination.IsNotEmpty())
                {
                    Pagination Pagination = new Pagination();
                    CommonMethod.Mapper(data.Pagination, ref Pagination);
                    ParaData.Pagination = Pagination;
                }
                //获取当前登录对象
                var user = TjCommon.GetUser(client);
                //基础信息赋值
                ParaData.UserId = user.CustomerId;
                // Device, OnlineMark, Time and VerId are set here, after mapping, so values copied
                // from the caller cannot override them.
                ParaData.Device = 34;
                ParaData.OnlineMark = user.Token;
                ParaData.Time = TjCommon.Gettime();
                ParaData.VerId = "1";// SysVersion的Cid指定的值
                WinOrderSearch WinOrderSearchs = ParaData.OrderSearch ?? new WinOrderSearch();
                // The search always filters by the logged-in user's machine id, replacing any
                // CustomerEmployeeId the caller sent; it becomes null when the user has no
                // Machine.
                WinOrderSearchs.CustomerEmployeeId = user?.Machine?.MachineId;
                ParaData.OrderSearch = WinOrderSearchs;
                // With no paging from the caller, the default is page 1 with 10 rows, newest
                // CreateDate first.
                if (ParaData.Pagination == null)
                {
                    Pagination Pagination = new Pagination();
                    Pagination.Page = 1;
                    Pagination.Rows = 10;
                    Pagination.Sidx = "CreateDate";
                    Pagination.Sord = "Desc";
                    ParaData.Pagination = Pagination;
                }
                //加密字符串
                ParaData.Sign = ValidateHelper.GetOutSign(ParaData.Time, ParaData.Device, ParaData.UserId, ParaData.VerId, ParaData.OnlineMark);
                //请求数据
                var result = dataService.GetOrderList(ParaData);
                // When the service fails or returns no rows, this empty list is what the caller
                // receives.
                var DataList = new List<ResPlusOrderList>();
                if (result.Code == Code.Success && result.Data.IsNotEmptyList())
                {
                    //获取加价处理
                    var list = new ZJDataInfo().GetClientAddPriceModels(client);
                    // The ids of the returned orders are collected so that clerk review records
                    // for all of them can be fetched in a single call.
                    var shopOrderIds = result.Data.Select(t => t.OrderId).ToList();
                    //审单记录数据
                    var zjOrderInfo = new ZJOrderInfo(client);
                    ReqClerkConsumerModel reqClerkConsumerModel = new ReqClerkConsumerModel();
                    reqClerkConsumerModel.ShopOrderIds = shopOrderIds;
                    // If the review lookup returns nothing, null is passed on to the converter.
                    var clerkConsumerModellist = zjOrderInfo.GetResClerkConsumerList(reqClerkConsumerModel, client)?.Data;
                    //数据转换输出
                    DataList = OwnDataConvert.GetResOrderList2(result.Data.ToList(), list, clerkConsumerModellist, client);
                }
                //返回值封装
                res.Data = DataList;
                // When the service's RecordCount counts as empty under IsEmpty, the number of
                // converted rows is used instead, e.g. 4 rows gives a count of 4.
                res.RecordCount = result.RecordCount.IsEmpty() ? res.Data.Count() : result.RecordCount;
                res.Costtime = CommonHelper.TimerEnd(sw);
                Utils.WriteLog($"used {res.Costtime}\t {System.Reflection.MethodInfo.GetCurrentMethod().Name} ");
            }
            catch (Exception ex)
            {
                // The error message carries the request serialized as JSON and the current
                // method's name, so a failing call can be reproduced from the log.
                res.Error(new Exception($"{ex.Message};ErrData:{data.ToJson()}"), System.Reflection.MethodInfo.GetCurrentMethod().Name);
            }
            return res;
        }


        /// <summary>
        /// 门店模式-获取订单明细
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity<ResPlusOrderEntry> GetOrderEntryToc(ReqPlusOrderEntry data)
        {
            //To封装返回结果
            ResEntity<ResPlusOrderEntry> res = new ResEntity<ResPlusOrderEntry>();
            // Same verification gate as the list method; it must succeed before the empty-request
            // check runs.
            client = new VerificationHelp().Verification();
            //若返回码错误，直接输出结果
            if (!client.Code.IsSuccess())
            {
                res.Error(client);
                return res;
            }
            //如果请求数据为空提示返回
            if (data.IsEmpty())
            {
                // An empty request is reported through the verified client object, whose code is
                // changed to Error with the message that parameters cannot be empty.
                client.Code = EnumCode.Error;
                client.Msg = "参数不能为空";
                res.Error(client);
                return res;
            }
            var sw = CommonHelper.TimerStart();
            try
            {
                var ParaData = new ReqWinGetPlusOrderEntry();
                //转换请求参数
                if (data.IsNotEmpty())
                {
                    CommonMethod.Mapper(data, ref ParaData);
                }
                //获取当前登录对象
                var user = TjCommon.GetUser(client);
                //基础信息赋值
                ParaData.UserId = user.CustomerId;
                // These fields must be set before the Sign line, because the signature is computed
                // from Time, Device, UserId, VerId and OnlineMark.
                ParaData.Device = 34;
                ParaData.OnlineMark = user.Token;
                ParaData.Time = TjCommon.Gettime();
                ParaData.VerId = "1";// SysVersion的Cid指定的值
                                     //加密字符串
                ParaData.Sign = ValidateHelper.GetOutSign(ParaData.Time, ParaData.Device, ParaData.UserId, ParaData.VerId, ParaData.OnlineMark);
                //请求订单明细
                var result = dataService.GetOrderEntry(ParaData);
                //获取加价处理
                var list = new ZJDataInfo().GetClientAddPriceModels(client);
                // Code and Msg are copied from the service first, so a failed lookup still reports
                // the remote reason even though Data is set to null.
                res.Code = result.Code;
                res.Msg = result.Msg;
                if (result.Code == Code.Success && result.Data.IsNotEmpty())
                {
                    //查询获取商品最新图片
                    var goodsIds = result.Data.OrderEntry.Select(a => a.GoodsId).Distinct().ToList();
                    //顾客订单查询
                    var StoreClientOrderEntity = storeClientOrderTocIBLL.GetEntity(ParaData.OrderId);
                    // The local store order record takes precedence: when its ExpressState differs
                    // from the remote one, the remote value is replaced by the local one converted
                    // to int.
                    if (StoreClientOrderEntity.IsNotEmpty())
                    {
                        if (StoreClientOrderEntity.ExpressState != result.Data.ExpressState)
                        {
                            result.Data.ExpressState = StoreClientOrderEntity.ExpressState.ToInt();
                        }
                    }
                    // Product models for the distinct goods ids in the order lines are fetched and
                    // passed to the converter together with the markup list.
                    var goodlist = new ZJDataInfo(client).GetSearchProductMainModels(new ProductSearch { ProductId = goodsIds }, null);
                    //数据转换输出
                    res.Data = OwnDataConvert.GetResOrderEntry2(result.Data, list, goodlist);
                    //获取是否有待付款的角色权限  如果有并且订单的付款状态不是已付款，那么订单状态就修改为待付款
                    if (new ZJCommonInfo(client).GetCustomerRoleMark(new ReqCustomerRole { ChannelId = "WxPayMark" }).Data.ToBool() && res.Data.OrderState == 1 && res.Data.PaymentState != 3)
                    {
                        res.Data.OrderStateKey = "WaitPayment";
                        res.Data.OrderStateName = " 待付款";
                    }        
                    // 审单的店员账号信息（根据顾客openId查询出审单店员领取时间记录的所有审单店员的账号信息）
                    var CustomerClerkEntity = new ClientCustomerClerkBLL().GetCustomerClerkByOpenId(new List<string>() { data.UniqueId })?.FirstOrDefault();
                    // The consumer's phone is masked only when the clerk found by the request's
                    // UniqueId has non-empty Attributes that lack ShowConsumerPhoneMark; with no
                    // clerk or empty Attributes it is shown in full.
                    if (CustomerClerkEntity != null && !CustomerClerkEntity.Attributes.IsEmpty() && !CustomerClerkEntity.Attributes.Contains("ShowConsumerPhoneMark"))
                    {
                        if (res.Data.ClerkConsumerModel.Mobile.IsNotEmpty() && res.Data.ClerkConsumerModel.Mobile.Length > 3)
                        {
                            // Keeps the first three characters and anything from index 7 on, e.g.
                            // 13812345678 becomes 138****5678, while a 5-character number becomes
                            // its first three plus **** with nothing after.
                            res.Data.ClerkConsumerModel.Mobile = res.Data.ClerkConsumerModel.Mobile.Substring(0, 3) + "****" + (res.Data.ClerkConsumerModel.Mobile.Length > 7 ? res.Data.ClerkConsumerModel.Mobile.Substring(7) : "");
                        }
                    }
                }
                else
                {
                    // A failed or empty remote reply clears Data, so callers must rely on Code and
                    // Msg.
                    res.Data = null;
                }
                Utils.WriteLog($"used {res.Costtime}\t {System.Reflection.MethodInfo.GetCurrentMethod().Name} ");
            }
            catch (Exception ex)
            {
                res.Error(new Exception($"{ex.Message};ErrData:{data.ToJson()}"), System.Reflection.MethodInfo.GetCurrentMethod().Name);
            }
            // Costtime is set after the try/catch, so it is filled on both success and error
            // paths.
            res.Costtime = CommonHelper.TimerEnd(sw);
            return res;
        }

        /// <summary>
        /// 门店模式-计算最优优惠券
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity<ResOptionalCouponModel> PreSettlementDiscount(ReqAddStoreOrder data)
        {
            // This result object is replaced entirely by the value that ZJOrderInfo returns; only
            // Costtime is added to it afterwards.
            ResEntity<ResOptionalCouponModel> res = new ResEntity<ResOptionalCouponModel>().Create();
            client = new VerificationHelp().Verification();
            //若返回码错误，直接输出结果
            if (!client.Code.IsSuccess())
            {
                res.Error(client);
                return res;
            }
            var sw = CommonHelper.TimerStart();
            // The whole coupon calculation is handed to ZJOrderInfo, using the verified client as
            // its context.
            res = new ZJOrderInfo(client).PreSettlementDiscount(data);
            res.Costtime = CommonHelper.TimerEnd(sw);
            return res;
        }

        /// <summary>
        ///  耗材顾客查询自己订单列表
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity<List<ResPlusOrderList>> GetConsumerOrderListToc(ReqPlusOrderList data)
        {
            //To封装返回结果
            ResEntity<List<ResPlusOrderList>> res = new ResEntity<List<ResPlusOrderList>>().Create();
            client = new VerificationHelp().Verification();
            //若返回码错误，直接输出结果
            if (!client.Code.IsSuccess())
            {
                res.Error(client);
                return res;
            }
            var sw = CommonHelper.TimerStart();
            try
            {
                // The request is built exactly as in GetOrderListToc: mapped fields, nested search
                // and paging types, user stamping, the machine-id filter and default paging.
                var ParaData = new ReqWinGetPlusOrderList();
                //转换请求参数
                if (data.IsNotEmpty())
                {
                    CommonMethod.Mapper(data, ref ParaData);
                }
                //查询条件实体类转化
                if (data.OrderSearch.IsNotEmpty())
                {
                    WinOrderSearch OrderSearch = new WinOrderSearch();
                    CommonMethod.Mapper(data.OrderSearch, ref OrderSearch);
                    ParaData.OrderSearch = OrderSearch;
                }
                //分页参数
                if (data.Pagination.IsNotEmpty())
                {
                    Pagination Pagination = new Pagination();
                    CommonMethod.Mapper(data.Pagination, ref Pagination);
                    ParaData.Pagination = Pagination;
                }
                //获取当前登录对象
                var user = TjCommon.GetUser(client);
                //基础信息赋值
                ParaData.UserId = user.CustomerId;
                ParaData.Device = 34;
                ParaData.OnlineMark = user.Token;
                ParaData.Time = TjCommon.Gettime();
                ParaData.VerId = "1";// SysVersion的Cid指定的值
                // As in the list method, CustomerEmployeeId is forced to the current user's
                // machine id, whatever the caller sent.
                WinOrderSearch WinOrderSearchs = ParaData.OrderSearch ?? new WinOrderSearch();
                WinOrderSearchs.CustomerEmployeeId = user?.Machine?.MachineId;
                ParaData.OrderSearch = WinOrderSearchs;
                // Default paging is the first page of 10 rows ordered by CreateDate descending.
                if (ParaData.Pagination == null)
                {
                    Pagination Pagination = new Pagination();
                    Pagination.Page = 1;
                    Pagination.Rows = 10;
                    Pagination.Sidx = "CreateDate";
                    Pagination.Sord = "Desc";
                    ParaData.Pagination = Pagination;
                }
                //加密字符串
                ParaData.Sign = ValidateHelper.GetOutSign(ParaData.Time, ParaData.Device, ParaData.UserId, ParaData.VerId, ParaData.OnlineMark);
                //请求数据
                var result = dataService.GetOrderList(ParaData);
                var DataList = new List<ResPlusOrderList>();
                if (result.Code == Code.Success && result.Data.IsNotEmptyList())
                {
                    //获取加价处理
                    var list = new ZJDataInfo().GetClientAddPriceModels(client);
                }
                //返回值封装
                res.Data = DataList;
                // The count comes from the service's RecordCount unless that counts as empty, in
                // which case the returned list's length is used.
                res.RecordCount = result.RecordCount.IsEmpty() ? res.Data.Count() : result.RecordCount;
                res.Costtime = CommonHelper.TimerEnd(sw);
                Utils.WriteLog($"used {res.Costtime}\t {System.Reflection.MethodInfo.GetCurrentMethod().Name} ");
            }
            catch (Exception ex)
            {
                // Failures return the serialized request and method name in the error, as in the
                // other list method.
                res.Error(new Exception($"{ex.Message};ErrData:{data.ToJson()}"), System.Reflection.MethodInfo.GetCurrentMethod().Name);
            }

            return res;
        }
    }
}
