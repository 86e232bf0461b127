/*
 * Serves cart, coupon, pre-settlement, order-edit and order-transfer requests, and answers each in
 * a response envelope that carries Code, Msg, Data and usually the elapsed time. Most public
 * methods take an optional client header and store it in the instance field when it is given. They
 * refuse to go on unless that header's Code is Success, so a header passed to one call is reused
 * by later calls on the same instance that pass none. Cart, inquiry and order-edit calls go to a
 * remote order service held in a static field, after being stamped with the caller's ids, a device
 * number, a timestamp and a signature. Coupon, pay-category and transfer work goes to local
 * business classes. PreSettlementDiscount chains several of these steps (cart lines, stock,
 * product details, consumer coupons, consumer profile) before computing discounts, and exceptions
 * are mostly caught and turned into error responses that embed the request and header as JSON.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolService.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Cache.Base;
using Learun.Cache.Factory;
using Learun.Util;
using Learun.Util.Common;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using evrador_Client_References.ICyteVexOrderApiServiceReference;

namespace TALBEREN.Application.ToolWcfService
{
    /// <summary>
    /// Instances hold only the per-caller header; the cache and the remote client are static, so
    /// every instance and thread shares them.
    /// </summary>
    public class ZJOrderInfo
    {
        /// <summary>
        /// Created on the first construction and reused by every later instance, because the
        /// constructor assigns it only while it is null.
        /// </summary>
        public static IStackCache redisCache;

        /// <summary>
        /// Shared remote order API client that every cart and order forwarding method uses. The
        /// constructor replaces it when it is null or its channel is Faulted, since a faulted WCF
        /// communication object cannot carry further calls.
        /// </summary>
        public static IOrderApi dataService;

        /// <summary>
        /// Header of the current caller. It is set here or by any method that receives a non-null
        /// Client, and it stays set for later calls on this instance that pass null.
        /// </summary>
        private RequestHead<ClientEntity> client;


        /// <summary>
        /// A null Client leaves the stored header untouched, so methods called later must supply
        /// one themselves for their Code check to work.
        /// </summary>
        public ZJOrderInfo(RequestHead<ClientEntity> Client = null)
        {
            if (Client != null) {
                this.client = Client;
            }

            if (redisCache == null)
            {
                redisCache = CacheFactory.StackCaChe();
            }

            // The 'as' cast gives null when the client is not an ICommunicationObject, so
            // '?.State' is null and the comparison is false. Only a null or Faulted client is
            // therefore replaced.
            if (dataService == null || (dataService as System.ServiceModel.ICommunicationObject)?.State == System.ServiceModel.CommunicationState.Faulted)
            {
                dataService = new OrderApiClient();
            }
        }
        /// <summary>
        /// OK B端-商城优惠券活动配置（适配B端）
        /// </summary>
        /// <param name="data"></param>
        /// <param name="Client"></param>
        /// <returns></returns>
        public ResEntity<List<ResActivityCouponConfigModel>> GetCouponMainConfigList(ReqActiveCouponModel data, RequestHead<ClientEntity> Client = null)
        {
            // Lists coupon configurations for the header's customer, optionally for one consumer
            // resolved from UniqueId, with paging applied by the business layer.
            ResEntity<List<ResActivityCouponConfigModel>> res = new ResEntity<List<ResActivityCouponConfigModel>>().Create();
            // A non-null Client replaces the stored header. A header whose Code is not Success
            // returns at once through res.Error(client), before the timer starts, so Costtime
            // stays unset on that path.
            if (Client != null) { client = Client; }
            if (client.Code != EnumCode.Success) { res.Error(client); return res; }
            var watch = CommonHelper.TimerStart();
            try
            {
                res.Msg = "获取成功!";
                // The user taken from the header supplies CustomerId, which scopes the coupon
                // query to that customer.
                ClientEntity user = TjCommon.GetUser(client);

                //OpenAPI字段映射
                if (data.UniqueId.IsNotEmpty() && data.ConsumerMainId.IsEmpty())
                {
                    // Runs only when the caller gave a UniqueId but no ConsumerMainId. The
                    // consumer record found by UniqueId provides the id, and DistributionType is
                    // then forced to 2 for this path, overriding the caller's value.
                    var consumerMainEntity = new ClientConsumerMainBLL().GetEntityByQuery(new { UniqueId = data.UniqueId }.ToJson());
                    // A missing record, or one without a ConsumerMainId, ends the call with the
                    // WechatAuth code and no Data, so the front end can ask for authorisation
                    // before retrying.
                    if (consumerMainEntity.IsEmpty() || consumerMainEntity.ConsumerMainId.IsEmpty())
                    {
                        res.Msg = "请先完成微信授权!";
                        res.Costtime = CommonHelper.TimerEnd(watch);
                        res.Code = EnumCode.WechatAuth;
                        return res;
                    }
                    data.ConsumerMainId = consumerMainEntity?.ConsumerMainId;
                    data.DistributionType = 2;
                }
                // The code allows the normalised paging object to be null; the RecordCount line
                // below covers both cases.
                var pagination = ConvertObject.ComparePage(data.Pagination);
                // Filters travel to the business layer as one JSON string. CouponConfigIds is
                // joined with commas, so ["a","b"] becomes "a,b", and a null or empty list becomes
                // "".
                var resultData = new StoreCouponMainBLL().GetActiveCouponConfigList((new
                {
                    ActivityCenterId = data.ActivityCenterId,
                    CustomerId = user.CustomerId,
                    ConsumerMainId = data.ConsumerMainId,
                    CouponConfigIds = data.CouponConfigIds.IsNotEmptyList() == true ? string.Join(",", data.CouponConfigIds) : "",
                    DistributionType = data.DistributionType,
                    ConditionValue = data.ConditionValue,
                    SearchString = data.SearchString,
                    EnabledMark = data.EnabledMark
                }).ToJson(), pagination);

                res.Data = resultData.ToList();

                // With paging, the total comes from pagination.records, for example 57 even though
                // only one page of 10 rows is returned. Without paging it is the row count, here
                // 10.
                res.RecordCount = pagination != null ? pagination.records : res.Data.Count();

                res.Code = EnumCode.Success;
                res.Msg = "获取成功!";
            }
            catch (Exception ex)
            {
                // This method both writes a WARN log and records the error in the response. Both
                // messages append the request and header as JSON for diagnosis.
                Utils.WriteLog("WARN", MethodBase.GetCurrentMethod().Name, ";ErrData：" + data.ToJson() + "；client:" + client.ToJson() + "；ErrMsg =" + ex.Message);
                res.Error(new Exception(ex.Message + ";ErrData：" + data.ToJson() + "；client:" + client.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            // Reached after success and after a caught exception alike, so Costtime is filled on
            // both.
            res.Costtime = CommonHelper.TimerEnd(watch);
            return res;
        }


        /// <summary>
        /// OK C端-商城大促订单优惠券列表（适配C端）
        /// </summary>
        /// <param name="data"></param>
        /// <param name="Client"></param>
        public ResEntity<List<ResActivityCouponConfigModel>> GetConsumerCouponConfigList(ReqActiveCouponModel data, RequestHead<ClientEntity> Client = null)
        {
            // Lists one consumer's coupons, narrowed by order, coupon ids, use and expiry marks.
            // PreSettlementDiscount also calls it internally with its own header.
            ResEntity<List<ResActivityCouponConfigModel>> res = new ResEntity<List<ResActivityCouponConfigModel>>().Create();
            if (Client != null) { client = Client; }
            if (client.Code != EnumCode.Success) { res.Error(client); return res; }
            var watch = CommonHelper.TimerStart();
            try
            {
                res.Msg = "获取成功!";
                ClientEntity user = TjCommon.GetUser(client);

                //OpenAPI字段映射
                if (data.UniqueId.IsNotEmpty())
                {
                    var resUserInfo = new ZJCommonInfo(client).GetResConsumerMainModel(new ReqConsumerModel { UniqueId = data.UniqueId }, client);
                    // A failed consumer lookup keeps that lookup's message but reports ToastError;
                    // Costtime is not set on this return.
                    if (resUserInfo.Code != EnumCode.Success)
                    {
                        res.Msg = resUserInfo.Msg;
                        res.Code = EnumCode.ToastError;
                        return res;
                    }
                    // The resolved id overwrites any ConsumerMainId the caller sent, so the query
                    // always targets the consumer behind the UniqueId.
                    data.ConsumerMainId =resUserInfo?.Data?.ConsumerMainId;
                }
                else
                {
                    res.Data = null;
                    res.Msg = "用户数据不存在!";
                    res.Costtime = CommonHelper.TimerEnd(watch);
                    res.Code = EnumCode.ToastError;
                    return res;
                }
                var pagination = ConvertObject.ComparePage(data.Pagination);
                // Both id lists are comma-joined the same way as CouponConfigIds, with null or
                // empty becoming "". UseMark and ExpirationMark pass through unchanged;
                // PreSettlementDiscount sends 0 for both.
                var resultData = new StoreCouponMainBLL().GetConsumerCouponConfigList((new
                {
                    CustomerId = user.CustomerId,
                    ConsumerMainId = data.ConsumerMainId,
                    CouponConfigIds = data.CouponConfigIds.IsNotEmptyList() == true ? string.Join(",", data.CouponConfigIds) : "",
                    OrderId = data.OrderId,
                    CouponIds = data.CouponIds.IsNotEmptyList() == true ? string.Join(",", data.CouponIds) : "",
                    DistributionType = data.DistributionType,
                    ConditionValue = data.ConditionValue,
                    SearchString = data.SearchString,
                    UseMark = data.UseMark,
                    ExpirationMark = data.ExpirationMark,
                    EnabledMark = data.EnabledMark
                }).ToJson(), pagination);

                res.Data = resultData.ToList();

                res.RecordCount = pagination != null ? pagination.records : res.Data.Count();

                res.Code = EnumCode.Success;
                res.Msg = "获取成功!";
            }
            catch (Exception ex)
            {
                // Unlike GetCouponMainConfigList, no WARN log is written here; the failure is only
                // recorded in the response.
                res.Error(new Exception(ex.Message + ";ErrData：" + data.ToJson() + "；client:" + client.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            res.Costtime = CommonHelper.TimerEnd(watch);
            return res;
        }

        /// <summary>
        /// OK 购物车+商品信息=>预售结算
        /// </summary>
        /// <param name="data"></param>
        /// <param name="client"></param>
        /// <returns></returns>
        public ResEntity<ResOptionalCouponModel> PreSettlementDiscount(ReqAddStoreOrder data, RequestHead<ClientEntity> Client = null, bool IsOrder = false)
        {
            // Computes the optional coupons and discounted prices for selected cart lines. It
            // checks the input, then fetches cart lines, stock, product details, filtered coupons
            // and the consumer profile in that order, and hands everything to
            // OwnDataConvert.PreSettlementDiscount. Any failed step returns that step's code and
            // message with null Data. IsOrder is passed straight through to the calculation.
            ResEntity<ResOptionalCouponModel> res = new ResEntity<ResOptionalCouponModel>().Create();
            if (Client != null) { client = Client; }
            if (client.Code != EnumCode.Success) { res.Error(client); return res; }
            var watch = CommonHelper.TimerStart();
            try
            {
                ClientEntity user = TjCommon.GetUser(client);

                // The UniqueId check comes before the cart check, so a request missing both
                // reports the user error.
                if (data.UniqueId.IsEmpty())
                {
                    res.Data = null;
                    res.Msg = "用户数据不存在!";
                    res.Costtime = CommonHelper.TimerEnd(watch);
                    res.Code = EnumCode.ToastError;
                    return res;
                }

                if (data.CartIds.IsNotEmptyList() == false)
                {
                    res.Data = null;
                    res.Msg = "请选择产品!";
                    res.Costtime = CommonHelper.TimerEnd(watch);
                    res.Code = EnumCode.ToastError;
                    return res;
                }

                //获取购物车列表
                ReqGetWinCartList req = new ReqGetWinCartList();
                
                // Mapper copies matching fields from the order request. The identity and signature
                // fields below are then overwritten from the header, so caller-supplied values for
                // them are not used.
                CommonMethod.Mapper<ReqGetWinCartList, ReqAddStoreOrder>(data, ref req);

                req.UserId = user.CustomerId;
                req.ParentCustomerEmployeeId = user?.UserId;
                req.CustomerEmployeeId = user?.Machine?.MachineId;
                req.Device = 34;
                req.OnlineMark = user?.Token;
                // Sign is computed from Time, Device, UserId, VerId and OnlineMark. All five must
                // be assigned before this line and left unchanged afterwards, or the remote
                // service receives a signature that no longer matches the fields.
                req.Time = TjCommon.Gettime("0", 6);
                req.VerId = "1";
                req.Sign = ValidateHelper.GetOutSign(req.Time, req.Device, req.UserId, req.VerId, req.OnlineMark);
                // The cart query starts from the selected CartIds and then takes the signed
                // identity fields from req.
                var reqOrderGoods = new ReqGetWinCartList { CartIds = data.CartIds };
                CommonMethod.Mapper<ReqGetWinCartList, ReqGetWinCartList>(req, ref reqOrderGoods);
                var resCart = dataService.GetCartList(reqOrderGoods);

                // A remote failure or an empty cart returns the remote Code and Msg unchanged,
                // without Costtime.
                if (resCart.Code != Code.Success || resCart.Data.IsNotEmptyList() == false)
                {
                    res.Data = null;
                    res.Code = resCart.Code;
                    res.Msg = resCart.Msg;
                    return res;
                }

                //获取库存信息
                var strBarcodes = resCart?.Data?.Select(t => t.Barcode).ToArray();
                var reqProductStock = new ReqProductStockList
                {
                    Barcodes = strBarcodes.ToList()
                };
                // Copies the same signed identity fields onto the stock request, so it is
                // authenticated like the cart call.
                CommonMethod.Mapper<ReqProductStockList, ReqGetWinCartList>(req, ref reqProductStock);
                var bll = new ZJDataInfo(client);

                var resProductStock = bll.ProductStockList(reqProductStock, null, resCart?.Data?.ToList());

                if (resProductStock.Code != EnumCode.Success)
                {
                    res.Data = null;
                    res.Code = resProductStock.Code;
                    res.Msg = resProductStock.Msg;
                    return res;
                }
                var productStockList = resProductStock.Data;
                // Distinct product ids from stock serve as the product-query ids only when the
                // cart's goods ids come back null.
                var productIds = productStockList?.Select(t => t.ProductId).Distinct().ToList();


                //获取商品信息
                var gooodsids = resCart.Data?.Select(t => t.GoodsId).ToList();
                if (gooodsids == null) gooodsids = productIds;
                var productListReq = new ReqProductList
                {
                    ProductSearch = new ProductSearch
                    {
                        ProductId = gooodsids,
                        Platform = 1
                    }
                };
                // The product query carries the same identity fields. Platform = 1 is sent as
                // given.
                CommonMethod.Mapper<ReqProductList, ReqGetWinCartList>(req, ref productListReq);
                var resProductList = bll.ProductListTmp(productListReq);
                if (resProductList.Code != EnumCode.Success)
                {
                    res.Data = null;
                    res.Code = resProductList.Code;
                    res.Msg = resProductList.Msg;
                    return res;
                }
                //获取可用优惠券列表
                var resCouponConfig = GetConsumerCouponConfigList(new ReqActiveCouponModel
                {
                    UniqueId = data.UniqueId,
                    UseMark = 0,
                    CouponIds = data.CouponIds,
                    ExpirationMark = 0
                }, client);
                // The coupon list comes from this instance's GetConsumerCouponConfigList, limited
                // to data.CouponIds with UseMark and ExpirationMark 0. It repeats the header check
                // and the UniqueId resolution.
                if (resCouponConfig.Code != EnumCode.Success)
                {
                    res.Data = null;
                    res.Code = resCouponConfig.Code;
                    res.Msg = resCouponConfig.Msg;
                    return res;
                }
                // The returned configs are filtered again by consumer tag, using the UniqueId and
                // header, before the calculation sees them.
                var ressCouponConfig = ConvertMethodV2.FilterConsumerTag(resCouponConfig.Data, data.UniqueId, client);
                //获取使用人信息
                var resUserInfo = new ZJCommonInfo(client).GetResConsumerMainModel(new ReqConsumerModel { UniqueId = data.UniqueId }, client);
                // The consumer profile is fetched again in full here because the calculation takes
                // the whole model, not only its id.
                if (resUserInfo.Code != EnumCode.Success)
                {
                    res.Msg = resUserInfo.Msg;
                    res.Code = EnumCode.ToastError;
                    return res;
                }

                res.Msg = "获取成功!";
                //计算优惠券及优惠价格
                ResOptionalCouponModel resultData = OwnDataConvert.PreSettlementDiscount(resCart?.Data?.ToList(), productStockList, resProductList?.Data, ressCouponConfig, resUserInfo?.Data, null, IsOrder, client);

                // Data is assigned before the error check, so a calculation error with Error.Code
                // 1 still returns the computed model, together with ToastError and its message. On
                // other outcomes Code keeps the value set by Create().
                res.Data = resultData;
                if (resultData.Error.IsNotEmpty() && resultData.Error.Code == 1)
                {
                    res.Code = EnumCode.ToastError;
                    res.Msg = resultData.Error.Msg;
                }
            }
            catch (Exception ex)
            {
                res.Error(new Exception(ex.Message + ";ErrData：" + data.ToJson() + "；client:" + client.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            res.Costtime = CommonHelper.TimerEnd(watch);
            return res;
        }

        /// <summary>
        /// OK B端-商城优惠券使用任务（更新订单中使用过的优惠券及创建订单使用记录信息）
        /// </summary>
        /// <param name="data"></param>
        /// <param name="client"></param>
        public ResEntity<ResOptionalCouponModel> UseCouponTask(ReqCouponModel data, RequestHead<ClientEntity> Client = null)
        {
            // Marks the given coupons as used and records one order-coupon link row per coupon.
            // The lookup and the save both happen under a per-consumer lock.
            ResEntity<ResOptionalCouponModel> res = new ResEntity<ResOptionalCouponModel>().Create();
            if (Client != null) { client = Client; }
            if (client.Code != EnumCode.Success) { res.Error(client); return res; }
            var watch = CommonHelper.TimerStart();
            try
            {
                if (data.UniqueId.IsEmpty())
                {
                    res.Msg = "用户不存在!";
                    res.Costtime = CommonHelper.TimerEnd(watch);
                    res.Code = EnumCode.ToastError;
                    return res;
                }
                // A request without coupon ids is not an error: it returns Success with a message
                // and changes nothing.
                if (!data.CouponIds.IsNotEmpty())//如果优惠券Id为空
                {
                    res.Msg = "未使用优惠券!";
                    res.Costtime = CommonHelper.TimerEnd(watch);
                    res.Code = EnumCode.Success;
                    return res;
                }
                ClientEntity user = TjCommon.GetUser(client);

                var couponBLL = new StoreCouponBLL();
                List<CouponEntity> couponEntitys = new List<CouponEntity>();
                List<OrderCouponEntity> orderCouponEntitys = new List<OrderCouponEntity>();
                // string.Intern returns one shared instance for equal strings within this process.
                // Concurrent calls for the same UniqueId therefore run the lookup and save one at
                // a time, while different consumers proceed in parallel; the lock does not reach
                // other processes.
                lock (string.Intern(data.UniqueId))
                {
                    var orderCouponEntity = new OrderCouponEntity();
                    string consumerMainId = "";
                    //OpenAPI字段映射
                    if (data.UniqueId.IsNotEmpty())
                    {
                        // A consumer that cannot be resolved ends the call. res.Error records the
                        // request details first, and Code and Msg are then replaced with the
                        // user-facing text.
                        var resUser = new ClientConsumerMainBLL().GetEntityByQuery(new { UniqueId = data.UniqueId }.ToJson());
                        if (resUser.IsEmpty() || resUser.ConsumerMainId.IsEmpty())
                        {
                            res.Costtime = CommonHelper.TimerEnd(watch);
                            res.Error(new Exception("使用券异常;ErrData：" + data.ToJson() + "；client:" + client.ToJson()), MethodBase.GetCurrentMethod().Name);
                            res.Code = EnumCode.ToastError;
                            res.Msg ="用户数据异常，请重新打开应用!";
                            return res;
                        }
                        consumerMainId = resUser.ConsumerMainId;
                    }
                    // The coupon query is filtered by both the comma-joined ids and the resolved
                    // ConsumerMainId. Ids that match no row simply add nothing, and no error is
                    // raised for them.
                    foreach (var coupon in couponBLL.GetPageList(null, new { CouponIds = string.Join(",", data.CouponIds), ConsumerMainId = consumerMainId }.ToJson()).ToList())
                    {
                        var couponEntity = new CouponEntity();
                        // Each row is copied into a new entity before UseMark is set to 1 and
                        // ModifyDate is stamped, so the updates go onto the copy rather than the
                        // queried object.
                        CommonMethod.Mapper<CouponEntity, CouponEntity>(coupon, ref couponEntity);

                        couponEntity.UseMark = 1;
                        couponEntity.ModifyDate = DateTime.Now;
                        couponEntitys.Add(couponEntity);

                        // CreateUserId comes from the request's ConsumerMainId, not from the id
                        // resolved from UniqueId above.
                        orderCouponEntity = new OrderCouponEntity
                        {
                            OrderId = data.OrderId,
                            CouponId = couponEntity.CouponId,
                            CreateUserId=data.ConsumerMainId,
                        };
                        orderCouponEntity.Create();

                        orderCouponEntitys.Add(orderCouponEntity);
                    }

                    // Coupon updates and link rows are handed over together in one call, still
                    // inside the lock. An empty match produces two empty lists.
                    couponBLL.UseCoupons(couponEntitys, orderCouponEntitys);
                }

                // Code is not set here, so success relies on the value set by Create().
                res.Msg = "操作成功!";
            }
            catch (Exception ex)
            {
                res.Error(new Exception(ex.Message + ";ErrData：" + data.ToJson() + "；client:" + client.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            res.Costtime = CommonHelper.TimerEnd(watch);
            return res;
        }

        /// <summary>
        /// OK B端-获取销货单支付方式通过编号
        /// </summary>
        /// <param name="data"></param>
        /// <param name="Client"></param>
        /// <returns></returns>
        public ResEntity<ResCustomerPayCategoryModel> GetCustomerShopPayCategory(ReqCustomerWinPayCategory data, RequestHead<ClientEntity> Client = null)
        {
            // Fetches a single pay category by id. No path in this method sets Costtime.
            ResEntity<ResCustomerPayCategoryModel> res = new ResEntity<ResCustomerPayCategoryModel>().Create();
            if (Client != null) { client = Client; }
            if (client.Code != EnumCode.Success) { res.Error(client); return res; }
            var watch = CommonHelper.TimerStart();
            try
            {
                // An empty id ends the call with ToastError before any lookup.
                if (data.CustomerShopPayCategoryId.IsEmpty())
                {
                    res.Code = EnumCode.ToastError;
                    res.Msg = "编号不能为空";
                    return res;
                }

                ClientEntity user = TjCommon.GetUser(client);

                ResCustomerPayCategoryModel resultData = new DataCenter().GetCustomerShopPayCategory(data.CustomerShopPayCategoryId);

                res.Data = resultData;
            }
            catch (Exception ex)
            {
                res.Error(new Exception(ex.Message + ";ErrData：" + data.ToJson() + "；client:" + client.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            return res;
        }

        /// <summary>
        /// OK B端-获取销货单支付方式列表
        /// </summary>
        /// <param name="Client"></param>
        /// <returns></returns>
        public ResEntity<List<ResCustomerPayCategoryModel>> GetCustomerShopPayCategoryList(RequestHead<ClientEntity> Client = null)
        {
            // Lists pay categories for the header's customer. The exception is recorded as it
            // stands, without the request appended.
            ResEntity<List<ResCustomerPayCategoryModel>> res = new ResEntity<List<ResCustomerPayCategoryModel>>().Create();
            if (Client != null) { client = Client; }
            if (client.Code != EnumCode.Success) { res.Error(client); return res; }
            try
            {
                ClientEntity user = TjCommon.GetUser(client);
                // CustomerId from the header is the only filter, so each customer sees only its
                // own categories.
                List<ResCustomerPayCategoryModel> resultData = new DataCenter().GetCustomerShopPayCategoryList(user.CustomerId);

                res.Data = resultData;
            }
            catch (Exception ex)
            {
                res.Error(ex, MethodBase.GetCurrentMethod().Name);
            }
            return res;
        }

        /// <summary>
        /// OK B端-商城订单关联顾问顾客信息
        /// </summary>
        /// <param name="data"></param>
        /// <param name="Client"></param>
        /// <returns></returns>
        public ResEntity<List<ResClerkConsumerModel>> GetResClerkConsumerList(ReqClerkConsumerModel data, RequestHead<ClientEntity> Client = null)
        {
            // Returns adviser and consumer details per order. ShopOrderIds take precedence over
            // OrderIds, and when neither is given the call returns Success with null Data.
            ResEntity<List<ResClerkConsumerModel>> res = new ResEntity<List<ResClerkConsumerModel>>().Create();
            if (Client != null) { client = Client; }
            if (client.Code != EnumCode.Success) { res.Error(client); return res; }
            var watch = CommonHelper.TimerStart();
            // The user is resolved outside the try block, so an exception from GetUser is not
            // caught by this method's handler.
            ClientEntity user = TjCommon.GetUser(client);
            try
            {
                List<ResClerkConsumerModel> resList = new List<ResClerkConsumerModel>();
                if (data.ShopOrderIds.IsNotEmptyList())
                {
                    // Mall orders are filtered by the joined ids and the header's CustomerId.
                    var orderList = new StoreClientOrderTocBLL().GetPageList(null, new { ShopOrderIds = string.Join(",", data.ShopOrderIds), CustomerId = user.CustomerId }.ToJson());

                    // Duplicates are removed so each consumer is queried once. For example, three
                    // orders from two consumers send two ids.
                    List<string> uniqueIds = orderList.Select(t => t.UniqueId).Distinct().ToList();

                    if (uniqueIds.IsNotEmptyList() == false)
                    {
                        res.Msg = "订单无顾问及顾客信息！";
                        res.Costtime = CommonHelper.TimerEnd(watch);
                        res.Code = EnumCode.Success;
                        res.Data = null;
                        return res;
                    }

                    // A single query loads details for all consumers. Each order is then matched
                    // on OpenId equal to its UniqueId; orders without a match are skipped, so the
                    // result can hold fewer rows than orders.
                    List<ResClerkConsumerModel> resClerkConsumerModels = new ClientConsumerMainBLL().GetResClerkConsumerList(new { CustomerId = user.CustomerId, OpenIds = string.Join(",", uniqueIds) }.ToJson());

                    foreach (var orderTocEntity in orderList)
                    {
                        var resClerkConsumerModel = new ResClerkConsumerModel();
                        var clerkConsumerModel = resClerkConsumerModels.Where(t => t.OpenId == orderTocEntity.UniqueId).FirstOrDefault();
                        if (clerkConsumerModel.IsNotEmpty())
                        {
                            CommonMethod.Mapper<ResClerkConsumerModel, ResClerkConsumerModel>(clerkConsumerModel, ref resClerkConsumerModel);
                            resClerkConsumerModel.OrderId = orderTocEntity.OrderId;
                            // On this path the returned OrderNo is the mall order's PalletOrderNo.
                            resClerkConsumerModel.OrderNo = orderTocEntity.PalletOrderNo;
                            resList.Add(resClerkConsumerModel);
                        }
                    }
                }
                else if (data.OrderIds.IsNotEmptyList())
                {
                    // Client orders are looked up with the OrderIds sent under the ShopOrderIds
                    // key, again scoped to the customer.
                    var orderList = new StoreClientOrderBLL().GetWcfPageList(null, new { ShopOrderIds = string.Join(",", data.OrderIds), CustomerId = user.CustomerId }.ToJson());

                    // These ids are not deduplicated, so this list is non-empty whenever at least
                    // one order was found.
                    List<string> consumerMainIds = orderList.Select(t => t.ConsumerMainId).ToList();

                    if (consumerMainIds.IsNotEmptyList() == false)
                    {
                        res.Msg = "订单无顾问及顾客信息！";
                        res.Costtime = CommonHelper.TimerEnd(watch);
                        res.Code = EnumCode.Success;
                        res.Data = null;
                        return res;
                    }

                    List<ResClerkConsumerModel> resClerkConsumerModels = new ClientConsumerMainBLL().GetResClerkConsumerList(new { CustomerId = user.CustomerId, ConsumerMainIds = string.Join(",", consumerMainIds) }.ToJson());

                    foreach (var orderEntity in orderList)
                    {
                        var resClerkConsumerModel = new ResClerkConsumerModel();
                        // Matching here uses ConsumerMainId, and OrderNo comes from ShopOrderNo.
                        var clerkConsumerModel = resClerkConsumerModels.Where(t => t.ConsumerMainId == orderEntity.ConsumerMainId).FirstOrDefault();
                        if (clerkConsumerModel.IsNotEmpty())
                        {
                            CommonMethod.Mapper<ResClerkConsumerModel, ResClerkConsumerModel>(clerkConsumerModel, ref resClerkConsumerModel);
                            resClerkConsumerModel.OrderId = orderEntity.OrderId;
                            resClerkConsumerModel.OrderNo = orderEntity.ShopOrderNo;
                            resList.Add(resClerkConsumerModel);
                        }
                    }
                }
                else
                {
                    // A request without either id list returns Success with null Data, not an
                    // error code.
                    res.Msg = "订单ID不能为空！";
                    res.Costtime = CommonHelper.TimerEnd(watch);
                    res.Code = EnumCode.Success;
                    res.Data = null;
                    return res;
                }
                res.Data = resList;
                res.Code = EnumCode.Success;
                res.Msg = "获取成功!";
            }
            catch (Exception ex)
            {
                res.Error(new Exception(ex.Message + ";ErrData：" + data.ToJson() + "；client:" + client.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            res.Costtime = CommonHelper.TimerEnd(watch);
            return res;
        }

        /// <summary>
        ///  OK 购物车数量
        /// </summary>
        /// <param name="data"></param>
        /// <param name="Client"></param>
        /// <returns></returns>
        public ResValueEntity<int> GetCartNums(ReqPlusCartList data, RequestHead<ClientEntity> Client = null)
        {
            // Forwards a cart-count request to the remote service with the caller's identity and a
            // signature attached.
            ResValueEntity<int> res = new ResValueEntity<int>().Create();
            if (Client != null) { client = Client; }
            if (client.Code != EnumCode.Success) { res.Error(client); return res; }
            var watch = CommonHelper.TimerStart();

            try
            {
                ReqGetWinCartList req = new ReqGetWinCartList();
                if (data != null)
                {
                    CommonMethod.Mapper<ReqGetWinCartList, ReqPlusCartList>(data, ref req);
                    if (data.CartIds.IsNotEmptyList() == true)
                    {
                        // CartIds are converted to an array because the remote request uses an
                        // array field.
                        req.CartIds = data.CartIds.ToArray();
                    }
                }

                ClientEntity user = TjCommon.GetUser(client);
                req.UserId = user.CustomerId;
                req.ParentCustomerEmployeeId = user.UserId;
                req.CustomerEmployeeId = user?.Machine?.MachineId;
                // Requests from AppId "31" must carry a UniqueId, and are rejected with ToastError
                // before the remote call when it is missing.
                if (data.UniqueId.IsEmpty() && client.AppId == "31")
                {
                    res.Code = EnumCode.ToastError;
                    res.Msg = "OpenId不能为空！";
                    return res;
                }

                req.Device = 34;
                req.OnlineMark = user.Token;
                req.Time = TjCommon.Gettime("0", 6);
                req.VerId = "1";
                // Same signing order as the other forwarding methods: all signed fields are set
                // first.
                req.Sign = ValidateHelper.GetOutSign(req.Time, req.Device, req.UserId, req.VerId, req.OnlineMark);
                var result = dataService.GetCartNums(req);
                Utils.WriteLog(" End\t\t " + new StackTrace().GetFrame(0).GetMethod().Name + " 2", false);
                // Data is cleared and copied back only on remote Success, so a remote failure
                // returns null Data with the remote Code and Msg.
                res.Data = null;

                if (result.Code == Code.Success)
                {
                    res.Data = result.Data;
                }
                res.Code = result.Code;
                res.Msg = result.Msg;
                res.Costtime = CommonHelper.TimerEnd(watch);
                Utils.WriteLog("used " + res.Costtime + "\t " + new StackTrace().GetFrame(0).GetMethod().Name + " ", false);
            }
            catch (Exception ex)
            {
                // After recording the error, Code is reset to Success and Data to 0, so callers
                // see an empty count instead of a failure.
                res.Error(new Exception(ex.Message + ";ErrData：" + data.ToJson() + "；client:" + client.ToJson()), MethodBase.GetCurrentMethod().Name);
                res.Code = EnumCode.Success;
                res.Data = 0;
            }
            return res;
        }


        /// <summary>
        ///  OK 购物车列表
        /// </summary>
        /// <param name="data"></param>
        /// <param name="Client"></param>
        /// <returns></returns>
        public ResListEntity<List<ResPlusCartList>> GetCartList(ReqPlusCartList data, RequestHead<ClientEntity> Client = null)
        {
            // Returns the caller's cart lines enriched with stock and product details and
            // converted to the front-end list shape.
            ResListEntity<List<ResPlusCartList>> res = new ResListEntity<List<ResPlusCartList>>().Create();
            if (Client != null) { client = Client; }
            if (client.Code != EnumCode.Success) { res.Error(client); return res; }
            var watch = CommonHelper.TimerStart();
            try
            {
                ReqGetWinCartList req = new ReqGetWinCartList();
                if (data != null)
                {
                    CommonMethod.Mapper<ReqGetWinCartList, ReqPlusCartList>(data, ref req);
                    if (data.CartIds.IsNotEmptyList() == true)
                    {
                        req.CartIds = data.CartIds.ToArray();
                    }
                }

                ClientEntity user = TjCommon.GetUser(client);
                req.UserId = user.CustomerId;
                req.ParentCustomerEmployeeId = user?.UserId;
                req.CustomerEmployeeId = user?.Machine?.MachineId;
                req.Device = 34;
                req.OnlineMark = user?.Token;
                req.Time = TjCommon.Gettime("0", 6);
                req.VerId = "1";
                req.Sign = ValidateHelper.GetOutSign(req.Time, req.Device, req.UserId, req.VerId, req.OnlineMark);
                var resOut = dataService.GetCartList(req);
                Utils.WriteLog(" End\t\t " + new StackTrace().GetFrame(0).GetMethod().Name + " 2", false);
                // An empty or failed remote result gives an empty list rather than null, still
                // carrying the remote Code and Msg.
                if (resOut.Code == Code.Success && resOut.Data.Length > 0)
                {
                    var strBarcodes = resOut?.Data?.Select(t => t.Barcode).ToArray();
                    var reqProductStock = new ReqProductStockList
                    {
                        Barcodes = strBarcodes.ToList()
                    };
                    CommonMethod.Mapper<ReqProductStockList, ReqGetWinCartList>(req, ref reqProductStock);
                    var bll = new ZJDataInfo(client);

                    List<ResProductList> productList = new List<ResProductList>();
                    // This overload fills productList by reference with product details, while its
                    // result carries the stock entries.
                    var resStockList = bll.ProductStockList(reqProductStock,ref productList, null, resOut?.Data?.ToList());
                    if (resStockList.Code != EnumCode.Success)
                    {
                        res.Data = null;
                        res.Code = resStockList.Code;
                        res.Msg = resStockList.Msg;
                        return res;
                    }
                    SearchExpendModel searchExpendModel = new SearchExpendModel();

                    // A role mark read for the channel id "Four9ToThree9Mark" is converted to a
                    // bool and passed to the list conversion through SearchExpendModel.
                    var four9ToThree9MarkResult = new ZJCommonInfo(client).GetCustomerRoleMark(new ReqCustomerRole { ChannelId = "Four9ToThree9Mark" });
                    searchExpendModel.Four9ToThree9Mark = four9ToThree9MarkResult.Data.ToBool();

                    res.Data = OwnDataConvert.ResToCartList(resOut?.Data?.ToList(), productList, resStockList?.Data, req.Device, null, null, null, searchExpendModel);

                    // RecordCount is the number of converted rows, not a total from the remote
                    // service.
                    res.RecordCount = res.Data.Count();

                    res.Costtime = CommonHelper.TimerEnd(watch);
                    Utils.WriteLog("used " + res.Costtime + "\t " + new StackTrace().GetFrame(0).GetMethod().Name + " ", false);
                }
                else
                {
                    res.Data = new List<ResPlusCartList>();
                }
                // Code and Msg come from the cart call on both branches; the stock failure has
                // already returned above.
                res.Code = resOut.Code;
                res.Msg = resOut.Msg;
            }
            catch (Exception ex)
            {
                res.Error(new Exception(ex.Message + ";ErrData：" + data.ToJson() + "；client:" + client.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            return res;
        }

        /// <summary>
        ///  OK 预售=>询价
        /// </summary>
        /// <param name="data"></param>
        /// <param name="Client"></param>
        /// <returns></returns>
        public ResEntity<ResPlusOrderEntry> GetOrderEntry(ReqPlusOrderEntry data, RequestHead<ClientEntity> Client = null)
        {
            // Forwards a price inquiry and converts the remote result using the client's add-price
            // plans. Unlike the cart calls, no employee ids are sent.
            ResEntity<ResPlusOrderEntry> res = new ResEntity<ResPlusOrderEntry>();
            if (Client != null) { client = Client; }
            if (client.Code != EnumCode.Success) { res.Error(client); return res; }
            var watch = CommonHelper.TimerStart();

            try
            {
                ReqWinGetPlusOrderEntry req = new ReqWinGetPlusOrderEntry();
                if (data.IsNotEmpty())
                {
                    CommonMethod.Mapper<ReqWinGetPlusOrderEntry, ReqPlusOrderEntry>(data, ref req);
                }

                ClientEntity user = TjCommon.GetUser(client);
                req.UserId = user.CustomerId;
                req.Device = 34;
                req.OnlineMark = user.Token;
                req.Time = TjCommon.Gettime("0", 6);
                req.VerId = "1";
                req.Sign = ValidateHelper.GetOutSign(req.Time, req.Device, req.UserId, req.VerId, req.OnlineMark);
                // The add-price plans are fetched after this call whatever its outcome, and are
                // used only when it succeeds.
                var resOut = dataService.GetOrderEntry(req);
                //获取加价收费方案信息
                var priceModelList = new ZJDataInfo().GetClientAddPriceModels(client);

                res.Code = resOut.Code;
                res.Msg = resOut.Msg;
                if (resOut.Code == Code.Success)
                {
                    // On success the remote entry is reshaped with the price plans and the message
                    // is replaced by the success text.
                    res.Data = OwnDataConvert.GetResOrderEntry(resOut.Data, priceModelList);
                    res.Msg = "获取成功!";
                }
                else
                {
                    res.Data = null;
                }
                res.Costtime = CommonHelper.TimerEnd(watch);
                Utils.WriteLog("used " + res.Costtime + "\t " + new StackTrace().GetFrame(0).GetMethod().Name + " ", false);
            }
            catch (Exception ex)
            {
                res.Error(new Exception(ex.Message + ";ErrData：" + data.ToJson() + "；client:" + client.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            return res;
        }

        #region 变更订单
        /// <summary>
        /// 变更订单（包含确认支付）
        /// </summary>
        /// <param name="data"></param>
        /// <param name="Client"></param>
        /// <returns></returns>
        public ResEntity<ResEditTocOrder> EditOrder(ReqEditOrder data, RequestHead<ClientEntity> Client = null, bool isCallBack = false)
        {
            // Applies an order change remotely and then mirrors payment, completion, shipping,
            // disabling and deletion onto the local mall order. With isCallBack the header check
            // and the header-based identity are skipped.
            ResEntity<ResEditTocOrder> res = new ResEntity<ResEditTocOrder>().Create();
            if (!isCallBack)
            {
                if (Client != null) { client = Client; }
                if (client.Code != EnumCode.Success) { res.Error(client); return res; }
            }
            try
            {
                var storeClientOrderTocBLL = new StoreClientOrderTocBLL();
                // The local order must exist, be enabled and have OrderState 1. Otherwise the call
                // returns Success with a message, so repeating an edit after the state has moved
                // on is not reported as an error.
                var clientOrderTocEntity = storeClientOrderTocBLL.GetOrder(data.OrderId, data.CustomerId, data?.UniqueId);
                if (clientOrderTocEntity == null || clientOrderTocEntity.EnabledMark == 0)
                {
                    res.Code = EnumCode.Success;
                    res.Msg = "平台微订单已取消！";
                    return res;
                }

                if (clientOrderTocEntity.OrderState != 1)
                {
                    res.Code = EnumCode.Success;
                    res.Msg = "平台微订单已确认！";
                    return res;
                }

                ReqWinEditOrder req = new ReqWinEditOrder();
                if (data != null)
                {
                    CommonMethod.Mapper<ReqWinEditOrder, ReqEditOrder>(data, ref req);
                }
                // In callback mode OnlineMark and CustomerEmployeeId keep whatever Mapper copied
                // from the request, and the signature is computed with those values.
                if (!isCallBack)
                {
                    ClientEntity user = TjCommon.GetUser(client);
                    req.CustomerEmployeeId = user?.Machine?.MachineId;
                    req.OnlineMark = user.Token;
                }
                // The remote UserId and ParentCustomerEmployeeId both come from the stored order's
                // CustomerId, not from the header.
                req.UserId = clientOrderTocEntity.CustomerId;
                req.ParentCustomerEmployeeId = clientOrderTocEntity.CustomerId;
                req.Device = 34;
                req.Time = TjCommon.Gettime("0", 6);
                req.VerId = "1";
                req.Sign = ValidateHelper.GetOutSign(req.Time, req.Device, req.UserId, req.VerId, req.OnlineMark);
                var resOut = dataService.EditOrder(req);
                res.Data = null;
                res.Code = resOut.Code;
                res.Msg = resOut.Msg;

                // Local changes are made only after the remote edit succeeded.
                if (resOut.Code == Code.Success)
                {
                    #region 自营订单确认
                    // Failures in the local updates are only logged as WARN. The response keeps
                    // the remote success, because the remote change has already been applied.
                    try
                    {
                        // Each flag saves separately through EnabledOrder, in the order payment,
                        // completion, shipping, disabling, deletion, and each later step sees the
                        // earlier field changes. For example, EnabledMark 1 with DeleteMark 1 sets
                        // OrderState 4 and EnabledMark 0, so the delete condition then holds.
                        if (data.PayMark == 1)
                        {
                            clientOrderTocEntity.PaymentState = 3;
                            clientOrderTocEntity.PaymentDate = DateTime.Now;
                            clientOrderTocEntity.PaymentMode = data.PaymentMode;
                            clientOrderTocEntity.PaymentNo = data.PaymentNo;
                            storeClientOrderTocBLL.EnabledOrder(
                               clientOrderTocEntity);
                        }

                        if (data.CompleteMark == 1)
                        {
                            clientOrderTocEntity.OrderState = 3;
                            clientOrderTocEntity.CompleteDate = DateTime.Now;
                            storeClientOrderTocBLL.EnabledOrder(
                               clientOrderTocEntity);
                        }

                        if (data.ExpressMark == 1)
                        {
                            clientOrderTocEntity.ExpressState = 2;
                            clientOrderTocEntity.ExpressDate = DateTime.Now;
                            storeClientOrderTocBLL.EnabledOrder(
                                clientOrderTocEntity);
                        }

                        if (data.EnabledMark == 1)
                        {
                            clientOrderTocEntity.OrderState = 4;
                            clientOrderTocEntity.EnabledDate = DateTime.Now;
                            clientOrderTocEntity.EnabledMark = 0;
                            storeClientOrderTocBLL.EnabledOrder(
                               clientOrderTocEntity);
                        }
                        if (data.DeleteMark == 1)
                        {
                            // Deletion applies only to an order that is disabled or in state 4;
                            // otherwise the flag is ignored without a message.
                            if (clientOrderTocEntity.EnabledMark == 0 || clientOrderTocEntity.OrderState == 4)
                            {
                                clientOrderTocEntity.DeleteMark = 1;
                                clientOrderTocEntity.DeleteDate = DateTime.Now;
                                storeClientOrderTocBLL.EnabledOrder(
                                    clientOrderTocEntity);
                                // Returning here leaves Data null even though the edit succeeded.
                                return res;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Utils.WriteLog("WARN", new StackTrace().GetFrame(0).GetMethod().Name, ";ErrData：" + data.ToJson() + "；client:" + client.ToJson() + "；ErrMsg =" + ex.Message);
                    }

                    #endregion

                    // On success an empty result model is returned as Data.
                    ResEditTocOrder resultModel = new ResEditTocOrder();
                    res.Data = resultModel;
                }
                Utils.WriteLog("used " + res.Costtime + "\t " + new StackTrace().GetFrame(0).GetMethod().Name + " ", false);
            }
            catch (Exception ex)
            {
                res.Error(new Exception(ex.Message + ";ErrData：" + data.ToJson() + "；client:" + client.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            return res;
        }

        #endregion
        /// <summary>
        /// 编辑购物车
        /// </summary>
        /// <param name="data"></param>
        /// <param name="Client"></param>
        /// <returns></returns>
        public ResValueEntity<string> EditCart(ReqEditCart data, RequestHead<ClientEntity> Client = null)
        {
            // Forwards cart edits to the remote service with the caller's identity and a signature
            // attached.
            ResValueEntity<string> res = new ResValueEntity<string>().Create();

            if (Client != null) { client = Client; }
            if (client.Code != EnumCode.Success) { res.Error(client); return res; }

            try
            {
                ReqEditWinCart req = new ReqEditWinCart();
                if (data != null)
                {
                    CommonMethod.Mapper<ReqEditWinCart, ReqEditCart>(data, ref req);
                    if (data.CartList.IsNotEmptyList() == true)
                    {
                        // The cart lines are converted to the remote type through a JSON round
                        // trip, so only properties whose names match carry over.
                        req.CartList = data.CartList.ToJson().ToList<WinCartNew>().ToArray();
                    }
                }

                ClientEntity user = TjCommon.GetUser(client);
                req.UserId = user.CustomerId;
                req.ParentCustomerEmployeeId = user.UserId;
                req.CustomerEmployeeId = user?.Machine?.MachineId;
                req.Device = 34;
                req.OnlineMark = user.Token;
                req.Time = TjCommon.Gettime("0", 6);
                req.VerId = "1";
                req.Sign = ValidateHelper.GetOutSign(req.Time, req.Device, req.UserId, req.VerId, req.OnlineMark);
                var result = dataService.EditCart(req);
                res.Data = null;

                if (result.Code == Code.Success)
                {
                    res.Data = result.Data;
                }
                res.Code = result.Code;
                res.Msg = result.Msg;
            }
            catch (Exception ex)
            {
                res.Error(new Exception(ex.Message + ";ErrData：" + data.ToJson() + "；client:" + client.ToJson()), MethodBase.GetCurrentMethod().Name);
                // The detailed message set by res.Error is replaced by a generic failure text for
                // the caller.
                res.Msg = "操作失败";
            }
            return res;
        }

        #region 转单

        /// <summary>
        /// 转单
        /// </summary>
        /// <param name="data"></param>
        /// <param name="client"></param>
        /// <returns></returns>
        public ResEntity ApiTransferOrder(ReqConversionOrder data, RequestHead<ClientEntity> Client = null)
        {
            // Turns one or several mall orders into a client order, copying receiver, adviser and
            // consumer data, and marks the mall orders with OrderState 2.
            ResEntity res = new ResEntity().Create();
            if (Client != null)
            {
                client = Client;
            }
            if (client.Code != EnumCode.Success)
            {
                res.Error(client);
                return res;
            }

            try
            {
                // The raw request is logged before validation, so rejected requests are recorded
                // too.
                Utils.Info("ApiTransferOrder", data.ToJson() ?? "");
                // At least one of ShopOrderId or ShopOrderIds must be present.
                if (data.ShopOrderId.IsEmpty() && !(data.ShopOrderIds.IsNotEmptyList()))
                {
                    res.Msg = "商城订单Id不能为空！";
                    res.Code = EnumCode.ToastError;
                    return res;
                }
                ClientEntity user = TjCommon.GetUser(client);
                ClientOrderEntity clientOrderEntity = new ClientOrderEntity();
                // A one-element list is moved into ShopOrderId so it takes the single-order path,
                // which also fills adviser and consumer details. For example, ["x"] becomes
                // ShopOrderId "x".
                if (data.ShopOrderIds.IsNotEmptyList() && data.ShopOrderIds.Count() == 1)
                {
                    data.ShopOrderId = data.ShopOrderIds[0];
                }
                if (data.ShopOrderId.IsNotEmpty())
                {
                    var storeClientCustomerBll = new StoreClientOrderBLL();
                    // The client order is built from the request and then given creation fields
                    // from the user.
                    CommonMethod.Mapper<ClientOrderEntity, ReqConversionOrder>(data, ref clientOrderEntity);
                    CommonMethod.Create<ClientOrderEntity, ClientEntity>(user, ref clientOrderEntity, true);
                    // The mall order is looked up by id alone. When none is found, the call
                    // returns Success with a message and saves nothing.
                    ClientOrderTocEntity clientOrderTocEntity =
                        new StoreClientOrderTocBLL().GetOrder(data.ShopOrderId, "", null);
                    if (clientOrderTocEntity.IsEmpty())
                    {
                        res.Msg = "查无对应商城订单，直接转单！";
                        res.Code = EnumCode.Success;
                        return res;
                    }
                    // Receiver fields start as empty strings, and the stored client order below
                    // may override them.
                    clientOrderEntity.OrderState = 1;
                    clientOrderEntity.ParentCustomerId = "";
                    clientOrderEntity.AcceptAddress = "";
                    clientOrderEntity.AcceptCity = "";
                    clientOrderEntity.AcceptCounty = "";
                    clientOrderEntity.AcceptMobile = "";
                    clientOrderEntity.AcceptName = "";
                    clientOrderEntity.AcceptProvince = "";
                    clientOrderEntity.AcceptStreet = "";

                    // When a client order already exists for data.OrderId, all its fields are
                    // mapped over the new entity. Its receiver fields can be null, which is why
                    // each is reset to "" afterwards.
                    var storeClientOrderByIdModel = storeClientCustomerBll.GetClientOrderEntityList(new
                        {
                            OrderId = data.OrderId
                        }.ToJson())
                        .FirstOrDefault();
                    if (storeClientOrderByIdModel.IsNotEmpty() && storeClientOrderByIdModel.OrderId.IsNotEmpty())
                    {
                        CommonMethod.Mapper<ClientOrderEntity, ClientOrderEntity>(storeClientOrderByIdModel, ref clientOrderEntity);
                        clientOrderEntity.ShopOrderNo = clientOrderTocEntity.OrderNo;

                        // For OrderCategory 1 the order origin text names the mall order's
                        // receiver.
                        if (clientOrderTocEntity.OrderCategory == 1)
                        {
                            clientOrderEntity.OrderFrom = $@"来自云店" +
                                                          clientOrderTocEntity.AcceptName + "的订单";
                        }
                        clientOrderEntity.AcceptAddress = clientOrderEntity.AcceptAddress ?? "";
                        clientOrderEntity.AcceptCity = clientOrderEntity.AcceptCity ?? "";
                        clientOrderEntity.AcceptCounty = clientOrderEntity.AcceptCounty ?? "";
                        clientOrderEntity.AcceptMobile = clientOrderEntity.AcceptMobile ?? "";
                        clientOrderEntity.AcceptName = clientOrderEntity.AcceptName ?? "";
                        clientOrderEntity.AcceptProvince = clientOrderEntity.AcceptProvince ?? "";
                        clientOrderEntity.AcceptStreet = clientOrderEntity.AcceptStreet ?? "";
                    }
                    // The mall order is tied to the client order number only when that number is
                    // known.
                    if (clientOrderEntity.OrderNo.IsNotEmpty())
                    {
                        clientOrderTocEntity.PalletOrderNo = clientOrderEntity.OrderNo;
                    }
                    // A client order without a customer takes the header user's CustomerId.
                    if (clientOrderEntity.CustomerId.IsEmpty())
                    {
                        clientOrderEntity.CustomerId = user?.CustomerId;
                    }
                    // Adviser id and nickname are copied only when the mall order names an
                    // employee and a clerk record is found.
                    if (clientOrderTocEntity.CustomerEmployeeId.IsNotEmpty())
                    {
                        var customerClerkModel = new ClientCustomerClerkBLL().GetWcfEntity(clientOrderTocEntity.CustomerEmployeeId);
                        if (customerClerkModel != null)
                        {
                            clientOrderEntity.CustomerClerkId = customerClerkModel.CustomerClerkId;
                            clientOrderEntity.CustomerClerkName = customerClerkModel.Nickname;
                        }
                    }
                    if (clientOrderTocEntity.UniqueId.IsNotEmpty())
                    {
                        var consumerMainEntity = new ClientConsumerMainBLL().GetEntityByQuery(new { UniqueId = clientOrderTocEntity.UniqueId }.ToJson());
                        if (consumerMainEntity != null)
                        {
                            clientOrderEntity.ConsumerMainId = consumerMainEntity.ConsumerMainId;
                            // RealName is preferred, and NickName is used when RealName is empty.
                            clientOrderEntity.ConsumerMainName = consumerMainEntity.RealName.IsNotEmpty() == true ? consumerMainEntity.RealName : consumerMainEntity.NickName;
                        }
                    }

                    // The updated mall order and the client order are saved together in one
                    // AddOrder call.
                    clientOrderTocEntity.OrderState = 2;
                    storeClientCustomerBll.AddOrder(
                        clientOrderEntity, clientOrderTocEntity);

                    res.Msg = "操作成功！";
                }
                else if (data.ShopOrderIds.IsNotEmptyList())
                {
                    var storeClientCustomerBll = new StoreClientOrderBLL();
                    // The multi-order path sets no adviser, consumer, ShopOrderNo or origin text;
                    // it builds the client order and links each mall order.
                    var clientOrderTocEntityList = new StoreClientOrderTocBLL().GetOrders(data.ShopOrderIds, "", null);

                    if (!(clientOrderTocEntityList.IsNotEmptyList()))
                    {
                        res.Msg = "查无对应商城订单，直接转单！";
                        res.Code = EnumCode.Success;
                        return res;
                    }
                    CommonMethod.Mapper<ClientOrderEntity, ReqConversionOrder>(data, ref clientOrderEntity);
                    CommonMethod.Create<ClientOrderEntity, ClientEntity>(user, ref clientOrderEntity, true);
                    clientOrderEntity.OrderState = 1;
                    clientOrderEntity.ParentCustomerId = "";
                    clientOrderEntity.AcceptAddress = "";
                    clientOrderEntity.AcceptCity = "";
                    clientOrderEntity.AcceptCounty = "";
                    clientOrderEntity.AcceptMobile = "";
                    clientOrderEntity.AcceptName = "";
                    clientOrderEntity.AcceptProvince = "";
                    clientOrderEntity.AcceptStreet = "";
                    var storeClientOrderByIdModel = storeClientCustomerBll.GetClientOrderEntityList(new
                        {
                            OrderId = data.OrderId
                        }.ToJson())
                        .FirstOrDefault();
                    if (storeClientOrderByIdModel.IsNotEmpty() && storeClientOrderByIdModel.OrderId.IsNotEmpty())
                    {
                        CommonMethod.Mapper<ClientOrderEntity, ClientOrderEntity>(storeClientOrderByIdModel, ref clientOrderEntity);
                        clientOrderEntity.AcceptAddress = clientOrderEntity.AcceptAddress ?? "";
                        clientOrderEntity.AcceptCity = clientOrderEntity.AcceptCity ?? "";
                        clientOrderEntity.AcceptCounty = clientOrderEntity.AcceptCounty ?? "";
                        clientOrderEntity.AcceptMobile = clientOrderEntity.AcceptMobile ?? "";
                        clientOrderEntity.AcceptName = clientOrderEntity.AcceptName ?? "";
                        clientOrderEntity.AcceptProvince = clientOrderEntity.AcceptProvince ?? "";
                        clientOrderEntity.AcceptStreet = clientOrderEntity.AcceptStreet ?? "";
                    }
                    if (clientOrderEntity.CustomerId.IsEmpty())
                    {
                        clientOrderEntity.CustomerId = user?.CustomerId;
                    }
                    var clientOrderTocEntitys = new List<ClientOrderTocEntity>();
                    var clientOrderTocEntity1 = new ClientOrderTocEntity();
                    // Each mall order is copied into its own entity, and a new instance is created
                    // after every Add. Without that, the list would hold one object repeated,
                    // carrying the last order's data.
                    foreach (var clientOrderTocEntity in clientOrderTocEntityList)
                    {
                        CommonMethod.Mapper<ClientOrderTocEntity, ClientOrderTocEntity>(clientOrderTocEntity, ref clientOrderTocEntity1);
                        if (clientOrderEntity.OrderNo.IsNotEmpty())
                        {
                            clientOrderTocEntity1.PalletOrderNo = clientOrderEntity.OrderNo;
                        }
                        clientOrderTocEntity1.OrderState = 2;


                        clientOrderTocEntitys.Add(clientOrderTocEntity1);
                        clientOrderTocEntity1 = new ClientOrderTocEntity();
                    }


                    // One client order and all linked mall orders are saved in a single call.
                    storeClientCustomerBll.AddOrderList(
                        clientOrderEntity, clientOrderTocEntitys);
                    res.Msg = "操作成功！";
                }
                else
                {
                    res.Msg = "商城订单Id不能为空！";
                    res.Code = EnumCode.ToastError;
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
        /// Copies the client orders and order entries for data.OrderId into batch storage, one page
        /// of up to 100 orders at a time. Any exception is logged as WARN and not rethrown.
        /// </summary>
        public void RunAsyncTransfOrder(ReqConversionOrder data)
        {
            try
            {
                if (data.OrderId.IsEmpty())
                {
                    return;
                }

                var bll = new StoreClientOrderBLL();
                var clientOrderEntryEntitys = new List<ClientOrderEntryEntity>();
                var clientOrderEntitys = new List<ClientOrderEntity>();
                var clientOrderEntities = bll.GetClientOrderEntityList(new
                {
                    OrderId = data.OrderId
                }.ToJson()).ToList();
                var orderIds = clientOrderEntities.Select(t => t.OrderId).ToList();
                // Page arithmetic: 250 ids give pageMod 50 and pageCount 3, so the pages hold 100,
                // 100 and 50. 200 ids give 2 full pages, and 0 ids give no pages.
                var pageSize = 100;
                var pageMod = orderIds.Count() % pageSize;
                var pageCount = orderIds.Count() / pageSize + (pageMod > 0 ? 1 : 0);
                string[] arrOrderIds = null;
                for (int i = 0; i < pageCount; i++)
                {
                    // The last, partial page is sized to the remainder so that CopyTo does not
                    // read past the end of the list.
                    if (pageMod > 0 && (i + 1) == pageCount)
                    {
                        arrOrderIds = new string[pageMod];
                        orderIds.CopyTo(i * pageSize, arrOrderIds, 0, pageMod);
                    }
                    else
                    {
                        arrOrderIds = new string[pageSize];
                        orderIds.CopyTo(i * pageSize, arrOrderIds, 0, pageSize);
                    }
                    if (arrOrderIds.IsNotEmptyList())
                    {
                        // Entries are loaded only for the current page's order ids, which keeps
                        // each query to at most 100 ids.
                        var clientOrderEntryEntitys1 = bll.GetClientOrderEntryEntityList(new
                        {
                            OrderIds = string.Join(",", arrOrderIds)
                        }.ToJson()).ToList();
                        // The page's orders are picked from the full list by id membership.
                        clientOrderEntitys.AddRange(clientOrderEntities.Where(t => arrOrderIds.Contains(t.OrderId)));
                        clientOrderEntryEntitys.AddRange(clientOrderEntryEntitys1);
                        if (clientOrderEntitys.IsNotEmptyList())
                        {
                            // Each page is saved on its own and the lists are then reset. When a
                            // later page throws, the pages saved before it stay saved and the loop
                            // stops.
                            bll.SaveBatchStoreOrder(clientOrderEntitys, clientOrderEntryEntitys);
                            clientOrderEntitys = new List<ClientOrderEntity>();
                            clientOrderEntryEntitys = new List<ClientOrderEntryEntity>();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The log line reads the stored header's JSON alongside the request.
                Utils.WriteLog(
                    "WARN",
                    MethodBase.GetCurrentMethod().Name,
                    ";ErrData：" + data.ToJson() + "；client:" + client.ToJson() + "；ErrMsg =" +
                    ex.Message);
            }
        }
        /// <summary>
        /// 邮购-转发toc
        /// </summary>
        /// <param name="data"></param>
        public void RunTransfMailOrderToc(ReqConversionOrder data)
        {
            // Copies mall orders and their entries, chosen by ShopOrderId or ShopOrderIds, into
            // batch storage. Errors are only logged.
            try
            {
                if (data.ShopOrderId.IsEmpty() && !(data.ShopOrderIds.IsNotEmptyList()))
                {
                    return;
                }


                var bll = new StoreClientOrderTocBLL();
                var clientOrderTocEntitites = bll.GetClientOrderTocEntityList(new { ShopOrderId = data.ShopOrderId, ShopOrderIds = data.ShopOrderIds }.ToJson()).ToList();
                var clientOrderEntryTocEntitys = bll.GetClientOrderEntryTocEntityList(new { ShopOrderId = data.ShopOrderId, ShopOrderIds = data.ShopOrderIds }.ToJson()).ToList();
                // Saving happens only when at least one order was found; entries without orders
                // are not saved.
                if (clientOrderTocEntitites.IsNotEmptyList())
                {
                    bll.SaveBatchStoreOrderToc(clientOrderTocEntitites, clientOrderEntryTocEntitys, false);
                }
            }
            catch (Exception ex)
            {
                Utils.WriteLog(
                    "WARN",
                    new StackTrace().GetFrame(0).GetMethod().Name,
                    ";ErrData：" + data.ToJson() + "；client:" + client.ToJson() + "；ErrMsg =" +
                    ex.Message);
            }
        }
        /// <summary>
        /// Attaches a do-nothing continuation that is scheduled only when the task faults, and
        /// returns at once without waiting for the task.
        /// </summary>
        public void RunAsyncTransfOrder(Task task)
        {
            task.ContinueWith(t => { }, TaskContinuationOptions.OnlyOnFaulted);
        }

        #endregion

    }
}
