/*
 * Serves store order requests: customer coupon listings and redemption, a pre-settlement discount
 * preview, payment category lookups, consumer records for orders, cart count, list and edit, order
 * entry fetch and edit, and moving shop orders into store orders. Nearly every public method first
 * replaces the instance's stored client when a Client argument is given, then rejects the call
 * unless that client's Code is S0000. It then runs its work inside a try block whose catch turns
 * the exception into res.Error, carrying the serialized request and client. Remote calls go
 * through the static dataService and are signed from the same five fields. PreSettlementDiscount
 * chains the cart service, ZJDataInfoV2 stock and product lookups, and this class's own
 * GetConsumerCouponConfigList before OwnDataConvertV2 builds the result.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using ZBS.Aliyun;
using Learun.Util;
using Newtonsoft.Json;
using zbs_Client_References.ICyteVexOrderApiServiceReference;
using TALBEREN.Application.ToolEntity;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using TALBEREN.Application.ToolWcfService.Common;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using Learun.Cache.Factory;
using Learun.Cache.Base;
using TALBEREN.Application.ToolService.WisdomStoreWcfService;

namespace TALBEREN.Application.ToolWcfService
{
    /// <summary>
    /// 订单接口
    /// </summary>
    public class ZJOrderInfoV2
    {
        /// <summary>
        /// Shared by every instance of the class; the constructor creates it only while it is still
        /// null, so the first instance built sets it for all later ones.
        /// </summary>
        public static IStackCache redisCache;
        /// <summary>
        /// Remote order API client shared by every instance and every method that calls the
        /// service. The constructor replaces it only when it is null or its channel has entered the
        /// Faulted state, because a faulted WCF channel cannot be used again.
        /// </summary>
        public static IOrderApi dataService;
        /// <summary>
        /// Request head read by every method for its Code check, for TjCommon.GetUser and for error
        /// text. The constructor or any method's Client argument can set it, and a method called
        /// without a Client reuses whatever was stored last. It must be set before a method reads
        /// client.Code, and that check sits outside the try blocks.
        /// </summary>
        private RequestHead<ClientEntity> client;
        public ZJOrderInfoV2(RequestHead<ClientEntity> Client = null)
        {
            // A null argument leaves any previously stored client in place instead of clearing it.
            if (Client != null)
            {
                client = Client;
            }
            if (redisCache == null)
            {
                redisCache = CacheFactory.StackCaChe();
            }
            // The as cast yields null when the service object is not an ICommunicationObject, so
            // the state test is then false and the existing instance is kept.
            if (dataService == null || (dataService as System.ServiceModel.ICommunicationObject)?.State == System.ServiceModel.CommunicationState.Faulted)
            {
                dataService = new OrderApiClient();
            }
        }
        /// <summary>
        /// 客户活动优惠券
        /// </summary>
        /// <returns></returns>
        public ResEntity<List<ResActivityCouponConfigModel>> GetCouponMainConfigList(ReqActiveCouponModel data, RequestHead<ClientEntity> Client = null)
        {
            // Lists activity coupon configurations for the current customer. When the caller gives
            // only a UniqueId, the consumer is resolved by OpenId and DistributionType is forced
            // to ShopBuy. Otherwise the caller's ConsumerMainId and DistributionType pass through
            // unchanged. All filters travel to StoreCouponMainBLL as one JSON object together with
            // the page settings.
            ResEntity<List<ResActivityCouponConfigModel>> res = new ResEntity<List<ResActivityCouponConfigModel>>().Create();
            if (Client != null)
            {
                client = Client;
            }
            // This check runs before the stopwatch and the try block, so a rejected client returns
            // at once with the client's error and no Costtime.
            if (client.Code != EnumCode.S0000)
            {
                res.Error(client);
                return res;
            }
            System.Diagnostics.Stopwatch stopWatch = CommonHelper.TimerStart();
            try
            {
                res.Msg = "获取成功!";
                var user = TjCommon.GetUser(client);
                // Runs only when UniqueId is set and ConsumerMainId is empty. A caller that
                // supplies both keeps its own ConsumerMainId and DistributionType.
                if (data.UniqueId.IsNotEmpty() && data.ConsumerMainId.IsEmpty())
                {
                    var consumerMain = new ClientConsumerMainBLL().GetEntityByQuery(new { OpenId = data.UniqueId }.ToJson());
                    // A missing consumer row, or one without a ConsumerMainId, ends the call with
                    // S1006, with Costtime recorded before returning.
                    if (consumerMain.IsEmpty() || consumerMain.ConsumerMainId.IsEmpty())
                    {
                        res.Msg = "请先完成微信授权!";
                        res.Costtime = CommonHelper.TimerEnd(stopWatch);
                        res.Code = EnumCode.S1006;
                        return res;
                    }
                    data.ConsumerMainId = consumerMain?.ConsumerMainId;
                    // Overwrites whatever DistributionType the caller sent, but only on this
                    // UniqueId path.
                    data.DistributionType = (int)EnumWisdomStore.CouponDistributeType.ShopBuy;
                }
                // The converted pagination may be null; the RecordCount line below handles that
                // case.
                var pagination = ConvertObject.ComparePage(data.Pagination);
                var list = new StoreCouponMainBLL().GetActiveCouponConfigList(new
                {
                    data.ActivityCenterId,
                    customerId = user.CustomerId,
                    data.ConsumerMainId,
                    couponConfigIds = data.CouponConfigIds.IsNotEmptyList() ? string.Join(",", data.CouponConfigIds) : "",
                    data.DistributionType,
                    data.ConditionValue,
                    data.SearchString,
                    data.EnabledMark
                }.ToJson(), pagination);
                res.Data = list.ToList();
                // With paging, RecordCount is the total reported by the pagination object across
                // all pages. Without paging, it is the number of rows returned here. For example,
                // 3 rows on a page out of 42 total gives 42 when paged and 3 when not.
                res.RecordCount = pagination != null ? pagination.records : res.Data.Count;
                res.Code = EnumCode.S0000;
                res.Msg = "获取成功!";
            }
            catch (Exception ex)
            {
                // The failure is written to the warning log as well as to res, unlike the other
                // methods, which only call res.Error. Costtime is still set after the catch.
                Utils.WriteLog("WARN", MethodBase.GetCurrentMethod().Name, ";ErrData：" + data.ToJson() + "；client:" + client.ToJson() + "；ErrMsg =" + ex.Message);
                res.Error(new Exception(ex.Message + ";ErrData：" + data.ToJson() + "；client:" + client.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            res.Costtime = CommonHelper.TimerEnd(stopWatch);
            return res;
        }
        /// <summary>
        /// 客户活动优惠券
        /// </summary>
        /// <returns></returns>
        public ResEntity<List<ResActivityCouponConfigModel>> GetConsumerCouponConfigList(ReqActiveCouponModel data, RequestHead<ClientEntity> Client = null)
        {
            // Lists the coupons a consumer holds, filtered by the ids, order, use, expiry and
            // enabled marks in the request. A UniqueId is required. It is resolved through
            // ZJCommonInfo.GetResConsumerMainModel, which replaces any ConsumerMainId the caller
            // sent. PreSettlementDiscount calls this with UseMark Un_Use and ExpirationMark
            // UnExpired to get redeemable coupons.
            ResEntity<List<ResActivityCouponConfigModel>> res = new ResEntity<List<ResActivityCouponConfigModel>>().Create();
            if (Client != null)
            {
                client = Client;
            }
            if (client.Code != EnumCode.S0000)
            {
                res.Error(client);
                return res;
            }
            System.Diagnostics.Stopwatch stopWatch = CommonHelper.TimerStart();
            try
            {
                res.Msg = "获取成功!";
                var user = TjCommon.GetUser(client);

                if (data.UniqueId.IsNotEmpty())
                {
                    var consumer = new ZJCommonInfo(client).GetResConsumerMainModel(new ReqConsumerModel { UniqueId = data.UniqueId }, client);
                    // Any non-S0000 result from the consumer lookup becomes S0001, keeping the
                    // lookup's own message.
                    if (consumer.Code != EnumCode.S0000)
                    {
                        res.Msg = consumer.Msg;
                        res.Code = EnumCode.S0001;
                        return res;
                    }
                    // The resolved id always wins over the request's ConsumerMainId. If the lookup
                    // succeeded without Data, the id becomes null.
                    data.ConsumerMainId = consumer?.Data?.ConsumerMainId;
                }
                else
                {
                    // Without a UniqueId the call ends with S0001 and null Data before any coupon
                    // query runs.
                    res.Data = null;
                    res.Msg = "用户数据不存在!";
                    res.Costtime = CommonHelper.TimerEnd(stopWatch);
                    res.Code = EnumCode.S0001;
                    return res;
                }
                var pagination = ConvertObject.ComparePage(data.Pagination);
                var list = new StoreCouponMainBLL().GetConsumerCouponConfigList(new
                {
                    customerId = user.CustomerId,
                    data.ConsumerMainId,
                    couponConfigIds = data.CouponConfigIds.IsNotEmptyList() ? string.Join(",", data.CouponConfigIds) : "",
                    data.OrderId,
                    couponIds = data.CouponIds.IsNotEmptyList() ? string.Join(",", data.CouponIds) : "",
                    data.DistributionType,
                    data.ConditionValue,
                    data.SearchString,
                    data.UseMark,
                    data.ExpirationMark,
                    data.EnabledMark
                }.ToJson(), pagination);
                res.Data = list.ToList();
                // RecordCount follows the same rule as in GetCouponMainConfigList: the pagination
                // total when paged, the returned count otherwise.
                res.RecordCount = pagination != null ? pagination.records : res.Data.Count;
                res.Code = EnumCode.S0000;
                res.Msg = "获取成功!";
            }
            catch (Exception ex)
            {
                res.Error(new Exception(ex.Message + ";ErrData：" + data.ToJson() + "；client:" + client.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            res.Costtime = CommonHelper.TimerEnd(stopWatch);
            return res;
        }
        /// <summary>
        /// 预结算优惠价格
        /// </summary>
        /// <returns></returns>
        public ResEntity<ResOptionalCouponModel> PreSettlementDiscount(ReqAddStoreOrder data, RequestHead<ClientEntity> Client = null, bool IsOrder = false)
        {
            // Builds a discount preview for the selected cart lines in a fixed chain. The steps
            // are: cart lines from the service, stock for their barcodes, product details, the
            // consumer's unused and unexpired coupons, a consumer-tag filter, and the consumer
            // model. All of these feed OwnDataConvertV2.PreSettlementDiscount. Any step that does
            // not return S0000 stops the chain, and its Code and Msg are copied into res. IsOrder
            // is passed through unchanged to the converter.
            ResEntity<ResOptionalCouponModel> res = new ResEntity<ResOptionalCouponModel>().Create();
            if (Client != null)
            {
                client = Client;
            }
            if (client.Code != EnumCode.S0000)
            {
                res.Error(client);
                return res;
            }
            System.Diagnostics.Stopwatch stopWatch = CommonHelper.TimerStart();
            try
            {
                var user = TjCommon.GetUser(client);
                // Both the coupon lookup and the consumer lookup below depend on UniqueId, so it
                // is checked before any remote call.
                if (data.UniqueId.IsEmpty())
                {
                    res.Data = null;
                    res.Msg = "用户数据不存在!";
                    res.Costtime = CommonHelper.TimerEnd(stopWatch);
                    res.Code = EnumCode.S0001;
                    return res;
                }
                // A null list and an empty list are both treated as no selection.
                if (!data.CartIds.IsNotEmptyList())
                {
                    res.Data = null;
                    res.Msg = "请选择产品!";
                    res.Costtime = CommonHelper.TimerEnd(stopWatch);
                    res.Code = EnumCode.S0001;
                    return res;
                }
                // Filled from the request by Mapper and then given the identity and signing
                // fields. It serves as the template whose values are copied into each downstream
                // request below.
                ReqGetWinCartList req = new ReqGetWinCartList();
                CommonMethod.Mapper(data, ref req);
                req.UserId = user.CustomerId;
                req.ParentCustomerEmployeeId = user?.UserId;
                req.CustomerEmployeeId = user?.Machine?.MachineId;
                // Device 34 and VerId "1" are the same constants used by every signed request in
                // this class.
                req.Device = 34;
                req.OnlineMark = user?.Token;
                req.Time = TjCommon.Gettime("0", 6);
                req.VerId = "1";
                // The Sign is computed from Time, Device, UserId, VerId and OnlineMark. All five
                // must be assigned before this line, and changing any of them afterwards leaves a
                // Sign that no longer matches the sent values.
                req.Sign = ValidateHelper.GetOutSign(req.Time, req.Device, req.UserId, req.VerId, req.OnlineMark);

                // CartIds is set first, and Mapper then copies the signed fields from req onto
                // this request.
                ReqGetWinCartList reqCart = new ReqGetWinCartList
                {
                    CartIds = data.CartIds
                };
                CommonMethod.Mapper(req, ref reqCart);
                var cart = dataService.GetCartList(reqCart);
                // A successful call that returns no cart lines also ends here. In that case the
                // response carries S0000 with null Data.
                if (cart.Code != EnumCode.S0000 || !cart.Data.IsNotEmptyList())
                {
                    res.Data = null;
                    res.Code = cart.Code;
                    res.Msg = cart.Msg;
                    return res;
                }
                // Stock is looked up by the barcodes of the cart lines. The stock request takes
                // its signing fields from req through Mapper.
                var barcodes = cart?.Data?.Select(t => t.Barcode).ToArray();
                var proStockReq = new ReqProductStockList() { Barcodes = barcodes.ToList() };
                CommonMethod.Mapper(req, ref proStockReq);
                ZJDataInfoV2 zJ = new ZJDataInfoV2(client);
                // The cart lines are passed along with the barcodes so the stock lookup can work
                // from them too.
                var proStockRes = zJ.ProductStockList(proStockReq, null, cart?.Data?.ToList());
                if (proStockRes.Code != EnumCode.S0000)
                {
                    res.Data = null;
                    res.Code = proStockRes.Code;
                    res.Msg = proStockRes.Msg;
                    return res;
                }

                // Distinct product ids from the stock result. They are used only if the cart's
                // GoodsId list comes back null.
                var proList = proStockRes.Data?.Select(t => t.ProductId).Distinct().ToList();
                var cartProIds = cart.Data?.Select(t => t.GoodsId).ToList();
                if (cartProIds == null)
                {
                    cartProIds = proList;
                }
                // Product details are requested for the cart's goods ids with Platform set to 1,
                // reusing the same signing fields.
                var prosReq = new ReqProductList() {
                    ProductSearch = new ProductSearch() { ProductId =cartProIds, Platform = 1 }
                };
                CommonMethod.Mapper(req, ref prosReq);
                var prosRes = zJ.ProductListTmp(prosReq, null);
                if (prosRes.Code != EnumCode.S0000)
                {
                    res.Data = null;
                    res.Code = prosRes.Code;
                    res.Msg = prosRes.Msg;
                    return res;
                }
                // Restricts the coupons to the ids the caller chose and to ones that are unused
                // and unexpired. The current client is passed so the nested call keeps the same
                // client.
                var cartsRes = GetConsumerCouponConfigList(new ReqActiveCouponModel
                {
                    UniqueId = data.UniqueId,
                    UseMark = (int)EnumWisdomStore.CouponUseMark.Un_Use,
                    CouponIds = data.CouponIds,
                    ExpirationMark = (int)EnumWisdomStore.CouponExpirationMark.UnExpired
                }, client);
                if (cartsRes.Code != EnumCode.S0000)
                {
                    res.Data = null;
                    res.Code = cartsRes.Code;
                    res.Msg = cartsRes.Msg;
                    return res;
                }
                // The coupon list is narrowed again by ConvertMethodV2.FilterConsumerTag, using
                // the UniqueId and the client.
                var cartConsumerCouponConfigList = ConvertMethodV2.FilterConsumerTag(cartsRes.Data, data.UniqueId, client);
                // The consumer is fetched again because the converter needs the full model, while
                // the coupon lookup above keeps only its ConsumerMainId.
                var resConsumer = new ZJCommonInfo(client).GetResConsumerMainModel(new ReqConsumerModel { UniqueId = data.UniqueId }, client);
                if (resConsumer.Code != EnumCode.S0000)
                {
                    res.Msg = resConsumer.Msg;
                    res.Code = EnumCode.S0001;
                    return res;
                }
                res.Msg = "获取成功!";
                // Every gathered list and the consumer model go into a single conversion call,
                // which produces the returned preview.
                var retModel = OwnDataConvertV2.PreSettlementDiscount(cart?.Data?.ToList(), proStockRes.Data, prosRes?.Data, cartConsumerCouponConfigList, resConsumer?.Data, null, IsOrder, client);
                res.Data = retModel;
                // A converter error with Code 1 turns the response into S0001 with the converter's
                // message. Data still holds the model, so callers receive both the failure and the
                // partial result.
                if (retModel.Error.IsNotEmpty() && retModel.Error.Code == 1)
                {
                    res.Code = EnumCode.S0001;
                    res.Msg = retModel.Error.Msg;
                }
            }
            catch (Exception ex)
            {
                res.Error(new Exception(ex.Message + ";ErrData：" + data.ToJson() + "；client:" + client.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            res.Costtime = CommonHelper.TimerEnd(stopWatch);
            return res;
        }
        /// <summary>
        /// 使用优惠券
        /// </summary>
        /// <returns></returns>
        public ResEntity<ResOptionalCouponModel> UseCouponTask(ReqCouponModel data, RequestHead<ClientEntity> Client = null)
        {
            // Marks the requested coupons as used and links each one to the order. An empty
            // CouponIds list is not an error: it returns S0000 with a message and writes nothing.
            // The read of the coupons and the write of their new state both happen inside one lock
            // per UniqueId.
            ResEntity<ResOptionalCouponModel> res = new ResEntity<ResOptionalCouponModel>().Create();
            if (Client != null)
            {
                client = Client;
            }
            if (client.Code != EnumCode.S0000)
            {
                res.Error(client);
                return res;
            }
            System.Diagnostics.Stopwatch stopWatch = CommonHelper.TimerStart();
            try
            {
                // Besides rejecting the request, this check keeps a null UniqueId away from
                // string.Intern, which throws ArgumentNullException for null.
                if (data.UniqueId.IsEmpty())
                {
                    res.Msg = "用户不存在!";
                    res.Costtime = CommonHelper.TimerEnd(stopWatch);
                    res.Code = EnumCode.S0001;
                    return res;
                }
                if (!data.CouponIds.IsNotEmpty())
                {
                    res.Msg = "未使用优惠券!";
                    res.Costtime = CommonHelper.TimerEnd(stopWatch);
                    res.Code = EnumCode.S0000;
                    return res;
                }
                var user = TjCommon.GetUser(client);
                StoreCouponBLL cOuponBLL = new StoreCouponBLL();
                List<CouponEntity> useCouponEntityList = new List<CouponEntity>();
                List<OrderCouponEntity> orderCouponEntityList = new List<OrderCouponEntity>();
                // string.Intern returns one shared instance for equal strings. Concurrent calls in
                // this process for the same UniqueId therefore lock on the same object and run one
                // after another, while different consumers do not block each other.
                lock (string.Intern(data.UniqueId))
                {
                    OrderCouponEntity useOrderCoupon = new OrderCouponEntity();
                    var consumerMainId = "";
                    if (data.UniqueId.IsNotEmpty())
                    {
                        var consumerEntity = new ClientConsumerMainBLL().GetEntityByQuery(new { OpenId = data.UniqueId }.ToJson());
                        // A missing consumer row or an empty ConsumerMainId aborts before any
                        // coupon is touched. Code and Msg are assigned after res.Error, so these
                        // are the values that are returned.
                        if (consumerEntity.IsEmpty() || consumerEntity.ConsumerMainId.IsEmpty())
                        {
                            res.Costtime = CommonHelper.TimerEnd(stopWatch);
                            res.Error(new Exception("使用券异常;ErrData：" + data.ToJson() + "；client:" + client.ToJson()), MethodBase.GetCurrentMethod().Name);
                            res.Code = EnumCode.S0001;
                            res.Msg = "用户数据异常，请重新打开应用!";
                            return res;
                        }
                        consumerMainId = consumerEntity.ConsumerMainId;
                    }
                    // Loads the coupons by the comma-joined requested ids, scoped to the resolved
                    // consumer, with no paging. Only coupons this query returns are marked.
                    // Requested ids it does not return are left untouched, and the call still
                    // reports success.
                    var couponList = cOuponBLL.GetPageList(null, new
                    {
                        keyword = string.Join(",", data.CouponIds),
                        consumerMainId = consumerMainId
                    }.ToJson()).ToList();
                    //循环使用优惠券
                    foreach (var coupon in couponList)
                    {
                        // Mapper copies the loaded coupon, so only UseMark and ModifyDate differ
                        // from the stored row.
                        CouponEntity useCoupon = new CouponEntity();
                        CommonMethod.Mapper(coupon, ref useCoupon);
                        useCoupon.UseMark = (int)EnumWisdomStore.CouponUseMark.Used;                    //使用标识
                        useCoupon.ModifyDate = DateTime.Now;
                        useCouponEntityList.Add(useCoupon);
                        // One link row is built per coupon, tying it to the request's OrderId.
                        useOrderCoupon = new OrderCouponEntity()
                        {
                            OrderId = data.OrderId,
                            CouponId = useCoupon.CouponId,
                            CreateUserId = data.ConsumerMainId
                        };
                        useOrderCoupon.Create();
                        orderCouponEntityList.Add(useOrderCoupon);
                    }
                    // Both lists are persisted in a single call while the lock is still held, so
                    // another call for the same UniqueId cannot read the coupons between the read
                    // and this write.
                    cOuponBLL.UseCoupons(useCouponEntityList, orderCouponEntityList);
                }
                // Only Msg is set here; Code stays as set by Create(), and Data is never filled.
                res.Msg = "操作成功!";
            }
            catch (Exception ex)
            {
                res.Error(new Exception(ex.Message + ";ErrData：" + data.ToJson() + "；client:" + client.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            res.Costtime = CommonHelper.TimerEnd(stopWatch);
            return res;
        }
        #region 支付方式

        /// <summary>
        /// 获取客户支付方式
        /// </summary>
        /// <returns></returns>
        public ResEntity<ResCustomerPayCategoryModel> GetCustomerShopPayCategory(ReqCustomerWinPayCategory data, RequestHead<ClientEntity> Client = null)
        {
            // Returns one payment category by CustomerShopPayCategoryId through DataCenter. An
            // empty id returns S0001 before any lookup.
            ResEntity<ResCustomerPayCategoryModel> res = new ResEntity<ResCustomerPayCategoryModel>().Create();
            if (Client != null)
            {
                client = Client;
            }
            if (client.Code != EnumCode.S0000)
            {
                res.Error(client);
                return res;
            }
            System.Diagnostics.Stopwatch stopWatch = CommonHelper.TimerStart();
            try
            {
                if (data.CustomerShopPayCategoryId.IsEmpty())
                {
                    res.Code = EnumCode.S0001;
                    res.Msg = "编号不能为空";
                    return res;
                }
                var user = TjCommon.GetUser(client);
                var retModel = new DataCenter().GetCustomerShopPayCategory(data.CustomerShopPayCategoryId);
                res.Data = retModel;
            }
            catch (Exception ex)
            {
                res.Error(new Exception(ex.Message + ";ErrData：" + data.ToJson() + "；client:" + client.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            return res;
        }
        /// <summary>
        /// 获取客户支付方式列表
        /// </summary>
        /// <returns></returns>
        public ResEntity<List<ResCustomerPayCategoryModel>> GetCustomerShopPayCategoryList(RequestHead<ClientEntity> Client = null)
        {
            // Returns the payment categories of the current user's CustomerId through DataCenter.
            // The exception is passed to res.Error unchanged, without the request text the other
            // methods add.
            ResEntity<List<ResCustomerPayCategoryModel>> res = new ResEntity<List<ResCustomerPayCategoryModel>>().Create();
            if (Client != null)
            {
                client = Client;
            }
            if (client.Code != EnumCode.S0000)
            {
                res.Error(client);
                return res;
            }
            try
            {
                var user = TjCommon.GetUser(client);
                var retModel = new DataCenter().GetCustomerShopPayCategoryList(user.CustomerId);
                res.Data = retModel;
            }
            catch (Exception ex)
            {
                res.Error(ex, MethodBase.GetCurrentMethod().Name);
            }
            return res;
        }

        #endregion

        #region 订单

        public ResEntity<List<ResClerkConsumerModel>> GetResClerkConsumerList(ReqClerkConsumerModel data, RequestHead<ClientEntity> Client = null)
        {
            // Pairs each given order with its consumer record. ShopOrderIds take priority;
            // OrderIds are used only when ShopOrderIds is empty. With neither, the call returns
            // S0000 with null Data and a message. Orders whose consumer cannot be matched are left
            // out, so the result can be shorter than the input list.
            ResEntity<List<ResClerkConsumerModel>> res = new ResEntity<List<ResClerkConsumerModel>>().Create();
            if (Client != null)
            {
                client = Client;
            }
            if (client.Code != EnumCode.S0000)
            {
                res.Error(client);
                return res;
            }
            System.Diagnostics.Stopwatch stopWatch = CommonHelper.TimerStart();
            var user = TjCommon.GetUser(client);
            try
            {
                List<ResClerkConsumerModel> list = new List<ResClerkConsumerModel>();
                if (data.ShopOrderIds.IsNotEmptyList())
                {
                    // Shop orders are loaded by the comma-joined ids, limited to the current
                    // customer.
                    var orderTocList = new StoreClientOrderTocBLL().GetPageList(null, new { keyword = string.Join(",", data.ShopOrderIds), customerId = user.CustomerId }.ToJson());

                    // Distinct UniqueIds, so two orders from the same consumer cause only one
                    // lookup entry.
                    var openIdList = orderTocList.Select(t => t.UniqueId).Distinct().ToList();
                    // No UniqueIds counts as a non-error result: S0000 with null Data.
                    if (!openIdList.IsNotEmptyList())
                    {
                        res.Msg = "订单无顾问及顾客信息！";
                        res.Costtime = CommonHelper.TimerEnd(stopWatch);
                        res.Code = EnumCode.S0000;
                        res.Data = null;
                        return res;
                    }
                    // All consumers are fetched in one query by their OpenIds and then matched in
                    // memory.
                    var tmList = new ClientConsumerMainBLL().GetResClerkConsumerList(new
                    {
                        customerId = user.CustomerId,
                        openIds = string.Join(",", openIdList)
                    }.ToJson());

                    foreach (var orderTocEntity in orderTocList)
                    {
                        ResClerkConsumerModel tm = new ResClerkConsumerModel();
                        // FirstOrDefault keeps the first consumer whose OpenId equals the order's
                        // UniqueId. Orders with no match add nothing to the list.
                        var tm2 = tmList.Where(t => t.OpenId == orderTocEntity.UniqueId).FirstOrDefault();
                        if (!tm2.IsEmpty())
                        {
                            // OrderId and OrderNo are assigned after Mapper, so they override any
                            // same-named consumer fields. In this branch OrderNo comes from
                            // PalletOrderNo.
                            CommonMethod.Mapper(tm2, ref tm);
                            tm.OrderId = orderTocEntity.OrderId;
                            tm.OrderNo = orderTocEntity.PalletOrderNo;
                            list.Add(tm);
                        }
                    }
                }
                else if (data.OrderIds.IsNotEmptyList())
                {
                    // The OrderIds branch loads store orders for the current customer and matches
                    // consumers by ConsumerMainId instead of OpenId.
                    var orderList = new StoreClientOrderBLL().GetWcfPageList(null, new { keyword = string.Join(",", data.OrderIds), customerId = user.CustomerId }.ToJson());
                    var consumerMainIdList = orderList.Select(t => t.ConsumerMainId).ToList();
                    if (!consumerMainIdList.IsNotEmptyList())
                    {
                        res.Msg = "订单无顾问及顾客信息！";
                        res.Costtime = CommonHelper.TimerEnd(stopWatch);
                        res.Code = EnumCode.S0000;
                        res.Data = null;
                        return res;
                    }
                    var tmList = new ClientConsumerMainBLL().GetResClerkConsumerList(new
                    {
                        customerId = user.CustomerId,
                        consumerMainIds = string.Join(",", consumerMainIdList)
                    }.ToJson());

                    foreach (var orderEntity in orderList)
                    {
                        ResClerkConsumerModel tm = new ResClerkConsumerModel();
                        // Same first-match rule as the shop-order branch. Here OrderNo comes from
                        // ShopOrderNo.
                        var tm2 = tmList.Where(t => t.ConsumerMainId == orderEntity.ConsumerMainId).FirstOrDefault();
                        if (!tm2.IsEmpty())
                        {
                            CommonMethod.Mapper(tm2, ref tm);
                            tm.OrderId = orderEntity.OrderId;
                            tm.OrderNo = orderEntity.ShopOrderNo;
                            list.Add(tm);
                        }
                    }
                }
                else
                {
                    // Neither id list was given, so the call returns S0000 with null Data.
                    res.Msg = "订单ID不能为空！";
                    res.Costtime = CommonHelper.TimerEnd(stopWatch);
                    res.Code = EnumCode.S0000;
                    res.Data = null;
                    return res;
                }
                res.Data = list;
                res.Code = EnumCode.S0000;
                res.Msg = "获取成功!";
            }
            catch (Exception ex)
            {
                res.Error(new Exception(ex.Message + ";ErrData：" + data.ToJson() + "；client:" + client.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            res.Costtime = CommonHelper.TimerEnd(stopWatch);
            return res;
        }
        #endregion


        #region 购物车

        /// <summary>
        /// 获取购物车数量
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResValueEntity<int> GetCartNums(ReqPlusCartList data, RequestHead<ClientEntity> Client = null)
        {
            // Returns the cart item count from the order service for the current user, optionally
            // limited to the given CartIds.
            ResValueEntity<int> res = new ResValueEntity<int>().Create();
            if (Client != null)
            {
                client = Client;
            }
            if (client.Code != EnumCode.S0000)
            {
                res.Error(client);
                return res;
            }
            System.Diagnostics.Stopwatch stopWatch = CommonHelper.TimerStart();
            try
            {
                ReqGetWinCartList req = new ReqGetWinCartList();
                if (data != null)
                {
                    CommonMethod.Mapper(data, ref req);
                    if (data.CartIds.IsNotEmptyList())
                    {
                        // The contract expects an array, so a non-empty list is converted. A null
                        // or empty list leaves whatever Mapper copied.
                        req.CartIds = data.CartIds.ToArray();
                    }
                }
                var user = TjCommon.GetUser(client);
                req.UserId = user.CustomerId;
                req.ParentCustomerEmployeeId = user.UserId;
                req.CustomerEmployeeId = user?.Machine?.MachineId;

                // The UniqueId is required only when the client's AppId is "31". Other apps may
                // count the cart without it.
                if (data.UniqueId.IsEmpty() && client.AppId == "31")
                {
                    res.Code = EnumCode.S0001;
                    res.Msg = "OpenId不能为空！";
                    return res;
                }
                req.Device = 34;
                req.OnlineMark = user?.Token;
                req.Time = TjCommon.Gettime("0", 6);
                req.VerId = "1";
                req.Sign = ValidateHelper.GetOutSign(req.Time, req.Device, req.UserId, req.VerId, req.OnlineMark);
                var info = dataService.GetCartNums(req);
                Utils.WriteLog(" End\t\t " + new System.Diagnostics.StackTrace().GetFrame(0).GetMethod().Name + " 2", false);
                // Data is cleared first and filled only when the service reports S0000. Code and
                // Msg are taken from the service in every case.
                res.Data = null;
                if (info.Code == Code.S0000)
                {
                    res.Data = info.Data;
                }
                res.Code = info.Code;
                res.Msg = info.Msg;
                res.Costtime = CommonHelper.TimerEnd(stopWatch);
                // Costtime is recorded and logged only on the path that reaches the service.
                Utils.WriteLog("used " + res.Costtime + "\t " + new System.Diagnostics.StackTrace().GetFrame(0).GetMethod().Name + " ", false);
            }
            catch (Exception ex)
            {
                res.Error(new Exception(ex.Message + ";ErrData：" + data.ToJson() + "；client:" + client.ToJson()), MethodBase.GetCurrentMethod().Name);
                // These assignments come after res.Error, so any exception is reported as S0000
                // with Data 0. Callers see an empty cart rather than a failure.
                res.Code = EnumCode.S0000;
                res.Data = 0;
            }
            return res;
        }
        /// <summary>
        /// 获取购物车商品列表
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResListEntity<List<ResPlusCartList>> GetCartList(ReqPlusCartList data, RequestHead<ClientEntity> Client = null)
        {
            // Fetches the cart lines and, when there are any, adds stock and product data through
            // ZJDataInfoV2. OwnDataConvertV2.ResToCartList then builds the returned list. A failed
            // or empty cart yields an empty list with the service's Code and Msg.
            ResListEntity<List<ResPlusCartList>> res = new ResListEntity<List<ResPlusCartList>>().Create();
            if (Client != null)
            {
                client = Client;
            }
            if (client.Code != EnumCode.S0000)
            {
                res.Error(client);
                return res;
            }
            System.Diagnostics.Stopwatch stopWatch = CommonHelper.TimerStart();
            try
            {
                ReqGetWinCartList req = new ReqGetWinCartList();
                if (data != null)
                {
                    CommonMethod.Mapper(data, ref req);
                    if (data.CartIds.IsNotEmptyList())
                    {
                        req.CartIds = data.CartIds.ToArray();
                    }
                }
                var user = TjCommon.GetUser(client);
                req.UserId = user.CustomerId;
                req.ParentCustomerEmployeeId = user?.UserId;
                req.CustomerEmployeeId = user?.Machine?.MachineId;
                req.Device = 34;
                req.OnlineMark = user?.Token;
                req.Time = TjCommon.Gettime("0", 6);
                req.VerId = "1";
                req.Sign = ValidateHelper.GetOutSign(req.Time, req.Device, req.UserId, req.VerId, req.OnlineMark);

                var res_cart = dataService.GetCartList(req);
                Utils.WriteLog(" End\t\t " + new System.Diagnostics.StackTrace().GetFrame(0).GetMethod().Name + " 2", false);
                // Only a successful, non-empty cart is enriched. Every other outcome goes to the
                // else branch.
                if (res_cart.Code == Code.S0000 && res_cart.Data.Length != 0)
                {
                    var barcodes = res_cart?.Data?.Select(t => t.Barcode).ToArray();
                    var proStockReq = new ReqProductStockList() { Barcodes = barcodes.ToList() };
                    CommonMethod.Mapper(req, ref proStockReq);

                    ZJDataInfoV2 zJ = new ZJDataInfoV2(client);
                    var stockList = new List<ResProductList>();
                    // This overload fills stockList through ref as well as returning its result.
                    // Both are handed to ResToCartList.
                    var proStockRes = zJ.ProductStockList(proStockReq, ref stockList, null, res_cart?.Data?.ToList());
                    if (proStockRes.Code != EnumCode.S0000)
                    {
                        res.Data = null;
                        res.Code = proStockRes.Code;
                        res.Msg = proStockRes.Msg;
                        return res;
                    }
                    SearchExpendModel searcExpend = new SearchExpendModel();
                    // Reads a customer role mark for the channel "Four9ToThree9Mark" as a bool and
                    // passes it to the converter inside SearchExpendModel.
                    searcExpend.Four9ToThree9Mark = new ZJCommonInfo(client).GetCustomerRoleMark(new ReqCustomerRole { ChannelId = "Four9ToThree9Mark" }, null).Data.ToBool();
                    res.Data = OwnDataConvertV2.ResToCartList(res_cart.Data?.ToList(), stockList, proStockRes?.Data, req.Device, null, null, null, searcExpend);
                    // No paging here, so RecordCount is the number of converted rows.
                    res.RecordCount = res.Data.Count();
                    res.Costtime = CommonHelper.TimerEnd(stopWatch);
                    Utils.WriteLog("used " + res.Costtime + "\t " + new System.Diagnostics.StackTrace().GetFrame(0).GetMethod().Name + " ", false);
                }
                else
                {
                    res.Data = new List<ResPlusCartList>();
                }
                // Code and Msg come from the cart call even after a successful conversion.
                res.Code = res_cart.Code;
                res.Msg = res_cart.Msg;
            }
            catch (Exception ex)
            {
                res.Error(new Exception(ex.Message + ";ErrData：" + data.ToJson() + "；client:" + client.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            return res;
        }
        #endregion
        #region 购物车

        /// <summary>
        /// 获取订单明细
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity<ResPlusOrderEntry> GetOrderEntry(ReqPlusOrderEntry data, RequestHead<ClientEntity> Client = null)
        {
            // Fetches one order's entries from the order service and converts them with
            // OwnDataConvertV2.GetResOrderEntry. Unlike the other methods, res is not created
            // through Create().
            ResEntity<ResPlusOrderEntry> res = new ResEntity<ResPlusOrderEntry>();
            if (Client != null)
            {
                client = Client;
            }
            if (client.Code != EnumCode.S0000)
            {
                res.Error(client);
                return res;
            }
            System.Diagnostics.Stopwatch stopWatch = CommonHelper.TimerStart();
            try
            {
                ReqWinGetPlusOrderEntry req = new ReqWinGetPlusOrderEntry();
                // Without request data, only the identity and signing fields below are sent.
                if (data.IsNotEmpty())
                {
                    CommonMethod.Mapper(data, ref req);
                }
                var user = TjCommon.GetUser(client);
                req.UserId = user.CustomerId;
                req.Device = 34;
                req.OnlineMark = user.Token;
                req.Time = TjCommon.Gettime("0", 6);
                req.VerId = "1";
                req.Sign = ValidateHelper.GetOutSign(req.Time, req.Device, req.UserId, req.VerId, req.OnlineMark);

                var info = dataService.GetOrderEntry(req);
                res.Code = info.Code;
                res.Msg = info.Msg;
                // On success the service message is replaced with a fixed success text. On failure
                // Data is null and the service's Code and Msg remain.
                if (info.Code == Code.S0000)
                {
                    res.Data = OwnDataConvertV2.GetResOrderEntry(info.Data, null, null, client);
                    res.Msg = "获取成功!";
                }
                else
                {
                    res.Data = null;
                }
                res.Costtime = CommonHelper.TimerEnd(stopWatch);
                Utils.WriteLog("used " + res.Costtime + "\t " + new System.Diagnostics.StackTrace().GetFrame(0).GetMethod().Name + " ", false);
            }
            catch (Exception ex)
            {
                res.Error(new Exception(ex.Message + ";ErrData：" + data.ToJson() + "；client:" + client.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            return res;
        }
        #endregion

        #region 购物车订单

        /// <summary>
        /// 修改订单
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity<ResEditTocOrder> EditOrder(ReqEditOrder data, RequestHead<ClientEntity> Client = null, bool isCallBack = false)
        {
            // Sends an order edit to the order service, then copies the request's flags onto the
            // local shop order record. With isCallBack set, the client check and the user-derived
            // fields are skipped. The service UserId comes from the local order in both modes. A
            // missing, disabled, or no longer OrderState 1 local order stops the call with S0000
            // and a message, before any remote call.
            ResEntity<ResEditTocOrder> res = new ResEntity<ResEditTocOrder>().Create();
            if (!isCallBack)
            {
                if (Client != null)
                {
                    client = Client;
                }
                if (client.Code != EnumCode.S0000)
                {
                    res.Error(client);
                    return res;
                }
            }
            try
            {
                var pmlBLl = new Learun.Application.TwoDevelopment.TALBEREN_WisdomStore.StoreClientOrderTocBLL();
                // Looks up the local order by OrderId, CustomerId and the optional UniqueId.
                var pmlOrderModel = pmlBLl.GetOrder(data.OrderId, data.CustomerId,data?.UniqueId);
                // Both exits return S0000, so callers can only tell them apart by the message.
                if ((pmlOrderModel == null) || (pmlOrderModel.EnabledMark == 0))
                {
                    res.Code = EnumCode.S0000;
                    res.Msg = "平台微订单已取消！";
                    return res;
                }
                if (pmlOrderModel.OrderState != 1)
                {
                    res.Code = EnumCode.S0000;
                    res.Msg = "平台微订单已确认！";
                    return res;
                }
                ReqWinEditOrder req = new ReqWinEditOrder();
                if (data != null)
                {
                    CommonMethod.Mapper(data, ref req);
                }
                // In callback mode, CustomerEmployeeId and OnlineMark keep whatever Mapper copied
                // from the request, so the Sign is built with the request's OnlineMark.
                if (!isCallBack)
                {
                    var user = TjCommon.GetUser(client);
                    req.CustomerEmployeeId = user?.Machine?.MachineId;
                    req.OnlineMark = user.Token;
                }
                // Both ids come from the stored order, overriding anything mapped from the
                // request.
                req.UserId = pmlOrderModel.CustomerId;
                req.ParentCustomerEmployeeId = pmlOrderModel.CustomerId;
                req.Device = 34;
                req.Time = TjCommon.Gettime("0", 6);
                req.VerId = "1";
                req.Sign = ValidateHelper.GetOutSign(req.Time, req.Device, req.UserId, req.VerId, req.OnlineMark);

                var info = dataService.EditOrder(req);
                res.Data = null;
                res.Code = info.Code;
                res.Msg = info.Msg;
                // The local record is changed only after the remote edit returns S0000. Each flag
                // triggers its own EnabledOrder save of the same growing model. For example,
                // PayMark 1 with CompleteMark 1 gives two saves, and the second carries both the
                // payment fields and OrderState 3.
                if (info.Code == Code.S0000)
                {
                    //跟新支付状态
                    try
                    {
                        if (data.PayMark == 1)
                        {
                            // The payment mode and number are copied from the request together
                            // with the current time.
                            pmlOrderModel.PaymentState = 3;
                            pmlOrderModel.PaymentDate = DateTime.Now;
                            pmlOrderModel.PaymentMode = data.PaymentMode;
                            pmlOrderModel.PaymentNo = data.PaymentNo;
                            pmlBLl.EnabledOrder(pmlOrderModel);
                        }

                        //跟新完成状态
                        if (data.CompleteMark == 1)
                        {
                            pmlOrderModel.OrderState = 3;
                            pmlOrderModel.CompleteDate = DateTime.Now;
                            pmlBLl.EnabledOrder(pmlOrderModel);
                        }

                        //跟新发货状态
                        if (data.ExpressMark == 1)
                        {
                            pmlOrderModel.ExpressState = 2;
                            pmlOrderModel.ExpressDate = DateTime.Now;
                            pmlBLl.EnabledOrder(pmlOrderModel);
                        }

                        //跟新取消状态
                        if (data.EnabledMark == 1)
                        {
                            // Cancelling sets EnabledMark to 0, which also satisfies the delete
                            // condition below. A request with both EnabledMark 1 and DeleteMark 1
                            // therefore cancels and deletes in one call.
                            pmlOrderModel.OrderState = 4;
                            pmlOrderModel.EnabledDate = DateTime.Now;
                            pmlOrderModel.EnabledMark = 0;
                            pmlBLl.EnabledOrder(pmlOrderModel);
                        }
                        //跟新删除状态
                        if (data.DeleteMark == 1)
                        {
                            // Deletion applies only to an order that is disabled or in OrderState
                            // 4. Returning here skips the success model, so Data stays null.
                            if (pmlOrderModel.EnabledMark == 0 || pmlOrderModel.OrderState == 4)
                            {
                                pmlOrderModel.DeleteMark = 1;
                                pmlOrderModel.DeleteDate = DateTime.Now;
                                pmlBLl.EnabledOrder(pmlOrderModel);
                                return res;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Utils.WriteLog("WARN", new System.Diagnostics.StackTrace().GetFrame(0).GetMethod().Name, ";ErrData：" + data.ToJson() + "；client:" + client.ToJson() + "；ErrMsg =" + ex.Message);
                    }
                    // A successful edit returns an empty ResEditTocOrder; null Data means the
                    // remote call failed or the deletion path returned early.
                    ResEditTocOrder retModel = new ResEditTocOrder();
                    res.Data = retModel;
                }
                Utils.WriteLog("used " + res.Costtime + "\t " + new System.Diagnostics.StackTrace().GetFrame(0).GetMethod().Name + " ", false);
            }
            catch (Exception ex)
            {
                res.Error(new Exception(ex.Message + ";ErrData：" + data.ToJson() + "；client:" + client.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            return res;
        }
        /// <summary>
        /// 相加购物车商品
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResValueEntity<string> EditCart(ReqEditCart data, RequestHead<ClientEntity> Client = null)
        {
            // Sends a cart edit to the order service for the current user and returns the
            // service's string result when it reports S0000.
            ResValueEntity<string> res = new ResValueEntity<string>().Create();
            if (Client != null)
            {
                client = Client;
            }
            if (client.Code != EnumCode.S0000)
            {
                res.Error(client);
                return res;
            }
            try
            {
                ReqEditWinCart req = new ReqEditWinCart();
                if (data != null)
                {
                    CommonMethod.Mapper(data, ref req);
                    if (data.CartList.IsNotEmptyList())
                    {
                        // The cart lines are converted by serializing to JSON and reading the JSON
                        // back as WinCartNew. Values carry over only where the property names of
                        // the two types match.
                        req.CartList = data.CartList.ToJson().ToList<WinCartNew>().ToArray();
                    }
                }
                var user = TjCommon.GetUser(client);
                req.UserId = user.CustomerId;
                req.ParentCustomerEmployeeId = user.UserId;
                req.CustomerEmployeeId = user?.Machine?.MachineId;
                req.Device = 34;
                req.OnlineMark = user.Token;
                req.Time = TjCommon.Gettime("0", 6);
                req.VerId = "1";
                req.Sign = ValidateHelper.GetOutSign(req.Time, req.Device, req.UserId, req.VerId, req.OnlineMark);

                var info = dataService.EditCart(req);
                res.Data = null;
                if (info.Code == Code.S0000)
                {
                    res.Data = info.Data;
                }
                res.Code = info.Code;
                res.Msg = info.Msg;
            }
            catch (Exception ex)
            {
                res.Error(new Exception(ex.Message + ";ErrData：" + data.ToJson() + "；client:" + client.ToJson()), MethodBase.GetCurrentMethod().Name);
                // Set after res.Error, so this generic text replaces whatever message the error
                // handling set.
                res.Msg = "操作失败";
            }
            return res;
        }
        #endregion


        #region 订单确认

        /// <summary>
        /// 转单
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity ApiTransferOrder(ReqConversionOrder data, RequestHead<ClientEntity> Client = null)
        {
            // Turns shop orders into a store order. A single ShopOrderId, or a list with exactly
            // one id, goes through the detailed path. That path fills clerk, consumer, order
            // number and source, and saves with AddOrder. Several ids share one store order entity
            // and are saved with AddOrderList. Shop orders that cannot be found give S0000 with a
            // message, and nothing is written.
            ResEntity res = new ResEntity().Create();
            if (Client != null)
            {
                client = Client;
            }
            if (client.Code != EnumCode.S0000)
            {
                res.Error(client);
                return res;
            }
            try
            {
                // The raw request is written to the info log before any validation.
                Utils.Info("ApiTransferOrder", data.ToJson() ?? "");
                if (data.ShopOrderId.IsEmpty() && !data.ShopOrderIds.IsNotEmptyList())
                {
                    res.Msg = "商城订单Id不能为空！";
                    res.Code = EnumCode.S0001;
                    return res;
                }
                var user = TjCommon.GetUser(client);
                ClientOrderEntity entity = new ClientOrderEntity();
                // A one-element list is folded into ShopOrderId so it takes the single-order path.
                if (data.ShopOrderIds.IsNotEmptyList() && data.ShopOrderIds.Count() == 1)
                {
                    data.ShopOrderId = data.ShopOrderIds[0];
                }
                if (data.ShopOrderId.IsNotEmpty())
                {
                    var storeBLL = new StoreClientOrderBLL();
                    CommonMethod.Mapper(data, ref entity);
                    // Create is applied with the current user before the order fields below are
                    // set.
                    CommonMethod.Create(user, ref entity, true);

                    var pmlOrderTocEntity = (new StoreClientOrderTocBLL()).GetOrder(data.ShopOrderId);
                    if (pmlOrderTocEntity.IsEmpty())
                    {
                        res.Msg = "查无对应商城订单，直接转单！";
                        res.Code = EnumCode.S0000;
                        return res;
                    }

                    // Starts as Await with empty strings instead of nulls for the parent customer
                    // and all address fields.
                    entity.OrderState = (int)EnumWisdomStore.OrderState.Await;
                    entity.ParentCustomerId = "";
                    entity.AcceptAddress = "";
                    entity.AcceptCity = "";
                    entity.AcceptCounty = "";
                    entity.AcceptMobile = "";
                    entity.AcceptName = "";
                    entity.AcceptProvince = "";
                    entity.AcceptStreet = "";
                    // An existing store order matching data.OrderId, if there is one, supplies the
                    // entity's values.
                    var pmlOrderEntity = storeBLL.GetClientOrderEntityList(new { keyword = data.OrderId }.ToJson(), null).FirstOrDefault();
                    if (pmlOrderEntity.IsNotEmpty() && pmlOrderEntity.OrderId.IsNotEmpty())
                    {
                        // Mapper can copy nulls over the empty defaults, which is why each address
                        // field is reset to "" when null afterwards.
                        CommonMethod.Mapper(pmlOrderEntity, ref entity);
                        entity.ShopOrderNo = pmlOrderTocEntity.OrderNo;
                        // Only WiRetail shop orders get an OrderFrom text, which includes the shop
                        // order's AcceptName.
                        if (pmlOrderTocEntity.OrderCategory == (int)EnumWisdomStore.OrderCategory.WiRetail)
                        {
                            entity.OrderFrom = "来自云店" + pmlOrderTocEntity.AcceptName + "的订单";
                        }
                        entity.AcceptAddress = entity.AcceptAddress ?? "";
                        entity.AcceptCity = entity.AcceptCity ?? "";
                        entity.AcceptCounty = entity.AcceptCounty ?? "";
                        entity.AcceptMobile = entity.AcceptMobile ?? "";
                        entity.AcceptName = entity.AcceptName ?? "";
                        entity.AcceptProvince = entity.AcceptProvince ?? "";
                        entity.AcceptStreet = entity.AcceptStreet ?? "";
                    }
                    // The shop order is linked to the store order number only when the entity
                    // already has one.
                    if (entity.OrderNo.IsNotEmpty())
                    {
                        pmlOrderTocEntity.PalletOrderNo = entity.OrderNo;
                    }
                    // Falls back to the current user's customer when neither the request nor the
                    // existing store order supplied a CustomerId.
                    if (entity.CustomerId.IsEmpty())
                    {
                        entity.CustomerId = user?.CustomerId;
                    }
                    if (pmlOrderTocEntity.CustomerEmployeeId.IsNotEmpty())
                    {
                        // The clerk is looked up from the shop order's CustomerEmployeeId. Its id
                        // and Nickname are copied onto the store order.
                        var ClerkEntity = new ClientCustomerClerkBLL().GetWcfEntity(pmlOrderTocEntity.CustomerEmployeeId);
                        if (ClerkEntity != null)
                        {
                            entity.CustomerClerkId = ClerkEntity.CustomerClerkId;
                            entity.CustomerClerkName = ClerkEntity.Nickname;
                        }
                    }
                    if (pmlOrderTocEntity.UniqueId.IsNotEmpty())
                    {
                        var consumerEntity = new ClientConsumerMainBLL().GetEntityByQuery(new { OpenId = pmlOrderTocEntity.UniqueId }.ToJson());
                        if (consumerEntity != null)
                        {
                            entity.ConsumerMainId = consumerEntity.ConsumerMainId;
                            // RealName is preferred, with NickName used when RealName is empty.
                            entity.ConsumerMainName = consumerEntity.RealName.IsNotEmpty() ? consumerEntity.RealName : consumerEntity.NickName;
                        }
                    }
                    // The shop order is marked Confirm and saved together with the store order in
                    // one AddOrder call.
                    pmlOrderTocEntity.OrderState = (int)EnumWisdomStore.OrderState.Confirm;
                    storeBLL.AddOrder(entity, pmlOrderTocEntity);
                    res.Msg = "操作成功！";
                }
                else if (data.ShopOrderIds.IsNotEmptyList())
                {
                    var storeBLL = new StoreClientOrderBLL();
                    var pmlOrderTocEntities = (new StoreClientOrderTocBLL()).GetOrders(data.ShopOrderIds);
                    if (!pmlOrderTocEntities.IsNotEmptyList())
                    {
                        res.Msg = "查无对应商城订单，直接转单！";
                        res.Code = EnumCode.S0000;
                        return res;
                    }
                    CommonMethod.Mapper(data, ref entity);
                    CommonMethod.Create(user, ref entity, true);
                    entity.OrderState = (int)EnumWisdomStore.OrderState.Await;
                    entity.ParentCustomerId = "";
                    entity.AcceptAddress = "";
                    entity.AcceptCity = "";
                    entity.AcceptCounty = "";
                    entity.AcceptMobile = "";
                    entity.AcceptName = "";
                    entity.AcceptProvince = "";
                    entity.AcceptStreet = "";
                    var pmlOrderEntity = storeBLL.GetClientOrderEntityList(new { keyword = data.OrderId }.ToJson(), null).FirstOrDefault();
                    if (pmlOrderEntity.IsNotEmpty() && pmlOrderEntity.OrderId.IsNotEmpty())
                    {
                        CommonMethod.Mapper(pmlOrderEntity, ref entity);
                        entity.AcceptAddress = entity.AcceptAddress ?? "";
                        entity.AcceptCity = entity.AcceptCity ?? "";
                        entity.AcceptCounty = entity.AcceptCounty ?? "";
                        entity.AcceptMobile = entity.AcceptMobile ?? "";
                        entity.AcceptName = entity.AcceptName ?? "";
                        entity.AcceptProvince = entity.AcceptProvince ?? "";
                        entity.AcceptStreet = entity.AcceptStreet ?? "";
                    }
                    if (entity.CustomerId.IsEmpty())
                    {
                        entity.CustomerId = user?.CustomerId;
                    }
                    List<ClientOrderTocEntity> list = new List<ClientOrderTocEntity>();
                    var pmlOrderTocModel = new ClientOrderTocEntity();
                    foreach (var item in pmlOrderTocEntities)
                    {
                        CommonMethod.Mapper(item, ref pmlOrderTocModel);
                        if (entity.OrderNo.IsNotEmpty())
                        {
                            pmlOrderTocModel.PalletOrderNo = entity.OrderNo;
                        }
                        pmlOrderTocModel.OrderState = (int)EnumWisdomStore.OrderState.Confirm;
                        list.Add(pmlOrderTocModel);
                        // A fresh object is created for each shop order. Reusing a single instance
                        // would leave every list entry pointing at the last one mapped.
                        pmlOrderTocModel = new ClientOrderTocEntity();
                    }
                    // One store order entity and all the confirmed shop orders are saved in one
                    // call.
                    storeBLL.AddOrderList(entity, list);
                    res.Msg = "操作成功！";
                }
                else
                {
                    res.Msg = "商城订单Id不能为空！";
                    res.Code = EnumCode.S0001;
                    return res;
                }
            }
            catch (Exception ex)
            {
                res.Error(new Exception(ex.Message + ";ErrData：" + data.ToJson() + "；client:" + client.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            return res;
        }

        /// <summary>
        /// 转单 异步处理
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public void RunAsyncTransfOrder(ReqConversionOrder data)
        {
            // Copies the store orders found for data.OrderId, together with their entry rows, into
            // SaveBatchStoreOrder in pages of 100 order ids. For example, 250 ids give otherNums
            // 50 and totalPages 2 + 1 = 3: pages 0 and 1 copy 100 ids each, and page 2 copies the
            // last 50. Exactly 200 ids give 2 full pages and no remainder. An empty OrderId
            // returns without doing anything.
            try
            {
                if (data.OrderId.IsEmpty())
                {
                    return;
                }
                var storeBLL = new StoreClientOrderBLL();
                List<ClientOrderEntryEntity> entryEntityList = new List<ClientOrderEntryEntity>();
                List<ClientOrderEntity> entityList = new List<ClientOrderEntity>();
                var pmlEntitys = storeBLL.GetClientOrderEntityList(new { keyword = data.OrderId }.ToJson(), null).ToList();
                var shopOrdreIds = pmlEntitys.Select(t => t.OrderId).ToList();
                var totalNums = shopOrdreIds.Count();
                var pageSize = 100;
                var otherNums = (totalNums % pageSize);
                var totalPages = (totalNums / pageSize) + (otherNums > 0 ? 1 : 0);
                string[] arrOrderIds = null;
                for (var i = 0; i < totalPages; i++)
                {
                    // Only the last page, and only when there is a remainder, is sized to
                    // otherNums. Every other page copies a full pageSize.
                    if (totalPages > 0 && i + 1 == totalPages && otherNums > 0)
                    {
                        arrOrderIds = new string[otherNums];
                        shopOrdreIds.CopyTo(i * pageSize, arrOrderIds, 0, otherNums);
                    }
                    else
                    {
                        arrOrderIds = new string[pageSize];
                        shopOrdreIds.CopyTo(i * pageSize, arrOrderIds, 0, pageSize);
                    }

                    if (!arrOrderIds.IsNotEmptyList())
                    {
                        continue;
                    }
                    // Entry rows are fetched per page by the comma-joined order ids of that page.
                    var pmlEntryEntitys = storeBLL.GetClientOrderEntryEntityList(new { orderIds = string.Join(",", arrOrderIds) }.ToJson(), null).ToList();
                    // The order rows for this page are picked from the list already loaded above
                    // rather than queried again.
                    entityList.AddRange(pmlEntitys.Where(t => arrOrderIds.Contains(t.OrderId)));
                    entryEntityList.AddRange(pmlEntryEntitys);
                    if (!entityList.IsNotEmptyList())
                    {
                        continue;
                    }
                    storeBLL.SaveBatchStoreOrder(entityList, entryEntityList);
                    // Both lists are reset after each save, so each page is saved exactly once.
                    entityList = new List<ClientOrderEntity>();
                    entryEntityList = new List<ClientOrderEntryEntity>();
                }
            }
            catch (Exception ex)
            {
                // Failures are only logged. Pages saved before the exception are not undone here.
                Utils.WriteLog("WARN", MethodBase.GetCurrentMethod().Name, ";ErrData：" + data.ToJson() + "；client:" + client.ToJson() + "；ErrMsg =" + ex.Message);
            }
        }

        /// <summary>
        /// 转单 异步处理
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public void RunTransfMailOrderToc(ReqConversionOrder data)
        {
            // Loads shop orders and their entry rows by ShopOrderId and ShopOrderIds together and
            // passes them to SaveBatchStoreOrderToc with false. A request with neither id returns
            // immediately. No save happens when no orders are found, and failures are only logged.
            try
            {
                if (data.ShopOrderId.IsEmpty() && !data.ShopOrderIds.IsNotEmptyList())
                {
                    return;
                }
                var storeBLL = new StoreClientOrderTocBLL();
                List<ClientOrderTocEntity> entityList = new List<ClientOrderTocEntity>();
                List<ClientOrderEntryTocEntity> entryEntityList = new List<ClientOrderEntryTocEntity>();
                entityList = storeBLL.GetClientOrderTocEntityList(new { keyword = data.ShopOrderId, ids = data.ShopOrderIds }.ToJson(), null).ToList();
                entryEntityList = storeBLL.GetClientOrderEntryTocEntityList(new { keyword = data.ShopOrderId, ids = data.ShopOrderIds }.ToJson(), null).ToList();
                if (entityList.IsNotEmptyList())
                {
                    storeBLL.SaveBatchStoreOrderToc(entityList, entryEntityList, false);
                }
            }
            catch (Exception ex)
            {
                Utils.WriteLog("WARN", new System.Diagnostics.StackTrace().GetFrame(0).GetMethod().Name, ";ErrData：" + data.ToJson() + "；client:" + client.ToJson() + "；ErrMsg =" + ex.Message);
            }
        }
        /// <summary>
        /// 转单 异步处理
        /// </summary>
        /// <param name="task"></param>
        public void RunAsyncTransfOrder(System.Threading.Tasks.Task task)
        {
            // Adds a continuation that runs only when the task faults and does nothing. The task
            // itself is not awaited or inspected here.
            task.ContinueWith(t =>
            {
                return;
            }, System.Threading.Tasks.TaskContinuationOptions.OnlyOnFaulted);
        }
        #endregion
    }
}
